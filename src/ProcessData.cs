using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualBasic.FileIO;
using ELVELIA.Properties;

namespace ELVELIA
{
    /// <summary>
    /// Reads the printer's logs into datatest and scandata, and computes every total the pages show.
    /// Coverages in the logs are percents; the tables hold fractions. Areas are in the display unit.
    /// </summary>
    public static class ProcessData
    {
        const double SqFtPerSqM = 10.7639104;
        static readonly CultureInfo enUS = new CultureInfo("en-US");
        static readonly NumberFormatInfo dot = new NumberFormatInfo { NumberDecimalSeparator = "." };
        static readonly string[] toners = { "BLACK", "CYAN", "MAGENTA", "YELLOW" };

        public static bool Get_Log_Info(ref bool localfiles, ref string temppath, ref string PrinterIP, ref DateTime sdate, ref DateTime edate, ref DataTable datatest, ref double tfeem, ref double sfeem, ref int[] MonoArray, ref bool CheckCosts, ref bool UseEnglish, ref double FivePercCov, ref double GramsPerCart, ref DataTable scandata, ref double scanfeem, ref double scanfeec, ref bool scanlogfound, ref double scantocopyfeem, ref double scantocopyfeec)
        {
            return Load(localfiles, temppath, PrinterIP, sdate, edate, "MonoLog-", new[] { tfeem, 0, 0 }, FivePercCov, false, false,
                new[] { scanfeem, scanfeec, scantocopyfeem, scantocopyfeec }, UseEnglish, out datatest, out scandata, out scanlogfound);
        }

        public static bool Get_Log_Info(ref bool localfiles, ref string temppath, ref string PrinterIP, ref DateTime sdate, ref DateTime edate, ref DataTable datatest, ref double tfeem, ref double tfeec, ref double tfeecyan, ref double sfeem, ref double sfeec, ref double sfeecyan, ref int[] MonoArray, ref int[] ColorArray, ref int[] CyanArray, ref bool CheckCosts, ref bool UseEnglish, ref int ColorType, ref DataTable scandata, ref double scanfeem, ref double scanfeec, ref bool scanlogfound, ref double scantocopyfeem, ref double scantocopyfeec, bool cyanmode, bool exclusivescan)
        {
            // ColorType names no toner figure, so every toner of a colour model uses the 5 % figure of the first K models.
            return Load(localfiles, temppath, PrinterIP, sdate, edate, "ColorLog-", new[] { tfeem, tfeec, tfeecyan }, .029, cyanmode, exclusivescan,
                new[] { scanfeem, scanfeec, scantocopyfeem, scantocopyfeec }, UseEnglish, out datatest, out scandata, out scanlogfound);
        }

