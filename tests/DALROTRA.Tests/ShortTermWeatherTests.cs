/*
 * Enters short-term weather sets through the weather panel and its form, by typed grid rows, by a
 * user CSV and by a cut from a long-term set, then checks the stored STM_DATA rows. Another test
 * checks that a wind direction above 360 is refused with nothing stored. A third checks that each
 * case keeps the set chosen for it. LongTermSet builds the long-term set LT1 that the cut and the
 * case choice read.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DALROTRA;
using Xunit;

[Collection("program")]
public class ShortTermWeatherTests
{
    static readonly Func<Form, DialogResult> ok = Ui.Answer(DialogResult.OK);

    static DataTable Query(string sql)
    {
        // Each query opens its own database connection and returns the first table of the result.
        using (IDatabase db = Common.GetDbInstance()) return db.SelectData(sql, "Table").Tables[0];
    }

    /// <summary>The short-term form filled in (name and grid rows), then the given button.</summary>
    static Func<Form, DialogResult> Fill(string button, string name, params string[][] rows)
    {
        return LongTermWeatherTests.Press(button, f =>
        {
            if (name != null) Ui.Get<TextBox>(f, "NameTextBox").Text = name;
            var grid = Ui.Get<DataGridView>(f, "STMDataGridView");
            // Each string array becomes one grid row: direction, speed, stability and rate, in the
            // column order the assertions read them.
            foreach (var r in rows) grid.Rows.Add(r);
        });
    }

    static void Click(Form f, string button, string name)
    {
        // A null name leaves the name box untouched, as for the CSV and cut buttons, which are
        // clicked before the name is typed.
        if (name != null) Ui.Get<TextBox>(f, "NameTextBox").Text = name;
        Ui.Get<Button>(f, button).PerformClick();
    }

    /// <summary>A long-term set of two days with stability from the engine stand-in.</summary>
    static void LongTermSet()
    {
        string[] files = LongTermWeatherTests.UserFiles();
        var ltm = new LongTermMeteorology();
        DataSet lds = MeteorologyComponent.LTMeteorologyDataSet(-1, true);
        // Each of the three reading steps must report success; a failure stops the test before any
        // short-term set is entered.
        Assert.True(ltm.ReadLongMeteorologyDateHourUserCSV(files[0], -1, ref lds, "10", 3, "LT1", new DateTime(2023, 7, 1), new DateTime(2023, 7, 2)));
        Assert.True(ltm.ReadLongMeteorologyUserCSV(files[1], ref lds, new ToolStripProgressBar()));
        using (Form f = new Form()) Assert.True(new LongMeteorologyStability().LongMetStability(lds, -1, true, f));
    }

    [Fact]
    public void EnterEditLoadAndCutShortTermSets()
    {
        Ui.FreshDatabase();
        LongTermSet();
        var mc = new MeteorologyControl(-1, 0);
        using (Ui.Host(mc))
        {
            var list = Ui.Get<ListView>(mc, "MeteorologyListView");
            Button add = Ui.Get<Button>(mc, "MeteorologyRegistrationButton");
            // The three rows are direction N at 2.0, direction 45 at 3.5 and a calm row at 0.3.
            Ui.Run(add.PerformClick, Fill("RegisterButton", "ST1", new[] { "N", "2.0", "DD", "100" }, new[] { "45", "3.5", "C", "100" }, new[] { "(無風)", "0.3", "F", "80" }), ok);
            Assert.Equal("ST1", list.Items[0].Text);

            // Reopen: the three rows come back; the second speed is changed.
            Ui.ClickItem(list.Items[0]);
            Ui.Run(Ui.Get<Button>(mc, "MeteorologyEditButton").PerformClick, LongTermWeatherTests.Press("RegisterButton", f =>
            {
                var grid = Ui.Get<DataGridView>(f, "STMDataGridView");
                Assert.Equal(new[] { "N", "45", "(無風)" }, grid.Rows.Cast<DataGridViewRow>().Take(3).Select(r => r.Cells[0].Value.ToString()).ToArray());
                grid.Rows[1].Cells[1].Value = "4.0";
            }), ok);
            DataTable rows = Query("SELECT * FROM STM_DATA ORDER BY STM_SQ");
            Assert.Equal(new[] { 2.0, 4.0, 0.3 }, rows.Rows.Cast<DataRow>().Select(r => Convert.ToDouble(r["WIND_SPEED"])).ToArray());
            // The stabilities entered as DD, C and F are expected to be stored as 4, 3 and 7.
            Assert.Equal(new[] { 4L, 3L, 7L }, rows.Rows.Cast<DataRow>().Select(r => Convert.ToInt64(r["STABILITY"])).ToArray());

            // From a user CSV: height, time [s], coefficient; count; direction, speed, stability, rate.
            string csv = Path.Combine(Path.GetTempPath(), "dalrotra-stm-" + Guid.NewGuid().ToString("N") + ".csv");
            File.WriteAllText(csv, "10,3600,0.2,\n2,,,\n90,2.5,4,100\n180,1.5,6,50\n");
            Ui.Run(add.PerformClick, f =>
            {
                // The clicks are posted with BeginInvoke so they run once the form's message loop
                // is going, not inside this handler.
                f.BeginInvoke(new Action(() => { Click(f, "CsvButton", null); Click(f, "RegisterButton", "ST2"); }));
                return DialogResult.None;
            }, LongTermWeatherTests.Pick(csv), ok);
            Assert.Equal(new[] { 90.0, 180.0 }, Query("SELECT WIND_DIRECTION2 FROM STM_DATA WHERE STM_ID = 2 ORDER BY STM_SQ").Rows.Cast<DataRow>().Select(r => Convert.ToDouble(r[0])).ToArray());

            // Cut hours 10 to 12 of 1 July from the long-term set.
            Ui.Run(add.PerformClick, f =>
            {
                Ui.Get<DateTimePicker>(f, "FromDateTimePicker").Value = new DateTime(2023, 7, 1, 10, 0, 0);
                Ui.Get<DateTimePicker>(f, "ToDateTimePicker").Value = new DateTime(2023, 7, 1, 12, 0, 0);
                f.BeginInvoke(new Action(() => { Click(f, "CutButton", null); Click(f, "RegisterButton", "ST3"); }));
                return DialogResult.None;
            }, ok);
            var cut = Query("SELECT WIND_SPEED, STABILITY FROM STM_DATA WHERE STM_ID = 3 ORDER BY STM_SQ");
            // The first stored day, hours 10 to 12 inclusive, gives three rows, matching the three
            // cut rows asserted below.
            var lt = Query("SELECT WIND_SPEED, STABILITY FROM LTM_DATA WHERE HOUR BETWEEN 10 AND 12 AND DATE = (SELECT MIN(DATE) FROM LTM_DATA) ORDER BY HOUR");
            Assert.Equal(3, cut.Rows.Count);
            // Only the stabilities are compared, as strings, row by row in hour order.
            Assert.Equal(lt.Rows.Cast<DataRow>().Select(r => r[1].ToString()), cut.Rows.Cast<DataRow>().Select(r => r[1].ToString()));
            Assert.Equal(new[] { "ST1", "ST2", "ST3" }, list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
        }
    }

    [Fact]
    public void WindDirectionOutOfRangeIsRefused()
    {
        Ui.FreshDatabase();
        using (var f = new ShortTermMetForm(-1))
        {
            // Direction 400 is above the 360 allowed; after the message is answered, the form is
            // closed by a posted Close so that ShowDialog returns.
            var msgs = Ui.Run(() => f.ShowDialog(), Fill("RegisterButton", "ST1", new[] { "400", "2.0", "DD", "100" }),
                g => { f.BeginInvoke(new Action(f.Close)); return DialogResult.OK; });
            Assert.StartsWith("1行目：風向", msgs[0]);
            Assert.Contains("360", msgs[0]);
        }
        // The refused registration leaves ST_METEOROLOGY empty.
        Assert.Equal(0, Query("SELECT * FROM ST_METEOROLOGY").Rows.Count);
    }

    [Fact]
    public void CasesKeepTheirChosenWeather()
    {
        Ui.FreshDatabase();
        LongTermSet();
        using (var f = new ShortTermMetForm(-1)) Ui.Run(() => f.ShowDialog(), Fill("RegisterButton", "ST1", new[] { "N", "2.0", "DD", "100" }), ok);
        // Case 1 has TERM_F 0 and case 2 has TERM_F 1; the first list item chosen in each is
        // expected to be ST1 and LT1 respectively.
        using (IDatabase db = Common.GetDbInstance())
            db.ExecuteQueries(new[] { "INSERT INTO SIMULATION (PROJECT_ID, CASE_ID, CASE_NAME, TERM_F) VALUES (1, 1, 'short', 0);",
                                      "INSERT INTO SIMULATION (PROJECT_ID, CASE_ID, CASE_NAME, TERM_F) VALUES (1, 2, 'long', 1);" });
        foreach (int caseID in new[] { 1, 2 })
        {
            var mc = new MeteorologyControl(1, caseID);
            using (Ui.Host(mc))
            {
                Ui.ClickItem(Ui.Get<ListView>(mc, "MeteorologyListView").Items[0]);
                Ui.Get<Button>(mc, "MeteorologySelectButton").PerformClick();
            }
        }
        // Reopened: each case shows its own choice.
        Assert.Equal("ST1", Ui.Get<TextBox>(new MeteorologyControl(1, 1), "SelectedMeteorologyTextBox").Text);
        // New panels read the choices back; each case shows its own set, not the one selected
        // last.
        Assert.Equal("LT1", Ui.Get<TextBox>(new MeteorologyControl(1, 2), "SelectedMeteorologyTextBox").Text);
    }
}
