using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DALROTRA;
using Xunit;

[Collection("program")]
public class MapTests
{
    /// <summary>A new database with one selected project, loaded as the main window loads it.</summary>
    public static void SelectedProject()
    {
        Ui.FreshDatabase();
        var pc = new ProjectControl();
        using (Ui.Host(pc))
        {
            Ui.Run(Ui.Get<Button>(pc, "ProjectRegistrationButton").PerformClick, Ui.Type("P"));
            Ui.ClickItem(Ui.Get<ListView>(pc, "ProjectListView").Items[0]);
            Ui.Get<Button>(pc, "ProjectSelectButton").PerformClick();
        }
        ProjectInfo.ReadProjectData();
    }

    /// <summary>Runs the steps once the dialog's handler has returned, so the dialogs they open are answered too.</summary>
    public static DialogResult Later(Form f, System.Action steps)
    {
        f.BeginInvoke(steps);
        return DialogResult.None;
    }

    [Fact]
    public void RegisterMapScaleOriginAndAreaThenReopen()
    {
        SelectedProject();
        string png = Path.Combine(Path.GetTempPath(), "map-test.png");
        using (var bmp = new Bitmap(400, 300))
        {
            using (Graphics g = Graphics.FromImage(bmp)) g.Clear(Color.LightGreen);
            bmp.Save(png);
        }

        var mc = new MapControl();
        using (Ui.Host(mc))
        {
            mc.SelectRootNode();
            var messages = Ui.Run(Ui.Get<Button>(mc, "MapRegistrationButton").PerformClick,
                newMap => Later(newMap, () =>
                {
                    Ui.Get<TextBox>(newMap, "PathTextBox").Text = png;
                    Ui.Get<Button>(newMap, "NextButton").PerformClick();
                }),
                scale => Later(scale, () =>
                {
                    var ms = Ui.Get<MapScale>(scale, "mapScale");
                    var pb = Ui.Get<MapScalePicBox>(scale, "MapPictureBox").PictureBox3;
                    Ui.Mouse(pb, "Down", 50, 150);
                    Ui.Mouse(pb, "Move", 350, 150);
                    Ui.Mouse(pb, "Up", 350, 150);
                    Ui.Get<Button>(ms, "FinishButton").PerformClick();   // the distance is still empty
                    Ui.Get<TextBox>(ms, "DistanceTextBox").Text = "600";
                    Ui.Get<Button>(ms, "FinishButton").PerformClick();
                }),
                Ui.Answer(DialogResult.OK),
                origin =>
                {
                    var area = Ui.Get<MapOriginArea>(origin, "mapOriginArea");
                    area.OriginX = 100; area.OriginY = 50;
                    area.AreaX = 500; area.AreaY = 450;
                    Ui.Get<ToolStripButton>(origin, "SaveToolStripButton").PerformClick();
                    return DialogResult.OK;
                });
            Assert.Equal(new[] { "距離を指定してください。" }, messages.ToArray());
            Assert.Equal("地図（登録済）", Ui.Get<TreeView>(mc, "MapTreeView").Nodes[0].Text);
        }

        using (var again = new MapMake(MapType.MapOriginArea, "E"))
        {
            Assert.Equal(2.0, ProjectInfo.Scale, 6);
            Assert.Equal(new Size(400, 300), Ui.Get<MapScalePicBox>(again, "MapPictureBox").Picture1.Size);
            var area = Ui.Get<MapOriginArea>(again, "mapOriginArea");
            Assert.Equal(new[] { 100.0, 50.0, 500.0, 450.0 }, new[] { area.OriginX, area.OriginY, area.AreaX, area.AreaY });
            Assert.Equal(new[] { 400.0, 400.0 }, new[] { ProjectInfo.Width, ProjectInfo.Height });
        }
    }

    /// <summary>A selected project with a 400 x 300 map at 2 m a pixel, origin (100, 50), area 400 m x 300 m.</summary>
    public static void ProjectWithMap()
    {
        SelectedProject();
        using (var bmp = new Bitmap(400, 300)) ProjectInfo.SetMapImage(bmp);
        ProjectInfo.Scale = 2; ProjectInfo.X = 100; ProjectInfo.Y = 50; ProjectInfo.Width = 400; ProjectInfo.Height = 300;
        ProjectInfo.UpdateProjectData();
    }

    /// <summary>Draws the points on the map of an editing window, enters the texts and saves.</summary>
    static void DrawAndSave(MapMake mm, Point[] points, params string[] nameAndValues)
    {
        mm.Show();
        var register = Ui.Get<ToolStripButton>(mm, "RegisterToolStripButton");
        var pb = Ui.Get<MapScalePicBox>(mm, "MapPictureBox").PictureBox3;
        register.PerformClick();
        foreach (Point p in points) Ui.Mouse(pb, "Click", p.X, p.Y);
        register.PerformClick();
        var boxes = System.Linq.Enumerable.ToArray(System.Linq.Enumerable.OfType<TextBox>(Ui.All(mm)));
        for (int i = 0; i < nameAndValues.Length; i++) if (nameAndValues[i] != null) boxes[i].Text = nameAndValues[i];
        Ui.Get<ToolStripButton>(mm, "SaveToolStripButton").PerformClick();
    }

    [Fact]
    public void BuildingPointAndLineAreSavedAndReopenedOnTheMap()
    {
        ProjectWithMap();
        var corners = new[] { new Point(10, 10), new Point(60, 10), new Point(60, 40), new Point(10, 40) };
        using (var mm = new MapMake(MapType.Building, "", -1)) DrawAndSave(mm, corners, "B", "12");
        using (var mm = new MapMake(MapType.PointSource, "MapRegistrationButton", -1)) DrawAndSave(mm, new[] { new Point(30, 20) }, "S", null, null, "20", "3");
        using (var mm = new MapMake(MapType.LineSource, "MapRegistrationButton", -1)) DrawAndSave(mm, new[] { new Point(0, 100), new Point(200, 100) }, "L", "8");

        using (var mm = new MapMake(MapType.Building, "", 1))
        {
            Assert.Equal(corners, Ui.Get<Building>(mm, "build").pixcelCoordinate.ToArray());
            Assert.Equal("20.00, 280.00", Ui.Get<TextBox>(Ui.Get<Building>(mm, "build"), "CoordinateTextBox").Lines[0]);
        }
        using (var mm = new MapMake(MapType.PointSource, "MapEditButton", 1))
            Assert.Equal(new Point(30, 20), Ui.Get<PointSource>(mm, "pointSource").CurrentPoint);
        using (var mm = new MapMake(MapType.LineSource, "MapEditButton", 1))
            Assert.Equal(new[] { new Point(0, 100), new Point(200, 100) }, Ui.Get<LineSource>(mm, "lineSource").pixcelCoordinate.ToArray());
    }
}
