using System;
using System.IO;
using System.Text;
using DALROTRA;
using Xunit;

[Collection("program")]
public class StartTests
{
    [Fact]
    public void FirstStartCreatesTheEncryptedDatabaseAndRecordsIt()
    {
        string path = Ui.FreshDatabase();

        Assert.Equal(path, Common.ReadSettings().DbPath);
        Assert.NotEqual("SQLite format 3", Encoding.ASCII.GetString(File.ReadAllBytes(path), 0, 15));
        using (IDatabase db = Common.GetDbInstance())
        {
            Assert.Equal(15L, db.ExecuteScalar("SELECT COUNT(*) FROM UNIT"));
            Assert.Equal(0L, db.ExecuteScalar("SELECT COUNT(*) FROM PROJECT"));
        }
    }

    [Fact]
    public void SettingsAreWrittenAndReadBackAndResetToTheirDefaults()
    {
        Ui.FreshDatabase();
        Common.WriteSettingValue(SettingItem.ScaleBarLocation, 1);
        Common.WriteSettingValue(SettingItem.SelectedProjectID, 7, true);
        Assert.Equal(1, Common.ReadSettingValue(SettingItem.ScaleBarLocation));
        Assert.Equal(7, Common.ReadSettingValue(SettingItem.SelectedProjectID));

        string path = Common.ReadSettings().DbPath;
        Common.ResetSystemPath(true);
        Settings s = Common.ReadSettings();
        Assert.Equal(-1, s.SelectedProjectID);
        Assert.Equal(3, s.ScaleBarLocation);
        Assert.Null(s.DbPath);
        Assert.True(Directory.Exists(s.ReadOnlyFolder));
        Common.WriteSettingValue(SettingItem.DbPath, path, true);
    }
}
