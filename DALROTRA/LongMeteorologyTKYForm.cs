/*
 * Shows a coordinate held in the Tokyo datum as read-only degree, minute and second boxes, and
 * collects the user's converted world-datum (JGD) value for the same point. The constructor that
 * takes a Latitude_Longitude fills the read-only side. The Next button passes the six JGD texts to
 * LongMeteorologyTKYComponent.LatLongCheck, which returns a field number for a bad entry or 0 when
 * all pass. Only on 0 are the texts parsed into Lat_LongJGD, boolOK set and the form closed with
 * DialogResult.OK, so a caller should read Lat_LongJGD only after checking boolOK or that result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using daldemex.sk.pridara.library;

namespace DALROTRA
{
    /// <summary>
    /// 測地系変換フォーム
    /// </summary>
    public class LongMeteorologyTKYForm : Form
    {
        #region 変数定義
        
        /// <summary>
        /// 測地系変換Component
        /// </summary>
        LongMeteorologyTKYComponent LTKY;

        /// <summary>
        /// 緯度経度
        /// </summary>
        public Latitude_Longitude Lat_LongTKY;

        /// <summary>
        /// 緯度経度JGD
        /// </summary>
        public Latitude_Longitude Lat_LongJGD;

        /// <summary>
        /// OKボタンの状態
        /// </summary>
        public bool boolOK;
        #endregion

        #region デザイン変数定義
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label ArrowLabel;
        private System.Windows.Forms.Button CancelButton;
        private System.Windows.Forms.Button NextButton;
        private System.Windows.Forms.GroupBox JGDGroupBox;
        private System.Windows.Forms.Label JGDLongDegLabel;
        private System.Windows.Forms.Label JGDLongMinLabel;
        private System.Windows.Forms.Label JGDLongSecLabel;
        private System.Windows.Forms.Label JGDLongitudeLabel;
        private System.Windows.Forms.Label JGDLatitudeLabel;
        private System.Windows.Forms.Label JGDLatDegLabel;
        private System.Windows.Forms.Label JGDLatMinLabel;
        private System.Windows.Forms.Label JGDLatSecLabel;
        private System.Windows.Forms.GroupBox TKYGroupBox;
        private System.Windows.Forms.TextBox TKYLongSecTextBox;
        private System.Windows.Forms.TextBox TKYLongMinTextBox;
        private System.Windows.Forms.TextBox TKYLongDegTextBox;
        private System.Windows.Forms.Label TKYLongDegLabel;
        private System.Windows.Forms.Label TKYLongMinLabel;
        private System.Windows.Forms.Label TKYLongSecLabel;
        private System.Windows.Forms.TextBox TKYLatSecTextBox;
        private System.Windows.Forms.TextBox TKYLatMinTextBox;
        private System.Windows.Forms.TextBox TKYLatDegTextBox;
        private System.Windows.Forms.Label TKYLatDegLabel;
        private System.Windows.Forms.Label TKYLatMinLabel;
        private System.Windows.Forms.Label TKYLatSecLabel;
        private System.Windows.Forms.Label TKYLongitudeLabel;
        private System.Windows.Forms.Label TKYLatitudeLabel;
        /// <summary>
        /// The JGD inputs use the library's NumericTextBox with spaces and IME disabled; MaxLength
        /// is 2 for each part except longitude degrees, which allows 3 digits (e.g. 139).
        /// </summary>
        private NumericTextBox JGDLongSecNumericTextBox;
        private NumericTextBox JGDLongMinNumericTextBox;
        private NumericTextBox JGDLongDegNumericTextBox;
        private NumericTextBox JGDLatSecNumericTextBox;
        private NumericTextBox JGDLatMinNumericTextBox;
        private NumericTextBox JGDLatDegNumericTextBox;
        private System.Windows.Forms.ToolStrip TKYJGDToolStrip;
        private System.Windows.Forms.ToolStripButton HelpToolStripButton;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Label label1;
        #endregion

        #region 初期化
        /// <summary>
        /// 測地系変換フォーム
        /// </summary>
        public LongMeteorologyTKYForm()
        {
            InitializeComponent();
            // The font is set after InitializeComponent because the designer code assigns its own
            // font; reversing the order would let the designer font win. Size 9 matches the
            // designer's point size.
            string strFontName = Common.ReadSettingValue(SettingItem.SystemFont, null).ToString();
            this.Font = new Font(strFontName, 9);

        }
        /// <summary>
        /// 測地系変換フォーム
        /// </summary>
        /// <param name="LL_TKY"></param>
        public LongMeteorologyTKYForm(Latitude_Longitude LL_TKY)
        {
            InitializeComponent();
            string strFontName = Common.ReadSettingValue(SettingItem.SystemFont, null).ToString();
            this.Font = new Font(strFontName, 9);

            // The validator is created only in this constructor, and NextButton_Click calls it, so
            // this overload is the one to use when the form is shown for input.
            LTKY = new LongMeteorologyTKYComponent();
            Lat_LongTKY = LL_TKY;

            // Values are shown with plain ToString, so 5 seconds appears as "5", not "05"; these
            // boxes are ReadOnly and are never read back.
            TKYLatDegTextBox.Text = Lat_LongTKY.intLatDeg.ToString();
            TKYLatMinTextBox.Text = Lat_LongTKY.intLatMin.ToString();
            TKYLatSecTextBox.Text = Lat_LongTKY.intLatSec.ToString();

            TKYLongDegTextBox.Text = Lat_LongTKY.intLongDeg.ToString();
            TKYLongMinTextBox.Text = Lat_LongTKY.intLongMin.ToString();
            TKYLongSecTextBox.Text = Lat_LongTKY.intLongSec.ToString();

            // Moves input to the first JGD field, latitude degrees, which is also the first JGD
            // entry in tab order.
            this.JGDLatDegNumericTextBox.Focus();
   
        }
        /// <summary>
        /// OKボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NextButton_Click(object sender, EventArgs e)
        {
            // LatLongCheck's result picks the action: 1–3 are latitude degree, minute and second,
            // and 4–6 are the same for longitude. For example, 3 sends focus to the JGD latitude
            // seconds box and leaves the form open. Any value not listed does nothing.
            switch (LTKY.LatLongCheck(JGDLatDegNumericTextBox.Text, JGDLatMinNumericTextBox.Text, JGDLatSecNumericTextBox.Text, JGDLongDegNumericTextBox.Text, JGDLongMinNumericTextBox.Text, JGDLongSecNumericTextBox.Text))
            {
                case 1:				//緯度（度）
                    CheckData.ErrorFocus(this.JGDLatDegNumericTextBox);
                    break;
                case 2:				//緯度（分）
                    CheckData.ErrorFocus(this.JGDLatMinNumericTextBox);
                    break;
                case 3:				//緯度（秒）
                    CheckData.ErrorFocus(this.JGDLatSecNumericTextBox);
                    break;
                case 4:				//経度（度）
                    CheckData.ErrorFocus(this.JGDLongDegNumericTextBox);
                    break;
                case 5:				//経度（分）
                    CheckData.ErrorFocus(this.JGDLongMinNumericTextBox);
                    break;
                case 6:				//経度（秒）
                    CheckData.ErrorFocus(this.JGDLongSecNumericTextBox);
                    break;
                // Parsing happens only after LatLongCheck returns 0, so Convert.ToInt32 sees text
                // the check has already accepted, e.g. "35" becomes 35.
                case 0:
                    //入力された世界測地系の緯度・経度をセットする
                    this.Lat_LongJGD.intLatDeg = Convert.ToInt32(JGDLatDegNumericTextBox.Text);
                    this.Lat_LongJGD.intLatMin = Convert.ToInt32(JGDLatMinNumericTextBox.Text);
                    this.Lat_LongJGD.intLatSec = Convert.ToInt32(JGDLatSecNumericTextBox.Text);
                    this.Lat_LongJGD.intLongDeg = Convert.ToInt32(JGDLongDegNumericTextBox.Text);
                    this.Lat_LongJGD.intLongMin = Convert.ToInt32(JGDLongMinNumericTextBox.Text);
                    this.Lat_LongJGD.intLongSec = Convert.ToInt32(JGDLongSecNumericTextBox.Text);
                    // The user is told that the entered JGD values will replace the station's
                    // coordinates before the form closes.
                    MessageBoxComment.InformationMessage("入力された世界測地系の緯度・経度を、測定局の緯度・経度に使用します。");
                    this.boolOK = true;
                    // DialogResult and boolOK are both set, so a caller can test either one.
                    // boolOK keeps its default false on every path except this one.
                    this.DialogResult = DialogResult.OK;
                    this.FindForm().Close();
                    break;
                default:
                    break;
            }

        }
        /// <summary>
        /// キャンセルボタンクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CancelButton_Click(object sender, System.EventArgs e)
        {
            // Closes only if the user answers Yes to the discard prompt; any other answer keeps
            // the form and its inputs. boolOK stays false either way.
            DialogResult dr = MessageBoxComment.NotSaveConfirmCancelMessage("測地系変換画面");

            if (dr == DialogResult.Yes)
                this.FindForm().Close();
        }
        /// <summary>
        /// ヘルプのクリック
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HelpToolStripButton_Click(object sender, EventArgs e)
        {
            // Opens the help page for this screen by its file name through the shared help
            // routine.
            Common.CallHelp("2008127172821228.htm");
        }

        #endregion

        #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// Disposes the designer's component container, if it exists, before the base form releases
        /// its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a four-row table. Row 0 holds the instruction label across all columns, row 2
        /// holds the Tokyo group, arrow and JGD group, and row 3 holds the buttons. Layout is
        /// suspended while controls are added. Equal minimum and maximum sizes keep the dialog at a
        /// fixed size.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LongMeteorologyTKYForm));
            this.ArrowLabel = new System.Windows.Forms.Label();
            this.CancelButton = new System.Windows.Forms.Button();
            this.NextButton = new System.Windows.Forms.Button();
            this.JGDGroupBox = new System.Windows.Forms.GroupBox();
            this.JGDLongSecNumericTextBox = new daldemex.sk.pridara.library.NumericTextBox();
            this.JGDLongMinNumericTextBox = new daldemex.sk.pridara.library.NumericTextBox();
            this.JGDLongDegNumericTextBox = new daldemex.sk.pridara.library.NumericTextBox();
            this.JGDLatSecNumericTextBox = new daldemex.sk.pridara.library.NumericTextBox();
            this.JGDLatMinNumericTextBox = new daldemex.sk.pridara.library.NumericTextBox();
            this.JGDLatDegNumericTextBox = new daldemex.sk.pridara.library.NumericTextBox();
            this.JGDLongDegLabel = new System.Windows.Forms.Label();
            this.JGDLongMinLabel = new System.Windows.Forms.Label();
            this.JGDLongSecLabel = new System.Windows.Forms.Label();
            this.JGDLongitudeLabel = new System.Windows.Forms.Label();
            this.JGDLatitudeLabel = new System.Windows.Forms.Label();
            this.JGDLatDegLabel = new System.Windows.Forms.Label();
            this.JGDLatMinLabel = new System.Windows.Forms.Label();
            this.JGDLatSecLabel = new System.Windows.Forms.Label();
            this.TKYGroupBox = new System.Windows.Forms.GroupBox();
            this.TKYLongSecTextBox = new System.Windows.Forms.TextBox();
            this.TKYLongMinTextBox = new System.Windows.Forms.TextBox();
            this.TKYLongDegTextBox = new System.Windows.Forms.TextBox();
            this.TKYLongDegLabel = new System.Windows.Forms.Label();
            this.TKYLongMinLabel = new System.Windows.Forms.Label();
            this.TKYLongSecLabel = new System.Windows.Forms.Label();
            this.TKYLatSecTextBox = new System.Windows.Forms.TextBox();
            this.TKYLatMinTextBox = new System.Windows.Forms.TextBox();
            this.TKYLatDegTextBox = new System.Windows.Forms.TextBox();
            this.TKYLatDegLabel = new System.Windows.Forms.Label();
            this.TKYLatMinLabel = new System.Windows.Forms.Label();
            this.TKYLatSecLabel = new System.Windows.Forms.Label();
            this.TKYLongitudeLabel = new System.Windows.Forms.Label();
            this.TKYLatitudeLabel = new System.Windows.Forms.Label();
            this.TKYJGDToolStrip = new System.Windows.Forms.ToolStrip();
            this.HelpToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.JGDGroupBox.SuspendLayout();
            this.TKYGroupBox.SuspendLayout();
            this.TKYJGDToolStrip.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ArrowLabel
            // 
            this.ArrowLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.ArrowLabel.AutoSize = true;
            this.ArrowLabel.Location = new System.Drawing.Point(213, 129);
            this.ArrowLabel.Name = "ArrowLabel";
            this.ArrowLabel.Size = new System.Drawing.Size(23, 15);
            this.ArrowLabel.TabIndex = 16;
            this.ArrowLabel.Text = "→";
            // 
            // CancelButton
            // 
            this.CancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.CancelButton.DialogResult = System.Windows.Forms.DialogResult.None;
            this.CancelButton.Location = new System.Drawing.Point(328, 5);
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.Size = new System.Drawing.Size(111, 27);
            this.CancelButton.TabIndex = 37;
            this.CancelButton.Text = "キャンセル(&C)";
            this.CancelButton.UseVisualStyleBackColor = true;
            this.CancelButton.Click += new System.EventHandler(this.CancelButton_Click);
            // 
            // NextButton
            // 
            this.NextButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.NextButton.DialogResult = System.Windows.Forms.DialogResult.None;
            this.NextButton.Location = new System.Drawing.Point(211, 5);
            this.NextButton.Name = "NextButton";
            this.NextButton.Size = new System.Drawing.Size(111, 27);
            this.NextButton.TabIndex = 36;
            this.NextButton.Text = "次へ(&N)";
            this.NextButton.UseVisualStyleBackColor = true;
            this.NextButton.Click += new System.EventHandler(this.NextButton_Click);
            // 
            // JGDGroupBox
            // 
            this.JGDGroupBox.Controls.Add(this.JGDLongSecNumericTextBox);
            this.JGDGroupBox.Controls.Add(this.JGDLongMinNumericTextBox);
            this.JGDGroupBox.Controls.Add(this.JGDLongDegNumericTextBox);
            this.JGDGroupBox.Controls.Add(this.JGDLatSecNumericTextBox);
            this.JGDGroupBox.Controls.Add(this.JGDLatMinNumericTextBox);
            this.JGDGroupBox.Controls.Add(this.JGDLatDegNumericTextBox);
            this.JGDGroupBox.Controls.Add(this.JGDLongDegLabel);
            this.JGDGroupBox.Controls.Add(this.JGDLongMinLabel);
            this.JGDGroupBox.Controls.Add(this.JGDLongSecLabel);
            this.JGDGroupBox.Controls.Add(this.JGDLongitudeLabel);
            this.JGDGroupBox.Controls.Add(this.JGDLatitudeLabel);
            this.JGDGroupBox.Controls.Add(this.JGDLatDegLabel);
            this.JGDGroupBox.Controls.Add(this.JGDLatMinLabel);
            this.JGDGroupBox.Controls.Add(this.JGDLatSecLabel);
            this.JGDGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.JGDGroupBox.Location = new System.Drawing.Point(242, 90);
            this.JGDGroupBox.Name = "JGDGroupBox";
            this.JGDGroupBox.Size = new System.Drawing.Size(204, 94);
            this.JGDGroupBox.TabIndex = 17;
            this.JGDGroupBox.TabStop = false;
            this.JGDGroupBox.Text = "世界測地系";
            // 
            // JGDLongSecNumericTextBox
            // 
            this.JGDLongSecNumericTextBox.AllowSpace = false;
            this.JGDLongSecNumericTextBox.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.JGDLongSecNumericTextBox.Location = new System.Drawing.Point(141, 60);
            this.JGDLongSecNumericTextBox.MaxLength = 2;
            this.JGDLongSecNumericTextBox.Name = "JGDLongSecNumericTextBox";
            this.JGDLongSecNumericTextBox.Size = new System.Drawing.Size(28, 23);
            this.JGDLongSecNumericTextBox.TabIndex = 30;
            this.JGDLongSecNumericTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // JGDLongMinNumericTextBox
            // 
            this.JGDLongMinNumericTextBox.AllowSpace = false;
            this.JGDLongMinNumericTextBox.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.JGDLongMinNumericTextBox.Location = new System.Drawing.Point(100, 60);
            this.JGDLongMinNumericTextBox.MaxLength = 2;
            this.JGDLongMinNumericTextBox.Name = "JGDLongMinNumericTextBox";
            this.JGDLongMinNumericTextBox.Size = new System.Drawing.Size(28, 23);
            this.JGDLongMinNumericTextBox.TabIndex = 28;
            this.JGDLongMinNumericTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // JGDLongDegNumericTextBox
            // 
            this.JGDLongDegNumericTextBox.AllowSpace = false;
            this.JGDLongDegNumericTextBox.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.JGDLongDegNumericTextBox.Location = new System.Drawing.Point(59, 60);
            this.JGDLongDegNumericTextBox.MaxLength = 3;
            this.JGDLongDegNumericTextBox.Name = "JGDLongDegNumericTextBox";
            this.JGDLongDegNumericTextBox.Size = new System.Drawing.Size(28, 23);
            this.JGDLongDegNumericTextBox.TabIndex = 26;
            this.JGDLongDegNumericTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // JGDLatSecNumericTextBox
            // 
            this.JGDLatSecNumericTextBox.AllowSpace = false;
            this.JGDLatSecNumericTextBox.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.JGDLatSecNumericTextBox.Location = new System.Drawing.Point(141, 28);
            this.JGDLatSecNumericTextBox.MaxLength = 2;
            this.JGDLatSecNumericTextBox.Name = "JGDLatSecNumericTextBox";
            this.JGDLatSecNumericTextBox.Size = new System.Drawing.Size(28, 23);
            this.JGDLatSecNumericTextBox.TabIndex = 23;
            this.JGDLatSecNumericTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // JGDLatMinNumericTextBox
            // 
            this.JGDLatMinNumericTextBox.AllowSpace = false;
            this.JGDLatMinNumericTextBox.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.JGDLatMinNumericTextBox.Location = new System.Drawing.Point(100, 28);
            this.JGDLatMinNumericTextBox.MaxLength = 2;
            this.JGDLatMinNumericTextBox.Name = "JGDLatMinNumericTextBox";
            this.JGDLatMinNumericTextBox.Size = new System.Drawing.Size(28, 23);
            this.JGDLatMinNumericTextBox.TabIndex = 21;
            this.JGDLatMinNumericTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // JGDLatDegNumericTextBox
            // 
            this.JGDLatDegNumericTextBox.AllowSpace = false;
            this.JGDLatDegNumericTextBox.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.JGDLatDegNumericTextBox.Location = new System.Drawing.Point(59, 28);
            this.JGDLatDegNumericTextBox.MaxLength = 2;
            this.JGDLatDegNumericTextBox.Name = "JGDLatDegNumericTextBox";
            this.JGDLatDegNumericTextBox.Size = new System.Drawing.Size(28, 23);
            this.JGDLatDegNumericTextBox.TabIndex = 19;
            this.JGDLatDegNumericTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // JGDLongDegLabel
            // 
            this.JGDLongDegLabel.AutoSize = true;
            this.JGDLongDegLabel.Location = new System.Drawing.Point(91, 63);
            this.JGDLongDegLabel.Name = "JGDLongDegLabel";
            this.JGDLongDegLabel.Size = new System.Drawing.Size(12, 15);
            this.JGDLongDegLabel.TabIndex = 27;
            this.JGDLongDegLabel.Text = "°";
            // 
            // JGDLongMinLabel
            // 
            this.JGDLongMinLabel.AutoSize = true;
            this.JGDLongMinLabel.Location = new System.Drawing.Point(128, 63);
            this.JGDLongMinLabel.Name = "JGDLongMinLabel";
            this.JGDLongMinLabel.Size = new System.Drawing.Size(19, 15);
            this.JGDLongMinLabel.TabIndex = 29;
            this.JGDLongMinLabel.Text = "′";
            // 
            // JGDLongSecLabel
            // 
            this.JGDLongSecLabel.AutoSize = true;
            this.JGDLongSecLabel.Location = new System.Drawing.Point(171, 63);
            this.JGDLongSecLabel.Name = "JGDLongSecLabel";
            this.JGDLongSecLabel.Size = new System.Drawing.Size(19, 15);
            this.JGDLongSecLabel.TabIndex = 31;
            this.JGDLongSecLabel.Text = "″";
            // 
            // JGDLongitudeLabel
            // 
            this.JGDLongitudeLabel.AutoSize = true;
            this.JGDLongitudeLabel.Location = new System.Drawing.Point(19, 63);
            this.JGDLongitudeLabel.Name = "JGDLongitudeLabel";
            this.JGDLongitudeLabel.Size = new System.Drawing.Size(31, 15);
            this.JGDLongitudeLabel.TabIndex = 25;
            this.JGDLongitudeLabel.Text = "経度";
            // 
            // JGDLatitudeLabel
            // 
            this.JGDLatitudeLabel.AutoSize = true;
            this.JGDLatitudeLabel.Location = new System.Drawing.Point(19, 32);
            this.JGDLatitudeLabel.Name = "JGDLatitudeLabel";
            this.JGDLatitudeLabel.Size = new System.Drawing.Size(31, 15);
            this.JGDLatitudeLabel.TabIndex = 18;
            this.JGDLatitudeLabel.Text = "緯度";
            // 
            // JGDLatDegLabel
            // 
            this.JGDLatDegLabel.AutoSize = true;
            this.JGDLatDegLabel.Location = new System.Drawing.Point(91, 32);
            this.JGDLatDegLabel.Name = "JGDLatDegLabel";
            this.JGDLatDegLabel.Size = new System.Drawing.Size(12, 15);
            this.JGDLatDegLabel.TabIndex = 20;
            this.JGDLatDegLabel.Text = "°";
            // 
            // JGDLatMinLabel
            // 
            this.JGDLatMinLabel.AutoSize = true;
            this.JGDLatMinLabel.Location = new System.Drawing.Point(128, 32);
            this.JGDLatMinLabel.Name = "JGDLatMinLabel";
            this.JGDLatMinLabel.Size = new System.Drawing.Size(19, 15);
            this.JGDLatMinLabel.TabIndex = 22;
            this.JGDLatMinLabel.Text = "′";
            // 
            // JGDLatSecLabel
            // 
            this.JGDLatSecLabel.AutoSize = true;
            this.JGDLatSecLabel.Location = new System.Drawing.Point(171, 32);
            this.JGDLatSecLabel.Name = "JGDLatSecLabel";
            this.JGDLatSecLabel.Size = new System.Drawing.Size(19, 15);
            this.JGDLatSecLabel.TabIndex = 24;
            this.JGDLatSecLabel.Text = "″";
            // 
            // TKYGroupBox
            // 
            this.TKYGroupBox.Controls.Add(this.TKYLongSecTextBox);
            this.TKYGroupBox.Controls.Add(this.TKYLongMinTextBox);
            this.TKYGroupBox.Controls.Add(this.TKYLongDegTextBox);
            this.TKYGroupBox.Controls.Add(this.TKYLongDegLabel);
            this.TKYGroupBox.Controls.Add(this.TKYLongMinLabel);
            this.TKYGroupBox.Controls.Add(this.TKYLongSecLabel);
            this.TKYGroupBox.Controls.Add(this.TKYLatSecTextBox);
            this.TKYGroupBox.Controls.Add(this.TKYLatMinTextBox);
            this.TKYGroupBox.Controls.Add(this.TKYLatDegTextBox);
            this.TKYGroupBox.Controls.Add(this.TKYLatDegLabel);
            this.TKYGroupBox.Controls.Add(this.TKYLatMinLabel);
            this.TKYGroupBox.Controls.Add(this.TKYLatSecLabel);
            this.TKYGroupBox.Controls.Add(this.TKYLongitudeLabel);
            this.TKYGroupBox.Controls.Add(this.TKYLatitudeLabel);
            this.TKYGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TKYGroupBox.Location = new System.Drawing.Point(3, 90);
            this.TKYGroupBox.Name = "TKYGroupBox";
            this.TKYGroupBox.Size = new System.Drawing.Size(204, 94);
            this.TKYGroupBox.TabIndex = 39;
            this.TKYGroupBox.TabStop = false;
            this.TKYGroupBox.Text = "日本測地系";
            // 
            // TKYLongSecTextBox
            // 
            this.TKYLongSecTextBox.Location = new System.Drawing.Point(140, 60);
            this.TKYLongSecTextBox.Name = "TKYLongSecTextBox";
            this.TKYLongSecTextBox.ReadOnly = true;
            this.TKYLongSecTextBox.Size = new System.Drawing.Size(28, 23);
            this.TKYLongSecTextBox.TabIndex = 43;
            this.TKYLongSecTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TKYLongMinTextBox
            // 
            this.TKYLongMinTextBox.Location = new System.Drawing.Point(99, 60);
            this.TKYLongMinTextBox.Name = "TKYLongMinTextBox";
            this.TKYLongMinTextBox.ReadOnly = true;
            this.TKYLongMinTextBox.Size = new System.Drawing.Size(28, 23);
            this.TKYLongMinTextBox.TabIndex = 42;
            this.TKYLongMinTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TKYLongDegTextBox
            // 
            this.TKYLongDegTextBox.Location = new System.Drawing.Point(58, 60);
            this.TKYLongDegTextBox.Name = "TKYLongDegTextBox";
            this.TKYLongDegTextBox.ReadOnly = true;
            this.TKYLongDegTextBox.Size = new System.Drawing.Size(28, 23);
            this.TKYLongDegTextBox.TabIndex = 41;
            this.TKYLongDegTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TKYLongDegLabel
            // 
            this.TKYLongDegLabel.AutoSize = true;
            this.TKYLongDegLabel.Location = new System.Drawing.Point(90, 63);
            this.TKYLongDegLabel.Name = "TKYLongDegLabel";
            this.TKYLongDegLabel.Size = new System.Drawing.Size(12, 15);
            this.TKYLongDegLabel.TabIndex = 11;
            this.TKYLongDegLabel.Text = "°";
            // 
            // TKYLongMinLabel
            // 
            this.TKYLongMinLabel.AutoSize = true;
            this.TKYLongMinLabel.Location = new System.Drawing.Point(127, 63);
            this.TKYLongMinLabel.Name = "TKYLongMinLabel";
            this.TKYLongMinLabel.Size = new System.Drawing.Size(19, 15);
            this.TKYLongMinLabel.TabIndex = 13;
            this.TKYLongMinLabel.Text = "′";
            // 
            // TKYLongSecLabel
            // 
            this.TKYLongSecLabel.AutoSize = true;
            this.TKYLongSecLabel.Location = new System.Drawing.Point(170, 63);
            this.TKYLongSecLabel.Name = "TKYLongSecLabel";
            this.TKYLongSecLabel.Size = new System.Drawing.Size(19, 15);
            this.TKYLongSecLabel.TabIndex = 15;
            this.TKYLongSecLabel.Text = "″";
            // 
            // TKYLatSecTextBox
            // 
            this.TKYLatSecTextBox.Location = new System.Drawing.Point(140, 28);
            this.TKYLatSecTextBox.Name = "TKYLatSecTextBox";
            this.TKYLatSecTextBox.ReadOnly = true;
            this.TKYLatSecTextBox.Size = new System.Drawing.Size(28, 23);
            this.TKYLatSecTextBox.TabIndex = 40;
            this.TKYLatSecTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TKYLatMinTextBox
            // 
            this.TKYLatMinTextBox.Location = new System.Drawing.Point(99, 28);
            this.TKYLatMinTextBox.Name = "TKYLatMinTextBox";
            this.TKYLatMinTextBox.ReadOnly = true;
            this.TKYLatMinTextBox.Size = new System.Drawing.Size(28, 23);
            this.TKYLatMinTextBox.TabIndex = 39;
            this.TKYLatMinTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TKYLatDegTextBox
            // 
            this.TKYLatDegTextBox.Location = new System.Drawing.Point(58, 28);
            this.TKYLatDegTextBox.Name = "TKYLatDegTextBox";
            this.TKYLatDegTextBox.ReadOnly = true;
            this.TKYLatDegTextBox.Size = new System.Drawing.Size(28, 23);
            this.TKYLatDegTextBox.TabIndex = 38;
            this.TKYLatDegTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // TKYLatDegLabel
            // 
            this.TKYLatDegLabel.AutoSize = true;
            this.TKYLatDegLabel.Location = new System.Drawing.Point(90, 32);
            this.TKYLatDegLabel.Name = "TKYLatDegLabel";
            this.TKYLatDegLabel.Size = new System.Drawing.Size(12, 15);
            this.TKYLatDegLabel.TabIndex = 4;
            this.TKYLatDegLabel.Text = "°";
            // 
            // TKYLatMinLabel
            // 
            this.TKYLatMinLabel.AutoSize = true;
            this.TKYLatMinLabel.Location = new System.Drawing.Point(127, 32);
            this.TKYLatMinLabel.Name = "TKYLatMinLabel";
            this.TKYLatMinLabel.Size = new System.Drawing.Size(19, 15);
            this.TKYLatMinLabel.TabIndex = 6;
            this.TKYLatMinLabel.Text = "′";
            // 
            // TKYLatSecLabel
            // 
            this.TKYLatSecLabel.AutoSize = true;
            this.TKYLatSecLabel.Location = new System.Drawing.Point(170, 32);
            this.TKYLatSecLabel.Name = "TKYLatSecLabel";
            this.TKYLatSecLabel.Size = new System.Drawing.Size(19, 15);
            this.TKYLatSecLabel.TabIndex = 8;
            this.TKYLatSecLabel.Text = "″";
            // 
            // TKYLongitudeLabel
            // 
            this.TKYLongitudeLabel.AutoSize = true;
            this.TKYLongitudeLabel.Location = new System.Drawing.Point(17, 63);
            this.TKYLongitudeLabel.Name = "TKYLongitudeLabel";
            this.TKYLongitudeLabel.Size = new System.Drawing.Size(31, 15);
            this.TKYLongitudeLabel.TabIndex = 9;
            this.TKYLongitudeLabel.Text = "経度";
            // 
            // TKYLatitudeLabel
            // 
            this.TKYLatitudeLabel.AutoSize = true;
            this.TKYLatitudeLabel.Location = new System.Drawing.Point(17, 32);
            this.TKYLatitudeLabel.Name = "TKYLatitudeLabel";
            this.TKYLatitudeLabel.Size = new System.Drawing.Size(31, 15);
            this.TKYLatitudeLabel.TabIndex = 2;
            this.TKYLatitudeLabel.Text = "緯度";
            // 
            // TKYJGDToolStrip
            // 
            this.TKYJGDToolStrip.ImeMode = System.Windows.Forms.ImeMode.Off;
            this.TKYJGDToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.HelpToolStripButton});
            this.TKYJGDToolStrip.Location = new System.Drawing.Point(0, 0);
            this.TKYJGDToolStrip.Name = "TKYJGDToolStrip";
            this.TKYJGDToolStrip.Size = new System.Drawing.Size(448, 25);
            this.TKYJGDToolStrip.TabIndex = 40;
            this.TKYJGDToolStrip.Text = "toolStrip1";
            // 
            // HelpToolStripButton
            // 
            this.HelpToolStripButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.HelpToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("HelpToolStripButton.Image")));
            this.HelpToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.HelpToolStripButton.Name = "HelpToolStripButton";
            this.HelpToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.HelpToolStripButton.ToolTipText = "ヘルプ";
            this.HelpToolStripButton.Click += new System.EventHandler(this.HelpToolStripButton_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 210F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 29F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 210F));
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.TKYGroupBox, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.JGDGroupBox, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.ArrowLabel, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 25);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(448, 238);
            this.tableLayoutPanel1.TabIndex = 41;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel1.SetColumnSpan(this.tableLayoutPanel2, 3);
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 117F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 117F));
            this.tableLayoutPanel2.Controls.Add(this.CancelButton, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.NextButton, 1, 0);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 193);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(442, 38);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.label1, 3);
            this.label1.Location = new System.Drawing.Point(3, 17);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(426, 15);
            this.label1.TabIndex = 40;
            this.label1.Text = "このデータの緯度・経度は日本測地系です。世界測地系に変換した値を入力してください。";
            // 
            // LongMeteorologyTKYForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(448, 263);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.TKYJGDToolStrip);
            this.Font = new System.Drawing.Font("Yu Gothic UI", 9F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(464, 302);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(464, 302);
            this.Name = "LongMeteorologyTKYForm";
            this.Text = "測地系の変換";
            this.JGDGroupBox.ResumeLayout(false);
            this.JGDGroupBox.PerformLayout();
            this.TKYGroupBox.ResumeLayout(false);
            this.TKYGroupBox.PerformLayout();
            this.TKYJGDToolStrip.ResumeLayout(false);
            this.TKYJGDToolStrip.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
