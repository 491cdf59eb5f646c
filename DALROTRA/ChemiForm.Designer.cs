namespace DALROTRA
{
    partial class ChemiForm
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// 上部　注意文
        /// </summary>
        private System.Windows.Forms.Label AttentionLabel;
        /// <summary>
        /// 計算対象物質一覧
        /// </summary>
        private System.Windows.Forms.Label SubstanceLabel;
        /// <summary>
        /// 新規
        /// </summary>
        private System.Windows.Forms.Button RegistrationButton;
        /// <summary>
        /// 編集
        /// </summary>
        private System.Windows.Forms.Button EditButton;
        /// <summary>
        /// 削除
        /// </summary>
        private System.Windows.Forms.Button DeleteButton;
        /// <summary>
        /// 終了
        /// </summary>
        private System.Windows.Forms.Button EndButton;
        /// <summary>
        /// リスト表示
        /// </summary>
        private System.Windows.Forms.DataGridView SubstanceDataGridView;

        /// <summary>
        /// 使用されているすべてのリソースをクリーンアップします。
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

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChemiForm));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.SubstanceDataGridView = new System.Windows.Forms.DataGridView();
            this.AttentionLabel = new System.Windows.Forms.Label();
            this.SubstanceLabel = new System.Windows.Forms.Label();
            this.RegistrationButton = new System.Windows.Forms.Button();
            this.EditButton = new System.Windows.Forms.Button();
            this.DeleteButton = new System.Windows.Forms.Button();
            this.EndButton = new System.Windows.Forms.Button();

            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SubstanceDataGridView)).BeginInit();
            this.SuspendLayout();
            this.tableLayoutPanel1.ColumnCount = 7;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 117F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 117F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 117F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 117F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.tableLayoutPanel1.Controls.Add(this.SubstanceDataGridView, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.AttentionLabel, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.SubstanceLabel, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.RegistrationButton, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.EditButton, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.DeleteButton, 4, 2);
            this.tableLayoutPanel1.Controls.Add(this.EndButton, 5, 2);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(985, 577);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // SubstanceDataGridView
            // 
            this.SubstanceDataGridView.AllowUserToAddRows = false;
            this.SubstanceDataGridView.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.SubstanceDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.tableLayoutPanel1.SetColumnSpan(this.SubstanceDataGridView, 5);
            this.SubstanceDataGridView.Location = new System.Drawing.Point(9, 43);
            this.SubstanceDataGridView.Name = "SubstanceDataGridView";
            this.SubstanceDataGridView.ReadOnly = true;
            this.SubstanceDataGridView.RowTemplate.Height = 21;
            this.SubstanceDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.SubstanceDataGridView.Size = new System.Drawing.Size(967, 491);
            this.SubstanceDataGridView.TabIndex = 16;
            this.SubstanceDataGridView.SelectionChanged += new System.EventHandler(this.SubstanceDataGridView_SelectionChanged);
            // 
            // AttentionLabel
            // 
            this.AttentionLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.AttentionLabel.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.AttentionLabel, 3);
            this.AttentionLabel.Location = new System.Drawing.Point(763, 12);
            this.AttentionLabel.Name = "AttentionLabel";
            this.AttentionLabel.Size = new System.Drawing.Size(213, 15);
            this.AttentionLabel.TabIndex = 15;
            this.AttentionLabel.Text = "*ユーザ定義物質のみ編集及び削除が可能";
            // 
            // SubstanceLabel
            // 
            this.SubstanceLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.SubstanceLabel.AutoSize = true;
            this.SubstanceLabel.Location = new System.Drawing.Point(9, 12);
            this.SubstanceLabel.Name = "SubstanceLabel";
            this.SubstanceLabel.Size = new System.Drawing.Size(103, 15);
            this.SubstanceLabel.TabIndex = 8;
            this.SubstanceLabel.Text = "計算対象物質一覧";
            // 
            // RegistrationButton
            // 
            this.RegistrationButton.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.RegistrationButton.Location = new System.Drawing.Point(514, 543);
            this.RegistrationButton.Name = "RegistrationButton";
            this.RegistrationButton.Size = new System.Drawing.Size(111, 28);
            this.RegistrationButton.TabIndex = 0;
            this.RegistrationButton.Text = "新規(&N)";
            this.RegistrationButton.UseVisualStyleBackColor = true;
            this.RegistrationButton.Click += new System.EventHandler(this.RegistrationButton_Click);
            // 
            // EditButton
            // 
            this.EditButton.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EditButton.Location = new System.Drawing.Point(631, 543);
            this.EditButton.Name = "EditButton";
            this.EditButton.Size = new System.Drawing.Size(111, 28);
            this.EditButton.TabIndex = 1;
            this.EditButton.Text = "編集(&E)";
            this.EditButton.UseVisualStyleBackColor = true;
            this.EditButton.Click += new System.EventHandler(this.EditButton_Click);
            // 
            // DeleteButton
            // 
            this.DeleteButton.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.DeleteButton.Location = new System.Drawing.Point(748, 543);
            this.DeleteButton.Name = "DeleteButton";
            this.DeleteButton.Size = new System.Drawing.Size(111, 28);
            this.DeleteButton.TabIndex = 2;
            this.DeleteButton.Text = "削除(&D)";
            this.DeleteButton.UseVisualStyleBackColor = true;
            this.DeleteButton.Click += new System.EventHandler(this.DeleteButton_Click);
            // 
            // EndButton
            // 
            this.EndButton.Anchor = System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.EndButton.Location = new System.Drawing.Point(865, 543);
            this.EndButton.Name = "EndButton";
            this.EndButton.Size = new System.Drawing.Size(111, 28);
            this.EndButton.TabIndex = 3;
            this.EndButton.Text = "閉じる(&X)";
            this.EndButton.UseVisualStyleBackColor = true;
            this.EndButton.Click += new System.EventHandler(this.EndButton_Click);

            // ChemiForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(985, 577);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font("Yu Gothic UI", 9F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ChemiForm";
            this.Text = "計算対象物質編集ツール";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SubstanceDataGridView)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
