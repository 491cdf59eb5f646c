using System;
using System.Windows.Forms;

namespace DALROTRA
{
    /// <summary>
    /// Dialog that edits one drawing row in place: what is drawn, how legend levels are read, the
    /// unit, the legend and scale-bar positions, six level colours and the fill pattern.
    /// </summary>
    public class ResultViewDetail_Control : Form
    {
        // コンストラクタ
        public ResultViewDetail_Control()
        {
            InitializeComponent();

            // フォント
            string fontName = Common.ReadSettingValue(SettingItem.SystemFont).ToString();
            
            // Set after InitializeComponent so the configured font replaces the designer's font.
            this.Font = new System.Drawing.Font(fontName, 9);
        }

        // コンストラクタ
        public ResultViewDetail_Control(ref System.Data.DataRow drawingRow)
        {
            InitializeComponent();

            // フォント
            string fontName = Common.ReadSettingValue(SettingItem.SystemFont).ToString();

            this.Font = new System.Drawing.Font(fontName, 9);

            // The row is kept, not copied: OK writes straight into the caller's row, and Cancel
            // leaves it as it was loaded.
            dRow = drawingRow;
            blInitializing = true;
            rsltDetailCompo = new ResultViewDetail_Component();

            // 描画対象
            bool valueF;
            try
            {
                // A missing or DBNull value turns into an empty string, which fails to parse, so
                // the default is normal concentration (true). VALUE_F below falls back to absolute
                // the same way.
                if (!Boolean.TryParse(dRow["CONCENTRATION_F"].ToString(), out valueF))
                {
                    valueF = true;
                }

                ConcRadioButton.Checked = valueF;
                DepoRadioButton.Checked = !valueF;

                // 絶対値／相対値
                if (!Boolean.TryParse(dRow["VALUE_F"].ToString(), out valueF))
                {
                    valueF = true;
                }

                AbsRadioButton.Checked = valueF;
                RelRadioButton.Checked = !valueF;
            }
            catch
            {
                throw;
            }

            // 凡例数
            this.legendNumComboBox.SelectedIndex = Convert.ToInt32(dRow["LEGEND_NUM"]) - 1;

            // 濃度単位
            rsltDetailCompo.getUnitList(UnitComboBox);
            // The unit list has to be filled first, otherwise no item can match this value.
            UnitComboBox.SelectedValue = Convert.ToInt32(dRow["UNIT"]);

            // 凡例位置
            this.legendXTextBox.Text = Convert.ToInt32(dRow["x"]).ToString();
            this.legendYTextBox.Text = Convert.ToInt32(dRow["y"]).ToString();

            // スケールバー位置（1:左上 2:右上 3:左下 4:右下）
            if (!Int32.TryParse(Common.ReadSettingValue(SettingItem.ScaleBarLocation).ToString(), out intScaleBarLocation))
            {
                intScaleBarLocation = 3;
            }

            switch (intScaleBarLocation)
            {
                case 1:
                    this.LeftTopRadioButton.Checked = true;
                    break;
                case 2:
                    this.RightTopRadioButton.Checked = true;
                    break;

                case 3:
                    this.LeftBtmRadioButton.Checked = true;
                    break;

                case 4:
                    this.RightBtmRadioButton.Checked = true;
                    break;
            }


            // レベル値
            this.level1TextBox.Text = Convert.ToDouble(dRow["value1"]).ToString();
            this.level2TextBox.Text = Convert.ToDouble(dRow["value2"]).ToString();
            this.level3TextBox.Text = Convert.ToDouble(dRow["value3"]).ToString();
            this.level4TextBox.Text = Convert.ToDouble(dRow["value4"]).ToString();
            this.level5TextBox.Text = Convert.ToDouble(dRow["value5"]).ToString();
            this.level6TextBox.Text = Convert.ToDouble(dRow["value6"]).ToString();

            // 等値線色
            color1Button.BackColor = System.Drawing.Color.FromArgb(Convert.ToInt32(dRow["color1"]));
            color2Button.BackColor = System.Drawing.Color.FromArgb(Convert.ToInt32(dRow["color2"]));
            color3Button.BackColor = System.Drawing.Color.FromArgb(Convert.ToInt32(dRow["color3"]));
            color4Button.BackColor = System.Drawing.Color.FromArgb(Convert.ToInt32(dRow["color4"]));
            color5Button.BackColor = System.Drawing.Color.FromArgb(Convert.ToInt32(dRow["color5"]));
            color6Button.BackColor = System.Drawing.Color.FromArgb(Convert.ToInt32(dRow["color6"]));

            // 等値線表示スタイル
            this.drawPatternComboBox.SelectedIndex = Convert.ToInt32(dRow["style"]);

            blInitializing = false;

            return;
        }

        #region イベント処理

        #region OKボタン押下

