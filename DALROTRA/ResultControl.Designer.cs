namespace DALROTRA
{
    partial class ResultControl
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

        #region コンポーネント デザイナーで生成されたコード

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ResultTreeView = new System.Windows.Forms.TreeView();
            this.ResultOutputButton = new System.Windows.Forms.Button();
            this.ResultViewButton = new System.Windows.Forms.Button();
            this.OutputResultOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.ExitBbutton = new System.Windows.Forms.Button();
            this.ResultContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.計算結果をデータベースから復元するToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tableLayoutPanel1.SuspendLayout();
            this.ResultContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // ResultTreeView
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.ResultTreeView, 4);
            this.ResultTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ResultTreeView.Font = new System.Drawing.Font("Yu Gothic UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.ResultTreeView.Location = new System.Drawing.Point(3, 4);
            this.ResultTreeView.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ResultTreeView.Name = "ResultTreeView";
            this.ResultTreeView.Size = new System.Drawing.Size(694, 327);
            this.ResultTreeView.TabIndex = 0;
            this.ResultTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.ResultTreeView_AfterSelect);
            this.ResultTreeView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ResultTreeView_MouseDown);
            this.ResultTreeView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ResultTreeView_MouseUp);
            // 
            // ResultOutputButton
            // 
            this.ResultOutputButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.ResultOutputButton.Location = new System.Drawing.Point(469, 341);
            this.ResultOutputButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ResultOutputButton.Name = "ResultOutputButton";
            this.ResultOutputButton.Size = new System.Drawing.Size(111, 28);
            this.ResultOutputButton.TabIndex = 2;
            this.ResultOutputButton.Text = "リスト出力(&O)";
            this.ResultOutputButton.UseVisualStyleBackColor = true;
            this.ResultOutputButton.Click += new System.EventHandler(this.ResultOutputButton_Click);
            // 
            // ResultViewButton
            // 
            this.ResultViewButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.ResultViewButton.Location = new System.Drawing.Point(352, 341);
            this.ResultViewButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ResultViewButton.Name = "ResultViewButton";
            this.ResultViewButton.Size = new System.Drawing.Size(111, 28);
            this.ResultViewButton.TabIndex = 1;
            this.ResultViewButton.Text = "コンター表示(&V)";
            this.ResultViewButton.UseVisualStyleBackColor = true;
            this.ResultViewButton.Click += new System.EventHandler(this.ResultViewButton_Click);
            // 
            // OutputResultOpenFileDialog
            // 
            this.OutputResultOpenFileDialog.Filter = "テキストファイル(*.txt)|*.txt";
            this.OutputResultOpenFileDialog.InitialDirectory = "c:\\garvolix-lis\\tmp";
            this.OutputResultOpenFileDialog.Title = "開く計算結果リストを選択してください";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 117F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 117F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 117F));
            this.tableLayoutPanel1.Controls.Add(this.ResultViewButton, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.ResultTreeView, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.ResultOutputButton, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.ExitBbutton, 3, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(700, 375);
            this.tableLayoutPanel1.TabIndex = 3;
            // 
            // ExitBbutton
            // 
            this.ExitBbutton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.ExitBbutton.Location = new System.Drawing.Point(586, 341);
            this.ExitBbutton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ExitBbutton.Name = "ExitBbutton";
            this.ExitBbutton.Size = new System.Drawing.Size(111, 28);
            this.ExitBbutton.TabIndex = 3;
            this.ExitBbutton.Text = "終了(&X)";
            this.ExitBbutton.UseVisualStyleBackColor = true;
            this.ExitBbutton.Click += new System.EventHandler(this.ExitBbutton_Click);
            // 
            // ResultContextMenuStrip
            // 
            this.ResultContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.計算結果をデータベースから復元するToolStripMenuItem});
            this.ResultContextMenuStrip.Name = "ResultContextMenuStrip";
            this.ResultContextMenuStrip.Size = new System.Drawing.Size(247, 48);
            this.ResultContextMenuStrip.Click += new System.EventHandler(this.ResultContextMenuStrip_Click);
            // 
            // 計算結果をデータベースから復元するToolStripMenuItem
            // 
            this.計算結果をデータベースから復元するToolStripMenuItem.Name = "計算結果をデータベースから復元するToolStripMenuItem";
            this.計算結果をデータベースから復元するToolStripMenuItem.Size = new System.Drawing.Size(246, 22);
            this.計算結果をデータベースから復元するToolStripMenuItem.Text = "計算結果をデータベースから復元する";
            // 
            // ResultControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font("Yu Gothic UI", 9F);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ResultControl";
            this.Size = new System.Drawing.Size(700, 375);
            this.Load += new System.EventHandler(this.ResultControl_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResultContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TreeView ResultTreeView;
        private System.Windows.Forms.Button ResultOutputButton;
        private System.Windows.Forms.Button ResultViewButton;
        private System.Windows.Forms.OpenFileDialog OutputResultOpenFileDialog;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button ExitBbutton;
        private System.Windows.Forms.ContextMenuStrip ResultContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem 計算結果をデータベースから復元するToolStripMenuItem;
    }
}
