/*
 * Lists the current project's calculation cases and drives adding, editing, copying and deleting
 * them, plus opening each case's setting panels through buttons built from the casePanels table.
 * The constructor loads the project first, so projectID is fixed before any query or panel runs.
 * GetListSelectedID is the single path for reading the selection: it returns the selected row's
 * Tag and, as a side effect, enables or disables every case-specific button. After each change,
 * RefreshCaseListView rebuilds the list from the database and disables those buttons again,
 * because rebuilding the list drops the selection. The status column compares each stored result
 * hash with the setting hash computed fresh from the current settings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DALROTRA
{
    /// <summary>
    /// 計算ケース画面（選択中のプロジェクトのケースの一覧・新規・編集・複製・削除と、ケースごとの設定画面の呼び出し）
    /// </summary>
    /// <remarks>
    /// Common.DeleteDbData はこのクラス名を見てケース単位の削除を行うため、削除はこのクラスのメソッドから直接呼ぶ。
    /// </remarks>
    public class SimulationControl : UserControl
    {
        /// <summary>
        /// Read once in the constructor. Every query, duplicate check, copy and panel factory in
        /// this class uses this value.
        /// </summary>
        private readonly int projectID;
        private ListView CaseListView;
        private Button CaseRegistrationButton;
        private Button CaseEditButton;
        private Button CaseCopyButton;
        private Button CaseDeleteButton;
        private Button ExitButton;
        /// <summary>
        /// Holds the buttons generated from casePanels. EnabledButton switches them together with
        /// edit, copy and delete.
        /// </summary>
        private FlowLayoutPanel PanelButtons;

        /// <summary>
        /// ケースごとの設定画面（ボタン名と画面の作成）。各画面はここに一行ずつ加える
        /// </summary>
        private readonly Tuple<string, Func<int, int, Control>>[] casePanels =
        {
            Tuple.Create<string, Func<int, int, Control>>("建屋", (p, c) => new buildingControl(p, c)),
            Tuple.Create<string, Func<int, int, Control>>("発生源", (p, c) => new PollutantControl(p, c)),
            Tuple.Create<string, Func<int, int, Control>>("計算点", (p, c) => new ReceptorControl(p, c)),
            Tuple.Create<string, Func<int, int, Control>>("気象", (p, c) => new MeteorologyControl(p, c)),
            Tuple.Create<string, Func<int, int, Control>>("計算設定", (p, c) => new SimulationDetailControl(p, c)),
        };

        public SimulationControl()
        {
            // ReadProjectData must run before ProjectID is read, or projectID would take whatever
            // ProjectInfo held before.
            ProjectInfo.ReadProjectData();
            projectID = ProjectInfo.ProjectID;
            // Must come before the loop below, which adds buttons to PanelButtons and reads
            // CaseListView, both created here.
            InitializeComponent();
            this.Font = new Font(Common.ReadSettingValue(SettingItem.SystemFont).ToString(), 9F);
            foreach (var panel in casePanels)
            {
                // Starts disabled because nothing is selected yet. It is enabled only when
                // GetListSelectedID sees a selection, so SelectedItems[0] in the handler has an
                // item.
                Button b = new Button { Text = panel.Item1, AutoSize = true, Enabled = false };
                // The foreach variable is fresh on each iteration, so every handler calls its own
                // factory and label.
                b.Click += (o, e) =>
                {
                    // The factory gets the project ID and the selected case ID. The panel title is
                    // the button label, " - ", then the case name, for example "気象 - ケースA".
                    MainForm.ShowPanel(panel.Item2(projectID, GetListSelectedID()), panel.Item1 + " - " + CaseListView.SelectedItems[0].Text);
                    // Recomputes the status column after ShowPanel returns. This also clears the
                    // selection and disables the case buttons.
                    RefreshCaseListView();
                };
                PanelButtons.Controls.Add(b);
            }
            // Fills the list once at start-up.
            RefreshCaseListView();
        }

        /// <summary>
        /// 一覧を作り直す（状態は設定ハッシュと結果ハッシュの比較）
        /// </summary>
        private void RefreshCaseListView()
        {
            CaseListView.Items.Clear();
            // @P is bound to projectID. Rows come in CASE_ID order.
            string sql = "SELECT CASE_ID, CASE_NAME, TERM_F, CHEMICAL_NAME, RESULT_HASH, UPDATE_DATE FROM SIMULATION WHERE PROJECT_ID = @P ORDER BY CASE_ID";
            using (DataSet ds = ResultComponent.Select(new Dictionary<string, string> { { "SIMULATION", sql } }, null, "@P", projectID))
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    int caseID = Convert.ToInt32(row["CASE_ID"]);
                    // One setting-hash computation per listed case, built from that case's current
                    // saved settings.
                    string setting = Common.CalculateSettingHash2(caseID, true);
                    string result = row["RESULT_HASH"].ToString();
                    // A NULL RESULT_HASH gives an empty string from ToString and shows 未計算. A hash
                    // equal to the setting hash shows 計算済み. Any other stored hash means the
                    // settings changed after the last run.
                    string state = result.Length == 0 ? "未計算" : result == setting ? "計算済み" : "計算後に設定変更あり";
                    ListViewItem lvi = new ListViewItem(new[] { row["CASE_NAME"].ToString(), Convert.ToBoolean(row["TERM_F"]) ? "長期" : "短期",
                        row["CHEMICAL_NAME"].ToString(), state, row["UPDATE_DATE"].ToString() });
                    // The case ID travels in Tag, and GetListSelectedID reads it back.
                    lvi.Tag = caseID;
                    CaseListView.Items.Add(lvi);
                }
            }
            // Items.Clear removed the selection, so the buttons are disabled to match.
            EnabledButton(false);
        }

        /// <summary>
        /// 選択中のケースID（未選択は -1）。選択の有無に合わせてボタンを切り替える
        /// </summary>
        private int GetListSelectedID()
        {
            // MultiSelect is off, so at most one item is selected. -1 stands for "none".
            int id = CaseListView.SelectedItems.Count == 0 ? -1 : Convert.ToInt32(CaseListView.SelectedItems[0].Tag);
            EnabledButton(id != -1);
            return id;
        }

        /// <summary>
        /// Registration and exit are not touched here, so they stay usable without a selection.
        /// </summary>
        private void EnabledButton(bool boolButton)
        {
            CaseEditButton.Enabled = boolButton;
            CaseCopyButton.Enabled = boolButton;
            CaseDeleteButton.Enabled = boolButton;
            foreach (Control c in PanelButtons.Controls)
            {
                c.Enabled = boolButton;
            }
        }

        private void CaseRegistrationButton_Click(object sender, EventArgs e)
        {
            // -1 tells EditCase to create a new row instead of editing one.
            EditCase(-1);
        }

        private void CaseEditButton_Click(object sender, EventArgs e)
        {
            EditCase(GetListSelectedID());
        }

        /// <summary>
        /// ケースの新規登録・編集（名称、長期／短期、対象物質、粒子の扱い）。新規はケースID -1 の行で登録する
        /// </summary>
        private void EditCase(int caseID)
        {
            DataSet ds = new DataSet();
            // The SIMULATION table supplies the schema for a new row, or the existing row at
            // Rows[0] when editing.
            if (!SimulationDetailComponent.GetSimulation(ref ds, caseID))
            {
                MessageBoxComment.ErrorMessage("［致命的なエラー］計算情報の取得に失敗しました。");
                return;
            }
            DataTable dt = ds.Tables["SIMULATION"];
            // A new row is not added to the table until the dialog is confirmed, so cancelling
            // leaves the DataSet unchanged.
            DataRow row = caseID == -1 ? dt.NewRow() : dt.Rows[0];
            // New cases default to short term, no particle handling and DMC 0.
            if (caseID == -1)
            {
                row["PROJECT_ID"] = projectID;
                row["CASE_ID"] = -1;
                row["TERM_F"] = false;
                row["ASPECT_F"] = false;
                row["DMC"] = 0;
            }

            // dsChemi is disposed together with the dialog. The combo box is bound to its first
            // table.
            using (DataSet dsChemi = ChemiComponent.ChemicalSubstanceDataSet())
            using (Form f = new Form { Text = caseID == -1 ? "計算ケースの新規登録" : "計算ケースの編集", ClientSize = new Size(360, 220), FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, Font = this.Font })
            {
                TextBox name = new TextBox { Text = row["CASE_NAME"].ToString(), Width = 220 };
                // Both radio buttons sit in one FlowLayoutPanel, so checking one unchecks the
                // other.
                RadioButton shortTerm = new RadioButton { Text = "短期", AutoSize = true, Checked = !Convert.ToBoolean(row["TERM_F"]) };
                RadioButton longTerm = new RadioButton { Text = "長期", AutoSize = true, Checked = Convert.ToBoolean(row["TERM_F"]) };
                ComboBox chemi = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220, DataSource = dsChemi.Tables[0], DisplayMember = "SUBSTANCE_NAME" };
                CheckBox aspect = new CheckBox { Text = "粒子", AutoSize = true, Checked = Convert.ToBoolean(row["ASPECT_F"]) };
                TextBox dmc = new TextBox { Text = row["DMC"].ToString(), Width = 100 };
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
                Button cancel = new Button { Text = "キャンセル", DialogResult = DialogResult.Cancel };
                TableLayoutPanel t = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, Padding = new Padding(8) };
                t.Controls.AddRange(new Control[] { new Label { Text = "ケース名", AutoSize = true }, name,
                    new Label { Text = "計算期間", AutoSize = true }, new FlowLayoutPanel { AutoSize = true, Controls = { shortTerm, longTerm } },
                    new Label { Text = "対象物質", AutoSize = true }, chemi,
                    aspect, new FlowLayoutPanel { AutoSize = true, Controls = { new Label { Text = "粒子密度", AutoSize = true }, dmc } },
                    ok, cancel });
                f.Controls.Add(t);
                f.AcceptButton = ok;
                f.CancelButton = cancel;
                // The saved substance is selected on Load. If CHEMICAL_NAME is not found (for
                // example, a new case with an empty name), FindIndex gives -1 and Math.Max turns
                // it into 0, the first substance.
                f.Load += (o, e) => chemi.SelectedIndex = Math.Max(0, dsChemi.Tables[0].Rows.Cast<DataRow>().ToList().FindIndex(r => r["SUBSTANCE_NAME"].ToString() == row["CHEMICAL_NAME"].ToString()));

                // Cancel returns before any validation or database write.
                if (f.ShowDialog(this) != DialogResult.OK) return;
                string caseName = name.Text.Trim(new char[] { ' ', '　' });
                double dmcValue = 0;
                if (caseName.Length == 0)
                {
                    MessageBoxComment.InputError("ケース名");
                    return;
                }
                // The case ID is passed along with the name. Any non-empty message rejects the
                // name.
                string message = CheckValues.CheckDuplicateName(projectID, caseID, TableName.SIMULATION, caseName);
                if (message.Length > 0)
                {
                    MessageBoxComment.ErrorMessage(message);
                    return;
                }
                // DMC is parsed only when particles are checked. Otherwise dmcValue stays 0 and
                // the text box is ignored.
                if (aspect.Checked && !double.TryParse(dmc.Text, out dmcValue))
                {
                    MessageBoxComment.RealError("粒子密度");
                    return;
                }
                // SelectedItem is null when the substance list is empty, which stores an empty
                // name and a molar weight of 0.
                DataRowView chemiRow = (DataRowView)chemi.SelectedItem;
                row["CASE_NAME"] = caseName;
                row["TERM_F"] = longTerm.Checked;
                row["CHEMICAL_NAME"] = chemiRow == null ? "" : chemiRow["SUBSTANCE_NAME"];
                row["MOLAR_WEIGHT"] = chemiRow == null ? 0 : chemiRow["MOLAR_WEIGHT"];
                row["ASPECT_F"] = aspect.Checked;
                row["DMC"] = aspect.Checked ? dmcValue : 0;
            }

            // The new row joins the table only after every check has passed.
            if (caseID == -1)
            {
                dt.Rows.Add(row);
            }
            using (var db = Common.GetDbInstance())
            {
                // SubmitChangeSimulation turns the DataSet's pending changes into SQL, and they
                // run through one db instance.
                db.ExecuteQueries(CalculationComponent.SubmitChangeSimulation(ds, projectID).ToArray());
            }
            RefreshCaseListView();
        }

        /// <summary>
        /// 選択中のケースを、設定と計算結果ごと複製する
        /// </summary>
        private void CaseCopyButton_Click(object sender, EventArgs e)
        {
            int caseID = GetListSelectedID();
            // The copy's name is derived from the selected case name within this project.
            string newName = Common.CreateCopyName(CaseListView.SelectedItems[0].Text, TableName.SIMULATION, projectID);
            // The value from GetMaxID is used both as the copy's ID and as the last CopyDbTable
            // argument.
            int newID = Common.GetMaxID(TableName.SIMULATION);
            Common.CopyDbTable(TableName.SIMULATION, caseID, newID, newName, newID);
            RefreshCaseListView();
        }

        /// <summary>
        /// 選択中のケースを、設定と計算結果ごと削除する
        /// </summary>
        private void CaseDeleteButton_Click(object sender, EventArgs e)
        {
            // The ID is read before the confirmation prompt. Anything other than Yes aborts
            // without deleting.
            int caseID = GetListSelectedID();
            if (MessageBoxComment.DeleteMessage("計算ケース「" + CaseListView.SelectedItems[0].Text + "」") != DialogResult.Yes)
            {
                return;
            }
            // Removes the case together with its settings and results. The list is then rebuilt.
            Common.DeleteDbData(TableName.SIMULATION, caseID);
            RefreshCaseListView();
        }

        private void ExitButton_Click(object sender, EventArgs e)
        {
            // Ends the whole application, not just this screen.
            Application.Exit();
        }

        /// <summary>
        /// Builds the list and buttons in code. SelectedIndexChanged calls GetListSelectedID only
        /// for its button-toggling side effect, and PanelButtons sits between delete and exit.
        /// </summary>
        private void InitializeComponent()
        {
            this.CaseListView = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, GridLines = true, MultiSelect = false, HideSelection = false };
            this.CaseListView.Columns.Add("ケース名", 300);
            this.CaseListView.Columns.Add("計算期間", 80);
            this.CaseListView.Columns.Add("対象物質", 200);
            this.CaseListView.Columns.Add("状態", 160);
            this.CaseListView.Columns.Add("最終更新日", 150);
            this.CaseListView.SelectedIndexChanged += (o, e) => GetListSelectedID();
            this.CaseRegistrationButton = new Button { Text = "新規登録", AutoSize = true };
            this.CaseRegistrationButton.Click += new EventHandler(this.CaseRegistrationButton_Click);
            this.CaseEditButton = new Button { Text = "編集", AutoSize = true };
            this.CaseEditButton.Click += new EventHandler(this.CaseEditButton_Click);
            this.CaseCopyButton = new Button { Text = "複製", AutoSize = true };
            this.CaseCopyButton.Click += new EventHandler(this.CaseCopyButton_Click);
            this.CaseDeleteButton = new Button { Text = "削除", AutoSize = true };
            this.CaseDeleteButton.Click += new EventHandler(this.CaseDeleteButton_Click);
            this.ExitButton = new Button { Text = "終了", AutoSize = true };
            this.ExitButton.Click += new EventHandler(this.ExitButton_Click);
            this.PanelButtons = new FlowLayoutPanel { AutoSize = true };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, Padding = new Padding(4) };
            buttons.Controls.AddRange(new Control[] { this.CaseRegistrationButton, this.CaseEditButton, this.CaseCopyButton, this.CaseDeleteButton, this.PanelButtons, this.ExitButton });
            this.Controls.Add(this.CaseListView);
            this.Controls.Add(buttons);
            this.Size = new Size(900, 500);
        }
    }
}