        private void OKButton_Click(object sender, EventArgs e)
        {
            // All checks run before any write, so a rejected entry leaves the row unchanged and
            // the form open.
            if (!rsltDetailCompo.validateLegendXY(this.legendXTextBox, this.legendYTextBox))
            {
                this.DialogResult = DialogResult.None;
                return;
            }

            // レベル値チェック
            if (!rsltDetailCompo.validateLevel(this.legendNumComboBox.SelectedIndex + 1,
                                new TextBox[] {this.level1TextBox,
                                               this.level2TextBox,
                                               this.level3TextBox,
                                               this.level4TextBox,
                                               this.level5TextBox,
                                               this.level6TextBox}))
            {
                this.DialogResult = DialogResult.None;
                return;
            }


            // 描画対象
            dRow["CONCENTRATION_F"] = ConcRadioButton.Checked;

            // 凡例数
            dRow["LEGEND_NUM"] = this.legendNumComboBox.SelectedIndex + 1;

            // 絶対値／相対値
            dRow["VALUE_F"] = AbsRadioButton.Checked;

            // 濃度単位
            dRow["UNIT"] = UnitComboBox.SelectedValue;


            // 凡例位置
            dRow["X"] = this.legendXTextBox.Text;
            dRow["Y"] = this.legendYTextBox.Text;


            // スケールバー位置
            if (this.LeftTopRadioButton.Checked)
            {
                intScaleBarLocation = 1;
            }
            else if (this.RightTopRadioButton.Checked)
            {
                intScaleBarLocation = 2;
            }
            else if (this.LeftBtmRadioButton.Checked)
            {
                intScaleBarLocation = 3;
            }
            else if (this.RightBtmRadioButton.Checked)
            {
                intScaleBarLocation = 4;
            }
            else
            {
            　　//デフォルト値として左下
                intScaleBarLocation = 3;
            }

            // Stored as the default for every later dialog. The else branch covers a setting
            // outside 1..4 that left no button checked, and stores 3.
            Common.WriteSettingValue(SettingItem.ScaleBarLocation, intScaleBarLocation, false);

            // レベル値
            dRow["VALUE1"] = this.level1TextBox.Text;
            dRow["VALUE2"] = this.level2TextBox.Text;
            dRow["VALUE3"] = this.level3TextBox.Text;
            dRow["VALUE4"] = this.level4TextBox.Text;
            dRow["VALUE5"] = this.level5TextBox.Text;
            dRow["VALUE6"] = this.level6TextBox.Text;


            // 等値線色
            dRow["COLOR1"] = this.color1Button.BackColor.ToArgb();
            dRow["COLOR2"] = this.color2Button.BackColor.ToArgb();
            dRow["COLOR3"] = this.color3Button.BackColor.ToArgb();
            dRow["COLOR4"] = this.color4Button.BackColor.ToArgb();
            dRow["COLOR5"] = this.color5Button.BackColor.ToArgb();
            dRow["COLOR6"] = this.color6Button.BackColor.ToArgb();


            // 等値線表示スタイル
            if (0 <= this.drawPatternComboBox.SelectedIndex && this.drawPatternComboBox.SelectedIndex <= 6)
            {
                dRow["STYLE"] = this.drawPatternComboBox.SelectedIndex;
            }

            // フォームを閉じる
            this.FindForm().Close();
        }

        #endregion

        #region Cancelボタン押下

        // フォームを閉じる
        private void CancelButton_Click(object sender, EventArgs e)
        {
            this.FindForm().Close();
        }

        #endregion

        #region 絶対値ラジオボタン

        /// <summary>
        /// Only AbsRadioButton has this handler, and it fires on both check and uncheck, so every
        /// switch between the modes passes here. It keeps one set of six levels per mode, so
        /// switching back restores what was typed.
        /// </summary>
        private void AbsRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (blInitializing)
            {
                return;
            }

            // 切替前に表示していた値を保存
            double[] valSaved = (this.RelRadioButton.Checked ? valAbsolute : valRelative);

            // All six boxes are kept, hidden ones included; text that is not a number is kept
            // as 0.
            double.TryParse(this.level1TextBox.Text, out valSaved[0]);
            double.TryParse(this.level2TextBox.Text, out valSaved[1]);
            double.TryParse(this.level3TextBox.Text, out valSaved[2]);
            double.TryParse(this.level4TextBox.Text, out valSaved[3]);
            double.TryParse(this.level5TextBox.Text, out valSaved[4]);
            double.TryParse(this.level6TextBox.Text, out valSaved[5]);


            this.level1TextBox.Text = (this.RelRadioButton.Checked ? valRelative[0].ToString() : valAbsolute[0].ToString());
            this.level2TextBox.Text = (this.RelRadioButton.Checked ? valRelative[1].ToString() : valAbsolute[1].ToString());
            this.level3TextBox.Text = (this.RelRadioButton.Checked ? valRelative[2].ToString() : valAbsolute[2].ToString());
            this.level4TextBox.Text = (this.RelRadioButton.Checked ? valRelative[3].ToString() : valAbsolute[3].ToString());
            this.level5TextBox.Text = (this.RelRadioButton.Checked ? valRelative[4].ToString() : valAbsolute[4].ToString());
            this.level6TextBox.Text = (this.RelRadioButton.Checked ? valRelative[5].ToString() : valAbsolute[5].ToString());

