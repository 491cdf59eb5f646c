/*
 * Registers a generated 400×300 image as a project's map through the map panel: a drawn line and a
 * distance set the scale, then an origin and area are saved. Reopening the map form must give back
 * the same picture size, scale, origin, area and derived size. SelectedProject is also used by
 * SourceTests to start from a selected project in a fresh database.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DALROTRA;
using Xunit;

/// <summary>
/// xUnit never runs tests of one collection in parallel; these tests share the database and the
/// static ProjectInfo values.
/// </summary>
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
        // Loads the selected project into the static ProjectInfo values that later steps read.
        ProjectInfo.ReadProjectData();
    }

    /// <summary>Runs the steps once the dialog's handler has returned, so the dialogs they open are answered too.</summary>
    public static DialogResult Later(Form f, System.Action steps)
    {
        // BeginInvoke posts the steps to the form's thread, so they run only after the current
        // handler has returned.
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
                    // The line spans 350 − 50 = 300 pixels; with the distance 600 entered below,
                    // this gives the scale 2.0 that is asserted on reopening.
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
            // Only the warning from the first finish is expected, so the second finish, with the
            // distance filled in, must pass.
            Assert.Equal(new[] { "距離を指定してください。" }, messages.ToArray());
            Assert.Equal("地図（登録済）", Ui.Get<TreeView>(mc, "MapTreeView").Nodes[0].Text);
        }

        using (var again = new MapMake(MapType.MapOriginArea, "E"))
        {
            Assert.Equal(2.0, ProjectInfo.Scale, 6);
            Assert.Equal(new Size(400, 300), Ui.Get<MapScalePicBox>(again, "MapPictureBox").Picture1.Size);
            var area = Ui.Get<MapOriginArea>(again, "mapOriginArea");
            Assert.Equal(new[] { 100.0, 50.0, 500.0, 450.0 }, new[] { area.OriginX, area.OriginY, area.AreaX, area.AreaY });
            // Width and height come from the saved origin and area: 500 − 100 = 400 and 450 − 50 =
            // 400.
            Assert.Equal(new[] { 400.0, 400.0 }, new[] { ProjectInfo.Width, ProjectInfo.Height });
        }
    }
}
