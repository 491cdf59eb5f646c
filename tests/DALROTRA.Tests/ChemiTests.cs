/*
 * Checks the substance list window and its entry dialog: user substances can be added, edited and
 * deleted, built-in ones refuse edit and delete, and bad entries keep the dialog open without
 * saving. Select picks a grid row by its name cell, and Enter fills and submits the dialog,
 * handing back its DialogResult so Ui.Run can tell whether it closed.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DALROTRA;
using Xunit;

[Collection("program")]
public class ChemiTests
{
    static DataGridView Grid(Form f)
    {
        return Ui.Get<DataGridView>(f, "SubstanceDataGridView");
    }

    static DataGridViewRow Select(Form f, string name)
    {
        // First throws if no row has that name; the selection is cleared so that only this row is
        // selected.
        DataGridViewRow row = Grid(f).Rows.Cast<DataGridViewRow>().First(r => r.Cells[1].Value.ToString() == name);
        Grid(f).ClearSelection();
        row.Selected = true;
        return row;
    }

    /// <summary>Fills the substance dialog (a null name leaves it as it is) and registers.</summary>
    static Func<Form, DialogResult> Enter(string name, string weight)
    {
        return f =>
        {
            if (name != null) Ui.Get<TextBox>(f, "NameTextBox").Text = name;
            Ui.Get<TextBox>(f, "MolarWeightTextBox").Text = weight;
            Ui.Get<Button>(f, "RegistrationButton").PerformClick();
            return f.DialogResult;
        };
    }

    [Fact]
    public void AddEditAndDeleteAUserSubstanceFromTheMainWindow()
    {
        Ui.FreshDatabase();
        using (var main = new MainForm())
        {
            main.Show();
            main.MainMenuStrip.Items.Cast<ToolStripItem>().First(i => i.Text == "計算対象物質").PerformClick();
            Form f = Application.OpenForms.OfType<ChemiForm>().Single();
            // Seven rows is the count in a fresh database; deleting the added substance brings it
            // back to seven.
            Assert.Equal(7, Grid(f).Rows.Count);
            Assert.Equal("物質名", Grid(f).Columns[1].HeaderText);

            Ui.Run(Ui.Get<Button>(f, "RegistrationButton").PerformClick, Enter("テスト物質", "100.5"));
            // Column 4 holds "YES" for the user-defined row and column 2 the molar weight, stored
            // as a float.
            Assert.Equal("YES", Select(f, "テスト物質").Cells[4].Value);
            Ui.Run(Ui.Get<Button>(f, "EditButton").PerformClick, Enter(null, "120"));
            Assert.Equal(120f, Select(f, "テスト物質").Cells[2].Value);

            Select(f, "ベンゼン");
            var refused = Ui.Run(Ui.Get<Button>(f, "EditButton").PerformClick, Ui.Answer(DialogResult.OK));
            refused.AddRange(Ui.Run(Ui.Get<Button>(f, "DeleteButton").PerformClick, Ui.Answer(DialogResult.OK)));
            Assert.Equal(new[] { "編集可能な物質はユーザ定義物質のみです。", "削除できるのはユーザ定義物質のみです。" }, refused);

            Select(f, "テスト物質");
            Ui.Run(Ui.Get<Button>(f, "DeleteButton").PerformClick, Ui.Answer(DialogResult.Yes));
            Assert.Equal(7, Grid(f).Rows.Count);
            Ui.Get<Button>(f, "EndButton").PerformClick();
            Assert.Empty(Application.OpenForms.OfType<ChemiForm>());
        }
    }

    [Fact]
    public void EmptyNameNonNumericWeightAndATakenNameAreRefused()
    {
        Ui.FreshDatabase();
        using (var f = new SubstanceForm(-1, "", 0f))
        {
            f.Show();
            var messages = Ui.Run(() =>
            {
                // A blank name, a non-numeric weight and a taken name each raise one message,
                // answered in turn by the three OK handlers.
                Enter(" ", "1")(f);
                Enter("X", "abc")(f);
                Enter("ベンゼン", "1")(f);
            }, Ui.Answer(DialogResult.OK), Ui.Answer(DialogResult.OK), Ui.Answer(DialogResult.OK));
            Assert.StartsWith("物質名を指定してください。", messages[0]);
            Assert.StartsWith("分子量の書式が不正です。", messages[1]);
            Assert.Contains("「ベンゼン」は登録済みです。", messages[2]);
            // None means no entry closed the dialog.
            Assert.Equal(DialogResult.None, f.DialogResult);
        }
        using (IDatabase db = Common.GetDbInstance())
        {
            // Still seven substances, so none of the refused entries was saved.
            Assert.Equal(7L, db.ExecuteScalar("SELECT COUNT(*) FROM CHEMICAL_SUBSTANCE"));
        }
    }
}
