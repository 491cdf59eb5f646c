namespace DALROTRA
{
    partial class MapControl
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
            this.MapLabel = new System.Windows.Forms.Label();
            this.MapRegistrationButton = new System.Windows.Forms.Button();
            this.MapEditButton = new System.Windows.Forms.Button();
            this.MapCopyButton = new System.Windows.Forms.Button();
            this.MapDeleteButton = new System.Windows.Forms.Button();
            this.MapTreeView = new System.Windows.Forms.TreeView();
            this.ExitButton = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 8;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 117F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 117F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 117F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 117F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 117F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 6F));
            this.tableLayoutPanel1.Controls.Add(this.MapLabel, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.MapRegistrationButton, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.MapEditButton, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.MapCopyButton, 4, 1);
            this.tableLayoutPanel1.Controls.Add(this.MapDeleteButton, 5, 1);
            this.tableLayoutPanel1.Controls.Add(this.MapTreeView, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.ExitButton, 6, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(817, 500);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // MapLabel
            // 
            this.MapLabel.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.MapLabel.AutoSize = true;
            this.MapLabel.Location = new System.Drawing.Point(9, 472);
            this.MapLabel.Name = "MapLabel";
            this.MapLabel.Size = new System.Drawing.Size(40, 15);
            this.MapLabel.TabIndex = 0;
            this.MapLabel.Text = "コメント";
            // 
            // MapRegistrationButton
            // 
            this.MapRegistrationButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.MapRegistrationButton.Location = new System.Drawing.Point(229, 466);
            this.MapRegistrationButton.Name = "MapRegistrationButton";
            this.MapRegistrationButton.Size = new System.Drawing.Size(111, 28);
            this.MapRegistrationButton.TabIndex = 1;
            this.MapRegistrationButton.Text = "新規登録(&N)";
            this.MapRegistrationButton.UseVisualStyleBackColor = true;
            this.MapRegistrationButton.Click += new System.EventHandler(this.MapRegistrationButton_Click);
            // 
            // MapEditButton
            // 
            this.MapEditButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.MapEditButton.Location = new System.Drawing.Point(346, 466);
            this.MapEditButton.Name = "MapEditButton";
            this.MapEditButton.Size = new System.Drawing.Size(111, 28);
            this.MapEditButton.TabIndex = 2;
            this.MapEditButton.Text = "編集(&E)";
            this.MapEditButton.UseVisualStyleBackColor = true;
            this.MapEditButton.Click += new System.EventHandler(this.MapEditButton_Click);
            // 
            // MapCopyButton
            // 
            this.MapCopyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.MapCopyButton.Location = new System.Drawing.Point(463, 466);
            this.MapCopyButton.Name = "MapCopyButton";
            this.MapCopyButton.Size = new System.Drawing.Size(111, 28);
            this.MapCopyButton.TabIndex = 3;
            this.MapCopyButton.Text = "複製(&C)";
            this.MapCopyButton.UseVisualStyleBackColor = true;
            this.MapCopyButton.Click += new System.EventHandler(this.MapCopyButton_Click);
            // 
            // MapDeleteButton
            // 
            this.MapDeleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.MapDeleteButton.Location = new System.Drawing.Point(580, 466);
            this.MapDeleteButton.Name = "MapDeleteButton";
            this.MapDeleteButton.Size = new System.Drawing.Size(111, 28);
            this.MapDeleteButton.TabIndex = 4;
            this.MapDeleteButton.Text = "削除(&D)";
            this.MapDeleteButton.UseVisualStyleBackColor = true;
            this.MapDeleteButton.Click += new System.EventHandler(this.MapDeleteButton_Click);
            // 
            // MapTreeView
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.MapTreeView, 6);
            this.MapTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MapTreeView.Location = new System.Drawing.Point(9, 3);
            this.MapTreeView.Name = "MapTreeView";
            this.MapTreeView.Size = new System.Drawing.Size(799, 454);
            this.MapTreeView.TabIndex = 5;
            this.MapTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.MapTreeView_AfterSelect);
            // 
            // ExitButton
            // 
            this.ExitButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.ExitButton.Location = new System.Drawing.Point(697, 466);
            this.ExitButton.Name = "ExitButton";
            this.ExitButton.Size = new System.Drawing.Size(111, 28);
            this.ExitButton.TabIndex = 6;
            this.ExitButton.Text = "終了(&X)";
            this.ExitButton.UseVisualStyleBackColor = true;
            this.ExitButton.Click += new System.EventHandler(this.ExitButton_Click);
            // 
            // MapControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font("Yu Gothic UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Name = "MapControl";
            this.Size = new System.Drawing.Size(817, 500);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label MapLabel;
        private System.Windows.Forms.Button MapRegistrationButton;
        private System.Windows.Forms.Button MapEditButton;
        private System.Windows.Forms.Button MapCopyButton;
        private System.Windows.Forms.Button MapDeleteButton;
        private System.Windows.Forms.TreeView MapTreeView;
        private System.Windows.Forms.Button ExitButton;
    }
}
