/*
 * Drives the project panel through register, rename, copy, delete and select, then builds a second
 * panel to check that the list and the selection were stored.
 */
using System.Linq;
using System.Windows.Forms;
using DALROTRA;
using Xunit;

[Collection("program")]
public class ProjectControlTests
{
    static string[] Names(ProjectControl pc)
    {
        return Ui.Get<ListView>(pc, "ProjectListView").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
    }

    static void Select(ProjectControl pc, string name)
    {
        Ui.ClickItem(Ui.Get<ListView>(pc, "ProjectListView").Items.Cast<ListViewItem>().First(i => i.Text == name));
    }

    [Fact]
    public void RegisterRenameCopyDeleteAndSelectProjects()
    {
        Ui.FreshDatabase();
        var pc = new ProjectControl();
        using (Form host = Ui.Host(pc))
        {
            Button add = Ui.Get<Button>(pc, "ProjectRegistrationButton");
            Ui.Run(add.PerformClick, Ui.Type("A"));
            Ui.Run(add.PerformClick, Ui.Type("B"));
            // A name of spaces only adds nothing, and "D/E" is refused with a message, so only A
            // and B are listed below.
            Ui.Run(add.PerformClick, Ui.Type("  "));
            var refused = Ui.Run(add.PerformClick, Ui.Type("D/E"), Ui.Answer(DialogResult.OK));
            Assert.Contains("使用できません", refused[0]);
            Assert.Equal(new[] { "A", "B" }, Names(pc));

            Select(pc, "B");
            Ui.Run(Ui.Get<Button>(pc, "ProjectEditButton").PerformClick, Ui.Type("C"));
            Select(pc, "A");
            Ui.Get<Button>(pc, "ProjectCopyButton").PerformClick();
            // The copy's name is not fixed here, so it is found as the one name other than A and
            // C.
            string copy = Names(pc).Single(n => n != "A" && n != "C");

            Select(pc, copy);
            Ui.Run(Ui.Get<Button>(pc, "ProjectDeleteButton").PerformClick, Ui.Answer(DialogResult.OK));
            Assert.Equal(new[] { "A", "C" }, Names(pc));

            Select(pc, "C");
            Ui.Get<Button>(pc, "ProjectSelectButton").PerformClick();
        }

        // As after a restart: the list and the selection are read back.
        var again = new ProjectControl();
        using (Ui.Host(again))
        {
            Assert.Equal(new[] { "A", "C" }, Names(again));
            // The second panel reads back the stored selection, C, which was made with the select
            // button on the first panel.
            Assert.Equal("C", Ui.Get<TextBox>(again, "SelectedProjectTextBox").Text);
        }
    }
}
