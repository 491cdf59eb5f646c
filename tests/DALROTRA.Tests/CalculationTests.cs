/*
 * Runs whole calculations from the case page and checks what the engines leave in the database and
 * the temporary input files. ShortTermCase rebuilds the database with one project and one case,
 * wired by S_PARAMETER rows to a stack, a building, a road, weather and a grid plus two single
 * receptor points; its flags leave out the receptor choice or switch the case to long-term
 * weather. Each test then presses the calculation button on a SimulationDetailControl and reads
 * the results back through Scalar.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DALROTRA;
using Xunit;

[Collection("program")]
public class CalculationTests
{
    /// <summary>
    /// A project with one short-term case: a stack at the origin (360 kg/h) with a building beside it, a road
    /// south of it, a 3x3 grid and two points east (downwind) and west (upwind), three west winds.
    /// </summary>
    static void ShortTermCase(bool receptors, bool longTerm = false)
    {
        Ui.FreshDatabase();
        Common.WriteSettingValue(SettingItem.SelectedProjectID, 1, true);
        // Every row gets the current time as a quoted literal in its last value.
        string d = "'" + DateTime.Now + "'";
        // The grid row asks for 3 by 3 points, listed as RECEPTOR_COORDINATES 1 to 9 over x -300
        // to 900 and y -300 to 300; with the east and west points that makes 11.
        var q = new[]
        {
            "INSERT INTO PROJECT (PROJECT_ID, PROJECT_NAME) VALUES (1, 'P')",
            "INSERT INTO SIMULATION VALUES (1, 1, '短期', " + (longTerm ? 1 : 0) + ", 'ベンゼン', 78.11, 0, 0, NULL, NULL, " + d + ")",
            "INSERT INTO POINT_SOURCE VALUES (1, 1, '煙突', 0, 0, 30, 0, " + d + ")",
            "INSERT INTO PS_DETAIL VALUES (1, 1, 360, 4, 1, 1, 0, 0, 1.5, 150, 12, 0, 0, " + d + ")",
            "INSERT INTO BUILDING VALUES (1, 1, '建屋', 20, 15, " + d + ")",
            "INSERT INTO BUILDING_COORDINATES VALUES (1, 1, 1, 20, 10, " + d + "), (1, 2, 1, 50, 10, " + d + ")",
            "INSERT INTO LINE_SOURCE VALUES (1, 1, '道路', 10, " + d + ")",
            "INSERT INTO LS_COORDINATES VALUES (1, 1, -200, -150, 200, -150, " + d + ")",
            "INSERT INTO LS_DETAIL VALUES (1, 1, 1, 7, 1, " + d + ")",
            "INSERT INTO RECEPTOR VALUES (1, 1, 'グリッド', 1, -300, -300, 900, 600, 1, 3, 3, 0, " + d + "), (1, 2, '東', 0, 0, 0, 0, 0, 0, 0, 0, 0, " + d + "), (1, 3, '西', 0, 0, 0, 0, 0, 0, 0, 0, 0, " + d + ")",
            "INSERT INTO RECEPTOR_COORDINATES VALUES (1, 1, -300, -300, 1.5, 0, 'グリッド', 1, " + d + "), (1, 2, 300, -300, 1.5, 0, 'グリッド', 1, " + d + "), (1, 3, 900, -300, 1.5, 0, 'グリッド', 1, " + d + ")," +
            " (1, 4, -300, 0, 1.5, 0, 'グリッド', 1, " + d + "), (1, 5, 300, 0, 1.5, 0, 'グリッド', 1, " + d + "), (1, 6, 900, 0, 1.5, 0, 'グリッド', 1, " + d + ")," +
            " (1, 7, -300, 300, 1.5, 0, 'グリッド', 1, " + d + "), (1, 8, 300, 300, 1.5, 0, 'グリッド', 1, " + d + "), (1, 9, 900, 300, 1.5, 0, 'グリッド', 1, " + d + ")," +
            " (2, 1, 600, 0, 1.5, 0, '東', 1, " + d + "), (3, 1, -600, 0, 1.5, 0, '西', 1, " + d + ")",
            "INSERT INTO ST_METEOROLOGY VALUES (1, '西風', 10, 60, 0.2, " + d + ")",
            "INSERT INTO STM_DATA VALUES (1, 1, 'W', NULL, 3, 4, 100, " + d + "), (1, 2, 'WSW', NULL, 2, 3, 80, " + d + "), (1, 3, NULL, 280, 4, 6, 50, " + d + ")",
            "INSERT INTO S_PARAMETER (CASE_ID, ITEM, VALUE) VALUES (1, 'POINT_SOURCE', '1'), (1, 'LINE_SOURCE', '1'), (1, 'BUILDING', '1'), (1, '" + (longTerm ? "LT" : "ST") + "_METEOROLOGY', '1')",
        }.ToList();
        // Without these rows the case has no receptor chosen, and the run is refused.
        if (receptors) q.Add("INSERT INTO S_PARAMETER (CASE_ID, ITEM, VALUE) VALUES (1, 'RECEPTOR', '1'), (1, 'RECEPTOR', '2'), (1, 'RECEPTOR', '3')");
        using (var db = Common.GetDbInstance())
        {
            db.ExecuteQueries(q.ToArray());
        }
        // As the case page loads the selected project.
        ProjectInfo.ReadProjectData();
    }

    /// <summary>
    /// Each call opens and disposes its own connection; COUNT(*) comes back as a long, hence the 4L
    /// and 11L literals.
    /// </summary>
    static object Scalar(string sql)
    {
        using (var db = Common.GetDbInstance())
        {
            return db.ExecuteScalar(sql);
        }
    }

    [Fact]
    public void ShortTermCaseRunsThroughTheEnginesIntoTheDatabase()
    {
        ShortTermCase(true);
        // An error log from earlier: each run copies the log folder beside the source's results.
        System.IO.File.WriteAllText(System.IO.Path.Combine(Common.ReadSettingValue(SettingItem.LogFolder).ToString(), "ErrorLog_old.log"), "");
        var detail = new SimulationDetailControl(1, 1);
        using (Ui.Host(detail))
        {
            // Run twice: the second run replaces the results of the first.
            for (int i = 0; i < 2; i++)
            {
                // Each run ends with the completion message, answered with OK; the first message
                // shown is the one checked.
                var shown = Ui.Run(Ui.Get<Button>(detail, "CalculationButton").PerformClick, Ui.Answer(DialogResult.OK));
                Assert.Equal("計算が終了しました。", shown[0]);
            }
            Assert.Equal(100, Ui.Get<ProgressBar>(detail, "CalculationProgressBar").Value);
        }

        // The average (result 1) and the three weather rows, summed over the sources; their data also
        // for all point sources and all line sources; 11 receptor points.
        Assert.Equal(4L, Scalar("SELECT COUNT(*) FROM RESULT WHERE CASE_ID = 1"));
        // 4 results × 11 points × 3 source kinds (all sources, point sources, line sources) = 132
        // rows.
        Assert.Equal(4L * 11 * 3, Scalar("SELECT COUNT(*) FROM RESULT_DATA WHERE CASE_ID = 1"));
        Func<int, int, int, double> c = (type, receptor, sq) => Convert.ToDouble(Scalar(
            $"SELECT CONCENTRATION FROM RESULT_DATA WHERE CASE_ID = 1 AND RESULT_ID = 1 AND SOURCE_TYPE = {type} AND RECEPTOR_ID = {receptor} AND RECEPTOR_SQ = {sq}"));
        // Receptor 2 is the east point at (600, 0) and 3 the west point at (-600, 0); with west
        // winds, east lies downwind.
        Assert.True(c(0, 2, 1) > c(0, 3, 1), "downwind above upwind");
        // Grid points 6 and 4 sit at (900, 0) and (-300, 0).
        Assert.True(c(0, 1, 6) > c(0, 1, 4), "grid: downwind above upwind");
        // After a finished run RESULT_HASH equals SETTING_HASH; when the run is refused it stays
        // null, as the next test checks.
        Assert.Equal(Scalar("SELECT SETTING_HASH FROM SIMULATION WHERE CASE_ID = 1"), Scalar("SELECT RESULT_HASH FROM SIMULATION WHERE CASE_ID = 1"));
        // The stack's kg/h of benzene gas goes to the engine as m^3/s: divided by its density.
        string[] stack = System.IO.File.ReadAllLines(System.IO.Path.Combine(Common.ReadSettingValue(SettingItem.TmpFolder).ToString(), "pointsource.in.csv"));
        // 78.11 / 22.425615 ≈ 3.4831, 360 / 3.4831 ≈ 103.36 per hour, / 3600 ≈ 0.028711, compared
        // to 6 decimals with the third field of the file's third line.
        Assert.Equal(360 / (78.11 / 22.425615) / 3600, Convert.ToDouble(stack[2].Split(',')[2]), 6);
    }

    [Fact]
    public void CaseWithoutReceptorRunsNothing()
    {
        ShortTermCase(false);
        var detail = new SimulationDetailControl(1, 1);
        using (Ui.Host(detail))
        {
            var shown = Ui.Run(Ui.Get<Button>(detail, "CalculationButton").PerformClick, Ui.Answer(DialogResult.OK));
            // The run stops with this message before any RESULT row or hash is written.
            Assert.Equal("計算点が指定されていません。", shown[0]);
        }
        Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM RESULT"));
        Assert.Equal(DBNull.Value, Scalar("SELECT RESULT_HASH FROM SIMULATION WHERE CASE_ID = 1"));
    }

    [Fact]
    public void LongTermCaseRunsOnTheStabilityOfTheMeteorologyEngine()
    {
        ShortTermCase(true, true);
        // The long-term set (ID 1): two days of hourly rows registered from the user files.
        string[] files = LongTermWeatherTests.UserFiles();
        var mc = new MeteorologyControl(-1, -1);
        using (Ui.Host(mc))
        {
            // The handlers meet the dialogs in the order they open: the new set, two file picks,
            // station name and register, then two Yes confirmations and a closing OK.
            Ui.Run(Ui.Get<Button>(mc, "MeteorologyRegistrationButton").PerformClick, LongTermWeatherTests.NewSet("LT1"),
                LongTermWeatherTests.Pick(files[0]), LongTermWeatherTests.Pick(files[1]),
                LongTermWeatherTests.Press("RegisterButton", f => Ui.Get<TextBox>(f, "StationNameTextBox").Text = "局1"),
                Ui.Answer(DialogResult.Yes), Ui.Answer(DialogResult.Yes), Ui.Answer(DialogResult.OK));
        }
        var detail = new SimulationDetailControl(1, 1);
        using (Ui.Host(detail))
        {
            Assert.Equal("計算が終了しました。", Ui.Run(Ui.Get<Button>(detail, "CalculationButton").PerformClick, Ui.Answer(DialogResult.OK))[0]);
        }
        // Eleven rows for result 1 and source type 0: one per receptor point.
        Assert.Equal(11L, Scalar("SELECT COUNT(*) FROM RESULT_DATA WHERE CASE_ID = 1 AND RESULT_ID = 1 AND SOURCE_TYPE = 0"));
        Assert.True(Convert.ToDouble(Scalar("SELECT MAX(CONCENTRATION) FROM RESULT_DATA WHERE CASE_ID = 1")) > 0);
        Assert.Equal(Scalar("SELECT SETTING_HASH FROM SIMULATION WHERE CASE_ID = 1"), Scalar("SELECT RESULT_HASH FROM SIMULATION WHERE CASE_ID = 1"));
    }
}
