/*
 * Hosts a map window that switches by MapType between editing the map scale, the display origin
 * and area, buildings or site boundaries, point and line sources, and receptors, or viewing a
 * calculation result. The constructor reads project data, draws already registered objects onto
 * the shared map image, clips the displayed part out of it, and docks one type-specific panel
 * control; Load then rebuilds the toolbar. Mouse events on the top picture layer are converted
 * back to 100% pixels, fed into the active panel control, and used to redraw temporary shapes on
 * layers 2 and 3. The Register button's text serves as the edit-mode flag that several handlers
 * read. In result view, every toggle rebuilds one composite image from the result component's
 * layer bitmaps.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using DALROTRA.Properties;
using VBTools;


namespace DALROTRA
{
    public partial class MapMake : Form
    {
        /// <summary>
        /// 編集様式
        /// </summary>
        private MapType _type;

        /// <summary>
        /// Top-left corner, in pixels of the full map image, of the area SetClipMap cuts out. It is
        /// set only when a project and a map image exist.
        /// </summary>
        private Point _clipOrigin;

        /// <summary>
        /// Shared print document. InitializeResultView attaches it to the print dialog and hooks
        /// pd_PrintPage, and printToolStripButton_Click prints it.
        /// </summary>
        private PrintDocument pd = new PrintDocument();

        /// <summary>
        /// Zoom-percent box created in code, not by the designer. MapMake_Load inserts it into the
        /// toolbar, and its ValueChanged handler passes the value to MapPictureBox.ZoomGiven.
        /// </summary>
        private ToolStripNumericUpDown scaleNumericUpDown;
        /// <summary>
        /// Grid spacing box in meters, also inserted by MapMake_Load. Its bounds, width and tooltip
        /// are set only when the project has a positive scale.
        /// </summary>
        private ToolStripNumericUpDown gridDistanceNumericUpDown;
        /// <summary>
        /// Type-specific panel controls docked in the right split panel. Only the one matching
        /// _type is created and the others stay null, so each is touched only inside its own
        /// MapType case.
        /// </summary>
        private MapScale mapScale;
        private MapOriginArea mapOriginArea;
        private Receptor receptor;
        private PointSource pointSource;
        private LineSource lineSource;
        private Building build;
        private ResultView resultView;
        private ResultView_Component rvComponent;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="type"></param>
        /// <param name="path"></param>
        /// <param name="id"></param>
        public MapMake(MapType type, string path = "", int id = -1)
        {
            // The designer controls must exist before the font, the toolbar hosts and the panel
            // controls below use them.
            this.InitializeComponent();
            // 地図画面は、ユーザー設計のフォントが使用できるようにする。
            string f = Common.ReadSettingValue(SettingItem.SystemFont).ToString();
            // Only the font family comes from the setting. The size stays at 9 points, the same as
            // the designer font.
            this.Font = new Font(f, 9.0F);

            // Resets the working map height to the full map's height. SetClipMap later narrows it
            // to the clipped image, and the registered objects drawn in the first switch below are
            // converted while it still equals the full height.
            ProjectInfo.CurrentMapHeight = ProjectInfo.MapHeight;
            ProjectInfo.ReadProjectData();

            //generate scaleNumericUpDown;
            this.scaleNumericUpDown = new ToolStripNumericUpDown();
            // The handler is attached before the box joins the toolbar, so value changes made
            // afterwards reach ZoomGiven.
            this.scaleNumericUpDown.ValueChanged +=
                new EventHandler(scaleNumericUpDown_ValueChanged);
            //generate gridDistanceNumericUpDown;
            this.gridDistanceNumericUpDown = new ToolStripNumericUpDown();
            // With a zero or negative scale, the box keeps its default bounds and width and gets
            // no tooltip.
            if (0 < ProjectInfo.Scale)
            {
                this.gridDistanceNumericUpDown.Minimum = 1;
                // ＧＩＳ計算範囲の短辺距離のうち小さい方を最大値とする。
                double len = Math.Min(ProjectInfo.Width, ProjectInfo.Height);
                // For example, a 500 m by 300 m area allows spacings from 1 m to 300 m.
                this.gridDistanceNumericUpDown.Maximum = Convert.ToDecimal(len);

                this.gridDistanceNumericUpDown.Width = 140;

                this.gridDistanceNumericUpDown.AutoToolTip = false;
                this.gridDistanceNumericUpDown.ToolTipText = "メジャー（グリッド）の間隔を設定します。";
            }

            // Width reserved for the right panel. It stays 0 for a type the second switch does not
            // list, which leaves the map nearly the whole window.
            int leftPanelWidth = 0;
            this._type = type;

            //draw defined objects
            switch (type)
            {
                // These objects are drawn into ProjectInfo.MapImage before the Initialize methods
                // below run, because SetClipMap cuts the displayed map out of that same image. The
                // id is passed so the object being edited is left out and shown only in red on
                // layer 3.
                case MapType.Building:
                case MapType.Boundary:
                case MapType.PointSource:
                case MapType.LineSource:
                case MapType.Receptor:
                    //currentIDを除くレイヤーに描画しておくデータを取り出しておく
                    BuildingInfo.ReadBuildingData(ProjectInfo.ProjectID);
                    PointSourceInfo.ReadPointSourceData(ProjectInfo.ProjectID);
                    LineSourceInfo.ReadLineSourceData(ProjectInfo.ProjectID);

                    this.DrawRegisteredBuilding(id);
                    this.DrawRegisteredPointSource(id);
                    this.DrawRegisteredLineSource(id);
                    break;
            }

            switch (type)
            {
                // Each case docks its panel control and picks the panel width. ResultView needs a
                // wider panel and reads its case id from path, which must parse as an integer.
                case MapType.MapScale:
                    this.InitializeMapScale(path);
                    leftPanelWidth = 260;
                    break;
                case MapType.MapOriginArea:
                    this.InitializeMapOriginArea(path);
                    leftPanelWidth = 260;
                    break;
                case MapType.Building:
                case MapType.Boundary:
                    this.InitializeBuilding(id);
                    leftPanelWidth = 260;
                    break;
                case MapType.LineSource:
                    this.InitializeLineSource(id, path);
                    leftPanelWidth = 260;
                    break;
                case MapType.PointSource:
                    this.InitializePointSource(id, path);
                    leftPanelWidth = 260;
                    break;
                case MapType.Receptor:
                    this.InitializeReceptor(id);
                    leftPanelWidth = 260;
                    break;
                case MapType.ResultView:
                    this.InitializeResultView(Convert.ToInt32(path), id);
                    leftPanelWidth = 350;
                    break;
            }
            // Places the splitter so the fixed right panel gets leftPanelWidth. With the designer
            // width of 984 and a panel of 260, this gives 984 - 4 - 260 = 720.
            this.MapScaleSplitContainer.SplitterDistance =
                this.MapScaleSplitContainer.Width - 4 - leftPanelWidth;

            // Mouse handling is attached to PictureBox3 of the picture control, so every click and
            // drag is read on that layer. Two MouseMove handlers run: one for drag drawing and one
            // for the coordinate readout.
            this.MapPictureBox.PictureBox3.MouseDown += new MouseEventHandler(this.PictureBox_MouseDown);
            this.MapPictureBox.PictureBox3.MouseMove += new MouseEventHandler(this.PictureBox_MouseMove);
            this.MapPictureBox.PictureBox3.MouseUp += new MouseEventHandler(this.PictureBox_MouseUp);
            this.MapPictureBox.PictureBox3.MouseClick += new MouseEventHandler(this.PictureBox_MouseClick);
            this.MapPictureBox.PictureBox3.MouseMove += new MouseEventHandler(this.PictureBox_MouseMoveforCoodinateView);

        }

        /// <summary>
        /// Rebuilds the toolbar from scratch in a fixed order. The two code-created number boxes go
        /// between designer items, and the result-view buttons are added only for ResultView. Each
        /// added button then gets a raised border.
        /// </summary>
        private void MapMake_Load(object sender, EventArgs e)
        {
            //パネルのコントロールを取得して、順番に設定する
            this.MapScaleToolStrip.Items.Clear();
            this.MapScaleToolStrip.Items.Add(this.SaveToolStripButton);
            // The print button is added only for ResultView, the one type that has a composed
            // image to print.
            if (this._type.Equals(MapType.ResultView))
            {
                this.MapScaleToolStrip.Items.Add(this.printToolStripButton);
            }
            this.MapScaleToolStrip.Items.Add(this.toolStripSeparator0);
            this.MapScaleToolStrip.Items.Add(this.toolStripLabel1);
            this.MapScaleToolStrip.Items.Add(this.scaleNumericUpDown);
            this.MapScaleToolStrip.Items.Add(this.toolStripLabel2);
            this.MapScaleToolStrip.Items.Add(this.ZoomWholeToolStripButton);
            this.MapScaleToolStrip.Items.Add(this.toolStripSeparator1);
            this.MapScaleToolStrip.Items.Add(this.HidePanelToolStripButton);
            this.MapScaleToolStrip.Items.Add(this.toolStripSeparator2);
            this.MapScaleToolStrip.Items.Add(this.RegisterToolStripButton);
            this.MapScaleToolStrip.Items.Add(this.CancelToolStripButton);
            this.MapScaleToolStrip.Items.Add(this.DeleteToolStripButton);
            this.MapScaleToolStrip.Items.Add(this.toolStripSeparator3);
            this.MapScaleToolStrip.Items.Add(this.toolStripLabel3);
            this.MapScaleToolStrip.Items.Add(this.gridDistanceNumericUpDown);
            this.MapScaleToolStrip.Items.Add(this.toolStripLabel4);
            if (this._type == MapType.ResultView)
            {
                this.MapScaleToolStrip.Items.Add(this.mapToolStripButton);
                this.MapScaleToolStrip.Items.Add(this.gridToolStripButton);
                this.MapScaleToolStrip.Items.Add(this.buildingToolStripButton);
                this.MapScaleToolStrip.Items.Add(this.borderToolStripButton);
                this.MapScaleToolStrip.Items.Add(this.cmaxToolStripButton);
                this.MapScaleToolStrip.Items.Add(this.sourceToolStripButton);
                this.MapScaleToolStrip.Items.Add(this.unEvaluatedAreatoolStripButton);
                this.MapScaleToolStrip.Items.Add(this.contourToolStripButton);
                this.MapScaleToolStrip.Items.Add(this.bgToolStripButton);
                this.MapScaleToolStrip.Items.Add(this.legendToolStripButton);
                this.MapScaleToolStrip.Items.Add(this.scaleToolStripButton);
                this.MapScaleToolStrip.Items.Add(this.settingToolStripButton);
            }
            this.MapScaleToolStrip.Items.Add(this.GridOnToolStripButton);
            this.MapScaleToolStrip.Items.Add(this.GridOffToolStripButton);
            this.MapScaleToolStrip.Items.Add(this.HelpToolStripButton);

            this.DrawButtonBorder(this.SaveToolStripButton);
            this.DrawButtonBorder(this.ZoomWholeToolStripButton);
            this.DrawButtonBorder(this.HidePanelToolStripButton);
            this.DrawButtonBorder(this.RegisterToolStripButton);
            this.DrawButtonBorder(this.CancelToolStripButton);
            this.DrawButtonBorder(this.DeleteToolStripButton);
            this.DrawButtonBorder(this.GridOnToolStripButton);
            this.DrawButtonBorder(this.GridOffToolStripButton);
            this.DrawButtonBorder(this.HelpToolStripButton);
            if (this._type == MapType.ResultView)
            {
                this.DrawButtonBorder(this.printToolStripButton);
                this.DrawButtonBorder(this.mapToolStripButton);
                this.DrawButtonBorder(this.gridToolStripButton);
                this.DrawButtonBorder(this.buildingToolStripButton);
                this.DrawButtonBorder(this.borderToolStripButton);
                this.DrawButtonBorder(this.cmaxToolStripButton);
                this.DrawButtonBorder(this.sourceToolStripButton);
                this.DrawButtonBorder(this.unEvaluatedAreatoolStripButton);
                this.DrawButtonBorder(this.contourToolStripButton);
                this.DrawButtonBorder(this.bgToolStripButton);
                this.DrawButtonBorder(this.legendToolStripButton);
                this.DrawButtonBorder(this.scaleToolStripButton);
                this.DrawButtonBorder(this.settingToolStripButton);
            }
        }

        /// <summary>
        /// Paints a raised 3D frame into a new bitmap the size of the button at call time and uses
        /// it as the button background. A later resize of the button does not resize this bitmap.
        /// </summary>
        private void DrawButtonBorder(ToolStripButton button)
        {
            button.BackgroundImage = new Bitmap(button.Width, button.Height);
            using (Graphics g = Graphics.FromImage(button.BackgroundImage))
            {
                ControlPaint.DrawBorder3D(g,
                    new Rectangle(0, 0, button.BackgroundImage.Width, button.BackgroundImage.Height),
                    System.Windows.Forms.Border3DStyle.RaisedOuter);
            }
        }

        ///<summary>
        /// フォームがアクティブになったときの処理
        ///</summary>
        private void MapMake_Shown(object sender, EventArgs e)
        {
            // Only MapOriginArea and ResultView need any work once the form is on screen.
            switch (this._type)
            {
                case MapType.MapScale:
                    break;
                case MapType.MapOriginArea:
                    // Setting OriginChecked to false and then to true assigns the true state from
                    // a known false one, so the origin option ends up selected whatever its
                    // previous state.
                    mapOriginArea.OriginChecked = false;
                    mapOriginArea.OriginChecked = true;
                    break;
                case MapType.Building:
                case MapType.Boundary:
                    break;
                case MapType.LineSource:
                    break;
                case MapType.PointSource:
                    break;
                case MapType.Receptor:
                    break;
                case MapType.ResultView:
                    // The result image is composed after the form is shown, once
                    // InitializeResultView has built the layer bitmaps. DrawResultImage returns
                    // early if loading failed.
                    this.DrawResultImage();
                    break;
            }
        }

 
        /// <summary>
        /// 距離と単位面積の設定画面の初期化
        /// </summary>
        /// <param name="mapPath"></param>
        private void InitializeMapScale(string mapPath)
        {
            // The scale panel receives the map path. Layer 1 shows the full map image, not a
            // clipped part.
            this.mapScale = new MapScale(mapPath);
            this.mapScale.Dock = DockStyle.Fill;
            this.MapScaleSplitContainer.Panel2.Controls.Add(this.mapScale);

            //パネルの国土の画像を配置する
            System.Drawing.Image image = (Image)ProjectInfo.GetMapImage();
            this.MapPictureBox.Picture1 = image;
            this.MapPictureBox.Refresh();

            //ボタンの設定
            this.SaveToolStripButton.Visible = false;
            // Scale setting has no register, cancel, delete or grid workflow, so those buttons,
            // the grid box, its labels and the separators are hidden.
            this.RegisterToolStripButton.Visible = false;
            this.CancelToolStripButton.Visible = false;

            this.DeleteToolStripButton.Visible = false;
            this.toolStripSeparator3.Visible = false;
            this.toolStripSeparator4.Visible = false;
            this.GridOnToolStripButton.Visible = false;
            this.GridOffToolStripButton.Visible = false;
            this.gridDistanceNumericUpDown.Visible = false;
            this.toolStripLabel3.Visible = false;
            this.toolStripLabel4.Visible = false;

            // Every status item is hidden because this type shows no coordinates.
            foreach (ToolStripItem item in this.MapScaleStatusStrip.Items)
            {
                item.Visible = false;
            }
        }

        /// <summary>
        /// 原図原点と表示範囲の設定画面の初期化
        /// </summary>
        /// <param name="mode"></param>
        private void InitializeMapOriginArea(string mode)
        {
            // The panel's three events feed back into this form. Changes to the origin or area
            // option and to the on-map checks re-evaluate the Register button, and coordinate
            // updates redraw the red rectangle.
            this.mapOriginArea = new MapOriginArea();
            this.mapOriginArea.Dock = DockStyle.Fill;
            this.MapScaleSplitContainer.Panel2.Controls.Add(this.mapOriginArea);
            this.mapOriginArea.OriginOrAreaChecked += new EventHandler(mapOriginArea_OriginOrAreaChecked);
            this.mapOriginArea.OnMapChecked += new EventHandler(mapOriginArea_OnMapChecked);
            this.mapOriginArea.UpdateCoordinate += new EventHandler(mapOriginArea_UpdateCoordinate);

            //パネルの国土画像を配置する
            this.MapPictureBox.Picture1 = (Image)ProjectInfo.GetMapImage();

            //フォームの表題の設定
            this.FindForm().Text = "原点と表示範囲の設定";

            //ボタンの設定
            this.RegisterToolStripButton.Visible = true;
            this.CancelToolStripButton.Visible = false;

            this.DeleteToolStripButton.Visible = true;
            this.toolStripSeparator3.Visible = true;
            // Coordinates are shown, but the concentration title and unit are hidden, because
            // concentration applies only to result view.
            foreach (ToolStripItem item in this.MapScaleStatusStrip.Items)
            {
                item.Visible = item.Name == "TitleConcStatusLabel"
                    || item.Name == "unitConcStatusLabel" ? false : true;
            }
            this.xUnitToolStripStatusLabel.Text = "[m]";
            this.yUnitToolStripStatusLabel.Text = "[m]";

            //初期化
            this.mapOriginArea.Initialize(mode);
            // The Register state and the rectangle depend on the values Initialize loaded, so they
            // are set after it.
            this.SetRegisterToolStripButtonStatus();
            this.DrawTempRectangle(Color.Red, 2);
            this.MapPictureBox.PictureBox1.Cursor = Cursors.Default;
        }

        /// <summary>
        /// 計算点の設定画面の初期化
        /// </summary>
        /// <param name="receptorID"></param>
        private void InitializeReceptor(int receptorID)
        {
            // The receptor ID is stored in the shared static ReceptorComponent before the panel is
            // constructed. EndEdit later uses it to filter and number coordinate rows.
            ReceptorComponent.ReceptorID = receptorID;
            // Clipping first sets CurrentMapHeight to the clipped height, which
            // DrawRegisteredReceptor and the click conversions below rely on.
            this.SetClipMap();
            this.receptor = new Receptor(receptorID);
            this.receptor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MapScaleSplitContainer.Panel2.Controls.Add(this.receptor);
            this.FindForm().Hide();
            // On the first tab, Register stays disabled until an origin or area option flagged as
            // on the map enables it through SetRegisterToolStripButtonStatus.
            if (0 == this.receptor.currentTabPage)
            {
                this.RegisterToolStripButton.Enabled = false;
            }

            // The receptor panel raises the same origin, area and coordinate events as the origin
            // panel and reuses those handlers. Both panels expose the origin and clip-area fields
            // that DrawTempRectangle reads.
            this.receptor.TabPageChanged += new EventHandler(receptor_TabPageChanged);
            this.receptor.SetGridPoint += new EventHandler(receptor_SetGridPoint);
            this.receptor.OriginOrAreaChecked += new EventHandler(mapOriginArea_OriginOrAreaChecked);
            this.receptor.OnMapChecked += new EventHandler(mapOriginArea_OnMapChecked);
            this.receptor.UpdateCoordinate += new EventHandler(mapOriginArea_UpdateCoordinate);

            //フォームの表題の設定
            this.FindForm().Text = "計算点の設定";

            foreach (ToolStripItem item in this.MapScaleStatusStrip.Items)
            {
                item.Visible = item.Name == "TitleConcStatusLabel"
                    || item.Name == "unitConcStatusLabel" ? false : true;
            }
            this.xUnitToolStripStatusLabel.Text = "[m]";
            this.yUnitToolStripStatusLabel.Text = "[m]";

            //登録済みの任意計算点を所定レイヤーに描く
            DrawRegisteredReceptor();
            this.DrawTempRectangle(Color.Red, 2);
            this.MapPictureBox.PictureBox1.Cursor = Cursors.Default;
        }

        /// <summary>
        /// 個別点源の設定画面の初期化
        /// </summary>
        /// <param name="pointID"></param>
        /// <param name="pointName"></param>
        private void InitializePointSource(int pointID, string pointName)
        {
            //pointNameが"MapEditButton"、"MapRegistrationButton"の場合、
            //フォームの各コントロール上のどのボタンから実行されたかを特定せず、
            //コンテキストメニューの設定開始ボタンから実行する。
            bool isMapButton = pointName == "MapEditButton" || pointName == "MapRegistrationButton";
            // Any other pointName must be an integer index, or Convert.ToInt32 throws. Map buttons
            // pass -1 so the panel does not tie the edit to a row.
            int index = isMapButton ? -1 : Convert.ToInt32(pointName);

            // Clipping comes before the panel is built, so the current point is drawn on the
            // clipped map.
            this.SetClipMap();
            this.pointSource = new PointSource(pointID, index, isMapButton);
            this.pointSource.Dock = DockStyle.Fill;
            this.MapScaleSplitContainer.Panel2.Controls.Add(this.pointSource);
            this.FindForm().Hide();

            //ボタンの設定
            this.CancelToolStripButton.Visible = false;
            this.DeleteToolStripButton.Visible = false;
            //設定された座標があれば描画しておく
            if (-1 < pointID)
            {
                // An id of -1 marks a new source with no stored point. Any other id shows the
                // current point in red on layer 3.
                this.DrawTempPoint(this.pointSource.CurrentPoint, Color.Red);
            }

            foreach (ToolStripItem item in this.MapScaleStatusStrip.Items)
            {
                item.Visible = item.Name == "TitleConcStatusLabel"
                    || item.Name == "unitConcStatusLabel" ? false : true;
            }

            // Valid coordinates typed into the panel redraw the red marker through
            // pointSource_ValidCoordinate.
            this.pointSource.ValidCoordinate += new EventHandler(pointSource_ValidCoordinate);
        }

        /// <summary>
        /// 線源の設定画面の初期化
        /// </summary>
        /// <param name="lineID"></param>
        /// <param name="lineName"></param>
        private void InitializeLineSource(int lineID, string lineName)
        {
            //lineNameが"MapEditButton"、"MapRegistrationButton"の場合、
            //フォームの各コントロール上のどのボタンから実行されたかを特定せず、
            //コンテキストメニューの設定開始ボタンから実行する。
            bool isMapButton = lineName == "MapEditButton" || lineName == "MapRegistrationButton";
            // As with point sources, a lineName that is not a button name must parse as an integer
            // index.
            int index = isMapButton ? -1 : Convert.ToInt32(lineName);

            this.SetClipMap();
            this.lineSource = new LineSource(lineID, index, isMapButton);
            this.lineSource.Dock = DockStyle.Fill;
            this.MapScaleSplitContainer.Panel2.Controls.Add(this.lineSource);
            this.FindForm().Hide();

            //ボタンの設定
            this.CancelToolStripButton.Visible = false;
            this.DeleteToolStripButton.Visible = false;
            //設定された座標があれば描画しておく
            if (0 < lineID)
            {
                // Only ids above 0 have a stored line to draw. The polyline comes from the panel's
                // pixel coordinate list.
                this.DrawTempLine(Color.Red, 1);
            }

            foreach (ToolStripItem item in this.MapScaleStatusStrip.Items)
            {
                item.Visible = item.Name == "TitleConcStatusLabel"
                    || item.Name == "unitConcStatusLabel" ? false : true;
            }

            this.lineSource.ValidCoordinate += new EventHandler(lineSource_ValidCoordinate);
        }

        /// <summary>
        /// 建屋（個別）、敷地境界の設定
        /// </summary>
        /// <param name="id"></param>
        private void InitializeBuilding(int id)
        {
            this.SetClipMap();
            // The panel receives _type, so one control serves both buildings and site boundaries.
            this.build = new Building(this._type, id);
            this.build.Dock = DockStyle.Fill;
            this.MapScaleSplitContainer.Panel2.Controls.Add(this.build);
            this.FindForm().Hide();

            //ボタンの設定
            this.CancelToolStripButton.Visible = false;
            this.DeleteToolStripButton.Visible = false;
            //設定された座標があれば描画しておく
            if (0 < id)
            {
                // Ids above 0 have a polygon to show. DrawTempPolygon draws nothing with fewer
                // than three vertices.
                this.DrawTempPolygon(Color.Red);
            }

            foreach (ToolStripItem item in this.MapScaleStatusStrip.Items)
            {
                item.Visible = item.Name == "TitleConcStatusLabel"
                    || item.Name == "unitConcStatusLabel" ? false : true;
            }

            this.build.ValidCoordinate += new EventHandler(build_ValidCoordinate);
        }

        /// <summary>
        /// 結果表示画面ユーザコントロールと、計算結果表示画面に表示されている地図画像を作る
        /// 作った画像はパネルに表示する
        /// </summary>
        /// <param name="caseId">ケースID</param>
        /// <param name="resultId">結果ID</param>
        private void InitializeResultView(int caseId, int resultId)
        {
            // If the component throws, rvComponent and resultView stay null. DrawResultImage and
            // the coordinate readout check rvComponent for null.
            try
            {
                this.rvComponent = new ResultView_Component(caseId, resultId);
            }
            catch
            {
                MessageBoxComment.ErrorMessage("結果データの取得に失敗しました。");
                return;
            }
            // The component has already told why the result cannot be shown.
            if (this.rvComponent.blNeedClose)
            {
                // Clearing the component makes DrawResultImage and the concentration readout skip
                // their result work.
                this.rvComponent = null;
                return;
            }

            // The panel receives the picture width and the current zoom percent when it is
            // constructed.
            this.resultView = new ResultView(
                this.rvComponent,
                this.MapPictureBox.Width,
                this.MapPictureBox.intCurrentScalePercent);
            this.resultView.Dock = DockStyle.Fill;
            this.MapScaleSplitContainer.Panel2.Controls.Add(this.resultView);
            this.FindForm().Hide();

            this.resultView.CheckBoxChanged += new EventHandler(resultView_CheckBoxChanged);
            this.resultView.GroupBoxCheckBoxChanged += new EventHandler(resultView_GroupBoxCheckBoxChanged);
            this.resultView.ReDraw += new EventHandler(resultView_ReDraw);

            //ボタンの非表示の設定
            this.RegisterToolStripButton.Visible = false;
            // Result view has no edit or grid workflow, so the editing buttons and grid controls
            // are hidden and every status item is shown.
            this.CancelToolStripButton.Visible = false;
            this.DeleteToolStripButton.Visible = false;
            this.toolStripSeparator3.Visible = false;
            this.toolStripLabel3.Visible = false;
            this.gridDistanceNumericUpDown.Visible = false;
            this.toolStripLabel4.Visible = false;

            this.GridOnToolStripButton.Visible = false;
            this.GridOffToolStripButton.Visible = false;
            foreach (ToolStripItem item in this.MapScaleStatusStrip.Items)
            {
                item.Visible = true;
            }

            // 結果レイヤーの設定
            ImageAttributes attr = new ImageAttributes();
            // White is the color key, so the white pixels of every layer drawn with attr stay
            // transparent and the lower layers show through.
            attr.SetColorKey(Color.White, Color.White);
            // Layer 1 gets a fresh bitmap the size of the map bitmap, and the layers are composed
            // into it in order. Each existing layer starts visible, with its checkbox and toolbar
            // button checked. A missing layer disables both controls.
            this.MapPictureBox.Picture1 = new Bitmap(
                this.rvComponent.bmpMap.Width, this.rvComponent.bmpMap.Height);
            using (Graphics g = Graphics.FromImage(this.MapPictureBox.Picture1))
            {
                // 初期状況を描画する
                //[地図]-[コンター]-[未検証領域]-[敷地境界]-[建屋]-[Cmax]-[カラーバー]-[スケールバー]
                // 地図レイヤー
                if (this.rvComponent.blExistMap)
                {
                    g.DrawImage(this.rvComponent.bmpMap,
                        new Rectangle(0, 0, this.rvComponent.bmpMap.Width, this.rvComponent.bmpMap.Height),
                        0,
                        0,
                        this.rvComponent.bmpMap.Width,
                        this.rvComponent.bmpMap.Height,
                        GraphicsUnit.Pixel,
                        attr);
                    this.resultView.mapCheckBox.Checked = true;
                    this.mapToolStripButton.Checked = true;
                }
                else
                {
                    this.resultView.mapCheckBox.Enabled = false;
                    this.mapToolStripButton.Enabled = false;
                }
                // コンタ図レイヤー
                if (this.rvComponent.blExistContour)
                {
                    //バックグラウンドの表示
                    if (this.rvComponent.blExistBG)
                    {
                        // When a background concentration exists, the background variant replaces
                        // the plain contour, sized by the plain contour bitmap, and the background
                        // value is shown in the panel.
                        g.DrawImage(this.rvComponent.bmpContourBG,
                            new Rectangle(0, 0, this.rvComponent.bmpContour.Width, this.rvComponent.bmpContour.Height),
                            0,
                            0,
                            this.rvComponent.bmpContour.Width,
                            this.rvComponent.bmpContour.Height,
                            GraphicsUnit.Pixel,
                            attr);
                        this.resultView.bgTextBox.Text = Convert.ToString(this.rvComponent.dbBGconc);
                        this.resultView.bgGroupBoxBox.Checked = true;
                    }
                    else
                    {
                        g.DrawImage(this.rvComponent.bmpContour,
                            new Rectangle(0, 0, this.rvComponent.bmpContour.Width, this.rvComponent.bmpContour.Height),
                            0,
                            0,
                            this.rvComponent.bmpContour.Width,
                            this.rvComponent.bmpContour.Height,
                            GraphicsUnit.Pixel,
                            attr);
                        this.resultView.bgGroupBoxBox.Checked = false;
                    }
                    // ページレイアウト上のコンタ図表示のオン・オフボックスをチェック済みにしておく。
                    this.resultView.contourGroupBox.Checked = true;
                    this.contourToolStripButton.Checked = true;
                }
                else
                {
                    this.resultView.contourGroupBox.Enabled = false;
                    this.contourToolStripButton.Enabled = false;
                }
                // 未検証領域レイヤー
                if (this.rvComponent.blExistUnEvaluate)
                {
                    // This layer is drawn without attr, so its white pixels are not keyed out. Its
                    // toggles start unchecked, which matches DrawResultImage: that method draws
                    // this layer when the toggle is off.
                    g.DrawImage(this.rvComponent.bmpUnEvaluate,
                        new Rectangle(0, 0, this.rvComponent.bmpUnEvaluate.Width, this.rvComponent.bmpUnEvaluate.Height),
                        0,
                        0,
                        this.rvComponent.bmpUnEvaluate.Width,
                        this.rvComponent.bmpUnEvaluate.Height,
                        GraphicsUnit.Pixel);
                    this.resultView.unvaluatedCheckBox.Checked = false;
                    this.unEvaluatedAreatoolStripButton.Checked = false;
                }
                else
                {
                    this.resultView.unvaluatedCheckBox.Enabled = false;
                    this.unEvaluatedAreatoolStripButton.Enabled = false;
                }
                // 敷地境界レイヤー
                if (this.rvComponent.blExistBoundary)
                {
                    g.DrawImage(this.rvComponent.bmpBoundary,
                        new Rectangle(0, 0, this.rvComponent.bmpBoundary.Width, this.rvComponent.bmpBoundary.Height),
                        0,
                        0,
                        this.rvComponent.bmpBoundary.Width,
                        this.rvComponent.bmpBoundary.Height,
                        GraphicsUnit.Pixel,
                        attr);
                    this.resultView.borderCheckBox.Checked = true;
                    this.borderToolStripButton.Checked = true;
                }
                else
                {
                    this.resultView.borderCheckBox.Enabled = false;
                    this.borderToolStripButton.Enabled = false;
                }
                // 建屋レイヤー
                if (this.rvComponent.blExistBuilding)
                {
                    g.DrawImage(this.rvComponent.bmpBuilding,
                        new Rectangle(0, 0, this.rvComponent.bmpBuilding.Width, this.rvComponent.bmpBuilding.Height),
                        0,
                        0,
                        this.rvComponent.bmpBuilding.Width,
                        this.rvComponent.bmpBuilding.Height,
                        GraphicsUnit.Pixel,
                        attr);
                    this.resultView.buildCheckBox.Checked = true;
                    this.buildingToolStripButton.Checked = true;
                }
                else
                {
                    //自由入力地図で検証結果を表示しているときには計算結果の建屋を描画しない
                    this.resultView.buildCheckBox.Enabled = false;
                    this.buildingToolStripButton.Enabled = false;
                }
                // 発生源レイヤー
                if (this.rvComponent.blExistSource)
                {
                    g.DrawImage(this.rvComponent.bmpSource,
                        new Rectangle(0, 0, this.rvComponent.bmpSource.Width, this.rvComponent.bmpSource.Height),
                        0,
                        0,
                        this.rvComponent.bmpSource.Width,
                        this.rvComponent.bmpSource.Height,
                        GraphicsUnit.Pixel,
                        attr);
                    this.resultView.sourceCheckBox.Checked = true;
                    this.sourceToolStripButton.Checked = true;
                }
                else
                {
                    //発生源が登録されていないとき
                    this.resultView.sourceCheckBox.Enabled = false;
                    this.sourceToolStripButton.Enabled = false;
                }
                // 計算点レイヤー
                g.DrawImage(this.rvComponent.bmpGrid,
                    new Rectangle(0, 0, this.rvComponent.bmpGrid.Width, this.rvComponent.bmpGrid.Height),
                    0,
                    0,
                    this.rvComponent.bmpGrid.Width,
                    this.rvComponent.bmpGrid.Height,
                    GraphicsUnit.Pixel,
                    attr);
                // The receptor layer is drawn and checked in every case. Only its controls are
                // disabled when no grid exists.
                this.resultView.gridCheckBox.Checked = true;
                this.gridToolStripButton.Checked = true;
                if (!this.rvComponent.blExistGrid)
                {
                    this.resultView.gridCheckBox.Enabled = false;
                    this.gridToolStripButton.Enabled = false;
                }
                // cmax図レイヤー
                if (this.rvComponent.blExistCmax)
                {
                    g.DrawImage(this.rvComponent.bmpCmax,
                        new Rectangle(0, 0, this.rvComponent.bmpCmax.Width, this.rvComponent.bmpCmax.Height),
                        0,
                        0,
                        this.rvComponent.bmpCmax.Width,
                        this.rvComponent.bmpCmax.Height,
                        GraphicsUnit.Pixel,
                        attr);
                    this.resultView.CmaxCheckBox.Checked = true;
                    this.cmaxToolStripButton.Checked = true;
                }
                else
                {
                    this.resultView.CmaxCheckBox.Enabled = false;
                    this.cmaxToolStripButton.Enabled = false;
                }
                // カラーバーの表示（地図レイヤー）
                if (this.rvComponent.blExistGrid && Convert.ToBoolean(this.rvComponent.rowDrawInfo["LEGEND_F"]))
                {
                    // The legend is drawn without attr, so its white background is kept.
                    g.DrawImage(this.rvComponent.bmpLegend,
                        new Rectangle(0, 0, this.rvComponent.bmpLegend.Width, this.rvComponent.bmpLegend.Height),
                        0,
                        0,
                        this.rvComponent.bmpLegend.Width,
                        this.rvComponent.bmpLegend.Height,
                        GraphicsUnit.Pixel);
                    this.resultView.legendCheckBox.Checked = true;
                }
                else
                {
                    // With a grid but LEGEND_F off, the legend stays available but unchecked.
                    // Without a grid it cannot be turned on at all.
                    this.resultView.legendCheckBox.Checked = false;
                    if (!this.rvComponent.blExistGrid)
                    {
                        this.resultView.legendCheckBox.Enabled = false;
                    }
                }
            }
            // Printing is wired up only here, so pd_PrintPage runs only in result view.
            this.ResultPrintDialog.Document = this.pd;
            this.pd.PrintPage += new PrintPageEventHandler(this.pd_PrintPage);
            // Without a grid there is no concentration to read, so its title and unit are hidden
            // from the start.
            if (!this.rvComponent.blExistGrid)
            {
                this.TitleConcStatusLabel.Visible = false;
                this.unitConcStatusLabel.Visible = false;
            }
        }

        /// <summary>
        /// 結果の画像を描く
        /// </summary>
        private void DrawResultImage()
        {
            this.MapPictureBox.Refresh();

            // A failed or closed result leaves rvComponent null, and the picture keeps whatever it
            // already showed.
            if (this.rvComponent == null) return;
            // 地図にチェックがついていたら、関係レイヤーを生成する
            this.MapPictureBox.Picture1 = new Bitmap(
                this.rvComponent.bmpMap.Width, this.rvComponent.bmpMap.Height);
            // Every call rebuilds layer 1 from scratch from the layers whose toolbar buttons are
            // checked. The order is fixed: map, contour, unevaluated area, boundary, building,
            // source, receptor, Cmax, legend, scale. The toolbar buttons, not the panel
            // checkboxes, decide what is drawn.
            using (Graphics g = Graphics.FromImage(this.MapPictureBox.Picture1))
            {
                using (ImageAttributes attr = new ImageAttributes())
                {
                    attr.SetColorKey(Color.White, Color.White);
                    // 地図レイヤー
                    if (this.mapToolStripButton.Checked)
                    {
                        g.DrawImage(this.rvComponent.bmpMap,
                            new Rectangle(0, 0, this.rvComponent.bmpMap.Width, this.rvComponent.bmpMap.Height),
                            0,
                            0,
                            this.rvComponent.bmpMap.Width,
                            this.rvComponent.bmpMap.Height,
                            GraphicsUnit.Pixel,
                            attr);
                    }
                    // コンタ図レイヤー
                    if (this.contourToolStripButton.Checked)
                    {
                        // The background toggle chooses between the two contour bitmaps. It has no
                        // effect while the contour toggle is off.
                        if (this.bgToolStripButton.Checked)
                        {
                            g.DrawImage(this.rvComponent.bmpContourBG,
                                new Rectangle(0, 0, this.rvComponent.bmpContourBG.Width, this.rvComponent.bmpContourBG.Height),
                                0,
                                0,
                                this.rvComponent.bmpContourBG.Width,
                                this.rvComponent.bmpContourBG.Height,
                                GraphicsUnit.Pixel,
                                attr);
                        }
                        else
                        {
                            g.DrawImage(this.rvComponent.bmpContour,
                                new Rectangle(0, 0, this.rvComponent.bmpContour.Width, this.rvComponent.bmpContour.Height),
                                0,
                                0,
                                this.rvComponent.bmpContour.Width,
                                this.rvComponent.bmpContour.Height,
                                GraphicsUnit.Pixel,
                                attr);
                        }
                    }
                    // 未検証領域レイヤー
                    if (!this.unEvaluatedAreatoolStripButton.Checked)
                    {
                        g.DrawImage(this.rvComponent.bmpUnEvaluate,
                            new Rectangle(0, 0, this.rvComponent.bmpUnEvaluate.Width, this.rvComponent.bmpUnEvaluate.Height),
                            0,
                            0,
                            this.rvComponent.bmpUnEvaluate.Width,
                            this.rvComponent.bmpUnEvaluate.Height,
                            GraphicsUnit.Pixel);
                    }
                    // 敷地境界レイヤー
                    if (this.borderToolStripButton.Checked)
                    {
                        g.DrawImage(this.rvComponent.bmpBoundary,
                            new Rectangle(0, 0, this.rvComponent.bmpBoundary.Width, this.rvComponent.bmpBoundary.Height),
                            0,
                            0,
                            this.rvComponent.bmpBoundary.Width,
                            this.rvComponent.bmpBoundary.Height,
                            GraphicsUnit.Pixel,
                            attr);
                    }
                    // 建屋レイヤー
                    if (this.buildingToolStripButton.Checked)
                    {
                        g.DrawImage(this.rvComponent.bmpBuilding,
                            new Rectangle(0, 0, this.rvComponent.bmpBuilding.Width, this.rvComponent.bmpBuilding.Height),
                            0,
                            0,
                            this.rvComponent.bmpBuilding.Width,
                            this.rvComponent.bmpBuilding.Height,
                            GraphicsUnit.Pixel,
                            attr);
                    }
                    // 発生源レイヤー
                    if (this.sourceToolStripButton.Checked)
                    {
                        g.DrawImage(this.rvComponent.bmpSource,
                            new Rectangle(0, 0, this.rvComponent.bmpSource.Width, this.rvComponent.bmpSource.Height),
                            0,
                            0,
                            this.rvComponent.bmpSource.Width,
                            this.rvComponent.bmpSource.Height,
                            GraphicsUnit.Pixel,
                            attr);
                    }
                    // 計算点レイヤー
                    if (this.gridToolStripButton.Checked)
                    {
                        g.DrawImage(this.rvComponent.bmpGrid,
                            new Rectangle(0, 0, this.rvComponent.bmpGrid.Width, this.rvComponent.bmpGrid.Height),
                            0,
                            0,
                            this.rvComponent.bmpGrid.Width,
                            this.rvComponent.bmpGrid.Height,
                            GraphicsUnit.Pixel,
                            attr);
                    }
                    // Cmax図レイヤー
                    if (this.cmaxToolStripButton.Checked)
                    {
                        g.DrawImage(this.rvComponent.bmpCmax,
                            new Rectangle(0, 0, this.rvComponent.bmpCmax.Width, this.rvComponent.bmpCmax.Height),
                            0,
                            0,
                            this.rvComponent.bmpCmax.Width,
                            this.rvComponent.bmpCmax.Height,
                            GraphicsUnit.Pixel,
                            attr);
                    }
                    // カラーバーの表示（地図レイヤー）
                    if (this.legendToolStripButton.Checked)
                    {
                        g.DrawImage(this.rvComponent.bmpLegend,
                            new Rectangle(0, 0, this.rvComponent.bmpLegend.Width, this.rvComponent.bmpLegend.Height),
                            0,
                            0,
                            this.rvComponent.bmpLegend.Width,
                            this.rvComponent.bmpLegend.Height,
                            GraphicsUnit.Pixel);
                    }
                    // スケールバーの表示（地図レイヤー）
                    if (this.scaleToolStripButton.Checked)
                    {
                        g.DrawImage(this.rvComponent.bmpScale,
                            new Rectangle(0, 0, this.rvComponent.bmpLegend.Width, this.rvComponent.bmpLegend.Height),
                            0,
                            0,
                            this.rvComponent.bmpLegend.Width,
                            this.rvComponent.bmpLegend.Height,
                            GraphicsUnit.Pixel);
                    }
                }
            }
            // 描き終えた画像を表示に反映する（Picture1 は設定時に表示を作る）
            this.MapPictureBox.Picture1 = this.MapPictureBox.Picture1;
        }

        /// <summary>
        /// 計算点の設定画面で生成済みの住宅計算点
        /// タブがクリックされたときの画面の取り扱い
        /// </summary>
        private void receptor_TabPageChanged(object sender, EventArgs e)
        {
            // On the first tab, the Register state is recomputed from the origin and area options.
            // Any other tab allows registering at once.
            if (0 == this.receptor.currentTabPage)
            {
                this.mapOriginArea_OnMapChecked(this, e);
            }
            else
            {
                this.RegisterToolStripButton.Enabled = true;
            }
        }

        /// <summary>
        /// 住宅離散型計算点で「計算点の直接設定だを押したとき」
        /// 等間隔に計算点を配置し計算点の座標を表示する
        /// </summary>
        private void receptor_SetGridPoint(object sender, EventArgs e)
        {
            // Grid points come from the shared ReceptorComponent and are drawn on layer 3 in
            // orange, with width 2 and point size 3.
            this.DrawTempReceptor(ReceptorComponent.GridPixcelPoints, Color.Orange, 3, 2, 3);
        }

        /// <summary>
        /// Both origin-style panels report option changes here, and the Register state is
        /// recomputed each time.
        /// </summary>
        private void mapOriginArea_OriginOrAreaChecked(object sender, EventArgs e)
        {
            this.SetRegisterToolStripButtonStatus();
        }

        private void mapOriginArea_OnMapChecked(object sender, EventArgs e)
        {
            this.SetRegisterToolStripButtonStatus();
        }

        /// <summary>
        /// Redraws the origin-to-area rectangle after the panel changes a coordinate.
        /// </summary>
        private void mapOriginArea_UpdateCoordinate(object sender, EventArgs e)
        {
            this.DrawTempRectangle(Color.Red, 2);
        }

        /// <summary>
        /// Register is enabled only when the selected option, origin or area, is flagged as on the
        /// map. Other types leave the button as it is.
        /// </summary>
        private void SetRegisterToolStripButtonStatus()
        {
            switch (this._type)
            {
                case MapType.MapOriginArea:
                    RegisterToolStripButton.Enabled = mapOriginArea.OriginChecked ?
                        mapOriginArea.OnMapOriginChecked : mapOriginArea.OnMapAreaChecd;
                    break;
                case MapType.Receptor:
                    RegisterToolStripButton.Enabled = receptor.OriginChecked ?
                        receptor.OnMapOriginChecked : receptor.OnMapAreaChecd;
                    break;
            }
        }

        /// <summary>
        /// Each panel's ValidCoordinate event redraws its shape on layer 3 after a valid coordinate
        /// is entered.
        /// </summary>
        private void build_ValidCoordinate(object sender, EventArgs e)
        {
            this.DrawTempPolygon(Color.Red);
        }

        private void pointSource_ValidCoordinate(object sender, EventArgs e)
        {
            this.DrawTempPoint(this.pointSource.CurrentPoint, Color.Red);
        }

        private void lineSource_ValidCoordinate(object sender, EventArgs e)
        {
            this.DrawTempLine(Color.Red, 1);
        }

        /// <summary>
        /// Prints layer 1 scaled by the current zoom, placed at the page's top-left. For example,
        /// an 800 by 600 image at 150% prints as 1200 by 900 pixels. Only one page is produced,
        /// because HasMorePages is never set.
        /// </summary>
        private void pd_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs eArgs)
        {
            using ( Bitmap myImage = new Bitmap(
                this.MapPictureBox.Picture1,
                Convert.ToInt32(this.MapPictureBox.Picture1.Width * this.MapPictureBox.intCurrentScalePercent / 100d),
                Convert.ToInt32(this.MapPictureBox.Picture1.Height * this.MapPictureBox.intCurrentScalePercent / 100d)) )
            {
                eArgs.Graphics.DrawImage(myImage,new System.Drawing.Point(0,0));
            }
        }

        /// <summary>
        /// Keeps the toolbar button that matches a panel checkbox in step, chosen by the checkbox's
        /// Tag, and then always recomposes the image. An unknown tag only redraws.
        /// </summary>
        private void resultView_CheckBoxChanged(object sender, EventArgs e)
        {
            CheckBox cb = (CheckBox)sender;
            switch (cb.Tag.ToString())
            {
                case "Map":
                    mapToolStripButton.Checked = this.resultView.mapCheckBox.Checked;
                    break;
                case "Building":
                    //構築物レイヤーの表示オン・オフボタンが変わる
                    this.buildingToolStripButton.Checked = this.resultView.buildCheckBox.Checked;
                    break;
                case "Source":
                    //発生源レイヤーの表示オン・オフボタンが変わる
                    this.sourceToolStripButton.Checked = this.resultView.sourceCheckBox.Checked;
                    break;
                case "BorderLine":
                    //敷地境界の表示オン・オフボタンが変わる
                    this.borderToolStripButton.Checked = this.resultView.borderCheckBox.Checked;
                    // Boundary visibility is stored in the draw info as SITE_F. The Cmax bitmap is
                    // then regenerated with the current value box, unit label and background state
                    // before the redraw.
                    this.rvComponent.rowDrawInfo["SITE_F"] = this.borderToolStripButton.Checked;
                    /* cmax図作成ルーチンへ */
                    this.rvComponent.makeCmaxBMP(
                        this.resultView.CmaxValTextBox, this.resultView.CmaxUnitLabel, this.resultView.bgGroupBoxBox.Checked);
                    break;
                case "Receptor":
                    //計算点の表示オン・オフボタンが変わる
                    this.gridToolStripButton.Checked = this.resultView.gridCheckBox.Checked;
                    break;
                case "UnValuated":
                    //未検証領域の表示オン・オフボタンが変わる
                    this.unEvaluatedAreatoolStripButton.Checked = this.resultView.unvaluatedCheckBox.Checked;
                    break;
                case "Legend":
                    //ボタンの状態をlegendCheckBoxの状態と同期させる
                    this.legendToolStripButton.Checked = this.resultView.legendCheckBox.Checked;
                    break;
                case "Scale":
                    //ボタンの状態をscaleBarCheckBoxの状態と同期させる
                    this.scaleToolStripButton.Checked = this.resultView.scaleBarCheckBox.Checked;
                    break;
                case "Cmax":
                    //Cmaxの表示オン・オフボタンが変わる
                    this.cmaxToolStripButton.Checked = this.resultView.CmaxCheckBox.Checked;
                    break;
            }
            this.DrawResultImage();
        }

        /// <summary>
        /// Does the same sync for the contour and background group boxes. The background box also
        /// recomputes background-dependent values through UpdateBackGroundValue, which redraws as
        /// well, so the image is composed twice in that case.
        /// </summary>
        private void resultView_GroupBoxCheckBoxChanged(object sender, EventArgs e)
        {
            VBTools.GroupBoxWithCheckBox gc = (VBTools.GroupBoxWithCheckBox)sender;
            switch (gc.Tag.ToString())
            {
                case "Contour":
                    //コンタ図の表示オン・オフボタンが変わる
                    this.contourToolStripButton.Checked = this.resultView.contourGroupBox.Checked;
                    break;
                case "BackGround":
                    //バックグラウンド濃度の表示オン・オフボタンが変わる
                    this.bgToolStripButton.Checked = this.resultView.bgGroupBoxBox.Checked;
                    UpdateBackGroundValue();
                    break;
            }
            DrawResultImage();
        }

        /// <summary>
        /// Lets the panel request a full recomposition of the result image.
        /// </summary>
        private void resultView_ReDraw(object sender, EventArgs e)
        {
            DrawResultImage();
        }


        /// <summary>
        /// レイヤーの保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SaveToolStripButton_Click(object sender, EventArgs e)
        {
            // Edit types hand saving to their panel's own save routine. MapScale and any unlisted
            // type do nothing.
            switch (this._type)
            {
                default:
                    break;
                case MapType.MapOriginArea:
                    mapOriginArea.ClickSaveButton();
                    break;
                case MapType.Building:
                case MapType.Boundary:
                    build.ClickSaveButton();
                    break;
                case MapType.PointSource:
                    pointSource.ClickSaveButton();
                    break;
                case MapType.LineSource:
                    lineSource.ClickSaveButton();
                    break;
                case MapType.Receptor:
                    receptor.ClickSaveButton();
                    break;
                case MapType.ResultView:
                    // Result view saves the composed layer 1 image, so the file matches the
                    // current toggles.
                    using (SaveFileDialog saveFileDialog1 = new SaveFileDialog())
                    {
                        saveFileDialog1.Title = "画像をファイルに保存";
                        saveFileDialog1.Filter =
                          "GIFファイル(*.gif)|*.gif|" +
                          "JPEGファイル(*.jpeg;*.jpg)|*.jpeg;*.jpg|" +
                          "BMPファイル(*.bmp)|*.bmp|" +
                          "PNGファイル(*.png)|*.png";
                        if (saveFileDialog1.ShowDialog()== DialogResult.OK) {
                            try
                            {
                                ImageFormat iformat;

                                // FilterIndex is 1-based and follows the order of the filter
                                // string: 1 is GIF, 2 JPEG, 3 BMP and 4 PNG. Any other index falls
                                // back to BMP.
                                switch (saveFileDialog1.FilterIndex)
                                {
                                    case 1:
                                        iformat = ImageFormat.Gif;
                                        break;
                                    case 2:
                                        iformat = ImageFormat.Jpeg;
                                        break;
                                    case 3:
                                        iformat = ImageFormat.Bmp;
                                        break;
                                    case 4:
                                        iformat = ImageFormat.Png;
                                        break;
                                    default:
                                        iformat = ImageFormat.Bmp;
                                        break;
                                }

                                // File.Create overwrites an existing file. Any failure while
                                // creating or encoding is reported, and the method returns
                                // normally.
                                using (FileStream fs = File.Create(saveFileDialog1.FileName))
                                {
                                    this.MapPictureBox.Picture1.Save(fs, iformat);
                                    // なぜかfsが閉じていないから残る、ここで明示的に閉める
                                    fs.Close();
                                }
                            }
                            catch (Exception exp)
                            {
                                MessageBoxComment.ErrorMessage("画像ファイルの保存に失敗しました。\r\n" + exp.Message);
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// 表示倍率の設定
        /// </summary>
        private void scaleNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // Converts the decimal box value to an integer percent and lets the picture control
            // zoom to it.
            this.MapPictureBox.ZoomGiven(Convert.ToInt32(this.scaleNumericUpDown.Value));
        }

        /// <summary>
        /// 全体表示
        /// </summary>
        private void ZoomWholeToolStripButton_Click(object sender, EventArgs e)
        {
            // After the whole image is fitted, the chosen percent is written back so the box shows
            // the actual zoom.
            this.MapPictureBox.ZoomWhole();
            this.scaleNumericUpDown.Value = Convert.ToDecimal(this.MapPictureBox.intCurrentScalePercent);
        }

        /// <summary>
        /// メニューの表示と非表示の切り替え
        /// </summary>
        private void HidePanelToolStripButton_Click(object sender, EventArgs e)
        {
            // Collapsing the right panel gives the map the full width. The button text and arrow
            // image flip to offer the opposite action.
            if (!this.MapScaleSplitContainer.Panel2Collapsed)
            {
                this.HidePanelToolStripButton.Text = "メニュー表示";
                this.HidePanelToolStripButton.Image = Resources.FillLeftHS;
                this.MapScaleSplitContainer.Panel2Collapsed = true;
            }
            else
            {
                this.HidePanelToolStripButton.Text = "メニュー非表示";
                this.HidePanelToolStripButton.Image = Resources.FillRightHS;
                this.MapScaleSplitContainer.Panel2Collapsed = false;
            }
        }

        /// <summary>
        /// 設定開始、設定終了の切り替え
        /// </summary>
        private void RegisterToolStripButton_Click(object sender, EventArgs e)
        {
            // The button text is the edit-mode flag: '設定開始' means idle, so a click starts editing;
            // otherwise the click finishes through EndEdit. MouseClick and the context menu
            // compare the same literal, so it must stay in step with SetRegisterToolStripButton.
            if (this.RegisterToolStripButton.Text.Equals("設定開始"))
            {
                this.SetRegisterToolStripButton(true);
                switch (this._type)
                {
                    case MapType.MapScale:
                        break;
                    case MapType.MapOriginArea:
                        // The panel is locked while the user picks points on the map, and Delete
                        // is locked so the stored area cannot be cleared mid-edit.
                        mapOriginArea.Enabled = false;
                        this.DeleteToolStripButton.Enabled = false;
                        this.DrawTempRectangle(Color.Red, 2);
                        break;
                    case MapType.Receptor:
                        receptor.Enabled = false;
                        this.DeleteToolStripButton.Enabled = false;
                        if (0 == receptor.currentTabPage)
                        {
                            this.DrawTempRectangle(Color.Red, 2);
                        }
                        break;
                    case MapType.Building:
                    case MapType.Boundary:
                        // The current vertices are backed up through EscapeBuildingCoordinate and
                        // the list is cleared. Clicks then build a new outline from scratch, and
                        // Cancel can restore the backup.
                        this.build.EscapeBuildingCoordinate();
                        this.build.pixcelCoordinate.Clear();
                        this.build.SetToolsProperties(false);
                        break;
                    case MapType.PointSource:
                        // The point is backed up for Cancel. No list is cleared because a point
                        // source has a single position.
                        this.pointSource.EscapePointCoordinate();
                        this.pointSource.SetToolsProperties(false);
                        break;
                    case MapType.LineSource:
                        // Same backup-and-clear as for buildings, so a new polyline starts empty.
                        this.lineSource.EscapeLineCoordinate();
                        this.lineSource.pixcelCoordinate.Clear();
                        this.lineSource.SetToolsProperties(false);
                        break;
                }
            }
            else
            {
                this.EndEdit();
            }
        }

        /// <summary>
        /// Leaves edit mode first, so the button reads '設定開始' again even when the validation below
        /// rejects the shape. The edit is then committed by type.
        /// </summary>
        private void EndEdit()
        {
            this.SetRegisterToolStripButton(false);
            switch (this._type)
            {
                case MapType.MapScale:
                    break;
                case MapType.MapOriginArea:
                    mapOriginArea.Enabled = true;
                    this.CancelToolStripButton.Visible = false;
                    this.DrawTempRectangle(Color.Red, 2);
                    break;
                case MapType.Receptor:
                    receptor.Enabled = true;
                    if (0 == receptor.currentTabPage)
                    {
                        this.DrawTempRectangle(Color.Red, 2);
                    }
                    else
                    {
                        // On the optional-point tab, the clicked point is appended as a new
                        // coordinate row for this receptor. Its sequence number is one above the
                        // current maximum, or 1 when there are no rows; for example, existing
                        // numbers 1, 2 and 5 give 6.
                        string filter = String.Format("RECEPTOR_ID = {0}", ReceptorComponent.ReceptorID);
                        DataRow[] coordinates = ReceptorComponent.ds.Tables["RECEPTOR_COORDINATES"].Select(filter);
                        int RECEPTOR_SQ = 1;
                        if (0 != coordinates.Length)
                        {
                            RECEPTOR_SQ = Convert.ToInt32(ReceptorComponent.ds.Tables["RECEPTOR_COORDINATES"].Compute("MAX(RECEPTOR_SQ)", filter)) + 1;
                        }

                        DataRow newRow = ReceptorComponent.ds.Tables["RECEPTOR_COORDINATES"].NewRow();
                        newRow["RECEPTOR_ID"] = ReceptorComponent.ReceptorID;
                        newRow["RECEPTOR_SQ"] = RECEPTOR_SQ;

                        Point pt = new Point(receptor.currentPoint.X, receptor.currentPoint.Y);
                        // The click pixel is converted to meters with no offset, and the project
                        // origin is then added before X and Y are stored.
                        PointD pointD = ConvertPixelMeter.ConvertPixelToMeter(pt,
                            ProjectInfo.CurrentMapHeight, ProjectInfo.Scale, 0, 0);
                        newRow["X"] = pointD.X + ProjectInfo.X;
                        newRow["Y"] = pointD.Y + ProjectInfo.Y;
                        newRow["Z"] = 0;
                        newRow["RECEPTOR_NAME"] = "";
                        newRow["SITE_F"] = 1;
                        newRow["UPDATE_DATE"] = DateTime.Now.ToLocalTime().ToString();
                        ReceptorComponent.ds.Tables["RECEPTOR_COORDINATES"].Rows.Add(newRow);

                        receptor.RefreshOptionalReceptorPoint();

                        // 保存した任意計算点を描画しておく。
                        DataRow[] rows = ReceptorComponent.ds.Tables["RECEPTOR_COORDINATES"].Select(filter, "RECEPTOR_SQ");
                        // All rows of this receptor, ordered by sequence, are converted back to
                        // pixels with the project origin subtracted. They are redrawn in gray on
                        // layer 2, so the new point appears with the earlier ones.
                        List<Point> list = new List<Point>();
                        foreach (DataRow row in rows)
                        {
                            pointD = new PointD(Convert.ToDouble(row["X"]), Convert.ToDouble(row["Y"]));
                            pt = ConvertPixelMeter.ConvertMeterToPixel(pointD,
                                ProjectInfo.CurrentMapHeight, ProjectInfo.Scale, ProjectInfo.X, ProjectInfo.Y);
                            list.Add(pt);
                        }
                        this.DrawTempReceptor(list.ToArray(), Color.Gray, 2);
                    }
                    break;
                case MapType.Building:
                case MapType.Boundary:
                    // An empty outline means nothing was clicked. The backed-up vertices are
                    // restored and redrawn, so finishing without clicks keeps the previous shape.
                    if (this.build.pixcelCoordinate.Count == 0)
                    {
                        this.DeleteToolStripButton.PerformClick();
                        this.build.RestorBuildingCoordinate();
                        this.DrawTempPolygon(Color.Red);
                        this.build.SetToolsProperties(true);
                    }
                    else
                    {
                        // Buildings need at least 4 vertices and boundaries at least 3. For
                        // example, three clicks are rejected and cleared for a building but
                        // converted and kept for a boundary.
                        int minPointCount = MapType.Building.Equals(this._type) ? 4 : 3;
                        if (this.build.pixcelCoordinate.Count < minPointCount)
                        {
                            MessageBox.Show(
                                string.Format(
                                "{0}を設定するには{1}つ以上の頂点を指定して下さい。",
                                MapType.Building.Equals(this._type) ? "建屋" : "敷地境界",
                                minPointCount), 
                                "エラー",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                            this.build.ClearCoordinate();
                        }
                        else
                        {
                            // The panel converts the clicked pixels through ConvertCoordinate. The
                            // polygon is then redrawn and the panel tools are enabled again.
                            this.build.ConvertCoordinate();
                            this.DrawTempPolygon(Color.Red);
                            this.build.SetToolsProperties(true);
                            this.MapPictureBox.PictureBox1.Cursor = Cursors.Default;
                        }
                    }
                    break;
                case MapType.PointSource:
                    // A point source is updated on each click, so finishing only re-enables the
                    // panel.
                    this.pointSource.SetToolsProperties(true);
                    this.MapPictureBox.PictureBox1.Cursor = Cursors.Default;
                    break;
                case MapType.LineSource:
                    // Follows the same rules as outlines: no clicks restores the backup, one click
                    // is rejected and cleared, and two or more are converted.
                    if (this.lineSource.pixcelCoordinate.Count == 0)
                    {
                        this.DeleteToolStripButton.PerformClick();
                        this.lineSource.RestorLineCoordinate();
                        this.DrawTempLine(Color.Red, 1);
                        this.lineSource.SetToolsProperties(true);
                    }
                    else
                    {
                        if (this.lineSource.pixcelCoordinate.Count < 2)
                        {
                            MessageBox.Show("線源を設定するには2点以上指定して下さい。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            this.lineSource.ClearCoordinate();
                        }
                        else
                        {
                            this.lineSource.ConvertCoordinate();
                            this.lineSource.SetToolsProperties(true);
                            this.MapPictureBox.PictureBox3.Cursor = Cursors.Default;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Switches the button between its idle and editing faces. Cancel is visible only while
        /// editing, and for MapOriginArea, Delete is usable only while idle. The layer 1 cursor is
        /// reset in both cases.
        /// </summary>
        private void SetRegisterToolStripButton(bool bvl)
        {
            this.RegisterToolStripButton.Text = bvl ? "設定終了" : "設定開始";
            this.RegisterToolStripButton.Image = bvl ? Resources.StopHS : Resources.FormRunHS;

            this.CancelToolStripButton.Visible = bvl;
            if (this._type == MapType.MapOriginArea)
                this.DeleteToolStripButton.Enabled = !bvl;
            this.MapPictureBox.PictureBox1.Cursor = Cursors.Default;
        }

        /// <summary>
        /// 取り消し
        /// </summary>
        private void CancelToolStripButton_Click(object sender, EventArgs e)
        {
            // Leaves edit mode and puts back the state from before editing. Origin panels
            // recompute their meter values from the committed pixel origin or clip corner; shape
            // editors restore their backup and redraw.
            this.SetRegisterToolStripButton(false);
            switch (this._type)
            {
                case MapType.MapScale:
                    break;
                case MapType.MapOriginArea:
                    this.DeleteToolStripButton.Enabled = true;
                    mapOriginArea.Enabled = true;
                    if (mapOriginArea.OriginChecked)
                    {
                        // The meter values are taken from pixelOrigin or pixcelClipArea. The
                        // ...Tmp fields that clicks set are not changed here.
                        PointD pd = ConvertPixelMeter.ConvertPixelToMeter(mapOriginArea.pixelOrigin,
                            ProjectInfo.CurrentMapHeight, ProjectInfo.Scale, 0, 0);
                        mapOriginArea.OriginX = pd.X;
                        mapOriginArea.OriginY = pd.Y;
                    }
                    else
                    {
                        PointD pd = ConvertPixelMeter.ConvertPixelToMeter(mapOriginArea.pixcelClipArea,
                            ProjectInfo.CurrentMapHeight, ProjectInfo.Scale, 0, 0);
                        mapOriginArea.AreaX = pd.X;
                        mapOriginArea.AreaY = pd.Y;
                    }
                    this.DrawTempRectangle(Color.Red);
                    break;
                case MapType.Receptor:
                    this.DeleteToolStripButton.Enabled = true;
                    receptor.Enabled = true;
                    if (0 == receptor.currentTabPage)
                    {
                        if (receptor.OriginChecked)
                        {
                            PointD pd = ConvertPixelMeter.ConvertPixelToMeter(receptor.pixelOrigin,
                                ProjectInfo.CurrentMapHeight, ProjectInfo.Scale, 0, 0);
                            receptor.OriginX = pd.X;
                            receptor.OriginY = pd.Y;
                        }
                        else
                        {
                            PointD pd = ConvertPixelMeter.ConvertPixelToMeter(receptor.pixcelClipArea,
                                ProjectInfo.CurrentMapHeight, ProjectInfo.Scale, 0, 0);
                            receptor.AreaX = pd.X;
                            receptor.AreaY = pd.Y;
                        }
                        this.DrawTempRectangle(Color.Red);
                    }
                    break;
                case MapType.Building:
                case MapType.Boundary:
                    this.build.RestorBuildingCoordinate();
                    this.DrawTempPolygon(Color.Red);
                    this.build.SetToolsProperties(true);
                    break;
                case MapType.LineSource:
                    this.lineSource.RestorLineCoordinate();
                    this.DrawTempLine(Color.Red, 1);
                    this.lineSource.SetToolsProperties(true);
                    break;
                case MapType.PointSource:
                    this.pointSource.RestorePointCoordinate();
                    this.DrawTempPoint(this.pointSource.CurrentPoint, Color.Red);
                    this.pointSource.SetToolsProperties(true);
                    break;
            }
        }

        /// <summary>
        /// 削除
        /// </summary>
        private void DeleteToolStripButton_Click(object sender, EventArgs e)
        {
            // Only the origin and area editor has something to delete. After confirmation, the
            // picture is refreshed and the panel is reinitialized in mode "E".
            if (this._type == MapType.MapOriginArea 
                && MessageBoxComment.DeleteMessage("設定した原点及び表示範囲") == DialogResult.Yes)
            {
                this.MapPictureBox.Refresh();
                this.mapOriginArea.Initialize("E");
            }
        }

        /// <summary>
        /// グリッドの表示
        /// </summary>
        private void GripToolStripButton_Click(object sender, System.EventArgs e)
        {
            // The decimal box value is turned into text and parsed as an Int32. If that text is
            // not a whole number, such as 12.5, TryParse fails and no grid is drawn or reported.
            int intGridLength = 0;
            string strGridLength = this.gridDistanceNumericUpDown.Value.ToString();

            if (strGridLength.Length == 0)
            {
                this.gridDistanceNumericUpDown.BackColor = Color.LightPink;
                MessageBox.Show("グリッドの間隔を入力してください。", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                if (Int32.TryParse(strGridLength, out intGridLength))
                {
                    this.gridDistanceNumericUpDown.BackColor = Color.White;
                    // The grid is drawn from the project scale and the spacing in meters.
                    this.MapPictureBox.DrawGrid(ProjectInfo.Scale, intGridLength);
                }
            }
        }

        /// <summary>
        /// グリッド非表示
        /// </summary>
        private void GridOffToolStripButton_Click(object sender, System.EventArgs e)
        {
            // Removes the grid lines from the picture control.
            this.MapPictureBox.DeleteGrid();
        }

        private void HelpToolStripButton_Click(object sender, System.EventArgs e)
        {
            // Opens the help topic for the current type. For editors, the topic also depends on
            // whether the panel is creating a new item; ResultView opens no topic.
            switch (this._type)
            {
                default:
                    break;
                case MapType.MapScale:
                    Common.CallHelp("2007122416462538.htm#map03");
                    break;
                case MapType.MapOriginArea:
                    Common.CallHelp("2007122416462538.htm#map04");
                    break;
                case MapType.Building:
                    Common.CallHelp( 
                        this.build.isNew ? "2007122416477249.htm" : "20071224164719701.htm" );
                    break;
                case MapType.Boundary:
                    Common.CallHelp(
                        this.build.isNew ? "2007122416483551.htm" : "20071224164816128.htm");
                    break;
                case MapType.PointSource:
                    Common.CallHelp(this.pointSource.isNew ? 
                        "20071224172411756.htm" : "20071224172420827.htm");
                    break;
                case MapType.LineSource:
                    Common.CallHelp(this.lineSource.isNew ? 
                        "20071224172445767.htm" : "200712241724547.htm");
                    break;
                case MapType.Receptor:
                    Common.CallHelp(this.receptor.isNew ? 
                        "20071224182115435.htm" : "20071224182126749.htm");
                    break;
            }
        }

        #region PictureBoxのイベント

        private void PictureBox_MouseDown(object sender, MouseEventArgs e)
        {
            // Only scale measurement uses the mouse-down event, and only while the scale panel is
            // in distance mode.
            switch (this._type)
            {
                default:
                    break;
                case MapType.MapScale:
                    if (!this.mapScale.distanceMode)
                    {
                        return;
                    }
                    //一旦レイヤー3をリフレッシュしておく
                    this.MapPictureBox.Refresh();
                    if (e.Button.Equals(MouseButtons.Left))
                    {
                        // A left press starts a measuring line at the cursor's 100% position. The
                        // point (-1, -1) marks the end as not yet set.
                        this.mapScale.line[0] = this.GetRealPoint(new Point(e.X, e.Y));
                        this.mapScale.line[1] = new Point(-1, -1);
                        this.mapScale.blMouseDown = true;
                        this.DrawTempPoint(this.mapScale.line[0], Color.Red);
                    }
                    else if (e.Button.Equals(MouseButtons.Right))
                    {
                        // A right press discards any measurement and resets both ends to the (-1,
                        // -1) sentinel.
                        this.mapScale.blMouseDown = false;
                        this.mapScale.blMouseMoving = false;
                        this.mapScale.blHasLine = false;
                        this.mapScale.line = new Point[2] { new Point(-1, -1), new Point(-1, -1) };
                    }
                    break;
                case MapType.MapOriginArea:
                    break;
            }
        }

        private void PictureBox_MouseMove(object sender, MouseEventArgs e)
        {
            switch (this._type)
            {
                default:
                    break;
                case MapType.MapScale:
                    if (!this.mapScale.distanceMode)
                    {
                        return;
                    }
                    // While the button is held, the end point follows the cursor and the line is
                    // redrawn on layer 3.
                    if (this.mapScale.blMouseDown)
                    {
                        this.mapScale.line[1] = this.GetRealPoint(new Point(e.X, e.Y));
                        this.mapScale.blMouseMoving = true;
                        this.DrawTempLine(Color.Red, 1);
                    }
                    break;
                case MapType.MapOriginArea:
                    break;
            }
        }

        private void PictureBox_MouseUp(object sender, MouseEventArgs e)
        {
            switch (this._type)
            {
                default:
                    break;
                case MapType.MapScale:
                    if (!this.mapScale.distanceMode)
                    {
                        return;
                    }
                    // A drag finishes the line. A press and release without movement falls to the
                    // else branch, which clears it.
                    if (this.mapScale.blMouseDown
                        && this.mapScale.blMouseMoving)
                    {
                        using (Image canvas = (Image)this.MapPictureBox.Picture1.Clone())
                        {
                            //地図からはみ出たらクランプする。
                            Point ipt = GetRealPoint(new Point(e.X, e.Y));
                            // If the release point lies outside the image, the end moves to where
                            // the line from the start crosses the image rectangle. An empty
                            // crossing result keeps line[1] at the last position set by the move
                            // handler.
                            if (ipt.X < 0 || ipt.Y < 0
                                || MapPictureBox.Picture1.Width < ipt.X
                                || MapPictureBox.Picture1.Height < ipt.Y)
                            {
                                Point[] lt2rb = new Point[2] { 
                                    new Point(0, 0),
                                    new Point(MapPictureBox.Picture1.Width, MapPictureBox.Picture1.Height)
                                    };
                                Point[] line = new Point[2] { this.mapScale.line[0], ipt };
                                Point cp = MapMakeComponent.CrossedPoint(lt2rb, line);
                                if (!cp.IsEmpty)
                                {
                                    this.mapScale.line[1] = cp;
                                }
                            }
                        }

                        this.mapScale.blMouseDown = false;
                        this.mapScale.blMouseMoving = false;
                        this.mapScale.blHasLine = true;
                        this.DrawTempLine(Color.Red, 1);
                    }
                    else
                    {
                        this.mapScale.blMouseDown = false;
                        this.mapScale.blMouseMoving = false;
                        this.mapScale.blHasLine = false;
                        this.mapScale.line = new Point[2] { new Point(-1, -1), new Point(-1, -1) };
                    }
                    break;
                case MapType.MapOriginArea:
                    break;
            }
        }

        private void PictureBox_MouseClick(object sender, MouseEventArgs e)
        {
            // Every click focuses and refreshes the picture before it is handled. In each editor,
            // clicks are ignored while the Register button reads '設定開始'.
            this.MapPictureBox.Focus();
            this.MapPictureBox.Refresh();
            switch (this._type)
            {
                default:
                    break;
                case MapType.MapOriginArea:
                    if (this.RegisterToolStripButton.Text == "設定開始")
                    {
                        return;
                    }
                    else
                    {
                        Point pixel = this.GetRealPoint(new Point(e.X, e.Y));

                        // The click updates whichever option is selected, and only when that
                        // option is flagged as on the map.
                        if (mapOriginArea.OriginChecked)
                        {
                            if (!mapOriginArea.OnMapOriginChecked)
                            {
                                break;
                            }
                            // Pixel Y grows downward, so the origin must have a smaller X and a
                            // larger Y than the area corner. For example, with the corner at
                            // (300,150), a click at (100,400) is accepted and one at (350,400) is
                            // rejected.
                            if (pixel.X >= mapOriginArea.pixcelClipAreaTmp.X
                                || mapOriginArea.pixcelClipAreaTmp.Y >= pixel.Y)
                            {
                                MessageBox.Show("原点の座標は表示画面の座標より左下になければなりません。",
                                    "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                break;
                            }
                            mapOriginArea.pixelOriginTmp = pixel;
                            // The meter values are computed from the clipped map height minus one,
                            // with no origin offset.
                            mapOriginArea.meterOrigin = ConvertPixelMeter.ConvertPixelToMeter(pixel,
                                ProjectInfo.CurrentMapHeight - 1, ProjectInfo.Scale, 0, 0);
                            mapOriginArea.OriginX = mapOriginArea.meterOrigin.X;
                            mapOriginArea.OriginY = mapOriginArea.meterOrigin.Y;
                        }
                        else if (mapOriginArea.AreaChecked)
                        {
                            if (!mapOriginArea.OnMapAreaChecd)
                            {
                                break;
                            }
                            // The area corner must lie to the right of and above the pending
                            // origin, which mirrors the check above.
                            if (mapOriginArea.pixelOriginTmp.X >= pixel.X 
                                || pixel.Y >= mapOriginArea.pixelOriginTmp.Y)
                            {
                                MessageBox.Show("原点の座標は表示画面の座標より左下になければなりません。",
                                    "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                break;
                            }
                            mapOriginArea.pixcelClipAreaTmp = pixel;
                            mapOriginArea.meterClipArea = ConvertPixelMeter.ConvertPixelToMeter(pixel,
                                ProjectInfo.CurrentMapHeight - 1, ProjectInfo.Scale, 0, 0);
                            mapOriginArea.AreaX = mapOriginArea.meterClipArea.X;
                            mapOriginArea.AreaY = mapOriginArea.meterClipArea.Y;
                        }
                        this.DrawTempRectangle(Color.Red, 2);
                    }
                    break;
                case MapType.Receptor:
                    if (this.RegisterToolStripButton.Text == "設定開始")
                    {
                        return;
                    }
                    else
                    {
                        Point pixel = this.GetRealPoint(new Point(e.X, e.Y));

                        // The first tab sets the origin and area exactly as the origin editor
                        // does, using the receptor panel's fields.
                        if (0 == receptor.currentTabPage)
                        {
                            if (receptor.OriginChecked)
                            {
                                if (!receptor.OnMapOriginChecked)
                                {
                                    break;
                                }
                                if (pixel.X >= receptor.pixcelClipAreaTmp.X
                                    || receptor.pixcelClipAreaTmp.Y >= pixel.Y)
                                {
                                    MessageBox.Show("原点の座標は表示画面の座標より左下になければなりません。",
                                        "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    break;
                                }
                                receptor.pixelOriginTmp = pixel;
                                receptor.meterOrigin = ConvertPixelMeter.ConvertPixelToMeter(pixel,
                                    ProjectInfo.CurrentMapHeight - 1, ProjectInfo.Scale, 0, 0);
                                receptor.OriginX = receptor.meterOrigin.X;
                                receptor.OriginY = receptor.meterOrigin.Y;
                            }
                            else if (receptor.AreaChecked)
                            {
                                if (!receptor.OnMapAreaChecd)
                                {
                                    break;
                                }
                                if (receptor.pixelOriginTmp.X >= pixel.X
                                    || pixel.Y >= receptor.pixelOriginTmp.Y)
                                {
                                    MessageBox.Show("原点の座標は表示画面の座標より左下になければなりません。",
                                        "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    break;
                                }
                                receptor.pixcelClipAreaTmp = pixel;
                                receptor.meterClipArea = ConvertPixelMeter.ConvertPixelToMeter(pixel,
                                    ProjectInfo.CurrentMapHeight - 1, ProjectInfo.Scale, 0, 0);
                                receptor.AreaX = receptor.meterClipArea.X;
                                receptor.AreaY = receptor.meterClipArea.Y;
                            }
                            this.DrawTempRectangle(Color.Red, 2);
                        }
                        else
                        {
                            // 任意計算点を登録モードで、ポイントを指定している場合、
                            // ポイントを描画する
                            this.DrawTempPoint(pixel, Color.Red);
                            // The point is kept in the panel until EndEdit turns it into a
                            // coordinate row.
                            this.receptor.currentPoint = pixel;
                            break;
                        }
                    }
                    break;
                case MapType.Building:
                case MapType.Boundary:
                case MapType.LineSource:
                    if (this.RegisterToolStripButton.Text == "設定開始")
                    {
                        return;
                    }
                    // Only left clicks add vertices. A right click leaves the list unchanged, so
                    // the context menu can open instead.
                    if (e.Button.Equals(MouseButtons.Left))
                    {
                        Point pixel = this.GetRealPoint(new Point(e.X, e.Y));

                        if (this._type == MapType.LineSource)
                        {
                            this.lineSource.pixcelCoordinate.Add(pixel);
                        }
                        else
                        {
                            this.build.pixcelCoordinate.Add(pixel);
                        }

                        // The first vertex is shown as a cross. From the second vertex on, the
                        // whole polyline is redrawn.
                        if ((this._type==MapType.LineSource ? this.lineSource.pixcelCoordinate.Count : this.build.pixcelCoordinate.Count) == 1)
                        {
                            this.DrawTempPoint(pixel, Color.Red);
                        }
                        else
                        {
                            this.DrawTempLine(Color.Red, 1);
                        }
                    }
                    break;
                case MapType.PointSource:
                    if (this.RegisterToolStripButton.Text == "設定開始")
                    {
                        return;
                    }
                    // Each click moves the point source, and the panel shows the new coordinates
                    // at once.
                    Point pixel2 = this.GetRealPoint(new Point(e.X, e.Y));
                    this.DrawTempPoint(pixel2, Color.Red);
                    this.pointSource.DisplayPSCoordinate(pixel2);
                    break;
            }
        }

        /// <summary>
        /// 画面表示原点からの距離の表示
        /// </summary>
        private void PictureBox_MouseMoveforCoodinateView(object sender, MouseEventArgs e)
        {
            // Updates the status-bar readout on every move. The X caption differs for the origin
            // editor because its picture holds the full map rather than a clipped part.
            switch (this._type)
            {
                default:
                    break;
                case MapType.MapOriginArea:
                    this.xToolStripStatusLabel.Text = "原図原点からの距離 X=";
                    Point ipt0 = new Point(0, 0);
                    this.DisplayDistance(e, ref ipt0);
                    break;
                case MapType.Building:
                case MapType.Boundary:
                case MapType.LineSource:
                case MapType.PointSource:
                case MapType.Receptor:
                    this.xToolStripStatusLabel.Text = "表示原点からの距離 X=";
                    Point ipt1 = new Point(0, 0);
                    this.DisplayDistance(e, ref ipt1);
                    break;
                case MapType.ResultView:
                    this.xToolStripStatusLabel.Text = "表示原点からの距離 X=";
                    Point ipt2 = new Point(0, 0);
                    Point ipt4 = new Point(0, 0);
                    // DisplayDistance returns the 100% pixel position through ipt2 and its meter
                    // position as pointD; both are used below.
                    PointD pointD = this.DisplayDistance(e, ref ipt2);
                    if (this.rvComponent == null) break;

                    // 任意計算点リストからコンタ図の濃度を算出して表示する
                    if (0 < this.rvComponent.OptPointList.Count)
                    {
                        // An optional receptor within intPointSize pixels of the cursor takes
                        // priority over the grid. For example, a point at (10,10) with size 5
                        // catches a cursor at (13,13), since the distance is about 4.24. Its value
                        // is looked up in the panel list by the tag "ID-SQ", and the method
                        // returns without the grid lookup.
                        for (int i = 0; i < this.rvComponent.OptPointList.Count; i++)
                        {
                            ipt4 = this.rvComponent.OptPointList[i];
                            if (Math.Sqrt(Math.Pow(ipt4.X - ipt2.X, 2) + Math.Pow(ipt4.Y - ipt2.Y, 2)) < this.rvComponent.intPointSize)
                            {
                                this.unitConcStatusLabel.Text =this.resultView.CmaxUnitLabel.Text;
                                String id = this.rvComponent.OptPointListInfoID[i].ToString().Trim() + "-"
                                    + this.rvComponent.OptPointListInfoSQ[i].ToString().Trim();
                                foreach (ListViewItem item in this.resultView.OptionalReceptorListView.Items)
                                {
                                    if (item.Tag.Equals(id))
                                    {
                                        this.ConcStatusLabel.Text = (string)item.SubItems[1].Text;
                                        break;
                                    }
                                }
                                this.TitleConcStatusLabel.Visible = true;
                                this.ConcStatusLabel.Visible = true;
                                this.unitConcStatusLabel.Visible = true;
                                return;
                            }
                        }
                    }

                    // The grid bounds are absolute, so the project origin is subtracted before
                    // they are compared with the cursor meters. For example, a grid origin of
                    // 1000, a project X of 900 and a width of 500 cover cursor X values from 100
                    // to 600.
                    if (this.rvComponent.blExistGrid)
                    {
                        //グリッド計算範囲以外なら「－」
                        if (this.rvComponent.GridXO - ProjectInfo.X > pointD.X
                            || this.rvComponent.GridXO + this.rvComponent.GridWidth - ProjectInfo.X < pointD.X
                            || this.rvComponent.GridYO - ProjectInfo.Y > pointD.Y
                            || this.rvComponent.GridYO + this.rvComponent.GridHeight - ProjectInfo.Y < pointD.Y)
                        {
                            this.ConcStatusLabel.Text = "－";
                        }
                        else
                        {
                            // 現在カーソルが指している点から一番近い格子点の濃度を算出し、表示する
                            this.unitConcStatusLabel.Text = "[ppm]";
                            // The unit code comes from the draw info and selects the unit label. A
                            // null label falls back to ppm.
                            int unit = 9;
                            unit = Convert.ToInt32(this.rvComponent.rowDrawInfo["UNIT"]);
                            this.unitConcStatusLabel.Text = this.rvComponent.getUnitLabel(unit);
                            if (this.unitConcStatusLabel.Text == null)
                            {
                                this.unitConcStatusLabel.Text = "[ppm]";
                            }
                            // Shows the concentration at the nearest grid node, including
                            // background when that box is checked, in scientific notation with
                            // three decimals; for example, 0.00012345 becomes 1.235E-004.
                            Double conc = this.rvComponent.getClosestConc(pointD, unit, this.resultView.bgGroupBoxBox.Checked);
                            this.ConcStatusLabel.Text = conc.ToString("E3");
                        }
                    }
                    else
                    {
                        // Without a grid, the concentration items are hidden on each mouse move.
                        this.TitleConcStatusLabel.Visible = false;
                        this.ConcStatusLabel.Visible = false;
                        this.unitConcStatusLabel.Visible = false;
                    }
                    break;
            }
        }

        /// <summary>
        /// Converts the cursor to a 100% pixel and returns it through ipt1. The label shows its
        /// meter position, with no origin offset, to three decimals; for example, 12.5 shows as
        /// 12.500[m].
        /// </summary>
        private PointD DisplayDistance(MouseEventArgs e, ref Point ipt1)
        {
            ipt1 = this.GetRealPoint(new Point(e.X, e.Y));
            PointD pd = ConvertPixelMeter.ConvertPixelToMeter(ipt1,
                ProjectInfo.CurrentMapHeight - 1, ProjectInfo.Scale, 0, 0);
            this.xUnitToolStripStatusLabel.Text = pd.X.ToString("F3") + "[m]";
            this.yUnitToolStripStatusLabel.Text = pd.Y.ToString("F3") + "[m]";
            return pd;
        }

        #endregion

        /// <summary>
        /// 指定範囲の地図データを取得する
        /// </summary>
        private void SetClipMap()
        {
            // Without a project or a stored map image nothing is clipped, and CurrentMapHeight
            // keeps the full map height set in the constructor.
            if (!ProjectInfo.ExistProject) return;
            object image = ProjectInfo.MapImage;
            if (image.Equals(DBNull.Value)) return;

            using (Bitmap mapImage = new Bitmap((Image)image))
            {
                // The clip starts at the project's west and north edges. Image rows count from the
                // top, so the north edge is the map height minus (Y + Height) / Scale. For
                // example, Scale 2, X 100, Y 200, Height 400 and a map 1000 pixels high give the
                // origin (50, 700).
                this._clipOrigin = new Point();
                this._clipOrigin.X = Convert.ToInt32(ProjectInfo.X / ProjectInfo.Scale);
                this._clipOrigin.Y = ProjectInfo.MapHeight - Convert.ToInt32((ProjectInfo.Y + ProjectInfo.Height) / ProjectInfo.Scale);

                // The pixel width and height are the area size divided by the scale; for example,
                // 400 m by 400 m at Scale 2 gives 200 by 200 pixels.
                Rectangle rectangle = new Rectangle(this._clipOrigin.X, this._clipOrigin.Y,
                    Convert.ToInt32(ProjectInfo.Width / ProjectInfo.Scale),
                    Convert.ToInt32(ProjectInfo.Height / ProjectInfo.Scale));

                // Clone with a rectangle makes a separate bitmap, so disposing mapImage at the end
                // of the using block leaves layer 1 intact.
                this.MapPictureBox.Picture1 = mapImage.Clone(rectangle, mapImage.PixelFormat);
                //国土画像の高さをゼロ座標としての管理をできるだけ図面画面内で済ませるための設定ですごく重要です。
                ProjectInfo.CurrentMapHeight = this.MapPictureBox.Picture1.Height;
            }
        }

        /// <summary>
        /// 編集しているレイヤーには表示しないレイヤーを描く
        /// </summary>
        private void DrawRegisteredBuilding(int currentID)
        {
            // Draws every registered building and boundary into the shared full map image that
            // SetClipMap later cuts from. The edited id is skipped only in building or boundary
            // mode.
            int[] ids = BuildingInfo.GetBuildingIDs();
            if (ids.Length == 0) return;

            object image = ProjectInfo.MapImage;
            if (image.Equals(DBNull.Value)) return;

            using (Graphics g = Graphics.FromImage((Bitmap)image))
            using (Brush buttonColorBrush = new SolidBrush(Color.Gray))
            using (Pen buttonColorPen = new Pen(Color.Gray, 3))
            {
                buttonColorPen.DashStyle = DashStyle.Dot;

                Point pt = new Point();
                PointD pointD = new PointD();

                List<Point> pts = new List<Point>();
                foreach (int id in ids)
                {
                    switch (this._type)
                    {
                        case MapType.Building:
                        case MapType.Boundary:
                            if (id == currentID)
                            {
                                continue;
                            }
                            break;
                    }


                    DataRow[] rows = BuildingInfo.GetCoordinates(id);
                    pts.Clear();
                    foreach (DataRow row in rows)
                    {
                        // Rows flagged CONVERT_F are left out of the outline.
                        if (Convert.ToBoolean(row["CONVERT_F"]))
                        {
                            continue;
                        }
                        pointD.X = Convert.ToDouble(row["X"]);
                        pointD.Y = Convert.ToDouble(row["Y"]);
                        // Meters become pixels using the height set in the constructor, which
                        // still equals the full map height at this point.
                        pt = ConvertPixelMeter.ConvertMeterToPixel(pointD,
                            ProjectInfo.CurrentMapHeight, ProjectInfo.Scale, 0, 0);
                        pts.Add(pt);
                    }
                    // Buildings are filled solid gray, and boundaries are outlined with a dotted
                    // 3-pixel gray pen.
                    if (BuildingInfo.IsBuilding(id))
                    {
                        g.FillPolygon(buttonColorBrush, pts.ToArray());
                    }
                    else
                    {
                        g.DrawPolygon(buttonColorPen, pts.ToArray());
                    }

                }
            }
            // The drawn image is stored back in ProjectInfo, so the later clip includes these
            // shapes.
            ProjectInfo.MapImage = image;
        }

        /// <summary>
        /// Marks each registered point source as a gray double circle on the shared map image. The
        /// edited source is skipped only in point-source mode.
        /// </summary>
        private void DrawRegisteredPointSource(int currentID, int pointSize = 3)
        {
            int[] ids = PointSourceInfo.GetPointSourceIDs();
            if (ids.Length == 0) return;

            object image = ProjectInfo.MapImage;
            if (image.Equals(DBNull.Value)) return;

            using (Graphics g = Graphics.FromImage((Bitmap)image))
            using (Brush buttonColorBrush = new SolidBrush(Color.Gray))
            using (Pen buttonColorPen = new Pen(Color.Gray, 1))
            {
                DataRow row;
                PointD pointD = new PointD();
                Point pt = new Point();
                foreach (int id in ids)
                {
                    if (this._type == MapType.PointSource && id == currentID)
                    {
                        continue;
                    }

                    row = PointSourceInfo.GetPointSourceInfo(id);
                    pointD.X = Convert.ToDouble(row["X"]);
                    pointD.Y = Convert.ToDouble(row["Y"]);
                    pt = ConvertPixelMeter.ConvertMeterToPixel(pointD,
                        ProjectInfo.CurrentMapHeight, ProjectInfo.Scale, 0, 0);
                    DrawDoubleCircle(g, buttonColorPen, pt, pointSize);
                }
            }
            ProjectInfo.MapImage = image;
        }

        /// <summary>
        /// Draws each line source as a gray dash-dot polyline: the first segment's start, then
        /// every segment's end, so three segments give four points.
        /// </summary>
        private void DrawRegisteredLineSource(int currentID)
        {
            int[] ids = LineSourceInfo.GetLineSourceIDs();
            if (ids.Length == 0) return;

            object image = ProjectInfo.MapImage;
            if (image.Equals(DBNull.Value)) return;

            using (Graphics g = Graphics.FromImage((Bitmap)image))
            using (Pen buttonColorPen = new Pen(Color.Gray, 3))
            {
                buttonColorPen.DashStyle = DashStyle.DashDot;
                DataRow[] rows;
                Point pt = new Point();
                PointD pointD = new PointD();

                List<Point> pts = new List<Point>();

                foreach (int id in ids)
                {
                    if (this._type == MapType.LineSource && id == currentID)
                    {
                        continue;
                    }
                    rows = LineSourceInfo.GetCoordinates(id);
                    pts.Clear();
                    pointD.X = Convert.ToDouble(rows[0]["XS"]);
                    pointD.Y = Convert.ToDouble(rows[0]["YS"]);
                    pt = ConvertPixelMeter.ConvertMeterToPixel(pointD,
                        ProjectInfo.CurrentMapHeight, ProjectInfo.Scale, 0, 0);
                    pts.Add(pt);

                    for (int i = 0; i < rows.Length; i++)
                    {
                        pointD.X = Convert.ToDouble(rows[i]["XE"]);
                        pointD.Y = Convert.ToDouble(rows[i]["YE"]);
                        pt = ConvertPixelMeter.ConvertMeterToPixel(pointD,
                            ProjectInfo.CurrentMapHeight, ProjectInfo.Scale, 0, 0);
                        pts.Add(pt);
                    }
                    g.DrawLines(buttonColorPen, pts.ToArray());
                }
            }
            ProjectInfo.MapImage = image;
        }

        /// <summary>
        /// 国土の地図上に、登録した計算点を描く
        /// </summary>
        private void DrawRegisteredReceptor()
        {
            // Converts the optional receptor points loaded by the panel to pixels of the clipped
            // map and draws them in gray on layer 2. Nothing is drawn when the panel has none.
            List<Point> list = new List<Point>();

            if (this.receptor.dtOptional == null || this.receptor.dtOptional.Rows.Count == 0)
            {
                // 登録済の住宅計算点を持っていない場合は、無意味
                return;
            }
            else
            {
                foreach (DataRow row in this.receptor.dtOptional.Rows)
                {
                    Point pt = ConvertPixelMeter.ConvertMeterToPixel(
                        new PointD(Convert.ToDouble(row["X"]), Convert.ToDouble(row["Y"])),
                        ProjectInfo.CurrentMapHeight, ProjectInfo.Scale, 0, 0);
                    list.Add(pt);
                }
            }

            this.DrawTempReceptor(list.ToArray(), Color.Gray, 2);
        }

        /// <summary>
        /// レイヤー3に現在編集している長方形を描く
        /// </summary>
        /// <param name="color"></param>
        /// <param name="width"></param>
        private void DrawTempRectangle(Color color, float width = 1f)
        {
            // The rectangle spans the pending origin at its bottom-left and the pending area
            // corner at its top-right. For example, origin (100,400) and corner (300,150) give a
            // 200 by 250 rectangle at (100,150). It is drawn on a fresh transparent bitmap the
            // size of layer 1, which replaces layer 3.
            Point leftTop = new Point(0, 0);
            Point rightBottom = new Point(0, 0);

            switch (this._type)
            {
                case MapType.MapOriginArea:
                    leftTop = mapOriginArea.pixelOriginTmp;
                    rightBottom = mapOriginArea.pixcelClipAreaTmp;
                    break;
                case MapType.Receptor:
                    leftTop = receptor.pixelOriginTmp;
                    rightBottom = receptor.pixcelClipAreaTmp;
                    break;
            }
            using (Bitmap view = new Bitmap(this.MapPictureBox.Picture1.Width, this.MapPictureBox.Picture1.Height))
            using (Graphics g = Graphics.FromImage(view))
            using (Pen pen = new Pen(color, width))
            {
                g.DrawRectangle(pen, leftTop.X, rightBottom.Y,
                    rightBottom.X - leftTop.X, leftTop.Y - rightBottom.Y);

                this.MapPictureBox.Picture3 = (Image)view.Clone();
            }
        }

        /// <summary>
        /// レイヤー3に現在編集中の建屋、敷地境界の多角形を書く
        /// </summary>
        /// <param name="c"></param>
        /// <param name="width"></param>
        private void DrawTempPolygon(Color c, float width = 1f)
        {
            // Layer 3 is rebuilt from a white bitmap that is made transparent afterwards, so the
            // hatch's white background also vanishes and only the outline and hatch lines remain.
            // Fewer than three vertices leave layer 3 empty.
            using (Bitmap view = new Bitmap(this.MapPictureBox.Picture1.Width, this.MapPictureBox.Picture1.Height))
            using (Graphics g = Graphics.FromImage(view))
            using (Pen pen = new Pen(c, width))
            {
                g.FillRectangle(Brushes.White, g.VisibleClipBounds);

                if (2 < this.build.pixcelCoordinate.Count)
                {
                    // Boundaries use the Max hatch style and buildings Percent25, so the two kinds
                    // look different.
                    HatchBrush hacthBrush = new HatchBrush(
                        MapType.Boundary.Equals(this._type) ? HatchStyle.Max : HatchStyle.Percent25,
                        c,
                        Color.White);
                    g.DrawPolygon(pen, this.build.pixcelCoordinate.ToArray());
                    g.FillPolygon(hacthBrush, this.build.pixcelCoordinate.ToArray());

                }
                view.MakeTransparent(Color.White);

                this.MapPictureBox.Picture3 = (Image)view.Clone();
            }
        }

        /// <summary>
        /// レイヤー3に現在編集中の点源、任意計算点を描く
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="c"></param>
        /// <param name="width"></param>
        /// <param name="pointSize"></param>
        private void DrawTempPoint(Point pt, Color c, float width = 1f, int pointSize = 3)
        {
            // The bitmap is sized to the visible picture box and the point is zoomed, so the
            // marker lands under the cursor at any zoom. Scale and outline editing draw a cross;
            // point sources and receptors draw a double square.
            using (Bitmap view = new Bitmap(this.MapPictureBox.PictureBox1.Width, this.MapPictureBox.PictureBox1.Height))
            using (Graphics g = Graphics.FromImage(view))
            using (Pen pen = new Pen(c, width))
            {
                g.FillRectangle(Brushes.White, g.VisibleClipBounds);

                Point ptZoomed = GetZoomedPoint(pt);
                switch (this._type)
                {
                    case MapType.MapScale:
                        DrawCross(g, pen, ptZoomed);
                        break;
                    case MapType.PointSource:
                    case MapType.Receptor:
                        DrawDoubleRectangle(g, pen, ptZoomed, pointSize);
                        break;
                    case MapType.Building:
                    case MapType.Boundary:
                    case MapType.LineSource:
                        DrawCross(g, pen, ptZoomed);
                        break;
                }

                view.MakeTransparent(Color.White);

                this.MapPictureBox.Picture3 = (Image)view.Clone();
            }
        }


        /// <summary>
        /// レイヤー3に現在編集中の任意計算点を描く
        /// </summary>
        /// <param name="pts"></param>
        /// <param name="c"></param>
        /// <param name="layer">点を描くレイヤー番号</param>
        /// <param name="width"></param>
        /// <param name="pointSize"></param>
        private void DrawTempReceptor(Point[] pts, Color c, int layer, float width = 1, int pointSize = 3)
        {
            // Draws several points at once on layer 2 or 3, as chosen by layer; any other layer
            // value updates neither. Markers are drawn only in receptor mode: crosses on the first
            // tab and double squares otherwise.
            using (Bitmap view = new Bitmap(this.MapPictureBox.PictureBox1.Width, this.MapPictureBox.PictureBox1.Height))
            using (Graphics g = Graphics.FromImage(view))
            using (Pen pen = new Pen(c, width))
            {
                g.FillRectangle(Brushes.White, g.VisibleClipBounds);

                foreach (Point pt in pts)
                {
                    Point ptZoomed = GetZoomedPoint(pt);
                    switch (this._type)
                    {
                        case MapType.Receptor:
                            if (0 == receptor.currentTabPage)
                            {
                                // 住宅離散型による任意計算点の直接登録の場合
                                DrawCross(g, pen, ptZoomed);
                            }
                            else
                            {
                                DrawDoubleRectangle(g, pen, ptZoomed, pointSize);
                            }
                            break;
                    }
                }
                if (MapType.Receptor.Equals(this._type)
                    && 0 == receptor.currentTabPage)
                {
                    // 住宅離散型による任意計算点の直接登録を行っている間は
                    // 四隅に引いている格子も描画する
                    Point leftTop = receptor.pixelOriginTmp;
                    leftTop = GetZoomedPoint(leftTop);
                    Point rightBottom = receptor.pixcelClipAreaTmp;
                    rightBottom = GetZoomedPoint(rightBottom);
                    g.DrawRectangle(new Pen(Color.Red, width),
                        leftTop.X, rightBottom.Y, rightBottom.X - leftTop.X, leftTop.Y - rightBottom.Y);
                }

                //視定点の配置ルーチン向けに描画レイヤーを変える
                view.MakeTransparent(Color.White);
                // A clone goes into the layer because view is disposed when the using block ends.
                switch (layer)
                {
                    case 2:
                        this.MapPictureBox.Picture2 = (Image)view.Clone();
                        break;
                    case 3:
                        this.MapPictureBox.Picture3 = (Image)view.Clone();
                        break;
                }
            }
        }

        /// <summary>
        /// レイヤー3に現在編集中のポリラインを描く
        /// </summary>
        /// <param name="c"></param>
        /// <param name="width"></param>
        private void DrawTempLine(Color c, float width = 1f)
        {
            // Layer 2 is cleared first, so drawing a line removes any points shown there.
            this.MapPictureBox.Picture2 = null;
            using (Bitmap view = new Bitmap(this.MapPictureBox.Picture1.Width, this.MapPictureBox.Picture1.Height))
            using (Graphics g = Graphics.FromImage(view))
            using (Pen pen = new Pen(c, width))
            {
                g.FillRectangle(Brushes.White, g.VisibleClipBounds);

                Point[] pts = new Point[0];
                switch (this._type)
                {
                    case MapType.Building:
                    case MapType.Boundary:
                    case MapType.LineSource:
                        pts = this._type == MapType.LineSource ? this.lineSource.pixcelCoordinate.ToArray() : this.build.pixcelCoordinate.ToArray();
                        break;
                    case MapType.MapScale:
                        pts = this.mapScale.line;
                        break;
                }
                // Each segment joins two consecutive points, with a cross at each end; fewer than
                // two points draw nothing. The points are used as stored, without zoom.
                for (int i = 1; i < pts.Length; i++)
                {
                    DrawCross(g, pen, pts[i]);
                    if (i.Equals(1))
                        DrawCross(g, pen, pts[0]);
                    g.DrawLine(pen, pts[i - 1], pts[i]);
                }
                view.MakeTransparent(Color.White);
                this.MapPictureBox.Picture3 = (Image)view.Clone();
            }
        }

        /// <summary>
        /// ペンの色で固定の十字を描く
        /// </summary>
        /// <param name="g"></param>
        /// <param name="pen"></param>
        /// <param name="ipt"></param>
        private static void DrawCross(Graphics g, Pen pen, Point ipt)
        {
            // Draws a 5-pixel plus sign centered on the point, reaching two pixels in each
            // direction.
            g.DrawLine(pen, new Point(ipt.X - 2, ipt.Y), new Point(ipt.X + 2, ipt.Y));
            g.DrawLine(pen, new Point(ipt.X, ipt.Y - 2), new Point(ipt.X, ipt.Y + 2));
        }

        /// <summary>
        /// 二重の格子で区別しやすいように円を描く(circle)。
        /// </summary>
        private static void DrawDoubleCircle(Graphics g, Pen pen, Point ipt, int ps1)
        {
            // With ps1 = 3, a white-smoke disc of radius 7 clears the background, and rings of
            // radius 3 and 5 are drawn on it.
            int ps2 = ps1 + 4;
            g.FillEllipse(Brushes.WhiteSmoke, ipt.X - ps2, ipt.Y - ps2, ps2 * 2, ps2 * 2);
            int ps3 = ps1;
            g.DrawEllipse(pen, ipt.X - ps3, ipt.Y - ps3, ps3 * 2, ps3 * 2);
            int ps4 = ps1 + 2;
            g.DrawEllipse(pen, ipt.X - ps4, ipt.Y - ps4, ps4 * 2, ps4 * 2);
        }

        /// <summary>
        /// 二重の格子で区別しやすいように四角を描く
        /// </summary>
        /// <param name="g"></param>
        /// <param name="pen"></param>
        /// <param name="ipt"></param>
        private static void DrawDoubleRectangle(Graphics g, Pen pen, Point ipt, int ps1)
        {
            // Uses the same sizes as DrawDoubleCircle, but with squares: for ps1 = 3, a 14-pixel
            // filled square with outlines of 6 and 10 pixels.
            int ps2 = ps1 + 4;
            g.FillRectangle(Brushes.WhiteSmoke, ipt.X - ps2, ipt.Y - ps2, ps2 * 2, ps2 * 2);
            int ps3 = ps1;
            g.DrawRectangle(pen, ipt.X - ps3, ipt.Y - ps3, ps3 * 2, ps3 * 2);
            int ps4 = ps1 + 2;
            g.DrawRectangle(pen, ipt.X - ps4, ipt.Y - ps4, ps4 * 2, ps4 * 2);
        }


        /// <summary>
        /// 実際の座標（倍率１００％）に変換する
        /// </summary>
        private Point GetRealPoint(Point pt)
        {
            Point p = new Point();
            // Divides by the zoom percent; for example, at 200% the screen point (300,150) maps to
            // (150,75). Convert.ToInt32 rounds to the nearest integer, with ties going to the even
            // value.
            p.X = Convert.ToInt32((double)pt.X / (double)this.MapPictureBox.intCurrentScalePercent * 100d);
            p.Y = Convert.ToInt32((double)pt.Y / (double)this.MapPictureBox.intCurrentScalePercent * 100d);
            return p;
        }

        /// <summary>
        /// 表示倍率を考慮した座標に変換する
        /// </summary>
        private Point GetZoomedPoint(Point pt)
        {
            Point p = new Point();
            // Inverse of GetRealPoint: at 200%, (150,75) becomes (300,150).
            p.X = Convert.ToInt32((double)pt.X * (double)this.MapPictureBox.intCurrentScalePercent / 100d);
            p.Y = Convert.ToInt32((double)pt.Y * (double)this.MapPictureBox.intCurrentScalePercent / 100d);
            return p;
        }

        /// <summary>
        /// 設定開始モードでは、右クリックメニューを表示しない。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MapContextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // The menu opens only while editing.
            if (RegisterToolStripButton.Text == "設定開始")
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// 右クリックメニューの「図形を閉じる」をクリックしたときの処理
        /// </summary>
        private void CloseXToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Closing the shape does the same as pressing Register while editing.
            this.EndEdit();
        }

        /// <summary>
        /// 右クリックメニューの「前に戻る」をクリックしたときの処理
        /// </summary>
        private void BackYToolStripMenuItem_Click(object sender, EventArgs e)
        {
            switch (this._type)
            {
                case MapType.Building:
                case MapType.Boundary:
                    // Removes the last vertex, if there is one, and redraws the remaining
                    // polyline. An empty list is left unchanged.
                    int bCount = this.build.pixcelCoordinate.Count;
                    if (0 < bCount)
                    {
                        this.build.pixcelCoordinate.RemoveAt(bCount - 1);
                        this.DrawTempLine(Color.Red);
                    }
                    break;
                case MapType.LineSource:
                    int lCount = this.lineSource.pixcelCoordinate.Count;
                    if (0 < lCount)
                    {
                        this.lineSource.pixcelCoordinate.RemoveAt(lCount - 1);
                        this.DrawTempLine(Color.Red);
                    }
                    break;
            }
        }

        /// <summary>
        /// 右クリックメニューの「最初からやり直す」をクリックしたときの処理
        /// </summary>
        private void ClearZToolStripMenuItem_Click(object sender, EventArgs e)
        {
            switch (this._type)
            {
                case MapType.Building:
                case MapType.Boundary:
                    // Drops all vertices. The backup taken when editing started is untouched, so
                    // Cancel can still restore it.
                    this.build.pixcelCoordinate.Clear();
                    this.DrawTempLine(Color.Red);
                    break;
                case MapType.LineSource:
                    this.lineSource.pixcelCoordinate.Clear();
                    this.DrawTempLine(Color.Red);
                    break;
            }
        }

        /// <summary>
        /// 印刷
        /// </summary>
        private void printToolStripButton_Click(object sender, EventArgs e)
        {
            // Printing to a file is disabled before each showing. The document is named after the
            // result, in square brackets.
            this.ResultPrintDialog.AllowPrintToFile = false;
            DialogResult dResult = this.ResultPrintDialog.ShowDialog();
            if (System.Windows.Forms.DialogResult.OK == dResult)
            {
                pd.DocumentName = string.Format("[{0}]", this.rvComponent.dsResult.Tables["RESULT"].Rows[0]["RESULT_NAME"].ToString());
                try
                {
                    pd.Print();
                }
                catch
                {
                    MessageBoxComment.ErrorMessage("印刷時にエラーが発生しました。");
                }
                finally
                {
                    pd.Dispose();
                }
            }
        }

        /// <summary>
        /// 地図を表示レイヤーに描いて欲しいフラグ
        /// </summary>
        private void MapToolStripButton_Click(object sender, EventArgs e)
        {
            // The map toggle also rebuilds the unevaluated-area bitmap with the map state before
            // recomposing.
            this.resultView.mapCheckBox.Checked = this.mapToolStripButton.Checked;
            this.rvComponent.reMakeUnevaluateBMP(this.mapToolStripButton.Checked);
            this.DrawResultImage();
        }

        /// <summary>
        /// 計算点を表示レイヤーに描いて欲しいフラグ
        /// </summary>
        private void gridToolStripButton_Click(object sender, EventArgs e)
        {
            // This handler and the ones below copy the toolbar button's state to the matching
            // panel checkbox and then recompose the image.
            this.resultView.gridCheckBox.Checked = this.gridToolStripButton.Checked;
            this.DrawResultImage();
        }

        /// <summary>
        /// 建屋を表示レイヤーに描いて欲しいフラグ
        /// </summary>
        private void BuildingToolStripButton_Click(object sender, EventArgs e)
        {
            this.resultView.buildCheckBox.Checked = this.buildingToolStripButton.Checked;
            this.DrawResultImage();
        }

        /// <summary>
        /// 敷地境界を表示レイヤーに描いて欲しいフラグ
        /// </summary>
        private void BorderToolStripButton_Click(object sender, EventArgs e)
        {
            this.resultView.borderCheckBox.Checked = this.borderToolStripButton.Checked;
            // Boundary visibility is also stored as SITE_F, which settingToolStripButton_Click
            // later writes to the database.
            this.rvComponent.rowDrawInfo["SITE_F"] = this.borderToolStripButton.Checked;
            this.DrawResultImage();
        }

        /// <summary>
        /// Cmaxを表示レイヤーに描いて欲しいフラグ
        /// </summary>
        private void CmaxToolStripButton_Click(object sender, EventArgs e)
        {
            this.resultView.CmaxCheckBox.Checked = this.cmaxToolStripButton.Checked;
            this.DrawResultImage();
        }

        /// <summary>
        /// 発生源を表示レイヤーに描いて欲しいフラグ
        /// </summary>
        private void SourceToolStripButton_Click(object sender, EventArgs e)
        {
            this.resultView.sourceCheckBox.Checked = this.sourceToolStripButton.Checked;
            this.DrawResultImage();
        }

        /// <summary>
        /// 未検証領域を表示レイヤーに描いて欲しいフラグ 
        /// </summary>
        private void UnEvaluatedAreatoolStripButton_Click(object sender, EventArgs e)
        {
            this.resultView.unvaluatedCheckBox.Checked = this.unEvaluatedAreatoolStripButton.Checked;
            // The draw info may be absent, in which case only the checkbox and the bitmaps are
            // updated. The Cmax bitmap is regenerated before the redraw.
            if (this.rvComponent.rowDrawInfo != null)
            {
                this.rvComponent.rowDrawInfo["VALIDATION_F"] = this.unEvaluatedAreatoolStripButton.Checked;
            }
            /* cmax図作成ルーチンへ */
            this.rvComponent.makeCmaxBMP(
                this.resultView.CmaxValTextBox, this.resultView.CmaxUnitLabel, this.resultView.bgGroupBoxBox.Checked);
            this.DrawResultImage();
        }

        /// <summary>
        /// コンタ図を表示レイヤーに描いて欲しいフラグ
        /// </summary>
        private void ContourToolStripButton_Click(object sender, EventArgs e)
        {
            this.resultView.contourGroupBox.Checked = this.contourToolStripButton.Checked;
            // The contour group box is enabled only while contours are shown.
            this.resultView.contourGroupBox.Enabled = this.contourToolStripButton.Checked;
            this.DrawResultImage();
        }

        /// <summary>
        /// バックグラウンドを表示レイヤーに描いて欲しいフラグ
        /// </summary>
        private void BGtoolStripButton_Click(object sender, EventArgs e)
        {
            // The panel's background button is usable only while the background is shown. The
            // redraw happens inside UpdateBackGroundValue.
            this.resultView.bgGroupBoxBox.Checked = this.bgToolStripButton.Checked;
            this.resultView.BGButton.Enabled = this.bgToolStripButton.Checked;
            this.UpdateBackGroundValue();
        }

        /// <summary>
        /// バックグラウンド濃度の調整
        /// </summary>
        private void UpdateBackGroundValue()
        {
            if (this.resultView.bgTextBox.Text.Trim() == "")
            {
                this.resultView.bgTextBox.Text = "0";
            }
            Double bgConc = Convert.ToDouble(this.resultView.bgTextBox.Text.Trim());
            if (this.bgToolStripButton.Checked == true)
            {
                // The background contour is rebuilt only when the background is shown and the
                // value differs from the stored one, for example 0.02 against 0.01. The Cmax
                // values and the per-source list are refreshed every time.
                if (bgConc != this.rvComponent.dbBGconc)
                {
                    this.rvComponent.ResetBGContour(
                        bgConc, this.resultView.bgGroupBoxBox.Checked);
                }
            }
            this.rvComponent.ResetCmaxValue(
                this.resultView.CmaxValTextBox, this.resultView.bgGroupBoxBox.Checked);
            this.resultView.ResetEachSourceListView();

            this.DrawResultImage();
        }

        /// <summary>
        /// スケールバーを表示レイヤーに描いて欲しいフラグ
        /// </summary>
        private void scaleToolStripButton_Click(object sender, EventArgs e)
        {
            this.resultView.scaleBarCheckBox.Checked = this.scaleToolStripButton.Checked;
            // The scale bitmap is regenerated only when the bar is turned on, for a quarter of the
            // picture width at 100%. For example, a width of 800 at 200% gives 800 / 200 * 100 / 4
            // = 100.
            if (scaleToolStripButton.Checked)
            {
                this.rvComponent.makeScaleBMP(
                 Convert.ToInt32(this.MapPictureBox.Width
                  / this.MapPictureBox.intCurrentScalePercent * 100) / 4);
            }
            this.DrawResultImage();
        }

        /// <summary>
        /// 凡例を表示レイヤーに描いて欲しいフラグ
        /// </summary>
        private void legendToolStripButton_Click(object sender, EventArgs e)
        {
            this.resultView.legendCheckBox.Checked = this.legendToolStripButton.Checked;
            // LEGEND_F is updated when draw info exists. InitializeResultView reads the same flag
            // to set the legend's starting state.
            if (this.rvComponent.rowDrawInfo != null)
            {
                this.rvComponent.rowDrawInfo["LEGEND_F"] = this.legendToolStripButton.Checked;
            }
            this.DrawResultImage();
        }

        /// <summary>
        /// 描画設定画面を開く
        /// </summary>
        private void settingToolStripButton_Click(object sender, EventArgs e)
        {
            // The dialog edits the current draw-info row. On OK, the toolbar states for
            // unevaluated area, boundary and background are written into the row before it is
            // saved.
            DataRow row = this.rvComponent.dsResult.Tables["drawing_info"].NewRow();
            row = this.rvComponent.rowDrawInfo;
            using (ResultViewDetail_Control resultViewDetail_Control = new ResultViewDetail_Control(ref row))
            {
                if (resultViewDetail_Control.ShowDialog() == DialogResult.OK)
                {
                    this.rvComponent.rowDrawInfo["VALIDATION_F"] = this.unEvaluatedAreatoolStripButton.Checked;
                    this.rvComponent.rowDrawInfo["SITE_F"] = this.borderToolStripButton.Checked;
                    //バックグラウンド表示に設定されていたらツールボタンの状態をバックグラウンド表示にしておく
                    this.rvComponent.rowDrawInfo["BACK_GROUND"] = (this.bgToolStripButton.Checked) ? this.rvComponent.dbBGconc : 0;

                    try
                    {
                        // A failed database update is reported with its stack trace, and nothing
                        // is regenerated.
                        this.rvComponent.updateDrawInfoToDB();
                    }
                    catch (Exception ex)
                    {
                        MessageBoxComment.ErrorMessage(ex.Message + "\r\n" + ex.StackTrace);
                        return;
                    }

                    // The bitmaps are regenerated from the saved settings in this order: contour
                    // info, contour, background contour, Cmax, legend and scale bar. The image is
                    // then recomposed and the per-source list refreshed.
                    this.rvComponent.makeContourInfo(this.bgToolStripButton.Checked);
                    //makeScaleBMPの引数は現在の画像幅（現在の表示倍率を反映した横方向画素数）
                    //の4分の1で渡しているので注意する
                    this.rvComponent.makeContourBMP();
                    this.rvComponent.makeContourBMPBG();
                    this.rvComponent.makeCmaxBMP(
                        this.resultView.CmaxValTextBox, this.resultView.CmaxUnitLabel, this.bgToolStripButton.Checked);
                    this.rvComponent.makeLegendBMP();
                    this.rvComponent.makeScaleBMP(
                        Convert.ToInt32(this.MapPictureBox.Width
                        / this.MapPictureBox.intCurrentScalePercent * 100) / 4);
                    this.DrawResultImage();
                    this.resultView.ResetEachSourceListView();
                }
            }
        }
    }
}
