namespace DALROTRA
{
    partial class MapMake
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

        #region Windows フォーム デザイナで生成されたコード

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MapMake));
            this.MapScaleStatusStrip = new System.Windows.Forms.StatusStrip();
            this.xToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.xUnitToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.yToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.yUnitToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.TitleConcStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.ConcStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.unitConcStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.MapScaleSplitContainer = new System.Windows.Forms.SplitContainer();
            this.MapContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.CloseXToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.BackYToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ClearZToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.ZoomWholeToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.HidePanelToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.RegisterToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.CancelToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.DeleteToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.HelpToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.GridOnToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.GridOffToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel4 = new System.Windows.Forms.ToolStripLabel();
            this.MapScaleToolStrip = new System.Windows.Forms.ToolStrip();
            this.SaveToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator0 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.printToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.mapToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.gridToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.buildingToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.borderToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.cmaxToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.sourceToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.unEvaluatedAreatoolStripButton = new System.Windows.Forms.ToolStripButton();
            this.contourToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.bgToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.settingToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.scaleToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.legendToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.ResultPrintDialog = new System.Windows.Forms.PrintDialog();
            this.MapPictureBox = new MapScalePicBox();
            this.MapScaleStatusStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MapScaleSplitContainer)).BeginInit();
            this.MapScaleSplitContainer.Panel1.SuspendLayout();
            this.MapScaleSplitContainer.SuspendLayout();
            this.MapContextMenuStrip.SuspendLayout();
            this.MapScaleToolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // MapScaleStatusStrip
            // 
            this.MapScaleStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.xToolStripStatusLabel,
            this.xUnitToolStripStatusLabel,
            this.yToolStripStatusLabel,
            this.yUnitToolStripStatusLabel,
            this.TitleConcStatusLabel,
            this.ConcStatusLabel,
            this.unitConcStatusLabel});
            this.MapScaleStatusStrip.Location = new System.Drawing.Point(0, 739);
            this.MapScaleStatusStrip.Name = "MapScaleStatusStrip";
            this.MapScaleStatusStrip.Padding = new System.Windows.Forms.Padding(1, 0, 16, 0);
            this.MapScaleStatusStrip.Size = new System.Drawing.Size(984, 22);
            this.MapScaleStatusStrip.TabIndex = 1;
            this.MapScaleStatusStrip.Text = "statusStrip1";
            // 
            // xToolStripStatusLabel
            // 
            this.xToolStripStatusLabel.Name = "xToolStripStatusLabel";
            this.xToolStripStatusLabel.Size = new System.Drawing.Size(126, 17);
            this.xToolStripStatusLabel.Text = "原図原点からの距離 X=";
            // 
            // xUnitToolStripStatusLabel
            // 
            this.xUnitToolStripStatusLabel.Name = "xUnitToolStripStatusLabel";
            this.xUnitToolStripStatusLabel.Size = new System.Drawing.Size(25, 17);
            this.xUnitToolStripStatusLabel.Text = "[m]";
            // 
            // yToolStripStatusLabel
            // 
            this.yToolStripStatusLabel.Name = "yToolStripStatusLabel";
            this.yToolStripStatusLabel.Size = new System.Drawing.Size(28, 17);
            this.yToolStripStatusLabel.Text = ", Y=";
            // 
            // yUnitToolStripStatusLabel
            // 
            this.yUnitToolStripStatusLabel.Name = "yUnitToolStripStatusLabel";
            this.yUnitToolStripStatusLabel.Size = new System.Drawing.Size(25, 17);
            this.yUnitToolStripStatusLabel.Text = "[m]";
            // 
            // TitleConcStatusLabel
            // 
            this.TitleConcStatusLabel.Name = "TitleConcStatusLabel";
            this.TitleConcStatusLabel.Size = new System.Drawing.Size(46, 17);
            this.TitleConcStatusLabel.Text = "  濃度 : ";
            // 
            // ConcStatusLabel
            // 
            this.ConcStatusLabel.Name = "ConcStatusLabel";
            this.ConcStatusLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // unitConcStatusLabel
            // 
            this.unitConcStatusLabel.Name = "unitConcStatusLabel";
            this.unitConcStatusLabel.Size = new System.Drawing.Size(39, 17);
            this.unitConcStatusLabel.Text = "[ppm]";
            // 
            // MapScaleSplitContainer
            // 
            this.MapScaleSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MapScaleSplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.MapScaleSplitContainer.Location = new System.Drawing.Point(0, 25);
            this.MapScaleSplitContainer.Name = "MapScaleSplitContainer";
            // 
            // MapScaleSplitContainer.Panel1
            // 
            this.MapScaleSplitContainer.Panel1.Controls.Add(this.MapPictureBox);
            // 
            // MapScaleSplitContainer.Panel2
            // 
            this.MapScaleSplitContainer.Panel2.AutoScroll = true;
            this.MapScaleSplitContainer.Panel2MinSize = 182;
            this.MapScaleSplitContainer.Size = new System.Drawing.Size(984, 714);
            this.MapScaleSplitContainer.SplitterDistance = 773;
            this.MapScaleSplitContainer.SplitterWidth = 5;
            this.MapScaleSplitContainer.TabIndex = 2;
            // 
            // MapContextMenuStrip
            // 
            this.MapContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CloseXToolStripMenuItem,
            this.BackYToolStripMenuItem,
            this.ClearZToolStripMenuItem});
            this.MapContextMenuStrip.Name = "MapContextMenuStrip";
            this.MapContextMenuStrip.Size = new System.Drawing.Size(213, 70);
            this.MapContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.MapContextMenuStrip_Opening);
            // 
            // CloseXToolStripMenuItem
            // 
            this.CloseXToolStripMenuItem.Name = "CloseXToolStripMenuItem";
            this.CloseXToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this.CloseXToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
            this.CloseXToolStripMenuItem.Text = "図形を閉じる(&X)";
            this.CloseXToolStripMenuItem.Click += new System.EventHandler(this.CloseXToolStripMenuItem_Click);
            // 
            // BackYToolStripMenuItem
            // 
            this.BackYToolStripMenuItem.Name = "BackYToolStripMenuItem";
            this.BackYToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y)));
            this.BackYToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
            this.BackYToolStripMenuItem.Text = "前に戻る(&Y)";
            this.BackYToolStripMenuItem.Click += new System.EventHandler(this.BackYToolStripMenuItem_Click);
            // 
            // ClearZToolStripMenuItem
            // 
            this.ClearZToolStripMenuItem.Name = "ClearZToolStripMenuItem";
            this.ClearZToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
            this.ClearZToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
            this.ClearZToolStripMenuItem.Text = "最初からやり直す(&Z)";
            this.ClearZToolStripMenuItem.Click += new System.EventHandler(this.ClearZToolStripMenuItem_Click);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(55, 22);
            this.toolStripLabel1.Text = "表示倍率";
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(19, 22);
            this.toolStripLabel2.Text = "％";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // ZoomWholeToolStripButton
            // 
            this.ZoomWholeToolStripButton.Image = global::DALROTRA.Properties.Resources.All;
            this.ZoomWholeToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ZoomWholeToolStripButton.Name = "ZoomWholeToolStripButton";
            this.ZoomWholeToolStripButton.Size = new System.Drawing.Size(75, 22);
            this.ZoomWholeToolStripButton.Text = "全体表示";
            this.ZoomWholeToolStripButton.Click += new System.EventHandler(this.ZoomWholeToolStripButton_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // HidePanelToolStripButton
            // 
            this.HidePanelToolStripButton.Image = global::DALROTRA.Properties.Resources.FillRightHS;
            this.HidePanelToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.HidePanelToolStripButton.Name = "HidePanelToolStripButton";
            this.HidePanelToolStripButton.Size = new System.Drawing.Size(96, 22);
            this.HidePanelToolStripButton.Text = "メニュー非表示";
            this.HidePanelToolStripButton.Click += new System.EventHandler(this.HidePanelToolStripButton_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // RegisterToolStripButton
            // 
            this.RegisterToolStripButton.Image = global::DALROTRA.Properties.Resources.FormRunHS;
            this.RegisterToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.RegisterToolStripButton.Name = "RegisterToolStripButton";
            this.RegisterToolStripButton.Size = new System.Drawing.Size(75, 22);
            this.RegisterToolStripButton.Text = "設定開始";
            this.RegisterToolStripButton.Click += new System.EventHandler(this.RegisterToolStripButton_Click);
            // 
            // CancelToolStripButton
            // 
            this.CancelToolStripButton.Image = global::DALROTRA.Properties.Resources.Edit_RedoHS;
            this.CancelToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.CancelToolStripButton.Name = "CancelToolStripButton";
            this.CancelToolStripButton.Size = new System.Drawing.Size(51, 22);
            this.CancelToolStripButton.Text = "取消";
            this.CancelToolStripButton.Click += new System.EventHandler(this.CancelToolStripButton_Click);
            // 
            // DeleteToolStripButton
            // 
            this.DeleteToolStripButton.Image = global::DALROTRA.Properties.Resources.DeleteHS;
            this.DeleteToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DeleteToolStripButton.Name = "DeleteToolStripButton";
            this.DeleteToolStripButton.Size = new System.Drawing.Size(51, 22);
            this.DeleteToolStripButton.Text = "削除";
            this.DeleteToolStripButton.Click += new System.EventHandler(this.DeleteToolStripButton_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // HelpToolStripButton
            // 
            this.HelpToolStripButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.HelpToolStripButton.Image = global::DALROTRA.Properties.Resources.Help;
            this.HelpToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.HelpToolStripButton.Name = "HelpToolStripButton";
            this.HelpToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.HelpToolStripButton.Click += new System.EventHandler(this.HelpToolStripButton_Click);
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(40, 22);
            this.toolStripLabel3.Text = "グリッド";
            // 
            // GridOnToolStripButton
            // 
            this.GridOnToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("GridOnToolStripButton.Image")));
            this.GridOnToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.GridOnToolStripButton.Name = "GridOnToolStripButton";
            this.GridOnToolStripButton.Size = new System.Drawing.Size(51, 22);
            this.GridOnToolStripButton.Text = "表示";
            this.GridOnToolStripButton.Click += new System.EventHandler(this.GripToolStripButton_Click);
            // 
            // GridOffToolStripButton
            // 
            this.GridOffToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("GridOffToolStripButton.Image")));
            this.GridOffToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.GridOffToolStripButton.Name = "GridOffToolStripButton";
            this.GridOffToolStripButton.Size = new System.Drawing.Size(51, 22);
            this.GridOffToolStripButton.Text = "消去";
            this.GridOffToolStripButton.Click += new System.EventHandler(this.GridOffToolStripButton_Click);
            // 
            // toolStripLabel4
            // 
            this.toolStripLabel4.Name = "toolStripLabel4";
            this.toolStripLabel4.Size = new System.Drawing.Size(19, 22);
            this.toolStripLabel4.Text = "ｍ";
            // 
            // MapScaleToolStrip
            // 
            this.MapScaleToolStrip.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.MapScaleToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SaveToolStripButton,
            this.toolStripSeparator0,
            this.toolStripLabel1,
            this.toolStripLabel2,
            this.toolStripSeparator1,
            this.ZoomWholeToolStripButton,
            this.toolStripSeparator2,
            this.HidePanelToolStripButton,
            this.toolStripSeparator3,
            this.RegisterToolStripButton,
            this.CancelToolStripButton,
            this.DeleteToolStripButton,
            this.toolStripSeparator4,
            this.HelpToolStripButton,
            this.toolStripLabel3,
            this.toolStripLabel4,
            this.GridOnToolStripButton,
            this.GridOffToolStripButton,
            this.toolStripSeparator5,
            this.printToolStripButton,
            this.mapToolStripButton,
            this.gridToolStripButton,
            this.buildingToolStripButton,
            this.borderToolStripButton,
            this.cmaxToolStripButton,
            this.sourceToolStripButton,
            this.unEvaluatedAreatoolStripButton,
            this.contourToolStripButton,
            this.bgToolStripButton,
            this.settingToolStripButton,
            this.scaleToolStripButton,
            this.legendToolStripButton});
            this.MapScaleToolStrip.Location = new System.Drawing.Point(0, 0);
            this.MapScaleToolStrip.Name = "MapScaleToolStrip";
            this.MapScaleToolStrip.Size = new System.Drawing.Size(984, 25);
            this.MapScaleToolStrip.TabIndex = 0;
            this.MapScaleToolStrip.Text = "toolStrip1";
            // 
            // SaveToolStripButton
            // 
            this.SaveToolStripButton.Image = global::DALROTRA.Properties.Resources.saveHS;
            this.SaveToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SaveToolStripButton.Name = "SaveToolStripButton";
            this.SaveToolStripButton.Size = new System.Drawing.Size(51, 22);
            this.SaveToolStripButton.Text = "保存";
            this.SaveToolStripButton.Click += new System.EventHandler(this.SaveToolStripButton_Click);
            // 
            // toolStripSeparator0
            // 
            this.toolStripSeparator0.Name = "toolStripSeparator0";
            this.toolStripSeparator0.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // printToolStripButton
            // 
            this.printToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("printToolStripButton.Image")));
            this.printToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.printToolStripButton.Name = "printToolStripButton";
            this.printToolStripButton.Size = new System.Drawing.Size(51, 22);
            this.printToolStripButton.Text = "印刷";
            this.printToolStripButton.Click += new System.EventHandler(this.printToolStripButton_Click);
            // 
            // mapToolStripButton
            // 
            this.mapToolStripButton.CheckOnClick = true;
            this.mapToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mapToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("mapToolStripButton.Image")));
            this.mapToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mapToolStripButton.Name = "mapToolStripButton";
            this.mapToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.mapToolStripButton.Text = "地図";
            this.mapToolStripButton.Click += new System.EventHandler(this.MapToolStripButton_Click);
            // 
            // gridToolStripButton
            // 
            this.gridToolStripButton.CheckOnClick = true;
            this.gridToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.gridToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("gridToolStripButton.Image")));
            this.gridToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.gridToolStripButton.Name = "gridToolStripButton";
            this.gridToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.gridToolStripButton.Text = "計算点";
            this.gridToolStripButton.Click += new System.EventHandler(this.gridToolStripButton_Click);
            // 
            // buildingToolStripButton
            // 
            this.buildingToolStripButton.CheckOnClick = true;
            this.buildingToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.buildingToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("buildingToolStripButton.Image")));
            this.buildingToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.buildingToolStripButton.Name = "buildingToolStripButton";
            this.buildingToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.buildingToolStripButton.Text = "建屋";
            this.buildingToolStripButton.Click += new System.EventHandler(this.BuildingToolStripButton_Click);
            // 
            // borderToolStripButton
            // 
            this.borderToolStripButton.CheckOnClick = true;
            this.borderToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.borderToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("borderToolStripButton.Image")));
            this.borderToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.borderToolStripButton.Name = "borderToolStripButton";
            this.borderToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.borderToolStripButton.Text = "敷地境界";
            this.borderToolStripButton.Click += new System.EventHandler(this.BorderToolStripButton_Click);
            // 
            // cmaxToolStripButton
            // 
            this.cmaxToolStripButton.CheckOnClick = true;
            this.cmaxToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.cmaxToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("cmaxToolStripButton.Image")));
            this.cmaxToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.cmaxToolStripButton.Name = "cmaxToolStripButton";
            this.cmaxToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.cmaxToolStripButton.Text = "Cmax";
            this.cmaxToolStripButton.Click += new System.EventHandler(this.CmaxToolStripButton_Click);
            // 
            // sourceToolStripButton
            // 
            this.sourceToolStripButton.CheckOnClick = true;
            this.sourceToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.sourceToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("sourceToolStripButton.Image")));
            this.sourceToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.sourceToolStripButton.Name = "sourceToolStripButton";
            this.sourceToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.sourceToolStripButton.Text = "発生源";
            this.sourceToolStripButton.Click += new System.EventHandler(this.SourceToolStripButton_Click);
            // 
            // unEvaluatedAreatoolStripButton
            // 
            this.unEvaluatedAreatoolStripButton.CheckOnClick = true;
            this.unEvaluatedAreatoolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.unEvaluatedAreatoolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("unEvaluatedAreatoolStripButton.Image")));
            this.unEvaluatedAreatoolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.unEvaluatedAreatoolStripButton.Name = "unEvaluatedAreatoolStripButton";
            this.unEvaluatedAreatoolStripButton.Size = new System.Drawing.Size(23, 22);
            this.unEvaluatedAreatoolStripButton.Text = "未検証領域の表示";
            this.unEvaluatedAreatoolStripButton.Click += new System.EventHandler(this.UnEvaluatedAreatoolStripButton_Click);
            // 
            // contourToolStripButton
            // 
            this.contourToolStripButton.CheckOnClick = true;
            this.contourToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.contourToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("contourToolStripButton.Image")));
            this.contourToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.contourToolStripButton.Name = "contourToolStripButton";
            this.contourToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.contourToolStripButton.Text = "コンター";
            this.contourToolStripButton.Click += new System.EventHandler(this.ContourToolStripButton_Click);
            // 
            // bgToolStripButton
            // 
            this.bgToolStripButton.CheckOnClick = true;
            this.bgToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bgToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("bgToolStripButton.Image")));
            this.bgToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bgToolStripButton.Name = "bgToolStripButton";
            this.bgToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.bgToolStripButton.Text = "バックグラウンド濃度";
            this.bgToolStripButton.Click += new System.EventHandler(this.BGtoolStripButton_Click);
            // 
            // settingToolStripButton
            // 
            this.settingToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("settingToolStripButton.Image")));
            this.settingToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.settingToolStripButton.Name = "settingToolStripButton";
            this.settingToolStripButton.Size = new System.Drawing.Size(75, 20);
            this.settingToolStripButton.Text = "描画設定";
            this.settingToolStripButton.Click += new System.EventHandler(this.settingToolStripButton_Click);
            // 
            // scaleToolStripButton
            // 
            this.scaleToolStripButton.CheckOnClick = true;
            this.scaleToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.scaleToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("scaleToolStripButton.Image")));
            this.scaleToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.scaleToolStripButton.Name = "scaleToolStripButton";
            this.scaleToolStripButton.Size = new System.Drawing.Size(23, 20);
            this.scaleToolStripButton.Text = "スケール";
            this.scaleToolStripButton.Click += new System.EventHandler(this.scaleToolStripButton_Click);
            // 
            // legendToolStripButton
            // 
            this.legendToolStripButton.CheckOnClick = true;
            this.legendToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.legendToolStripButton.Image = ((System.Drawing.Image)(resources.GetObject("legendToolStripButton.Image")));
            this.legendToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.legendToolStripButton.Name = "legendToolStripButton";
            this.legendToolStripButton.Size = new System.Drawing.Size(23, 20);
            this.legendToolStripButton.Text = "凡例";
            this.legendToolStripButton.Click += new System.EventHandler(this.legendToolStripButton_Click);
            // 
            // ResultPrintDialog
            // 
            this.ResultPrintDialog.AllowSomePages = true;
            this.ResultPrintDialog.UseEXDialog = true;
            // 
            // MapPictureBox
            // 
            this.MapPictureBox.BackColor = System.Drawing.SystemColors.Control;
            this.MapPictureBox.ContextMenuStrip = this.MapContextMenuStrip;
            this.MapPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MapPictureBox.Font = new System.Drawing.Font("Yu Gothic UI", 9F);
            this.MapPictureBox.ImageSizeMode = System.Windows.Forms.PictureBoxSizeMode.Normal;
            this.MapPictureBox.Location = new System.Drawing.Point(0, 0);
            this.MapPictureBox.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this.MapPictureBox.Name = "MapPictureBox";
            this.MapPictureBox.Picture1 = null;
            this.MapPictureBox.Picture2 = null;
            this.MapPictureBox.Picture3 = null;
            this.MapPictureBox.Size = new System.Drawing.Size(773, 714);
            this.MapPictureBox.TabIndex = 0;
            // 
            // MapMake
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 761);
            this.Controls.Add(this.MapScaleSplitContainer);
            this.Controls.Add(this.MapScaleStatusStrip);
            this.Controls.Add(this.MapScaleToolStrip);
            this.Font = new System.Drawing.Font("Yu Gothic UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MapMake";
            this.Text = "MapScale";
            this.Load += new System.EventHandler(this.MapMake_Load);
            this.Shown += new System.EventHandler(this.MapMake_Shown);
            this.MapScaleStatusStrip.ResumeLayout(false);
            this.MapScaleStatusStrip.PerformLayout();
            this.MapScaleSplitContainer.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.MapScaleSplitContainer)).EndInit();
            this.MapScaleSplitContainer.ResumeLayout(false);
            this.MapContextMenuStrip.ResumeLayout(false);
            this.MapScaleToolStrip.ResumeLayout(false);
            this.MapScaleToolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.StatusStrip MapScaleStatusStrip;
        private System.Windows.Forms.SplitContainer MapScaleSplitContainer;
        private System.Windows.Forms.ToolStripStatusLabel xToolStripStatusLabel;
        private System.Windows.Forms.ToolStripStatusLabel xUnitToolStripStatusLabel;
        private System.Windows.Forms.ToolStripStatusLabel yToolStripStatusLabel;
        private System.Windows.Forms.ToolStripStatusLabel yUnitToolStripStatusLabel;
        private MapScalePicBox MapPictureBox;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton ZoomWholeToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton HidePanelToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton RegisterToolStripButton;
        private System.Windows.Forms.ToolStripButton CancelToolStripButton;
        private System.Windows.Forms.ToolStripButton DeleteToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton HelpToolStripButton;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private System.Windows.Forms.ToolStripButton GridOnToolStripButton;
        private System.Windows.Forms.ToolStripButton GridOffToolStripButton;
        private System.Windows.Forms.ToolStripLabel toolStripLabel4;
        private System.Windows.Forms.ToolStrip MapScaleToolStrip;
        private System.Windows.Forms.ToolStripButton SaveToolStripButton;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator0;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ContextMenuStrip MapContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem CloseXToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem BackYToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ClearZToolStripMenuItem;
        private System.Windows.Forms.ToolStripButton mapToolStripButton;
        private System.Windows.Forms.ToolStripButton gridToolStripButton;
        private System.Windows.Forms.ToolStripButton buildingToolStripButton;
        private System.Windows.Forms.ToolStripButton borderToolStripButton;
        private System.Windows.Forms.ToolStripButton cmaxToolStripButton;
        private System.Windows.Forms.ToolStripButton sourceToolStripButton;
        private System.Windows.Forms.ToolStripButton unEvaluatedAreatoolStripButton;
        private System.Windows.Forms.ToolStripButton contourToolStripButton;
        private System.Windows.Forms.ToolStripButton bgToolStripButton;
        private System.Windows.Forms.ToolStripButton settingToolStripButton;
        private System.Windows.Forms.ToolStripStatusLabel TitleConcStatusLabel;
        private System.Windows.Forms.ToolStripStatusLabel unitConcStatusLabel;
        private System.Windows.Forms.PrintDialog ResultPrintDialog;
        private System.Windows.Forms.ToolStripButton printToolStripButton;
        public System.Windows.Forms.ToolStripButton scaleToolStripButton;
        private System.Windows.Forms.ToolStripButton legendToolStripButton;
        private System.Windows.Forms.ToolStripStatusLabel ConcStatusLabel;
    }
}