            return;
        }

        #endregion

        #region 段数変更

        // 段数変更イベント
        private void legendNumComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The items are the strings "1".."6", so this gives the count. Level 1 always stays
            // visible, and hidden levels keep their values and are still saved.
            Int32 num = Convert.ToInt32(legendNumComboBox.SelectedItem);

            color2Button.Visible = (num >= 2);
            color3Button.Visible = (num >= 3);
            color4Button.Visible = (num >= 4);
            color5Button.Visible = (num >= 5);
            color6Button.Visible = (num >= 6);

            level2TextBox.Visible = (num >= 2);
            level3TextBox.Visible = (num >= 3);
            level4TextBox.Visible = (num >= 4);
            level5TextBox.Visible = (num >= 5);
            level6TextBox.Visible = (num >= 6);

            return;
        }

        #endregion

        #endregion

        #region クラス変数

        private System.Data.DataRow dRow;
        /// <summary>
        /// Both modes start from the same six defaults. The first switch shows these, not values
        /// from the row.
        /// </summary>
        private double[] valRelative = { 0.005, 0.01, 0.05, 0.10, 0.50, 0.80 };
        private double[] valAbsolute = { 0.005, 0.01, 0.05, 0.10, 0.50, 0.80 };
        private ResultViewDetail_Component rsltDetailCompo;
        private Int32 intScaleBarLocation;
        private Boolean blInitializing;

        #endregion

        #region 色

        private void color1Button_Click(object sender, EventArgs e)
        {
            callColorDialog(ref this.color1Button);

            return;
        }

        private void color2Button_Click(object sender, EventArgs e)
        {
            callColorDialog(ref this.color2Button);

            return;
        }

        private void color3Button_Click(object sender, EventArgs e)
        {
            callColorDialog(ref this.color3Button);

            return;
        }

        private void color4Button_Click(object sender, EventArgs e)
        {
            callColorDialog(ref this.color4Button);

            return;
        }

        private void color5Button_Click(object sender, EventArgs e)
        {
            callColorDialog(ref this.color5Button);

            return;
        }

        private void color6Button_Click(object sender, EventArgs e)
        {
            callColorDialog(ref this.color6Button);

            return;
        }

        // 色選択ダイアログを呼び出す共通処理
        private void callColorDialog(ref Button btn)
        {
            // The dialog opens on the button's current colour, and cancelling keeps that colour.
            this.colorLevelDialog.Color = btn.BackColor;

            // 色選択ダイアログを開く
            if (this.colorLevelDialog.ShowDialog() == DialogResult.OK)
            {
                btn.BackColor = this.colorLevelDialog.Color;
            }

            return;
        }

        #endregion

        #region デザイナー

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResultViewDetail_Control));
            this.Conc_fGroupBox1 = new System.Windows.Forms.GroupBox();
            this.DepoRadioButton = new System.Windows.Forms.RadioButton();
            this.ConcRadioButton = new System.Windows.Forms.RadioButton();
            this.legendGroupBox1 = new System.Windows.Forms.GroupBox();
            this.UnitComboBox = new System.Windows.Forms.ComboBox();
            this.UnitLabel = new System.Windows.Forms.Label();
            this.RelRadioButton = new System.Windows.Forms.RadioButton();
            this.AbsRadioButton = new System.Windows.Forms.RadioButton();
            this.legendNumComboBox = new System.Windows.Forms.ComboBox();
            this.levelNumberLabel = new System.Windows.Forms.Label();
            this.showLegendGroupBox1 = new System.Windows.Forms.GroupBox();
            this.legendYTextBox = new System.Windows.Forms.TextBox();
            this.legendXTextBox = new System.Windows.Forms.TextBox();
            this.legendYLabel = new System.Windows.Forms.Label();
            this.legendXLabel = new System.Windows.Forms.Label();
            this.ColorGroupBox = new System.Windows.Forms.GroupBox();
            this.level6TextBox = new System.Windows.Forms.TextBox();
            this.level5TextBox = new System.Windows.Forms.TextBox();
            this.level4TextBox = new System.Windows.Forms.TextBox();
            this.level3TextBox = new System.Windows.Forms.TextBox();
            this.level2TextBox = new System.Windows.Forms.TextBox();
            this.level1TextBox = new System.Windows.Forms.TextBox();
            this.color6Button = new System.Windows.Forms.Button();
            this.color5Button = new System.Windows.Forms.Button();
            this.color4Button = new System.Windows.Forms.Button();
            this.color3Button = new System.Windows.Forms.Button();
            this.color2Button = new System.Windows.Forms.Button();
            this.color1Button = new System.Windows.Forms.Button();
            this.drawPatternGroupBox = new System.Windows.Forms.GroupBox();
            this.drawPatternComboBox = new System.Windows.Forms.ComboBox();
            this.OKButton = new System.Windows.Forms.Button();
            this.CancelButton = new System.Windows.Forms.Button();
            this.colorLevelDialog = new System.Windows.Forms.ColorDialog();
            this.ScaleBarGroupBox1 = new System.Windows.Forms.GroupBox();
            this.LeftBtmRadioButton = new System.Windows.Forms.RadioButton();
            this.RightBtmRadioButton = new System.Windows.Forms.RadioButton();
            this.LeftTopRadioButton = new System.Windows.Forms.RadioButton();
            this.RightTopRadioButton = new System.Windows.Forms.RadioButton();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.Conc_fGroupBox1.SuspendLayout();
            this.legendGroupBox1.SuspendLayout();
            this.showLegendGroupBox1.SuspendLayout();
            this.ColorGroupBox.SuspendLayout();
            this.drawPatternGroupBox.SuspendLayout();
            this.ScaleBarGroupBox1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // Conc_fGroupBox1
            // 
            this.Conc_fGroupBox1.Controls.Add(this.DepoRadioButton);
            this.Conc_fGroupBox1.Controls.Add(this.ConcRadioButton);
            this.Conc_fGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Conc_fGroupBox1.Location = new System.Drawing.Point(3, 3);
            this.Conc_fGroupBox1.Name = "Conc_fGroupBox1";
            this.Conc_fGroupBox1.Size = new System.Drawing.Size(245, 56);
            this.Conc_fGroupBox1.TabIndex = 1;
            this.Conc_fGroupBox1.TabStop = false;
            this.Conc_fGroupBox1.Text = "描画対象";
            // 
            // DepoRadioButton
            // 
            this.DepoRadioButton.AutoSize = true;
            this.DepoRadioButton.Location = new System.Drawing.Point(121, 22);
            this.DepoRadioButton.Name = "DepoRadioButton";
            this.DepoRadioButton.Size = new System.Drawing.Size(73, 19);
            this.DepoRadioButton.TabIndex = 2;
            this.DepoRadioButton.TabStop = true;
            this.DepoRadioButton.Text = "沈着濃度";
            this.DepoRadioButton.UseVisualStyleBackColor = true;
            // 
            // ConcRadioButton
            // 
            this.ConcRadioButton.AutoSize = true;
            this.ConcRadioButton.Location = new System.Drawing.Point(17, 22);
            this.ConcRadioButton.Name = "ConcRadioButton";
            this.ConcRadioButton.Size = new System.Drawing.Size(73, 19);
            this.ConcRadioButton.TabIndex = 1;
            this.ConcRadioButton.TabStop = true;
            this.ConcRadioButton.Text = "通常濃度";
            this.ConcRadioButton.UseVisualStyleBackColor = true;
            // 
            // legendGroupBox1
            // 
            this.legendGroupBox1.Controls.Add(this.UnitComboBox);
            this.legendGroupBox1.Controls.Add(this.UnitLabel);
            this.legendGroupBox1.Controls.Add(this.RelRadioButton);
            this.legendGroupBox1.Controls.Add(this.AbsRadioButton);
            this.legendGroupBox1.Controls.Add(this.legendNumComboBox);
            this.legendGroupBox1.Controls.Add(this.levelNumberLabel);
            this.legendGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.legendGroupBox1.Location = new System.Drawing.Point(3, 65);
            this.legendGroupBox1.Name = "legendGroupBox1";
            this.legendGroupBox1.Size = new System.Drawing.Size(245, 119);
            this.legendGroupBox1.TabIndex = 2;
            this.legendGroupBox1.TabStop = false;
            this.legendGroupBox1.Text = "凡例";
            // 
            // UnitComboBox
            // 
            this.UnitComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.UnitComboBox.FormattingEnabled = true;
            this.UnitComboBox.Items.AddRange(new object[] {
            "ppm",
            "ppb",
            "ppt",
            "mg/m3N",
            "μg/m3N",
            "ng/m3N",
            "pg/m3N"});
            this.UnitComboBox.Location = new System.Drawing.Point(121, 83);
            this.UnitComboBox.Name = "UnitComboBox";
            this.UnitComboBox.Size = new System.Drawing.Size(82, 23);
            this.UnitComboBox.TabIndex = 4;
            // 
            // UnitLabel
            // 
            this.UnitLabel.AutoSize = true;
            this.UnitLabel.Location = new System.Drawing.Point(15, 87);
            this.UnitLabel.Name = "UnitLabel";
            this.UnitLabel.Size = new System.Drawing.Size(55, 15);
            this.UnitLabel.TabIndex = 0;
            this.UnitLabel.Text = "濃度単位";
            // 
            // RelRadioButton
            // 
            this.RelRadioButton.AutoSize = true;
            this.RelRadioButton.Location = new System.Drawing.Point(121, 53);
            this.RelRadioButton.Name = "RelRadioButton";
            this.RelRadioButton.Size = new System.Drawing.Size(61, 19);
            this.RelRadioButton.TabIndex = 3;
            this.RelRadioButton.TabStop = true;
            this.RelRadioButton.Text = "相対値";
            this.RelRadioButton.UseVisualStyleBackColor = true;
            // 
            // AbsRadioButton
            // 
            this.AbsRadioButton.AutoSize = true;
            this.AbsRadioButton.Location = new System.Drawing.Point(17, 53);
            this.AbsRadioButton.Name = "AbsRadioButton";
            this.AbsRadioButton.Size = new System.Drawing.Size(61, 19);
            this.AbsRadioButton.TabIndex = 2;
            this.AbsRadioButton.TabStop = true;
            this.AbsRadioButton.Text = "絶対値";
            this.AbsRadioButton.UseVisualStyleBackColor = true;
            this.AbsRadioButton.CheckedChanged += new System.EventHandler(this.AbsRadioButton_CheckedChanged);
            // 
            // legendNumComboBox
            // 
            this.legendNumComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.legendNumComboBox.FormattingEnabled = true;
            this.legendNumComboBox.Items.AddRange(new object[] {
            "1",
            "2",
            "3",
            "4",
            "5",
            "6"});
            this.legendNumComboBox.Location = new System.Drawing.Point(122, 20);
            this.legendNumComboBox.Name = "legendNumComboBox";
            this.legendNumComboBox.Size = new System.Drawing.Size(82, 23);
            this.legendNumComboBox.TabIndex = 1;
            this.legendNumComboBox.SelectedIndexChanged += new System.EventHandler(this.legendNumComboBox_SelectedIndexChanged);
            // 
            // levelNumberLabel
            // 
            this.levelNumberLabel.AutoSize = true;
            this.levelNumberLabel.Location = new System.Drawing.Point(15, 23);
            this.levelNumberLabel.Name = "levelNumberLabel";
            this.levelNumberLabel.Size = new System.Drawing.Size(43, 15);
            this.levelNumberLabel.TabIndex = 0;
            this.levelNumberLabel.Text = "凡例数";
            // 
            // showLegendGroupBox1
            // 
            this.showLegendGroupBox1.Controls.Add(this.legendYTextBox);
            this.showLegendGroupBox1.Controls.Add(this.legendXTextBox);
            this.showLegendGroupBox1.Controls.Add(this.legendYLabel);
            this.showLegendGroupBox1.Controls.Add(this.legendXLabel);
            this.showLegendGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.showLegendGroupBox1.Location = new System.Drawing.Point(3, 190);
            this.showLegendGroupBox1.Name = "showLegendGroupBox1";
            this.showLegendGroupBox1.Size = new System.Drawing.Size(245, 94);
            this.showLegendGroupBox1.TabIndex = 3;
            this.showLegendGroupBox1.TabStop = false;
            this.showLegendGroupBox1.Text = "凡例表示位置";
            // 
            // legendYTextBox
            // 
            this.legendYTextBox.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.legendYTextBox.Location = new System.Drawing.Point(113, 52);
            this.legendYTextBox.Name = "legendYTextBox";
            this.legendYTextBox.Size = new System.Drawing.Size(91, 23);
            this.legendYTextBox.TabIndex = 2;
            this.legendYTextBox.Text = "0";
            this.legendYTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // legendXTextBox
            // 
            this.legendXTextBox.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.legendXTextBox.Location = new System.Drawing.Point(113, 20);
            this.legendXTextBox.Name = "legendXTextBox";
            this.legendXTextBox.Size = new System.Drawing.Size(91, 23);
            this.legendXTextBox.TabIndex = 1;
            this.legendXTextBox.Text = "0";
            this.legendXTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // legendYLabel
            // 
            this.legendYLabel.AutoSize = true;
            this.legendYLabel.Location = new System.Drawing.Point(14, 55);
            this.legendYLabel.Name = "legendYLabel";
            this.legendYLabel.Size = new System.Drawing.Size(71, 15);
            this.legendYLabel.TabIndex = 0;
            this.legendYLabel.Text = "Y方向[pixel]";
            // 
            // legendXLabel
            // 
            this.legendXLabel.AutoSize = true;
            this.legendXLabel.Location = new System.Drawing.Point(15, 23);
            this.legendXLabel.Name = "legendXLabel";
            this.legendXLabel.Size = new System.Drawing.Size(71, 15);
            this.legendXLabel.TabIndex = 0;
            this.legendXLabel.Text = "X方向[pixel]";
            // 
            // ColorGroupBox
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.ColorGroupBox, 2);
            this.ColorGroupBox.Controls.Add(this.level6TextBox);
            this.ColorGroupBox.Controls.Add(this.level5TextBox);
            this.ColorGroupBox.Controls.Add(this.level4TextBox);
            this.ColorGroupBox.Controls.Add(this.level3TextBox);
            this.ColorGroupBox.Controls.Add(this.level2TextBox);
            this.ColorGroupBox.Controls.Add(this.level1TextBox);
            this.ColorGroupBox.Controls.Add(this.color6Button);
            this.ColorGroupBox.Controls.Add(this.color5Button);
            this.ColorGroupBox.Controls.Add(this.color4Button);
            this.ColorGroupBox.Controls.Add(this.color3Button);
            this.ColorGroupBox.Controls.Add(this.color2Button);
            this.ColorGroupBox.Controls.Add(this.color1Button);
            this.ColorGroupBox.Controls.Add(this.drawPatternGroupBox);
            this.ColorGroupBox.Location = new System.Drawing.Point(254, 3);
            this.ColorGroupBox.Name = "ColorGroupBox";
            this.tableLayoutPanel1.SetRowSpan(this.ColorGroupBox, 4);
            this.ColorGroupBox.Size = new System.Drawing.Size(208, 350);
            this.ColorGroupBox.TabIndex = 5;
            this.ColorGroupBox.TabStop = false;
            this.ColorGroupBox.Text = "描画色";
            // 
            // level6TextBox
            // 
            this.level6TextBox.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.level6TextBox.Location = new System.Drawing.Point(114, 237);
            this.level6TextBox.Name = "level6TextBox";
            this.level6TextBox.Size = new System.Drawing.Size(82, 23);
            this.level6TextBox.TabIndex = 12;
            this.level6TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // level5TextBox
            // 
            this.level5TextBox.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.level5TextBox.Location = new System.Drawing.Point(114, 197);
            this.level5TextBox.Name = "level5TextBox";
            this.level5TextBox.Size = new System.Drawing.Size(82, 23);
            this.level5TextBox.TabIndex = 10;
            this.level5TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // level4TextBox
            // 
            this.level4TextBox.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.level4TextBox.Location = new System.Drawing.Point(114, 157);
            this.level4TextBox.Name = "level4TextBox";
            this.level4TextBox.Size = new System.Drawing.Size(82, 23);
            this.level4TextBox.TabIndex = 8;
            this.level4TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // level3TextBox
            // 
            this.level3TextBox.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.level3TextBox.Location = new System.Drawing.Point(114, 117);
            this.level3TextBox.Name = "level3TextBox";
            this.level3TextBox.Size = new System.Drawing.Size(82, 23);
            this.level3TextBox.TabIndex = 6;
            this.level3TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // level2TextBox
            // 
            this.level2TextBox.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.level2TextBox.Location = new System.Drawing.Point(114, 77);
            this.level2TextBox.Name = "level2TextBox";
            this.level2TextBox.Size = new System.Drawing.Size(82, 23);
            this.level2TextBox.TabIndex = 4;
            this.level2TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // level1TextBox
            // 
            this.level1TextBox.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.level1TextBox.Location = new System.Drawing.Point(114, 37);
            this.level1TextBox.Name = "level1TextBox";
            this.level1TextBox.Size = new System.Drawing.Size(82, 23);
            this.level1TextBox.TabIndex = 2;
            this.level1TextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // color6Button
            // 
            this.color6Button.Location = new System.Drawing.Point(8, 233);
            this.color6Button.Name = "color6Button";
            this.color6Button.Size = new System.Drawing.Size(87, 28);
            this.color6Button.TabIndex = 11;
            this.color6Button.UseVisualStyleBackColor = true;
            this.color6Button.Click += new System.EventHandler(this.color6Button_Click);
            // 
            // color5Button
            // 
            this.color5Button.Location = new System.Drawing.Point(8, 193);
            this.color5Button.Name = "color5Button";
            this.color5Button.Size = new System.Drawing.Size(87, 28);
            this.color5Button.TabIndex = 9;
            this.color5Button.UseVisualStyleBackColor = true;
            this.color5Button.Click += new System.EventHandler(this.color5Button_Click);
            // 
            // color4Button
            // 
            this.color4Button.Location = new System.Drawing.Point(8, 153);
            this.color4Button.Name = "color4Button";
            this.color4Button.Size = new System.Drawing.Size(87, 28);
            this.color4Button.TabIndex = 7;
            this.color4Button.UseVisualStyleBackColor = true;
            this.color4Button.Click += new System.EventHandler(this.color4Button_Click);
            // 
            // color3Button
            // 
            this.color3Button.Location = new System.Drawing.Point(8, 113);
            this.color3Button.Name = "color3Button";
            this.color3Button.Size = new System.Drawing.Size(87, 28);
            this.color3Button.TabIndex = 5;
            this.color3Button.UseVisualStyleBackColor = true;
            this.color3Button.Click += new System.EventHandler(this.color3Button_Click);
            // 
            // color2Button
            // 
            this.color2Button.Location = new System.Drawing.Point(8, 75);
            this.color2Button.Name = "color2Button";
            this.color2Button.Size = new System.Drawing.Size(87, 28);
            this.color2Button.TabIndex = 3;
            this.color2Button.UseVisualStyleBackColor = true;
            this.color2Button.Click += new System.EventHandler(this.color2Button_Click);
            // 
            // color1Button
            // 
            this.color1Button.Location = new System.Drawing.Point(8, 33);
            this.color1Button.Name = "color1Button";
            this.color1Button.Size = new System.Drawing.Size(87, 28);
            this.color1Button.TabIndex = 1;
            this.color1Button.UseVisualStyleBackColor = true;
            this.color1Button.Click += new System.EventHandler(this.color1Button_Click);
            // 
            // drawPatternGroupBox
            // 
            this.drawPatternGroupBox.Controls.Add(this.drawPatternComboBox);
            this.drawPatternGroupBox.Location = new System.Drawing.Point(8, 278);
            this.drawPatternGroupBox.Name = "drawPatternGroupBox";
            this.drawPatternGroupBox.Size = new System.Drawing.Size(192, 63);
            this.drawPatternGroupBox.TabIndex = 13;
            this.drawPatternGroupBox.TabStop = false;
            this.drawPatternGroupBox.Text = "描画スタイル";
            // 
            // drawPatternComboBox
            // 
            this.drawPatternComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.drawPatternComboBox.FormattingEnabled = true;
            this.drawPatternComboBox.Items.AddRange(new object[] {
            "透過塗り",
            "縦縞",
            "横縞",
            "クロス",
            "斜め縞1",
            "斜め縞2",
            "線描画"});
            this.drawPatternComboBox.Location = new System.Drawing.Point(17, 25);
            this.drawPatternComboBox.Name = "drawPatternComboBox";
            this.drawPatternComboBox.Size = new System.Drawing.Size(154, 23);
            this.drawPatternComboBox.TabIndex = 1;
            // 
            // OKButton
            // 
            this.OKButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OKButton.Location = new System.Drawing.Point(254, 373);
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size(102, 28);
            this.OKButton.TabIndex = 6;
            this.OKButton.Text = "保存";
            this.OKButton.UseVisualStyleBackColor = true;
            this.OKButton.Click += new System.EventHandler(this.OKButton_Click);
            // 
            // CancelButton
            // 
            this.CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelButton.Location = new System.Drawing.Point(362, 373);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(102, 28);
            this.CancelButton.TabIndex = 7;
            this.CancelButton.Text = "キャンセル";
            this.CancelButton.UseVisualStyleBackColor = true;
            this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // ScaleBarGroupBox1
            // 
            this.ScaleBarGroupBox1.Controls.Add(this.LeftBtmRadioButton);
            this.ScaleBarGroupBox1.Controls.Add(this.RightBtmRadioButton);
            this.ScaleBarGroupBox1.Controls.Add(this.LeftTopRadioButton);
            this.ScaleBarGroupBox1.Controls.Add(this.RightTopRadioButton);
            this.ScaleBarGroupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ScaleBarGroupBox1.Location = new System.Drawing.Point(3, 290);
            this.ScaleBarGroupBox1.Name = "ScaleBarGroupBox1";
            this.ScaleBarGroupBox1.Size = new System.Drawing.Size(245, 69);
            this.ScaleBarGroupBox1.TabIndex = 4;
            this.ScaleBarGroupBox1.TabStop = false;
            this.ScaleBarGroupBox1.Text = "スケール表示位置";
            // 
            // LeftBtmRadioButton
            // 
            this.LeftBtmRadioButton.AutoSize = true;
            this.LeftBtmRadioButton.Location = new System.Drawing.Point(17, 47);
            this.LeftBtmRadioButton.Name = "LeftBtmRadioButton";
            this.LeftBtmRadioButton.Size = new System.Drawing.Size(61, 19);
            this.LeftBtmRadioButton.TabIndex = 3;
            this.LeftBtmRadioButton.TabStop = true;
            this.LeftBtmRadioButton.Tag = "";
            this.LeftBtmRadioButton.Text = "左下隅";
            this.LeftBtmRadioButton.UseVisualStyleBackColor = true;
            // 
            // RightBtmRadioButton
            // 
            this.RightBtmRadioButton.AutoSize = true;
            this.RightBtmRadioButton.Location = new System.Drawing.Point(127, 47);
            this.RightBtmRadioButton.Name = "RightBtmRadioButton";
            this.RightBtmRadioButton.Size = new System.Drawing.Size(61, 19);
            this.RightBtmRadioButton.TabIndex = 4;
            this.RightBtmRadioButton.TabStop = true;
            this.RightBtmRadioButton.Tag = "";
            this.RightBtmRadioButton.Text = "右下隅";
            this.RightBtmRadioButton.UseVisualStyleBackColor = true;
            // 
            // LeftTopRadioButton
            // 
            this.LeftTopRadioButton.AutoSize = true;
            this.LeftTopRadioButton.Location = new System.Drawing.Point(17, 22);
            this.LeftTopRadioButton.Name = "LeftTopRadioButton";
            this.LeftTopRadioButton.Size = new System.Drawing.Size(61, 19);
            this.LeftTopRadioButton.TabIndex = 1;
            this.LeftTopRadioButton.TabStop = true;
            this.LeftTopRadioButton.Tag = "";
            this.LeftTopRadioButton.Text = "左上隅";
            this.LeftTopRadioButton.UseVisualStyleBackColor = true;
            // 
            // RightTopRadioButton
            // 
            this.RightTopRadioButton.AutoSize = true;
            this.RightTopRadioButton.Location = new System.Drawing.Point(127, 22);
            this.RightTopRadioButton.Name = "RightTopRadioButton";
            this.RightTopRadioButton.Size = new System.Drawing.Size(61, 19);
            this.RightTopRadioButton.TabIndex = 2;
            this.RightTopRadioButton.TabStop = true;
            this.RightTopRadioButton.Tag = "";
            this.RightTopRadioButton.Text = "右上隅";
            this.RightTopRadioButton.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 108F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 108F));
            this.tableLayoutPanel1.Controls.Add(this.CancelButton, 2, 4);
            this.tableLayoutPanel1.Controls.Add(this.ColorGroupBox, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.ScaleBarGroupBox1, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.Conc_fGroupBox1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.legendGroupBox1, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.showLegendGroupBox1, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.OKButton, 1, 4);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(1, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 62F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 125F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 75F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(467, 412);
            this.tableLayoutPanel1.TabIndex = 8;
            // 
            // ResultViewDetail_Control
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(470, 407);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font("Yu Gothic UI", 9F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(486, 444);
            this.Name = "ResultViewDetail_Control";
            this.Conc_fGroupBox1.ResumeLayout(false);
            this.Conc_fGroupBox1.PerformLayout();
            this.legendGroupBox1.ResumeLayout(false);
            this.legendGroupBox1.PerformLayout();
            this.showLegendGroupBox1.ResumeLayout(false);
            this.showLegendGroupBox1.PerformLayout();
            this.ColorGroupBox.ResumeLayout(false);
            this.ColorGroupBox.PerformLayout();
            this.drawPatternGroupBox.ResumeLayout(false);
            this.ScaleBarGroupBox1.ResumeLayout(false);
            this.ScaleBarGroupBox1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox Conc_fGroupBox1;
        private System.Windows.Forms.RadioButton DepoRadioButton;
        private System.Windows.Forms.GroupBox legendGroupBox1;
        private System.Windows.Forms.GroupBox showLegendGroupBox1;
        private System.Windows.Forms.GroupBox ColorGroupBox;
        private System.Windows.Forms.GroupBox drawPatternGroupBox;
        private System.Windows.Forms.Button OKButton;
        /// <summary>
        /// "new" hides the inherited Form.CancelButton property, so this name refers to the field
        /// inside this class.
        /// </summary>
        private new System.Windows.Forms.Button CancelButton;
        private System.Windows.Forms.Label levelNumberLabel;
        private System.Windows.Forms.ComboBox UnitComboBox;
        private System.Windows.Forms.Label UnitLabel;
        private System.Windows.Forms.RadioButton RelRadioButton;
        private System.Windows.Forms.RadioButton AbsRadioButton;
        private System.Windows.Forms.ComboBox legendNumComboBox;
        private System.Windows.Forms.Label legendYLabel;
        private System.Windows.Forms.Label legendXLabel;
        private System.Windows.Forms.TextBox legendYTextBox;
        private System.Windows.Forms.TextBox legendXTextBox;
        private System.Windows.Forms.Button color6Button;
        private System.Windows.Forms.Button color5Button;
        private System.Windows.Forms.Button color4Button;
        private System.Windows.Forms.Button color3Button;
        private System.Windows.Forms.Button color2Button;
        private System.Windows.Forms.Button color1Button;
        private System.Windows.Forms.TextBox level2TextBox;
        private System.Windows.Forms.TextBox level1TextBox;
        private System.Windows.Forms.TextBox level6TextBox;
        private System.Windows.Forms.TextBox level5TextBox;
        private System.Windows.Forms.TextBox level4TextBox;
        private System.Windows.Forms.TextBox level3TextBox;
        private System.Windows.Forms.ComboBox drawPatternComboBox;
        private System.Windows.Forms.ColorDialog colorLevelDialog;
        private System.Windows.Forms.GroupBox ScaleBarGroupBox1;
        private System.Windows.Forms.RadioButton LeftBtmRadioButton;
        private System.Windows.Forms.RadioButton RightBtmRadioButton;
        private System.Windows.Forms.RadioButton LeftTopRadioButton;
        private System.Windows.Forms.RadioButton RightTopRadioButton;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        public System.Windows.Forms.RadioButton ConcRadioButton;

        #endregion
    }
}
