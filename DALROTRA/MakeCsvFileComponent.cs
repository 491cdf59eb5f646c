/*
 * Turns one simulation case's stored settings into a set of CSV input files in the folder named by
 * the TmpFolder setting. GetDbToCsv is the only public entry. It copies its arguments into static
 * fields and runs all the work on a background task. That task first writes the meteorology file
 * for either the statistical path (term 0) or the long-term path (any other term). It then hands
 * the record count to the pattern and random-file builders, and finally writes the point source,
 * building, receptor, line source and runtime files in that order. The private writers read the
 * static fields instead of parameters, so they only see correct settings when reached through
 * GetDbToCsv.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Data;
using System.IO.Compression;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Security.Principal;

namespace DALROTRA
{
    public class MakeCsvFileComponent
    {

        /// <summary>
        /// Run settings copied in by GetDbToCsv; every private writer reads these, so they always
        /// reflect the most recent call.
        /// </summary>
        static int intCaseId;
        static int intTerm;
        static int intLtResult;
        static int intSourceType;
        static int intSourceId;
        /// <summary>
        /// Row counts returned by the meteorology writers; a run sets only one of them, chosen by
        /// intTerm.
        /// </summary>
        static int intStmCount;
        static int intLtmCount;

        /// <summary>
        /// Sixteen compass points clockwise from N; a name's index times 22.5 gives degrees, so "E"
        /// at index 4 becomes 90 and "NNW" at 15 becomes 337.5.
        /// </summary>
        private static string[] strWindDirection = new string[] { "N", "NNE", "NE", "ENE", "E", "ESE", "SE", "SSE", "S", "SSW", "SW", "WSW", "W", "WNW", "NW", "NNW" };


        /// <summary>
        /// sourcetype 1 selects point sources, 2 selects line sources, and 0 (statistical path
        /// only) builds both patterns; ltresult 0 takes every source listed in s_parameter, while 1
        /// takes only sourceid.
        /// </summary>
        public static void GetDbToCsv(int caseID, int term, int ltresult, int sourcetype, int sourceid)
        {
            intCaseId = caseID;
            intTerm = term;
            intLtResult = ltresult;
            intSourceType = sourcetype;
            intSourceId = sourceid;
            
            try
            {
                // The caption uses "点" only when sourcetype is 1; a type of 0 or 2 shows the "線"
                // caption.
                using (WaitProgressForm f = new WaitProgressForm(string.Format("{0}源設定の確認", sourcetype == 1 ? "点" : "線")))
                {
                    bool done = false;

                    f.Show();
                    // The database reads and file writes run on a thread-pool task while this
                    // thread keeps repainting the progress form.
                    var task = Task.Factory.StartNew(() =>
                    {
                        //全部取得して
                        using (DataSet dsSimulation = ResultComponent.GetSimulation(intCaseId))
                        {
                            //統計か長期化のどちらか。0=統計　1=長期化
                            if (intTerm == 0)
                            {
                                //統計気象ＩＤを取得してＣＳＶファイルを作る
                                int intStmId = 0;
                                using (DataView dv = new DataView(dsSimulation.Tables["s_parameter"]))
                                {
                                    dv.RowFilter = "item = 'ST_METEOROLOGY'";
                                    // dv[0] needs at least one ST_METEOROLOGY row in s_parameter;
                                    // with none, the indexer throws and the task faults.
                                    intStmId = Convert.ToInt32(dv[0]["value"]);
                                }
                                // The returned count is the number of STM_DATA rows; it also sizes
                                // the pattern and random files below.
                                intStmCount = MakeStmCsvFile(intStmId);
                                //気象出来なかったらリターン
                                if (intStmCount == 0)
                                {
                                    MessageBoxComment.ErrorMessage("気象数を取得できませんでした。");
                                    // Throwing here faults the task, so task.Wait below rethrows
                                    // it to the caller wrapped in an AggregateException, after the
                                    // message box has been shown.
                                    throw new ArgumentNullException();
                                }
                                //Pattern
                                if (intSourceType == 0 || intSourceType == 1)
                                {
                                    // A source type of 0 meets both conditions and builds the
                                    // point pattern and the line pattern.
                                    MakePattern.MakeStmPattern(intCaseId, intStmCount, intStmId, "'POINT_SOURCE'", "mt");
                                }
                                if (intSourceType == 0 || intSourceType == 2)
                                {
                                    MakePattern.MakeStmPattern(intCaseId, intStmCount, intStmId, "'LINE_SOURCE'", "ln");
                                }
                                // Gets the same record count as the meteorology file, so the
                                // random file lines up with the STM_DATA rows.
                                MakeRandomFile.MakeRandom(intStmCount, intCaseId);
                            }
                            else
                            {
                                //長期化気象IDを取得してCSVファイルを作る
                                int intLtm = 0;
                                using (DataView dv = new DataView(dsSimulation.Tables["s_parameter"]))
                                {
                                    dv.RowFilter = "item = 'LT_METEOROLOGY'";
                                    intLtm = Convert.ToInt32(dv[0]["value"]);
                                }
                                // Also writes timecode.in.csv; the count returned is the number of
                                // ltm_data rows.
                                intLtmCount = MakeLtmCsvFile(intLtm);
                                //気象出来なかったらリターン
                                if (intLtmCount == 0)
                                {
                                    MessageBoxComment.ErrorMessage("気象数を取得できませんでした。");
                                    throw new ArgumentNullException();
                                }
                                //Pattern
                                switch (intSourceType)
                                {
                                    case 1:
                                        MakePattern.MakeLtmPattern(intCaseId, intLtmCount, intLtm, intSourceId, "'POINT_SOURCE'", "mt");
                                        break;
                                    case 2:
                                        MakePattern.MakeLtmPattern(intCaseId, intLtmCount, intLtm, intSourceId, "'LINE_SOURCE'", "ln");
                                        break;
                                }
                                MakeRandomFile.MakeRandom(intLtmCount, intCaseId);
                            }
                            //取ってきたりシュミレーションでCSVボコスカ作る
                            using (DataSet dsPoint = ResultComponent.GetPointSource())
                            {
                                // Each writer opens its own file with append set to false, so a
                                // failure partway leaves the earlier files rewritten and the later
                                // ones unchanged.
                                MakePointSourceCsvFile(dsSimulation, dsPoint);
                            }
                            MakeBuildingFile.MakeBuilding2(intCaseId);
                            MakeReceptorCsvFile(dsSimulation);
                            using (DataSet dsLine = ResultComponent.GetLineSource())
                            {
                                MakeLineSourceCsvFile(dsSimulation, dsLine);
                            }
                            MakeRuntimeCsvFile(dsSimulation);
                        }
                    });

                    // The continuation runs whether the task completes or faults, so done is
                    // always set and the wait loop ends in both cases.
                    task.ContinueWith(t =>
                    {
                        done = true;
                    });

                    // Spins on the calling thread, redrawing the form until the continuation flips
                    // done.
                    while (!done)
                    {
                        f.Refresh();
                    }

                    // Rethrows any exception from the task once the loop has ended; without this
                    // line, failures would pass silently.
                    task.Wait();
                }
            }
            catch
            {
                // A bare throw keeps the original stack trace.
                throw;
            }
        }

        /// <summary>
        /// 統計気象のcsv生成
        /// </summary>
        /// <param name="intStmId"></param>
        /// <returns></returns>
        private static int MakeStmCsvFile(int intStmId)
        {
            // Stays 0 unless STM_DATA is read, and GetDbToCsv treats 0 as "no meteorology".
            int intCount = 0;
            try
            {
                // Overwrites meteorology_st.in.csv in the temp folder, using the platform default
                // encoding like the other files here.
                using (StreamWriter sw = new StreamWriter(Path.Combine(Common.ReadSettingValue(SettingItem.TmpFolder).ToString(), "meteorology_st.in.csv"), false, Encoding.Default))
                {
                    using (DataSet dsStm = ResultComponent.GetSTMeteorology(intStmId, true))
                    {
                        using (DataTable dtStMeteorology = dsStm.Tables["ST_METEOROLOGY"])
                        {
                            // Header values come from the first ST_METEOROLOGY row only; an empty
                            // table throws here.
                            double dblAnemometerHeight = Convert.ToDouble(dtStMeteorology.Rows[0]["ANEMOMETER_HEIGHT"]);
                            // TIME is multiplied by 60, so a stored 1 is written as 60.
                            double dblTime = Convert.ToDouble(dtStMeteorology.Rows[0]["TIME"]) * 60.0;
                            double dblCoef = Convert.ToDouble(dtStMeteorology.Rows[0]["COEF"]);
                            sw.WriteLine(dblAnemometerHeight.ToString() + "," + dblTime.ToString() + "," + dblCoef.ToString() + ",");
                            using (DataTable dtStmData = dsStm.Tables["STM_DATA"])
                            {
                                intCount = dtStmData.Rows.Count;
                                sw.WriteLine(intCount.ToString() + ",,,");
                                // Array slots start at 0.0, so a direction name that matches no
                                // table entry is written as 0, the same as "N".
                                double[] dblWindDirection = new double[intCount];
                                //回す
                                for (int i = 0; i < intCount; i++)
                                {
                                    // A non-null WIND_DIRECTION1 is read as a compass name,
                                    // matched case-sensitively after trimming; only when it is
                                    // DBNull is the numeric WIND_DIRECTION2 used instead.
                                    if (!dtStmData.Rows[i]["WIND_DIRECTION1"].Equals(DBNull.Value))
                                    {
                                        //文字列で入っていたら
                                        for (int strWindDirectionCount = 0;
                                             strWindDirectionCount < strWindDirection.Length;
                                             strWindDirectionCount++)
                                        {
                                            //文字列とあれば角度を変換
                                            if (strWindDirection[strWindDirectionCount]
                                                .Equals(dtStmData.Rows[i]["WIND_DIRECTION1"].ToString().Trim()))
                                            {
                                                // For example, "SW" at index 10 gives 225.
                                                dblWindDirection[i] = 22.5 * strWindDirectionCount;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        //数値が入っていたら
                                        dblWindDirection[i] = Convert.ToDouble(dtStmData.Rows[i]["WIND_DIRECTION2"]);
                                    }

                                    // Each row writes direction in degrees, speed and stability as
                                    // stored, then the constant 288.15 in the fourth column.
                                    sw.WriteLine(dblWindDirection[i] + "," +
                                                 dtStmData.Rows[i]["WIND_SPEED"].ToString() + "," +
                                                 dtStmData.Rows[i]["STABILITY"] + "," +
                                                 "288.15");
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
            return intCount;
        }

        /// <summary>
        /// 長期化気象のcsv生成
        /// </summary>
        /// <param name="intLtmId"></param>
        /// <returns></returns>
        private static int MakeLtmCsvFile(int intLtmId)
        {
            // Returns the ltm_data row count; this is 0 when the table is empty.
            int intCount = 0;
            try
            {
                // One fetch feeds both output files: amedas.in.csv gets position and hourly data,
                // and timecode.in.csv gets the class start dates and hours.
                using (DataSet dsLtm = ResultComponent.GetLTMeteorology(intLtmId, true))
                {
                    //CSVファイル作成
                    object path = Common.ReadSettingValue(SettingItem.TmpFolder);
                    using (StreamWriter sw = new StreamWriter(System.IO.Path.Combine(path.ToString(), "amedas.in.csv"), false, System.Text.Encoding.Default))
                    {
                        using (DataTable dtLtMeteorology = dsLtm.Tables["lt_meteorology"])
                        {
                            LongMeteorologyStability stab = new LongMeteorologyStability();
                            // Longitude and latitude strings are converted by
                            // LongMeteorologyStability, passing 3 for longitude and 2 for
                            // latitude.
                            double dblLongitude = stab.LatLong_DMToDeg(dtLtMeteorology.Rows[0]["longitude"].ToString(), 3);
                            double dblLatitude = stab.LatLong_DMToDeg(dtLtMeteorology.Rows[0]["latitude"].ToString(), 2);
                            double dblAnemometerHeight = Convert.ToDouble(dtLtMeteorology.Rows[0]["anemometer_height"]);
                            // The header pads to nine columns so that it matches the width of the
                            // data lines below.
                            sw.WriteLine(dblLongitude.ToString() + "," + dblLatitude.ToString() + "," + dblAnemometerHeight.ToString() + ",,,,,,");
                        }
                        //データ数追加
                        using (DataTable dtLtmData = dsLtm.Tables["ltm_data"])
                        {
                            intCount = dtLtmData.Rows.Count;
                            // The second line gives the number of hourly records that follow.
                            sw.WriteLine(intCount.ToString() + ",,,,,,,,");
                            for (int i = 0; i < intCount; i++)
                            {
                                // The date is split into year, month and day without zero padding,
                                // so month 3 is written as "3".
                                DateTime ltmDate = Convert.ToDateTime(dtLtmData.Rows[i]["date"]);
                                string Expdate = ltmDate.Year.ToString();
                                string Expmonth = ltmDate.Month.ToString();
                                string Expday = ltmDate.Day.ToString();
                                sw.WriteLine(Expdate + "," +
                                             Expmonth + "," +
                                             Expday + "," +
                                             dtLtmData.Rows[i]["hour"] + "," +
                                             dtLtmData.Rows[i]["wind_direction"] + "," +
                                             dtLtmData.Rows[i]["wind_speed"] + "," +
                                             dtLtmData.Rows[i]["temperature"] + "," +
                                             dtLtmData.Rows[i]["sunshine"] + "," +
                                             dtLtmData.Rows[i]["solar_radiation"]);

                            }
                        }
                    }
                    //CSVファイル作成
                    using (StreamWriter sw = new StreamWriter(System.IO.Path.Combine(path.ToString(), "timecode.in.csv"), false, System.Text.Encoding.Default))
                    {
                        //日付のcsv作成
                        using (DataTable dtLtmClass = dsLtm.Tables["ltm_class"])
                        {
                            // The file holds exactly four date lines followed by four hour lines
                            // whenever ltm_class has at most four rows.
                            string strYear = "";
                            string strMonth = "";
                            string strDay = "";
                            string strHour = "";
                            for (int i = 0; i < dtLtmClass.Rows.Count; i++)
                            {
                                // A blank start_date (DBNull gives an empty string) is written as
                                // the marker 9999,99,99.
                                if (string.IsNullOrEmpty(dtLtmClass.Rows[i]["start_date"].ToString()))
                                {
                                    strYear = "9999";
                                    strMonth = "99";
                                    strDay = "99";
                                }
                                else
                                {
                                    DateTime ExpClassDate = Convert.ToDateTime(dtLtmClass.Rows[i]["start_date"]);
                                    strYear = ExpClassDate.Year.ToString();
                                    strMonth = ExpClassDate.Month.ToString();
                                    strDay = ExpClassDate.Day.ToString();
                                }

                                sw.WriteLine(strYear + "," + strMonth + "," + strDay);
                            }
                            //足りない分を追加
                            for (int i = 0; i < 4 - dtLtmClass.Rows.Count; i++)
                            {
                                strYear = "9999";
                                strMonth = "99";
                                strDay = "99";
                            
                                sw.WriteLine(strYear + "," + strMonth + "," + strDay);
                            }
                            
                            //時刻のcsv作成
                            for (int i = 0; i < dtLtmClass.Rows.Count; i++)
                            {
                                // Both a blank start_hour and "0" become 99, so hour 0 is written
                                // the same as a missing hour.
                                if (string.IsNullOrEmpty(dtLtmClass.Rows[i]["start_hour"].ToString()) || "0".Equals(dtLtmClass.Rows[i]["start_hour"].ToString()))
                                {
                                    strHour = "99";
                                }
                                else
                                {
                                    strHour = dtLtmClass.Rows[i]["start_hour"].ToString();
                                }
                                sw.WriteLine(strHour + ",,");
                            }
                            //足りない分を追加
                            for (int i = 0; i < 4 - dtLtmClass.Rows.Count; i++)
                            {
                                strHour = "99";
                                sw.WriteLine(strHour + ",,");
                            }
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
            return intCount;
        }

        /// <summary>
        /// 点源のcsv生成プロセスを作成
        /// </summary>
        /// <returns></returns>
        private static void MakePointSourceCsvFile(DataSet dsSimulation, DataSet dsPoint)
        {
            // Number of point sources to write; it is chosen from intLtResult and intSourceType
            // below.
            int intPointRecordCount;
            int[] pointSources;
            double dblWeight;//分子量
            double dblDmc = 0;//粒子数密度
            bool dust = false;
            try
            {
                //分子量、粒子密度
                using (DataView dv = new DataView(dsSimulation.Tables["simulation"]))
                {
                    // The first simulation row supplies the molar weight, which goes into the
                    // header and into ConvertVolume.
                    dblWeight = Convert.ToDouble(dv[0]["molar_weight"]);
                    //粒径f
                    if (Convert.ToBoolean(dv[0]["aspect_f"]))
                    {
                        dblDmc = Convert.ToDouble(dv[0]["dmc"]);
                        dust = true;
                    }
                    else
                    {
                        dblDmc = 0;
                        dust = false;
                    }
                }
                //点源設定数取得
                using (DataView dv = new DataView(dsSimulation.Tables["s_parameter"]))
                {
                    // Count rules: with ltresult 0, one entry per POINT_SOURCE row in s_parameter;
                    // otherwise exactly one when the type is 1, and none for any other type.
                    if (intLtResult == 0)
                    {
                        dv.RowFilter = "item = 'POINT_SOURCE'";
                        intPointRecordCount = dv.Count;
                    }
                    else if (intSourceType == 1)
                    {
                        intPointRecordCount = 1;
                    }
                    else
                    {
                        intPointRecordCount = 0;
                    }
                    //csvファイル作成
                    if (intPointRecordCount > 0)
                    {
                        using (StreamWriter sw = new StreamWriter(Path.Combine(Common.ReadSettingValue(SettingItem.TmpFolder).ToString(), "pointsource.in.csv"), false, Encoding.Default))
                        {
                            pointSources = new int[intPointRecordCount];
                            //データ数書き込み
                            sw.WriteLine(intPointRecordCount.ToString() + "," + dblWeight.ToString() + ",,,,,");
                            for (int i = 0; i < intPointRecordCount; i++)
                            {
                                // With ltresult 0, the ids are taken from the filtered s_parameter
                                // view in its row order; with ltresult 1, the single entry is
                                // sourceid.
                                if (intLtResult == 0)
                                {
                                    pointSources[i] = Convert.ToInt32(dv[i]["value"]);
                                }
                                else if (intLtResult == 1)
                                {
                                    pointSources[i] = intSourceId;
                                }

                                //このループの点源を取ってきて変数にぶっこむー

                                string pointName = "";
                                double x = 0;
                                double y = 0;
                                double stackHeight = 0;
                                double altitude = 0;
                                int unit;
                                double volume;
                                int distribution;

                                using (DataView dvPoint = new DataView(dsPoint.Tables["point_source"]))
                                {
                                    // The filter is built from the integer id, and dvPoint[0]
                                    // needs a matching point_source row or the indexer throws.
                                    dvPoint.RowFilter = "point_id = " + pointSources[i];

                                    pointName = dvPoint[0]["point_name"].ToString();
                                    x = Convert.ToDouble(dvPoint[0]["x"]);
                                    y = Convert.ToDouble(dvPoint[0]["y"]);
                                    stackHeight = Convert.ToDouble(dvPoint[0]["stack_height"]);
                                    altitude = Convert.ToDouble(dvPoint[0]["altitude"]);
                                }

                                using (DataView dvDetail = new DataView(dsPoint.Tables["ps_detail"]))
                                {
                                    // Detail rows are per case and per point, so the same point
                                    // can carry different emissions in different cases.
                                    dvDetail.RowFilter = "case_id = " + intCaseId + " and point_id = " + pointSources[i];

                                    int flagDownWash = Convert.ToBoolean(dvDetail[0]["downwash_f"]) ? 1 : 0;
                                    int flagPlumepuff = Convert.ToBoolean(dvDetail[0]["plumepuff_f"]) ? 1 : 0;
                                    unit = Convert.ToInt32(dvDetail[0]["unit"]);
                                    volume = Convert.ToDouble(dvDetail[0]["volume"]);

                                    //null許容だとして
                                    double dblBore = 0;
                                    // A DBNull bore reads as an empty string and is written as 0.
                                    if (string.IsNullOrEmpty(dvDetail[0]["bore"].ToString()))
                                    {
                                        dblBore = 0;
                                    }
                                    else
                                    {
                                        dblBore = Convert.ToDouble(dvDetail[0]["bore"]);
                                    }

                                    double gasTemp = 0;
                                    if (string.IsNullOrEmpty(dvDetail[0]["gas_temp"].ToString()))
                                    {
                                        // A blank gas_temp is written as 273.15; otherwise 273.15
                                        // is added, so 25 becomes 298.15.
                                        gasTemp = 273.15;
                                    }
                                    else
                                    {
                                        gasTemp = Convert.ToDouble(dvDetail[0]["gas_temp"]) + 273.15;
                                    }

                                    // When speed_f is set, gas1 is 0 and gas2 is gas_volume
                                    // divided by 3600, so 7200 gives 2. Otherwise gas1 is
                                    // gas_speed and gas2 is 0.
                                    bool gasSpeed = Convert.ToBoolean(dvDetail[0]["speed_f"]);
                                    distribution = Convert.ToInt32(dvDetail[0]["distribution"]);

                                    double gas1;
                                    double gas2;
                                    // Converts the stored emission to the per-second rate written
                                    // below; a unit outside 1 to 8 yields 0.
                                    double vol = ConvertVolume(unit, volume, dblWeight);

                                    if (gasSpeed)
                                    {
                                        gas1 = Convert.ToDouble("0");
                                        if (string.IsNullOrEmpty(dvDetail[0]["gas_volume"].ToString()))
                                        {
                                            gas2 = 0;
                                        }
                                        else
                                        {
                                            gas2 = Convert.ToDouble(dvDetail[0]["gas_volume"]) / 3600.0;
                                        }
                                    }
                                    else
                                    {
                                        if (string.IsNullOrEmpty(dvDetail[0]["gas_speed"].ToString()))
                                        {
                                            gas1 = 0;
                                        }
                                        else
                                        {
                                            gas1 = Convert.ToDouble(dvDetail[0]["gas_speed"]);
                                        }
                                        gas2 = Convert.ToDouble("0");
                                    }
                                    //csvファイルにカキカキする
                                    sw.WriteLine((i + 1).ToString() + "," + x.ToString() + "," + y.ToString() + "," + stackHeight.ToString() + "," + dblBore.ToString() + "," + altitude.ToString() + "," + pointName);
                                    sw.WriteLine(flagDownWash.ToString() + "," + flagPlumepuff.ToString() + "," + vol.ToString() + "," + gas1.ToString() + "," + gas2.ToString() + "," + gasTemp.ToString() + ",");
                                    sw.WriteLine(dblDmc + ",,,,,,");

                                }

                                //粒子情報
                                using (DataView dvParticle = new DataView(dsPoint.Tables["particle_info"]))
                                {
                                    if (dust)
                                    {
                                        // The same case and point filter as ps_detail selects this
                                        // source's size classes.
                                        dvParticle.RowFilter = "case_id = " + intCaseId + " and point_id = " + pointSources[i];
                                        
                                        // distribution sets how many particle rows are read; it
                                        // must be at least 1, because element 0 is always used
                                        // below, and particle_info must hold that many rows.
                                        double[] dblWeightRate = new double[distribution];
                                        double[] dblGravity = new double[distribution];
                                        for (int j = 0; j < distribution; j++)
                                        {
                                            //重量
                                            dblWeightRate[j] = Convert.ToDouble(dvParticle[j]["weight_rate"]);
                                            // weight_rate is stored as a percentage, so 25 becomes
                                            // 0.25.
                                            dblWeightRate[j] /= 100;
                                            //重力単位
                                            dblGravity[j] = Convert.ToDouble(dvParticle[j]["gravity"]);
                                        }
                                        string strWeightRate;
                                        string strGravity;

                                        //重量と重力単位
                                        strWeightRate = dblWeightRate[0].ToString();
                                        strGravity = dblGravity[0].ToString();
                                        // Always writes four columns: classes beyond distribution
                                        // become empty fields, and classes past the fourth are
                                        // left out. With distribution 2 the result is "g0,g1,,".
                                        for (int j = 1; j < 4; j++)
                                        {
                                            //データ数足りない分はカンマ
                                            if (j < distribution)
                                            {
                                                strWeightRate += "," + dblWeightRate[j].ToString();
                                                strGravity += "," + dblGravity[j].ToString();
                                            }
                                            else
                                            {
                                                strWeightRate += ",";
                                                strGravity += ",";
                                            }
                                        }
                                        
                                        // The gravity line comes before the weight-rate line, and
                                        // both add three more empty columns.
                                        sw.WriteLine(strGravity + ",,,");
                                        sw.WriteLine(strWeightRate + ",,,");
                                        //粒子半径csv　作成
                                        using (StreamWriter p = new StreamWriter(Path.Combine(Common.ReadSettingValue(SettingItem.TmpFolder).ToString(), "droplet.in.csv"), false, Encoding.Default))
                                        {
                                            p.WriteLine(distribution.ToString() + ",");
                                            double g = 0.00001;
                                            // The two-digit "00E+00" format writes 0.00001 as
                                            // "10E-06".
                                            string formatDbl = g.ToString("00E+00");

                                            // The first droplet line after the count is the fixed
                                            // range from 0 to this value.
                                            p.WriteLine("0," + formatDbl);

                                            double[] psLow = new double[distribution];
                                            double[] psHigh = new double[distribution];
                                            string[] psLowF = new string[distribution];
                                            string[] psHighF = new string[distribution];

                                            for (int j = 0; j < distribution; j++)
                                            {
                                                psLow[j] = Convert.ToDouble(dvParticle[j]["ps_low"]);
                                                // ps_low and ps_high are scaled by 1e-6 and keep
                                                // only two significant digits, so 5 becomes "50E-07"
                                                // and 1.23 becomes "12E-07".
                                                psLowF[j] = (psLow[j]*0.000001).ToString("00E+00");
                                                psHigh[j] = Convert.ToDouble(dvParticle[j]["ps_high"]);
                                                psHighF[j] = (psHigh[j]*0.000001).ToString("00E+00");
                                                p.WriteLine(psLowF[j] + "," + psHighF[j]);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Outside dust mode, each source gets gravity and
                                        // weight-rate lines of "1", and the droplet file holds one
                                        // class.
                                        sw.WriteLine("1,,,,,,");
                                        sw.WriteLine("1,,,,,,");
                                        using (StreamWriter p = new StreamWriter(Path.Combine(Common.ReadSettingValue(SettingItem.TmpFolder).ToString(), "droplet.in.csv"), false, Encoding.Default))
                                        {
                                            p.WriteLine("1,");
                                            double g = 0.00001;
                                            string formatDbl = g.ToString("00E+00");

                                            p.WriteLine("0," + formatDbl);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 受容体
        /// </summary>
        /// <param name="dsSimulation"></param>
        /// <returns></returns>
        private static void MakeReceptorCsvFile(DataSet dsSimulation)
        {
            try
            {
                // The table is named in upper case here; DataSet lookups ignore case when only one
                // table matches, so this finds the same s_parameter table.
                using (DataView dv = new DataView(dsSimulation.Tables["S_PARAMETER"]))
                {
                    // Builds ",id1,id2,..." from the RECEPTOR entries in s_parameter; ToInt32
                    // means only integers go into the SQL text below.
                    StringBuilder sb = new StringBuilder();
                    dv.RowFilter = "item = 'RECEPTOR'";
                    for (int i = 0; i < dv.Count; i++)
                    {
                        sb.AppendFormat(",{0}", Convert.ToInt32(dv[i]["VALUE"]));
                    }

                    // With no RECEPTOR entries the method returns before opening receptor.in.csv,
                    // so no file is written.
                    if (sb.ToString().Length == 0)
                    {
                        return;
                    }

                    Dictionary<string, int> lst = new Dictionary<string, int>();
                    using (IDatabase dp = Common.GetDbInstance())
                    {
                        int flagAltitude = 0;
                        // Substring(1) removes the leading comma before the list goes inside IN
                        // (...).
                        string sql = string.Format("SELECT * FROM RECEPTOR WHERE RECEPTOR_ID in ({0})", sb.ToString().Substring(1));
                        using (DataSet ds = dp.SelectData(sql, "Table"))
                        {
                            string keyTxt = "";
                            foreach (DataRow dr in ds.Tables[0].Rows)
                            {
                                // Grid receptors are keyed "Grid" and all others by RECEPTOR_NAME;
                                // Dictionary.Add throws on a repeated key, so the selection may
                                // hold only one grid and no two receptors with the same name.
                                if (Convert.ToBoolean(dr["GRID_F"]))
                                {
                                    // The altitude flag is taken from the grid receptor; it stays
                                    // 0 when no grid row is present.
                                    flagAltitude = Convert.ToBoolean(dr["ALTITUDE_F"]) ? 1 : 0;
                                    keyTxt = "Grid";
                                }
                                else
                                {
                                    keyTxt = dr["RECEPTOR_NAME"].ToString();
                                }

                                lst.Add(keyTxt, Convert.ToInt32(dr["RECEPTOR_ID"].ToString()));
                            }
                        }

                        int count = 0;
                        StringBuilder sbBorder = new StringBuilder();
                        // lst["Grid"] throws KeyNotFoundException unless one of the selected
                        // receptors is a grid.
                        sql = string.Format("SELECT * FROM RECEPTOR_COORDINATES WHERE RECEPTOR_ID = {0}",
                        lst["Grid"]);

                        using (DataSet ds = dp.SelectData(sql, "Table"))
                        {
                            foreach (DataRow dr in ds.Tables[0].Rows)
                            {
                                // Grid points are written first, labelled "Grid"; an altitude that
                                // is empty or only whitespace becomes "0.0".
                                sbBorder.AppendFormat("{0},{1},{2},{3},{4}\r\n",
                                    dr["X"].ToString(), dr["Y"].ToString(), dr["Z"].ToString(),
                                    dr["ALTITUDE"].ToString().Trim().Length == 0 ? "0.0" : dr["ALTITUDE"].ToString(),
                                    "Grid");
                                count++;
                            }
                        }

                        // Walks the ids in s_parameter order, skipping the grid id, which has
                        // already been written.
                        foreach (string id in sb.ToString().Substring(1).Split(','))
                        {
                            if (id == lst["Grid"].ToString())
                            {
                                continue;
                            }

                            sql = string.Format("SELECT * FROM RECEPTOR_COORDINATES WHERE RECEPTOR_ID = {0}", id);
                            using (DataSet ds = dp.SelectData(sql, "Table"))
                            {
                                foreach (DataRow dr in ds.Tables[0].Rows)
                                {
                                    // Here only an empty ALTITUDE becomes "0.0", and each point is
                                    // labelled with the RECEPTOR_NAME of its coordinate row.
                                    sbBorder.AppendFormat("{0},{1},{2},{3},{4}\r\n",
                                        dr["X"].ToString(), dr["Y"].ToString(), dr["Z"].ToString(),
                                        string.IsNullOrEmpty(dr["ALTITUDE"].ToString()) ? "0.0" : dr["ALTITUDE"].ToString(),
                                        dr["RECEPTOR_NAME"].ToString());
                                    count++;
                                }
                            }
                        }

                        using (System.IO.StreamWriter sw = new System.IO.StreamWriter(Path.Combine(Common.ReadSettingValue(SettingItem.TmpFolder).ToString(), "receptor.in.csv"), false, System.Text.Encoding.Default))
                        {
                            // The file holds the total point count, then the altitude flag, then
                            // the points; sbBorder already ends in a line break, so a trailing
                            // blank line follows.
                            sw.WriteLine("{0},,,,", count.ToString());
                            sw.WriteLine("{0},,,,", flagAltitude.ToString());
                            sw.WriteLine(sbBorder.ToString());
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 線源csv生成プロセスを作成
        /// </summary>
        private static void MakeLineSourceCsvFile(DataSet dsSimulation, DataSet dsLine)
        {
            try
            {
                // The count rules mirror the point source writer: with ltresult 0, the LINE_SOURCE
                // entries; otherwise one when the type is 2, else zero and no file.
                int intLineRecordCount;
                int[] lineSources;
                double weight;
                //１シミュ情報取得
                using (DataView dvSimulation = new DataView(dsSimulation.Tables["simulation"]))
                {
                    //分子量
                    weight = Convert.ToDouble(dvSimulation[0]["molar_weight"]);
                }
                using (DataView dv = new DataView(dsSimulation.Tables["s_parameter"]))
                {
                    //線源数取得
                    if (intLtResult == 0)
                    {
                        dv.RowFilter = "item = 'LINE_SOURCE'";
                        intLineRecordCount = dv.Count;
                    }
                    else if (intSourceType == 2)
                    {
                        intLineRecordCount = 1;
                    }
                    else
                    {
                        intLineRecordCount = 0;
                    }
                    //csvファイル作成
                    if (intLineRecordCount > 0)
                    {
                        using (StreamWriter sw = new StreamWriter(System.IO.Path.Combine(Common.ReadSettingValue(SettingItem.TmpFolder).ToString(), "linesource.in.csv"), false, System.Text.Encoding.Default))
                        {
                            lineSources = new int[intLineRecordCount];
                            string[] lineName = new string[intLineRecordCount];
                            double[] lineWidth = new double[intLineRecordCount];
                            double[] lineVolume = new double[intLineRecordCount];
                            double[] onelineVolume = new double[intLineRecordCount];
                            int count = 0;
                            int lineCoordinateCount = 0;
                            //ソース数確認してindex取得
                            using (DataView dv2 = new DataView(dsLine.Tables["ls_coordinates"]))
                            {
                                for (int i = 0; i < intLineRecordCount; i++)
                                {
                                    if (intLtResult == 0)
                                    {
                                        lineSources[i] = Convert.ToInt32(dv[i]["value"]);
                                    }
                                    else if (intLtResult == 1)
                                    {
                                        lineSources[i] = intSourceId;
                                    }

                                    //線コンポーネント番号がlineSources[i]と一致している物
                                    dv2.RowFilter = "line_id = " + lineSources[i];
                                    // Line ids are resolved here and again in the second loop,
                                    // using the same rules, so both passes see the same ids.
                                    lineCoordinateCount += dv2.Count;
                                }
                                //csvファイル書き込み

                                sw.WriteLine(lineCoordinateCount.ToString() + "," + weight.ToString() + ",,,,,");

                                //ソース数も回す
                                for (int j = 0; j < intLineRecordCount; j++)
                                {
                                    if (intLtResult == 0)
                                    {
                                        lineSources[j] = Convert.ToInt32(dv[j]["value"]);
                                    }
                                    else if (intLtResult == 1)
                                    {
                                        lineSources[j] = intSourceId;
                                    }
                                    int unit;
                                    //線源の数だけ回して線源情報取得　変数に格納
                                    using (DataView dvLine = new DataView(dsLine.Tables["line_source"]))
                                    {
                                        dvLine.RowFilter = "line_id = " + lineSources[j];
                                        lineName[j] = System.Convert.ToString(dvLine[0]["line_name"]);
                                        lineWidth[j] = Convert.ToDouble(dvLine[0]["line_width"]);
                                    }

                                    using (DataView dvDetail = new DataView(dsLine.Tables["ls_detail"]))
                                    {
                                        // Volume and unit come from this case's ls_detail row for
                                        // the line.
                                        dvDetail.RowFilter = "case_id = " + intCaseId + " and line_id = " + lineSources[j];
                                        onelineVolume[j] = Convert.ToDouble(dvDetail[0]["volume"]);
                                        unit = Convert.ToInt32(dvDetail[0]["unit"]);
                                    }


                                    // The converted rate of the whole line is written unchanged
                                    // after every segment of that line.
                                    lineVolume[j] = ConvertVolume(unit, onelineVolume[j], weight);

                                    //線源コンポーネントの座標を取ってきて回す
                                    dv2.RowFilter = "line_id = " + lineSources[j];
                                    // From here on this variable holds the current line's segment
                                    // count; it stops being the total written in the header.
                                    lineCoordinateCount = dv2.Count;
                                    int[] lineSq = new int[lineCoordinateCount];
                                    double[] xs = new double[lineCoordinateCount];
                                    double[] ys = new double[lineCoordinateCount];
                                    double[] xe = new double[lineCoordinateCount];
                                    double[] ye = new double[lineCoordinateCount];

                                    for (int k = 0; k < lineCoordinateCount; k++)
                                    {
                                        // count numbers segments 1 to N across all lines, so the
                                        // numbering continues from one line to the next.
                                        count++;
                                        lineSq[k] = Convert.ToInt32(dv2[k]["line_sq"]);
                                        xs[k] = Convert.ToDouble(dv2[k]["xs"]);
                                        ys[k] = Convert.ToDouble(dv2[k]["ys"]);
                                        xe[k] = Convert.ToDouble(dv2[k]["xe"]);
                                        ye[k] = Convert.ToDouble(dv2[k]["ye"]);
                                        // Each segment takes two lines: index, start and end
                                        // coordinates, width and line name, then the converted
                                        // rate.
                                        sw.WriteLine(count.ToString() + "," + xs[k] + "," + ys[k] + "," + xe[k] + "," + ye[k] + "," + lineWidth[j] + "," + lineName[j]);
                                        sw.WriteLine(lineVolume[j].ToString() + ",,,,,,");
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// runtimeファイルcsv作成
        /// </summary>
        private static void MakeRuntimeCsvFile(DataSet dsSimulation)
        {
            try
            {
                using (StreamWriter sw = new StreamWriter(Path.Combine(Common.ReadSettingValue(SettingItem.TmpFolder).ToString(), "runtime.in.csv"), false, Encoding.Default))
                {
                    string caseName;
                    using (DataView dv = new DataView(dsSimulation.Tables["simulation"]))
                    {
                        caseName = dv[0]["case_name"].ToString();
                    }
                    // The first line is the fixed value 10 and the case name, then a fixed "0,,"
                    // line.
                    sw.WriteLine("10," + caseName + ",");
                    sw.WriteLine("0,,");

                    using (DataView dv = new DataView(dsSimulation.Tables["s_parameter"]))
                    {
                        // Type 1 writes the fixed iteration settings 5, 5 and 0.03; type 2 reads
                        // them from s_parameter; type 0 writes no iteration line.
                        if (intSourceType == 1)
                        {
                            sw.WriteLine("5,5,0.03");
                        }
                        else if (intSourceType == 2)
                        {
                            // Values are taken by view position, not by item name, so all three
                            // items must be present and in min, max, truncation order; fewer rows
                            // make dv[i] throw.
                            dv.RowFilter = "item in ( 'MIN_ITERATION' , 'MAX_ITERATION' , 'TRUNCATIONERROR' )";

                            int intDataRecordCount = dv.Count;

                            string[] itemValue = new string[3];
                            string[] defaultValue = new string[3] { "5", "5", "0.03" };
                            for (int i = 0; i < 3; i++)
                            {
                                // An empty or whitespace value falls back to the matching default
                                // in defaultValue.
                                if ("".Equals(dv[i]["value"].ToString().Trim()))
                                {
                                    itemValue[i] = defaultValue[i];
                                }
                                else
                                {
                                    itemValue[i] = dv[i]["value"].ToString();
                                }
                            }
                            sw.WriteLine(itemValue[0] + "," + itemValue[1] + "," + itemValue[2]);
                        }
                        // The filter is replaced here, so an OUTPUT_LIST row is required for every
                        // source type; the trimmed value becomes the last line.
                        dv.RowFilter = "item = 'OUTPUT_LIST'";
                        sw.WriteLine(dv[0]["value"].ToString().Trim() + ",,");
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// m3⇒Kg/sへ変換
        /// </summary>
        /// <param name="intUnit">単位</param>
        /// <param name="dblSourceVolume">流出量</param>
        /// <param name="dblWeight">分子量</param>
        /// <returns></returns>
        private static double ConvertVolume(int intUnit, double dblSourceVolume, double dblWeight)
        {
            double dblOutVolume = 0;
            // Units 1 to 4 and 5 to 8 convert in pairs with the same factors, and any other unit
            // returns 0. The factors divide by 3600, so 3600 in unit 1 gives 0.000001 and 3600 in
            // unit 3 gives 1.
            if (intUnit == 1 || intUnit == 5)
            {
                dblOutVolume = dblSourceVolume * 0.000001 / 3600.0;
            }
            if (intUnit == 2 || intUnit == 6)
            {
                dblOutVolume = dblSourceVolume * 0.001 / 3600.0;
            }
            if (intUnit == 3 || intUnit == 7)
            {
                dblOutVolume = dblSourceVolume / 3600.0;
            }
            if (intUnit == 4 || intUnit == 8)
            {
                // Mass per cubic metre of gas: molar weight in grams times 1000 over 22.425615
                // litres per mole gives g/m3. For weight 64, dblWM is about 2853.9, so 1 kg/h
                // becomes 1 / (2853.9 * 0.001) / 3600, about 0.0000973 m3 per second.
                double dblWM = 1000 * dblWeight / 22.425615;
                dblOutVolume = dblSourceVolume / (dblWM * 0.001) / 3600.0;
            }
            return dblOutVolume;
        }

    }
}
