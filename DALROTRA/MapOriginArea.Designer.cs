namespace DALROTRA {
    partial class MapOriginArea {
        /// <summary> 
        /// 必需的設計器變数。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.OriginGroupBox = new System.Windows.Forms.GroupBox();
            this.label04 = new System.Windows.Forms.Label();
            this.OriginYTextBox = new System.Windows.Forms.TextBox();
            this.label03 = new System.Windows.Forms.Label();
            this.label02 = new System.Windows.Forms.Label();
            this.OriginXTextBox = new System.Windows.Forms.TextBox();
            this.label01 = new System.Windows.Forms.Label();
            this.AreaGroupBox = new System.Windows.Forms.GroupBox();
            this.label08 = new System.Windows.Forms.Label();
            this.AreaYTextBox = new System.Windows.Forms.TextBox();
            this.label07 = new System.Windows.Forms.Label();
            this.label06 = new System.Windows.Forms.Label();
            this.AreaXTextBox = new System.Windows.Forms.TextBox();
            this.label05 = new System.Windows.Forms.Label();
            this.OriginPointGroupBox = new VBTools.GroupBoxWithCheckBox();
            this.OnMapOriginRadioButton = new System.Windows.Forms.RadioButton();
            this.LeftBottomOriginRadioButton = new System.Windows.Forms.RadioButton();
            this.ViewAreaGroupBox = new VBTools.GroupBoxWithCheckBox();
            this.OnMapAreaRadioButton = new System.Windows.Forms.RadioButton();
            this.RightTopAreaRadioButton = new System.Windows.Forms.RadioButton();
            this.FinishButton = new System.Windows.Forms.Button();
            this.BackToScaleButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.OriginGroupBox.SuspendLayout();
            this.AreaGroupBox.SuspendLayout();
            this.OriginPointGroupBox.SuspendLayout();
            this.ViewAreaGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.OriginGroupBox, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.AreaGroupBox, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.OriginPointGroupBox, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.ViewAreaGroupBox, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.FinishButton, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.BackToScaleButton, 1, 5);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 37F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(240, 500);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // OriginGroupBox
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.OriginGroupBox, 2);
            this.OriginGroupBox.Controls.Add(this.label04);
            this.OriginGroupBox.Controls.Add(this.OriginYTextBox);
            this.OriginGroupBox.Controls.Add(this.label03);
            this.OriginGroupBox.Controls.Add(this.label02);
            this.OriginGroupBox.Controls.Add(this.OriginXTextBox);
            this.OriginGroupBox.Controls.Add(this.label01);
            this.OriginGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OriginGroupBox.Location = new System.Drawing.Point(9, 205);
            this.OriginGroupBox.Margin = new System.Windows.Forms.Padding(9, 5, 9, 5);
            this.OriginGroupBox.Name = "OriginGroupBox";
            this.OriginGroupBox.Size = new System.Drawing.Size(222, 90);
            this.OriginGroupBox.TabIndex = 8;
            this.OriginGroupBox.TabStop = false;
            this.OriginGroupBox.Text = "原点";
            // 
            // label04
            // 
            this.label04.AutoSize = true;
            this.label04.Location = new System.Drawing.Point(171, 60);
            this.label04.Name = "label04";
            this.label04.Size = new System.Drawing.Size(25, 15);
            this.label04.TabIndex = 5;
            this.label04.Text = "[m]";
            // 
            // OriginYTextBox
            // 
            this.OriginYTextBox.Location = new System.Drawing.Point(72, 57);
            this.OriginYTextBox.MaxLength = 31;
            this.OriginYTextBox.Name = "OriginYTextBox";
            this.OriginYTextBox.Size = new System.Drawing.Size(93, 23);
            this.OriginYTextBox.TabIndex = 4;
            this.OriginYTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.OriginYTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.OriginYTextBox_Validating);
            this.OriginYTextBox.Validated += new System.EventHandler(this.OriginYTextBox_Validated);
            // 
            // label03
            // 
            this.label03.AutoSize = true;
            this.label03.Location = new System.Drawing.Point(23, 60);
            this.label03.Name = "label03";
            this.label03.Size = new System.Drawing.Size(38, 15);
            this.label03.TabIndex = 3;
            this.label03.Text = "Y座標";
            // 
            // label02
            // 
            this.label02.AutoSize = true;
            this.label02.Location = new System.Drawing.Point(171, 32);
            this.label02.Name = "label02";
            this.label02.Size = new System.Drawing.Size(25, 15);
            this.label02.TabIndex = 2;
            this.label02.Text = "[m]";
            // 
            // OriginXTextBox
            // 
            this.OriginXTextBox.Location = new System.Drawing.Point(72, 28);
            this.OriginXTextBox.MaxLength = 31;
            this.OriginXTextBox.Name = "OriginXTextBox";
            this.OriginXTextBox.Size = new System.Drawing.Size(93, 23);
            this.OriginXTextBox.TabIndex = 1;
            this.OriginXTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.OriginXTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.OriginXTextBox_Validating);
            this.OriginXTextBox.Validated += new System.EventHandler(this.OriginXTextBox_Validated);
            // 
            // label01
            // 
            this.label01.AutoSize = true;
            this.label01.Location = new System.Drawing.Point(23, 32);
            this.label01.Name = "label01";
            this.label01.Size = new System.Drawing.Size(38, 15);
            this.label01.TabIndex = 0;
            this.label01.Text = "X座標";
            // 
            // AreaGroupBox
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.AreaGroupBox, 2);
            this.AreaGroupBox.Controls.Add(this.label08);
            this.AreaGroupBox.Controls.Add(this.AreaYTextBox);
            this.AreaGroupBox.Controls.Add(this.label07);
            this.AreaGroupBox.Controls.Add(this.label06);
            this.AreaGroupBox.Controls.Add(this.AreaXTextBox);
            this.AreaGroupBox.Controls.Add(this.label05);
            this.AreaGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AreaGroupBox.Location = new System.Drawing.Point(9, 305);
            this.AreaGroupBox.Margin = new System.Windows.Forms.Padding(9, 5, 9, 5);
            this.AreaGroupBox.Name = "AreaGroupBox";
            this.AreaGroupBox.Size = new System.Drawing.Size(222, 90);
            this.AreaGroupBox.TabIndex = 7;
            this.AreaGroupBox.TabStop = false;
            this.AreaGroupBox.Text = "表示範囲";
            // 
            // label08
            // 
            this.label08.AutoSize = true;
            this.label08.Location = new System.Drawing.Point(171, 60);
            this.label08.Name = "label08";
            this.label08.Size = new System.Drawing.Size(25, 15);
            this.label08.TabIndex = 5;
            this.label08.Text = "[m]";
            // 
            // AreaYTextBox
            // 
            this.AreaYTextBox.Location = new System.Drawing.Point(72, 57);
            this.AreaYTextBox.MaxLength = 31;
            this.AreaYTextBox.Name = "AreaYTextBox";
            this.AreaYTextBox.Size = new System.Drawing.Size(93, 23);
            this.AreaYTextBox.TabIndex = 4;
            this.AreaYTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.AreaYTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.AreaYTextBox_Validating);
            this.AreaYTextBox.Validated += new System.EventHandler(this.AreaYTextBox_Validated);
            // 
            // label07
            // 
            this.label07.AutoSize = true;
            this.label07.Location = new System.Drawing.Point(23, 60);
            this.label07.Name = "label07";
            this.label07.Size = new System.Drawing.Size(38, 15);
            this.label07.TabIndex = 3;
            this.label07.Text = "Y座標";
            // 
            // label06
            // 
            this.label06.AutoSize = true;
            this.label06.Location = new System.Drawing.Point(173, 32);
            this.label06.Name = "label06";
            this.label06.Size = new System.Drawing.Size(25, 15);
            this.label06.TabIndex = 2;
            this.label06.Text = "[m]";
            // 
            // AreaXTextBox
            // 
            this.AreaXTextBox.Location = new System.Drawing.Point(72, 28);
            this.AreaXTextBox.MaxLength = 31;
            this.AreaXTextBox.Name = "AreaXTextBox";
            this.AreaXTextBox.Size = new System.Drawing.Size(93, 23);
            this.AreaXTextBox.TabIndex = 1;
            this.AreaXTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.AreaXTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.AreaXTextBox_Validating);
            this.AreaXTextBox.Validated += new System.EventHandler(this.AreaXTextBox_Validated);
            // 
            // label05
            // 
            this.label05.AutoSize = true;
            this.label05.Location = new System.Drawing.Point(23, 32);
            this.label05.Name = "label05";
            this.label05.Size = new System.Drawing.Size(38, 15);
            this.label05.TabIndex = 0;
            this.label05.Text = "X座標";
            // 
            // OriginPointGroupBox
            // 
            this.OriginPointGroupBox.Checked = false;
            this.tableLayoutPanel1.SetColumnSpan(this.OriginPointGroupBox, 2);
            this.OriginPointGroupBox.Controls.Add(this.OnMapOriginRadioButton);
            this.OriginPointGroupBox.Controls.Add(this.LeftBottomOriginRadioButton);
            this.OriginPointGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OriginPointGroupBox.LabelText = "原点を設定する";
            this.OriginPointGroupBox.Location = new System.Drawing.Point(5, 5);
            this.OriginPointGroupBox.Margin = new System.Windows.Forms.Padding(5);
            this.OriginPointGroupBox.Name = "OriginPointGroupBox";
            this.OriginPointGroupBox.Size = new System.Drawing.Size(230, 90);
            this.OriginPointGroupBox.TabIndex = 0;
            this.OriginPointGroupBox.CheckBoxClicked += new VBTools.GroupBoxWithCheckBox.CheckBoxClickedEventHandler(this.OriginPointGroupBox_CheckBoxClicked);
            // 
            // OnMapOriginRadioButton
            // 
            this.OnMapOriginRadioButton.AutoSize = true;
            this.OnMapOriginRadioButton.Location = new System.Drawing.Point(12, 48);
            this.OnMapOriginRadioButton.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.OnMapOriginRadioButton.Name = "OnMapOriginRadioButton";
            this.OnMapOriginRadioButton.Size = new System.Drawing.Size(147, 19);
            this.OnMapOriginRadioButton.TabIndex = 4;
            this.OnMapOriginRadioButton.Text = "地図上で原点を設定する";
            this.OnMapOriginRadioButton.UseVisualStyleBackColor = true;
            this.OnMapOriginRadioButton.CheckedChanged += new System.EventHandler(this.OnMapOriginRadioButton_CheckedChanged);
            // 
            // LeftBottomOriginRadioButton
            // 
            this.LeftBottomOriginRadioButton.AutoSize = true;
            this.LeftBottomOriginRadioButton.Checked = true;
            this.LeftBottomOriginRadioButton.Location = new System.Drawing.Point(12, 25);
            this.LeftBottomOriginRadioButton.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.LeftBottomOriginRadioButton.Name = "LeftBottomOriginRadioButton";
            this.LeftBottomOriginRadioButton.Size = new System.Drawing.Size(156, 19);
            this.LeftBottomOriginRadioButton.TabIndex = 3;
            this.LeftBottomOriginRadioButton.TabStop = true;
            this.LeftBottomOriginRadioButton.Text = "画像の左下隅を原点とする";
            this.LeftBottomOriginRadioButton.UseVisualStyleBackColor = true;
            this.LeftBottomOriginRadioButton.CheckedChanged += new System.EventHandler(this.LeftBottomOriginRadioButton_CheckedChanged);
            // 
            // ViewAreaGroupBox
            // 
            this.ViewAreaGroupBox.Checked = false;
            this.tableLayoutPanel1.SetColumnSpan(this.ViewAreaGroupBox, 2);
            this.ViewAreaGroupBox.Controls.Add(this.OnMapAreaRadioButton);
            this.ViewAreaGroupBox.Controls.Add(this.RightTopAreaRadioButton);
            this.ViewAreaGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ViewAreaGroupBox.LabelText = "表示範囲を設定する";
            this.ViewAreaGroupBox.Location = new System.Drawing.Point(5, 105);
            this.ViewAreaGroupBox.Margin = new System.Windows.Forms.Padding(5);
            this.ViewAreaGroupBox.Name = "ViewAreaGroupBox";
            this.ViewAreaGroupBox.Size = new System.Drawing.Size(230, 90);
            this.ViewAreaGroupBox.TabIndex = 1;
            this.ViewAreaGroupBox.CheckBoxClicked += new VBTools.GroupBoxWithCheckBox.CheckBoxClickedEventHandler(this.ViewAreaGroupBox_CheckBoxClicked);
            // 
            // OnMapAreaRadioButton
            // 
            this.OnMapAreaRadioButton.AutoSize = true;
            this.OnMapAreaRadioButton.Location = new System.Drawing.Point(12, 48);
            this.OnMapAreaRadioButton.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.OnMapAreaRadioButton.Name = "OnMapAreaRadioButton";
            this.OnMapAreaRadioButton.Size = new System.Drawing.Size(147, 19);
            this.OnMapAreaRadioButton.TabIndex = 4;
            this.OnMapAreaRadioButton.Text = "地図上で範囲を設定する";
            this.OnMapAreaRadioButton.UseVisualStyleBackColor = true;
            this.OnMapAreaRadioButton.CheckedChanged += new System.EventHandler(this.OnMapAreaRadioButton_CheckedChanged);
            // 
            // RightTopAreaRadioButton
            // 
            this.RightTopAreaRadioButton.Checked = true;
            this.RightTopAreaRadioButton.Location = new System.Drawing.Point(12, 23);
            this.RightTopAreaRadioButton.Margin = new System.Windows.Forms.Padding(1, 1, 1, 1);
            this.RightTopAreaRadioButton.Name = "RightTopAreaRadioButton";
            this.RightTopAreaRadioButton.Size = new System.Drawing.Size(217, 22);
            this.RightTopAreaRadioButton.TabIndex = 3;
            this.RightTopAreaRadioButton.TabStop = true;
            this.RightTopAreaRadioButton.Text = "画像の右上隅を表示範囲の上限とする";
            this.RightTopAreaRadioButton.UseVisualStyleBackColor = true;
            this.RightTopAreaRadioButton.CheckedChanged += new System.EventHandler(this.RightTopAreaRadioButton_CheckedChanged);
            // 
            // FinishButton
            // 
            this.FinishButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FinishButton.Location = new System.Drawing.Point(3, 466);
            this.FinishButton.Name = "FinishButton";
            this.FinishButton.Size = new System.Drawing.Size(114, 31);
            this.FinishButton.TabIndex = 9;
            this.FinishButton.Text = "保存して終了";
            this.FinishButton.UseVisualStyleBackColor = true;
            this.FinishButton.Click += new System.EventHandler(this.FinishButton_Click);
            // 
            // BackToScaleButton
            // 
            this.BackToScaleButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.BackToScaleButton.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BackToScaleButton.Location = new System.Drawing.Point(123, 466);
            this.BackToScaleButton.Name = "BackToScaleButton";
            this.BackToScaleButton.Size = new System.Drawing.Size(114, 31);
            this.BackToScaleButton.TabIndex = 10;
            this.BackToScaleButton.Text = "戻る";
            this.BackToScaleButton.UseVisualStyleBackColor = true;
            this.BackToScaleButton.Click += new System.EventHandler(this.BackToScaleButton_Click);
            // 
            // MapOriginArea
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font("Yu Gothic UI", 9F);
            this.Name = "MapOriginArea";
            this.Size = new System.Drawing.Size(240, 500);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.OriginGroupBox.ResumeLayout(false);
            this.OriginGroupBox.PerformLayout();
            this.AreaGroupBox.ResumeLayout(false);
            this.AreaGroupBox.PerformLayout();
            this.OriginPointGroupBox.ResumeLayout(false);
            this.OriginPointGroupBox.PerformLayout();
            this.ViewAreaGroupBox.ResumeLayout(false);
            this.ViewAreaGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private VBTools.GroupBoxWithCheckBox OriginPointGroupBox;
        private VBTools.GroupBoxWithCheckBox ViewAreaGroupBox;
        private System.Windows.Forms.GroupBox AreaGroupBox;
        private System.Windows.Forms.Label label08;
        private System.Windows.Forms.TextBox AreaYTextBox;
        private System.Windows.Forms.Label label07;
        private System.Windows.Forms.Label label06;
        private System.Windows.Forms.TextBox AreaXTextBox;
        private System.Windows.Forms.Label label05;
        private System.Windows.Forms.GroupBox OriginGroupBox;
        private System.Windows.Forms.Label label04;
        private System.Windows.Forms.TextBox OriginYTextBox;
        private System.Windows.Forms.Label label03;
        private System.Windows.Forms.Label label02;
        private System.Windows.Forms.TextBox OriginXTextBox;
        private System.Windows.Forms.Label label01;
        private System.Windows.Forms.Button FinishButton;
        private System.Windows.Forms.Button BackToScaleButton;
        private System.Windows.Forms.RadioButton OnMapOriginRadioButton;
        private System.Windows.Forms.RadioButton LeftBottomOriginRadioButton;
        private System.Windows.Forms.RadioButton OnMapAreaRadioButton;
        private System.Windows.Forms.RadioButton RightTopAreaRadioButton;
    }
}
