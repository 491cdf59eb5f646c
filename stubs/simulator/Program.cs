// 代替品：拡散計算エンジン simulator.exe（配布されていない外部プログラム）の代わり。
// 引数 "-s|-t mt|ln"。入力 CSV（runtime, receptor, pattern, random, 気象, 点源/線源, 建屋諸元）を読み、
// 教科書的なガウスプルーム式（Pasquill-Gifford 安定度別の拡散幅・Briggs 式）で濃度を求め、
// 稼働率で重み付けして気象ごと・期間ごとに平均し、<ケース名>_*.out.csv と simulator_lst.txt を書く。
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace DALROTRA.Engines
{
    /// <summary>
    /// 拡散計算（点源：プルーム、線源：区間分割した点源の和）
    /// </summary>
    public static class Program
    {
        /// <summary>気象1件（風向[度, 吹いてくる方位]・風速・安定度1～7・気温[K]・期間・時間帯）</summary>
        class Met { public double Wd, Ws, Ta; public int Stab, P, B; }

        /// <summary>発生源（線源は区間）。Qm は kg/s、線源では単位長さあたり</summary>
        class Src
        {
            public double X, Y, X2, Y2, H, D, Alt, Qm, Qv, Vexit, Tg, Sy0, Sz0, Dmc;
            public bool Dw, Line;
            public double[] Vs = new double[0], W = new double[0], Bld;
        }

        static readonly double[] Pw = { 0.10, 0.15, 0.20, 0.25, 0.25, 0.30, 0.30 };
        static readonly int[] Cls = { 0, 1, 2, 3, 3, 4, 5 };
        static readonly double[] Ay = { 0.22, 0.16, 0.11, 0.08, 0.06, 0.04 };

        static double za = 10, tfac = 1, tol = 0.03;
        static int kmin = 5, kmax = 5, pn, bn;
        static bool terrain;

        public static int Main(string[] args)
        {
            try
            {
                bool longTerm = args[0] == "-t", point = args[1] == "mt";
                string dir = DataFolder("runtime.in.csv");
                List<string[]> rt = Rows(dir, "runtime.in.csv");
                string caseName = rt[0][1];
                if (rt.Count > 3)
                {
                    kmin = (int)Num(rt[2][0]); kmax = Math.Max(kmin, (int)Num(rt[2][1])); tol = Num(rt[2][2]);
                }

                List<string[]> rc = Rows(dir, "receptor.in.csv");
                terrain = Num(rc[1][0]) == 1;
                List<string[]> rec = rc.Skip(2).Where(r => r.Length >= 5).ToList();
                List<double[]> rate = Rows(dir, "pattern.in.csv").Skip(1).Select(r => r.Where(f => f.Length > 0).Select(Num).ToArray()).ToList();
                List<double[]> rnd = Rows(dir, "random.in.csv").Skip(1).Select(r => r.Where(f => f.Length > 0).Select(Num).ToArray()).ToList();

                List<Met> met = longTerm ? LongMet(dir) : ShortMet(dir);
                List<Src> src = point ? Points(dir) : Lines(dir);

                // 気象ごとの濃度・沈着量（[気象, 計算点]）
                int nr = rec.Count;
                double[,] c = new double[met.Count, nr], d = new double[met.Count, nr];
                bool[] used = new bool[met.Count];
                for (int i = 0; i < met.Count; i++)
                {
                    Met m = met[i];
                    used[i] = 1 <= m.Stab && m.Stab <= 7 && m.Ws < 9000 && m.Wd <= 360;
                    if (!used[i]) continue;
                    double[] offs = (i < rnd.Count && rnd[i].Length > 0 ? rnd[i] : new[] { 0.0 }).Select(v => v == 0 ? 0 : (v - 0.5) * 22.5).ToArray();
                    for (int j = 0; j < nr; j++)
                    {
                        double rx = Num(rec[j][0]), ry = Num(rec[j][1]), rz = Num(rec[j][2]), ra = Num(rec[j][3]);
                        for (int k = 0; k < src.Count; k++)
                        {
                            double w = (i < rate.Count && k < rate[i].Length ? rate[i][k] : 100) / 100 / offs.Length;
                            foreach (double off in offs)
                            {
                                double c0, ck = src[k].Line ? Segment(src[k], m, m.Wd + off, rx, ry, rz, ra, out c0) : Conc(src[k], m, m.Wd + off, rx, ry, rz, ra, out c0);
                                c[i, j] += w * ck;
                                d[i, j] += w * (src[k].Dmc == 0 ? 0 : src[k].Vs.Select((v, n) => v * src[k].W[n]).Sum() * c0);
                            }
                        }
                    }
                }

                bool[] valid = rec.Select(r => !src.Any(s => Inside(s.Bld, Num(r[0]), Num(r[1])))).ToArray();
                var lst = new StringBuilder();
                lst.AppendLine("計算ケース: " + caseName);
                lst.AppendLine(string.Format("計算: {0} {1}  発生源数: {2}  計算点数: {3}  気象数: {4}", longTerm ? "長期" : "短期", point ? "点源" : "線源", src.Count, nr, met.Count));
                if (longTerm)
                {
                    for (int p = 0; p <= pn; p++)
                        for (int b = 0; b <= bn; b++)
                        {
                            Func<int, bool> sel = i => used[i] && (p == pn || met[i].P == p) && (b == bn || met[i].B == b);
                            Write(dir, string.Format("{0}_{1}x{2}.out.csv", caseName, p + 1, b + 1), rec, valid, c, d, sel, met.Count, lst);
                        }
                }
                else
                {
                    Write(dir, caseName + "_0000.out.csv", rec, valid, c, d, i => used[i], met.Count, lst);
                    for (int i = 0; i < met.Count; i++)
                    {
                        int n = i;
                        Write(dir, string.Format("{0}_{1}.out.csv", caseName, (i + 1).ToString("0000")), rec, valid, c, d, x => x == n, met.Count, lst);
                    }
                }
                File.WriteAllText(Path.Combine(dir, "simulator_lst.txt"), lst.ToString(), Encoding.Default);
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                return 1;
            }
        }

        /// <summary>
        /// 選ばれた気象の平均を 1 ファイルに書き、一覧に平均と最大を加える
        /// </summary>
        static void Write(string dir, string name, List<string[]> rec, bool[] valid, double[,] c, double[,] d, Func<int, bool> sel, int nm, StringBuilder lst)
        {
            int[] idx = Enumerable.Range(0, nm).Where(sel).ToArray();
            var sb = new StringBuilder();
            lst.AppendLine(name + "  (気象 " + idx.Length + " 件)");
            for (int j = 0; j < rec.Count; j++)
            {
                double mean = idx.Length == 0 ? 0 : idx.Average(i => c[i, j]), dep = idx.Length == 0 ? 0 : idx.Average(i => d[i, j]);
                double max = idx.Length == 0 ? 0 : idx.Max(i => c[i, j]);
                double x = Num(rec[j][0]);
                int dec = Math.Max(0, 6 - ((long)Math.Truncate(x)).ToString(CultureInfo.InvariantCulture).Length);
                string[] xyz = rec[j].Take(3).Select(f => Math.Round(Num(f), dec).ToString(CultureInfo.InvariantCulture)).ToArray();
                sb.AppendFormat("{0},{1},{2},{3},{4},{5},{6},{7}\r\n", xyz[0], xyz[1], xyz[2], rec[j][3], E(mean), E(dep), valid[j] ? 1 : 0, rec[j][4]);
                lst.AppendFormat("  {0} ({1},{2})  平均 {3}  最大 {4}\r\n", rec[j][4], xyz[0], xyz[1], E(mean), E(max));
            }
            File.WriteAllText(Path.Combine(dir, name), sb.ToString(), Encoding.Default);
        }

        static string E(double v)
        {
            return (double.IsNaN(v) || double.IsInfinity(v) ? 0 : v).ToString("0.000000E+000", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 点源からの濃度（c0 は地表濃度）。無風時は全方位に一様に広がるとする
        /// </summary>
        static double Conc(Src s, Met m, double wd, double rx, double ry, double rz, double ra, out double c0)
        {
            c0 = 0;
            int cl = Cls[m.Stab - 1];
            bool calm = m.Ws < 0.5 || m.Wd < 0;
            double u = Math.Max(0.5, m.Ws * Math.Pow(Math.Max(s.H, 1) / za, Pw[m.Stab - 1]));
            double he = s.H;
            if (s.Dw && s.Vexit < 1.5 * u) he += 2 * s.D * (s.Vexit / u - 1.5);
            // CONCAWE 式（排熱量 QH は cal/s）
            if (s.Qv > 0 && s.Tg > m.Ta) he += 0.175 * Math.Sqrt(1293 * 0.24 * s.Qv * (s.Tg - m.Ta)) * Math.Pow(u, -0.75);
            if (terrain) he += s.Alt - ra;
            he = Math.Max(0, he);

            double dx = rx - s.X, dy = ry - s.Y, a = wd * Math.PI / 180;
            double x = calm ? Math.Sqrt(dx * dx + dy * dy) : -dx * Math.Sin(a) - dy * Math.Cos(a);
            double y = calm ? 0 : dx * Math.Cos(a) - dy * Math.Sin(a);
            if (x < 1) return 0;

            double sy = Ay[cl] * x / Math.Sqrt(1 + 1e-4 * x) * tfac, sz;
            switch (cl)
            {
                case 0: sz = 0.20 * x; break;
                case 1: sz = 0.12 * x; break;
                case 2: sz = 0.08 * x / Math.Sqrt(1 + 2e-4 * x); break;
                case 3: sz = 0.06 * x / Math.Sqrt(1 + 1.5e-3 * x); break;
                case 4: sz = 0.03 * x / (1 + 3e-4 * x); break;
                default: sz = 0.016 * x / (1 + 3e-4 * x); break;
            }
            sy = Math.Sqrt(sy * sy + s.Sy0 * s.Sy0);
            sz = Math.Sqrt(sz * sz + s.Sz0 * s.Sz0);
            Func<double, double> v = z => Math.Exp(-(z - he) * (z - he) / (2 * sz * sz)) + Math.Exp(-(z + he) * (z + he) / (2 * sz * sz));
            double f = calm ? s.Qm / (2 * Math.PI * x * u * Math.Sqrt(2 * Math.PI) * sz) : s.Qm / (2 * Math.PI * u * sy * sz) * Math.Exp(-y * y / (2 * sy * sy));
            c0 = f * v(0);
            return f * v(rz);
        }

        /// <summary>
        /// 線源区間：2^k 個の点源に分けた和を、相対変化が許容誤差以下になるまで k を増やして求める
        /// </summary>
        static double Segment(Src s, Met m, double wd, double rx, double ry, double rz, double ra, out double c0)
        {
            double len = Math.Sqrt((s.X2 - s.X) * (s.X2 - s.X) + (s.Y2 - s.Y) * (s.Y2 - s.Y)), prev = double.NaN, c = 0;
            c0 = 0;
            for (int k = kmin; k <= kmax; k++)
            {
                int n = 1 << Math.Min(k, 16);
                c = 0; c0 = 0;
                for (int i = 0; i < n; i++)
                {
                    double t = (i + 0.5) / n, g;
                    Src p = new Src { X = s.X + t * (s.X2 - s.X), Y = s.Y + t * (s.Y2 - s.Y), H = s.H, Alt = s.Alt, Qm = s.Qm * len / n, Sy0 = s.Sy0 };
                    c += Conc(p, m, wd, rx, ry, rz, ra, out g);
                    c0 += g;
                }
                if (Math.Abs(c - prev) <= tol * Math.Abs(c)) break;
                prev = c;
            }
            return c;
        }

        /// <summary>
        /// 支配的な建屋（建屋諸元の中心・辺長・幅・向き）の敷地内か
        /// </summary>
        static bool Inside(double[] b, double x, double y)
        {
            if (b == null || b.Length < 15 || b[1] == 0) return false;
            double a = b[7] * Math.PI / 180, dx = x - b[5], dy = y - b[6];
            return Math.Abs(dx * Math.Cos(a) + dy * Math.Sin(a)) <= b[3] / 2 && Math.Abs(-dx * Math.Sin(a) + dy * Math.Cos(a)) <= b[4] / 2;
        }

        static List<Met> ShortMet(string dir)
        {
            List<string[]> r = Rows(dir, "meteorology_st.in.csv");
            za = Num(r[0][0]);
            tfac = Math.Pow(Math.Max(Num(r[0][1]), 1) / 180, Num(r[0][2]));
            return r.Skip(2).Take((int)Num(r[1][0])).Select(f => new Met { Wd = Num(f[0]), Ws = Num(f[1]), Stab = (int)Num(f[2]), Ta = Num(f[3]) }).ToList();
        }

        /// <summary>
        /// 長期気象。timecode.in.csv で各時刻を期間（開始日）と時間帯（開始時刻）に分ける
        /// </summary>
        static List<Met> LongMet(string dir)
        {
            List<string[]> r = Rows(dir, "meteorology_lt.in.csv"), tc = Rows(dir, "timecode.in.csv");
            za = Num(r[0][0]);
            DateTime[] starts = tc.Take(4).Where(f => f[0] != "9999").Select(f => new DateTime((int)Num(f[0]), (int)Num(f[1]), (int)Num(f[2]))).ToArray();
            int[] hours = tc.Skip(4).Take(4).Where(f => f[0] != "99").Select(f => (int)Num(f[0])).ToArray();
            var list = new List<Met>();
            foreach (string[] f in r.Skip(2).Take((int)Num(r[1][0])))
            {
                DateTime day = new DateTime((int)Num(f[0]), (int)Num(f[1]), (int)Num(f[2]));
                int h = (int)Num(f[3]);
                int p = Math.Max(0, Array.FindLastIndex(starts, s => s <= day));
                int b = hours.Length == 0 ? 0 : Array.IndexOf(hours, hours.Any(x => x <= h) ? hours.Where(x => x <= h).Max() : hours.Max());
                list.Add(new Met { Wd = Num(f[4]), Ws = Num(f[5]), Stab = (int)Num(f[6]), Ta = Num(f[7]), P = p, B = b });
            }
            // 期間数・時間帯数（それぞれの次の番号が「全期」「全時間帯」）
            pn = starts.Length;
            bn = hours.Length;
            return list;
        }

        /// <summary>
        /// 点源（pointsource.in.csv・droplet.in.csv・buildingparameters.in.csv）
        /// </summary>
        static List<Src> Points(string dir)
        {
            List<string[]> r = Rows(dir, "pointsource.in.csv");
            List<string[]> bp = File.Exists(Path.Combine(dir, "buildingparameters.in.csv")) ? Rows(dir, "buildingparameters.in.csv").Skip(1).ToList() : new List<string[]>();
            List<string[]> dr = Rows(dir, "droplet.in.csv");
            int nd = (int)Num(dr[0][0]);
            List<string[]> sizes = dr.Skip(1).Skip(dr.Count - 1 > nd ? 1 : 0).ToList();
            double mw = Num(r[0][1]);
            var list = new List<Src>();
            for (int k = 0; k < (int)Num(r[0][0]); k++)
            {
                string[] a = r[1 + 5 * k], b = r[2 + 5 * k];
                double[] g = r[4 + 5 * k].Where(f => f.Length > 0).Select(Num).ToArray(), w = r[5 + 5 * k].Where(f => f.Length > 0).Select(Num).ToArray();
                double vexit = Num(b[3]), diam = Num(a[4]);
                var s = new Src
                {
                    X = Num(a[1]), Y = Num(a[2]), H = Num(a[3]), D = diam, Alt = Num(a[5]), Dw = b[0] == "1",
                    Qm = Num(b[2]) * mw / 22.414, Vexit = vexit, Qv = Num(b[4]) > 0 ? Num(b[4]) : vexit * Math.PI * diam * diam / 4, Tg = Num(b[5]),
                    Dmc = Num(r[3 + 5 * k][0]), W = w,
                    // Stokes の終末沈降速度（粒子密度 = 比重 × 1000 kg/m3、粒径 = 区分の幾何平均）
                    Vs = g.Select((gk, n) => n < sizes.Count ? gk * 1000 * 9.81 * Num(sizes[n][0]) * Num(sizes[n][1]) / (18 * 1.8e-5) : 0).ToArray(),
                };
                if (k < bp.Count)
                {
                    s.Bld = bp[k].Select(Num).ToArray();
                    if (s.Bld.Length >= 12 && s.Bld[11] == 1) { s.Sy0 = 0.5 * s.Bld[9]; s.Sz0 = 0.7 * s.Bld[9]; }
                }
                list.Add(s);
            }
            return list;
        }

        /// <summary>
        /// 線源区間（linesource.in.csv、排出量は単位長さあたり、排出高さ 1m）
        /// </summary>
        static List<Src> Lines(string dir)
        {
            List<string[]> r = Rows(dir, "linesource.in.csv");
            double mw = Num(r[0][1]);
            var list = new List<Src>();
            for (int k = 0; k < (int)Num(r[0][0]); k++)
            {
                string[] a = r[1 + 2 * k];
                list.Add(new Src { Line = true, X = Num(a[1]), Y = Num(a[2]), X2 = Num(a[3]), Y2 = Num(a[4]), Sy0 = Num(a[5]) / 2.15, H = 1, Qm = Num(r[2 + 2 * k][0]) * mw / 22.414 });
            }
            return list;
        }

        /// <summary>
        /// 入出力フォルダ：環境変数 DALROTRA_DATA、exe の隣の ..\tmp、カレント、exe のフォルダの順
        /// </summary>
        static string DataFolder(string key)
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
        static List<string[]> Rows(string dir, string name)
        {
            return File.ReadAllLines(Path.Combine(dir, name), Encoding.Default).Where(l => l.Trim().Length > 0)
                .Select(l => l.Split(',').Select(f => f.Trim()).ToArray()).ToList();
        }

        /// <summary>
        /// 数値（空欄は 0、指数表記も可）
        /// </summary>
        static double Num(string s)
        {
            return string.IsNullOrEmpty(s) ? 0 : double.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
        }
    }
}
