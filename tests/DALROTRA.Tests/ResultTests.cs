using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DALROTRA;
using Xunit;

[Collection("program")]
public class ResultTests
{
    /// <summary>Stored concentration (kg/m3) of the test case: a plume east of the stack at (250, 300); the road gives a quarter of it.</summary>
    public static double Conc(int x, int y, int sourceType = 0)
    {
        return 1e-6 * Math.Exp(-Math.Pow(x - 400, 2) / (2 * 150 * 150) - Math.Pow(y - 300, 2) / (2 * 60 * 60)) * new[] { 1, 0.75, 0.25 }[sourceType];
    }

    /// <summary>
    /// A new database with project "P" (400×300 map, 2 m a pixel), a 13×9 grid receptor every 50 m,
    /// one stack, one road and the short-term case "短期ケース" calculated: its results stored as the
    /// calculation stores them (sum over sources, all point sources and all line sources).
    /// </summary>
    private static void CalculatedCase()
    {
        Ui.FreshDatabase();
        byte[] png;
        using (var bmp = new Bitmap(400, 300))
        using (var ms = new MemoryStream())
        {
            using (Graphics g = Graphics.FromImage(bmp)) g.Clear(Color.Beige);
            bmp.Save(ms, ImageFormat.Png);
            png = ms.ToArray();
        }
        var sql = new List<string>
        {
            "INSERT INTO PROJECT (PROJECT_ID, PROJECT_NAME, SELECTED, MAP_WIDTH, MAP_HEIGHT, SCALE, X, Y, WIDTH, HEIGHT, MAP_IMAGE) VALUES (1, 'P', 1, 400, 300, 2, 0, 0, 800, 600, X'" + BitConverter.ToString(png).Replace("-", "") + "')",
            "INSERT INTO RECEPTOR VALUES (1, 1, 'グリッド', 1, 100, 100, 600, 400, 0, 12, 8, 0, '')",
            "INSERT INTO POINT_SOURCE VALUES (1, 1, '煙突', 250, 300, 30, 0, '')",
            "INSERT INTO LINE_SOURCE VALUES (1, 1, '道路', 10, '')",
            "INSERT INTO LS_DETAIL VALUES (1, 1, 1, 7, 1, '')",
            "INSERT INTO SIMULATION VALUES (1, 1, '短期ケース', 0, 'SO2', 64, 0, 0, NULL, NULL, '')",
            "INSERT INTO S_PARAMETER VALUES (1, 'RECEPTOR', '1', ''), (1, 'POINT_SOURCE', '1', ''), (1, 'LINE_SOURCE', '1', '')",
            "INSERT INTO PS_DETAIL VALUES (1, 1, 100, 3, 1, 0, 0, 0, 1, 100, 10, 0, 0, '')",
            "INSERT INTO RESULT VALUES (1, 1, 0, 0, '平均値', '')",
        };
        for (int x = 0; x <= 12; x++)
            for (int y = 0; y <= 8; y++)
            {
                int sq = x * 9 + y + 1, mx = 100 + 50 * x, my = 100 + 50 * y;
                sql.Add($"INSERT INTO RECEPTOR_COORDINATES VALUES (1, {sq}, {mx}, {my}, 1.5, 0, '', 1, '')");
                foreach (int type in new[] { 0, 1, 2 })
                    sql.Add($"INSERT INTO RESULT_DATA VALUES (1, 1, {type}, 0, 1, {sq}, {Conc(mx, my, type):R}, 0, 1, '')");
            }
        using (IDatabase db = Common.GetDbInstance())
        {
            db.ExecuteQueries(sql.ToArray());
            Common.WriteSettingValue(SettingItem.SelectedProjectID, 1, true);
            ProjectInfo.ReadProjectData();
            db.ExecuteNonQuery($"UPDATE SIMULATION SET RESULT_HASH = '{Common.CalculateSettingHash2(1, true)}'");
        }
    }

