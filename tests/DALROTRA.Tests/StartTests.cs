/*
 * Checks that a first start makes a new encrypted database, records its path in the settings, and
 * fills the units but no projects.
 */
using System;
using System.IO;
using System.Text;
using DALROTRA;
using Xunit;

/// <summary>
/// xUnit does not run tests in the same collection in parallel.
/// </summary>
[Collection("program")]
public class StartTests
{
    [Fact]
    public void FirstStartCreatesTheEncryptedDatabaseAndRecordsIt()
    {
        string path = Ui.FreshDatabase();

        Assert.Equal(path, Common.ReadSettings().DbPath);
        // A plain SQLite file begins with the 15 ASCII bytes "SQLite format 3", so any other start
        // shows the file is not stored as plain SQLite.
        Assert.NotEqual("SQLite format 3", Encoding.ASCII.GetString(File.ReadAllBytes(path), 0, 15));
        using (IDatabase db = Common.GetDbInstance())
        {
            Assert.Equal(15L, db.ExecuteScalar("SELECT COUNT(*) FROM UNIT"));
            Assert.Equal(0L, db.ExecuteScalar("SELECT COUNT(*) FROM PROJECT"));
        }
    }
}
