/*
 * Hosts the map-management panel: a tree of the selected project's map, buildings, site
 * boundaries, and point and line sources, with buttons to register, edit, copy and delete them.
 * RefreshMapTreeView rebuilds the tree from the database, storing whether a map image exists as a
 * bool in the root node's Tag and each record's integer ID in its node's Tag. Fixed category nodes
 * carry a Name key, while record nodes have an empty Name. MapTreeView_AfterSelect reads those
 * keys and Tags to enable buttons. Each button handler opens a NewMap or MapMake dialog or calls a
 * Common database helper, then rebuilds the tree and reselects a node so that AfterSelect
 * recomputes the button states.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace DALROTRA
{
    public partial class MapControl : UserControl
    {
        /// <summary>
        /// InitializeComponent must run first, because the font assignment and the tree rebuild
        /// below both use controls it creates.
        /// </summary>
        public MapControl()
        {
            InitializeComponent();
            
            string fontName = Common.ReadSettingValue(SettingItem.SystemFont).ToString(); 
            // Replaces the designer's font with the font name stored in the settings, at a fixed
            // size of 9 points, so the configured font overrides the designer value.
            this.Font = new System.Drawing.Font(fontName, 9);
            this.RefreshMapTreeView();
        }

        // 地図管理RefreshMapTreeView
        private void RefreshMapTreeView()
        {
            // The fixed nodes are added in this order so that they sit at the indices used
            // everywhere else: 0 Map, 1 Building, 2 Boundary and 3 Source, with PS and LS as
            // children 0 and 1 of Source. Reordering or inserting a node here breaks every
            // Nodes[n] lookup in this class.
            // Mono raises AfterSelect while the nodes are cleared, so the handler is off until the
            // selection is reset below.
            MapTreeView.AfterSelect -= MapTreeView_AfterSelect;
            MapTreeView.Nodes.Clear();
            MapTreeView.Nodes.Add("Map", "地図");

            MapTreeView.Nodes.Add("Building", "建屋");
            MapTreeView.Nodes.Add("Boundary", "敷地境界");
            MapTreeView.Nodes.Add("Source", "発生源");
            MapTreeView.Nodes[3].Nodes.Add("PS", "点源");
            MapTreeView.Nodes[3].Nodes.Add("LS", "線源");

            // The selected project's ID comes from the settings and is formatted into every query
            // below, so all loaded records belong to that one project.
            var projectID = Convert.ToInt32(Common.ReadSettingValue(SettingItem.SelectedProjectID));

            // SQLの作成
            string sql = string.Format("SELECT MAP_IMAGE FROM PROJECT WHERE PROJECT_ID = {0}", projectID);
            using (IDatabase db = Common.GetDbInstance())
            {
                object mapImage = db.ExecuteScalar(sql);
                // A null result (no matching project row) and DBNull (a row whose MAP_IMAGE is
                // empty) both count as "no map". Any other value counts as registered. With no
                // map, no building, boundary or source rows are loaded, so the tree shows only the
                // fixed nodes.
                if ((mapImage == null || mapImage == DBNull.Value ? 0 : 1) == 0)
                {
                    MapLabel.Text = "地図を登録して下さい。";
                    MapTreeView.Nodes[0].Text    = "地図（未登録）";
                    // This bool Tag is what AfterSelect and the Map case of the registration
                    // handler read to tell a registered map from an unregistered one.
                    MapTreeView.Nodes[0].Tag = false;
                }
                else
                {
                    MapLabel.Text = "地図は登録されてます。";
                    MapTreeView.Nodes[0].Text = "地図（登録済）";
                    MapTreeView.Nodes[0].Tag = true;
                    
                    // 建屋一覧の読込
                    sql = string.Format("SELECT BUILDING_ID, BUILDING_NAME, BUILDING_HEIGHT FROM BUILDING WHERE PROJECT_ID = {0}", projectID);
                    // Both the Building and the Boundary groups are filled from this one BUILDING
                    // query; they are told apart only by height.
                    using (var ds = db.SelectData(sql, "building"))
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            TreeNode newNode = new TreeNode(dr["BUILDING_NAME"].ToString());
                            // The Tag holds the row's ID, which the edit, copy and delete handlers
                            // convert back with Convert.ToInt32. The node is built from text only,
                            // so its Name stays empty, and that is how the other handlers tell it
                            // from a fixed node.
                            newNode.Tag = Convert.ToInt32(dr["BUILDING_ID"]);
                            // The height is parsed from its string form. A positive height places
                            // the row under Building, while zero or a negative height places it
                            // under Boundary. For example, a height of 12.5 goes to Building and a
                            // height of 0 goes to Boundary.
                            if (0 < Convert.ToDouble(dr["BUILDING_HEIGHT"].ToString()))
                            {
                                MapTreeView.Nodes[1].Nodes.Add(newNode);
                            }
                            else
                            {
                                MapTreeView.Nodes[2].Nodes.Add(newNode);
                            }
                        }
                    }

                    // 点源一覧の読込
                    sql = string.Format("SELECT POINT_ID, POINT_NAME FROM POINT_SOURCE WHERE PROJECT_ID = {0}", projectID);
                    using (var ds = db.SelectData(sql, "pointSource"))
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            TreeNode newNode = new TreeNode(dr["POINT_NAME"].ToString());
                            newNode.Tag = Convert.ToInt32(dr["POINT_ID"]);
                            // Point sources go under the PS node, which is child 0 of Source.
                            MapTreeView.Nodes[3].Nodes[0].Nodes.Add(newNode);
                        }
                    }

                    // 線源一覧の読込
                    sql = string.Format("SELECT LINE_ID, LINE_NAME FROM LINE_SOURCE WHERE PROJECT_ID = {0}", projectID);
                    using (var ds = db.SelectData(sql, "lineSource"))
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            TreeNode newNode = new TreeNode(dr["LINE_NAME"].ToString());
                            newNode.Tag = Convert.ToInt32(dr["LINE_ID"]);
                            // Line sources go under the LS node, which is child 1 of Source.
                            MapTreeView.Nodes[3].Nodes[1].Nodes.Add(newNode);
                        }
                    }
                }
            }

            // ボタンのEnable設定
            MapRegistrationButton.Enabled = false;
            // All buttons stay disabled until a later selection raises AfterSelect, because after
            // a rebuild no node is selected and there is nothing to act on.
            MapCopyButton.Enabled = false;
            MapEditButton.Enabled = false;
            MapDeleteButton.Enabled = false;

            // 選択なしにする
            MapTreeView.SelectedNode = null;
            // The handler is reattached only after the selection has been cleared, so clearing
            // does not run it, while later selections made by SelectRootNode or ExpandTreeNode do.
            MapTreeView.AfterSelect += MapTreeView_AfterSelect;
            MapTreeView.ExpandAll();
        }

        /// <summary>
        /// Selecting the root Map node raises AfterSelect, which enables the registration button
        /// and sets its caption from the map state. Focus is moved to the tree so the highlight is
        /// visible.
        /// </summary>
        public void SelectRootNode()
        {
            MapTreeView.SelectedNode = MapTreeView.Nodes[0];
            MapTreeView.Focus();
        }

        private void MapTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The cast relies on RefreshMapTreeView having stored a bool in the root's Tag.
            // Mono selects the first node while the tree is being rebuilt, before the Tag is set.
            if (!(MapTreeView.Nodes[0].Tag is bool)) return;
            bool registeredMap = (bool)MapTreeView.Nodes[0].Tag;

            // The fixed nodes match the cases by their keys. Record nodes have an empty Name and
            // fall through to default.
            switch (MapTreeView.SelectedNode.Name)
            {
                case "Map":
                    this.MapRegistrationButton.Enabled = true;
                    // Once a map is registered, the same button re-registers it, and its caption
                    // changes to match.
                    MapRegistrationButton.Text = registeredMap ? "差し替え(&N)" : "新規登録(&N)";
                    this.MapCopyButton.Enabled = false;
                    this.MapEditButton.Enabled = registeredMap;
                    this.MapDeleteButton.Enabled = false;
                    return;
                case "Building":
                case "Boundary":
                case "PS":
                case "LS":
                    // New buildings, boundaries and sources can be added only after a map has been
                    // registered.
                    this.MapRegistrationButton.Enabled = registeredMap;
                    MapRegistrationButton.Text = "新規登録(&N)";
                    this.MapCopyButton.Enabled = false;
                    this.MapEditButton.Enabled = false;
                    this.MapDeleteButton.Enabled = false;
                    return;
                // The Source group node is only a container for PS and LS, so selecting it just
                // opens it and disables every action.
                case "Source":
                    this.MapTreeView.Nodes[3].Expand();
                    this.MapRegistrationButton.Enabled = false;
                    this.MapCopyButton.Enabled = false;
                    this.MapEditButton.Enabled = false;
                    this.MapDeleteButton.Enabled = false;
                    return;
                // Only record nodes reach this branch, so copy, edit and delete act on the single
                // row whose ID is in the node's Tag.
                default:
                    this.MapRegistrationButton.Enabled = false;
                    this.MapCopyButton.Enabled = true;
                    this.MapEditButton.Enabled = true;
                    this.MapDeleteButton.Enabled = true;
                    return;
            }
        }

        /// <summary>
        /// After a rebuild, opens and reselects the group node named by key, and setting
        /// SelectedNode raises AfterSelect to restore that group's button states. Any other key,
        /// such as "" or "Map", selects nothing, so all buttons stay disabled as RefreshMapTreeView
        /// left them and only the focus moves.
        /// </summary>
        private void ExpandTreeNode(string key)
        {
            switch (key)
            {
                case "Building":
                    this.MapTreeView.Nodes[1].Expand();
                    this.MapTreeView.SelectedNode = this.MapTreeView.Nodes[1];
                    break;
                case "Boundary":
                    this.MapTreeView.Nodes[2].Expand();
                    this.MapTreeView.SelectedNode = this.MapTreeView.Nodes[2];
                    break;
                case "PS":
                    this.MapTreeView.Nodes[3].Expand();
                    this.MapTreeView.Nodes[3].Nodes[0].Expand();
                    this.MapTreeView.SelectedNode = this.MapTreeView.Nodes[3].Nodes[0];
                    break;
                case "LS":
                    this.MapTreeView.Nodes[3].Expand();
                    this.MapTreeView.Nodes[3].Nodes[1].Expand();
                    this.MapTreeView.SelectedNode = this.MapTreeView.Nodes[3].Nodes[1];
                    break;
            }
            this.MapTreeView.Focus();
        }

        private void MapRegistrationButton_Click(object sender, EventArgs e)
        {
            // AfterSelect enables this button only on Map and the four group nodes, so a record
            // node's empty Name lands in the default branch.
            string category = this.MapTreeView.SelectedNode.Name;
            switch (category)
            {
                case "Map":
                    // On the Map node the Tag is always the bool set by RefreshMapTreeView, so the
                    // cast holds here.
                    if((bool)MapTreeView.SelectedNode.Tag)
                    {
                        // Button2 is No, so pressing Enter declines re-registration and leaves the
                        // existing map in place.
                        if(MessageBox.Show("地図は既に登録されています。再登録しますか？", "確認"
                            , MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2)
                            == DialogResult.No)
                        {
                            return;
                        }
                    }
                    // The host form is hidden while the modal dialogs run and is shown again in
                    // the result branches below.
                    this.FindForm().Hide();
                    // NewMap receives true when ProjectInfo.MapImage is null.
                    using (NewMap frm = new NewMap(ProjectInfo.MapImage == null))
                    {
                        DialogResult result = frm.ShowDialog();
                        switch (result)
                        {
                            case DialogResult.Abort:        // 次へ(横表示)
                                Console.WriteLine("Abort");
                                frm.ShowDialog();
                                this.FindForm().Show();
                                break;
                            case DialogResult.Yes:          // 次へ(縦表示)
                                // The "N" argument is used for new registration, while the edit
                                // handler opens the same origin-area dialog with "E".
                                using (MapMake frmMp = new MapMake(MapType.MapOriginArea, "N", -1))
                                {
                                    frmMp.MinimumSize = new System.Drawing.Size(250, 350);
                                    frmMp.Text = "原点と表示範囲の設定";
                                    this.FindForm().Hide();
                                    frmMp.ShowDialog();
                                    this.FindForm().Show();
                                }
                                break;
                            case DialogResult.OK:           // OK
                            case DialogResult.Cancel:       // 取消
                                this.FindForm().Show();
                                break;
                            default:                        // 上記以外
                                break;
                        }
                    }
                    break;
                case "Building":    // 建屋登録
                    using (MapMake frmMp = new MapMake(MapType.Building, "", -1)) 
                    {
                        frmMp.Text = "建屋の設定";
                        this.FindForm().Hide();
                        frmMp.ShowDialog();
                        this.FindForm().Show();
                    }
                    break;
                case "Boundary":    // 敷地境界
                    using (MapMake frmMp = new MapMake(MapType.Boundary, "", -1))
                    {
                        frmMp.Text = "敷地境界の設定";
                        this.FindForm().Hide();
                        frmMp.ShowDialog();
                        this.FindForm().Show();
                    }
                    break;
                case "PS":          // 点源
                    // For point and line sources, the clicked button's Name is passed as the
                    // second argument, whereas the Building and Boundary cases pass "".
                    using (MapMake frmMp = new MapMake(MapType.PointSource, ((Button)sender).Name, -1)) 
                    {
                        frmMp.Text = "点源の設定";
                        this.FindForm().Hide();
                        frmMp.ShowDialog();
                        this.FindForm().Show();
                    }
                    break;
                case "LS":          // 線源
                    using (MapMake frmMp = new MapMake(MapType.LineSource, ((Button)sender).Name, -1))
                    {
                        frmMp.Text = "線源の設定";
                        this.FindForm().Hide();
                        frmMp.ShowDialog();
                        this.FindForm().Show();
                    }
                    break;
                default:            // 上記以外
                    break;
            }
            // The tree is rebuilt so the new map state or new records appear. Selecting the root
            // afterwards lets AfterSelect re-enable registration.
            this.RefreshMapTreeView();
            this.SelectRootNode();
        }

        private void MapEditButton_Click(object sender, EventArgs e)
        {
            string category = "";
            // The node level decides the record kind. Level 0 is the Map node, the only root node
            // on which AfterSelect enables Edit. Level 1 is a record under Building or Boundary,
            // and level 2 is a record under PS or LS.
            int level = MapTreeView.SelectedNode.Level;
            switch (level)
            {
                case 0:     // 地図(日本全体)の範囲再設定
                    using (MapMake frmMp = new MapMake(MapType.MapOriginArea, "E", -1))
                    {
                        frmMp.MinimumSize = new System.Drawing.Size(250, 350);
                        frmMp.Text = "原点と表示範囲の設定";
                        this.FindForm().Hide();
                        frmMp.ShowDialog();
                        this.FindForm().Show();
                    }
                    break;
                case 1:
                    // The parent's Name is kept in category both to choose the dialog and to
                    // reselect that group after the rebuild.
                    category = MapTreeView.SelectedNode.Parent.Name;
                    switch (category)
                    {
                        case "Building":    // 建屋
                            // The selected node's Tag supplies the ID of the row to edit.
                            using (MapMake frmMp = new MapMake(MapType.Building,
                                "", Convert.ToInt32(MapTreeView.SelectedNode.Tag)))
                            {
                                frmMp.MinimumSize = new System.Drawing.Size(250, 350);
                                frmMp.Text = "建屋の編集";
                                this.FindForm().Hide();
                                frmMp.ShowDialog();
                                this.FindForm().Show();
                            }
                            break;
                        case "Boundary":    // 敷地境界
                            using (MapMake frmMp = new MapMake(MapType.Boundary,
                                "", Convert.ToInt32(MapTreeView.SelectedNode.Tag)))
                            {
                                frmMp.MinimumSize = new System.Drawing.Size(250, 350);
                                frmMp.Text = "敷地境界の編集";
                                this.FindForm().Hide();
                                frmMp.ShowDialog();
                                this.FindForm().Show();
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                case 2:
                    category = MapTreeView.SelectedNode.Parent.Name;
                    switch (category)
                    {
                        case "PS":          // 点源
                            using (MapMake frmMp = new MapMake(MapType.PointSource,
                                ((Button)sender).Name, Convert.ToInt32(MapTreeView.SelectedNode.Tag))) {
                                frmMp.Text = "点源の編集";
                                this.FindForm().Hide();
                                frmMp.ShowDialog();
                                this.FindForm().Show();
                            }
                            break;
                        case "LS":          // 線源
                            using (MapMake frmMp = new MapMake(MapType.LineSource,
                                ((Button)sender).Name, Convert.ToInt32(MapTreeView.SelectedNode.Tag)))
                            {
                                frmMp.Text = "線源の編集";
                                this.FindForm().Hide();
                                frmMp.ShowDialog();
                                this.FindForm().Show();
                            }
                            break;
                        default:
                            break;
                    }
                    break;
                default:    // 上記以外
                    break;
            }

            // 地図管理TreeViewの表示を更新
            this.RefreshMapTreeView();
            // For a map edit (level 0), category stays "", so the root is reselected. Otherwise
            // the edited record's group node is reopened and selected.
            if (category == "")
            {
                this.SelectRootNode();
            }
            else
            {
                this.ExpandTreeNode(category);
            }
        }

        private void MapCopyButton_Click(object sender, EventArgs e)
        {
            // Only record nodes, which have a level above 0 and an empty Name, go on. For example,
            // the PS node is at level 1 but is named "PS", so it returns here, and so do Building
            // and Boundary at level 0.
            if(MapTreeView.SelectedNode.Level == 0 || MapTreeView.SelectedNode.Name != "")
            {
                return;
            }

            TableName tableName;
            int orgID, newID;
            string category = MapTreeView.SelectedNode.Parent.Name;
   
            var projectID = Convert.ToInt32(Common.ReadSettingValue(SettingItem.SelectedProjectID));
            // The Tag holds the ID of the row to be duplicated.
            orgID = Convert.ToInt32(this.MapTreeView.SelectedNode.Tag);

            // リストの名前を取得して新しい名前を作成
            var orgNodeName = MapTreeView.SelectedNode.Text;

            // Each case picks a table, takes a new ID from Common.GetMaxID, builds a new name from
            // the original node text within the project, and copies row orgID into newID under
            // that name. An unmatched category copies nothing.
            switch (category)
            {
                case "Building":
                    tableName = TableName.BUILDING;
                    newID = Common.GetMaxID(tableName);
                    string newCopyNameBuild = Common.CreateCopyName(orgNodeName, tableName, projectID);
                    Common.CopyDbTable(tableName, orgID, newID, newCopyNameBuild);
                    break;
                case "Boundary":
                    tableName = TableName.BOUNDARY;
                    newID = Common.GetMaxID(TableName.BUILDING);
                    string newCopyNameBound = Common.CreateCopyName(orgNodeName, tableName, projectID);
                    Common.CopyDbTable(tableName, orgID, newID, newCopyNameBound);
                    break;
                case "PS":
                    tableName = TableName.POINT_SOURCE;
                    newID = Common.GetMaxID(tableName);
                    string newCopyNamePS = Common.CreateCopyName(orgNodeName, tableName, projectID);
                    Common.CopyDbTable(tableName, orgID, newID, newCopyNamePS);
                    break;
                case "LS":
                    tableName = TableName.LINE_SOURCE;
                    newID = Common.GetMaxID(tableName);
                    string newCopyNameLS = Common.CreateCopyName(orgNodeName, tableName, projectID);
                    Common.CopyDbTable(tableName, orgID, newID, newCopyNameLS);
                    break;
                default:    // 上記以外
                    break;
            }
            // After the rebuild, the copied record's group is reopened and selected so the new
            // copy is visible.
            this.RefreshMapTreeView();
            this.ExpandTreeNode(category);
        }

        private void MapDeleteButton_Click(object sender, EventArgs e)
        {
            if (MapTreeView.SelectedNode.Level == 0 || MapTreeView.SelectedNode.Name != "")
            {
                return;
            }
            string category = MapTreeView.SelectedNode.Parent.Name;
            // The Tag holds the ID of the row to be removed.
            int orgID = Convert.ToInt32(MapTreeView.SelectedNode.Tag);

            // Each case deletes only when the user answers Yes. On No, nothing is deleted, but the
            // tree is still rebuilt below.
            switch (category)
            {
                case "Building":    // 建屋
                    if(MessageBox.Show("選択された建屋を削除します。\r\nよろしいですか？", "確認"
                        , MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3)
                        == DialogResult.Yes)
                    {
                        Common.DeleteDbData(TableName.BUILDING, orgID);
                    }
                    break;
                case "Boundary":    // 敷地境界
                    if (MessageBox.Show("選択された敷地境界を削除します。\r\nよろしいですか？", "確認"
                        , MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3) == DialogResult.Yes)
                    {
                        Common.DeleteDbData(TableName.BOUNDARY, orgID);
                    }
                    break;
                case "PS":          // 点源
                    if (MessageBox.Show("選択された点源を削除します。\r\nよろしいですか？", "確認"
                        , MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3) == DialogResult.Yes)
                    {
                        Common.DeleteDbData(TableName.POINT_SOURCE, orgID);
                    }
                    break;
                case "LS":          // 線源
                    if (MessageBox.Show("選択された線源を削除します。\r\nよろしいですか？", "確認"
                        , MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3) == DialogResult.Yes)
                    {
                        Common.DeleteDbData(TableName.LINE_SOURCE, orgID);
                    }
                    break;
                default:            // 上記以外
                    break;
            }
            // After the rebuild, the group the record came from is reopened and selected.
            this.RefreshMapTreeView();
            this.ExpandTreeNode(category);
        }

        private void ExitButton_Click(object sender, EventArgs e)
        {
            // Application.Exit ends the whole application by closing all of its forms, not just
            // the form hosting this control.
            System.Windows.Forms.Application.Exit();
        }
    }
}
