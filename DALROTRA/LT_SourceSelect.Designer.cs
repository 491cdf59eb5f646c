namespace DALROTRA
{
    partial class LT_SourceSelect
    {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LT_SourceSelect));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.downloadRB = new System.Windows.Forms.RadioButton();
            this.userDataRB = new System.Windows.Forms.RadioButton();
            this.amedasRB = new System.Windows.Forms.RadioButton();
            this.niceRB = new System.Windows.Forms.RadioButton();
            this.amedasMonRB = new System.Windows.Forms.RadioButton();
            this.NextButton = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.tableLayoutPanel1);
            this.groupBox1.Location = new System.Drawing.Point(15, 17);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(302, 172);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "データソースの選択";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.downloadRB, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.userDataRB, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.amedasRB, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.niceRB, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.amedasMonRB, 0, 3);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 19);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(296, 150);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // downloadRB
            // 
            this.downloadRB.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.downloadRB.AutoSize = true;
            this.downloadRB.Checked = true;
            this.downloadRB.Location = new System.Drawing.Point(3, 5);
            this.downloadRB.Name = "downloadRB";
            this.downloadRB.Size = new System.Drawing.Size(144, 19);
            this.downloadRB.TabIndex = 0;
            this.downloadRB.TabStop = true;
            this.downloadRB.Text = "ダウンロードデータ（csv）";
            this.downloadRB.UseVisualStyleBackColor = true;
            // 
            // userDataRB
            // 
            this.userDataRB.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.userDataRB.AutoSize = true;
            this.userDataRB.Location = new System.Drawing.Point(3, 35);
            this.userDataRB.Name = "userDataRB";
            this.userDataRB.Size = new System.Drawing.Size(147, 19);
            this.userDataRB.TabIndex = 1;
            this.userDataRB.Text = "ユーザ作成データ（xlsx）";
            this.userDataRB.UseVisualStyleBackColor = true;
            // 
            // amedasRB
            // 
            this.amedasRB.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.amedasRB.AutoSize = true;
            this.amedasRB.Location = new System.Drawing.Point(3, 65);
            this.amedasRB.Name = "amedasRB";
            this.amedasRB.Size = new System.Drawing.Size(246, 19);
            this.amedasRB.TabIndex = 2;
            this.amedasRB.Text = "AMeDAS（amedasフォルダからの読み込み）";
            this.amedasRB.UseVisualStyleBackColor = true;
            // 
            // niceRB
            // 
            this.niceRB.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.niceRB.AutoSize = true;
            this.niceRB.Location = new System.Drawing.Point(3, 125);
            this.niceRB.Name = "niceRB";
            this.niceRB.Size = new System.Drawing.Size(171, 19);
            this.niceRB.TabIndex = 3;
            this.niceRB.Text = "国立環境研究所時間値データ";
            this.niceRB.UseVisualStyleBackColor = true;
            // 
            // amedasMonRB
            // 
            this.amedasMonRB.AutoSize = true;
            this.amedasMonRB.Location = new System.Drawing.Point(3, 93);
            this.amedasMonRB.Name = "amedasMonRB";
            this.amedasMonRB.Size = new System.Drawing.Size(262, 19);
            this.amedasMonRB.TabIndex = 4;
            this.amedasMonRB.TabStop = true;
            this.amedasMonRB.Text = "AMeDAS（amedas.zipファイルからの読み込み）";
            this.amedasMonRB.UseVisualStyleBackColor = true;
            // 
            // NextButton
            // 
            this.NextButton.Location = new System.Drawing.Point(135, 197);
            this.NextButton.Name = "NextButton";
            this.NextButton.Size = new System.Drawing.Size(87, 28);
            this.NextButton.TabIndex = 4;
            this.NextButton.Text = "次へ";
            this.NextButton.UseVisualStyleBackColor = true;
            this.NextButton.Click += new System.EventHandler(this.NextButton_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(230, 197);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(87, 28);
            this.button2.TabIndex = 5;
            this.button2.Text = "キャンセル";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // LT_SourceSelect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(331, 242);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.NextButton);
            this.Controls.Add(this.groupBox1);
            this.Font = new System.Drawing.Font("Yu Gothic UI", 9F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(347, 281);
            this.MinimumSize = new System.Drawing.Size(347, 281);
            this.Name = "LT_SourceSelect";
            this.Text = "長期気象データの読み込み";
            this.groupBox1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.RadioButton downloadRB;
        private System.Windows.Forms.RadioButton userDataRB;
        private System.Windows.Forms.RadioButton amedasRB;
        private System.Windows.Forms.RadioButton niceRB;
        private System.Windows.Forms.Button NextButton;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.RadioButton amedasMonRB;
    }
}
