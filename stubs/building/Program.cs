// 代替品：建屋解析エンジン building.exe（配布されていない外部プログラム）の代わり。
// building.in.csv と pointsource.in.csv を読み、点源ごとに支配的な建屋の諸元（GEP 高さ、
// ダウンウォッシュの有無、キャビティ長など）を buildingparameters.out.csv に書く。
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace DALROTRA.Engines
{
    /// <summary>
    /// 建屋解析（点源ごとの建屋ダウンウォッシュ諸元）
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            try
            {
                string dir = DataFolder("building.in.csv");
                List<string[]> bld = Rows(Path.Combine(dir, "building.in.csv")).Skip(1).Where(r => r.Length >= 7).ToList();
                List<string[]> ps = Rows(Path.Combine(dir, "pointsource.in.csv"));
                int ns = (int)Num(ps[0][0]);
                StringBuilder sb = new StringBuilder();
                for (int k = 0; k < ns; k++)
                {
                    string[] s = ps[1 + 5 * k];
                    double sx = Num(s[1]), sy = Num(s[2]), hs = Num(s[3]);
                    // 支配的な建屋：煙突から 5L 以内で GEP 高さが最大のもの
                    double[] best = null;
                    foreach (string[] b in bld)
                    {
                        double x0 = Num(b[1]), y0 = Num(b[2]), x1 = Num(b[3]), y1 = Num(b[4]), w = Num(b[5]), h = Num(b[6]);
                        double side = Math.Sqrt((x1 - x0) * (x1 - x0) + (y1 - y0) * (y1 - y0));
                        double ang = Math.Atan2(y1 - y0, x1 - x0);
                        double cx = x0 + side / 2 * Math.Cos(ang) - w / 2 * Math.Sin(ang);
                        double cy = y0 + side / 2 * Math.Sin(ang) + w / 2 * Math.Cos(ang);
                        double dist = Math.Sqrt((cx - sx) * (cx - sx) + (cy - sy) * (cy - sy));
                        double l = Math.Min(h, Math.Max(side, w));
                        double gep = h + 1.5 * l;
                        if (l <= 0 || 5 * l < dist || (best != null && gep <= best[9])) continue;
                        best = new[] { Num(b[0]), h, side, w, cx, cy, ang * 180 / Math.PI, dist, l, gep, (hs < gep ? 1 : 0), 3 * l, 10 * l };
                    }
                    // 番号, 建屋番号, 建屋高さ, 辺長, 幅, 中心X, 中心Y, 辺の向き(度), 距離, L, GEP, ダウンウォッシュ, キャビティ長, 後流長, 煙突高さ
                    sb.AppendLine(string.Join(",", new[] { k + 1.0 }.Concat(best ?? new double[13]).Concat(new[] { hs })
                        .Select(v => v.ToString(CultureInfo.InvariantCulture))));
                }
                File.WriteAllText(Path.Combine(dir, "buildingparameters.out.csv"), sb.ToString(), Encoding.Default);
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex.Message);
                return 1;
            }
        }

        /// <summary>
        /// 入出力フォルダ：環境変数 DALROTRA_DATA、exe の隣の ..\tmp、カレント、exe のフォルダの順
        /// </summary>
        public static string DataFolder(string key)
        {
            string exe = AppDomain.CurrentDomain.BaseDirectory;
            foreach (string d in new[] { Environment.GetEnvironmentVariable("DALROTRA_DATA"), Path.Combine(exe, "..", "tmp"), Environment.CurrentDirectory, exe })
            {
                if (!string.IsNullOrEmpty(d) && File.Exists(Path.Combine(d, key))) return d;
            }
            throw new FileNotFoundException(key);
        }

        /// <summary>
        /// CSV の空でない行（各欄は前後の空白を除く）
        /// </summary>
        public static List<string[]> Rows(string path)
        {
            return File.ReadAllLines(path, Encoding.Default).Where(l => l.Trim().Length > 0)
                .Select(l => l.Split(',').Select(f => f.Trim()).ToArray()).ToList();
        }

        /// <summary>
        /// 数値（空欄は 0、指数表記も可）
        /// </summary>
        public static double Num(string s)
        {
            return string.IsNullOrEmpty(s) ? 0 : double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
        }
    }
}