    /// <summary>Runs the action, answering OK to any message box it shows.</summary>
    private static void AnsweringAny(Action action)
    {
        using (var timer = new Timer { Interval = 50 })
        {
            timer.Tick += (o, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList().ForEach(f => f.DialogResult = DialogResult.OK);
            timer.Start();
            action();
        }
    }

    [Fact]
    public void ListShowsTheCaseCalculatedAndExportLeavesTheCalculationsList()
    {
        CalculatedCase();
        string file = Path.Combine(Common.ReadSettingValue(SettingItem.ResultFolder).ToString(), "P", "短期ケース", "短期ケース_全点源_計算リスト.txt");
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllText(file, "engine listing");
        var rc = new ResultControl();
        using (Ui.Host(rc))
        {
            TreeNode caseNode = Ui.Get<TreeView>(rc, "ResultTreeView").Nodes[0];
            Assert.Equal("短期ケース", caseNode.Text);
            Assert.Equal("平均値", caseNode.Nodes[0].Nodes[0].Text);
            caseNode.TreeView.SelectedNode = caseNode.Nodes[1].Nodes[0];
            Assert.Equal("全点源", caseNode.TreeView.SelectedNode.Text);
            // The list is handed to the program the system has for it (a failure is told in a message).
            AnsweringAny(Ui.Get<Button>(rc, "ResultOutputButton").PerformClick);
        }
        Assert.Equal("engine listing", File.ReadAllText(file));

        // A setting changed after the calculation is told in the list.
        using (IDatabase db = Common.GetDbInstance()) db.ExecuteNonQuery("UPDATE SIMULATION SET MOLAR_WEIGHT = 30");
        using (var again = new ResultControl())
            Assert.Equal("短期ケース（計算後設定が変更されています）", Ui.Get<TreeView>(again, "ResultTreeView").Nodes[0].Text);
    }

    /// <summary>The colour the map window shows at (460 m, 300 m), in the top level beside the peak's mark.</summary>
    private static Color Shown(Form map)
    {
        var shown = (Bitmap)Ui.Get<MapScalePicBox>(map, "MapPictureBox").PictureBox3.Image;
        return shown.GetPixel(shown.Width * 23 / 40, shown.Height / 2);
    }

    [Fact]
    public void MapRedrawsWithNewLevelsAndColourAfterANonNumericLevelIsRefused()
    {
        CalculatedCase();
        var rc = new ResultControl();
        var colours = new List<int>();
        var shown = new List<Color>();
        List<string> messages = null;
        using (Ui.Host(rc))
        {
            TreeView tree = Ui.Get<TreeView>(rc, "ResultTreeView");
            tree.SelectedNode = tree.Nodes[0].Nodes[0].Nodes[0];
            Ui.Run(Ui.Get<Button>(rc, "ResultViewButton").PerformClick, map =>
            {
                // The peak (400 m, 300 m) is pixel (200, 150) of the 400×300 map.
                var rvc = Ui.Get<ResultView_Component>(map, "rvComponent");
                colours.Add(rvc.bmpContour.GetPixel(200, 150).ToArgb() & 0xFFFFFF);
                shown.Add(Shown(map));
                Ui.Run(Ui.Get<ToolStripButton>(map, "settingToolStripButton").PerformClick, detail =>
                {
                    Button ok = Ui.Get<Button>(detail, "OKButton");
                    Ui.Get<RadioButton>(detail, "AbsRadioButton").Checked = true;
                    Ui.Get<TextBox>(detail, "level2TextBox").Text = "x";
                    messages = Ui.Run(ok.PerformClick, Ui.Answer(DialogResult.OK));
                    Assert.Equal(DialogResult.None, detail.DialogResult);
                    // Switching between relative and absolute with the refused text still in a box.
                    Ui.Get<RadioButton>(detail, "RelRadioButton").Checked = true;
                    Ui.Get<RadioButton>(detail, "AbsRadioButton").Checked = true;
                    string[] levels = { "0.01", "0.02", "0.05", "0.1", "0.2", "0.3" };
                    for (int i = 0; i < 6; i++) Ui.Get<TextBox>(detail, $"level{i + 1}TextBox").Text = levels[i];
                    Ui.Run(Ui.Get<Button>(detail, "color6Button").PerformClick, colour =>
                    {
                        Ui.Get<ColorDialog>(detail, "colorLevelDialog").Color = Color.Black;
                        return DialogResult.OK;
                    });
                    ok.PerformClick();
                    return DialogResult.OK;
                });
                colours.Add(rvc.bmpContour.GetPixel(200, 150).ToArgb() & 0xFFFFFF);
                shown.Add(Shown(map));
                // The stack has no results of its own: the code's message, the tick is taken back and the contour stays.
                ListViewItem stack = Ui.Get<ListView>(Ui.Get<ResultView>(map, "resultView"), "eachSourceListView").Items[0];
                messages.AddRange(Ui.Run(() => stack.Checked = true, Ui.Answer(DialogResult.OK)));
                Assert.False(stack.Checked);
                colours.Add(rvc.bmpContour.GetPixel(200, 150).ToArgb() & 0xFFFFFF);
                return DialogResult.Cancel;
            });
        }
        Assert.Equal(new[] { "コンター値には数値を入力してください。", "選択されているグリッド計算点が計算実行後に変更された\r\n可能性があります。コンターを表示できません。" }, messages.ToArray());
        // The fill is see-through: its colour without the alpha is the top level's, red before and black after.
        Assert.Equal(new[] { 0xFE0000, 0, 0 }, colours.ToArray());
        Assert.True(shown[0].R > 200 && shown[0].G < 200 && shown[1].R < 200, string.Join(",", shown));
        using (IDatabase db = Common.GetDbInstance())
        {
            var row = db.SelectUniqueRecord("SELECT VALUE_F, VALUE2, COLOR6 FROM DRAWING_INFO WHERE CASE_ID = 1 AND RESULT_ID = 1");
            Assert.Equal(new object[] { true, 0.02, Color.Black.ToArgb() }, new object[] { Convert.ToBoolean(row["VALUE_F"]), Convert.ToDouble(row["VALUE2"]), Convert.ToInt32(row["COLOR6"]) });
        }
    }

    [Fact]
    public void RestoreFromTheCaseMenuWritesTheListsIntoTheCaseFolder()
    {
        CalculatedCase();
        string folder = Path.Combine(Common.ReadSettingValue(SettingItem.ResultFolder).ToString(), "P", "短期ケース");
        if (Directory.Exists(folder)) Directory.Delete(folder, true);
        var rc = new ResultControl();
        using (Ui.Host(rc))
        {
            TreeView tree = Ui.Get<TreeView>(rc, "ResultTreeView");
            var at = new MouseEventArgs(MouseButtons.Right, 1, tree.Nodes[0].Bounds.X + 5, tree.Nodes[0].Bounds.Y + 5, 0);
            foreach (string what in new[] { "OnMouseDown", "OnMouseUp" })
                typeof(Control).GetMethod(what, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(tree, new object[] { at });
            ContextMenuStrip menu = Ui.Get<ContextMenuStrip>(rc, "ResultContextMenuStrip");
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(menu, new object[] { EventArgs.Empty });
            menu.Close();
        }
        // One list for each kind of source: a row per receptor with the stored value.
        foreach (var kind in new[] { new { Name = "全点源", Type = 1 }, new { Name = "全線源", Type = 2 } })
        {
            string[] lines = File.ReadAllLines(Path.Combine(folder, "短期ケース_" + kind.Name + "_計算リスト.txt"));
            Assert.Equal(1 + 13 * 9, lines.Length);
            Assert.Equal("計算点,X,Y,Z,平均値", lines[0]);
            Assert.Equal(",400,300,1.5," + Conc(400, 300, kind.Type).ToString("0.000000E+000"), lines[6 * 9 + 4 + 1]);
        }
    }
}
