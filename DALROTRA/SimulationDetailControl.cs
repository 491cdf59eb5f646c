/*
 * Shows one case's calculation targets and output options, writes the model input files, and runs
 * the calculation. The constructor loads saved options into public controls, and
 * SimulationDetailComponent.CreateInFiles reads them back through the control passed as this.
 * TERM_F (long versus short term) picks which meteorology option is listed and which option groups
 * are enabled. A run deletes previous results, sets RESULT_HASH to NULL, writes the files and
 * calculates. Only on success does it store the current setting hash, which the case list then
 * shows as 計算済み.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DALROTRA
{
    /// <summary>
    /// 計算設定画面（出力オプションの設定、入力ファイルの作成、計算の実行）
    /// </summary>
    public class SimulationDetailControl : UserControl
    {
        /// <summary>
        /// Both IDs are fixed at construction and used for every option read and database write.
        /// </summary>
        private readonly int projectID;
        private readonly int caseID;

        // SimulationDetailComponent.CreateInFiles が読む入力欄
        public RadioButton ListOptionRadioButton1, ListOptionRadioButton2, ListOptionRadioButton3;
        public RadioButton ShortOptionRadioButton1, ShortOptionRadioButton2;
        public CheckBox PollutantContributionCheckBox;
        public ComboBox RandomComboBox, SimulationMinCountComboBox, SimulationMaxCountComboBox;
        public TextBox SimulationEndErrorTextBox;

        private ListBox ConditionListBox;
        private ProgressBar CalculationProgressBar;
        private Label StatusLabel;
        private Button CreateFileButton;
        private Button CalculationButton;
        private Button CloseButton;

        public SimulationDetailControl(int projectID, int caseID)
        {
            this.projectID = projectID;
            this.caseID = caseID;
            InitializeComponent();
            this.Font = new Font(Common.ReadSettingValue(SettingItem.SystemFont).ToString(), 9F);

            // Rows[0] is this case's SIMULATION row. TERM_F true means long term.
            DataSet ds = ResultComponent.GetSimulation(caseID);
            bool term = Convert.ToBoolean(ds.Tables["SIMULATION"].Rows[0]["TERM_F"]);
            // True when at least one line-source ID is stored for the case.
            bool line = 0 < Common.ReadOptionValue(caseID, CalcOption.LINE_SOURCE).Length;

            // 計算対象（ケースに設定された建屋・発生源・計算点・気象）
            foreach (CalcOption item in new[] { CalcOption.BUILDING, CalcOption.POINT_SOURCE, CalcOption.LINE_SOURCE, CalcOption.RECEPTOR, term ? CalcOption.LT_METEOROLOGY : CalcOption.ST_METEOROLOGY })
            {
                // Each CalcOption in the list must have a TableName member with the same name, or
                // Enum.Parse throws.
                TableName tn = (TableName)Enum.Parse(typeof(TableName), item.ToString());
                // The option value is an array of ID strings. An empty array adds nothing.
                foreach (string id in Common.ReadOptionValue(caseID, item))
                {
                    // Each entry reads "表示名：パラメータ名".
                    ConditionListBox.Items.Add(TableNameHelper.DisplayName(tn) + "：" + SimulationDetailComponent.GetParameterName(Convert.ToInt32(id), tn));
                }
            }

            // 保存済みのオプション（無ければ既定値）
            int outList = Option(CalcOption.OUTPUT_LIST, (int)MethodList.INSTANTANEOUS);
            // If the stored value matches none of the three methods, no radio button is checked.
            ListOptionRadioButton1.Checked = outList == (int)MethodList.INSTANTANEOUS;
            ListOptionRadioButton2.Checked = outList == (int)MethodList.PERIODMEAN;
            ListOptionRadioButton3.Checked = outList == (int)MethodList.PERIODMEANMAX;
            // A missing ST_RESULT defaults to INSTANTANEOUS, which checks the first button. Any
            // other value checks the second.
            ShortOptionRadioButton1.Checked = Option(CalcOption.ST_RESULT, (int)ShortMethodList.INSTANTANEOUS) == (int)ShortMethodList.INSTANTANEOUS;
            ShortOptionRadioButton2.Checked = !ShortOptionRadioButton1.Checked;
            // Checked only when LT_RESULT equals POLLUTANTCTRES. A missing value falls back to 0.
            PollutantContributionCheckBox.Checked = Option(CalcOption.LT_RESULT, 0) == (int)ResultOptionList.POLLUTANTCTRES;
            // The default random setting depends on the term: ON for long term, OFF for short
            // term.
            RandomComboBox.Text = Option(CalcOption.RANDOM, term ? (int)RandomList.ON : (int)RandomList.OFF).ToString();
            // DefaultIfEmpty("5").First() takes the first stored value, or "5" when none is
            // stored. The combo boxes accept typed text, so stored values outside 1–10 still show.
            SimulationMinCountComboBox.Text = Common.ReadOptionValue(caseID, CalcOption.MIN_ITERATION).DefaultIfEmpty("5").First();
            SimulationMaxCountComboBox.Text = Common.ReadOptionValue(caseID, CalcOption.MAX_ITERATION).DefaultIfEmpty("5").First();
            SimulationEndErrorTextBox.Text = Common.ReadOptionValue(caseID, CalcOption.TRUNCATIONERROR).DefaultIfEmpty("0.03").First();

            // 長期は出力リストと発生源別寄与、短期は短期結果の出力、線源があるときは収束条件
            ListOptionRadioButton1.Parent.Enabled = term;
            PollutantContributionCheckBox.Enabled = term;
            // Parent is the inner FlowLayoutPanel, so disabling it disables both radio buttons.
            ShortOptionRadioButton1.Parent.Enabled = !term;
            // Disables all three convergence inputs when the case has no line source.
            SimulationMinCountComboBox.Parent.Enabled = line;
        }

        /// <summary>
        /// 保存済みのオプション値（無ければ既定値）
        /// </summary>
        private int Option(CalcOption item, int defaultValue)
        {
            int value;
            // FirstOrDefault is null when nothing is stored, so TryParse fails and the default is
            // returned. A non-numeric stored value also yields the default.
            return int.TryParse(Common.ReadOptionValue(caseID, item).FirstOrDefault(), out value) ? value : defaultValue;
        }

        /// <summary>
        /// オプションを保存して入力ファイルを作成する
        /// </summary>
        private void CreateFileButton_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                // CreateInFiles takes its options from this control's public fields.
                SimulationDetailComponent.CreateInFiles(projectID, caseID, this);
                MessageBoxComment.InformationMessage("入力ファイルを作成しました。\r\n" + Common.ReadSettingValue(SettingItem.TmpFolder));
            }
            catch (Exception ex)
            {
                // Failures are logged and shown. The finally block restores the cursor either way.
                Common.WriteExceptionLog(ex);
                MessageBoxComment.ErrorMessage(ex.Message);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// 前回の結果を消してオプションを保存し、計算を実行する。成功したらケースを計算済み（結果ハッシュ＝設定ハッシュ）にする
        /// </summary>
        private void CalculationButton_Click(object sender, EventArgs e)
        {
            // Without receptors the run stops here, before any results are deleted.
            if (Common.ReadOptionValue(caseID, CalcOption.RECEPTOR).Length == 0)
            {
                MessageBoxComment.ErrorMessage("計算点が指定されていません。");
                return;
            }
            Cursor = Cursors.WaitCursor;
            // The control stays disabled during the run and is re-enabled in finally, even on
            // error.
            Enabled = false;
            try
            {
                // 前回の計算結果を削除し、未計算に戻してから計算する
                using (DataSet dsResult = ResultComponent.GetResult(caseID, true))
                {
                    // Every row of every result table is marked deleted, and SubmitChangeResult
                    // writes the deletions.
                    foreach (DataTable table in dsResult.Tables)
                    {
                        foreach (DataRow row in table.Rows)
                        {
                            row.Delete();
                        }
                    }
                    ResultComponent.SubmitChangeResult(dsResult);
                }
                // With the hash set to NULL, a run that fails after this point leaves the case
                // shown as 未計算.
                SetResultHash(DBNull.Value);

                // Input files are rebuilt from the current controls before the run.
                SimulationDetailComponent.CreateInFiles(projectID, caseID, this);
                CalculationComponent.Caluculation(caseID, CalculationProgressBar, StatusLabel, false);
                // This step is reached only when Caluculation returns without throwing.
                SetResultHash(Common.CalculateSettingHash2(caseID, true));
                StatusLabel.Text = "計算完了";
                MessageBoxComment.InformationMessage("計算が終了しました。");
            }
            catch (Exception ex)
            {
                Common.WriteExceptionLog(ex);
                StatusLabel.Text = "計算エラー";
                MessageBoxComment.ErrorMessage(ex.Message);
            }
            finally
            {
                Enabled = true;
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// 結果ハッシュの保存（設定ハッシュと同じなら計算済み、NULL は未計算）
        /// </summary>
        private void SetResultHash(object hash)
        {
            // Opens its own connection for each call. The hash may be a string or DBNull.Value.
            using (SQLiteConnection conn = new SQLiteConnection(Common.CreateDBConnectionString()))
            using (SQLiteCommand cmd = new SQLiteCommand("UPDATE SIMULATION SET RESULT_HASH = @HASH WHERE CASE_ID = @CASE_ID", conn))
            {
                conn.Open();
                cmd.Parameters.AddWithValue("@HASH", hash);
                cmd.Parameters.AddWithValue("@CASE_ID", caseID);
                cmd.ExecuteNonQuery();
            }
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            // Closes the form that hosts this control.
            FindForm().Close();
        }

        /// <summary>
        /// Lays everything out in one top-down FlowLayoutPanel. Each option group's radio buttons
        /// share an inner panel, which is what the constructor enables or disables through Parent.
        /// </summary>
        private void InitializeComponent()
        {
            this.ListOptionRadioButton1 = new RadioButton { Text = "時刻別", AutoSize = true };
            this.ListOptionRadioButton2 = new RadioButton { Text = "期間平均", AutoSize = true };
            this.ListOptionRadioButton3 = new RadioButton { Text = "期間平均と最大", AutoSize = true };
            this.ShortOptionRadioButton1 = new RadioButton { Text = "気象ごとと平均", AutoSize = true };
            this.ShortOptionRadioButton2 = new RadioButton { Text = "平均のみ", AutoSize = true };
            this.PollutantContributionCheckBox = new CheckBox { Text = "発生源別の寄与濃度を出力する", AutoSize = true };
            this.RandomComboBox = new ComboBox { Width = 80 };
            this.RandomComboBox.Items.AddRange(new object[] { "0", "1", "5", "10", "20" });
            this.SimulationMinCountComboBox = new ComboBox { Width = 60 };
            this.SimulationMaxCountComboBox = new ComboBox { Width = 60 };
            for (int i = 1; i <= 10; i++)
            {
                this.SimulationMinCountComboBox.Items.Add(i.ToString());
                this.SimulationMaxCountComboBox.Items.Add(i.ToString());
            }
            this.SimulationEndErrorTextBox = new TextBox { Width = 80 };
            this.ConditionListBox = new ListBox { Width = 400, Height = 120 };
            this.CalculationProgressBar = new ProgressBar { Width = 400, Maximum = 100 };
            this.StatusLabel = new Label { AutoSize = true };
            this.CreateFileButton = new Button { Text = "入力ファイル作成", AutoSize = true };
            this.CreateFileButton.Click += new EventHandler(this.CreateFileButton_Click);
            this.CalculationButton = new Button { Text = "計算実行", AutoSize = true };
            this.CalculationButton.Click += new EventHandler(this.CalculationButton_Click);
            this.CloseButton = new Button { Text = "閉じる", AutoSize = true };
            this.CloseButton.Click += new EventHandler(this.CloseButton_Click);

            FlowLayoutPanel p = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Padding = new Padding(8), WrapContents = false, AutoScroll = true };
            p.Controls.AddRange(new Control[]
            {
                new Label { Text = "計算対象", AutoSize = true }, this.ConditionListBox,
                new GroupBox { Text = "出力リスト（長期）", Width = 400, Height = 50, Controls = { new FlowLayoutPanel { Dock = DockStyle.Fill, Controls = { this.ListOptionRadioButton1, this.ListOptionRadioButton2, this.ListOptionRadioButton3 } } } },
                this.PollutantContributionCheckBox,
                new GroupBox { Text = "計算結果（短期）", Width = 400, Height = 50, Controls = { new FlowLayoutPanel { Dock = DockStyle.Fill, Controls = { this.ShortOptionRadioButton1, this.ShortOptionRadioButton2 } } } },
                new FlowLayoutPanel { AutoSize = true, Controls = { new Label { Text = "乱数の組数", AutoSize = true }, this.RandomComboBox } },
                new GroupBox { Text = "線源の収束条件", Width = 400, Height = 55, Controls = { new FlowLayoutPanel { Dock = DockStyle.Fill, Controls = {
                    new Label { Text = "最小分割", AutoSize = true }, this.SimulationMinCountComboBox,
                    new Label { Text = "最大分割", AutoSize = true }, this.SimulationMaxCountComboBox,
                    new Label { Text = "許容誤差", AutoSize = true }, this.SimulationEndErrorTextBox } } } },
                this.CalculationProgressBar, this.StatusLabel,
                new FlowLayoutPanel { AutoSize = true, Controls = { this.CreateFileButton, this.CalculationButton, this.CloseButton } },
            });
            this.Controls.Add(p);
            this.Size = new Size(440, 560);
        }
    }
}
