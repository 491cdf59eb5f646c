/*
 * Drives the case screens against a fresh database, adding, refusing, renaming, copying and
 * deleting cases through the list control's buttons and dialogs, and checks the list text and
 * table rows after each step. Small helpers read each list row as name/term/status, click a row by
 * its name and read one value from the database. Options set in the detail control are saved, then
 * read back by a new control as after a restart. A case saved under the temporary ID -1 must have
 * its option row end up under its real ID.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DALROTRA;
using Xunit;

[Collection("program")]
public class SimulationTests
{
    static string[] Names(SimulationControl sc)
    {
        // The second and fourth columns are the term and the status, so the asserted strings
        // depend on that column order.
        return Ui.Get<ListView>(sc, "CaseListView").Items.Cast<ListViewItem>().Select(i => i.Text + "/" + i.SubItems[1].Text + "/" + i.SubItems[3].Text).ToArray();
    }

    static void Select(SimulationControl sc, string name)
    {
        // First throws when no row has the name, so a rename or copy that did not happen fails
        // here.
        Ui.ClickItem(Ui.Get<ListView>(sc, "CaseListView").Items.Cast<ListViewItem>().First(i => i.Text == name));
    }

    static object Scalar(string sql)
    {
        using (var db = Common.GetDbInstance())
        {
            // Counts come back as long, hence the 1L and 0L compared against.
            return db.ExecuteScalar(sql);
        }
    }

    [Fact]
    public void CreateRenameCopyDeleteCasesAndKeepTheirOptions()
    {
        Ui.FreshDatabase();
        using (var db = Common.GetDbInstance())
        {
            db.ExecuteQuery("INSERT INTO PROJECT (PROJECT_ID, PROJECT_NAME) VALUES (1, 'P')");
        }
        Common.WriteSettingValue(SettingItem.SelectedProjectID, 1, true);

        var sc = new SimulationControl();
        using (Ui.Host(sc))
        {
            Button add = Ui.Get<Button>(sc, "CaseRegistrationButton");
            Ui.Run(add.PerformClick, Ui.Type("A"));
            Ui.Run(add.PerformClick, f =>
            {
                Ui.Type("B")(f);
                Ui.All(f).OfType<RadioButton>().First(r => r.Text == "長期").Checked = true;
                return DialogResult.OK;
            });
            // Run returns the texts of the message boxes that Answer closed, so the refusals can
            // be checked word for word.
            var refused = Ui.Run(add.PerformClick, Ui.Type(" "), Ui.Answer(DialogResult.OK));
            Assert.Equal("ケース名が入力されていません。", refused[0]);
            refused = Ui.Run(add.PerformClick, Ui.Type("B"), Ui.Answer(DialogResult.OK));
            Assert.Equal("計算ケース名「B」は登録済みです。\r\n異なる名称を指定してください。", refused[0]);

            Select(sc, "A");
            Ui.Run(Ui.Get<Button>(sc, "CaseEditButton").PerformClick, Ui.Type("C"));
            // A was case 1, and after the rename it keeps its place ahead of B.
            Assert.Equal(new[] { "C/短期/未計算", "B/長期/未計算" }, Names(sc));
            Assert.Equal("ベンゼン", Scalar("SELECT CHEMICAL_NAME FROM SIMULATION WHERE CASE_ID = 2"));

            // Per-case rows of B (case 2); its point detail belongs to point 3, the copy's future ID.
            using (var db = Common.GetDbInstance())
            {
                db.ExecuteQueries(new[]
                {
                    "INSERT INTO RECEPTOR (PROJECT_ID, RECEPTOR_ID, RECEPTOR_NAME, GRID_F) VALUES (1, 5, 'R', 0)",
                    "INSERT INTO S_PARAMETER (CASE_ID, ITEM, VALUE) VALUES (2, 'RECEPTOR', '5')",
                    "INSERT INTO PS_DETAIL (POINT_ID, CASE_ID, VOLUME, UNIT) VALUES (3, 2, 1, 3)",
                });
            }
            Select(sc, "B");
            // The copy becomes case 3, the next ID, which is why B's rows were written with point
            // 3 and the checks below look at case 3.
            Ui.Get<Button>(sc, "CaseCopyButton").PerformClick();
            Assert.Equal("Copy-B/長期/未計算", Names(sc)[2]);
            Assert.Equal("5", Scalar("SELECT VALUE FROM S_PARAMETER WHERE CASE_ID = 3 AND ITEM = 'RECEPTOR'"));
            Assert.Equal(1L, Scalar("SELECT COUNT(*) FROM PS_DETAIL WHERE CASE_ID = 3 AND POINT_ID = 3"));

            Select(sc, "Copy-B");
            // Deleting the copy removes its per-case rows but leaves B's point detail row.
            Ui.Run(Ui.Get<Button>(sc, "CaseDeleteButton").PerformClick, Ui.Answer(DialogResult.Yes));
            Assert.Equal(new[] { "C/短期/未計算", "B/長期/未計算" }, Names(sc));
            Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM S_PARAMETER WHERE CASE_ID = 3"));
            Assert.Equal(0L, Scalar("SELECT COUNT(*) FROM PS_DETAIL WHERE CASE_ID = 3"));
            Assert.Equal(1L, Scalar("SELECT COUNT(*) FROM PS_DETAIL WHERE CASE_ID = 2"));
        }

        var detail = new SimulationDetailControl(1, 2);
        using (Ui.Host(detail))
        {
            detail.ListOptionRadioButton2.Checked = true;
            detail.PollutantContributionCheckBox.Checked = true;
            detail.RandomComboBox.Text = "5";
            // The button's message is answered so that the saving click finishes.
            Ui.Run(Ui.Get<Button>(detail, "CreateFileButton").PerformClick, Ui.Answer(DialogResult.OK));
        }

        // As after a restart: the options are read back from the database.
        var again = new SimulationDetailControl(1, 2);
        using (Ui.Host(again))
        {
            Assert.True(again.ListOptionRadioButton2.Checked);
            Assert.True(again.PollutantContributionCheckBox.Checked);
            Assert.Equal("5", again.RandomComboBox.Text);
            // B was registered as long-term, so the short-term option is disabled.
            Assert.False(again.ShortOptionRadioButton1.Enabled);
        }

        // A new case saved together with its option rows, both still under the temporary ID -1.
        var ds = new System.Data.DataSet();
        // Case -1 has no rows, so this mainly gives the dataset the SIMULATION and S_PARAMETER
        // tables to add to.
        SimulationDetailComponent.GetSimulation(ref ds, -1);
        System.Data.DataRow row = ds.Tables["SIMULATION"].NewRow();
        row["PROJECT_ID"] = 1; row["CASE_ID"] = -1; row["CASE_NAME"] = "D"; row["TERM_F"] = false; row["ASPECT_F"] = false;
        ds.Tables["SIMULATION"].Rows.Add(row);
        CalculationComponent.InputS_Parameter(ds.Tables["S_PARAMETER"], -1, "RANDOM", "3");
        using (var db = Common.GetDbInstance())
        {
            db.ExecuteQueries(CalculationComponent.SubmitChangeSimulation(ds, 1).ToArray());
        }
        // The option row is found through the case name, so it passes only if it was stored under
        // D's real ID rather than -1.
        Assert.Equal("3", Scalar("SELECT VALUE FROM S_PARAMETER WHERE ITEM = 'RANDOM' AND CASE_ID = (SELECT CASE_ID FROM SIMULATION WHERE CASE_NAME = 'D')"));
    }
}
