/*
 * Dialog that validates a substance name and molar weight, then inserts or updates a
 * CHEMICAL_SUBSTANCE row. An ID of -1 means insert. Setting DialogResult to OK after the write
 * tells the caller that a save happened, while the close button only closes.
 */
using System;
using System.Data.SQLite;
using System.Drawing;
using System.Windows.Forms;

namespace DALROTRA
{
    /// <summary>
    /// 計算対象物質（ユーザ定義物質）の登録・編集画面
    /// </summary>
    public class SubstanceForm : Form
    {
        /// <summary>
        /// 物質ID（-1：新規）
        /// </summary>
        private int substanceID;

        private Label NameLabel;
        private TextBox NameTextBox;
        private Label MolarWeightLabel;
        private TextBox MolarWeightTextBox;
        private Button RegistrationButton;
        private Button EndButton;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="substanceID">物質ID（-1：新規）</param>
        /// <param name="name">物質名</param>
        /// <param name="molarWeight">分子量</param>
        public SubstanceForm(int substanceID, string name, float molarWeight)
        {
            // Controls must exist before the text boxes below are filled.
            InitializeComponent();

            string strFont = Common.ReadSettingValue(SettingItem.SystemFont).ToString();
            this.Font = new Font(strFont, 9);

            this.substanceID = substanceID;
            NameTextBox.Text = name;
            // New entries start with a blank molar weight. Edits show the passed value.
            MolarWeightTextBox.Text = (substanceID == -1) ? "" : molarWeight.ToString();
        }

        /// <summary>
        /// 登録ボタン押下時
        /// </summary>
        /// <param name="sender">イベント発火元</param>
        /// <param name="e">イベントデータ</param>
        private void RegistrationButton_Click(object sender, EventArgs e)
        {
            string name = NameTextBox.Text.Trim();
            // The molar weight is checked only after the name passes both checks.
            string message = CheckValues.CheckInputValue(name, "物質名");
            if (message.Length == 0)
            {
                // The duplicate check runs only when the basic input check found nothing.
                message = CheckValues.CheckDuplicateName(substanceID, TableName.CHEMICAL_SUBSTANCE, name);
            }
            CheckValues.ShowTextBoxValidatedResult(NameTextBox, message);
            if (message.Length != 0) return;

            message = CheckValues.CanConvertValue(MolarWeightTextBox.Text.Trim(), "分子量", ValueType.FLOAT);
            CheckValues.ShowTextBoxValidatedResult(MolarWeightTextBox, message);
            if (message.Length != 0) return;

            // 新規はユーザ定義物質として追加し、編集はユーザ定義物質のみ更新する
            int id = (substanceID == -1) ? Common.GetMaxID(TableName.CHEMICAL_SUBSTANCE) : substanceID;
            // New rows take the ID from GetMaxID and USER_DEFINE = 1. The UPDATE only touches rows
            // with USER_DEFINE = 1, so for any other ID it matches no row.
            using (SQLiteConnection con = new SQLiteConnection(Common.CreateDBConnectionString()))
            using (SQLiteCommand cmd = con.CreateCommand())
            {
                con.Open();
                cmd.CommandText = (substanceID == -1)
                    ? "INSERT INTO CHEMICAL_SUBSTANCE (SUBSTANCE_ID, SUBSTANCE_NAME, MOLAR_WEIGHT, USER_DEFINE, UPDATE_DATE) VALUES (@ID, @NM, @MW, 1, @DT)"
                    : "UPDATE CHEMICAL_SUBSTANCE SET SUBSTANCE_NAME = @NM, MOLAR_WEIGHT = @MW, UPDATE_DATE = @DT WHERE SUBSTANCE_ID = @ID AND USER_DEFINE = 1";
                cmd.Parameters.AddWithValue("@ID", id);
                cmd.Parameters.AddWithValue("@NM", name);
                // float.Parse runs only after CanConvertValue returned an empty message for the
                // same trimmed text.
                cmd.Parameters.AddWithValue("@MW", float.Parse(MolarWeightTextBox.Text.Trim()));
                // Local time, for example "2000/01/02 03:04:05".
                cmd.Parameters.AddWithValue("@DT", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"));
                cmd.ExecuteNonQuery();
            }
            // Setting DialogResult closes a modally shown form.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 閉じるボタン押下時
        /// </summary>
        /// <param name="sender">イベント発火元</param>
        /// <param name="e">イベントデータ</param>
        private void EndButton_Click(object sender, EventArgs e)
        {
            // FindForm returns this form itself.
            this.FindForm().Close();
        }

        private void InitializeComponent()
        {
            this.NameLabel = new Label();
            this.NameTextBox = new TextBox();
            this.MolarWeightLabel = new Label();
            this.MolarWeightTextBox = new TextBox();
            this.RegistrationButton = new Button();
            this.EndButton = new Button();
            this.SuspendLayout();
            // 
            // NameLabel
            // 
            this.NameLabel.AutoSize = true;
            this.NameLabel.Location = new Point(12, 18);
            this.NameLabel.Text = "物質名";
            // 
            // NameTextBox
            // 
            this.NameTextBox.Location = new Point(90, 15);
            this.NameTextBox.Size = new Size(330, 23);
            this.NameTextBox.TabIndex = 0;
            // 
            // MolarWeightLabel
            // 
            this.MolarWeightLabel.AutoSize = true;
            this.MolarWeightLabel.Location = new Point(12, 52);
            this.MolarWeightLabel.Text = "分子量";
            // 
            // MolarWeightTextBox
            // 
            this.MolarWeightTextBox.Location = new Point(90, 49);
            this.MolarWeightTextBox.Size = new Size(120, 23);
            this.MolarWeightTextBox.TabIndex = 1;
            // 
            // RegistrationButton
            // 
            this.RegistrationButton.Location = new Point(192, 90);
            this.RegistrationButton.Size = new Size(111, 28);
            this.RegistrationButton.TabIndex = 2;
            this.RegistrationButton.Text = "登録(&S)";
            this.RegistrationButton.UseVisualStyleBackColor = true;
            this.RegistrationButton.Click += new EventHandler(this.RegistrationButton_Click);
            // 
            // EndButton
            // 
            this.EndButton.Location = new Point(309, 90);
            this.EndButton.Size = new Size(111, 28);
            this.EndButton.TabIndex = 3;
            this.EndButton.Text = "閉じる(&X)";
            this.EndButton.UseVisualStyleBackColor = true;
            this.EndButton.Click += new EventHandler(this.EndButton_Click);
            // 
            // SubstanceForm
            // 
            this.AcceptButton = this.RegistrationButton;
            this.CancelButton = this.EndButton;
            this.ClientSize = new Size(434, 130);
            this.Controls.AddRange(new Control[] { this.NameLabel, this.NameTextBox, this.MolarWeightLabel, this.MolarWeightTextBox, this.RegistrationButton, this.EndButton });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "計算対象物質の登録";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
