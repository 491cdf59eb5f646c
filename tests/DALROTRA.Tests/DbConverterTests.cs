/*
 * Checks importing an older database: OldDatabase writes a SQLite file locked with
 * DBConverterForm's private password, builds its tables from the CREATE TABLE lines of the master
 * SQL file and fills in two projects, a building, a weather set and a substance. One test runs the
 * import from the main menu and checks the converted values; the other feeds a file of plain text
 * and checks that the working database file is left byte for byte as it was.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DALROTRA;
using Xunit;

[Collection("program")]
public class DbConverterTests
{
    /// <summary>An older database: the old tables (same layout), two projects, a building and a weather set.</summary>
    static string OldDatabase()
    {
        string path = Path.Combine(Path.GetTempPath(), "dalrotra-old-" + Guid.NewGuid().ToString("N") + ".sdf");
        // The password is a private static field, read by reflection so the test file uses the
        // same password.
        string password = (string)typeof(DBConverterForm).GetField("PASSWORD", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        byte[] image;
        using (var bmp = new Bitmap(8, 8))
        using (var ms = new MemoryStream())
        {
            // The old map image is an 8x8 PNG; the import is expected to turn it into JPEG.
            bmp.Save(ms, ImageFormat.Png);
            image = ms.ToArray();
        }
        string sqlFile = Path.Combine(Common.ReadSettingValue(SettingItem.ReadOnlyFolder).ToString(), Program.MasterSqlFile);
        using (var con = new SQLiteConnection($"Data Source={path};Password={password}"))
        using (var cmd = con.CreateCommand())
        {
            con.Open();
            // Only CREATE TABLE lines are taken from the master SQL file, so the old file has the
            // tables with no rows until the inserts below.
            foreach (string sql in File.ReadAllLines(sqlFile).Where(l => l.StartsWith("CREATE TABLE")).Concat(new[] {
                "INSERT INTO PROJECT (PROJECT_ID, PROJECT_NAME, MAP_WIDTH, MAP_HEIGHT, SCALE_F, SCALE, WIDTH, HEIGHT, MAP_IMAGE, UPDATE_DATE) VALUES (1, '旧A', 8, 8, 1, 2, 16, 16, @IMG, '2010/01/01')",
                "INSERT INTO PROJECT (PROJECT_ID, PROJECT_NAME, UPDATE_DATE) VALUES (2, '旧B', '2010/01/01')",
                "INSERT INTO BUILDING VALUES (1, 5, '建屋1', 10, 1, '2010/01/01')",
                "INSERT INTO BUILDING_COORDINATES VALUES (5, 1, 0, 1.5, 2.5, '2010/01/01')",
                "INSERT INTO LT_METEOROLOGY VALUES (3, '長期1', '局', ' 35,39.3 ', '139,45.0', 10, '2009-01-01', '2009-12-31', '', 3, '2010/01/01')",
                "INSERT INTO LTM_DATA VALUES (3, '2009-01-01', 1, 4, 2.5, 10, 0, 0, 1, 1, 4, '2010/01/01')",
                "INSERT INTO CHEMICAL_SUBSTANCE VALUES (1, '旧ベンゼン', 78, 0, '2010/01/01')" }))
            {
                cmd.CommandText = sql;
                cmd.Parameters.AddWithValue("@IMG", image);
                cmd.ExecuteNonQuery();
            }
        }
        return path;
    }

    [Fact]
    public void ImportFromTheMainWindowReplacesTheWorkingDatabase()
    {
        Ui.FreshDatabase();
        string old = OldDatabase();
        using (var main = new MainForm())
        {
            main.Show();
            ToolStripItem item = main.MainMenuStrip.Items.Cast<ToolStripItem>().First(i => i.Text == "旧版データの取り込み");
            var done = new List<string>();
            bool closed = false;
            Ui.Run(item.PerformClick, f =>
            {
                Ui.Get<TextBox>(f, "oldDBTextBox").Text = old;
                done = Ui.Run(Ui.Get<Button>(f, "ConvertButton").PerformClick, Ui.Answer(DialogResult.OK));
                // The converter window is expected to hide itself once the import ends.
                closed = !f.Visible;
                return DialogResult.OK;
            });
            Assert.Equal(new[] { "データの取り込みが終了しました。" }, done);
            Assert.True(closed);

            var list = Ui.Get<ListView>(Ui.All(main).OfType<ProjectControl>().Single(), "ProjectListView");
            // Both old projects appear in the project list, sorted here since the list order is
            // not checked.
            Assert.Equal(new[] { "旧A", "旧B" }, list.Items.Cast<ListViewItem>().Select(i => i.Text).OrderBy(n => n).ToArray());
        }
        using (IDatabase db = Common.GetDbInstance())
        {
            byte[] jpeg = (byte[])db.ExecuteScalar("SELECT MAP_IMAGE FROM PROJECT WHERE PROJECT_ID = 1");
            // 0xFF 0xD8 is the JPEG start-of-image marker.
            Assert.Equal(new byte[] { 0xFF, 0xD8 }, jpeg.Take(2).ToArray());
            Assert.Equal(2.5, db.ExecuteScalar("SELECT Y FROM BUILDING_COORDINATES WHERE BUILDING_ID = 5"));
            // The padded ' 35,39.3 ' is stored trimmed.
            Assert.Equal("35,39.3", db.ExecuteScalar("SELECT LATITUDE FROM LT_METEOROLOGY WHERE LTM_ID = 3"));
            Assert.Equal(1L, db.ExecuteScalar("SELECT COUNT(*) FROM LTM_DATA WHERE LTM_ID = 3"));
            // Substance 1 holds the working database's name, not the old row's name.
            Assert.Equal("ベンゼン", db.ExecuteScalar("SELECT SUBSTANCE_NAME FROM CHEMICAL_SUBSTANCE WHERE SUBSTANCE_ID = 1"));
        }
        // The imported project's map opens in the map window.
        Common.WriteSettingValue(SettingItem.SelectedProjectID, 1);
        ProjectInfo.ReadProjectData();
        // Project 1 is selected and read first; a non-null picture shows that the imported map
        // loads.
        using (var mm = new MapMake(MapType.MapOriginArea, "E"))
        {
            Assert.NotNull(Ui.Get<MapScalePicBox>(mm, "MapPictureBox").Picture1);
        }
    }

    [Fact]
    public void AFileThatIsNotADatabaseLeavesTheWorkingDatabase()
    {
        string path = Ui.FreshDatabase();
        string junk = Path.Combine(Path.GetTempPath(), "dalrotra-junk-" + Guid.NewGuid().ToString("N") + ".sdf");
        // 4096 'x' characters make a file that cannot be opened as a database.
        File.WriteAllText(junk, new string('x', 4096));
        byte[] before = File.ReadAllBytes(path);
        using (var f = new DBConverterForm())
        {
            f.Show();
            Ui.Get<TextBox>(f, "oldDBTextBox").Text = junk;
            var messages = Ui.Run(Ui.Get<Button>(f, "ConvertButton").PerformClick, Ui.Answer(DialogResult.OK));
            Assert.Contains("データベースファイルでは無いか", messages.Single());
        }
        // The working file is compared byte for byte with its copy taken before the attempt.
        Assert.Equal(before, File.ReadAllBytes(path));
    }
}
