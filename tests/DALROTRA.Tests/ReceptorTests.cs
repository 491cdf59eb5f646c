/*
 * Runs the receptor screens through the map form. Tests cover grid and optional-point entry, the
 * input checks, reopening each receptor for edit, deleting a point from the grid, keeping the
 * checked state per case, and importing points from a CSV. Box finds a text box inside the form's
 * Receptor control. Leave types into it and runs its validation, returning the one message shown.
 * Each test checks both the list on the control and the rows stored in RECEPTOR,
 * RECEPTOR_COORDINATES and S_PARAMETER.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DALROTRA;
using Xunit;

[Collection("program")]
public class ReceptorTests
{
    static ListView List(ReceptorControl rc)
    {
        return Ui.Get<ListView>(rc, "ReceptorListView");
    }

    static TextBox Box(Form mapMake, string name)
    {
        return Ui.Get<TextBox>(Ui.Get<Receptor>(mapMake, "receptor"), name);
    }

    /// <summary>Types into a box and leaves it; returns the message that the check shows.</summary>
    static string Leave(Form mapMake, string name, string text)
    {
        TextBox tb = Box(mapMake, name);
        tb.Text = text;
        // Calling OnValidating directly raises the box's Validating check without moving focus.
        // Single() fails the test unless exactly one message appears.
        var validate = typeof(Control).GetMethod("OnValidating", BindingFlags.Instance | BindingFlags.NonPublic);
        return Ui.Run(() => validate.Invoke(tb, new object[] { new CancelEventArgs() }), Ui.Answer(DialogResult.OK)).Single();
    }

    static DataTable Query(string sql)
    {
        using (IDatabase db = Common.GetDbInstance()) return db.SelectData(sql).Tables[0];
    }

    [Fact]
    public void GridAndOptionalPointsOnTheMapChosenInACase()
    {
        int pid = Ui.MapProject();
        using (IDatabase db = Common.GetDbInstance())
        {
            // Case 7 must exist in SIMULATION for the control opened on that case.
            db.ExecuteNonQuery("INSERT INTO SIMULATION (PROJECT_ID, CASE_ID, CASE_NAME, TERM_F) VALUES (1, 7, 'C', 0)");
        }
        var rc = new ReceptorControl(pid, 7);
        using (Ui.Host(rc))
        {
            Button add = Ui.Get<Button>(rc, "ReceptorRegistrationButton");
            Ui.Run(add.PerformClick, f =>
            {
                // A zero cell count is refused; the valid value is typed just after.
                Assert.Equal("Grid分割数（東西方向）には0より大きい整数を指定してください。", Leave(f, "GridNumberXTextBox", "0"));
                Box(f, "GridNumberXTextBox").Text = "4";
                Assert.Equal("Grid計算点の高さには0以上の数値を指定してください。", Leave(f, "GridHeightTextBox", "abc"));
                Box(f, "GridReceptorNameTextBox").Text = "G";
                Box(f, "OriginXTextBox").Text = "10";
                Box(f, "OriginYTextBox").Text = "20";
                Box(f, "AreaXTextBox").Text = "210";
                Box(f, "AreaYTextBox").Text = "170";
                Box(f, "GridNumberYTextBox").Text = "3";
                Box(f, "GridHeightTextBox").Text = "1.5";
                // Saving the grid, then returning OK, closes the first map dialog.
                Ui.Get<ToolStripButton>(f, "SaveToolStripButton").PerformClick();
                return DialogResult.OK;
            });
            Ui.Run(add.PerformClick, f =>
            {
                var r = Ui.Get<Receptor>(f, "receptor");
                Ui.Get<TabControl>(r, "ReceptorTabControl").SelectedIndex = 1;
                var register = Ui.Get<ToolStripButton>(f, "RegisterToolStripButton");
                // Register is pressed before and after each map click, so each click adds one
                // point. With this map, clicks at x=50 and 70 are stored as X=100 and 140.
                foreach (int x in new[] { 50, 70 })
                {
                    register.PerformClick();
                    Ui.ClickMap(f, x, 100);
                    register.PerformClick();
                }
                Box(f, "OptionReceptorNameTextBox").Text = "P";
                Box(f, "OptionHeightTextBox").Text = "1.2";
                Ui.Get<Button>(r, "OptionSaveButton").PerformClick();
                return DialogResult.OK;
            });
            Assert.Equal(new[] { "G", "P" }, List(rc).Items.Cast<ListViewItem>().Select(i => i.Text));
            // 50.00 is the cell size: a width of 210-10=200 over 4 cells, and a height of
            // 170-20=150 over 3 cells.
            Assert.Equal(new[] { "グリッド", "1.5", "50.00", "50.00" }, List(rc).Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(1).Select(s => s.Text));
            DataRow grid = Query("SELECT * FROM RECEPTOR WHERE RECEPTOR_NAME = 'G'").Rows[0];
            // GRID_WIDTH and GRID_HEIGHT are the area minus the origin: 210-10=200 and 170-20=150.
            Assert.Equal(new[] { 110.0, 120.0, 200.0, 150.0 }, new[] { "GRID_X", "GRID_Y", "GRID_WIDTH", "GRID_HEIGHT" }.Select(c => Convert.ToDouble(grid[c])));
            // A 4×3 grid has (4+1)×(3+1)=20 corner points, each stored at height 1.5.
            Assert.Equal(20, Query("SELECT * FROM RECEPTOR_COORDINATES WHERE RECEPTOR_NAME = 'Grid' AND Z = 1.5").Rows.Count);

            // Reopened, both are as entered.
            foreach (ListViewItem item in List(rc).Items)
            {
                item.Selected = true;
                Ui.Run(Ui.Get<Button>(rc, "ReceptorEditButton").PerformClick, f =>
                {
                    if (item.Text == "G")
                    {
                        Assert.Equal(new[] { "10", "20", "210", "170", "4", "3", "1.5" },
                            new[] { "OriginXTextBox", "OriginYTextBox", "AreaXTextBox", "AreaYTextBox", "GridNumberXTextBox", "GridNumberYTextBox", "GridHeightTextBox" }.Select(n => Box(f, n).Text));
                        // The stored origin bounds the area; a refused entry brings back the stored area.
                        Assert.Equal("計算原点の座標は計算範囲の座標より左下になければなりません［10.00以上］。", Leave(f, "AreaXTextBox", "5"));
                        // The refused entry is replaced by the stored area in two-decimal form.
                        Assert.Equal("210.00", Box(f, "AreaXTextBox").Text);
                    }
                    else
                    {
                        var r = Ui.Get<Receptor>(f, "receptor");
                        var points = r.dtOptional.Rows.Cast<DataRow>();
                        Assert.Equal(new[] { "100,100", "140,100" }, points.Select(p => p["X"] + "," + p["Y"]));
                        Assert.Equal("1.2", Box(f, "OptionHeightTextBox").Text);
                        // Sorted by X, largest first: the delete button of the top row removes that point.
                        DataGridView grid = Ui.Get<DataGridView>(r, "ReceptorDataGridView");
                        // After the descending sort, row 0 on screen is the X=140 point, while it
                        // is the second row in dtOptional.
                        grid.Sort(grid.Columns["X"], ListSortDirection.Descending);
                        // Column 4, row 0 is the delete cell of the top displayed row. Only
                        // 100,100 remaining shows the delete follows the sorted view, not the
                        // table order.
                        typeof(Receptor).GetMethod("ReceptorDataGridView_CellContentClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(r, new object[] { grid, new DataGridViewCellEventArgs(4, 0) });
                        Assert.Equal(new[] { "100,100" }, r.dtOptional.Rows.Cast<DataRow>().Select(p => p["X"] + "," + p["Y"]));
                    }
                    // Each edit dialog is closed with Cancel.
                    return DialogResult.Cancel;
                });
                item.Selected = false;
            }

            foreach (ListViewItem item in List(rc).Items) item.Checked = true;
        }
        // A new control on the same project and case shows whether the checks were kept.
        var again = new ReceptorControl(pid, 7);
        Ui.Run(() => MainForm.ShowPanel(again, "計算点"), f =>
        {
            Assert.All(List(again).Items.Cast<ListViewItem>(), i => Assert.True(i.Checked));
            Ui.Get<Button>(again, "ReceptorExitButton").PerformClick();
            return DialogResult.OK;
        });
        // One S_PARAMETER row per checked receptor is stored for case 7, two in all.
        Assert.Equal(2, Query("SELECT * FROM S_PARAMETER WHERE CASE_ID = 7 AND ITEM = 'RECEPTOR'").Rows.Count);
    }

    [Fact]
    public void ImportOptionalPointsFromAUserFile()
    {
        int pid = Ui.MapProject();
        string csv = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "bldrec-points.csv");
        // After the first line "1", each line is X, Y, a third value, the altitude, then a name.
        // Lines sharing a name become one receptor, so A gets two points and B one.
        System.IO.File.WriteAllLines(csv, new[] { "1", "150,160,1.5,3,A", "170,180,1.5,4,A", "190,200,2,5,B" });
        var rc = new ReceptorControl(pid, -1);
        using (Ui.Host(rc))
        {
            // The file dialog: its file name box, then Open; then "grid?" No, then the success message.
            Ui.Run(Ui.Get<Button>(rc, "ReceptorUserInputButton").PerformClick, f =>
            {
                // The file name box is the plain ComboBox, matched by exact type, whose text is
                // empty.
                Ui.All(f).OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.Text == "").Text = csv;
                Ui.All(f).OfType<Button>().Single(b => b.Text == "Open").PerformClick();
                return DialogResult.OK;
            }, Ui.Answer(DialogResult.No), Ui.Answer(DialogResult.OK));
            Assert.Equal(new[] { "A", "B" }, List(rc).Items.Cast<ListViewItem>().Select(i => i.Text));
        }
        var points = Query("SELECT RECEPTOR_NAME, X, Y, ALTITUDE FROM RECEPTOR_COORDINATES ORDER BY RECEPTOR_ID, RECEPTOR_SQ").Rows.Cast<DataRow>();
        // The fourth file column is stored as ALTITUDE, and points keep their file order within
        // each receptor.
        Assert.Equal(new[] { "A 150 160 3", "A 170 180 4", "B 190 200 5" }, points.Select(r => string.Join(" ", r.ItemArray)));
    }
}