        /// <summary>
        /// Fetches the logs through GetIPSData when not local, then fills datatest and scandata with the rows
        /// from sdate to edate (end day included). tfee is cost per gram by class, sfee the scan rates
        /// (file mono, file colour, copy mono, copy colour). Runs on a worker thread: it must not touch the form.
        /// </summary>
        static bool Load(bool localfiles, string temp, string ip, DateTime sdate, DateTime edate, string prefix, double[] tfee, double fivePercCov,
            bool cyanmode, bool exclusivescan, double[] sfee, bool english, out DataTable datatest, out DataTable scandata, out bool scanlogfound)
        {
            datatest = new DataTable();
            scandata = new DataTable();
            scanlogfound = false;
            try
            {
                if (!localfiles)
                {
                    var names = new List<string>();
                    for (var m = new DateTime(sdate.Year, sdate.Month, 1); m <= edate; m = m.AddMonths(1))
                        foreach (var p in new[] { prefix, "STF", "Meter" })
                            names.Add(p + m.ToString("MMMyy", enUS) + ".Log");
                    File.WriteAllLines(Path.Combine(temp, "Months.Dat"), names);
                    var start = new ProcessStartInfo(frmCostAppHome.GetIPSDataEXE.Replace('\\', Path.DirectorySeparatorChar), ip + " \"" + temp + "\"")
                    { UseShellExecute = false, CreateNoWindow = true, WindowStyle = ProcessWindowStyle.Hidden };
                    using (var helper = Process.Start(start))
                    {
                        helper.WaitForExit();
                        if (helper.ExitCode != 0)
                            throw new Exception();
                    }
                }

                foreach (var c in Form5.GetPrintColumnHeaders())
                    datatest.Columns.Add(c);
                datatest.Columns.Add("JOB NAME");
                foreach (var c in new[] { "AREA", "BLACK GRAMS", "CYAN GRAMS", "MAGENTA GRAMS", "YELLOW GRAMS", "TONER COST" })
                    datatest.Columns.Add(c, typeof(double));
                foreach (var c in Form5.GetScanColumnHeaders())
                    scandata.Columns.Add(c);
                scandata.Columns.Add("UNIT AREA", typeof(double));
                scandata.Columns.Add("COST", typeof(double));

                DateTime from = sdate.Date, to = edate.Date.AddDays(1);
                if (!exclusivescan)
                    foreach (var r in Parse(datatest, temp, prefix + "*.Log", new[] { 9, 10, 11, 15, 19, 23, 24, 25, 26, 27 }, new[] { 21, 22 }))
                    {
                        if ((DateTime)r["DATE STARTED"] < from || (DateTime)r["DATE STARTED"] >= to)
                            continue;
                        if ((string)r["MONO/COLOR"] == "Cyan" && !cyanmode)
                            r["MONO/COLOR"] = "Color";
                        r["JOB NAME"] = r["ID"];
                        r["AREA"] = Area((double)r["SQ FOOTAGE"], (string)r["UNITS"], english);
                        // Toner grams: FivePercCov grams per sq ft at 5 % coverage, in proportion to each toner's coverage.
                        double sqft = Area((double)r["SQ FOOTAGE"], (string)r["UNITS"], true), grams = 0;
                        foreach (var t in toners)
                        {
                            double g = sqft * (double)r[t + " COVERAGE"] / 5 * fivePercCov;
                            r[t + " GRAMS"] = g;
                            grams += g;
                        }
                        r["TONER COST"] = grams * tfee[Slot(r)];
                        datatest.Rows.Add(r);
                    }

                foreach (var r in Parse(scandata, temp, "STF*.Log", new[] { 14 }, new[] { 15, 16 }, 13))
                {
                    if ((DateTime)r["DATE"] < from || (DateTime)r["DATE"] >= to)
                        continue;
                    r["UNIT AREA"] = Area((double)r["AREA"], (string)r["UNITS"], english);
                    r["COST"] = sfee[(IsCopy(r) ? 2 : 0) + ScanSlot(r)] * (Settings.Default.ScanCostByUnit ? (double)r["UNIT AREA"] : (long)r["PAGECOUNT"]);
                    scandata.Rows.Add(r);
                }
                scanlogfound = Directory.GetFiles(temp, "STF*.Log").Length > 0;
                return true;
            }
            catch (Exception)
            {
                MessageBox.Show(@"Error communicating with printer!", @"Print Cost Center", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }

        /// <summary>
        /// New rows of t from every file matching pattern, by Form5's rules: positions in doubles and dates are
        /// parsed, the rest converted by the column; a blank at blankZero is 0.
        /// </summary>
        static IEnumerable<DataRow> Parse(DataTable t, string folder, string pattern, int[] doubles, int[] dates, int blankZero = -1)
        {
            foreach (var file in Directory.GetFiles(folder, pattern))
                foreach (var f in Fields(file))
                {
                    var row = t.NewRow();
                    for (int i = 0; i < f.Length; i++)
                        if (i == blankZero && string.IsNullOrWhiteSpace(f[i]))
                            row[i] = 0;
                        else if (doubles.Contains(i))
                            row[i] = double.Parse(f[i], NumberStyles.AllowDecimalPoint, dot);
                        else if (dates.Contains(i))
                            row[i] = DateTime.Parse(f[i], enUS, DateTimeStyles.None);
                        else
                            row[i] = f[i];
                    yield return row;
                }
        }

        static IEnumerable<string[]> Fields(string file)
        {
            using (var parser = new TextFieldParser(file) { TextFieldType = FieldType.Delimited, HasFieldsEnclosedInQuotes = true })
            {
                parser.SetDelimiters(",");
                while (!parser.EndOfData)
                {
                    string[] fields;
                    try
                    {
                        fields = parser.ReadFields();
                    }
                    catch (MalformedLineException)
                    {
                        if (!parser.ErrorLine.StartsWith("\""))
                            throw;
                        fields = parser.ErrorLine.Substring(1, parser.ErrorLine.Length - 2).Split(new[] { "\",\"" }, StringSplitOptions.None);
                    }
                    yield return fields;
                }
            }
        }

        static double Area(double value, string units, bool english)
        {
            double sqft = units == "Metric" ? value * SqFtPerSqM : value;
            return english ? sqft : sqft / SqFtPerSqM;
        }

        static int Slot(DataRow r) => (string)r["MONO/COLOR"] == "Mono" ? 0 : (string)r["MONO/COLOR"] == "Cyan" ? 2 : 1;
        static int ScanSlot(DataRow r) => (int)r["MODE"] == 1 ? 1 : 0;
        static bool IsCopy(DataRow r) => (int)r["DESTINATION"] == 5;
        static double A(DataRow r) => (double)r["AREA"];
        static double SA(DataRow r) => (double)r["UNIT AREA"];
        static double Cost(DataRow r) => (double)r["TONER COST"];
        static double Pages(DataRow r) => (long)r["PAGECOUNT"];
        static DateTime Stamp(DataRow r) => ((DateTime)r["DATE"]).Date + ((DateTime)r["TIME"]).TimeOfDay;
        static double PerUnit(double cost, double units) => units == 0 ? 0 : cost / units;
        static string Source(string field) => field == "User" ? "USER" : field == "Job" ? "PROJECT" : field == "Description" ? "DEPARTMENT" : field;
        static IEnumerable<DataRow> Rows(DataTable d) => d.Rows.Cast<DataRow>();

        /// <summary>Sums f per class slot (0..n-1) and in total (n).</summary>
        static double[] BySlot(IEnumerable<DataRow> rows, Func<DataRow, int> slot, int n, Func<DataRow, double> f)
        {
            var v = new double[n + 1];
            foreach (var r in rows)
            {
                v[slot(r)] += f(r);
                v[n] += f(r);
            }
            return v;
        }

        static double[] Print(IEnumerable<DataRow> rows, Func<DataRow, double> f) => BySlot(rows, Slot, 3, f);
        static double[] Scan(IEnumerable<DataRow> rows, Func<DataRow, double> f) => BySlot(rows, ScanSlot, 2, f);

        /// <summary>Column types by letter: d double, s string, i int, t DateTime. Given a table, keeps its columns and clears its rows.</summary>
        static DataTable Table(string types, DataTable t = null)
        {
            t = t ?? new DataTable();
            if (t.Columns.Count == 0)
                foreach (char c in types)
                    t.Columns.Add("C" + t.Columns.Count, c == 'd' ? typeof(double) : c == 's' ? typeof(string) : c == 'i' ? typeof(int) : typeof(DateTime));
            t.Rows.Clear();
            return t;
        }

        static DataTable Row(params double[] v)
        {
            var t = Table(new string('d', v.Length));
            t.Rows.Add(v.Cast<object>().ToArray());
            return t;
        }

        public static void PrintTotals(ref DataTable t, ref DataTable datatest, ref int tempdisp)
        {
            bool area = tempdisp == 2;
            t = Row(Print(Rows(datatest), r => area ? A(r) : 1));
        }

        public static void CartsUsed(ref DataTable t, ref DataTable datatest, ref double divisor)
        {
            var rows = Rows(datatest);
            double d = divisor;
            t = Row(toners.Select(c => d == 0 ? 0 : rows.Sum(r => (double)r[c + " GRAMS"]) / d).ToArray());
        }

        public static void AverageCoverage(ref DataTable t, ref DataTable datatest)
        {
            var rows = Rows(datatest);
            t = Row(new[] { 0, 1, 2 }.Select(s => rows.Where(r => Slot(r) == s).Select(r => (double)r["TOTAL COVERAGE"] / 100).DefaultIfEmpty().Average()).ToArray());
        }

        public static void TonerServiceFees(bool monthlymode, ref DataTable t, ref DataTable datatest, double blackref, int Paraff, double chg, int Paraff_color, double chg_color, int Paraff_cyan, double chg_cyan, bool flag)
        {
            var rows = Rows(datatest);
            double[] toner = Print(rows, Cost), pages = Print(rows, r => 1), area = Print(rows, A), charge = { chg, chg_color, chg_cyan };
            // The page allowances and the base monthly rate apply only in monthly mode.
            int[] allowance = monthlymode ? new[] { Paraff, Paraff_color, Paraff_cyan } : new int[3];
            t = Table("dddd");
            double tonerSum = 0, serviceSum = 0;
            for (int s = 0; s < 4; s++)
            {
                double tf = s < 3 ? toner[s] : 0, sf = s < 3 ? Math.Max(0, pages[s] - allowance[s]) * charge[s] : monthlymode ? blackref : 0;
                tonerSum += tf;
                serviceSum += sf;
                t.Rows.Add(tf, sf, tf + sf, s < 3 ? PerUnit(tf + sf, area[s]) : 0);
            }
            t.Rows.Add(tonerSum, serviceSum, tonerSum + serviceSum, PerUnit(tonerSum + serviceSum, area[3]));
        }

        public static void ScanTotals(ref DataTable t, ref DataTable scandata, ref int tempdisp)
        {
            int k = tempdisp;
            var rows = Rows(scandata).Where(r => k == 2 || IsCopy(r) == k >= 4);
            t = Row(Scan(rows, r => k == 2 ? SA(r) : k == 1 || k == 4 ? Pages(r) : (double)r["COST"]));
        }

        static DataTable PerDay(IEnumerable<DataRow> rows, Func<DataRow, DateTime> day, int n, Func<DataRow, int> column, Func<DataRow, double> f)
        {
            var t = Table("t" + new string('d', n));
            foreach (var g in rows.GroupBy(r => day(r).Date).OrderBy(g => g.Key))
            {
                var v = new object[n + 1];
                v[0] = g.Key;
                for (int i = 1; i <= n; i++)
                    v[i] = g.Where(r => column(r) == i).Sum(f);
                t.Rows.Add(v);
            }
            return t;
        }

        public static void ScanCountbyDateType(ref DataTable t, ref DataTable scandata)
        {
            t = PerDay(Rows(scandata), r => (DateTime)r["DATE"], 4, r => (IsCopy(r) ? 3 : 1) + 1 - ScanSlot(r), Pages);
        }

        public static void PrintCountbyDateType(ref DataTable t, ref DataTable datatest, bool flag)
        {
            t = PerDay(Rows(datatest), r => (DateTime)r["DATE STARTED"], 3, r => new[] { 2, 1, 3 }[Slot(r)], r => 1);
        }

        public static void GetCounters(ref string[] Counters, ref DateTime fromdate, ref string logname, ref bool tempmetric, ref bool CBonly)
        {
            // The counters are shown as the end month's meter log has them: logname, tempmetric and CBonly change nothing.
            string file = Path.Combine(Environment.GetEnvironmentVariable("Temp"), "Meter" + fromdate.ToString("MMMyy", enUS) + ".Log");
            string[] last = null;
            if (File.Exists(file))
                foreach (var f in Fields(file))
                    if (DateTime.Parse(f[0], enUS, DateTimeStyles.None) < fromdate.Date.AddDays(1))
                        last = f;
            int[] at = { 1, 2, 3, 4, 6, 7 };
            for (int i = 0; i < 6; i++)
                Counters[i] = last != null && last.Length > at[i] ? last[at[i]] : i % 2 == 0 ? "N/A" : "";
        }

        public static void GetCategoryTotalsbyPercent(ref DataTable t, ref DataTable datatest, ref int pagetype, ref string pages, ref string total, bool flag)
        {
            int s = pagetype - 1;
            var rows = Rows(datatest).Where(r => Slot(r) == s).ToList();
            t = Table("ddd");
            foreach (var g in rows.GroupBy(r => Math.Round((double)r["TOTAL COVERAGE"])).OrderBy(g => g.Key))
                t.Rows.Add(g.Key / 100, g.Count(), g.Sum(A));
            pages = rows.Count.ToString();
            total = rows.Sum(A).ToString();
        }

        public static void GetCategoryTotals(ref DataTable t, ref DataTable datatest, ref int pagetype, ref string pages, ref string total, ref string totalcost, ref int[] presets, bool flag)
        {
            int s = pagetype - 1;
            var rows = Rows(datatest).Where(r => Slot(r) == s).ToList();
            // One bucket per preset up to that coverage %, above the one before; a last bucket to 100 % catches the rest.
            var tops = presets.Where(p => p > 0).ToList();
            if (tops.Count == 0 || tops.Max() < 100)
                tops.Add(100);
            t = Table("ddddi");
            for (int i = 0; i < tops.Count; i++)
            {
                var b = rows.Where(r => (double)r["TOTAL COVERAGE"] <= tops[i] && (i == 0 || (double)r["TOTAL COVERAGE"] > tops[i - 1])).ToList();
                t.Rows.Add(tops[i] / 100.0, b.Count, b.Sum(A), b.Sum(Cost), i);
            }
            pages = rows.Count.ToString();
            total = rows.Sum(A).ToString();
            totalcost = rows.Sum(Cost).ToString("F2");
        }

        public static void Media(ref DataTable t, ref DataTable datatest)
        {
            t = Table("sdd");
            foreach (var g in Rows(datatest).GroupBy(r => (string)r["MEDIA NAME"]).OrderBy(g => g.Key))
                t.Rows.Add(g.Key, g.Count(), g.Sum(A));
        }

        /// <summary>One row per value of field: the key column named as field, then count, area and cost per slot and in total.</summary>
        static DataTable ByKey(IEnumerable<DataRow> rows, string field, int n, Func<DataRow, int> slot, Func<DataRow, double> count, Func<DataRow, double> area, Func<DataRow, double> cost)
        {
            var t = Table("s" + new string('d', 3 * (n + 1)));
            t.Columns[0].ColumnName = field;
            foreach (var g in rows.GroupBy(r => r[Source(field)].ToString()))
            {
                double[] c = BySlot(g, slot, n, count), a = BySlot(g, slot, n, area), m = BySlot(g, slot, n, cost);
                var v = new List<object> { g.Key };
                for (int i = 0; i <= n; i++)
                    v.AddRange(new object[] { c[i], a[i], m[i] });
                t.Rows.Add(v.ToArray());
            }
            return t;
        }

        public static void GetTotalsByField(ref DataTable t, ref DataTable datatest, ref string field, double rate0, double rate1, double rate2, bool flag)
        {
            double[] rate = { rate0, rate1, rate2 };
            t = ByKey(Rows(datatest), field, 3, Slot, r => 1, A, r => A(r) * rate[Slot(r)]);
        }

        public static void GetScanTotalsByField(ref DataTable t, ref DataTable scandata, ref string field)
        {
            t = ByKey(Rows(scandata), field, 2, ScanSlot, Pages, SA, r => (double)r["COST"]);
        }

        public static void GetLastJobs(ref DataTable t, ref DataTable datatest, ref string groupby, ref int lastjobmax, double newBlackClicks, double newColorClicks, double newCyanClicks, bool flag)
        {
            double[] rate = { newBlackClicks, newColorClicks, newCyanClicks };
            string key = groupby;
            t = Table("iss" + new string('d', 15) + "st", t);
            t.Columns[0].ColumnName = "JobCount";
            int n = 0;
            foreach (var g in Rows(datatest).GroupBy(r => r[key].ToString()).OrderByDescending(g => g.Max(r => (DateTime)r["DATE ENDED"])).Take(lastjobmax))
            {
                var v = new List<object> { n++, g.First()["USER"], g.First()["PROJECT"] };
                double[] a = Print(g, A);
                v.AddRange(Print(g, r => 1).Cast<object>());
                v.AddRange(a.Cast<object>());
                for (int s = 0; s < 3; s++)
                    v.AddRange(new object[] { a[s] * rate[s], a[s] == 0 ? 0 : rate[s] });
                v.AddRange(new object[] { a[0] * rate[0] + a[1] * rate[1] + a[2] * rate[2], g.Key, g.Max(r => (DateTime)r["DATE ENDED"]) });
                t.Rows.Add(v.ToArray());
            }
        }

        public static void GetLastScanJobs(ref DataTable t, ref DataTable scandata, ref string groupby, ref int lastjobmax)
        {
            string key = Source(groupby);
            t = Table("iss" + new string('d', 11) + "tt", t);
            t.Columns[0].ColumnName = "JobCount";
            int n = 0;
            foreach (var g in Rows(scandata).GroupBy(r => r[key].ToString()).OrderByDescending(g => g.Max(Stamp)).Take(lastjobmax))
            {
                double[] c = Scan(g, Pages), a = Scan(g, SA), m = Scan(g, r => (double)r["COST"]);
                t.Rows.Add(n++, g.First()["USER"], g.Key, c[0], c[1], c[2], a[0], a[1], a[2],
                    m[0], ScanRate(m[0], c[0], a[0]), m[1], ScanRate(m[1], c[1], a[1]), m[2], g.Max(Stamp), g.Max(Stamp));
            }
        }

        static double ScanRate(double cost, double count, double area) => PerUnit(cost, Settings.Default.ScanCostByUnit ? area : count);

        public static void GetFilesforJob(ref DataTable t, ref DataTable datatest, ref string jobname, double newBlackClicks, double newColorClicks, double newCyanClicks, double blackCount, double colorCount, double cyanCount, bool flag)
        {
            double[] rate = { newBlackClicks, newColorClicks, newCyanClicks };
            string job = jobname;
            t = Table("s" + new string('d', 10), t);
            foreach (var g in Rows(datatest).Where(r => r["JOB NAME"].ToString() == job).GroupBy(r => (string)r["FILENAME"]))
            {
                double[] a = Print(g, A);
                var v = new List<object> { g.Key };
                foreach (var c in new[] { "YELLOW", "MAGENTA", "CYAN", "BLACK", "TOTAL" })
                    v.Add(g.Average(r => (double)r[c + " COVERAGE"]) / 100);
                v.Add(a[3]);
                for (int s = 0; s < 3; s++)
                    v.Add(a[s] * rate[s]);
                v.Add(PerUnit(a[0] * rate[0] + a[1] * rate[1] + a[2] * rate[2], a[3]));
                t.Rows.Add(v.ToArray());
            }
        }

        public static void GetFilesforScanJob(ref DataTable t, ref DataTable scandata, ref string jobname)
        {
            string job = jobname;
            t = Table("sstt" + "dd" + "s" + "dddd", t);
            foreach (var r in Rows(scandata).Where(r => r["PROJECT"].ToString() == job).OrderBy(Stamp))
            {
                double cost = (double)r["COST"];
                t.Rows.Add(r["USER"], r["FILENAME"], Stamp(r), Stamp(r), Pages(r), (long)r["FILESIZE"] / 1048576.0, ((SimpleReport.scanDestination)(int)r["DESTINATION"]).ToString(),
                    SA(r), ScanSlot(r) == 0 ? cost : 0, ScanSlot(r) == 1 ? cost : 0, ScanRate(cost, Pages(r), SA(r)));
            }
        }
    }
}
