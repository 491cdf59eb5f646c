/*
 * Loads long-term hourly weather readings for one station into the ltm_data table of a DataSet,
 * and also provides helpers for station lists and for coordinate strings. ReadLongMeteorologyData
 * builds an LtmData buffer with 24 slots for each day of the lt_meteorology period. One of four
 * file readers then fills it, once per monthly file or once per listed CSV file, and slots no file
 * reaches keep the missing markers set by Initialize. It then counts the complete hours, asks the
 * user to confirm, and writes the buffer into ltm_data, reusing rows that match on date and hour.
 * CalcHourClass must run before any row is written, because the shared intHourClass array supplies
 * each row's hour_class.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace DALROTRA
{
    /// <summary>
    /// LongMeteorologyStation について behaviors を定義します。
    /// </summary>
    public class LongMeteorologyStation
    {
        /// <summary>
        /// One hour of readings for one date. The buffer in ReadLongMeteorologyData holds these in
        /// date order, 24 per day, with intHour running from 1 to 24.
        /// </summary>
        public struct LtmData
        {
            public DateTime dtDate;
            public int intHour;
            /// <summary>
            /// Wind direction code. Initialize sets it to 0, and the readers set it to 9999 when a
            /// value is missing.
            /// </summary>
            public int intWD;
            /// <summary>
            /// These fields are held as text so they can be copied straight into the ltm_data
            /// columns. Temperature is always held in kelvin once a reader sets it.
            /// </summary>
            public string strWS;
            public string strTemp;
            public string strSun;
            public string strSolar;
            public int intCDay;
            public int intCHour;
            public int intStb;
            public LtmData(DateTime dt, int intH, int intW, string strW, string strT, string strSn, string strSo, int intCD, int intCH, int intS) {
                this.dtDate = dt;
                this.intHour = intH;
                this.intWD = intW;
                this.strWS = strW;
                this.strTemp = strT;
                this.strSun = strSn;
                this.strSolar = strSo;
                this.intCDay = intCD;
                this.intCHour = intCH;
                this.intStb = intS;
            }
            /// <summary>
            /// Puts a slot into its missing state. Because intWD starts at 0 rather than 9999, an
            /// unfilled slot is kept out of the valid-hour count only by its string fields.
            /// ReadLongMeteorologyData overwrites dtDate and intHour straight after this call, so
            /// the Today and hour 1 values do not last.
            /// </summary>
            public void Initialize() {
                this.dtDate = DateTime.Today;
                this.intHour = 1;
                this.intWD = 0;
                this.strWS = "9999";
                this.strTemp = "9999";
                this.strSun = "9999";
                this.strSolar = "-1";
                this.intCDay = 1;
                this.intCHour = 1;
                this.intStb = 9;
            }
        }
        /// <summary>
        /// Added to Celsius readings, so every stored temperature is in kelvin. For example, a raw
        /// 153 in tenths of a degree becomes 273.15 + 15.3 = 288.45.
        /// </summary>
        private const double Kelvin = 273.15;
        /// <summary>
        /// Missing marker for wind speed, temperature and sunshine. Converted to an int, it is also
        /// the marker for wind direction, so the checks compare against it either as text or as
        /// 9999.
        /// </summary>
        string strNull = "9999";
        /// <summary>
        /// Missing marker for solar radiation only. Sunshine and solar radiation use different
        /// markers, so each check has to compare against the right one.
        /// </summary>
        string strSolarNull = "-1";
        /// <summary>
        /// Hour-class lookup indexed by hour minus 1, so index 0 is hour 1 and index 23 is hour 24.
        /// CalcHourClass fills it and the row-writing loops read it, so it holds valid data only
        /// after that call.
        /// </summary>
        private int[] intHourClass = new int[24];
        /// <summary>
        /// Set to true only when the user answers No to a data-use question. This tells a user
        /// cancel apart from the other false returns of ReadLongMeteorologyData. Nothing here
        /// resets it.
        /// </summary>
        public bool blDataCancel = false;
        //CD-ROMを判別する
        [System.Runtime.InteropServices.DllImport("Kernel32.dll")]
        private static extern uint GetDriveType(string nDrive);
        /// <summary>
        /// Return values of the Win32 GetDriveType call. SearchDrive compares only against
        /// DRIVE_CDROM.
        /// </summary>
        private const int DRIVE_UNKNOWN = 0; // The drive type cannot be determined.
        private const int DRIVE_NO_ROOT_DIR = 1; // The root directory does not exist.
        private const int DRIVE_REMOVABLE = 2; // The drive can be removed from the drive.
        private const int DRIVE_FIXED = 3; // The drive cannot be removed from the drive.
        private const int DRIVE_REMOVE = 4; // The drive is a remote (network) drive.
        private const int DRIVE_CDROM = 5; // The drive is a CD-ROM drive.
        private const int DRIVE_RAMDISC = 6; // The drive is a RAM disc

        /// <summary>
        /// 領域名，都道府県名，都道府県番号，測定局名，
        /// </summary>
        /// <param name="intSource"></param>
        /// <param name="intRep"></param>
        /// <param name="strSt"></param>
        /// <param name="intID"></param>
        /// <param name="intArea"></param>
        /// <param name="intPref"></param>
        /// <param name="ids"></param>
        public void MakeStationList(int intSource, int intRep, int[] intPA, int[] intSA, int[] intPN, DataSet ids, ref string[] strSt, ref int[] intID, ref int[] intArea, ref int[] intPref, double dblLat, double dblLong) {
            // Fills the four ref arrays in parallel, one entry per station, from the station_index
            // rows that pass a flag filter chosen by intSource and intRep. The arrays are
            // replaced, not appended to. If intSource is neither 0 nor 1, the filter stays empty,
            // and DataTable.Select with an empty filter returns every row.
            string strSelect = "";
            DataTable index = ids.Tables["station_index"];

            if (intSource == 0) { //全国一般環境大気測定局アメダス（気象庁）
                // For source 0, intRep 2 requires only the day-length flag. Every other intRep
                // requires the wind, temperature and day-length flags.
                if (intRep != 2) {
                    strSelect = "Convert(wind_f,'System.Int32') = 1 AND Convert(temperature_f,'System.Int32') = 1 AND Convert(day_length_f,'System.Int32') = 1";
                } else {
                    strSelect = "Convert(day_length_f,'System.Int32') = 1";
                }
            } else if (intSource == 1) {   //福島大学（国立環境研究所）
                // For source 1, only intRep -1 also requires the day-length flag.
                if (intRep == -1){
                    strSelect = "Convert(wind_f,'System.Int32') = 1 AND Convert(temperature_f,'System.Int32') = 1 AND Convert(day_length_f,'System.Int32') = 1";
                } else {
                    strSelect = "Convert(wind_f,'System.Int32') = 1 AND Convert(temperature_f,'System.Int32') = 1";
                }
            }

            string sort = "station_id ASC";
            DataRow[] foundRows;
            // The duplicate check below compares each name only with the name of the row just
            // before it in station_id order. So only consecutive repeats are dropped: names A, A,
            // B, A keep A, B, A.
            foundRows = ids.Tables["station_index"].Select(strSelect, sort);

            string strName = "";
            int iCnt = 0;
            // Sized for all found rows, but only the first iCnt entries are filled. So iCnt, not
            // Length, must bound every later loop over this array.
            DataRow[] rowIdx = new DataRow[foundRows.Length];

            //抽出したデータをrowIdxに移して、重複データを削除
            for (int i = 0; i < foundRows.Length; i++) {
                if (foundRows[i]["station_name"].ToString().Trim() == strName) {
                    strName = foundRows[i]["station_name"].ToString().Trim();
                    // Delete followed by AcceptChanges removes the repeated row from station_index
                    // itself, so it also disappears from the caller's DataSet.
                    foundRows[i].Delete();
                    foundRows[i].AcceptChanges();
                } else {
                    rowIdx[iCnt] = foundRows[i];
                    iCnt++;
                    strName = foundRows[i]["station_name"].ToString().Trim();
                }
            }


            DataRow[] rowIdx5;
            // With intRep 2, the list is cut to the five stations nearest to dblLat and dblLong,
            // or fewer if fewer were found. Their names come back with a type and distance prefix,
            // and the area and prefecture arrays are left at zero.
            if (intRep == 2) {
                rowIdx5 = SelectNearPoint5(rowIdx, iCnt, dblLat, dblLong);
                iCnt = rowIdx5.GetLength(0);
            } else {
                rowIdx5 = rowIdx;
            }

            strSt = new string[iCnt];
            intID = new int[iCnt];
            intArea = new int[iCnt];
            intPref = new int[iCnt];

            for (int i = 0; i < iCnt; i++) {
                strSt[i] = rowIdx5[i]["station_name"].ToString().Trim();
                intID[i] = Convert.ToInt32(rowIdx5[i]["station_id"]);
                if (intRep != 2) {
                    if (intSource == 0) {
                        // The id divided by 1000 picks entries from intSA and intPA; for example,
                        // id 47123 gives index 47. intPref comes from intSA and intArea from
                        // intPA.
                        intPref[i] = intSA[Convert.ToInt32(intID[i]) / 1000];
                        intArea[i] = intPA[Convert.ToInt32(intID[i]) / 1000];
                    } else if (intSource == 1) {
                        // The id divided by 1000000 gives the prefecture number; for example, id
                        // 7201001 gives 7. intPN[6] then gives the area, so intPN holds prefecture
                        // 1 at position 0.
                        intPref[i] = Convert.ToInt32(intID[i]) / 1000000;
                        intArea[i] = intPN[intPref[i] - 1];
                    }
                }
            }
        }
        //---経緯度（度分）を経緯度（度）に変換
        public double LatLong_DMToDeg(string strDeg,int intDeg){
            // Parses degrees-and-minutes text, where intDeg is the count of degree digits and one
            // separator follows them. Any other intDeg returns -1. For example, "35,30.5" with
            // intDeg 2 gives iDot = 7 - 2 - 1 = 4, minutes "30.5", and a result of 35 + 30.5 / 60
            // ≈ 35.508. This parses text in the form LatLong_DegMinSecToDM produces.
            double dblConversion = -1;
            int iDot = 0;
            if (intDeg == 2) {
                iDot = strDeg.Length - intDeg - 1;
                dblConversion = Convert.ToDouble(strDeg.Substring(0, 2)) + (Convert.ToDouble(strDeg.Substring(3, iDot)) / 60);
            } else if (intDeg == 3) {
                iDot = strDeg.Length - intDeg - 1;
                dblConversion = Convert.ToDouble(strDeg.Substring(0, 3)) + (Convert.ToDouble(strDeg.Substring(4, iDot)) / 60);
            }
            return dblConversion;
        }
        DataRow[] SelectNearPoint5(DataRow[] rowIdx, int iCnt, double dblLat, double dblLong) {
            // Keeps the five rows nearest to the given point out of the first iCnt rows and
            // returns them nearest first. The first five rows fill the slots. After that, a row
            // replaces the slot holding the current largest distance only when it is closer.
            DataRow[] rowIdx5 = new DataRow[5];
            DataRow[] rowIdx5s = new DataRow[5];
            double dblDistanceBuf = 0.0;
            double[] dblDistance = new double[5];
            // The prefix is picked by station_type, so station_type must be 0 or 1 for the index
            // to be valid.
            string[] st = {"[ア]", "[国]"};
            // With fewer than five rows, all three arrays shrink to iCnt, so every row is kept.
            if (iCnt < 5) {
                rowIdx5 = new DataRow[iCnt];
                rowIdx5s = new DataRow[iCnt];
                dblDistance = new double[iCnt];
            }
            for (int i = 0; i < iCnt; i++) {
                DataRow dr = rowIdx[i];
                // Degrees, arcminutes and arcseconds are combined into decimal degrees. For
                // example, 35° 30' 36" gives 35 + 0.5 + 0.01 = 35.51.
                double dblLat2 = Convert.ToDouble(rowIdx[i]["lat_degrees"])
                    + Convert.ToDouble(rowIdx[i]["lat_arcmin"]) / 60.0
                    + Convert.ToDouble(rowIdx[i]["lat_second"]) / (60.0 * 60.0);
                double dblLong2 = Convert.ToDouble(rowIdx[i]["long_degrees"])
                    + Convert.ToDouble(rowIdx[i]["long_arcmin"]) / 60.0
                    + Convert.ToDouble(rowIdx[i]["long_second"]) / (60.0 * 60.0);
                // The distance label below divides this value by 1000 and marks it as km.
                double dblD = Datum.LLDistance(dblLat, dblLong, dblLat2, dblLong2);
                if (i < 5) {
                    rowIdx5[i] = rowIdx[i];
                    // The prefix and distance are written into the row's own station_name, so the
                    // shared DataTable changes and MakeStationList reads back the labelled name.
                    // For example, type 0 at 12345 gives "[ア](12.3km)：" followed by the old name.
                    rowIdx5[i]["station_name"] = st[Convert.ToInt32(rowIdx5[i]["station_type"])] + "(" + String.Format("{0:F1}", dblD / 1000) + "km)：" + rowIdx5[i]["station_name"];
                    dblDistance[i] = dblD;
                    dblDistanceBuf = Math.Max(dblDistanceBuf, dblD);
                } else {
                    // 最大距離より小さい時.
                    if (dblD < dblDistanceBuf) {
                        // Finds the slot whose distance equals the current largest distance. If
                        // two slots tie, the first one is replaced.
                        for (int j = 0; j < 5; j++) {
                            if (dblDistance[j] == dblDistanceBuf) {
                                rowIdx5[j] = rowIdx[i];
                                rowIdx5[j]["station_name"] = st[Convert.ToInt32(rowIdx[i]["station_type"])] + "(" + String.Format("{0:F1}", dblD / 1000) + "km)：" + rowIdx[i]["station_name"];
                                dblDistance[j] = dblD;
                                // Setting the buffer to the new distance and then taking the
                                // maximum over all five slots gives the new largest distance among
                                // the kept rows.
                                dblDistanceBuf = dblD;
                                for (int k = 0; k < 5; k++) {
                                    dblDistanceBuf = Math.Max(dblDistanceBuf, dblDistance[k]);
                                }
                                break;
                            }
                        }
                    }
                }
            }
            // The copy only makes rowIdx5s the right length; the sort below overwrites every
            // entry.
            rowIdx5.CopyTo(rowIdx5s, 0);

            bool[] blCheck = new bool[rowIdx5.GetLength(0)];
            for (int i = 0; i < rowIdx5.GetLength(0); i++) {
                blCheck[i] = false;
            }
            // Selection sort by distance: each pass takes the smallest distance not yet used, so
            // the output runs from nearest to farthest.
            for (int i = 0; i < rowIdx5.GetLength(0); i++) {
                double dblMin = 99999999.0;
                int intMin = -1;
                for (int j = 0; j < rowIdx5.GetLength(0); j++) {
                    if (blCheck[j] == false) {
                        if (dblMin > dblDistance[j]) {
                            dblMin = dblDistance[j];
                            intMin = j;
                        }
                    }
                }
                rowIdx5s[i] = rowIdx5[intMin];
                blCheck[intMin] = true;
            }
            return rowIdx5s;
        }

        //アメダスフォルダのデータ形式を判定
        private int AMeDASDataFolder(int intY, int intM, string strFolder) {
            // Decides the folder layout for one year and month by checking which subfolder exists.
            // It tries layouts 2004, 2010, 2000 and 1999 in that order, and the first match wins.
            // For 2005-03 it looks for hourly\200503, then 10min_h\2005\03, then 200503, then
            // 2005. It returns -1 if the path is shorter than 7 characters, if its last folder is
            // not named amedas in any letter case, or if no layout folder exists.
            int intDataFormat = -1;
            if (strFolder.Length < 7) {
                return intDataFormat;
            }
            if (Path.GetFileName(strFolder).ToLower() != "amedas") {
                return intDataFormat;
            }
            if (Directory.Exists(strFolder + "\\hourly\\" + Convert.ToString(intY * 100 + intM))) {
                intDataFormat = 2004;
            }
            if (intDataFormat == -1 && Directory.Exists(strFolder + "\\10min_h\\" + intY + "\\" + string.Format("{0:D2}", intM))) {
                intDataFormat = 2010;
            }
            if (intDataFormat == -1 && Directory.Exists(strFolder + "\\" + Convert.ToString(intY * 100 + intM))) {
                intDataFormat = 2000;
            }
            if (intDataFormat == -1 && Directory.Exists(strFolder + "\\" + Convert.ToString(intY))) {
                intDataFormat = 1999;
            }
            return intDataFormat;
        }

        /// <summary>
        /// Reports whether the first three characters of the path, such as "D:\", name a drive that
        /// GetDriveType reports as a CD-ROM drive.
        /// </summary>
        public bool SearchDrive(string strFile) {
            if (strFile.Substring(0, 2) == "\\") {
                return false;
            }
            if (Convert.ToInt32(GetDriveType(strFile.Substring(0, 3))) == DRIVE_CDROM) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true only after ltm_data has been written or updated. It returns false on a read
        /// error, a missing folder, no valid hours or a user No, and each of these is shown to the
        /// user first. The wait cursor is set back to Default before every message box and on every
        /// return.
        /// </summary>
        public bool ReadLongMeteorologyData(string[] strFile,string[] strNIESFile,int intID, ref DataSet mds,ref int[] intFormat, bool blType, int intRep, bool blCDROM, Form formLMS) {
            //-intRep 1/地方交通局気象測定局，-2/NIES気象補正ネット，2/NIES GRIDPRISM，-3/福大気候測定局，3/福大気高測測定局
            //blType:false アメダス，true NIES気象補正ネット，福大気象測定局
            //-intFormat -1999/アメダス（現行の気象官署の気象台），-2000/アメダス（100観測所化以前の形式）
            //-----------2004/アメダス（現行形式のCD-ROM），2010/アメダス（現行形式のDVD-ROM）
            //-blCDROM CDROMかどうか(アメダスだけ)
            int intDataFormat = -1;
            // The word used in the disc prompts. It switches once a month of 2009 is reached and
            // stays switched for later months.
            string strDriveName = "CD-ROM";

            // The period comes from the first lt_meteorology row, so that table must already have
            // a row when this is called.
            DateTime dtStart = Convert.ToDateTime(mds.Tables["lt_meteorology"].Rows[0]["date_start"]);
            DateTime dtEnd = Convert.ToDateTime(mds.Tables["lt_meteorology"].Rows[0]["date_end"]);

            // There are 24 slots per day: slot 24*d + h - 1 holds day d after dtStart at hour h.
            // For example, a 31-day period has 744 slots, and slot 25 is the second day at hour 2.
            LtmData[] LD = new LtmData[DatePeriod(dtStart, dtEnd)*24];
            for (int i = 0; i < LD.GetLength(0); i++) {
                LD[i].Initialize();
            }
            for (int j = 0; j < LD.GetLength(0) / 24; j++) {
                for (int i = 0; i < 24; i++) {
                    LD[24 * j + i].dtDate = dtStart.AddDays(j);
                    LD[24 * j + i].intHour = i+1;
                }
            }

            // Existing ltm_data rows are counted once here. blC3Check marks which of them get
            // matched to a slot, and on the paths that rewrite every hour, the rows left unmarked
            // are deleted at the end. With no rows, a one-element array is still created.
            int totalC3 = mds.Tables["ltm_data"].Rows.Count;
            bool[] blC3Check = new bool[1];
            if (totalC3 >0) {
                blC3Check = new bool[totalC3];
                for (int i = 0; i < totalC3; i++) {
                    blC3Check[i] = false;
                }
            }

            int iFile;
            string[] strReadFile;
            DriveInfo selectDrive;
            if (!blType) { //アメダスを選択した場合
                // One file per calendar month in the period. For example, 2004-11 to 2005-02 gives
                // (2 * 12) - 10 - 10 = 4 files.
                iFile = (dtEnd.Year - dtStart.Year + 1) * 12 - (dtStart.Month - 1) - (12 - dtEnd.Month); //ファイルの個数
                strReadFile = new string[iFile];
                intFormat = new int[iFile];
                // The drive is taken from the first two characters, such as "D:", so this expects
                // a folder path that begins with a drive letter.
                selectDrive = new DriveInfo(strFile[0].Substring(0, 2));
            } else {//国立環境研究所（NIES）を選択した場合
                iFile = strNIESFile.GetLength(0);
                // On this route, every listed file is read in order and no per-month file names
                // are built.
                strReadFile = strNIESFile;
                selectDrive = new DriveInfo(strNIESFile[0].Substring(0, 2));
            }

            string tmpVolumeLabel = "";
            int iY = dtStart.Year;
            int iM = dtStart.Month;

            formLMS.Cursor = Cursors.WaitCursor;
            for (int i = 0; i < iFile; i++) {
                if (!blType) {
                    iY = dtStart.Year;
                    // The month offset i becomes a year and month. For example, a start of 2004-11
                    // with i = 3 gives month 14, which becomes 2005-02.
                    iM = dtStart.Month + i;
                    while (iM > 12) {
                        iY++;
                        iM = iM - 12;
                    }
                    if (blCDROM) {
                        //1枚目のCD-ROMが入っているか
                        if (iY == 2009) {
                            strDriveName = "DVD-ROM";
                        }
                        // Before the first file, the user is asked to confirm or insert the first
                        // disc. The volume label read afterwards is the reference that later swaps
                        // are compared against.
                        if (i == 0) { //選択したドライブ直下のボリューム名を取得し初期値と比較する．
                            if (selectDrive.IsReady) {
                                formLMS.Cursor = Cursors.Default;
                                MessageBoxComment.InformationMessage("(１枚目の)アメダス" + strDriveName + "がCD-ROMドライブに入っているのを\n確認して「OK」を押してください。");
                            } else {
                                // Repeats the prompt until the drive reports ready.
                                while (!selectDrive.IsReady) {
                                    formLMS.Cursor = Cursors.Default;
                                    MessageBoxComment.InformationMessage("(１枚目の)アメダス" + strDriveName + "をCD-ROMドライブに入れて「OK」を押してください。");
                                }
                            }
                            tmpVolumeLabel = selectDrive.VolumeLabel;
                            formLMS.Cursor = Cursors.WaitCursor;
                        }
                    }
                    // The layout is detected again for each month, so one period can span several
                    // layouts, and intFormat records one layout per file.
                    intDataFormat = AMeDASDataFolder(iY, iM, strFile[0]);
                    if (intDataFormat == -1) {
                        formLMS.Cursor = Cursors.Default;
                        MessageBoxComment.ErrorMessage("アメダスフォルダが指定されていないか、\n指定計算期間のアメダスフォルダではありません。");
                        return false;
                    }
                    intFormat[i] = intDataFormat;
                    if (intDataFormat == 1999) {
                        // Layout 1999 has one file per month holding all stations, for example
                        // 2005\AMD2005.03. The binary reader keeps only the records for intID.
                        strReadFile[i] = strFile[0] + "\\" + iY + "\\AMD" + iY + "." + string.Format("{0:D2}", iM);
                    } else if (intDataFormat == 2000) {
                        // Layouts 2000 and 2004 have one CSV per station under an area folder
                        // numbered intID / 1000. For example, id 47123 in 2005-03 gives
                        // 200503\area47\h47123_200503.csv for layout 2000, or
                        // hourly\200503\area47\ah47123_200503.csv for layout 2004.
                        strReadFile[i] = strFile[0] + "\\" + iY + string.Format("{0:D2}", iM) + "\\area" + string.Format("{0:D2}", (intID / 1000)) + "\\h" + intID + "_" + iY + string.Format("{0:D2}", iM) + ".csv";
                    } else if (intDataFormat == 2004) {
                        // strReadFile[i] is still null at this point, and concatenating null with
                        // a string gives just that string. So += produces the same path as =
                        // would.
                        strReadFile[i] += strFile[0] + "\\hourly\\" + iY + string.Format("{0:D2}", iM) + "\\area" + string.Format("{0:D2}", (intID / 1000))
                            + "\\ah" + intID + "_" + iY + string.Format("{0:D2}", iM) + ".csv";
                    } else if (intDataFormat == 2010) {
                        // Layout 2010 uses the station id as the file extension, for example
                        // 10min_h\2005\03\amd_10minh_200503.47123.
                        strReadFile[i] = strFile[0] + "\\10min_h\\" + iY + "\\" + string.Format("{0:D2}", iM) + "\\amd_10minh_"
                            + iY + string.Format("{0:D2}", iM) + "." + intID;
                    }
                }
                if (!blType) {
                    if (intDataFormat == 1999) {
                        // All readers share LD and write only the slots whose date falls inside
                        // the period, so every file merges into the one buffer.
                        if (!ReadLongMeteorologyAMeDAS_Bin(strReadFile[i], intID, ref mds, intRep, dtStart, dtEnd,ref LD, formLMS)) {
                            return false;
                        }
                    } else if ((intDataFormat == 2000) || intDataFormat == 2004) {
                        if (!ReadLongMeteorologyAMeDAS_CSV(strReadFile[i], intID, ref mds, dtStart, dtEnd, intRep, intDataFormat, ref LD, formLMS)) {
                            return false;
                        }
                    } else {
                        if (!ReadLongMeteorologyAMeDAS_Bin2010(strReadFile[i], intID, ref mds, intRep, dtStart, dtEnd, ref LD, formLMS)) {
                            return false;
                        }
                    }

                    //1セクションが終了・2セクションはあるので、CD-ROMを交換作業を実施するかの確認
                    if ((blCDROM) && (i + 1 != iFile)) {
                        bool blSwap;
                        string tmpShow = "";
                        // Whether the next month is on another disc is decided from the month just
                        // read. Layouts 1999 and 2000 swap after December. Layout 2004 swaps after
                        // June and December, except June of 2009, and labels the December 2008
                        // swap as a DVD. Layout 2010 never asks.
                        switch (intDataFormat) {
                            //例外あり.
                            case 1999:
                            case 2000:
                                if (iM == 12) {
                                    tmpShow = "次の年（" + (iY + 1) + "年(Disk 1)）のCD-ROM";
                                    blSwap = true;
                                } else {
                                    blSwap = false;
                                }
                                break;
                            case 2004:
                                if (((iY + 1) == 2009) && (iM == 12)) {
                                    tmpShow = "次の年（" + (iY + 1) + "年）のDVD-ROM";
                                    blSwap = true;
                                } else if (((iY) == 2009) && (iM == 6)) {
                                    blSwap = false;
                                } else if ((iM == 6) || (iM == 12)) {
                                    if (iM == 6) {
                                        tmpShow = "同年の２枚目（" + (iY) + "年 Disk 2）のCD-ROM";
                                    } else {
                                        tmpShow = "次の年（" + (iY + 1) + "年(Disk 1)）のCD-ROM";
                                    }
                                    blSwap = true;
                                } else {
                                    blSwap = false;
                                }
                                break;
                            default:
                                blSwap = false;
                                break;
                        }
                        if (blSwap) {
                            formLMS.Cursor = Cursors.Default;
                            MessageBoxComment.InformationMessage(tmpShow + "と交換してください。\n交換が終わったら「OK」ボタンを押してください。");
                            string volumeLabel2 = tmpVolumeLabel;

                            // Loops until the drive is ready and its volume label differs from the
                            // label recorded for the previous disc, so reinserting the same disc
                            // prompts again.
                            while (true) {
                                while (true) {
                                    if(selectDrive.IsReady){
                                        break;
                                    }
                                    MessageBoxComment.InformationMessage(tmpShow + "を\nCD-ROMドライブに入れて「OK」を押してください。");
                                }
                                volumeLabel2 = selectDrive.VolumeLabel;
                                if (tmpVolumeLabel == volumeLabel2) {
                                    MessageBoxComment.InformationMessage(tmpShow + "を\nCD-ROMドライブに入れて「OK」を押してください。\n（CD-ROMが交換されていない可能性があります）");
                                }
                                if (tmpVolumeLabel != volumeLabel2) {
                                    break;
                                }
                            }
                            // The new label becomes the reference for the next swap.
                            tmpVolumeLabel = volumeLabel2;
                            formLMS.Cursor = Cursors.WaitCursor;
                        }
                    }
                    //NIES気象補正ネットのCSVファイル
                } else {
                    if (!ReadLongMeteorologyNIESCSV(strReadFile[i], intID, ref mds, dtStart, dtEnd, ref LD, formLMS)) {
                        return false;
                    }
                }
            }

            if (!blType) {
                // On the file-folder route, intRep 2 only copies sunshine onto rows that already
                // exist in ltm_data. Every other intRep rewrites all hours of the period.
                if (intRep != 2) {
                    //時間分類の算出
                    CalcHourClass(mds);
                    //欠測データ率の算出
                    int intCheckAll = LD.GetLength(0);
                    // An hour counts as valid only when wind direction, wind speed, temperature
                    // and sunshine are all present. For example, 600 valid slots out of 744 shows
                    // as 80.65% in the question below.
                    int intCheckNull = 0;
                    for (int i = 0; i < LD.GetLength(0); i++) {
                        if (LD[i].intWD != Convert.ToInt32(strNull) && LD[i].strWS != strNull && LD[i].strTemp != strNull && LD[i].strSun != strNull) {
                            intCheckNull++;
                        }
                    }
                    double dblCheck = Convert.ToDouble(intCheckNull) / Convert.ToDouble(intCheckAll);
                    formLMS.Cursor = Cursors.Default;
                    // A ratio of exactly zero stops with an error before the question is asked.
                    if (dblCheck == 0) {
                        MessageBoxComment.ErrorMessage("有効なデータがないため、登録処理を行えません。");
                        return false;
                    }
                    //データカットのメッセージボックス
                    if (MessageBoxComment.QuestionMessage("この測定局の以下のデータを使用しますか？\n\n　総時間数：" + intCheckAll + "\n　有効データ数：" + intCheckNull + "（" + String.Format("{0:F2}", (dblCheck * 100)) + "％）", true) == DialogResult.No) {
                        // On this path nothing has been written to ltm_data yet, so cancelling
                        // leaves the table as it was.
                        blDataCancel = true;
                        return false;
                    }
                    formLMS.Cursor = Cursors.WaitCursor;
                    //LDデータベースに入力
                    for (int i = 0; i < LD.GetLength(0); i++) {
                        // Each slot reuses the first unmatched ltm_data row with the same date and
                        // hour. blC3Check stops one row from being claimed by two slots.
                        bool blRowAdd = false;
                        int iRow = -1;
                        // When the table started out empty, every slot gets a new row.
                        if (totalC3 == 0) { //まだ何もデータがない時は，新規テーブルを作る
                            blRowAdd = true;
                        } else {
                            for (int j = 0; j < totalC3; j++) {
                                //既に使用済みでないか？
                                if (!blC3Check[j]) {
                                    //存在していれば、再使用
                                    if (Convert.ToDateTime(mds.Tables["ltm_data"].Rows[j]["date"]) == LD[i].dtDate) {
                                        if (Convert.ToInt32(mds.Tables["ltm_data"].Rows[j]["hour"]) == LD[i].intHour) {
                                            iRow = j;
                                            blC3Check[j] = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        DataRow dr;
                        if (iRow != -1) {
                            dr = mds.Tables["ltm_data"].Rows[iRow]; //見つかったので、変更
                        } else {
                            dr = mds.Tables["ltm_data"].NewRow(); //見つからなかったので、追加
                            // New rows take ltm_id from the lt_meteorology row, which ties them to
                            // that period's header.
                            dr["ltm_id"] = mds.Tables["lt_meteorology"].Rows[0]["ltm_id"];
                            blRowAdd = true;
                        }
                        dr["date"] = LD[i].dtDate;
                        dr["hour"] = LD[i].intHour;
                        dr["wind_direction"] = LD[i].intWD;
                        dr["wind_speed"] = LD[i].strWS;
                        dr["temperature"] = LD[i].strTemp;
                        dr["sunshine"] = LD[i].strSun;
                        // This route always stores the solar-radiation missing marker, because its
                        // readers never set strSolar.
                        dr["solar_radiation"] = strSolarNull;
                        // day_class comes from the ltm_class date ranges. hour_class reads
                        // intHourClass at intHour - 1, which maps hours 1–24 to indexes 0–23.
                        dr["day_class"] = DateToDayClass(mds, LD[i].dtDate);
                        dr["hour_class"] = intHourClass[LD[i].intHour - 1];
                        if (blRowAdd) {
                            mds.Tables["ltm_data"].Rows.Add(dr);
                        }
                    }
                    // Rows that existed before and matched no slot, such as hours outside a
                    // shortened period, are deleted.
                    if (totalC3 > 0) {
                        for (int i = 0; i < totalC3; i++) {
                            if (blC3Check[i] == false) {
                                mds.Tables["ltm_data"].Rows[i].Delete();
                            }
                        }
                    }
                } else { //福大気候測定局
                    // Sunshine from the files is copied onto existing rows that match on date and
                    // hour. No row is added or deleted here, so hours that have no row are
                    // ignored.
                    int intCheckAll,intCheckNull;
                    double dblCheck;
                    for (int i = 0; i < LD.GetLength(0); i++) {
                        for (int j = 0; j < mds.Tables["ltm_data"].Rows.Count; j++) {
                            if (mds.Tables["ltm_data"].Rows[j].RowState != DataRowState.Deleted) {
                                //存在していれば、再使用
                                if (!blC3Check[j]) {
                                    if (Convert.ToDateTime(mds.Tables["ltm_data"].Rows[j]["date"]) == LD[i].dtDate) {
                                        if (Convert.ToInt32(mds.Tables["ltm_data"].Rows[j]["hour"]) == LD[i].intHour) {
                                            blC3Check[j] = true;
                                            mds.Tables["ltm_data"].Rows[j]["sunshine"] = LD[i].strSun;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Here validity is counted over the table's rows, not the buffer. Wind
                    // direction, wind speed and temperature must be present, plus at least one of
                    // sunshine or solar radiation. The total is still the slot count.
                    intCheckAll = LD.GetLength(0);
                    intCheckNull = 0;
                    for (int i = 0; i < mds.Tables["ltm_data"].Rows.Count; i++) {
                        if (mds.Tables["ltm_data"].Rows[i].RowState != DataRowState.Deleted) {
                            DataRow dr = mds.Tables["ltm_data"].Rows[i];
                            if (dr["wind_direction"].ToString().Trim() != strNull && dr["wind_speed"].ToString().Trim() != strNull && dr["temperature"].ToString().Trim() != strNull) {
                                if (dr["sunshine"].ToString().Trim() != strNull || dr["solar_radiation"].ToString().Trim() != strSolarNull) {
                                    intCheckNull++;
                                }
                            }
                        }
                    }
                    dblCheck = Convert.ToDouble(intCheckNull) / Convert.ToDouble(intCheckAll);
                    formLMS.Cursor = Cursors.Default;
                    if (dblCheck == 0) {
                        MessageBoxComment.ErrorMessage("有効なデータがないため、登録処理を行えません。");
                        return false;
                    }
                    //データカットのメッセージボックス
                    if (MessageBoxComment.QuestionMessage("これら測定局の以下のデータを使用しますか？\n\n　総時間数：" + intCheckAll + "\n　有効データ数：" + intCheckNull + "（" + String.Format("{0:F2}", (dblCheck * 100)) + "％）", true) == DialogResult.No) {
                        blDataCancel = true;
                        return false;
                    }
                }
            } else { //NIES気象補正ネットのCSVファイル
                // On the CSV route, intRep -1 checks the buffer and then rewrites all hours.
                // intRep 2 first copies solar radiation onto existing rows, checks those rows,
                // then rewrites all hours. Any other intRep goes straight to the rewrite with no
                // check or question.
                int intCheckAll,intCheckNull;
                double dblCheck;
                //欠測データ率の算出
                if (intRep == -1) { //全国一般環境大気測定局
                    intCheckAll = LD.GetLength(0);
                    intCheckNull = 0;
                    for (int i = 0; i < LD.GetLength(0); i++) {
                        // ReadLongMeteorologyNIESCSV stores the SUN column in strSolar, so solar
                        // radiation takes the place of sunshine in this test.
                        if (LD[i].intWD != Convert.ToInt32(strNull) && LD[i].strWS != strNull && LD[i].strTemp != strNull && LD[i].strSolar != strSolarNull) {
                            intCheckNull++;
                        }
                    }
                    dblCheck = Convert.ToDouble(intCheckNull) / Convert.ToDouble(intCheckAll);
                    formLMS.Cursor = Cursors.Default;
                    if (dblCheck == 0) {
                        MessageBoxComment.ErrorMessage("有効なデータがないため、登録処理を行えません。");
                        return false;
                    }
                    //データカットのメッセージボックス
                    if (MessageBoxComment.QuestionMessage("この測定局の以下のデータを使用しますか？\n\n　総時間数：" + intCheckAll + "\n　有効データ数：" + intCheckNull + "（" + String.Format("{0:F2}", (dblCheck * 100)) + "％）", true) == DialogResult.No) {
                        blDataCancel = true;
                        return false;
                    }
                } else if (intRep == 2) { //全国一般環境大気測定局NIES GRIDPRISM
                    for (int i = 0; i < LD.GetLength(0); i++) {
                        for (int j = 0; j < mds.Tables["ltm_data"].Rows.Count; j++) {
                            if (mds.Tables["ltm_data"].Rows[j].RowState != DataRowState.Deleted) {
                                //存在していれば、再使用
                                if (!blC3Check[j]) {
                                    if (Convert.ToDateTime(mds.Tables["ltm_data"].Rows[j]["date"]) == LD[i].dtDate) {
                                        if (Convert.ToInt32(mds.Tables["ltm_data"].Rows[j]["hour"]) == LD[i].intHour) {
                                            blC3Check[j] = true;
                                            mds.Tables["ltm_data"].Rows[j]["solar_radiation"] = LD[i].strSolar;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    intCheckAll = LD.GetLength(0);
                    intCheckNull = 0;
                    for (int i = 0; i < mds.Tables["ltm_data"].Rows.Count; i++) {
                        if (mds.Tables["ltm_data"].Rows[i].RowState != DataRowState.Deleted) {
                            DataRow dr = mds.Tables["ltm_data"].Rows[i];
                            if (dr["wind_direction"].ToString().Trim() != strNull && dr["wind_speed"].ToString().Trim() != strNull && dr["temperature"].ToString().Trim() != strNull) {
                                if (dr["sunshine"].ToString().Trim() != strNull || dr["solar_radiation"].ToString().Trim() != strSolarNull) {
                                    intCheckNull++;
                                }
                            }
                        }
                    }
                    dblCheck = Convert.ToDouble(intCheckNull) / Convert.ToDouble(intCheckAll);
                    formLMS.Cursor = Cursors.Default;
                    if (dblCheck == 0) {
                        MessageBoxComment.ErrorMessage("有効なデータがないため、登録処理を行えません。");
                        return false;
                    }
                    //データカットのメッセージボックス
                    if (MessageBoxComment.QuestionMessage("これら測定局の以下のデータを使用しますか？\n\n　総時間数：" + intCheckAll + "\n　有効データ数：" + intCheckNull + "（" + String.Format("{0:F2}", (dblCheck * 100)) + "％）", true) == DialogResult.No) {
                        blDataCancel = true;
                        return false;
                    }
                }
                formLMS.Cursor = Cursors.WaitCursor;
                //LDデータベースに入力
                CalcHourClass(mds);
                // CalcHourClass has just run, so intHourClass is ready for the hour_class column.
                for (int i = 0; i < LD.GetLength(0); i++) {
                    bool blRowAdd = false;
                    int iRow = -1;
                    if (intRep != 2) {
                        if (totalC3 == 0) {   //テーブルは存在するが、何もデータがなかった時
                            blRowAdd = true;
                        } else {
                            for (int j = 0; j < totalC3; j++) {
                                //既に使用済みでないか？
                                if (!blC3Check[j]) {
                                    //存在していれば、再使用
                                    if (Convert.ToDateTime(mds.Tables["ltm_data"].Rows[j]["date"]) == LD[i].dtDate) {
                                        if (Convert.ToInt32(mds.Tables["ltm_data"].Rows[j]["hour"]) == LD[i].intHour) {
                                            iRow = j;
                                            blC3Check[j] = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    } else {
                        for (int j = 0; j < totalC3; j++) {
                            if (i < blC3Check.Length) { blC3Check[i] = false; }
                            if (mds.Tables["ltm_data"].Rows[j].RowState != DataRowState.Deleted) {
                                //存在していれば、再使用
                                if (!blC3Check[j]) {
                                    if (Convert.ToDateTime(mds.Tables["ltm_data"].Rows[j]["date"]) == LD[i].dtDate) {
                                        if (Convert.ToInt32(mds.Tables["ltm_data"].Rows[j]["hour"]) == LD[i].intHour) {
                                            iRow = j;
                                            blC3Check[j] = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    DataRow dr;
                    if (iRow != -1) {
                        dr = mds.Tables["ltm_data"].Rows[iRow]; //見つかったので、変更
                    } else {
                        dr = mds.Tables["ltm_data"].NewRow(); //見つからなかったので、追加
                        dr["ltm_id"] = mds.Tables["lt_meteorology"].Rows[0]["ltm_id"];
                        blRowAdd = true;
                    }
                    dr["date"] = LD[i].dtDate;
                    dr["hour"] = LD[i].intHour;
                    dr["wind_direction"] = LD[i].intWD;
                    dr["wind_speed"] = LD[i].strWS;
                    dr["temperature"] = LD[i].strTemp;
                    // This route stores the sunshine missing marker and puts the file's values
                    // into solar_radiation instead.
                    dr["sunshine"] = strNull;
                    dr["solar_radiation"] = LD[i].strSolar;
                    dr["day_class"] = DateToDayClass(mds, LD[i].dtDate);
                    dr["hour_class"] = intHourClass[LD[i].intHour - 1];

                    if (blRowAdd) {
                        mds.Tables["ltm_data"].Rows.Add(dr);
                    }
                }
                if (totalC3 > 0) {
                    for (int i = 0; i < totalC3; i++) {
                        if (blC3Check[i] == false) {
                            mds.Tables["ltm_data"].Rows[i].Delete();
                        }
                    }
                }
            }
            formLMS.Cursor = Cursors.Default;
            return true;
        }

        /// <summary>
        /// Reads fixed-size records, one station-day each. Each record holds a 2-byte field, the
        /// station id, two year fields, month, day, 24 hours of five values each, and 50 trailing
        /// bytes. Only records for intID whose date falls inside the period are copied into that
        /// day's 24 slots.
        /// </summary>
        private bool ReadLongMeteorologyAMeDAS_Bin(string strFile, int intID, ref DataSet mds, int intRep, DateTime dtStart, DateTime dtEnd, ref LtmData[] LD, Form formLMS) {
            bool blType = true;
            int iCnt = 0;
            try {
                using (FileStream fs = new FileStream(strFile, FileMode.Open, FileAccess.Read))
                using (BinaryReader br = new BinaryReader(fs)) {
                    // PeekChar returns -1 at the end of the stream, which ends the loop.
                    while (br.PeekChar() != -1) {
                        iCnt++;
                        int[] iWork = new int[24 * 5];
                        string chk1 = Convert.ToString(br.ReadBytes(2));
                        int tmpTargetID = br.ReadInt32();
                        short tmpYear2 = br.ReadInt16();
                        short tmpYear3 = br.ReadInt16();
                        // The second year field plus 1900 gives the year; for example, a stored
                        // 105 gives 2005.
                        int tmpYear = 1900 + tmpYear3;
                        int tmpMonth = br.ReadInt16();
                        int tmpDay = br.ReadInt16();
                        // For each hour, iWork stores five values starting at 5*j: an int16, two
                        // bytes, then two int16s. Below, +1 is wind direction, +2 is wind speed,
                        // +3 is sunshine and +4 is temperature; the last two are divided by 10.
                        for (int j = 0; j < 24; j++) {
                            iWork[(5 * j)] = br.ReadInt16();
                            iWork[(5 * j) + 1] = Convert.ToInt32(br.ReadByte());
                            iWork[(5 * j) + 2] = Convert.ToInt32(br.ReadByte());
                            iWork[(5 * j) + 3] = br.ReadInt16();
                            iWork[(5 * j) + 4] = br.ReadInt16();
                        }
                        // The 50 trailing bytes are read only to move on to the next record.
                        string tmpPadding = Convert.ToString(br.ReadBytes(50));
                        if (tmpTargetID == intID) {
                            DateTime dtAmeDAS = Convert.ToDateTime(tmpYear + "/" + tmpMonth + "/" + tmpDay);
                            if (dtStart <= dtAmeDAS && dtEnd >= dtAmeDAS) {

                                // Finds the slot for hour 1 of the record's day and writes hours 1
                                // to 24 into slots i to i + 23. This depends on LD being laid out
                                // in whole days.
                                for (int i = 0; i < LD.GetLength(0); i++) {
                                    if (LD[i].dtDate == dtAmeDAS) {
                                        for (int j = 0; j < 24; j++) {
                                            // With intRep 2, only sunshine is taken from the file.
                                            if (intRep != 2) {
                                                // A byte of 255 means missing and becomes the 9999
                                                // marker.
                                                if (iWork[5 * j + 1] == 255) {
                                                    LD[i + j].intWD = Convert.ToInt32(strNull);
                                                } else {
                                                    LD[i + j].intWD = iWork[5 * j + 1];
                                                }

                                                if (iWork[5 * j + 2] == 255) {
                                                    LD[i + j].strWS = strNull;
                                                } else {
                                                    LD[i + j].strWS = Convert.ToString(iWork[5 * j + 2]);
                                                }

                                                // An int16 of 32767 means missing. Otherwise tenths
                                                // of a degree become kelvin; for example, 153 gives
                                                // 288.45.
                                                if (iWork[5 * j + 4] == 32767) {
                                                    LD[i + j].strTemp = strNull;
                                                } else {
                                                    LD[i + j].strTemp = Convert.ToString(Kelvin + (iWork[5 * j + 4] / 10.0));
                                                }
                                            }

                                            if (iWork[5 * j + 3] == 32767) { //現行、それ以前は無いので場合分けは不要
                                                LD[i + j].strSun = strNull;
                                            } else {
                                                // For example, a stored 7 gives sunshine "0.7".
                                                LD[i + j].strSun = Convert.ToString(iWork[5 * j + 3] / 10.0);
                                            }
                                        }
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            } catch (FileNotFoundException e) {
                // FileNotFoundException derives from IOException, so it has to be caught first to
                // get its own message. Each handler resets the cursor and returns false; slots
                // already filled from this file stay in LD.
                formLMS.Cursor = Cursors.Default;
                MessageBoxComment.FileNotFoundMessage(strFile);
                return false;
            } catch (IOException e) {
                formLMS.Cursor = Cursors.Default;
                MessageBoxComment.IOMessage();
                return false;
            } catch (Exception e) {
                formLMS.Cursor = Cursors.Default;
                // iCnt counts the records started, so the message can point to the record being
                // read when the failure happened.
                if (iCnt == 0) {
                    MessageBoxComment.ErrorMessage(e.Message);
                } else {
                    MessageBoxComment.ErrorMessage("（" + strFile + "：観測所 " + iCnt + "番目）\n" + e.Message);
                }
                return false;
            }
            return blType;
        }

        /// <summary>
        /// Counts the days from dtS to dtE, both included, by adding up month lengths. For example,
        /// 2004-11-15 to 2005-02-10 gives 30 - 15 + 1 = 16, plus 31 for December, plus 31 + 10 in
        /// 2005, for a total of 88.
        /// </summary>
        int DatePeriod(DateTime dtS, DateTime dtE) {
            int ToL = 0; //戻り値（日数の累計）
            if (dtS.Year == dtE.Year) {
                //計算開始年と計算終了年が同じならば
                if (dtS.Month == dtE.Month) {
                    //計算開始月と計算終了月が同じならば
                    ToL = dtE.Day - dtS.Day + 1;
                } else {
                    //計算開始月と計算終了月が異なるならば
                    for (int i = 1; i <= 12; i++) {
                        // Walking months 1 to 12: the start month sets the count to its remaining
                        // days, later months add their full length, and the end month adds its day
                        // and returns. For example, 2005-01-20 to 2005-03-05 gives 12 + 28 + 5 =
                        // 45.
                        if (dtS.Month == i) {
                            ToL = DateTime.DaysInMonth(dtS.Year, i) - dtS.Day + 1;
                        } else {
                            if (dtE.Month == i) {
                                ToL = ToL + dtE.Day;
                                return ToL;
                            }
                            if (dtS.Month < i) {
                                ToL = ToL + DateTime.DaysInMonth(dtS.Year, i);
                            }
                        }
                    }
                }
                return ToL;
            } else {
                //計算開始年と計算終了年が異なるならば
                for (int i = 1; i <= 12; i++) {
                    if (dtS.Month == i) {
                        ToL = DateTime.DaysInMonth(dtS.Year, i) - dtS.Day + 1;
                    } else if (dtS.Month < i) {
                        ToL = ToL + DateTime.DaysInMonth(dtS.Year, i);
                    }
                }

                if (dtS.Year + 1 < dtE.Year) {
                    //間の年の日数を加算
                    for (int i = dtS.Year + 1; i < dtE.Year; i++) {
                        // Each whole year in between adds 365 or 366 days.
                        ToL = ToL + (DateTime.IsLeapYear(i) ? 366 : 365);
                    }
                }
                for (int i = 1; i <= 12; i++) {
                    if (dtE.Month == i) {
                        ToL = ToL + dtE.Day;
                        break;
                    } else if (dtE.Month > i) {
                        ToL = ToL + DateTime.DaysInMonth(dtE.Year, i);
                    }
                }
                return ToL;
            }
        }

        /// <summary>
        /// Reads one station's monthly CSV. The second line gives the year and month in fields 2
        /// and 3, and two more lines are skipped. Each remaining line holds the day, the hour and
        /// that hour's values. Each line inside the period goes to the slot with the same date and
        /// hour, found by scanning LD from the start.
        /// </summary>
        private bool ReadLongMeteorologyAMeDAS_CSV(string strFile, int intID, ref DataSet mds,DateTime dtStart,DateTime dtEnd, int intRep, int intFormat, ref LtmData[] LD,Form formLMS) {
            bool blType = true;
            int iCnt = 0;
            try {
                using (FileStream fs = new FileStream(strFile, FileMode.Open, FileAccess.Read))
                using (StreamReader sr = new StreamReader(fs)) {
                    string strInput;
                    string[] tmpReadChr;
                    if (intFormat == 2000) {
                        strInput = sr.ReadLine();
                        iCnt++;
                        strInput = sr.ReadLine();
                        iCnt++;
                        tmpReadChr = strInput.Split(Convert.ToChar(","));
                        int tmpYear = Convert.ToInt32(tmpReadChr[2]);
                        int tmpMonth = Convert.ToInt32(tmpReadChr[3]);
                        strInput = sr.ReadLine();
                        strInput = sr.ReadLine();
                        iCnt = iCnt + 2;
                        // Layout 2000: fields 3, 4, 5 and 6 are wind direction, wind speed,
                        // temperature in degrees and sunshine. A field of slashes means missing
                        // and leaves the slot's marker as it was; the match is exact and
                        // untrimmed.
                        while ((strInput = sr.ReadLine()) != null) {
                            iCnt++;
                            tmpReadChr = strInput.Split(Convert.ToChar(","));
                            int tmpDayOfMonth = Convert.ToInt32(tmpReadChr[0]);
                            int tmpHour = Convert.ToInt32(tmpReadChr[1]);
                            DateTime dtAmeDAS = Convert.ToDateTime(tmpYear + "/" + tmpMonth + "/" + tmpDayOfMonth);
                            if (dtStart <= dtAmeDAS && dtEnd >= dtAmeDAS) {
                                for (int i = 0; i < LD.GetLength(0); i++) {
                                    if (LD[i].dtDate == dtAmeDAS && LD[i].intHour == tmpHour) {
                                        if (intRep != 2) {
                                            if (tmpReadChr[3] != "//") {
                                                LD[i].intWD = Convert.ToInt32(tmpReadChr[3]);
                                            }
                                            if (tmpReadChr[4] != "//") {
                                                LD[i].strWS = tmpReadChr[4].Trim();
                                            }
                                            if (tmpReadChr[5] != "/////") {
                                                // Temperature is parsed as degrees and stored in
                                                // kelvin; for example, "12.5" gives 285.65.
                                                LD[i].strTemp = Convert.ToString(Convert.ToDouble(tmpReadChr[5]) + 273.15);
                                            }
                                        }
                                        // A missing sunshine value ends the slot search without
                                        // writing sunshine; the other fields have already been
                                        // stored above.
                                        if (tmpReadChr[6] == "///") {
                                            break;
                                        }
                                        LD[i].strSun = tmpReadChr[6].Trim();
                                        break;
                                    }
                                }
                            }
                        }
                    } else if (intFormat == 2004) {
                        strInput = sr.ReadLine();
                        iCnt++;
                        strInput = sr.ReadLine();
                        iCnt++;
                        tmpReadChr = strInput.Split(Convert.ToChar(","));                    
                        // 観測年と観測月を抽出
                        int tmpYear = Convert.ToInt32(tmpReadChr[2]);
                        int tmpMonth = Convert.ToInt32(tmpReadChr[3]);                    
                        strInput = sr.ReadLine();
                        strInput = sr.ReadLine();
                        iCnt = iCnt + 2;
                        // Layout 2004 follows each value with a flag field, and a flag of 9 makes
                        // the value be skipped. The pairs are wind direction 4/5, wind speed 6/7,
                        // temperature 8/9 and sunshine 10/11.
                        while ((strInput = sr.ReadLine()) != null) {
                            iCnt++;
                            tmpReadChr = strInput.Split(Convert.ToChar(","));
                            int tmpDayOfMonth = Convert.ToInt32(tmpReadChr[0]);
                            int tmpHour = Convert.ToInt32(tmpReadChr[1]);
                            DateTime dtAmeDAS = Convert.ToDateTime(tmpYear + "/" + tmpMonth + "/" + tmpDayOfMonth);
                            if (dtStart <= dtAmeDAS && dtEnd >= dtAmeDAS) {
                                for (int i = 0; i < LD.GetLength(0); i++) {
                                    if (LD[i].dtDate == dtAmeDAS && LD[i].intHour == tmpHour) {
                                        if (intRep != 2) {
                                            if (Convert.ToInt32(tmpReadChr[5]) != 9) { //判定値。9だたら非採用
                                                LD[i].intWD = Convert.ToInt32(tmpReadChr[4]);
                                            }
                                            if (Convert.ToInt32(tmpReadChr[7]) != 9) {
                                                LD[i].strWS = tmpReadChr[6].Trim();
                                            }
                                            if (Convert.ToInt32(tmpReadChr[9]) != 9) {
                                                LD[i].strTemp = Convert.ToString(Convert.ToDouble(tmpReadChr[8]) + 273.15);
                                            }
                                        }
                                        if (Convert.ToInt32(tmpReadChr[11]) == 9) {
                                            break;
                                        }
                                        LD[i].strSun = tmpReadChr[10].Trim();
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            } catch (FileNotFoundException e) {
                formLMS.Cursor = Cursors.Default;
                MessageBoxComment.FileNotFoundMessage(strFile);
                return false;
            } catch (IOException e) {
                formLMS.Cursor = Cursors.Default;
                MessageBoxComment.IOMessage();
                return false;
            } catch (Exception e) {
                formLMS.Cursor = Cursors.Default;
                if (iCnt == 0) {
                    MessageBoxComment.ErrorMessage(e.Message);
                } else {
                    MessageBoxComment.ErrorMessage("（" + strFile + "：" + iCnt + "行目）\n" + e.Message);
                }
                return false;
            }
            return blType;
        }

        /// <summary>
        /// Reads a Shift_JIS CSV. After one header line, each line is one day of one element for
        /// one station: field 0 is the year, 1 the station id, 3 the element, 5 the month, 6 the
        /// day, and 7 to 30 the 24 hourly values. Reading stops at the first line whose element is
        /// not WD, WS, TEMP or SUN, and lines for other stations are skipped.
        /// </summary>
        private bool ReadLongMeteorologyNIESCSV(string strFile, int intID, ref DataSet mds, DateTime dtStart, DateTime dtEnd, ref LtmData[] LD, Form formLMS) {
            bool blType = true;
            int iCnt = 0;
            try {
                using (FileStream fs = new FileStream(strFile, FileMode.Open, FileAccess.Read))
                using (StreamReader sr = new StreamReader(fs, Encoding.GetEncoding("shift_jis"))) {
                    string strInput;
                    string[] tmpReadChr;
                    strInput = sr.ReadLine();
                    iCnt++;
                    while ((strInput = sr.ReadLine()) != null) {
                        iCnt++;
                        tmpReadChr = strInput.Split(Convert.ToChar(","));
                        if (tmpReadChr[3].Trim() != "WD" && tmpReadChr[3].Trim() != "WS" && tmpReadChr[3].Trim() != "TEMP" && tmpReadChr[3].Trim() != "SUN") {
                            break;
                        }
                        if (Convert.ToInt32(tmpReadChr[1]) == intID) {
                            //年月日の順番がばらばらだが、仕方ないのでここで整理
                            int iDataFormat = Convert.ToInt32(tmpReadChr[5]);
                            int iDataTime = Convert.ToInt32(tmpReadChr[0]);
                            //気候現業報告形式判定(気象業務法施行規則　第七条)
                            if (iDataFormat >= 1 && iDataFormat <= 3) {
                                iDataTime = iDataTime + 1;
                                tmpReadChr[0] = Convert.ToString(iDataTime);
                            }
                            // YMDCheck returns an empty string when the day is past the end of the
                            // month, such as 2005/2/30, and that line is skipped.
                            string chkYMD = YMDCheck(tmpReadChr[0], tmpReadChr[5], tmpReadChr[6]);
                            if (chkYMD != "") {
                                DateTime dtNIES = Convert.ToDateTime(chkYMD);
                                if (dtStart <= dtNIES && dtEnd >= dtNIES) {
                                    for (int i = 0; i < LD.GetLength(0); i++) {
                                        if (LD[i].dtDate == dtNIES) {
                                            for (int j = 0; j < 24; j++) {
                                                if (tmpReadChr[3].Trim() == "WD") {
                                                    // Codes of 9990 or more become the 9999 marker, and
                                                    // every other code except 17 is stored unchanged.
                                                    LD[i + j].intWD = Convert.ToInt32(tmpReadChr[7 + j]);
                                                    if (LD[i + j].intWD == 17) {
                                                        //静穏（17）は0とする
                                                        LD[i + j].intWD = 0;
                                                    } else if (LD[i + j].intWD >= 9990) {
                                                        LD[i + j].intWD = Convert.ToInt32(strNull);
                                                    }
                                                } else if (tmpReadChr[3].Trim() == "WS") {
                                                    // Wind speed is given in tenths; for example, 35
                                                    // gives "3.5". A value of 9999 or more becomes
                                                    // "9999", the same text as strNull.
                                                    double dblWs = Convert.ToDouble(tmpReadChr[7 + j]);
                                                    if (dblWs >= 9999) {
                                                        dblWs = Convert.ToDouble(strNull);
                                                    } else {
                                                        dblWs = dblWs / 10;
                                                    }
                                                    LD[i + j].strWS = Convert.ToString(dblWs);
                                                } else if (tmpReadChr[3].Trim() == "TEMP") {
                                                    // Temperature in tenths of a degree is stored in
                                                    // kelvin; for example, 153 gives 288.45. A value of
                                                    // 9990 or more becomes 9999.
                                                    double dblTemp = Convert.ToDouble(tmpReadChr[7 + j]);
                                                    if (dblTemp >= 9990) {
                                                        dblTemp = Convert.ToDouble(strNull);
                                                    } else {
                                                        dblTemp = ((dblTemp) / 10) + Kelvin;
                                                    }
                                                    LD[i + j].strTemp = Convert.ToString(dblTemp);
                                                } else if (tmpReadChr[3].Trim() == "SUN") {
                                                    // SUN values go into strSolar unscaled, and a value
                                                    // of 9990 or more becomes the "-1" marker.
                                                    LD[i + j].strSolar = tmpReadChr[7 + j].Trim();
                                                    if (Convert.ToDouble(LD[i + j].strSolar) >= 9990) {
                                                        LD[i + j].strSolar = strSolarNull;
                                                    }
                                               }
                                            }
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            } catch (FileNotFoundException e) {
                formLMS.Cursor = Cursors.Default;
                MessageBoxComment.FileNotFoundMessage(strFile);
                return false;
            } catch (IOException e) {
                formLMS.Cursor = Cursors.Default;
                MessageBoxComment.IOMessage();
                return false;
            } catch (Exception e) {
                formLMS.Cursor = Cursors.Default;
                if (iCnt == 0) {
                    MessageBoxComment.ErrorMessage(e.Message);
                } else {
                    MessageBoxComment.ErrorMessage("（" + strFile + "：" + iCnt + "行目）\n" + e.Message);
                }
                return false;
            }
            return blType;
        }

        private string YMDCheck(string strY, string strM, string strD) {
            //年月日の組合せの正誤判定
            int iYear, iMonth,iDay;
            // Builds "y/m/d" from the original strings when the day fits in the month. DaysInMonth
            // throws for a month outside 1 to 12, and the caller's catch reports that error.
            string strReturn = "";
            iYear = Convert.ToInt32(strY);
            iMonth = Convert.ToInt32(strM);
            iDay = Convert.ToInt32(strD);
            if (DateTime.DaysInMonth(iYear, iMonth) >= iDay) {
                strReturn = strY + "/" + strM + "/" + strD;
            }
            return strReturn;
        }

        private int DateToDayClass(DataSet mds, DateTime dtYMD) {
            // Walks the ltm_class rows in table order, skipping deleted ones, and returns the
            // class of the last row whose start_date is before the date. With rows starting 04-01
            // (class 2) and 10-01 (class 3), 05-15 gives 2, 03-01 gives the default 1, and 10-01
            // itself still gives 2. A row with no start_date stops the walk at once.
            int intClass = 1;
            for (int i = 0; i < mds.Tables["ltm_class"].Rows.Count; i++) {
                if (mds.Tables["ltm_class"].Rows[i].RowState != DataRowState.Deleted) {
                    DataRow dr = mds.Tables["ltm_class"].Rows[i];
                    if (dr["start_date"] == DBNull.Value) { //毎日が同じ分類の時
                        return intClass;
                    }
                    if (Convert.ToDateTime(dr["start_date"]) >= dtYMD) { //その日が今の分類以前の時．
                        return intClass;
                    }
                    intClass = Convert.ToInt32(dr["class_id"]);
                }
            }
            return intClass;
        }

        private void CalcHourClass(DataSet mds) {
            // Fills intHourClass from the start_hour values in ltm_class. Each start hour sets its
            // own class, which carries forward to later hours until the next start hour. Hours
            // before the first start take the class of hour 24. For example, starts at hour 7
            // (class 1) and hour 19 (class 2) give class 1 for hours 7–18 and class 2 for hours
            // 19–24 and 1–6.
            bool[] blHourCheck = new bool[24];
            int class2Count = 0;
            for (int i = 0; i < 24; i++) { intHourClass[i] = 0; blHourCheck[i] = false; }
            //AcceptChangesメソッドを使って，実際のデータベースには反映させず，直近の変更をなかったことにしてテーブルのデータ件数を調べる．
            DataSet mdsMaker = mds.Copy();
            mdsMaker.AcceptChanges();
            // AcceptChanges on the copy drops rows marked deleted and keeps added ones, so
            // class2Count counts the rows that are not deleted.
            class2Count = mdsMaker.Tables["ltm_class"].Rows.Count;
            mdsMaker.Dispose();
            for (int i = 0; i < class2Count; i++) {
                DataRow dr = mds.Tables["ltm_class"].Rows[i];
                int tmpStart = Convert.ToInt32(dr["start_hour"]);
                int tmpClassification = Convert.ToInt32(dr["class_id"]);
                if (tmpStart == 0) { break; }//0時に測定開始する測定局もそこそこありそうなので、break時にreturnせずに、他の取得処理を行う余地を残しておく。
                // A start_hour of 1 to 24 maps to indexes 0 to 23.
                intHourClass[tmpStart - 1] = tmpClassification;
                blHourCheck[tmpStart - 1] = true;
            }
            for (int i = 0; i < 24; i++) {
                if (blHourCheck[i]) {
                    for (int j = i + 1; j < 24; j++) {
                        if (blHourCheck[j]) { break; }
                        intHourClass[j] = intHourClass[i];
                    }
                }
            }
            // Leading hours still at 0 take the class of hour 24, carrying the last class over
            // midnight. If no start hour was set, every hour stays 0.
            for (int i = 0; i < 24; i++) {
                if (intHourClass[i] == 0) {
                    intHourClass[i] = intHourClass[intHourClass.GetLength(0) - 1];
                } else {
                    break;
                }
            }
        }

        //---経緯度（度分秒）を経緯度（度分）の文字列に変換
        public string LatLong_DegMinSecToDM(int intDeg, int intMin, int intSec) {
            // Formats two- or three-digit degrees, a comma, and minutes with the seconds folded in
            // to one decimal place. For example, 135° 30' 42" gives "135,30.7". Degrees of 1000 or
            // more give an empty string.
            double dblConversion;
            string strReturn = "";
            dblConversion = intMin + ((double)intSec / 60);
            if (intDeg < 100) {
                strReturn = String.Format("{0:D2}", intDeg) + "," + String.Format("{0:F1}", dblConversion);
            } else if (intDeg < 1000) {
                strReturn = String.Format("{0:D3}", intDeg) + "," + String.Format("{0:F1}", dblConversion);
            }
            return strReturn;
        }

        //データベースから測定局データを精査
        public bool GetStationIndex(int intType, ref DataSet ids, DateTime dtStart, DateTime dtEnd) {
            // Replaces ids with the station index for the period. If loading throws, it shows the
            // error and returns false. Type 1 passes years that begin in April; for example,
            // 2005-02 to 2005-06 passes 2004 and 2005.
            bool blCheck = true;
            try {
                if (intType == 1) {//大気地方交通局・全国一般環境大気測定局
                    int intStartY = dtStart.Year;
                    int intEndY = dtEnd.Year;
                    if (dtStart.Month <= 3) { intStartY--; }
                    if (dtEnd.Month <= 3) { intEndY--; }
                    ids = MeteorologyComponent.StationIndexDataSet(intType, intStartY, intEndY);
                } else {
                    ids = MeteorologyComponent.StationIndexDataSet(intType, dtStart.Year, dtStart.Month, dtEnd.Year, dtEnd.Month);
                }
            } catch (NullReferenceException e) {
                MessageBoxComment.ErrorMessage("無効なオブジェクトを参照しようとしています。");
                MessageBoxComment.ErrorMessage(e.Source);
                MessageBoxComment.ErrorMessage(e.StackTrace);
                MessageBoxComment.ErrorMessage(e.ToString());
                blCheck = false;
            } catch (Exception e) {
                MessageBoxComment.ErrorMessage(e.Message);
                MessageBoxComment.ErrorMessage(e.Source);
                MessageBoxComment.ErrorMessage(e.StackTrace);
                MessageBoxComment.ErrorMessage(e.ToString());
                blCheck = false;
            }
            return blCheck;
        }

        /// <summary>
        /// Reads station-day records for one station. Each record is a 1310-byte block, then a
        /// header with the station id and the date as year, month and day, then either the hourly
        /// data for an in-period day or a fixed skip. For each of 24 hours, four-byte values are
        /// read at fixed offsets, each followed by a flag byte, and stored at iWork positions +1
        /// wind direction, +2 wind speed, +4 temperature and +3 sunshine.
        /// </summary>
        private bool ReadLongMeteorologyAMeDAS_Bin2010(string strFile, int intID, ref DataSet mds, int intRep, DateTime dtStart, DateTime dtEnd, ref LtmData[] LD, Form formLMS) {
            bool blType = true;
            int iCnt = 0;
            try {
                using (FileStream fs = new FileStream(strFile, FileMode.Open, FileAccess.Read))
                using (BinaryReader br = new BinaryReader(fs)) {
                    while (br.PeekChar() != -1) {
                        string trs = Convert.ToString(br.ReadBytes(1310));
                        iCnt++;
                        string chk1 = Convert.ToString(br.ReadBytes(2));
                        short tmpMakeFile = br.ReadInt16();
                        int tmpTargetID = br.ReadInt32();
                        short tmpNull2 = br.ReadInt16();
                        string tmpNull3 = Convert.ToString(br.ReadBytes(30));
                        int tmpYear = br.ReadInt16();
                        int tmpMonth = br.ReadInt16();
                        int tmpDay = br.ReadInt16();
                        short tmpjYear = br.ReadInt16();
                        short tmpjDay = br.ReadInt16();
                        // The date is known before the hourly data are read, so a record outside
                        // the period can be skipped by its size alone.
                        DateTime dtAmeDAS = Convert.ToDateTime(tmpYear + "/" + tmpMonth + "/" + tmpDay);
                        if (dtStart <= dtAmeDAS && dtEnd >= dtAmeDAS) {
                            int[] iWork = new int[24 * 5];
                            int[] iFlg = new int[24 * 5];
                            for (int j = 0; j < 24; j++) {
                                string kementai = Convert.ToString(br.ReadBytes(12));
                                iWork[(5 * j)] = br.ReadInt32();
                                iFlg[(5 * j)] = Convert.ToInt32(br.ReadByte());
                                string phi2i = Convert.ToString(br.ReadBytes(59));
                                iWork[(5 * j) + 1] = br.ReadInt32();
                                iFlg[(5 * j) + 1] = Convert.ToInt32(br.ReadByte());
                                string yonnphi = Convert.ToString(br.ReadBytes(23));
                                iWork[(5 * j) + 2] = br.ReadInt32();
                                iFlg[(5 * j) + 2] = Convert.ToInt32(br.ReadByte());
                                string phi277 = Convert.ToString(br.ReadBytes(27));
                                iWork[(5 * j) + 4] = br.ReadInt32();
                                iFlg[(5 * j) + 4] = Convert.ToInt32(br.ReadByte());
                                string dfhm = Convert.ToString(br.ReadBytes(47));
                                iWork[(5 * j) + 3] = br.ReadInt32();
                                iFlg[(5 * j) + 3] = Convert.ToInt32(br.ReadByte());
                                string gtrhm = Convert.ToString(br.ReadBytes(19));
                                // Bytes between hours are read past, except after hour 24, so the
                                // next hour's fields line up.
                                if (j != 23) {
                                    string trs2 = Convert.ToString(br.ReadBytes(1310));
                                    string etrhyt = Convert.ToString(br.ReadBytes(50));
                                }
                            }
                            for (int i = 0; i < LD.GetLength(0); i++) {
                                if (LD[i].dtDate == dtAmeDAS) {
                                    for (int j = 0; j < 24; j++) {
                                        if (intRep != 2) { //NIES GRIDPRISMコードはありません
                                            // A value is kept only when Bin2010_AMeDAS_Value
                                            // accepts its flag; otherwise the slot gets the
                                            // missing marker.
                                            if (Bin2010_AMeDAS_Value(iFlg[5 * j + 1]) == false) {
                                                LD[i + j].intWD = Convert.ToInt32(strNull);
                                            } else {
                                                LD[i + j].intWD = iWork[5 * j + 1];
                                            }
                                            if (Bin2010_AMeDAS_Value(iFlg[5 * j + 2]) == false) {
                                                LD[i + j].strWS = strNull;
                                            } else {
                                                // Wind speed is in tenths; for example, 35 gives
                                                // "3.5". Temperature in tenths is turned into
                                                // kelvin, as in the other readers.
                                                LD[i + j].strWS = Convert.ToString(iWork[5 * j + 2] / 10.0);
                                            }
                                            if (Bin2010_AMeDAS_Value(iFlg[5 * j + 4]) == false) {
                                                LD[i + j].strTemp = strNull;
                                            } else {
                                                LD[i + j].strTemp = Convert.ToString(Kelvin + (iWork[5 * j + 4] / 10.0));
                                            }
                                        }
                                        if (Bin2010_AMeDAS_Value(iFlg[5 * j + 3]) == false) {
                                            LD[i + j].strSun = strNull;
                                        } else {
                                            LD[i + j].strSun = Convert.ToString(iWork[5 * j + 3] / 10.0);
                                        }
                                    }
                                    break;
                                }
                            }
                        } else {
                            // Both branches consume the same number of bytes: 24 hours of 212
                            // bytes plus 23 gaps of 1360 bytes make 36368, which equals 212 +
                            // 36156. This keeps the next record aligned.
                            string ch3 = Convert.ToString(br.ReadBytes(212));
                            string ch4 = Convert.ToString(br.ReadBytes(36156));
                        }
                    }
                }
            } catch (FileNotFoundException e) {
                formLMS.Cursor = Cursors.Default;
                MessageBoxComment.FileNotFoundMessage(strFile);
                return false;
            } catch (IOException e) {
                formLMS.Cursor = Cursors.Default;
                MessageBoxComment.IOMessage();
                return false;
            } catch (Exception e) {
                formLMS.Cursor = Cursors.Default;
                if (iCnt == 0) {
                    MessageBoxComment.ErrorMessage(e.Message);
                } else {
                    MessageBoxComment.ErrorMessage("（" + strFile + "： " + iCnt + "日）\n" + e.Message);
                }
                return false;
            }
            return blType;
        }

        private Boolean Bin2010_AMeDAS_Value(int intFlg) {
            // Accepts flag values 0–3, 8–11, 16–19 and 32–35, and rejects every other value, such
            // as 4 or 255.
            if (intFlg >= 0 && intFlg <= 3) {
                return true;
            } else if (intFlg >= 8 && intFlg <= 11) {
                return true;
            } else if (intFlg >= 32 && intFlg <= 35) {
                return true;
            } else if (intFlg >= 16 && intFlg <= 19) {
                return true;
            } else {
                return false;
            }
        }
    }
}
