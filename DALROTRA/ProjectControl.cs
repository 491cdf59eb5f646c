/*
 * Lets the user register, rename, duplicate, delete and choose the working project, listing
 * PROJECT rows in a ListView whose item Tags hold PROJECT_ID. Each action runs SQL through
 * Common.GetDbInstance and then calls RefreshProjectListView, which reloads the list, marks the
 * project whose ID is stored in settings, and disables the item buttons until a new selection is
 * made. Deleting and copying first query the child tables (buildings, point and line sources,
 * receptors, simulation cases) to build a list of SQL statements, then pass the whole list to
 * ExecuteQueries in one call. The chosen project is saved through Common.ReadSettings and
 * Common.SaveSettings, and mousePoint carries the last MouseDown position to the double-click and
 * selection handlers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace DALROTRA
{
    /// <summary>
    /// Project management panel. Every handler that changes PROJECT ends by calling
    /// RefreshProjectListView, so the list and the selected-project box always show the database
    /// after the change.
    /// </summary>
    public class ProjectControl : UserControl
    {
        /// <summary>
        /// Position of the last MouseDown inside ProjectListView. DoubleClick and
        /// SelectedIndexChanged get no mouse coordinates in their EventArgs, so they read this
        /// value to find the item under the cursor.
        /// </summary>
        System.Drawing.Point mousePoint;
        /// <summary>
        /// Designer container that Dispose releases. InitializeComponent never assigns it, so it
        /// stays null here.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private TableLayoutPanel tableLayoutPanel1;
        private Button ProjectRegistrationButton;
        private Button ProjectEditButton;
        private Button ProjectCopyButton;
        private Button ProjectDeleteButton;
        private Button ProjectSelectButton;
        private Label ProjectRegistrationLabel;
        private Label SelectedProjectLabel;
        private TextBox SelectedProjectTextBox;
        private ListView ProjectListView;
        private Button ExitButton;

        /// <summary>
        /// InitializeComponent has to run first: it creates the controls that the later steps read
        /// and write.
        /// </summary>
        public ProjectControl()
        {
            InitializeComponent();

            // This is set after InitializeComponent, so the font name from settings replaces the
            // designer's "Yu Gothic UI" while keeping the 9-point size.
            var fontName = Common.ReadSettingValue(SettingItem.SystemFont);
            this.Font = new Font(fontName.ToString(), 9F);

            InitializeProjectListView();
        }
        /// <summary>
        /// Sets the ListView to a single-select, full-row details grid with two columns, fills it,
        /// then fills the selected-project box from the database.
        /// </summary>
        private void InitializeProjectListView()
        {
            this.ProjectListView.FullRowSelect = true;
            this.ProjectListView.GridLines = true;
            this.ProjectListView.Sorting = SortOrder.None;
            // Parsing "Details" case-insensitively gives View.Details. Without the details view
            // the columns added below would not be shown.
            this.ProjectListView.View = (View)Enum.Parse(typeof(View), "Details", true);
            this.ProjectListView.MultiSelect = false;
            // With HideSelection off, the selected row stays highlighted when focus moves to a
            // button, so the user can see which project Edit, Copy, Delete or Select will act on.
            this.ProjectListView.HideSelection = false;

            this.ProjectListView.Columns.Clear();
            // These starting widths are replaced by ProjectListView_Resize, which gives the first
            // column whatever the second column's fixed 150 pixels leave over.
            this.ProjectListView.Columns.Add("プロジェクト名", 600, HorizontalAlignment.Left);
            this.ProjectListView.Columns.Add("最終更新日", 150, HorizontalAlignment.Left);

            // The refresh runs first and marks the project whose ID is in settings. The query
            // below then replaces the box text with the name of any PROJECT row flagged SELECTED =
            // 1.
            RefreshProjectListView();
            using (var db = Common.GetDbInstance())
            {
                object projectName = db.ExecuteScalar("SELECT PROJECT_NAME FROM PROJECT WHERE SELECTED = 1");

                // ExecuteScalar gives null when no row matches, and then the text set by the
                // refresh stays.
                if (projectName != null)
                {
                    SelectedProjectTextBox.Text = projectName.ToString();
                }
            }
        }
        /// <summary>
        /// Rebuilds the list from GetProjectList in PROJECT_ID order, storing each ID in the item's
        /// Tag. The row whose ID equals the SelectedProjectID setting fills the selected-project
        /// box. The label text and box visibility depend on whether the list is empty, and the item
        /// buttons are disabled because clearing Items also clears the selection.
        /// </summary>
        private void RefreshProjectListView()
        {
            ProjectListView.Items.Clear();

            // The box is reset before the loop so that it stays empty and white when no listed
            // project matches the stored ID, for example after that project was deleted and the
            // setting became -1.
            SelectedProjectTextBox.Text = "";
            SelectedProjectTextBox.BackColor = Color.White;
            var selected_ID = Convert.ToInt32(Common.ReadSettingValue(SettingItem.SelectedProjectID));
            var ds = GetProjectList();
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                var row = ds.Tables[0].Rows[i];

                string name = row["PROJECT_NAME"].ToString();
                string lastDate = row["UPDATE_DATE"].ToString();
                int projectID = Convert.ToInt32(row["PROJECT_ID"]);

                ListViewItem lvi = new ListViewItem(new string[] { name, lastDate });
                // The Tag is the only link back to PROJECT_ID. Every handler that reads
                // SelectedItems[0].Tag depends on it.
                lvi.Tag = projectID;
                ProjectListView.Items.Add(lvi);

                if (selected_ID == projectID)
                {
                    SelectedProjectTextBox.Text = name;
                    SelectedProjectTextBox.BackColor = Color.GhostWhite;
                    SelectedProjectTextBox.Visible = true;
                }
            }

            if (ProjectListView.Items.Count == 0)
            {
                ProjectRegistrationLabel.Text = "プロジェクトを登録してください";
                SelectedProjectLabel.Visible = false;
                SelectedProjectTextBox.Visible = false;
            }
            else
            {
                ProjectRegistrationLabel.Text = "使用するプロジェクトを選択してください";
                SelectedProjectLabel.Visible = true;
                SelectedProjectTextBox.Visible = true;
            }

            // No item is selected after the rebuild, so Edit, Copy, Delete and Select stay off
            // until SelectedIndexChanged turns them back on.
            EnabledButton(false);

            // Rows with even indices (0, 2, 4, …) get a GhostWhite background; odd rows keep the
            // default, which gives striped rows.
            for (int i = 0; i < ProjectListView.Items.Count; i++)
            {
                if (i % 2 == 0)
                {
                    ProjectListView.Items[i].BackColor = Color.GhostWhite;
                }
            }
        }
        /// <summary>
        /// Returns the Tag of the selected item and enables the item buttons. SelectedItems[0]
        /// throws ArgumentOutOfRangeException when nothing is selected; that case is caught, the
        /// buttons are disabled and -1 is returned.
        /// </summary>
        private int GetListSelectedID()
        {
            try
            {
                EnabledButton(true);
                return Convert.ToInt32(ProjectListView.SelectedItems[0].Tag);
            }
            catch (ArgumentOutOfRangeException)
            {
                EnabledButton(false);
                return -1;
            }

        }
        /// <summary>
        /// Switches together the four buttons that need a selected item. Registration and Exit are
        /// left alone because they never read the selection.
        /// </summary>
        private void EnabledButton(bool boolButton)
        {
            this.ProjectEditButton.Enabled = boolButton;
            this.ProjectCopyButton.Enabled = boolButton;
            this.ProjectDeleteButton.Enabled = boolButton;
            this.ProjectSelectButton.Enabled = boolButton;
        }
        /// <summary>
        /// Asks for a name, trims half-width and full-width spaces from both ends, and does nothing
        /// further when the result is empty, which is also what a cancelled InputBox gives. The new
        /// row takes the value returned by Common.GetMaxID as its ID and the client's current time
        /// as its UPDATE_DATE.
        /// </summary>
        private void ProjectRegistrationButton_Click(object sender, EventArgs e)
        {
            string projectName = Microsoft.VisualBasic.Interaction.InputBox("プロジェクト名を入力してください。", "プロジェクトの新規登録");
            projectName = projectName.Trim(new char[] { ' ', '　' });

            if (0 < projectName.Length)
            {
                // A name containing any of \ / : * ? " < > | or a single quote is rejected.
                // Because the single quote is excluded here, the name can go into the quoted SQL
                // literal below without doubling quotes.
                if (-1 < projectName.IndexOf("\\") || -1 < projectName.IndexOf("/") || -1 < projectName.IndexOf(":") || -1 < projectName.IndexOf("*") || -1 < projectName.IndexOf("?") || -1 < projectName.IndexOf("\"") || -1 < projectName.IndexOf("<") || -1 < projectName.IndexOf(">") || -1 < projectName.IndexOf("|") || -1 < projectName.IndexOf("'"))
                {
                    MessageBoxComment.ErrorMessage("プロジェクト名には次の半角文字は使用できません。\r\n\\ / : * ? < > | ' \"");
                    return;
                }
                else if (!CheckProjectName(projectName))
                {
                    return;
                }

                int projectID = Common.GetMaxID(TableName.PROJECT);

                string sql = $@"INSERT INTO PROJECT (PROJECT_ID, PROJECT_NAME, UPDATE_DATE) VALUES ({projectID}, '{projectName}', '{DateTime.Now.ToString()}');";

                int regCnt = 0;
                using (var db = Common.GetDbInstance())
                {
                    regCnt = db.ExecuteQuery(sql);
                }

                // ExecuteQuery returning 0 is treated as no row inserted. The list is then not
                // refreshed.
                if (regCnt == 0)
                {
                    MessageBox.Show("プロジェクトの登録に失敗しました。", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                RefreshProjectListView();
            }
        }
        /// <summary>
        /// Renames the selected project. The InputBox starts with the old name, and nothing happens
        /// when the trimmed result is empty or unchanged, which also keeps the duplicate check from
        /// matching the project's own current name.
        /// </summary>
        private void ProjectEditButton_Click(object sender, EventArgs e)
        {
            int projectID = Convert.ToInt32(ProjectListView.SelectedItems[0].Tag);
            string oldName = ProjectListView.SelectedItems[0].Text;

            string name = Microsoft.VisualBasic.Interaction.InputBox("プロジェクト名を入力してください。", "プロジェクト名の変更", oldName);
            name = name.Trim(new char[] { ' ', '　' });

            if (0 < name.Length && oldName != name)
            {
                if (CheckValues.HaveUnSafePathString(name))
                {
                    MessageBoxComment.ErrorMessage("プロジェクト名には次の半角文字は使用できません。\r\n\\ / : * ? < > | ' \"");
                    return;
                }
                if (!CheckProjectName(name))
                {
                    return;
                }
                // Single quotes are doubled for the SQL literal. UPDATE_DATE takes the database's
                // CURRENT_TIMESTAMP, not the client DateTime.Now text that registration and
                // copying write.
                string sql = $@"UPDATE PROJECT SET PROJECT_NAME = '{name.Replace("'", "''")}', UPDATE_DATE = CURRENT_TIMESTAMP WHERE PROJECT_ID = {projectID};";

                using (var db = Common.GetDbInstance())
                {
                    var result = db.ExecuteQuery(sql);

                    // A result of 0 means no row was updated. The method returns without
                    // refreshing, so the list keeps the old name.
                    if (Convert.ToInt32(result) == 0)
                    {
                        MessageBox.Show("プロジェクト名の変更に失敗しました。", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }

                RefreshProjectListView();
            }
        }
        /// <summary>
        /// CopyProject reports its own failure. The refresh runs either way, so a successful copy
        /// appears in the list with the name from Common.CreateCopyName.
        /// </summary>
        private void ProjectCopyButton_Click(object sender, EventArgs e)
        {
            int oldProjectID = Convert.ToInt32(ProjectListView.SelectedItems[0].Tag);
            string oldName = ProjectListView.SelectedItems[0].Text;

            CopyProject(oldProjectID, oldName);

            RefreshProjectListView();
        }
        /// <summary>
        /// After OK, it builds the delete statements, reads the project's name, runs all statements
        /// in one ExecuteQueries call, clears the stored selection if it pointed at this project,
        /// and removes the project's folder under the result folder. Cancel only refreshes the
        /// list.
        /// </summary>
        private void ProjectDeleteButton_Click(object sender, EventArgs e)
        {
            int projectID = Convert.ToInt32(ProjectListView.SelectedItems[0].Tag);
            if (MessageBox.Show("このプロジェクトに関する全てのデータを削除します。よろしいですか？", "確認",
                       MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
            {
                var pj_name = "";
                var deleteTable = DeleteProject(projectID);
                using (var db = Common.GetDbInstance())
                {
                    var sql = $@"SELECT PROJECT_NAME FROM PROJECT WHERE PROJECT_ID = {projectID}";
                    // The name has to be read before the batch runs, because the last statement
                    // deletes this PROJECT row and the name is needed afterwards to find the
                    // project's result folder.
                    pj_name = db.ExecuteScalar(sql).ToString();
                    if (db.ExecuteQueries(deleteTable) == 0)
                    {
                        MessageBox.Show("プロジェクトの削除に失敗しました。", "error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    var settings = Common.ReadSettings();
                    if (settings.SelectedProjectID == projectID)
                    {
                        // -1 marks "no project selected". RefreshProjectListView then finds no
                        // matching row and leaves the box empty.
                        settings.SelectedProjectID = -1;
                    }
                    Common.SaveSettings(settings);
                }
                var pjDir = new DirectoryInfo(Path.Combine(Common.ReadSettingValue(SettingItem.ResultFolder).ToString(), pj_name));
                // The folder is removed recursively only when the name is more than dots. An empty
                // name, "." or ".." would make the combined path point at the result folder itself
                // or above it.
                if (pjDir.Exists && 0 < pj_name.Trim('.').Length)
                {
                    pjDir.Delete(true);
                }
            }

            RefreshProjectListView();
        }
        /// <summary>
        /// Only builds SQL; nothing is deleted here. For each kind of child object it reads the
        /// project's IDs and queues deletes of the dependent detail rows before the owning rows,
        /// and the PROJECT row is queued last. A kind with no rows adds no statements, so a project
        /// with no child rows yields a single statement.
        /// </summary>
        private string[] DeleteProject(int projectID)
        {
            List<string> delSQLs = new List<string>();
            string sql;

            // 建物
            StringBuilder buildingIDs = new StringBuilder();
            sql = $@"SELECT BUILDING_ID FROM BUILDING WHERE PROJECT_ID = {projectID}";

            using (var db = Common.GetDbInstance())
            {
                foreach (DataRow row in db.SelectData(sql, "Table").Tables[0].Rows)
                {
                    // Each ID is written with a leading comma, so IDs 3, 8 and 12 build ",3,8,12".
                    // Substring(1) below turns that into "3,8,12" for the IN list.
                    buildingIDs.AppendFormat(",{0}", row["BUILDING_ID"].ToString());
                }
            }

            // An empty builder means the project has no buildings. Skipping this block keeps an
            // empty "in ()" list out of the SQL.
            if (0 < buildingIDs.ToString().Length)
            {
                sql = $@"DELETE FROM BUILDING_COORDINATES WHERE BUILDING_ID in ({buildingIDs.ToString().Substring(1)})";
                delSQLs.Add(sql);

                sql = $@"DELETE FROM BUILDING WHERE PROJECT_ID = {projectID}";
                delSQLs.Add(sql);
            }

            // 点煙源
            StringBuilder pointIDs = new StringBuilder();
            sql = $@"SELECT POINT_ID FROM POINT_SOURCE WHERE PROJECT_ID = {projectID}";

            using (var db = Common.GetDbInstance())
            {
                foreach (DataRow row in db.SelectData(sql, "Table").Tables[0].Rows)
                {
                    pointIDs.AppendFormat(",{0}", row["POINT_ID"].ToString());
                }
            }

            if (0 < pointIDs.ToString().Length)
            {
                // Particle and detail rows are keyed by POINT_ID, not by PROJECT_ID, so they are
                // deleted through the collected point IDs before POINT_SOURCE itself.
                sql = $@"DELETE FROM PARTICLE_INFO WHERE POINT_ID in ({pointIDs.ToString().Substring(1)})";
                delSQLs.Add(sql);

                sql = $@"DELETE FROM PS_DETAIL WHERE POINT_ID in ({pointIDs.ToString().Substring(1)})";
                delSQLs.Add(sql);

                sql = $@"DELETE FROM POINT_SOURCE WHERE PROJECT_ID = {projectID}";
                delSQLs.Add(sql);
            }

            // 線状煙源
            StringBuilder lineIDs = new StringBuilder();
            sql = $@"SELECT LINE_ID FROM LINE_SOURCE WHERE PROJECT_ID = {projectID}";

            using (var db = Common.GetDbInstance())
            {
                foreach (DataRow row in db.SelectData(sql, "Table").Tables[0].Rows)
                {
                    lineIDs.AppendFormat(",{0}", row["LINE_ID"].ToString());
                }
            }

            if (0 < lineIDs.ToString().Length)
            {
                sql = $@"DELETE FROM LS_COORDINATES WHERE LINE_ID in ({lineIDs.ToString().Substring(1)})";
                delSQLs.Add(sql);

                sql = $@"DELETE FROM LS_DETAIL WHERE LINE_ID in ({lineIDs.ToString().Substring(1)})";
                delSQLs.Add(sql);

                sql = $@"DELETE FROM LINE_SOURCE WHERE PROJECT_ID = {projectID}";
                delSQLs.Add(sql);
            }

            // 予測点
            StringBuilder recptrIDs = new StringBuilder();
            sql = $@"SELECT RECEPTOR_ID FROM RECEPTOR WHERE PROJECT_ID = {projectID}";

            using (var db = Common.GetDbInstance())
            {
                foreach (DataRow row in db.SelectData(sql, "Table").Tables[0].Rows)
                {
                    recptrIDs.AppendFormat(",{0}", row["RECEPTOR_ID"].ToString());
                }
            }

            if (0 < recptrIDs.ToString().Length)
            {
                sql = $@"DELETE FROM RECEPTOR_COORDINATES WHERE RECEPTOR_ID in ({recptrIDs.ToString().Substring(1)})";
                delSQLs.Add(sql);

                sql = $@"DELETE FROM RECEPTOR WHERE PROJECT_ID = {projectID}";
                delSQLs.Add(sql);
            }

            // 計算条件
            List<int> caseIDs = new List<int>();
            // Case IDs are gathered as integers first and then joined the same comma-first way.
            // Result, drawing and parameter rows hang off CASE_ID and are queued before
            // SIMULATION.
            sql = $@"SELECT CASE_ID FROM SIMULATION WHERE PROJECT_ID = {projectID}";
            using (var db = Common.GetDbInstance())
            {
                foreach (DataRow row in db.SelectData(sql, "Table").Tables[0].Rows)
                {
                    caseIDs.Add(Convert.ToInt32(row["CASE_ID"]));
                }
            }

            StringBuilder simIDs = new StringBuilder();
            foreach (int simID in caseIDs.ToArray())
            {
                simIDs.AppendFormat(",{0}", simID.ToString());
            }

            if (0 < simIDs.ToString().Length)
            {
                sql = $@"DELETE FROM RESULT_FILE WHERE CASE_ID in ({simIDs.ToString().Substring(1)})";
                delSQLs.Add(sql);

                sql = $@"DELETE FROM RESULT_DATA WHERE CASE_ID in ({simIDs.ToString().Substring(1)})";
                delSQLs.Add(sql);

                sql = $@"DELETE FROM RESULT WHERE CASE_ID in ({simIDs.ToString().Substring(1)})";
                delSQLs.Add(sql);

                sql = $@"DELETE FROM DRAWING_INFO WHERE CASE_ID in ({simIDs.ToString().Substring(1)})";
                delSQLs.Add(sql);

                sql = $@"DELETE FROM S_PARAMETER WHERE CASE_ID in ({simIDs.ToString().Substring(1)})";
                delSQLs.Add(sql);

                sql = $@"DELETE FROM SIMULATION WHERE PROJECT_ID = {projectID}";
                delSQLs.Add(sql);
            }

            // This is always added, even when no child rows exist, so the returned array is never
            // empty.
            sql = $@"DELETE FROM PROJECT WHERE PROJECT_ID = {projectID}";
            delSQLs.Add(sql);

            return delSQLs.ToArray();
        }
        /// <summary>
        /// ChangeProject reads the ID from the selected item's Tag. The button is only enabled
        /// while an item is selected, so SelectedItems[0] exists.
        /// </summary>
        private void ProjectSelectButton_Click(object sender, EventArgs e)
        {
            ChangeProject(ProjectListView.SelectedItems[0].Text);
        }
        private void ExitButton_Click(object sender, EventArgs e)
        {
            // Ends the whole application, not just this panel.
            Application.Exit();
        }
        /// <summary>
        /// Loads ID, name and update date of every project ordered by ID, in a table named
        /// "project" that callers reach as Tables[0]. Errors are logged and shown, and the DataSet
        /// created at the start is returned.
        /// </summary>
        private DataSet GetProjectList()
        {
            DataSet ds = new DataSet();
            try
            {
                using (var db = Common.GetDbInstance())
                {
                    string sql = "SELECT PROJECT_ID, PROJECT_NAME, UPDATE_DATE FROM PROJECT ORDER BY project_id";

                    ds = db.SelectData(sql, "project");
                }
            }
            catch (Exception ex)
            {
                Common.WriteExceptionLog(ex);
                MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return ds;
        }
        /// <summary>
        /// Returns false, after showing an error, when any PROJECT row already has exactly this
        /// name. The name is quote-doubled for the literal, so a name containing a single quote is
        /// still compared as typed.
        /// </summary>
        private bool CheckProjectName(string name)
        {
            bool flg = true;
            //プロジェクト名重複チェック

            string sql = $@"SELECT count(*) FROM PROJECT WHERE PROJECT_NAME = '{name.Replace("'", "''")}';";

            using (var db = Common.GetDbInstance())
            {
                var cnt = db.ExecuteScalar(sql);
                if (0 < Convert.ToInt32(cnt))
                {
                    MessageBox.Show("プロジェクト名が既存の名称と重複しています。", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    flg = false;
                }
            }

            return flg;
        }
        /// <summary>
        /// Duplicates a project and everything under it by building one ordered list of INSERT …
        /// SELECT and UPDATE statements and running it with a single ExecuteQueries call. Each kind
        /// of child row gets new IDs counted up from Common.GetMaxID, and a dictionary maps old ID
        /// to new ID. Detail rows are first copied with their old CASE_ID and then moved to the new
        /// case in the final loop.
        /// </summary>
        private void CopyProject(int oldProjectID, string oldName)
        {
            //プロジェクトのコピー
            var newPjName = Common.CreateCopyName(oldName, TableName.PROJECT);

            // All IDs are fetched before any statement runs, so the SELECTs that drive the loops
            // below see only the source project's rows.
            int newPjID = Common.GetMaxID(TableName.PROJECT);
            List<string> sqls = new List<string>();

            // Copies the source PROJECT row with the new ID, the quote-doubled copy name and the
            // current time as the last column. All other listed columns, including SELECTED and
            // the map settings, come over unchanged.
            string sql = string.Format(@"INSERT INTO PROJECT SELECT  {0},'{1}' as PROJECT_NAME,SELECTED,MAP_WIDTH,MAP_HEIGHT,SCALE_F,DPI,MAP_SCALE,SCALE,X,Y,WIDTH,HEIGHT,MAP_IMAGE," +
                "'{3}' FROM PROJECT WHERE PROJECT_ID = {2}", newPjID, newPjName.Replace("'", "''"), oldProjectID, DateTime.Now.ToString());
            sqls.Add(sql);

            //条件
            Dictionary<int, int> newCasID = new Dictionary<int, int>();
            sql = $@"SELECT CASE_ID FROM SIMULATION WHERE PROJECT_ID = {oldProjectID}";

            int simID = Common.GetMaxID(TableName.SIMULATION);
            int cnt = 0;
            using (var db = Common.GetDbInstance())
            {
                foreach (DataRow row in db.SelectData(sql, "Table").Tables[0].Rows)
                {
                    int oldCasID = Convert.ToInt32(row["CASE_ID"]);
                    // New case IDs are consecutive from the GetMaxID value: with 10 returned and
                    // source cases 4, 7 and 9, the map becomes 4→10, 7→11, 9→12.
                    int newCasID2 = simID + cnt;

                    sql = $@"INSERT INTO SIMULATION  SELECT {newPjID}, {newCasID2}, CASE_NAME, TERM_F, CHEMICAL_NAME, " +
                            $@"MOLAR_WEIGHT, ASPECT_F, DMC, SETTING_HASH, NULL, '{DateTime.Now.ToString()}' FROM SIMULATION WHERE PROJECT_ID = {oldProjectID} AND CASE_ID = {oldCasID}";
                    sqls.Add(sql);

                    newCasID.Add(oldCasID, newCasID2);
                    cnt++;
                }
            }


            // 建物
            Dictionary<int, int> newBldID = new Dictionary<int, int>();
            sql = $@"SELECT BUILDING_ID FROM BUILDING WHERE PROJECT_ID = {oldProjectID}";

            int bldID0 = Common.GetMaxID(TableName.BUILDING);
            cnt = 0;
            using (var db = Common.GetDbInstance())
            {
                foreach (DataRow row in db.SelectData(sql, "Table").Tables[0].Rows)
                {
                    int oldBldID = Convert.ToInt32(row["BUILDING_ID"]);
                    int newBldID2 = bldID0 + cnt;

                    sql = $@"INSERT INTO BUILDING (PROJECT_ID, BUILDING_ID, BUILDING_NAME, BUILDING_HEIGHT, BUILDING_WIDTH, UPDATE_DATE) " +
                            $@"SELECT {newPjID}, {newBldID2}, BUILDING_NAME, BUILDING_HEIGHT, BUILDING_WIDTH, '{ DateTime.Now.ToString()}' FROM BUILDING WHERE PROJECT_ID = {oldProjectID} AND BUILDING_ID = {oldBldID}";
                    sqls.Add(sql);

                    // Building coordinates are keyed by BUILDING_ID, so they are copied per
                    // building under the new ID right after that building's own row.
                    sql = $@"INSERT INTO BUILDING_COORDINATES SELECT {newBldID2}, BUILDING_SQ, CONVERT_F, X, Y, '{ DateTime.Now.ToString()}' FROM BUILDING_COORDINATES WHERE BUILDING_ID = {oldBldID}";
                    sqls.Add(sql);

                    newBldID.Add(oldBldID, newBldID2);
                    cnt++;
                }
            }

            // 点煙源
            Dictionary<int, int> newPtID = new Dictionary<int, int>();
            sql = $@"SELECT POINT_ID FROM POINT_SOURCE WHERE PROJECT_ID = {oldProjectID}";

            int ptmID = Common.GetMaxID(TableName.POINT_SOURCE);
            cnt = 0;
            using (var db = Common.GetDbInstance())
            {
                foreach (DataRow row in db.SelectData(sql, "Table").Tables[0].Rows)
                {
                    int oldPtID = Convert.ToInt32(row["POINT_ID"]);
                    int newPtID2 = ptmID + cnt;

                    sql = $@"INSERT INTO POINT_SOURCE SELECT {newPjID}, {newPtID2}, POINT_NAME, X, Y, STACK_HEIGHT, ALTITUDE, " +
                            $@"'{ DateTime.Now.ToString()}' FROM POINT_SOURCE WHERE PROJECT_ID = {oldProjectID} AND POINT_ID = {oldPtID}";
                    sqls.Add(sql);

                    // Particle and detail rows still carry the source CASE_ID at this point. The
                    // last loop rewrites them to the new case IDs once every case has been mapped.
                    sql = $@"INSERT INTO PARTICLE_INFO SELECT {newPtID2}, CASE_ID, PS_LOW, PS_HIGH, WEIGHT_RATE, GRAVITY, '{ DateTime.Now.ToString()}' " +
                            $@"FROM PARTICLE_INFO WHERE POINT_ID = {oldPtID}";
                    sqls.Add(sql);

                    sql = $@"INSERT INTO PS_DETAIL SELECT {newPtID2}, CASE_ID, VOLUME, UNIT, PATTERN_ID, DOWNWASH_F, PLUMEPUFF_F, SPEED_F, " +
                            $@"BORE, GAS_TEMP, GAS_SPEED, GAS_VOLUME, DISTRIBUTION, '{ DateTime.Now.ToString()}' FROM PS_DETAIL WHERE POINT_ID = {oldPtID}";
                    sqls.Add(sql);

                    newPtID.Add(oldPtID, newPtID2);
                    cnt++;
                }
            }

            // 線煙源
            Dictionary<int, int> newLsID = new Dictionary<int, int>();
            sql = $@"SELECT LINE_ID FROM LINE_SOURCE WHERE PROJECT_ID = {oldProjectID}";

            int lnmID = Common.GetMaxID(TableName.LINE_SOURCE);
            cnt = 0;
            using (var db = Common.GetDbInstance())
            {
                foreach (DataRow row in db.SelectData(sql, "Table").Tables[0].Rows)
                {
                    int oldLsID = Convert.ToInt32(row["LINE_ID"]);
                    int newLsID2 = lnmID + cnt;

                    sql = $@"INSERT INTO LINE_SOURCE SELECT {newPjID}, {newLsID2}, LINE_NAME, LINE_WIDTH, '{ DateTime.Now.ToString()}' " +
                            $@"FROM LINE_SOURCE WHERE PROJECT_ID = {oldProjectID} AND LINE_ID = {oldLsID}";
                    sqls.Add(sql);

                    // Coordinates and detail rows follow the new LINE_ID in the same way as for
                    // point sources. LS_DETAIL keeps the old CASE_ID until the last loop.
                    sql = $@"INSERT INTO LS_COORDINATES SELECT {newLsID2}, LINE_SQ, XS, YS, XE, YE, '{ DateTime.Now.ToString()}' " +
                            $@"FROM LS_COORDINATES WHERE LINE_ID = {oldLsID}";
                    sqls.Add(sql);

                    sql = $@"INSERT INTO LS_DETAIL SELECT {newLsID2}, CASE_ID, VOLUME, UNIT, PATTERN_ID, '{ DateTime.Now.ToString()}' " +
                            $@"FROM LS_DETAIL WHERE LINE_ID = {oldLsID}";
                    sqls.Add(sql);

                    newLsID.Add(oldLsID, newLsID2);
                    cnt++;
                }
            }

            // 予測点
            Dictionary<int, int> newRecepID = new Dictionary<int, int>();
            sql = $@"SELECT RECEPTOR_ID FROM RECEPTOR WHERE PROJECT_ID = {oldProjectID}";

            int recptrID = Common.GetMaxID(TableName.RECEPTOR);
            cnt = 0;
            using (var db = Common.GetDbInstance())
            {
                foreach (DataRow row in db.SelectData(sql, "Table").Tables[0].Rows)
                {
                    int oldRecepID = Convert.ToInt32(row["RECEPTOR_ID"]);
                    int newRecepID2 = recptrID + cnt;


                    sql = $@"INSERT INTO RECEPTOR SELECT {newPjID}, {newRecepID2}, RECEPTOR_NAME, GRID_F, GRID_X, GRID_Y, GRID_WIDTH, GRID_HEIGHT, " +
                            $@"DIVISION_F, DIV_X, DIV_Y, ALTITUDE_F, '{ DateTime.Now.ToString()}' " +
                            $@"FROM RECEPTOR WHERE PROJECT_ID = {oldProjectID} AND RECEPTOR_ID = {oldRecepID}";
                    sqls.Add(sql);

                    sql = $@"INSERT INTO RECEPTOR_COORDINATES SELECT {newRecepID2}, RECEPTOR_SQ, X, Y, Z, ALTITUDE, RECEPTOR_NAME, SITE_F, " +
                            $@"'{ DateTime.Now.ToString()}' FROM RECEPTOR_COORDINATES WHERE RECEPTOR_ID = {oldRecepID}";
                    sqls.Add(sql);

                    newRecepID.Add(oldRecepID, newRecepID2);
                    cnt++;
                }
            }

            // For each copied case, copies its S_PARAMETER rows and then rewrites the values that
            // name an old building, point source, line source or receptor ID to the new ID. It
            // also moves the point and line detail rows of the new sources from the old case to
            // the new one. Per case this adds 1 + B + 3P + 2L + R statements, where B, P, L and R
            // count the buildings, point sources, line sources and receptors.
            foreach (int key in newCasID.Keys)
            {

                int oldID = key;
                int newID = newCasID[key];

                sql = $@"INSERT INTO S_PARAMETER SELECT {newID}, ITEM, VALUE, '{ DateTime.Now.ToString()}' FROM S_PARAMETER WHERE CASE_ID = {oldID}";
                sqls.Add(sql);

                foreach (int key2 in newBldID.Keys)
                {
                    int newBuild = newBldID[key2];

                    // S_PARAMETER stores IDs as text, so the match and the replacement are quoted
                    // strings: with building 5 mapped to 20, a BUILDING parameter valued '5'
                    // becomes '20' for the new case only.
                    sql = $@"UPDATE S_PARAMETER SET VALUE = '{newBuild}' WHERE CASE_ID = {newID} AND ITEM = 'BUILDING' AND VALUE = '{key2}'";
                    sqls.Add(sql);
                }

                foreach (int key2 in newPtID.Keys)
                {
                    int newPt = newPtID[key2];

                    sql = $@"UPDATE S_PARAMETER SET VALUE = '{newPt}' WHERE CASE_ID = {newID} AND ITEM = 'POINT_SOURCE' AND VALUE = '{key2}'";
                    sqls.Add(sql);

                    // Only rows of the new point (POINT_ID = newPt) are changed, so the source
                    // project's detail rows keep their own CASE_ID.
                    sql = $@"UPDATE PS_DETAIL SET CASE_ID = {newID} WHERE POINT_ID = {newPt} AND CASE_ID = {oldID}";
                    sqls.Add(sql);

                    sql = $@"UPDATE PARTICLE_INFO SET CASE_ID = {newID} WHERE POINT_ID = {newPt} AND CASE_ID = {oldID}";
                    sqls.Add(sql);
                }

                foreach (int key2 in newLsID.Keys)
                {
                    int newLs = newLsID[key2];

                    sql = $@"UPDATE S_PARAMETER SET VALUE = '{newLs}' WHERE CASE_ID = {newID} AND ITEM = 'LINE_SOURCE' AND VALUE = '{key2}'";
                    sqls.Add(sql);

                    sql = $@"UPDATE LS_DETAIL SET CASE_ID = {newID} WHERE LINE_ID = {newLs} AND CASE_ID = {oldID}";
                    sqls.Add(sql);
                }

                foreach (int key2 in newRecepID.Keys)
                {
                    int newRecep = newRecepID[key2];

                    sql = $@"UPDATE S_PARAMETER SET VALUE = '{newRecep}' WHERE CASE_ID = {newID} AND ITEM = 'RECEPTOR' AND VALUE = '{key2}'";
                    sqls.Add(sql);
                }

            }

            int ans = -1;
            using (var db = Common.GetDbInstance())
            {
                // All statements go out in list order, so every UPDATE follows the INSERTs it
                // changes. A return of 0 is treated as failure.
                ans = db.ExecuteQueries(sqls.ToArray());
            }

            if (ans == 0)
            {
                MessageBox.Show("プロジェクトの複製に失敗しました", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// DoubleClick has no position, so the item is looked up at the point saved by MouseDown.
        /// The project is made current and the list is refreshed.
        /// </summary>
        private void ProjectListView_DoubleClick(object sender, EventArgs e)
        {
            ListViewItem itemAt = ProjectListView.GetItemAt(mousePoint.X, mousePoint.Y);
            ChangeProject(itemAt.Text);
            RefreshProjectListView();
        }
        /// <summary>
        /// Shows the name in the box, then stores the selected item's Tag as the SelectedProjectID
        /// setting. The name argument is only displayed; the ID always comes from the list
        /// selection. Settings are written only when the ID differs from the stored one.
        /// </summary>
        private void ChangeProject(string name)
        {
            SelectedProjectTextBox.Text = name;
            var settings = Common.ReadSettings();
            // The stored value goes through its string form, and -1 is used when it does not parse
            // as an int, so a bad setting still counts as different and gets saved.
            if (!int.TryParse(settings.SelectedProjectID.ToString(), out int selectedID))
            {
                selectedID = -1;
            }
            settings.SelectedProjectID = Convert.ToInt32(ProjectListView.SelectedItems[0].Tag);
            if (selectedID != settings.SelectedProjectID)
            {
                Common.SaveSettings(settings);
            }

        }

        /// <summary>
        /// Only records the position. Selection and double-click handling read it later.
        /// </summary>
        private void ProjectListView_MouseDown(object sender, MouseEventArgs e)
        {
            mousePoint = new System.Drawing.Point(e.X, e.Y);
        }

        /// <summary>
        /// Buttons are enabled only when an item lies under the last mouse-down point. A click on
        /// blank space below the rows clears the selection and also finds no item, so the buttons
        /// turn off.
        /// </summary>
        private void ProjectListView_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            ListViewItem itemAt = ProjectListView.GetItemAt(mousePoint.X, mousePoint.Y);
            EnabledButton(itemAt != null);
        }

        private void ProjectListView_Resize(object sender, EventArgs e)
        {
            var width = ProjectListView.Width;
            // The guard covers any Resize before InitializeProjectListView adds the two columns.
            // The first column takes the rest of the width: at 697 pixels it becomes 547 next to
            // the fixed 150.
            if (1 < ProjectListView.Columns.Count)
            {
                ProjectListView.Columns[0].Width = width - 150;
                ProjectListView.Columns[1].Width = 150;
            }
        }

        /// <summary>
        /// Releases the components container when there is one, then lets UserControl dispose the
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: a 9-column table with 6-pixel edge columns, one stretching column and
        /// six 117-pixel columns; three rows of 37 pixels, fill and 40 pixels. The label and
        /// selected-project box sit on the top row, the list spans seven columns in the middle, and
        /// the six buttons fill columns 2 to 7 of the bottom row. The Yu Gothic UI font set here is
        /// replaced by the settings font in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.ProjectRegistrationButton = new System.Windows.Forms.Button();
            this.ProjectEditButton = new System.Windows.Forms.Button();
            this.ProjectCopyButton = new System.Windows.Forms.Button();
            this.ProjectDeleteButton = new System.Windows.Forms.Button();
            this.ProjectSelectButton = new System.Windows.Forms.Button();
            this.ProjectRegistrationLabel = new System.Windows.Forms.Label();
            this.ProjectListView = new System.Windows.Forms.ListView();
            this.SelectedProjectTextBox = new System.Windows.Forms.TextBox();
            this.SelectedProjectLabel = new System.Windows.Forms.Label();
            this.ExitButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 9;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 117F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 117F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 117F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 117F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 117F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 117F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.tableLayoutPanel1.Controls.Add(this.ProjectRegistrationButton, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.ProjectEditButton, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.ProjectCopyButton, 4, 2);
            this.tableLayoutPanel1.Controls.Add(this.ProjectDeleteButton, 5, 2);
            this.tableLayoutPanel1.Controls.Add(this.ProjectSelectButton, 6, 2);
            this.tableLayoutPanel1.Controls.Add(this.ProjectRegistrationLabel, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.ProjectListView, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.SelectedProjectTextBox, 6, 0);
            this.tableLayoutPanel1.Controls.Add(this.SelectedProjectLabel, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.ExitButton, 7, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(715, 357);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // ProjectRegistrationButton
            // 
            this.ProjectRegistrationButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.ProjectRegistrationButton.Location = new System.Drawing.Point(10, 323);
            this.ProjectRegistrationButton.Name = "ProjectRegistrationButton";
            this.ProjectRegistrationButton.Size = new System.Drawing.Size(111, 28);
            this.ProjectRegistrationButton.TabIndex = 0;
            this.ProjectRegistrationButton.Text = "新規登録(&N)";
            this.ProjectRegistrationButton.UseVisualStyleBackColor = true;
            this.ProjectRegistrationButton.Click += new System.EventHandler(this.ProjectRegistrationButton_Click);
            // 
            // ProjectEditButton
            // 
            this.ProjectEditButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.ProjectEditButton.Location = new System.Drawing.Point(127, 323);
            this.ProjectEditButton.Name = "ProjectEditButton";
            this.ProjectEditButton.Size = new System.Drawing.Size(111, 28);
            this.ProjectEditButton.TabIndex = 1;
            this.ProjectEditButton.Text = "編集(&E)";
            this.ProjectEditButton.UseVisualStyleBackColor = true;
            this.ProjectEditButton.Click += new System.EventHandler(this.ProjectEditButton_Click);
            // 
            // ProjectCopyButton
            // 
            this.ProjectCopyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.ProjectCopyButton.Location = new System.Drawing.Point(244, 323);
            this.ProjectCopyButton.Name = "ProjectCopyButton";
            this.ProjectCopyButton.Size = new System.Drawing.Size(111, 28);
            this.ProjectCopyButton.TabIndex = 2;
            this.ProjectCopyButton.Text = "複製(&C)";
            this.ProjectCopyButton.UseVisualStyleBackColor = true;
            this.ProjectCopyButton.Click += new System.EventHandler(this.ProjectCopyButton_Click);
            // 
            // ProjectDeleteButton
            // 
            this.ProjectDeleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.ProjectDeleteButton.Location = new System.Drawing.Point(361, 323);
            this.ProjectDeleteButton.Name = "ProjectDeleteButton";
            this.ProjectDeleteButton.Size = new System.Drawing.Size(111, 28);
            this.ProjectDeleteButton.TabIndex = 3;
            this.ProjectDeleteButton.Text = "削除(&D)";
            this.ProjectDeleteButton.UseVisualStyleBackColor = true;
            this.ProjectDeleteButton.Click += new System.EventHandler(this.ProjectDeleteButton_Click);
            // 
            // ProjectSelectButton
            // 
            this.ProjectSelectButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.ProjectSelectButton.Location = new System.Drawing.Point(478, 323);
            this.ProjectSelectButton.Name = "ProjectSelectButton";
            this.ProjectSelectButton.Size = new System.Drawing.Size(111, 28);
            this.ProjectSelectButton.TabIndex = 4;
            this.ProjectSelectButton.Text = "選択(&S)";
            this.ProjectSelectButton.UseVisualStyleBackColor = true;
            this.ProjectSelectButton.Click += new System.EventHandler(this.ProjectSelectButton_Click);
            // 
            // ProjectRegistrationLabel
            // 
            this.ProjectRegistrationLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.ProjectRegistrationLabel.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.ProjectRegistrationLabel, 3);
            this.ProjectRegistrationLabel.Location = new System.Drawing.Point(9, 11);
            this.ProjectRegistrationLabel.Name = "ProjectRegistrationLabel";
            this.ProjectRegistrationLabel.Size = new System.Drawing.Size(150, 15);
            this.ProjectRegistrationLabel.TabIndex = 5;
            this.ProjectRegistrationLabel.Text = "プロジェクトを登録してください。";
            // 
            // ProjectListView
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.ProjectListView, 7);
            this.ProjectListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ProjectListView.Location = new System.Drawing.Point(9, 40);
            this.ProjectListView.Name = "ProjectListView";
            this.ProjectListView.Size = new System.Drawing.Size(697, 274);
            this.ProjectListView.TabIndex = 8;
            this.ProjectListView.UseCompatibleStateImageBehavior = false;
            this.ProjectListView.SelectedIndexChanged += new System.EventHandler(this.ProjectListView_SelectedIndexChanged_1);
            this.ProjectListView.DoubleClick += new System.EventHandler(this.ProjectListView_DoubleClick);
            this.ProjectListView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ProjectListView_MouseDown);
            this.ProjectListView.Resize += new System.EventHandler(this.ProjectListView_Resize);
            // 
            // SelectedProjectTextBox
            // 
            this.SelectedProjectTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.SelectedProjectTextBox.BackColor = System.Drawing.Color.LightPink;
            this.tableLayoutPanel1.SetColumnSpan(this.SelectedProjectTextBox, 2);
            this.SelectedProjectTextBox.Location = new System.Drawing.Point(478, 7);
            this.SelectedProjectTextBox.Name = "SelectedProjectTextBox";
            this.SelectedProjectTextBox.Size = new System.Drawing.Size(228, 23);
            this.SelectedProjectTextBox.TabIndex = 7;
            // 
            // SelectedProjectLabel
            // 
            this.SelectedProjectLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.SelectedProjectLabel.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.SelectedProjectLabel, 2);
            this.SelectedProjectLabel.Location = new System.Drawing.Point(370, 11);
            this.SelectedProjectLabel.Name = "SelectedProjectLabel";
            this.SelectedProjectLabel.Size = new System.Drawing.Size(102, 15);
            this.SelectedProjectLabel.TabIndex = 6;
            this.SelectedProjectLabel.Text = "使用するプロジェクト";
            // 
            // ExitButton
            // 
            this.ExitButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.ExitButton.Location = new System.Drawing.Point(595, 323);
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new System.Drawing.Size(111, 28);
            this.ExitButton.TabIndex = 9;
            this.ExitButton.Text = "終了(&X)";
            this.ExitButton.UseVisualStyleBackColor = true;
            this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
            // 
            // ProjectControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font("Yu Gothic UI", 9F);
            this.Name = "ProjectControl";
            this.Size = new System.Drawing.Size(715, 357);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
