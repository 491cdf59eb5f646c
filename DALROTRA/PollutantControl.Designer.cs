namespace DALROTRA
{
    partial class PollutantControl
    {
        /// <summary> 
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナーで生成されたコード

        /// <summary> 
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.PollutantUserInputButton = new System.Windows.Forms.Button();
            this.PollutantRegistrationButton = new System.Windows.Forms.Button();
            this.PollutantEditButton = new System.Windows.Forms.Button();
            this.PollutantCopyButton = new System.Windows.Forms.Button();
            this.PollutantDeleteButton = new System.Windows.Forms.Button();
            this.PollutantExitButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.PollutantListView = new System.Windows.Forms.ListView();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 7;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 187F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 117F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 117F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 117F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 117F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 117F));
            this.tableLayoutPanel1.Controls.Add(this.PollutantUserInputButton, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.PollutantRegistrationButton, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.PollutantEditButton, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.PollutantCopyButton, 4, 2);
            this.tableLayoutPanel1.Controls.Add(this.PollutantDeleteButton, 5, 2);
            this.tableLayoutPanel1.Controls.Add(this.PollutantExitButton, 6, 2);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.PollutantListView, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(933, 500);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // PollutantUserInputButton
            // 
            this.PollutantUserInputButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.PollutantUserInputButton.Location = new System.Drawing.Point(3, 466);
            this.PollutantUserInputButton.Name = "PollutantUserInputButton";
            this.PollutantUserInputButton.Size = new System.Drawing.Size(181, 28);
            this.PollutantUserInputButton.TabIndex = 0;
            this.PollutantUserInputButton.Text = "ユーザ発生源ファイルの取込";
            this.PollutantUserInputButton.UseVisualStyleBackColor = true;
            this.PollutantUserInputButton.Click += new System.EventHandler(this.PollutantUserInputButton_Click);
            // 
            // PollutantRegistrationButton
            // 
            this.PollutantRegistrationButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.PollutantRegistrationButton.Location = new System.Drawing.Point(351, 466);
            this.PollutantRegistrationButton.Name = "PollutantRegistrationButton";
            this.PollutantRegistrationButton.Size = new System.Drawing.Size(111, 28);
            this.PollutantRegistrationButton.TabIndex = 1;
            this.PollutantRegistrationButton.Text = "新規(&N)";
            this.PollutantRegistrationButton.UseVisualStyleBackColor = true;
            this.PollutantRegistrationButton.Click += new System.EventHandler(this.PollutantRegistrationButton_Click);
            // 
            // PollutantEditButton
            // 
            this.PollutantEditButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.PollutantEditButton.Location = new System.Drawing.Point(468, 466);
            this.PollutantEditButton.Name = "PollutantEditButton";
            this.PollutantEditButton.Size = new System.Drawing.Size(111, 28);
            this.PollutantEditButton.TabIndex = 2;
            this.PollutantEditButton.Text = "編集(&E)";
            this.PollutantEditButton.UseVisualStyleBackColor = true;
            this.PollutantEditButton.Click += new System.EventHandler(this.PollutantEditButton_Click);
            // 
            // PollutantCopyButton
            // 
            this.PollutantCopyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.PollutantCopyButton.Location = new System.Drawing.Point(585, 466);
            this.PollutantCopyButton.Name = "PollutantCopyButton";
            this.PollutantCopyButton.Size = new System.Drawing.Size(111, 28);
            this.PollutantCopyButton.TabIndex = 3;
            this.PollutantCopyButton.Text = "複製(&C)";
            this.PollutantCopyButton.UseVisualStyleBackColor = true;
            this.PollutantCopyButton.Click += new System.EventHandler(this.PollutantCopyButton_Click);
            // 
            // PollutantDeleteButton
            // 
            this.PollutantDeleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.PollutantDeleteButton.Location = new System.Drawing.Point(702, 466);
            this.PollutantDeleteButton.Name = "PollutantDeleteButton";
            this.PollutantDeleteButton.Size = new System.Drawing.Size(111, 28);
            this.PollutantDeleteButton.TabIndex = 4;
            this.PollutantDeleteButton.Text = "削除(&D)";
            this.PollutantDeleteButton.UseVisualStyleBackColor = true;
            this.PollutantDeleteButton.Click += new System.EventHandler(this.PollutantDeleteButton_Click);
            // 
            // PollutantExitButton
            // 
            this.PollutantExitButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.PollutantExitButton.Location = new System.Drawing.Point(819, 466);
            this.PollutantExitButton.Name = "PollutantExitButton";
            this.PollutantExitButton.Size = new System.Drawing.Size(111, 28);
            this.PollutantExitButton.TabIndex = 5;
            this.PollutantExitButton.Text = "閉じる(&X)";
            this.PollutantExitButton.UseVisualStyleBackColor = true;
            this.PollutantExitButton.Click += new System.EventHandler(this.PollutantExitButton_Click);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.label1, 7);
            this.label1.Location = new System.Drawing.Point(3, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(927, 15);
            this.label1.TabIndex = 6;
            this.label1.Text = "計算に使う発生源にチェックを入れてください。";
            // 
            // PollutantListView
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.PollutantListView, 7);
            this.PollutantListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PollutantListView.Location = new System.Drawing.Point(3, 43);
            this.PollutantListView.Name = "PollutantListView";
            this.PollutantListView.Size = new System.Drawing.Size(927, 414);
            this.PollutantListView.TabIndex = 7;
            this.PollutantListView.UseCompatibleStateImageBehavior = false;
            this.PollutantListView.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.PollutantListView_ItemCheck);
            this.PollutantListView.SelectedIndexChanged += new System.EventHandler(this.PollutantListView_SelectedIndexChanged);
            this.PollutantListView.DoubleClick += new System.EventHandler(this.PollutantListView_DoubleClick);
            this.PollutantListView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PollutantListView_MouseDown);
            this.PollutantListView.Resize += new System.EventHandler(this.PollutantListView_Resize);
            // 
            // PollutantControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font("Yu Gothic UI", 9F);
            this.Name = "PollutantControl";
            this.Size = new System.Drawing.Size(933, 500);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button PollutantUserInputButton;
        private System.Windows.Forms.Button PollutantRegistrationButton;
        private System.Windows.Forms.Button PollutantEditButton;
        private System.Windows.Forms.Button PollutantCopyButton;
        private System.Windows.Forms.Button PollutantDeleteButton;
        private System.Windows.Forms.Button PollutantExitButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListView PollutantListView;

        #endregion
    }
}
