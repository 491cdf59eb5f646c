/*
 * Drives the map and building panels through their WinForms controls: outlines drawn on the map
 * are saved, reopened, edited by typed coordinates and deleted, then a case's choice of building
 * is checked to persist and to reach the engine input file. Press, Node and Draw turn tree
 * selections, clicks and dialog handling into steps for Ui.Run, and Query reads the database to
 * check what was stored. The static messages field carries the text caught inside Draw's handler
 * back to the test body.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DALROTRA;
using Xunit;

/// <summary>
/// Tests in the "program" collection run one at a time, as they share the database and settings.
/// </summary>
[Collection("program")]
public class BuildingTests
{
    static System.Collections.Generic.List<string> messages;

    /// <summary>
    /// The node is selected before the click, so the button works on that category or item.
    /// </summary>
    static void Press(MapControl mc, TreeNode node, string button)
    {
        Ui.Get<TreeView>(mc, "MapTreeView").SelectedNode = node;
        Ui.Get<Button>(mc, button).PerformClick();
    }

    /// <summary>
    /// With a name, Single fails the test unless exactly one child of the category has that text.
    /// </summary>
    static TreeNode Node(MapControl mc, int category, string name = null)
    {
        TreeNode n = Ui.Get<TreeView>(mc, "MapTreeView").Nodes[category];
        return name == null ? n : n.Nodes.Cast<TreeNode>().Single(c => c.Text == name);
    }

    /// <summary>
    /// Draws an outline by clicks (pixels of the display area), names it and saves; without a
    /// name, answers the message that ends the drawing and leaves it in messages.
    /// </summary>
    static Func<Form, DialogResult> Draw(string name, string height, params int[] xy)
    {
        // The first register click starts the outline, each pair of numbers becomes one map click,
        // and the second click ends it; when that click is refused with a message, the message is
        // answered with OK and kept, and Cancel is returned.
        return f =>
        {
            var register = Ui.Get<ToolStripButton>(f, "RegisterToolStripButton");
            register.PerformClick();
            for (int i = 0; i < xy.Length; i += 2) Ui.ClickMap(f, xy[i], xy[i + 1]);
            if (name == null)
            {
                messages = Ui.Run(register.PerformClick, Ui.Answer(DialogResult.OK));
                return DialogResult.Cancel;
            }
            register.PerformClick();
            var b = Ui.Get<Building>(f, "build");
            Ui.Get<TextBox>(b, "NameTextBox").Text = name;
            Ui.Get<TextBox>(b, "HeightTextBox").Text = height;
            Ui.Get<ToolStripButton>(f, "SaveToolStripButton").PerformClick();
            return DialogResult.OK;
        };
    }

    static DataTable Query(string sql)
    {
        using (IDatabase db = Common.GetDbInstance()) return db.SelectData(sql).Tables[0];
    }

    [Fact]
    public void DrawEditDeleteBuildingsAndChooseOneForACase()
    {
        int pid = Ui.MapProject();
        var mc = new MapControl();
        using (Ui.Host(mc))
        {
            Ui.Run(() => Press(mc, Node(mc, 1), "MapRegistrationButton"), Draw("B1", "10", 20, 20, 60, 20, 60, 50, 20, 50));
            Ui.Run(() => Press(mc, Node(mc, 1), "MapRegistrationButton"), Draw("B2", "20", 100, 80, 140, 80, 140, 120, 100, 120));
            // Category 2 accepts three vertices and an empty height, while the next outline, two
            // vertices under category 1, is refused.
            Ui.Run(() => Press(mc, Node(mc, 2), "MapRegistrationButton"), Draw("S", "", 5, 5, 190, 5, 190, 145));
            // Too few vertices: the code's message, and nothing is saved.
            Ui.Run(() => Press(mc, Node(mc, 1), "MapRegistrationButton"), Draw(null, null, 5, 5, 30, 5));
            Assert.Equal("建屋を設定するには4つ以上の頂点を指定して下さい。", messages.Single());
            Assert.Equal(new[] { "B1", "B2" }, Node(mc, 1).Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal("S", Node(mc, 2).Nodes[0].Text);

            // Reopen B1: its outline is where it was clicked, B2 is drawn on the map; one vertex typed.
            Ui.Run(() => Press(mc, Node(mc, 1, "B1"), "MapEditButton"), f =>
            {
                var b = Ui.Get<Building>(f, "build");
                Assert.Equal(new[] { new Point(20, 20), new Point(60, 20), new Point(60, 50), new Point(20, 50) }, b.pixcelCoordinate);
                // Pixel (120, 100) lies inside B2's outline, clicked from (100, 80) to (140, 120),
                // so gray there shows B2 drawn on the map.
                Assert.Equal(Color.Gray.ToArgb(), ((Bitmap)Ui.Get<MapScalePicBox>(f, "MapPictureBox").Picture1).GetPixel(120, 100).ToArgb());
                var text = Ui.Get<TextBox>(b, "CoordinateTextBox");
                // Pixel (20, 20) shows as 40.00, 260.00, and 30.00, 270.00 maps back to pixel (15,
                // 15): two units per pixel, with the y value rising as the pixel row falls.
                Assert.StartsWith("40.00, 260.00", text.Text);
                text.Text = text.Text.Replace("40.00, 260.00", "30.00, 270.00");
                // OnValidated is protected, so reflection raises Validated without moving focus
                // out of the box.
                typeof(Control).GetMethod("OnValidated", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(text, new object[] { EventArgs.Empty });
                Assert.Equal(new Point(15, 15), b.pixcelCoordinate[0]);
                Ui.Get<ToolStripButton>(f, "SaveToolStripButton").PerformClick();
                return DialogResult.OK;
            });
            // B1 is building 1; its first stored vertex at CONVERT_F = 0 is 130, 370, each 100
            // above the typed 30.00, 270.00.
            var first = Query("SELECT X, Y FROM BUILDING_COORDINATES WHERE BUILDING_ID = 1 AND CONVERT_F = 0 AND BUILDING_SQ = 1").Rows[0];
            Assert.Equal(new[] { 130.0, 370.0 }, new[] { Convert.ToDouble(first["X"]), Convert.ToDouble(first["Y"]) });

            Ui.Run(() => Press(mc, Node(mc, 1, "B2"), "MapDeleteButton"), Ui.Answer(DialogResult.Yes));
            Assert.Equal("B1", Node(mc, 1).Nodes.Cast<TreeNode>().Single().Text);
        }

        // A case chooses B1; the choice stands when the panel is opened again, and the engine input has it.
        using (IDatabase db = Common.GetDbInstance())
        {
            db.ExecuteNonQuery("INSERT INTO SIMULATION (PROJECT_ID, CASE_ID, CASE_NAME, TERM_F) VALUES (1, 7, 'C', 0)");
        }
        var bc = new buildingControl(pid, 7);
        using (Ui.Host(bc))
        {
            ListView list = Ui.Get<ListView>(bc, "BuildingListView");
            Ui.ClickItem(list.Items.Cast<ListViewItem>().Single());
            // Copy adds a second item; it is selected and deleted with Yes, so only B1 is left to
            // check.
            Ui.Get<Button>(bc, "BuildingCopyButton").PerformClick();
            Ui.ClickItem(list.Items[1]);
            Ui.Run(Ui.Get<Button>(bc, "BuildingDeleteButton").PerformClick, Ui.Answer(DialogResult.Yes));
            list.Items.Cast<ListViewItem>().Single(i => i.Text == "B1").Checked = true;
        }
        var again = new buildingControl(pid, 7);
        Ui.Run(() => MainForm.ShowPanel(again, "建屋"), f =>
        {
            Assert.True(Ui.Get<ListView>(again, "BuildingListView").Items[0].Checked);
            Ui.Get<Button>(again, "BuildingExitButton").PerformClick();
            return DialogResult.OK;
        });
        MakeBuildingFile.MakeBuilding2(7);
        string[] lines = File.ReadAllLines(Path.Combine(Common.ReadSettingValue(SettingItem.TmpFolder).ToString(), "building.in.csv"));
        // The first line starts with 1 for the one chosen building and pads to seven fields; B1's
        // row also has seven fields and ends with its height, 10.
        Assert.Equal("1,,,,,,", lines[0]);
        Assert.Equal(7, lines[1].Split(',').Length);
        Assert.EndsWith(",10", lines[1]);
    }
}
