namespace DALROTRA
{
    partial class buildingControl
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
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
            this.BuildingRegistrationButton = new System.Windows.Forms.Button();
            this.BuildingEditButton = new System.Windows.Forms.Button();
            this.BuildingCopyButton = new System.Windows.Forms.Button();
            this.BuildingDeleteButton = new System.Windows.Forms.Button();
            this.BuildingExitButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.BuildingListView = new System.Windows.Forms.ListView();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 6;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 117F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 117F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 117F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 117F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 117F));
            this.tableLayoutPanel1.Controls.Add(this.BuildingRegistrationButton, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.BuildingEditButton, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.BuildingCopyButton, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.BuildingDeleteButton, 4, 2);
            this.tableLayoutPanel1.Controls.Add(this.BuildingExitButton, 5, 2);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.BuildingListView, 0, 1);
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
            // BuildingRegistrationButton
            // 
            this.BuildingRegistrationButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.BuildingRegistrationButton.Location = new System.Drawing.Point(351, 466);
            this.BuildingRegistrationButton.Name = "BuildingRegistrationButton";
            this.BuildingRegistrationButton.Size = new System.Drawing.Size(111, 28);
            this.BuildingRegistrationButton.TabIndex = 0;
            this.BuildingRegistrationButton.Text = "新規(&N)";
            this.BuildingRegistrationButton.UseVisualStyleBackColor = true;
            this.BuildingRegistrationButton.Click += new System.EventHandler(this.BuildingRegistrationButton_Click);
            // 
            // BuildingEditButton
            // 
            this.BuildingEditButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.BuildingEditButton.Location = new System.Drawing.Point(468, 466);
            this.BuildingEditButton.Name = "BuildingEditButton";
            this.BuildingEditButton.Size = new System.Drawing.Size(111, 28);
            this.BuildingEditButton.TabIndex = 1;
            this.BuildingEditButton.Text = "編集(&E)";
            this.BuildingEditButton.UseVisualStyleBackColor = true;
            this.BuildingEditButton.Click += new System.EventHandler(this.BuildingEditButton_Click);
            // 
            // BuildingCopyButton
            // 
            this.BuildingCopyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.BuildingCopyButton.Location = new System.Drawing.Point(585, 466);
            this.BuildingCopyButton.Name = "BuildingCopyButton";
            this.BuildingCopyButton.Size = new System.Drawing.Size(111, 28);
            this.BuildingCopyButton.TabIndex = 2;
            this.BuildingCopyButton.Text = "複製(&C)";
            this.BuildingCopyButton.UseVisualStyleBackColor = true;
            this.BuildingCopyButton.Click += new System.EventHandler(this.BuildingCopyButton_Click);
            // 
            // BuildingDeleteButton
            // 
            this.BuildingDeleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.BuildingDeleteButton.Location = new System.Drawing.Point(702, 466);
            this.BuildingDeleteButton.Name = "BuildingDeleteButton";
            this.BuildingDeleteButton.Size = new System.Drawing.Size(111, 28);
            this.BuildingDeleteButton.TabIndex = 3;
            this.BuildingDeleteButton.Text = "削除(&D)";
            this.BuildingDeleteButton.UseVisualStyleBackColor = true;
            this.BuildingDeleteButton.Click += new System.EventHandler(this.BuildingDeleteButton_Click);
            // 
            // BuildingExitButton
            // 
            this.BuildingExitButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.BuildingExitButton.Location = new System.Drawing.Point(819, 466);
            this.BuildingExitButton.Name = "BuildingExitButton";
            this.BuildingExitButton.Size = new System.Drawing.Size(111, 28);
            this.BuildingExitButton.TabIndex = 4;
            this.BuildingExitButton.Text = "閉じる(&X)";
            this.BuildingExitButton.UseVisualStyleBackColor = true;
            this.BuildingExitButton.Click += new System.EventHandler(this.BuildingExitButton_Click);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.AutoSize = true;
            this.tableLayoutPanel1.SetColumnSpan(this.label1, 6);
            this.label1.Location = new System.Drawing.Point(3, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(927, 15);
            this.label1.TabIndex = 5;
            this.label1.Text = "使用する建屋にチェックを入れてください。";
            // 
            // BuildingListView
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.BuildingListView, 6);
            this.BuildingListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BuildingListView.Location = new System.Drawing.Point(3, 43);
            this.BuildingListView.Name = "BuildingListView";
            this.BuildingListView.Size = new System.Drawing.Size(927, 414);
            this.BuildingListView.TabIndex = 6;
            this.BuildingListView.UseCompatibleStateImageBehavior = false;
            this.BuildingListView.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.BuildingListView_ItemCheck);
            this.BuildingListView.SelectedIndexChanged += new System.EventHandler(this.BuildingListView_SelectedIndexChanged);
            this.BuildingListView.Resize += new System.EventHandler(this.BuildingListView_Resize);
            // 
            // buildingControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font("Yu Gothic UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Name = "buildingControl";
            this.Size = new System.Drawing.Size(933, 500);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button BuildingRegistrationButton;
        private System.Windows.Forms.Button BuildingEditButton;
        private System.Windows.Forms.Button BuildingCopyButton;
        private System.Windows.Forms.Button BuildingDeleteButton;
        private System.Windows.Forms.Button BuildingExitButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListView BuildingListView;
    }
}
