/*
 * Places a point source and a line source in a case through the case panel, and imports point and
 * line sources from user CSV files. The first test checks emissions per case, the running pattern,
 * editing, deleting from a case and copying, reading back from the database and from reopened
 * panels. The second checks that Shift-JIS and UTF-8 files load, that a malformed file is refused,
 * that the conversion value moves the X coordinates and that sources without emissions in another
 * case cannot be ticked. ProjectWithMapAndCase gives both tests a selected project with a 400 by
 * 300 map and case 1.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DALROTRA;
using Xunit;

[Collection("program")]
public class SourceTests
{
    /// <summary>A selected project with a 400 x 300 m map (1 m a pixel) and one case (CASE_ID 1).</summary>
    static int ProjectWithMapAndCase()
    {
        MapTests.SelectedProject();
        using (var bmp = new Bitmap(400, 300)) ProjectInfo.SetMapImage(bmp);
        ProjectInfo.ScaleFlag = true;
        ProjectInfo.Scale = 1;
        ProjectInfo.Width = 400;
        ProjectInfo.Height = 300;
        // Writes the scale and size to the database, then reads them back so that ProjectInfo
        // holds the stored values.
        ProjectInfo.UpdateProjectData();
        ProjectInfo.ReadProjectData();
        using (var db = Common.GetDbInstance())
        {
            db.ExecuteNonQuery(string.Format("INSERT INTO SIMULATION (PROJECT_ID, CASE_ID, CASE_NAME, TERM_F) VALUES ({0}, 1, 'C', 1)", ProjectInfo.ProjectID));
        }
        return ProjectInfo.ProjectID;
    }

    static string[][] Rows(PollutantControl p)
    {
        // Per row: the name, sub-items 2 to 4 (emission, unit and pattern, as the assertions read
        // them) and the tick as "True" or "False".
        return Ui.Get<ListView>(p, "PollutantListView").Items.Cast<ListViewItem>()
            .Select(i => new[] { i.Text, i.SubItems[2].Text, i.SubItems[3].Text, i.SubItems[4].Text, i.Checked.ToString() }).ToArray();
    }

    static void Set(Control panel, string name, string text)
    {
        Ui.Get<Control>(panel, name).Text = text;
    }

    static void Pick(ComboBox cb, string text)
    {
        // FindStringExact returns -1 when no item matches, which clears the selection rather than
        // throwing.
        cb.SelectedIndex = cb.FindStringExact(text);
    }

    [Fact]
    public void PlaceSourcesSetEmissionsAndPatternInACaseThenReopen()
    {
        int pid = ProjectWithMapAndCase();
        // A running pattern of its own, written through RunningPatternComponent.
        RunningPatternComponent.ReadRunningPatternDataSet(2);
        var pattern = RunningPatternComponent.dsPattern;
        pattern.Tables["RUNNING_PATTERN"].Rows.Add(2, "平日昼間", false, true, true, true, true, true, false, false);
        // The rate is 100 for hours 8 to 17 and 0 for the other hours, 24 comma-separated values
        // in all.
        pattern.Tables["RUNNING_RATE"].Rows.Add(2, 0, string.Join(",", Enumerable.Range(0, 24).Select(h => h >= 8 && h < 18 ? "100" : "0")));
        pattern.Tables["HOLIDAY"].Rows.Add(2, "2026/01/01");
        RunningPatternComponent.UpdateDB();

        var p = new PollutantControl(pid, 1);
        using (Ui.Host(p))
        {
            Button add = Ui.Get<Button>(p, "PollutantRegistrationButton");
            // Answering Yes to the first question leads to the point-source editor; answering No
            // on the second call leads to the line-source editor.
            Ui.Run(add.PerformClick, Ui.Answer(DialogResult.Yes), map =>
            {
                var ps = Ui.Get<PointSource>(map, "pointSource");
                Set(ps, "NameTextBox", "煙突"); Set(ps, "XTextBox", "100"); Set(ps, "YTextBox", "50");
                Set(ps, "HeightTextBox", "30"); Set(ps, "AltitudeTextBox", "5"); Set(ps, "VolumeTextBox", "12.5");
                Pick(Ui.Get<ComboBox>(ps, "UnitComboBox"), "kg/h");
                Pick(Ui.Get<ComboBox>(ps, "PatternComboBox"), "平日昼間");
                foreach (var n in new[] { "BoreTextBox", "GasTempTextBox", "GasSpeedTextBox", "GasVolumeTextBox" }) Set(ps, n, "1");
                ps.ClickSaveButton();
                return DialogResult.OK;
            });
            Ui.Run(add.PerformClick, Ui.Answer(DialogResult.No), map =>
            {
                var ls = Ui.Get<LineSource>(map, "lineSource");
                Set(ls, "NameTextBox", "道路"); Set(ls, "WidthTextBox", "10"); Set(ls, "VolumeTextBox", "3");
                var coords = Ui.Get<TextBox>(ls, "CoordinateTextBox");
                coords.Text = "0, 0\r\n100, 100\r\n200, 100";
                // Setting Text does not raise Validated, so OnValidated is invoked by reflection
                // to have the control take in the three points, which make two segments.
                typeof(Control).GetMethod("OnValidated", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(coords, new object[] { EventArgs.Empty });
                ls.ClickSaveButton();
                return DialogResult.OK;
            });
            var list = Ui.Get<ListView>(p, "PollutantListView");
            list.Items[0].Checked = true;
            list.Items[1].Checked = true;
        }

        // The road's own emission in a second case leaves the first case's row in place.
        var second = new PollutantControl(pid, 2);
        using (Ui.Host(second))
        {
            Ui.ClickItem(Ui.Get<ListView>(second, "PollutantListView").Items[1]);
            Ui.Run(Ui.Get<Button>(second, "PollutantEditButton").PerformClick, map =>
            {
                var ls = Ui.Get<LineSource>(map, "lineSource");
                Set(ls, "VolumeTextBox", "5");
                ls.ClickSaveButton();
                return DialogResult.OK;
            });
        }
        using (var db = Common.GetDbInstance())
        {
            // The road keeps one LS_DETAIL row per case: 3.0 from case 1 and 5.0 saved from case
            // 2.
            Assert.Equal("1:3.0 2:5.0", db.ExecuteScalar("SELECT group_concat(CASE_ID || ':' || VOLUME, ' ') FROM (SELECT * FROM LS_DETAIL ORDER BY CASE_ID)"));
        }

        var again = new PollutantControl(pid, 1);
        using (Ui.Host(again))
        {
            // The road's unit and pattern shown here were not chosen by the test.
            Assert.Equal(new[] { new[] { "煙突", "12.5", "kg/h", "平日昼間", "True" }, new[] { "道路", "3", "cm3/h", "終日稼働", "True" } }, Rows(again));
            // The editor opens with the stored values; a changed emission is saved.
            var list = Ui.Get<ListView>(again, "PollutantListView");
            Ui.ClickItem(list.Items[0]);
            string shown = null;
            Ui.Run(Ui.Get<Button>(again, "PollutantEditButton").PerformClick, map =>
            {
                var ps = Ui.Get<PointSource>(map, "pointSource");
                shown = string.Join(" ", new[] { "NameTextBox", "XTextBox", "VolumeTextBox", "UnitComboBox", "PatternComboBox" }.Select(n => Ui.Get<Control>(ps, n).Text));
                Set(ps, "VolumeTextBox", "20");
                ps.ClickSaveButton();
                return DialogResult.OK;
            });
            // The X coordinate is shown with two decimals, 100.00, while the emission keeps the
            // text as entered.
            Assert.Equal("煙突 100.00 12.5 kg/h 平日昼間", shown);
            Assert.Equal("20", Rows(again)[0][1]);
            // Deleting from the case drops only the road's emissions and tick; copying adds a source.
            Ui.ClickItem(list.Items[1]);
            Ui.Run(Ui.Get<Button>(again, "PollutantDeleteButton").PerformClick, Ui.Answer(DialogResult.OK));
            Ui.ClickItem(list.Items[0]);
            Ui.Get<Button>(again, "PollutantCopyButton").PerformClick();
            // After the copy, the list holds the stack, its copy and the road, which now has empty
            // emission fields and no tick.
            string[][] rows = Rows(again);
            Assert.Equal(new[] { "道路", "", "", "", "False" }, rows[2]);
            // The copy takes the stack's emission, unit and pattern but gets a different name.
            Assert.Equal(new[] { "20", "kg/h", "平日昼間" }, rows[1].Skip(1).Take(3).ToArray());
            Assert.NotEqual("煙突", rows[1][0]);
        }
        // Deleting from the case leaves the road's two segments in LS_COORDINATES.
        Assert.Equal(2, ResultComponent.GetLineSource().Tables["LS_COORDINATES"].Rows.Count);
        RunningPatternComponent.ReadRunningPatternDataSet(2);
        Assert.Equal("2026/01/01", RunningPatternComponent.dsPattern.Tables["HOLIDAY"].Rows[0]["DATE"]);
    }

    static string Csv(params string[] points)
    {
        // Each file starts with the source count, then each point's line, each followed by the
        // same fixed block of lines.
        return points.Length + "\r\n" + string.Concat(points.Select(p => p + "\r\n0,1,0.002,0,2.5,3000\r\n0,0,0\r\n100,0,0,0\r\n1.5,0,0,0\r\n1\r\n0.00001,0.00002\r\n"));
    }

    /// <summary>Imports a user source file through the case panel; returns the messages shown.</summary>
    static string[] Import(PollutantControl p, string path, string button = "PointSourceButton")
    {
        // The 1000 entered in the conversion dialog matches the assertions below, where each X is
        // 1000 larger than in the file and the line's Y values are as in the file.
        return Ui.Run(Ui.Get<Button>(p, "PollutantUserInputButton").PerformClick,
            select => { select.BeginInvoke((Action)Ui.Get<Button>(select, button).PerformClick); return DialogResult.None; },
            file =>
            {
                // The path goes into the first combo box that is not a drop-down list, then the
                // dialog's accept button is pressed.
                Ui.All(file).OfType<ComboBox>().First(c => c.DropDownStyle != ComboBoxStyle.DropDownList).Text = path;
                ((Button)file.AcceptButton).PerformClick();
                return DialogResult.OK;
            },
            convert => { Ui.All(convert).OfType<TextBox>().First().Text = "1000"; return DialogResult.OK; },
            Ui.Answer(DialogResult.OK)).ToArray();
    }

    [Fact]
    public void ImportPointSourcesFromShiftJisAndUtf8Files()
    {
        int pid = ProjectWithMapAndCase();
        string dir = Path.GetTempPath();
        string sjis = Path.Combine(dir, "sources-sjis.csv"), utf8 = Path.Combine(dir, "sources-utf8.csv"), bad = Path.Combine(dir, "sources-bad.csv");
        // Code page 932 is Shift-JIS; the UTF-8 file is written without a byte-order mark.
        File.WriteAllText(sjis, Csv("1,150,100,30,1.5,20,北煙突", "1,160,120,25,1.0,20,南煙突"), Encoding.GetEncoding(932));
        File.WriteAllText(utf8, Csv("1,170,130,20,1.0,20,東煙突"), new UTF8Encoding(false));
        File.WriteAllText(bad, Csv("1,abc,100,30,1.5,20,西煙突"), Encoding.GetEncoding(932));

        var p = new PollutantControl(pid, 1);
        using (Ui.Host(p))
        {
            Assert.Equal(new[] { "DBへの取り込みが完了しました" }, Import(p, sjis));
            Assert.Equal(new[] { "DBへの取り込みが完了しました" }, Import(p, utf8));
            // The X value "abc" makes the whole file refused with the format-error message.
            Assert.Equal(new[] { "入力ファイルの書式に誤りがあります。\r\n登録できません。" }, Import(p, bad));
            // The same path is reused for a valid line-source file: one road of three points,
            // which gives the two segments asserted below.
            File.WriteAllText(bad, "1\r\n0,10,国道,0.001\r\n3\r\n0,0\r\n100,0\r\n100,50\r\n", new UTF8Encoding(false));
            Assert.Equal(new[] { "DBへの取り込みが完了しました" }, Import(p, bad, "LineSourceButton"));
            Assert.Equal(new[] { "北煙突", "南煙突", "東煙突", "国道" }, Rows(p).Select(r => r[0]).ToArray());
            Assert.Equal("7200000", Rows(p)[0][1]);
        }
        var x = ResultComponent.GetPointSource().Tables["POINT_SOURCE"].Rows.Cast<System.Data.DataRow>().Select(r => Convert.ToDouble(r["X"]));
        Assert.Equal(new[] { 1150.0, 1160.0, 1170.0 }, x.ToArray());
        var segments = ResultComponent.GetLineSource().Tables["LS_COORDINATES"].Rows.Cast<System.Data.DataRow>().Select(r => string.Join(",", r.ItemArray.Skip(1).Take(5)));
        // Each segment string is columns 1 to 5 of its row: its number, then the start and end X
        // and Y.
        Assert.Equal(new[] { "1,1000,0,1100,0", "2,1100,0,1100,50" }, segments.ToArray());

        // In another case the sources have no emissions, so they cannot be ticked.
        var other = new PollutantControl(pid, 2);
        using (Ui.Host(other))
        {
            ListViewItem item = Ui.Get<ListView>(other, "PollutantListView").Items[0];
            // Ticking in case 2, where the sources have no emissions, is expected to show one
            // message and store nothing, as the S_PARAMETER count below checks.
            Assert.Equal(new[] { "この項目を選択するには「編集」ボタンをクリックして排出量を設定して下さい。" }, Ui.Run(() => item.Checked = true, Ui.Answer(DialogResult.OK)));
        }
        using (var db = Common.GetDbInstance())
        {
            Assert.Equal(0L, db.ExecuteScalar("SELECT count(*) FROM S_PARAMETER WHERE CASE_ID = 2"));
        }

        var mc = new MapControl();
        using (Ui.Host(mc))
        {
            TreeNode ps = Ui.Get<TreeView>(mc, "MapTreeView").Nodes.Find("PS", true)[0];
            // The map tree's PS node lists only the three imported point sources, not the road.
            Assert.Equal(new[] { "北煙突", "南煙突", "東煙突" }, ps.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
        }
    }
}
