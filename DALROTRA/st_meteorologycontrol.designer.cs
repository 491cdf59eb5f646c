namespace DALROTRA
{
    partial class ST_MeteorologyControl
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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.MeteorologyCloseButton = new System.Windows.Forms.Button();
            this.MeteorologyListView = new System.Windows.Forms.ListView();
            this.MeteorologyRegistrationButton = new System.Windows.Forms.Button();
            this.MeteorologyEditButton = new System.Windows.Forms.Button();
            this.MeteorologyCopyButton = new System.Windows.Forms.Button();
            this.MeteorologyDeleteButton = new System.Windows.Forms.Button();
            this.outputButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 7;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 105F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 105F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 105F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 105F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 105F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 105F));
            this.tableLayoutPanel1.Controls.Add(this.MeteorologyCloseButton, 6, 1);
            this.tableLayoutPanel1.Controls.Add(this.MeteorologyListView, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.MeteorologyDeleteButton, 5, 1);
            this.tableLayoutPanel1.Controls.Add(this.outputButton, 4, 1);
            this.tableLayoutPanel1.Controls.Add(this.MeteorologyCopyButton, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.MeteorologyEditButton, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.MeteorologyRegistrationButton, 1, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(817, 500);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // MeteorologyCloseButton
            // 
            this.MeteorologyCloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.MeteorologyCloseButton.Location = new System.Drawing.Point(715, 466);
            this.MeteorologyCloseButton.Name = "MeteorologyCloseButton";
            this.MeteorologyCloseButton.Size = new System.Drawing.Size(99, 28);
            this.MeteorologyCloseButton.TabIndex = 5;
            this.MeteorologyCloseButton.Text = "閉じる(&X)";
            this.MeteorologyCloseButton.UseVisualStyleBackColor = true;
            this.MeteorologyCloseButton.Click += new System.EventHandler(this.MeteorologyCloseButton_Click);
            // 
            // MeteorologyListView
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.MeteorologyListView, 7);
            this.MeteorologyListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MeteorologyListView.Location = new System.Drawing.Point(3, 3);
            this.MeteorologyListView.Name = "MeteorologyListView";
            this.MeteorologyListView.Size = new System.Drawing.Size(811, 454);
            this.MeteorologyListView.TabIndex = 9;
            this.MeteorologyListView.UseCompatibleStateImageBehavior = false;
            this.MeteorologyListView.SelectedIndexChanged += new System.EventHandler(this.MeteorologyListView_SelectedIndexChanged);
            this.MeteorologyListView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MeteorologyListView_MouseDown);
            this.MeteorologyListView.Resize += new System.EventHandler(this.MeteorologyListView_Resize);
            // 
            // MeteorologyRegistrationButton
            // 
            this.MeteorologyRegistrationButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.MeteorologyRegistrationButton.Location = new System.Drawing.Point(190, 466);
            this.MeteorologyRegistrationButton.Name = "MeteorologyRegistrationButton";
            this.MeteorologyRegistrationButton.Size = new System.Drawing.Size(99, 28);
            this.MeteorologyRegistrationButton.TabIndex = 0;
            this.MeteorologyRegistrationButton.Text = "新規(&N)";
            this.MeteorologyRegistrationButton.UseVisualStyleBackColor = true;
            this.MeteorologyRegistrationButton.Click += new System.EventHandler(this.MeteorologyRegistrationButton_Click);
            // 
            // MeteorologyEditButton
            // 
            this.MeteorologyEditButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.MeteorologyEditButton.Location = new System.Drawing.Point(295, 466);
            this.MeteorologyEditButton.Name = "MeteorologyEditButton";
            this.MeteorologyEditButton.Size = new System.Drawing.Size(99, 28);
            this.MeteorologyEditButton.TabIndex = 1;
            this.MeteorologyEditButton.Text = "編集(&E)";
            this.MeteorologyEditButton.UseVisualStyleBackColor = true;
            this.MeteorologyEditButton.Click += new System.EventHandler(this.MeteorologyEditButton_Click);
            // 
            // MeteorologyCopyButton
            // 
            this.MeteorologyCopyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.MeteorologyCopyButton.Location = new System.Drawing.Point(400, 466);
            this.MeteorologyCopyButton.Name = "MeteorologyCopyButton";
            this.MeteorologyCopyButton.Size = new System.Drawing.Size(99, 28);
            this.MeteorologyCopyButton.TabIndex = 2;
            this.MeteorologyCopyButton.Text = "複製(&C)";
            this.MeteorologyCopyButton.UseVisualStyleBackColor = true;
            this.MeteorologyCopyButton.Click += new System.EventHandler(this.MeteorologyCopyButton_Click);
            // 
            // MeteorologyDeleteButton
            // 
            this.MeteorologyDeleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.MeteorologyDeleteButton.Location = new System.Drawing.Point(610, 466);
            this.MeteorologyDeleteButton.Name = "MeteorologyDeleteButton";
            this.MeteorologyDeleteButton.Size = new System.Drawing.Size(99, 28);
            this.MeteorologyDeleteButton.TabIndex = 3;
            this.MeteorologyDeleteButton.Text = "削除(&D)";
            this.MeteorologyDeleteButton.UseVisualStyleBackColor = true;
            this.MeteorologyDeleteButton.Click += new System.EventHandler(this.MeteorologyDeleteButton_Click);
            // 
            // outputButton
            // 
            this.outputButton.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.outputButton.Location = new System.Drawing.Point(506, 466);
            this.outputButton.Margin = new System.Windows.Forms.Padding(2);
            this.outputButton.Name = "outputButton";
            this.outputButton.Size = new System.Drawing.Size(99, 28);
            this.outputButton.TabIndex = 10;
            this.outputButton.Text = "出力(&O)";
            this.outputButton.UseVisualStyleBackColor = true;
            this.outputButton.Click += new System.EventHandler(this.button1_Click);
            // 
            // ST_MeteorologyControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font("Yu Gothic UI", 9F);
            this.Name = "ST_MeteorologyControl";
            this.Size = new System.Drawing.Size(817, 500);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button MeteorologyRegistrationButton;
        private System.Windows.Forms.Button MeteorologyEditButton;
        private System.Windows.Forms.Button MeteorologyCopyButton;
        private System.Windows.Forms.Button MeteorologyDeleteButton;
        private System.Windows.Forms.Button MeteorologyCloseButton;
        private System.Windows.Forms.ListView MeteorologyListView;
        private System.Windows.Forms.Button outputButton;
    }
}
