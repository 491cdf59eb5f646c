// Stands in for meteorology.exe, the long-term meteorology engine: reads amedas.in.csv and
// timecode.in.csv and writes meteorology_lt.out.csv with a Pasquill stability class per hour
// (textbook Turner/Pasquill table from wind speed, insolation and the sun's elevation).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Meteorology
{
    public static class Program
    {
        static readonly CultureInfo C = CultureInfo.InvariantCulture;

        public static int Main(string[] args)
        {
            try
            {
                string dir = FindFolder(args);
                string[] amedas = File.ReadAllLines(Path.Combine(dir, "amedas.in.csv")).Where(l => l.Trim().Length > 0).ToArray();
                string[] timecode = File.ReadAllLines(Path.Combine(dir, "timecode.in.csv")).Where(l => l.Trim().Length > 0).ToArray();
                string[] head = amedas[0].Split(',');
                double lon = Num(head[0]), lat = Num(head[1]);
                int n = (int)Num(amedas[1].Split(',')[0]);

                var periods = new List<DateTime>();
                var bands = new List<int>();
                for (int i = 0; i < 4 && i < timecode.Length; i++)
                {
                    string[] f = timecode[i].Split(',');
                    if (f[0].Trim() != "9999") periods.Add(new DateTime((int)Num(f[0]), (int)Num(f[1]), (int)Num(f[2])));
                }
                for (int i = 4; i < 8 && i < timecode.Length; i++)
                {
                    int h = (int)Num(timecode[i].Split(',')[0]);
                    if (0 < h && h < 99) bands.Add(h);
                }

                using (var w = new StreamWriter(Path.Combine(dir, "meteorology_lt.out.csv")))
                {
                    for (int i = 2; i < 2 + n && i < amedas.Length; i++)
                    {
                        string[] f = amedas[i].Split(',');
                        int y = (int)Num(f[0]), m = (int)Num(f[1]), d = (int)Num(f[2]), hour = (int)Num(f[3]);
                        double wd = Num(f[4]), ws = Num(f[5]), temp = Num(f[6]), sun = Num(f[7]), solar = Num(f[8]);
                        DateTime date = new DateTime(y, m, d);
                        int period = periods.Count(p => p <= date);
                        int band = bands.Count(b => b <= hour);
                        band = band == 0 ? bands.Count : band;
                        int stability;
                        string wsText = f[5].Trim();
                        if (wd >= 9000 || ws >= 9000 || temp >= 9000)
                        {
                            stability = 9;
                            temp = temp >= 9000 ? 288.15 : temp;
                        }
                        else
                        {
                            bool calm = ws < 0.5 || wd == 0;
                            if (calm) { wd = 0; wsText = "0"; }
                            stability = Pasquill(ws, Elevation(lat, lon, date, hour), sun, solar);
                        }
                        w.WriteLine("{0},{1},{2},{3},{4},{5},{6},{7},{8},{9}", Math.Max(period, 1), Math.Max(band, 1), y, m, d, hour,
                            wd.ToString(C), wsText, stability, temp.ToString(C));
                    }
                }
                return 0;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                return 1;
            }
        }

        /// <summary>Data folder: --dir, then ..\tmp beside the exe, then the working folder, then the exe folder.</summary>
        static string FindFolder(string[] args)
        {
            int i = Array.IndexOf(args, "--dir");
            if (i >= 0 && i + 1 < args.Length) return args[i + 1];
            string exe = AppDomain.CurrentDomain.BaseDirectory;
            foreach (string c in new[] { Path.Combine(exe, "..", "tmp"), Directory.GetCurrentDirectory(), exe })
            {
                if (File.Exists(Path.Combine(c, "amedas.in.csv"))) return c;
            }
            throw new FileNotFoundException("amedas.in.csv");
        }

        static double Num(string s)
        {
            return double.Parse(s.Trim(), NumberStyles.Float, C);
        }

        /// <summary>Solar elevation [rad] at mid-hour (h - 0.5, JST) for the given place.</summary>
        static double Elevation(double lat, double lon, DateTime date, int hour)
        {
            double g = 2 * Math.PI / 365.0 * (date.DayOfYear - 1);
            double decl = 0.006918 - 0.399912 * Math.Cos(g) + 0.070257 * Math.Sin(g) - 0.006758 * Math.Cos(2 * g)
                + 0.000907 * Math.Sin(2 * g) - 0.002697 * Math.Cos(3 * g) + 0.00148 * Math.Sin(3 * g);
            double eot = 229.18 * (0.000075 + 0.001868 * Math.Cos(g) - 0.032077 * Math.Sin(g) - 0.014615 * Math.Cos(2 * g) - 0.040849 * Math.Sin(2 * g));
            double solarTime = (hour - 0.5) + (lon - 135.0) / 15.0 + eot / 60.0;
            double ha = (solarTime - 12.0) * 15.0 * Math.PI / 180.0;
            double phi = lat * Math.PI / 180.0;
            return Math.Asin(Math.Sin(phi) * Math.Sin(decl) + Math.Cos(phi) * Math.Cos(decl) * Math.Cos(ha));
        }

        /// <summary>Pasquill class 1=A, 2=B, 3=C, 4=D (day), 5=D (night), 6=E, 7=F.</summary>
        static int Pasquill(double ws, double beta, double sun, double solar)
        {
            if (beta <= 0)
            {
                return ws < 3 ? (ws < 2 ? 7 : 6) : (ws < 5 ? 6 : 5);
            }
            double q;
            if (solar >= 0) q = solar / 3.6;
            else if (sun >= 0 && sun <= 1) q = Math.Sin(beta) * (0.25 + 0.75 * sun);
            else q = 0.5 * Math.Sin(beta);
            int col = q >= 0.6 ? 0 : q >= 0.3 ? 1 : 2;
            int[,] table = { { 1, 2, 2 }, { 2, 2, 3 }, { 2, 3, 3 }, { 3, 4, 4 }, { 3, 4, 4 } };
            int row = ws < 2 ? 0 : ws < 3 ? 1 : ws < 5 ? 2 : ws < 6 ? 3 : 4;
            return table[row, col];
        }
    }
}
