using System;
using System.Data;
using System.Windows.Forms;
using DALROTRA;
using Xunit;
[Collection("program")]
public class DebugTmp
{
    [Fact]
    public void D()
    {
        Ui.FreshDatabase();
        string[] files = LongTermWeatherTests.UserFiles();
        var ltm = new LongTermMeteorology();
        DataSet lds = MeteorologyComponent.LTMeteorologyDataSet(-1, true);
        Assert.True(ltm.ReadLongMeteorologyDateHourUserCSV(files[0], -1, ref lds, "10", 3, "X", new DateTime(2023, 7, 1), new DateTime(2023, 7, 2)));
        Assert.True(ltm.ReadLongMeteorologyUserCSV(files[1], ref lds, new ToolStripProgressBar()));
        try { var f = new LongMeteorologyUserForm(ref lds, "X", 3); } catch (Exception e) { Console.WriteLine(e); throw; }
    }
}
