/*
 * Builds a scrollable panel for the result map. It holds nine layer check boxes, the
 * maximum-concentration display, contour and background group boxes, a checkable source list and a
 * list of optional receptors. The constructor places controls from top to bottom using a running y
 * offset, then asks the ResultView_Component to build every layer bitmap and fill both lists.
 * Checking sources rebuilds the contour grid through the same component and raises ReDraw so the
 * host repaints. Changes to layers and group boxes are only passed on through events for the host
 * to handle.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using VBTools;

namespace DALROTRA
{
    /// <summary>
    /// 計算結果表示のパネル（表示レイヤーの選択、発生源ごとの寄与、任意計算点の濃度）
    /// </summary>
    public class ResultView : UserControl
    {
        /// <summary>
        /// レイヤーの表示チェックが変わったとき（sender は Tag を持つ CheckBox）
        /// </summary>
        public event EventHandler CheckBoxChanged;

        /// <summary>
        /// コンター・バックグラウンドのチェックが変わったとき（sender は GroupBoxWithCheckBox）
        /// </summary>
        public event EventHandler GroupBoxCheckBoxChanged;

        /// <summary>
        /// 表示する発生源が変わり、描き直しが必要なとき
        /// </summary>
        public event EventHandler ReDraw;

        public CheckBox mapCheckBox;
        public CheckBox buildCheckBox;
        public CheckBox sourceCheckBox;
        public CheckBox borderCheckBox;
        public CheckBox gridCheckBox;
        public CheckBox unvaluatedCheckBox;
        public CheckBox legendCheckBox;
        public CheckBox scaleBarCheckBox;
        public CheckBox CmaxCheckBox;
        public GroupBoxWithCheckBox contourGroupBox = new GroupBoxWithCheckBox();
        public GroupBoxWithCheckBox bgGroupBoxBox = new GroupBoxWithCheckBox();
        public TextBox bgTextBox = new TextBox();
        public Button BGButton = new Button();
        public TextBox CmaxValTextBox = new TextBox();
        public Label CmaxUnitLabel = new Label();
        public ListView OptionalReceptorListView = new ListView();

        private readonly ListView eachSourceListView = new ListView();
        private readonly ResultView_Component rvc;
        /// <summary>
        /// True while the constructor runs, and briefly while a check is undone, so the layer and
        /// list handlers ignore changes made by code.
        /// </summary>
        private bool initializing = true;

        /// <summary>
        /// コンストラクタ：結果表示の全レイヤーを作る
        /// </summary>
        /// <param name="rvc">結果表示の処理</param>
        /// <param name="pictureBoxWidth">地図表示の幅</param>
        /// <param name="currentScalePercent">表示倍率（％）</param>
        public ResultView(ResultView_Component rvc, int pictureBoxWidth, int currentScalePercent)
        {
            this.rvc = rvc;
            AutoScroll = true;
            int y = 10;
            // Each row pairs the Japanese label shown to the user with the Tag value that
            // CheckBoxChanged handlers read to identify the layer.
            string[,] layers = { { "地図", "Map" }, { "建屋", "Building" }, { "発生源", "Source" }, { "敷地境界", "BorderLine" },
                { "計算点", "Receptor" }, { "未検証領域", "UnValuated" }, { "凡例", "Legend" }, { "スケール", "Scale" }, { "最大着地濃度", "Cmax" } };
            CheckBox[] boxes = new CheckBox[layers.GetLength(0)];
            for (int i = 0; i < boxes.Length; i++)
            {
                // Even indexes go in the left column and odd ones 160 px to the right; y moves
                // down 24 px after every second box.
                boxes[i] = new CheckBox() { Text = layers[i, 0], Tag = layers[i, 1], Location = new Point(10 + i % 2 * 160, y), Width = 150 };
                boxes[i].CheckedChanged += (o, e) => { if (!initializing) CheckBoxChanged?.Invoke(o, e); };
                Controls.Add(boxes[i]);
                if (i % 2 == 1) y += 24;
            }
            y += 30;
            // The public fields are assigned by index, so they depend on the order of the layers
            // table above.
            mapCheckBox = boxes[0]; buildCheckBox = boxes[1]; sourceCheckBox = boxes[2]; borderCheckBox = boxes[3];
            gridCheckBox = boxes[4]; unvaluatedCheckBox = boxes[5]; legendCheckBox = boxes[6]; scaleBarCheckBox = boxes[7];
            CmaxCheckBox = boxes[8];

            Controls.Add(new Label() { Text = "最大着地濃度", Location = new Point(10, y + 3), Width = 90 });
            CmaxValTextBox.SetBounds(100, y, 130, 24);
            CmaxValTextBox.ReadOnly = true;
            CmaxUnitLabel.SetBounds(235, y + 3, 100, 24);
            Controls.AddRange(new Control[] { CmaxValTextBox, CmaxUnitLabel });
            y += 32;

            contourGroupBox.LabelText = "コンター";
            contourGroupBox.Tag = "Contour";
            contourGroupBox.SetBounds(10, y, 320, 40);
            bgGroupBoxBox.LabelText = "バックグラウンド濃度";
            bgGroupBoxBox.Tag = "BackGround";
            bgGroupBoxBox.SetBounds(10, y + 46, 320, 60);
            bgTextBox.SetBounds(10, 25, 150, 24);
            BGButton.SetBounds(170, 24, 80, 26);
            BGButton.Text = "反映";
            bgGroupBoxBox.Controls.AddRange(new Control[] { bgTextBox, BGButton });
            Controls.AddRange(new Control[] { contourGroupBox, bgGroupBoxBox });
            // The group box itself is passed as sender so that handlers can tell contour from
            // background.
            contourGroupBox.CheckBoxClicked += (o, e) => GroupBoxCheckBoxChanged?.Invoke(contourGroupBox, e);
            bgGroupBoxBox.CheckBoxClicked += (o, e) => GroupBoxCheckBoxChanged?.Invoke(bgGroupBoxBox, e);
            // Pressing 反映 raises the same event, with the same sender, as toggling the background
            // box, so the host handles both through one path.
            BGButton.Click += (o, e) => GroupBoxCheckBoxChanged?.Invoke(bgGroupBoxBox, e);
            y += 116;

            Controls.Add(new Label() { Text = "発生源（チェックした発生源の寄与を表示）", Location = new Point(10, y), Width = 320 });
            SetListView(eachSourceListView, new[] { "名称", "種類", "排出量", "単位", "稼動パターン" }, 10, y + 22, 160);
            eachSourceListView.CheckBoxes = true;
            eachSourceListView.ItemChecked += new ItemCheckedEventHandler(eachSourceListView_ItemChecked);
            y += 190;
            Controls.Add(new Label() { Text = "任意計算点", Location = new Point(10, y), Width = 320 });
            SetListView(OptionalReceptorListView, new[] { "計算点", "濃度" }, 10, y + 22, 160);

            // The bitmaps are built in a fixed order, with the contour grid made before the
            // contour, unevaluated-area and maximum bitmaps that follow it.
            rvc.makeMapBMP();
            // If no map bitmap was produced, a blank one the size of the clip area (at least 1×1
            // pixel) takes its place.
            if (rvc.bmpMap == null) rvc.bmpMap = new Bitmap(Math.Max(1, rvc.intClipWidth), Math.Max(1, rvc.intClipHeight));
            rvc.makeGridBMP();
            rvc.makeBuildingBMP();
            rvc.makeBoundaryBMP();
            rvc.makeSourceBMP();
            // Type 0 and ID 0 select the total over all sources, which is the same pair
            // GetCheckedSources returns when nothing is checked.
            rvc.makeContourGrid(new int[] { 0 }, new int[] { 0 });
            rvc.makeContourInfo(bgGroupBoxBox.Checked);
            rvc.makeContourBMP();
            rvc.makeContourBMPBG();
            rvc.makeUnEvaluateBMP();
            rvc.makeCmaxBMP(CmaxValTextBox, CmaxUnitLabel, bgGroupBoxBox.Checked);
            rvc.makeLegendBMP();
            // The division is integer division. A width of 800 at 150 % gives 800/150 = 5, then 5
            // × 100 = 500, then 500 / 4 = 125.
            rvc.makeScaleBMP(Convert.ToInt32(pictureBoxWidth / currentScalePercent * 100) / 4);
            rvc.setSourceListView(eachSourceListView);
            rvc.setOptionalReceptorListView(OptionalReceptorListView, bgGroupBoxBox.Checked);
            initializing = false;
        }

        private void SetListView(ListView lv, string[] columns, int x, int y, int height)
        {
            lv.View = View.Details;
            lv.FullRowSelect = true;
            lv.SetBounds(x, y, 320, height);
            // The columns share the 320 px width equally, for example 64 px each for five columns.
            foreach (string c in columns) lv.Columns.Add(c, 320 / columns.Length);
            Controls.Add(lv);
        }

        /// <summary>
        /// チェックした発生源（なければ全発生源の合計）の種類とIDを取り出す
        /// </summary>
        private void GetCheckedSources(out int[] ids, out int[] types)
        {
            List<int> idList = new List<int>(), typeList = new List<int>();
            foreach (ListViewItem item in eachSourceListView.CheckedItems)
            {
                idList.Add(Convert.ToInt32(item.Tag));
                // The item Tag holds the source ID, and the text of the second column gives the
                // type: 点源 gives 1, anything else gives 2.
                typeList.Add(item.SubItems[1].Text == "点源" ? 1 : 2);
            }
            // With nothing checked, a single 0/0 pair means all sources combined.
            if (idList.Count == 0)
            {
                idList.Add(0);
                typeList.Add(0);
            }
            ids = idList.ToArray();
            types = typeList.ToArray();
        }

        /// <summary>
        /// 発生源の選択が変わったら、その寄与でコンターと任意計算点の濃度を作り直す
        /// </summary>
        private void eachSourceListView_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (initializing) return;
            int[] ids, types;
            GetCheckedSources(out ids, out types);
            // The grid flag is saved so that a selection which produces no grid can be told apart
            // from one that already had none.
            bool existGrid = rvc.blExistGrid;
            rvc.makeContourGrid(ids, types);
            if (existGrid && !rvc.blExistGrid)
            {
                // 結果の無い発生源の選択は取り消し、元の選択で作り直す
                rvc.blExistGrid = existGrid;
                // Setting initializing keeps the uncheck below from re-entering this handler.
                initializing = true;
                e.Item.Checked = false;
                initializing = false;
                GetCheckedSources(out ids, out types);
                rvc.makeContourGrid(ids, types);
            }
            rvc.makeContourBMP();
            rvc.makeContourBMPBG();
            // Unlike in the constructor, the unevaluated-area bitmap here is built for the chosen
            // sources.
            rvc.makeUnEvaluateBMP(ids, types);
            rvc.makeCmaxBMP(CmaxValTextBox, CmaxUnitLabel, bgGroupBoxBox.Checked);
            ResetEachSourceListView();
            ReDraw?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// バックグラウンドや設定の変更後に、任意計算点の濃度を選択中の発生源で表示し直す
        /// </summary>
        public void ResetEachSourceListView()
        {
            int[] ids, types;
            GetCheckedSources(out ids, out types);
            // A leading type 0 means no source is checked, so the overload for all sources is
            // used.
            if (types[0] == 0)
            {
                rvc.setOptionalReceptorListView(OptionalReceptorListView, bgGroupBoxBox.Checked);
            }
            else
            {
                rvc.setOptionalReceptorListView(OptionalReceptorListView, types, ids, bgGroupBoxBox.Checked);
            }
        }
    }
}
