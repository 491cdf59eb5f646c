/*
 * Runs the long-term weather screens end to end and checks what they store. Each test resets the
 * shared database and writes its input files to a new temp folder. It then hands Ui.Run one
 * handler per dialog, in the order the dialogs open; each handler fills its form and presses a
 * button, and Ui.Run returns the texts of the messages shown. Pick, Press and NewSet build those
 * handlers. A few tests call the LongTermMeteorology readers directly. Every test ends by querying
 * LT_METEOROLOGY, LTM_DATA, LTM_CLASS or STATION_INDEX.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DALROTRA;
using Xunit;

/// <summary>
/// Tests in the "program" xUnit collection run one at a time, not in parallel, so one test's
/// Ui.FreshDatabase cannot wipe rows another test is still checking.
/// </summary>
[Collection("program")]
public class LongTermWeatherTests
{
    /// <summary>A file chosen in the open/save dialog: the name typed, then its button pressed.</summary>
    public static Func<Form, DialogResult> Pick(string path)
    {
        return f =>
        {
            // The file name box is taken to be the first ComboBox whose style is DropDown; its
            // text is set instead of browsing to the file.
            Ui.All(f).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            // The caption list covers the English and Japanese Open/Save buttons, with and without
            // the mnemonic, so the handler works under either UI language.
            Ui.All(f).OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save" || b.Text == "開く(&O)" || b.Text == "保存(&S)" || b.Text == "&Open" || b.Text == "&Save").PerformClick();
            return DialogResult.OK;
        };
    }

    /// <summary>Sets up a form in the handler, then presses its button once the dialog runs.</summary>
    public static Func<Form, DialogResult> Press(string button, Action<Form> setup = null)
    {
        return f =>
        {
            setup?.Invoke(f);
            // The click is queued rather than made at once, so it runs only after setup has filled
            // the form and the handler has returned.
            f.BeginInvoke(new Action(() => Ui.Get<Button>(f, button).PerformClick()));
            return DialogResult.None;
        };
    }

    static DataTable Query(string sql)
    {
        // The database instance is disposed as soon as the first result table has been read.
        using (IDatabase db = Common.GetDbInstance()) return db.SelectData(sql, "Table").Tables[0];
    }

    /// <summary>The user-made files: period and time-band lines, then two days of hourly rows.</summary>
    public static string[] UserFiles(string windSpeed = null)
    {
        // A GUID-named folder gives each call its own files, so files from earlier runs or other
        // tests never clash.
        string dir = Path.Combine(Path.GetTempPath(), "dalrotra-ltm-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        string term = Path.Combine(dir, "term.csv"), data = Path.Combine(dir, "data.csv");
        // Layout as written: one period line (2023,7,1), three lines of 9999,99,99, one band line
        // starting with 1, then three lines starting with 99. The edit test later turns the second
        // band line into 13.
        File.WriteAllText(term, "2023,7,1\n9999,99,99\n9999,99,99\n9999,99,99\n1,,\n99,,\n99,,\n99,,\n");
        // Two header lines come before the hourly rows. The second value, 35.65, comes back in row
        // 1, column 2 of the exported sheet, and 48 equals the number of hourly rows written
        // below.
        var sb = new StringBuilder("139.74,35.65,10,,,,,,\n48,,,,,,,,\n");
        for (int d = 1; d <= 2; d++)
            for (int h = 1; h <= 24; h++)
            {
                // Hours 7 to 17 count as daytime and get the non-zero values in the last two
                // columns.
                bool day = 7 <= h && h <= 17;
                sb.AppendFormat("2023,7,{0},{1},{2},{3},293.15,{4},{5}\n", d, h, h % 16 + 1, windSpeed ?? (1 + h % 5).ToString(), day ? "0.5" : "0", day ? "1.5" : "0");
            }
        File.WriteAllText(data, sb.ToString());
        return new[] { term, data };
    }

    /// <summary>The new-set form filled in: name, the user CSV source, two days, then 次へ.</summary>
    public static Func<Form, DialogResult> NewSet(string name, int source = 0, int year = 2023)
    {
        return f =>
        {
            var c = Ui.All(f).ToList();
            c.OfType<TextBox>().First().Text = name;
            // The source index picks the input type. The stored SOURCE_TYPE is a different number:
            // index 1 is stored as 3, 2 as 5, 3 as 0 and 4 as 1, as the later asserts show.
            c.OfType<ComboBox>().First().SelectedIndex = source;
            var dates = c.OfType<DateTimePicker>().ToList();
            // July 1 and 2 cover 48 hours, matching the 48 rows that UserFiles and the other test
            // files write.
            dates[0].Value = new DateTime(year, 7, 1);
            dates[1].Value = new DateTime(year, 7, 2);
            f.BeginInvoke(new Action(() => c.OfType<Button>().First(b => b.Text == "次へ").PerformClick()));
            return DialogResult.None;
        };
    }

    [Fact]
    public void RegisterEditCopyDeleteAndExportUserLongTermSet()
    {
        Ui.FreshDatabase();
        string[] files = UserFiles();
        var mc = new MeteorologyControl(-1, -1);
        using (Ui.Host(mc))
        {
            var list = Ui.Get<ListView>(mc, "MeteorologyListView");
            var yes = Ui.Answer(DialogResult.Yes);
            var ok = Ui.Answer(DialogResult.OK);
            // Handler order: the new-set form, the period file, the data file, the register form
            // with a station name, two Yes confirmations, then OK on the success message, whose
            // text is the last one returned.
            var msgs = Ui.Run(Ui.Get<Button>(mc, "MeteorologyRegistrationButton").PerformClick,
                NewSet("LT1"), Pick(files[0]), Pick(files[1]), Press("RegisterButton", f => Ui.Get<TextBox>(f, "StationNameTextBox").Text = "局1"), yes, yes, ok);
            Assert.Contains("長期気象データを登録しました", msgs.Last());
            Assert.Equal("LT1", list.Items[0].Text);
            DataTable data = Query("SELECT * FROM LTM_DATA ORDER BY DATE, HOUR");
            Assert.Equal(48, data.Rows.Count);
            // The engine stand-in: night hours are stable (E/F), midday is unstable (A-C).
            Assert.True(Convert.ToInt32(data.Rows[0]["STABILITY"]) >= 6);
            Assert.True(Convert.ToInt32(data.Rows[11]["STABILITY"]) <= 3);

            // Edit: two time bands (the second from 13 h) and one wind speed.
            Ui.ClickItem(list.Items[0]);
            // Time2 index 12 makes the second band start at hour 13, which shows the list begins
            // at hour 1. Cell 5 of grid row 0 is the wind speed for day 1, hour 1.
            Ui.Run(Ui.Get<Button>(mc, "MeteorologyEditButton").PerformClick,
                Press("NextButton", f => { Ui.Get<ComboBox>(f, "TimeCountComboBox").SelectedIndex = 1; Ui.Get<ComboBox>(f, "Time2ComboBox").SelectedIndex = 12; }),
                Press("RegisterButton", f => Ui.Get<DataGridView>(f, "LongMetUserDataGridView").Rows[0].Cells[5].Value = "3.5"),
                yes, yes, ok);
            // The database hands back the hours as 64-bit integers, so the expected values are
            // long literals; plain int values would not be equal as objects.
            Assert.Equal(new object[] { 1L, 13L }, Query("SELECT START_HOUR FROM LTM_CLASS ORDER BY CLASS_ID").Rows.Cast<DataRow>().Select(r => r[0]).ToArray());
            // The first HOUR = 1 row by date is day 1, the row edited in the grid.
            Assert.Equal(3.5, Convert.ToDouble(Query("SELECT WIND_SPEED FROM LTM_DATA WHERE HOUR = 1 ORDER BY DATE").Rows[0][0]));

            // Copy, then delete the copy.
            Ui.ClickItem(list.Items[0]);
            Ui.Get<Button>(mc, "MeteorologyCopyButton").PerformClick();
            // The copy duplicates all 48 hourly rows under a new set, giving 96 rows in total.
            Assert.Equal(96, Query("SELECT * FROM LTM_DATA").Rows.Count);
            // The copy is found by a name other than LT1, whatever name the copy step gives it.
            Ui.ClickItem(list.Items.Cast<ListViewItem>().First(i => i.Text != "LT1"));
            Ui.Run(Ui.Get<Button>(mc, "MeteorologyDeleteButton").PerformClick, yes);
            Assert.Equal(new[] { "LT1" }, list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
            Assert.Equal(48, Query("SELECT * FROM LTM_DATA").Rows.Count);

            // Export to .xlsx and read it back; then to CSV.
            string xlsx = Path.Combine(Path.GetDirectoryName(files[0]), "out.xlsx");
            Ui.ClickItem(list.Items[0]);
            // Export takes two handlers: the save dialog, then OK on the done message.
            Ui.Run(Ui.Get<Button>(mc, "outputButton").PerformClick, Pick(xlsx), ok);
            using (var p = new OfficeOpenXml.ExcelPackage(new FileInfo(xlsx)))
            {
                // Sheet index 2 holds the data: row 1 the position (35.65 in column 2), row 2 the
                // row count 48, row 3 the first hour with the edited speed 3.5 in column 6. Sheet
                // index 1 holds the bands; row 6, column 1 is the second band's start hour, 13.
                var sheet = p.Workbook.Worksheets[2];
                Assert.Equal(48, Convert.ToInt32(sheet.Cells[2, 1].Value));
                Assert.Equal(3.5, Convert.ToDouble(sheet.Cells[3, 6].Value));
                Assert.Equal(35.65, Convert.ToDouble(sheet.Cells[1, 2].Value), 2);
                Assert.Equal(13, Convert.ToInt32(p.Workbook.Worksheets[1].Cells[6, 1].Value));
            }
            Ui.Run(Ui.Get<Button>(mc, "outputButton").PerformClick, Pick(Path.ChangeExtension(xlsx, ".csv")), ok);
            // Asking for out.csv produces out_気象データ.csv beside it.
            string[] csv = File.ReadAllLines(Path.Combine(Path.GetDirectoryName(xlsx), "out_気象データ.csv"));
            // 50 lines is two header lines plus the 48 hourly rows.
            Assert.Equal(50, csv.Length);
            Assert.StartsWith("2023,7,1,1,2,3.5,", csv[2]);
        }
    }

    [Fact]
    public void ReversedPeriodKeepsTheData()
    {
        Ui.FreshDatabase();
        string[] files = UserFiles();
        var ltm = new LongTermMeteorology();
        DataSet lds = MeteorologyComponent.LTMeteorologyDataSet(-1, true);
        Assert.True(ltm.ReadLongMeteorologyDateHourUserCSV(files[0], -1, ref lds, "10", 3, "LT1", new DateTime(2023, 7, 1), new DateTime(2023, 7, 2)));
        Assert.True(ltm.ReadLongMeteorologyUserCSV(files[1], ref lds, new ToolStripProgressBar()));
        // A four-day range: the start set to the 3rd and the end to the 2nd, then 次へ.
        using (var f = new LTM_TermTime(new DateTime(2023, 7, 1), new DateTime(2023, 7, 4), lds, 1))
        {
            Ui.Get<DateTimePicker>(f, "StartDateTimePicker").Value = new DateTime(2023, 7, 3);
            Ui.Get<DateTimePicker>(f, "EndDateTimePicker").Value = new DateTime(2023, 7, 2);
            // The form is never shown, so its private NextButton_Click handler is invoked through
            // reflection with a null sender.
            typeof(LTM_TermTime).GetMethod("NextButton_Click", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(f, new object[] { null, EventArgs.Empty });
        }
        // Rows marked Deleted still sit in the table, so they are filtered out. All 48 rows
        // staying shows a start date after the end date removes no data.
        Assert.Equal(48, lds.Tables["LTM_DATA"].Rows.Cast<DataRow>().Count(r => r.RowState != DataRowState.Deleted));
    }

    [Fact]
    public void WindSpeedThatIsNotANumberOrADecimalWindDirectionIsRefused()
    {
        Ui.FreshDatabase();
        string[] files = UserFiles("abc");
        var ltm = new LongTermMeteorology();
        DataSet lds = MeteorologyComponent.LTMeteorologyDataSet(-1, true);
        Assert.True(ltm.ReadLongMeteorologyDateHourUserCSV(files[0], -1, ref lds, "10", 3, "X", new DateTime(2023, 7, 1), new DateTime(2023, 7, 2)));
        bool read = true;
        var msgs = Ui.Run(() => read = ltm.ReadLongMeteorologyUserCSV(files[1], ref lds, new ToolStripProgressBar()), Ui.Answer(DialogResult.OK));
        Assert.False(read);
        Assert.Equal("3行目：値が未入力か、指定された型で入力されていません。\n（有効な年月日が入力されていない可能性もあります）", msgs[0]);
        // A wind direction typed in the data grid is a code from 0 to 16.
        msgs = Ui.Run(() => read = new LongMeteorologyUserComponent().WindDirectionCheck("2.5", "風向"), Ui.Answer(DialogResult.OK));
        Assert.False(read);
        Assert.Equal("風向には0以上16以下の値を入力してください。", msgs[0]);
    }

    [Fact]
    public void NiesStationIndexIsReadAgainWholeOrStopsOnAnUnreadableSunshineFile()
    {
        Ui.FreshDatabase();
        using (IDatabase db = Common.GetDbInstance())
            db.ExecuteQuery("INSERT INTO STATION_INDEX (YEAR, MONTH, STATION_ID, STATION_TYPE, GCS_F) VALUES (2023, 1, 13101010, 1, 0)");
        // Stored stations: read again (yes), not only the missing ones (no), so the stored rows go.
        DataSet stored = MeteorologyComponent.StationIndexDataSet(1, 2023, 2023);
        bool readIndex = false;
        // The first question (read again) is answered Yes and the second (only the missing
        // stations) No, so the whole index is to be read again.
        Ui.Run(() => new LongTermMeteorology().StationIndexExistance(ref stored, 1, ref readIndex), Ui.Answer(DialogResult.Yes), Ui.Answer(DialogResult.No));
        Assert.True(readIndex);
        // The stored row is only marked Deleted in the DataSet, not removed, so its RowState can
        // still be checked.
        Assert.Equal(DataRowState.Deleted, stored.Tables["station_index"].Rows[0].RowState);

        // none.csv is never written, so the sunshine file cannot be read.
        string missing = Path.Combine(Path.GetDirectoryName(UserFiles()[0]), "none.csv");
        DataSet ids = null;
        bool made = true;
        Ui.Run(() => made = new LongTermMeteorology().MakeStationIndexNIES(new[] { missing }, ref ids, new ToolStripProgressBar()), Ui.Answer(DialogResult.OK));
        // The failure shows one OK message and returns false.
        Assert.False(made);
    }

    [Fact]
    public void RegisterFromExcelAndDownloadedCsv()
    {
        Ui.FreshDatabase();
        string dir = Path.GetDirectoryName(UserFiles()[0]);
        string xlsx = Path.Combine(dir, "user.xlsx"), jma = Path.Combine(dir, "jma.csv");
        using (var p = new OfficeOpenXml.ExcelPackage(new FileInfo(xlsx)))
        {
            // The two sheets mirror the two CSV files: the period and band rows, then the position
            // header, the row count and 48 hourly rows.
            var term = p.Workbook.Worksheets.Add("期間帯・時間帯");
            var data = p.Workbook.Worksheets.Add("気象データ");
            term.Cells[1, 1].Value = 2023; term.Cells[1, 2].Value = 7; term.Cells[1, 3].Value = 1;
            for (int r = 2; r <= 4; r++) { term.Cells[r, 1].Value = 9999; term.Cells[r, 2].Value = 99; term.Cells[r, 3].Value = 99; }
            term.Cells[5, 1].Value = 1;
            for (int r = 6; r <= 8; r++) term.Cells[r, 1].Value = 99;
            data.Cells[1, 1].Value = 139.74; data.Cells[1, 2].Value = 35.65; data.Cells[1, 3].Value = 10; data.Cells[2, 1].Value = 48;
            for (int i = 0; i < 48; i++)
            {
                // For i=25: day 1+25/24=2, hour 25%24+1=2, direction 25%16+1=10. Speed is 2.5 and
                // the last two values are 0 throughout.
                object[] row = { 2023, 7, 1 + i / 24, i % 24 + 1, i % 16 + 1, 2.5, 293.15, 0, 0 };
                for (int c = 0; c < 9; c++) data.Cells[3 + i, c + 1].Value = row[c];
            }
            p.Save();
        }
        // The downloaded-CSV layout: a timestamp line, a blank line, the station name row, the
        // element row, then two rows of sub-headers.
        var sb = new StringBuilder("ダウンロードした時刻：2023/07/05 10:00:00\r\n\r\n,東京,東京,東京,東京,東京,東京,東京,東京,東京,東京,東京\r\n");
        sb.Append("年月日時,気温(℃),気温(℃),気温(℃),風速(m/s),風速(m/s),風速(m/s),風速(m/s),風速(m/s),日照時間(時間),日照時間(時間),日照時間(時間)\r\n");
        sb.Append(",,,,,,風向,風向,,,,\r\n,,品質情報,均質番号,,品質情報,,品質情報,均質番号,,品質情報,均質番号\r\n");
        for (int i = 1; i <= 48; i++)
            sb.AppendFormat("{0:yyyy/M/d H:mm},25.1,8,1,2.3,8,東,8,1,{1},8,1\r\n", new DateTime(2023, 7, 1).AddHours(i), i % 24 > 8 && i % 24 < 16 ? "1.0" : "0.0");
        // Code page 932 is the Japanese Shift_JIS encoding the reader expects.
        File.WriteAllText(jma, sb.ToString(), Encoding.GetEncoding(932));

        var yes = Ui.Answer(DialogResult.Yes);
        var ok = Ui.Answer(DialogResult.OK);
        using (var f = new LongTermMetForm(-1))
            Ui.Run(() => f.ShowDialog(), NewSet("XL", 1), Pick(xlsx), Press("RegisterButton", g => Ui.Get<TextBox>(g, "StationNameTextBox").Text = "局"), yes, yes, ok);
        using (var f = new LongTermMetForm(-1))
            Ui.Run(() => f.ShowDialog(), NewSet("JMA", 2), Pick(jma), Press("NextButton"), Press("RegisterButton", g =>
            {
                Ui.Get<TextBox>(g, "LatitudeNumericTextBox").Text = "35.69";
                Ui.Get<TextBox>(g, "LongitudeNumericTextBox").Text = "139.75";
            }), yes, yes, ok);
        // The subquery counts each set's rows whose stability lies between 1 and 7.
        DataTable sets = Query("SELECT LTM_NAME, SOURCE_TYPE, STATION_NAME, (SELECT COUNT(*) FROM LTM_DATA d WHERE d.LTM_ID = m.LTM_ID AND STABILITY BETWEEN 1 AND 7) FROM LT_METEOROLOGY m ORDER BY LTM_ID");
        // The downloaded set takes its station name from the file's station row, stored in
        // brackets.
        Assert.Equal(new[] { "XL 3 局 48", "JMA 5 ［東京］ 48" }, sets.Rows.Cast<DataRow>().Select(r => string.Join(" ", r.ItemArray)).ToArray());
        // The downloaded file: °C to K, the wind direction name to its code.
        DataRow first = Query("SELECT * FROM LTM_DATA WHERE LTM_ID = 2 ORDER BY DATE, HOUR").Rows[0];
        // The first hour's 25.1 °C is stored as 25.1 + 273.15 = 298.25 K.
        Assert.Equal(298.25, Convert.ToDouble(first["TEMPERATURE"]), 2);
        Assert.Equal(4, Convert.ToInt32(first["WIND_DIRECTION"]));
    }

    [Fact]
    public void RegisterFromTheAmedasFolder()
    {
        Ui.FreshDatabase();
        string amedas = Path.Combine(Path.GetDirectoryName(UserFiles()[0]), "amedas");
        string month = Path.Combine(amedas, "200207");
        Directory.CreateDirectory(Path.Combine(month, "area44"));
        // Index line: station 44132, name 東京, then 35 and 41.3 (latitude degrees and minutes), 139
        // and 45.5 (longitude degrees and minutes), and 10.0 later in the line.
        File.WriteAllText(Path.Combine(month, "idx200207.csv"), "index\r\nheader\r\n44132,東京,トウキョウ,0,35,41.3,139,45.5,6,10.0,0,1,1,1\r\n", Encoding.GetEncoding(932));
        var sb = new StringBuilder("h44132\r\n44132,東京,2002,7\r\nheader\r\nheader\r\n");
        for (int d = 1; d <= 2; d++)
            for (int h = 1; h <= 24; h++)
                sb.AppendFormat("{0},{1},0,{2},{3},{4},{5}\r\n", d, h, h % 16 + 1, h == 5 ? "//" : "3.0", "25.0", 7 <= h && h <= 17 ? "1.0" : "0.0");
        File.WriteAllText(Path.Combine(month, "area44", "h44132_200207.csv"), sb.ToString(), Encoding.GetEncoding(932));

        var yes = Ui.Answer(DialogResult.Yes);
        using (var f = new LongTermMetForm(-1))
        {
            Ui.Run(() => f.ShowDialog(), NewSet("AM", 3, 2002), g =>
            {
                // The folder dialog is reached through the non-public "owner" field of the handed
                // form, and its path is set directly.
                var dialog = (FolderBrowserDialog)g.GetType().GetField("owner", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(g);
                dialog.SelectedPath = amedas;
                return DialogResult.OK;
            }, g =>
            {
                // The station list and 次へ sit on the main form, so they are used once the current
                // dialog returns.
                f.BeginInvoke(new Action(() =>
                {
                    Ui.Get<ComboBox>(f, "StationComboBox").SelectedIndex = 0;
                    Ui.All(f).OfType<Button>().First(b => b.Text == "次へ").PerformClick();
                }));
                return DialogResult.OK;
            }, Press("NextButton", g =>
            {
                // A station on the Tokyo datum: its world-datum position is typed in.
                string[] jgd = { "35", "41", "30", "139", "45", "18" };
                string[] boxes = { "JGDLatDeg", "JGDLatMin", "JGDLatSec", "JGDLongDeg", "JGDLongMin", "JGDLongSec" };
                for (int i = 0; i < 6; i++) Ui.Get<TextBox>(g, boxes[i] + "NumericTextBox").Text = jgd[i];
            }), Ui.Answer(DialogResult.OK), yes, Press("RegisterButton"), yes, yes, Ui.Answer(DialogResult.OK));
        }
        // 10 is the height from the index line.
        Assert.Equal("AM 0 東京 35,41.5 139,45.3 10", string.Join(" ", Query("SELECT LTM_NAME, SOURCE_TYPE, STATION_NAME, LATITUDE, LONGITUDE, ANEMOMETER_HEIGHT FROM LT_METEOROLOGY").Rows[0].ItemArray));
        DataTable data = Query("SELECT * FROM LTM_DATA ORDER BY DATE, HOUR");
        Assert.Equal(48, data.Rows.Count);
        // 25.0 °C is stored as 298.15 K.
        Assert.Equal(298.15, Convert.ToDouble(data.Rows[0]["TEMPERATURE"]), 2);
        // Row 4 is day 1, hour 5, the "//" speed. It is stored as 9999 with stability 9.
        Assert.Equal(9999, Convert.ToDouble(data.Rows[4]["WIND_SPEED"]));
        Assert.Equal(9, Convert.ToInt32(data.Rows[4]["STABILITY"]));
    }

    [Fact]
    public void RegisterFromTheNiesFiles()
    {
        Ui.FreshDatabase();
        string dir = Path.GetDirectoryName(UserFiles()[0]);
        string index = Path.Combine(dir, "nies_index.csv"), data = Path.Combine(dir, "nies_data.csv");
        var f = new string[95];
        for (int i = 0; i < f.Length; i++) f[i] = "";
        // The station's position is 35°41'18" and 139°45'30"; the stored values 41.3 and 45.5 are
        // these seconds turned into minutes.
        f[0] = "2023"; f[1] = "13101010"; f[5] = "千代田区神田"; f[9] = "35"; f[10] = "41"; f[11] = "18"; f[12] = "139"; f[13] = "45"; f[14] = "30";
        // Field 91 holds 12, which comes back as the stored height.
        f[15] = "6"; f[86] = "1"; f[89] = "1"; f[91] = "12"; f[92] = "1";
        File.WriteAllText(index, "header\r\n" + string.Join(",", f) + "\r\n", Encoding.GetEncoding(932));
        var sb = new StringBuilder("header\r\n");
        foreach (string element in new[] { "SUN", "WD", "WS", "TEMP" })
            for (int d = 1; d <= 2; d++)
                sb.AppendFormat("2023,13101010,0,{0},0,7,{1},{2}\r\n", element, d, string.Join(",", Enumerable.Range(1, 24).Select(h =>
                    element == "SUN" ? (7 <= h && h <= 17 ? "150" : "0") : element == "WD" ? (h % 16 + 1).ToString() : element == "WS" ? "25" : "250")));
        File.WriteAllText(data, sb.ToString(), Encoding.GetEncoding(932));

        var yes = Ui.Answer(DialogResult.Yes);
        using (var form = new LongTermMetForm(-1))
        {
            // Handler order: the new-set form, the index file, the data file, the station chosen
            // on the main form, Yes, register, two Yes answers, then OK.
            Ui.Run(() => form.ShowDialog(), NewSet("NI", 4), Pick(index), Pick(data), g =>
            {
                form.BeginInvoke(new Action(() =>
                {
                    Ui.Get<ComboBox>(form, "StationComboBox").SelectedIndex = 0;
                    Ui.All(form).OfType<Button>().First(b => b.Text == "次へ").PerformClick();
                }));
                return DialogResult.OK;
            }, yes, Press("RegisterButton"), yes, yes, Ui.Answer(DialogResult.OK));
        }
        Assert.Equal("NI 1 千代田区神田 35,41.3 139,45.5 12", string.Join(" ", Query("SELECT LTM_NAME, SOURCE_TYPE, STATION_NAME, LATITUDE, LONGITUDE, ANEMOMETER_HEIGHT FROM LT_METEOROLOGY").Rows[0].ItemArray));
        Assert.Equal(1, Convert.ToInt32(Query("SELECT DAY_LENGTH_F FROM STATION_INDEX").Rows[0][0]));
        DataTable rows = Query("SELECT * FROM LTM_DATA ORDER BY DATE, HOUR");
        Assert.Equal(48, rows.Rows.Count);
        // A file speed of 25 is stored as 2.5.
        Assert.Equal(2.5, Convert.ToDouble(rows.Rows[0]["WIND_SPEED"]));
        Assert.Equal(150, Convert.ToDouble(rows.Rows[11]["SOLAR_RADIATION"]));
        // Row 11 is day 1, hour 12, with sunshine 150 stored as solar radiation, so that hour
        // comes out unstable.
        Assert.True(Convert.ToInt32(rows.Rows[11]["STABILITY"]) <= 3);
    }
}
