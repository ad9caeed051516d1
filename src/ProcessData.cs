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
    /// Reads the printer's logs into printdata and scandata, and computes every total the pages show.
    /// Coverages in the logs are percents; the tables hold fractions. Areas are in the display unit.
    /// </summary>
    public static class ProcessData
    {
        const double SqFtPerSqM = 10.7639104;
        static readonly CultureInfo enUS = new CultureInfo("en-US");
        static readonly NumberFormatInfo decimalPoint = new NumberFormatInfo { NumberDecimalSeparator = "." };
        static readonly string[] toners = { "BLACK", "CYAN", "MAGENTA", "YELLOW" };

        // Printed pages fall in three classes and scans in two; the per-class tables add a total column.
        static readonly string[] printClassColumns = { "MONO", "COLOR", "CYAN", "TOTAL" };
        static readonly string[] scanClassColumns = { "MONO", "COLOR", "TOTAL" };

        public static bool Get_Log_Info(ref bool localfiles, ref string temppath, ref string PrinterIP, ref DateTime sdate, ref DateTime edate, ref DataTable printdata, ref double tfeem, ref double sfeem, ref int[] MonoArray, ref bool CheckCosts, ref bool UseEnglish, ref double FivePercCov, ref double GramsPerCart, ref DataTable scandata, ref double scanfeem, ref double scanfeec, ref bool scanlogfound, ref double scantocopyfeem, ref double scantocopyfeec)
        {
            return Load(localfiles, temppath, PrinterIP, sdate, edate, "MonoLog-", new[] { tfeem, 0, 0 }, FivePercCov, false, false,
                new[] { scanfeem, scanfeec, scantocopyfeem, scantocopyfeec }, UseEnglish, out printdata, out scandata, out scanlogfound);
        }

        public static bool Get_Log_Info(ref bool localfiles, ref string temppath, ref string PrinterIP, ref DateTime sdate, ref DateTime edate, ref DataTable printdata, ref double tfeem, ref double tfeec, ref double tfeecyan, ref double sfeem, ref double sfeec, ref double sfeecyan, ref int[] MonoArray, ref int[] ColorArray, ref int[] CyanArray, ref bool CheckCosts, ref bool UseEnglish, ref int ColorType, ref DataTable scandata, ref double scanfeem, ref double scanfeec, ref bool scanlogfound, ref double scantocopyfeem, ref double scantocopyfeec, bool cyanmode, bool exclusivescan)
        {
            // ColorType names no toner figure, so every toner of a colour model uses the 5 % figure of the first K models.
            return Load(localfiles, temppath, PrinterIP, sdate, edate, "ColorLog-", new[] { tfeem, tfeec, tfeecyan }, .029, cyanmode, exclusivescan,
                new[] { scanfeem, scanfeec, scantocopyfeem, scantocopyfeec }, UseEnglish, out printdata, out scandata, out scanlogfound);
        }

        /// <summary>
        /// Fetches the logs through GetIPSData when not local, then fills printdata and scandata with the rows from sdate
        /// to edate (end day included). costPerGram is the toner cost by print class, scanRates the scan rates (file mono,
        /// file colour, copy mono, copy colour). Runs on a worker thread: it must not touch the form.
        /// </summary>
        static bool Load(bool localfiles, string tempFolder, string printerIP, DateTime sdate, DateTime edate, string logPrefix, double[] costPerGram,
            double fivePercCov, bool cyanmode, bool exclusivescan, double[] scanRates, bool english, out DataTable printdata, out DataTable scandata, out bool scanlogfound)
        {
            printdata = new DataTable();
            scandata = new DataTable();
            scanlogfound = false;
            try
            {
                if (!localfiles)
                {
                    // GetIPSData reads the names of the logs to fetch, one per month and kind, from Months.Dat.
                    var logNames = new List<string>();
                    for (var month = new DateTime(sdate.Year, sdate.Month, 1); month <= edate; month = month.AddMonths(1))
                        foreach (var prefix in new[] { logPrefix, "STF", "Meter" })
                            logNames.Add(prefix + month.ToString("MMMyy", enUS) + ".Log");
                    File.WriteAllLines(Path.Combine(tempFolder, "Months.Dat"), logNames);
                    var start = new ProcessStartInfo(frmCostAppHome.GetIPSDataEXE.Replace('\\', Path.DirectorySeparatorChar), printerIP + " \"" + tempFolder + "\"")
                    { UseShellExecute = false, CreateNoWindow = true, WindowStyle = ProcessWindowStyle.Hidden };
                    using (var helper = Process.Start(start))
                    {
                        helper.WaitForExit();
                        if (helper.ExitCode != 0)
                            throw new Exception();
                    }
                }

                foreach (var column in Form5.GetPrintColumnHeaders())
                    printdata.Columns.Add(column);
                printdata.Columns.Add("JOB NAME");
                AddColumns(printdata, typeof(double), "AREA", "BLACK GRAMS", "CYAN GRAMS", "MAGENTA GRAMS", "YELLOW GRAMS", "TONER COST");
                foreach (var column in Form5.GetScanColumnHeaders())
                    scandata.Columns.Add(column);
                AddColumns(scandata, typeof(double), "UNIT AREA", "COST");

                DateTime from = sdate.Date, to = edate.Date.AddDays(1);
                if (!exclusivescan)
                    foreach (var page in ParseLogRows(printdata, tempFolder, logPrefix + "*.Log", new[] { 9, 10, 11, 15, 19, 23, 24, 25, 26, 27 }, new[] { 21, 22 }))
                    {
                        if ((DateTime)page["DATE STARTED"] < from || (DateTime)page["DATE STARTED"] >= to)
                            continue;
                        // Cyan pages count as colour unless the model prints cyan as a class of its own.
                        if ((string)page["MONO/COLOR"] == "Cyan" && !cyanmode)
                            page["MONO/COLOR"] = "Color";
                        page["JOB NAME"] = page["ID"];
                        page["AREA"] = Area((double)page["SQ FOOTAGE"], (string)page["UNITS"], english);
                        // Toner grams: FivePercCov grams per sq ft at 5 % coverage, in proportion to each toner's coverage.
                        double sqft = Area((double)page["SQ FOOTAGE"], (string)page["UNITS"], true), pageGrams = 0;
                        foreach (var toner in toners)
                        {
                            double grams = sqft * (double)page[toner + " COVERAGE"] / 5 * fivePercCov;
                            page[toner + " GRAMS"] = grams;
                            pageGrams += grams;
                        }
                        page["TONER COST"] = pageGrams * costPerGram[PrintClass(page)];
                        printdata.Rows.Add(page);
                    }

                foreach (var scan in ParseLogRows(scandata, tempFolder, "STF*.Log", new[] { 14 }, new[] { 15, 16 }, 13))
                {
                    if ((DateTime)scan["DATE"] < from || (DateTime)scan["DATE"] >= to)
                        continue;
                    scan["UNIT AREA"] = Area((double)scan["AREA"], (string)scan["UNITS"], english);
                    // A scan costs its rate per page, or per area unit when ScanCostByUnit is set.
                    double rate = scanRates[(IsCopy(scan) ? 2 : 0) + ScanClass(scan)];
                    scan["COST"] = rate * (Settings.Default.ScanCostByUnit ? (double)scan["UNIT AREA"] : (long)scan["PAGECOUNT"]);
                    scandata.Rows.Add(scan);
                }
                scanlogfound = Directory.GetFiles(tempFolder, "STF*.Log").Length > 0;
                return true;
            }
            catch (Exception)
            {
                MessageBox.Show(@"Error communicating with printer!", @"Print Cost Center", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }

        /// <summary>
        /// New rows of table from every file matching pattern, by Form5's rules: fields at the positions in
        /// doubles and dates are parsed, the rest converted by the column; a blank field at blankZero is 0.
        /// </summary>
        static IEnumerable<DataRow> ParseLogRows(DataTable table, string folder, string pattern, int[] doubles, int[] dates, int blankZero = -1)
        {
            foreach (var file in Directory.GetFiles(folder, pattern))
                foreach (var fields in Fields(file))
                {
                    var row = table.NewRow();
                    for (int i = 0; i < fields.Length; i++)
                        if (i == blankZero && string.IsNullOrWhiteSpace(fields[i]))
                            row[i] = 0;
                        else if (doubles.Contains(i))
                            row[i] = double.Parse(fields[i], NumberStyles.AllowDecimalPoint, decimalPoint);
                        else if (dates.Contains(i))
                            row[i] = DateTime.Parse(fields[i], enUS, DateTimeStyles.None);
                        else
                            row[i] = fields[i];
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
                        // A line of quoted fields with stray quotes inside them is split at the "," between the fields.
                        if (!parser.ErrorLine.StartsWith("\""))
                            throw;
                        fields = parser.ErrorLine.Substring(1, parser.ErrorLine.Length - 2).Split(new[] { "\",\"" }, StringSplitOptions.None);
                    }
                    yield return fields;
                }
            }
        }

        /// <summary>An area logged in units ("Metric" is sq m, else sq ft), in sq ft when english, else in sq m.</summary>
        static double Area(double value, string units, bool english)
        {
            double sqft = units == "Metric" ? value * SqFtPerSqM : value;
            return english ? sqft : sqft / SqFtPerSqM;
        }

        // Print classes: 0 mono, 1 colour, 2 cyan. Scan classes: 0 mono, 1 colour (mode 1).
        static int PrintClass(DataRow page) => (string)page["MONO/COLOR"] == "Mono" ? 0 : (string)page["MONO/COLOR"] == "Cyan" ? 2 : 1;
        static int ScanClass(DataRow scan) => (int)scan["MODE"] == 1 ? 1 : 0;
        // Destination 5 is a copy; every other destination is a scan to file.
        static bool IsCopy(DataRow scan) => (int)scan["DESTINATION"] == 5;
        static double PrintArea(DataRow page) => (double)page["AREA"];
        static double ScanArea(DataRow scan) => (double)scan["UNIT AREA"];
        static double TonerCost(DataRow page) => (double)page["TONER COST"];
        static double ScanCost(DataRow scan) => (double)scan["COST"];
        static double PageCount(DataRow scan) => (long)scan["PAGECOUNT"];
        static DateTime ScanTime(DataRow scan) => ((DateTime)scan["DATE"]).Date + ((DateTime)scan["TIME"]).TimeOfDay;
        static double PerUnit(double cost, double units) => units == 0 ? 0 : cost / units;
        // The printdata or scandata column that a field name of the callers stands for.
        static string LogColumn(string field) => field == "User" ? "USER" : field == "Job" ? "PROJECT" : field == "Description" ? "DEPARTMENT" : field;
        static IEnumerable<DataRow> RowsOf(DataTable table) => table.Rows.Cast<DataRow>();
        static List<DataRow> PagesOfClass(DataTable printdata, int printClass) => RowsOf(printdata).Where(page => PrintClass(page) == printClass).ToList();

        /// <summary>Sums figure per class (0 to classCount - 1), and over all rows at [classCount].</summary>
        static double[] SumByClass(IEnumerable<DataRow> rows, Func<DataRow, int> classOf, int classCount, Func<DataRow, double> figure)
        {
            var sums = new double[classCount + 1];
            foreach (var row in rows)
            {
                double value = figure(row);
                sums[classOf(row)] += value;
                sums[classCount] += value;
            }
            return sums;
        }

        // Mono, colour, cyan and total sums of figure over printed pages; mono, colour and total over scans.
        static double[] PrintSums(IEnumerable<DataRow> pages, Func<DataRow, double> figure) => SumByClass(pages, PrintClass, 3, figure);
        static double[] ScanSums(IEnumerable<DataRow> scans, Func<DataRow, double> figure) => SumByClass(scans, ScanClass, 2, figure);

        static void AddColumns(DataTable table, Type type, params string[] names)
        {
            foreach (var name in names)
                table.Columns.Add(name, type);
        }

        /// <summary>The table passed in (or a new one) with its rows cleared; columns it has are kept, else addColumns adds them.</summary>
        static DataTable ClearedTable(DataTable table, Action<DataTable> addColumns)
        {
            table = table ?? new DataTable();
            if (table.Columns.Count == 0)
                addColumns(table);
            table.Rows.Clear();
            return table;
        }

        /// <summary>A table of one row of values, in double columns with the given names.</summary>
        static DataTable OneRowTable(string[] columnNames, double[] values)
        {
            var table = new DataTable();
            AddColumns(table, typeof(double), columnNames);
            table.Rows.Add(values.Cast<object>().ToArray());
            return table;
        }

        public static void PrintTotals(ref DataTable t, ref DataTable printdata, ref int tempdisp)
        {
            // tempdisp 2 sums the areas; any other value counts the pages.
            bool byArea = tempdisp == 2;
            t = OneRowTable(printClassColumns, PrintSums(RowsOf(printdata), page => byArea ? PrintArea(page) : 1));
        }

        public static void CartsUsed(ref DataTable t, ref DataTable printdata, ref double divisor)
        {
            // Cartridges per toner: its grams over the model's divisor; 0 when the divisor is 0.
            var cartridges = new double[toners.Length];
            for (int i = 0; i < toners.Length; i++)
            {
                string gramsColumn = toners[i] + " GRAMS";
                cartridges[i] = divisor == 0 ? 0 : RowsOf(printdata).Sum(page => (double)page[gramsColumn]) / divisor;
            }
            t = OneRowTable(toners, cartridges);
        }

        public static void AverageCoverage(ref DataTable t, ref DataTable printdata)
        {
            // The mean total coverage of each class's pages, as a fraction; 0 for a class with no pages.
            var averages = new double[3];
            for (int printClass = 0; printClass < 3; printClass++)
            {
                var pages = PagesOfClass(printdata, printClass);
                averages[printClass] = pages.Count == 0 ? 0 : pages.Average(page => (double)page["TOTAL COVERAGE"] / 100);
            }
            t = OneRowTable(new[] { "MONO", "COLOR", "CYAN" }, averages);
        }

        public static void TonerServiceFees(bool monthlymode, ref DataTable t, ref DataTable printdata, double blackref, int Paraff, double chg, int Paraff_color, double chg_color, int Paraff_cyan, double chg_cyan, bool flag)
        {
            var pages = RowsOf(printdata);
            double[] tonerCost = PrintSums(pages, TonerCost), pageCount = PrintSums(pages, page => 1), area = PrintSums(pages, PrintArea);
            double[] chargePerPage = { chg, chg_color, chg_cyan };
            // The page allowances and the base monthly rate apply only in monthly mode.
            int[] allowance = monthlymode ? new[] { Paraff, Paraff_color, Paraff_cyan } : new int[3];
            t = new DataTable();
            AddColumns(t, typeof(double), "TONER COST", "SERVICE COST", "TOTAL COST", "COST PER AREA");

            // Rows 0 to 2, mono, colour and cyan: the toner, and the charge for each page over the allowance.
            double tonerSum = 0, serviceSum = 0;
            for (int printClass = 0; printClass < 3; printClass++)
            {
                double serviceCost = Math.Max(0, pageCount[printClass] - allowance[printClass]) * chargePerPage[printClass];
                double classCost = tonerCost[printClass] + serviceCost;
                tonerSum += tonerCost[printClass];
                serviceSum += serviceCost;
                t.Rows.Add(tonerCost[printClass], serviceCost, classCost, PerUnit(classCost, area[printClass]));
            }

            // Row 3: the base monthly rate, a service cost with no toner and no area. Row 4: the totals.
            double baseRate = monthlymode ? blackref : 0;
            serviceSum += baseRate;
            t.Rows.Add(0.0, baseRate, baseRate, 0.0);
            t.Rows.Add(tonerSum, serviceSum, tonerSum + serviceSum, PerUnit(tonerSum + serviceSum, area[3]));
        }

        public static void ScanTotals(ref DataTable t, ref DataTable scandata, ref int tempdisp)
        {
            // tempdisp: 1 counts of scans to file, 2 areas of all scans, 3 costs of scans to file,
            // 4 counts of copies, 5 costs of copies.
            var scans = new List<DataRow>();
            foreach (var scan in RowsOf(scandata))
                if (tempdisp == 2 || IsCopy(scan) == (tempdisp >= 4))
                    scans.Add(scan);
            Func<DataRow, double> figure = tempdisp == 2 ? ScanArea : tempdisp == 1 || tempdisp == 4 ? PageCount : (Func<DataRow, double>)ScanCost;
            t = OneRowTable(scanClassColumns, ScanSums(scans, figure));
        }

        /// <summary>One row per day, oldest first: the date, then for each column the sum of figure over the day's rows that columnOf puts there.</summary>
        static DataTable SumsPerDay(IEnumerable<DataRow> rows, Func<DataRow, DateTime> dateOf, string[] columnNames, Func<DataRow, int> columnOf, Func<DataRow, double> figure)
        {
            var table = new DataTable();
            table.Columns.Add("DATE", typeof(DateTime));
            AddColumns(table, typeof(double), columnNames);
            var days = rows.GroupBy(row => dateOf(row).Date);
            foreach (var day in days.OrderBy(day => day.Key))
            {
                var values = new object[columnNames.Length + 1];
                values[0] = day.Key;
                for (int column = 1; column <= columnNames.Length; column++)
                {
                    double sum = 0;
                    foreach (var row in day)
                        if (columnOf(row) == column)
                            sum += figure(row);
                    values[column] = sum;
                }
                table.Rows.Add(values);
            }
            return table;
        }

        public static void ScanCountbyDateType(ref DataTable t, ref DataTable scandata)
        {
            // Pages per day; colour before mono, scans to file (columns 1, 2) before copies (3, 4).
            t = SumsPerDay(RowsOf(scandata), scan => (DateTime)scan["DATE"], new[] { "COLOR FILE", "MONO FILE", "COLOR COPY", "MONO COPY" },
                scan => (IsCopy(scan) ? 3 : 1) + 1 - ScanClass(scan), PageCount);
        }

        public static void PrintCountbyDateType(ref DataTable t, ref DataTable printdata, bool flag)
        {
            // Pages per day, in the columns the chart reads: 1 colour, 2 mono, 3 cyan.
            int[] columnOfClass = { 2, 1, 3 };
            t = SumsPerDay(RowsOf(printdata), page => (DateTime)page["DATE STARTED"], new[] { "COLOR", "MONO", "CYAN" },
                page => columnOfClass[PrintClass(page)], page => 1);
        }

        public static void GetCounters(ref string[] Counters, ref DateTime enddate, ref string logname, ref bool english, ref bool CBonly)
        {
            // The counters as the end month's meter log has them at the end of enddate, in value and unit pairs.
            string file = Path.Combine(Environment.GetEnvironmentVariable("Temp"), "Meter" + enddate.ToString("MMMyy", enUS) + ".Log");
            string[] last = null;
            if (File.Exists(file))
                foreach (var f in Fields(file))
                    if (DateTime.Parse(f[0], enUS, DateTimeStyles.None) < enddate.Date.AddDays(1))
                        last = f;
            int[] at = { 1, 2, 3, 4, 6, 7 };
            for (int i = 0; i < 6; i++)
                Counters[i] = last != null && last.Length > at[i] ? last[at[i]] : i % 2 == 0 ? "N/A" : "";
            // A counter in an area unit is shown in the chosen one: sq ft when english, else sq m.
            for (int i = 0; i < 6; i += 2)
                if (Counters[i + 1] == "SQ FT" || Counters[i + 1] == "SQ M")
                {
                    Counters[i] = Area(double.Parse(Counters[i], enUS), Counters[i + 1] == "SQ M" ? "Metric" : "", english).ToString("F0");
                    Counters[i + 1] = english ? "SQ FT" : "SQ M";
                }
        }

        public static void GetCategoryTotalsbyPercent(ref DataTable t, ref DataTable printdata, ref int pagetype, ref string pages, ref string total, bool flag)
        {
            var pagesOfClass = PagesOfClass(printdata, pagetype - 1);
            t = new DataTable();
            AddColumns(t, typeof(double), "COVERAGE", "COUNT", "AREA");
            // One row per whole percent of total coverage (Math.Round: halves to even), lowest first.
            var byPercent = pagesOfClass.GroupBy(page => Math.Round((double)page["TOTAL COVERAGE"]));
            foreach (var percent in byPercent.OrderBy(percent => percent.Key))
                t.Rows.Add(percent.Key / 100, percent.Count(), percent.Sum(PrintArea));
            pages = pagesOfClass.Count.ToString();
            total = pagesOfClass.Sum(PrintArea).ToString();
        }

        public static void GetCategoryTotals(ref DataTable t, ref DataTable printdata, ref int pagetype, ref string pages, ref string total, ref string totalcost, ref int[] presets, bool flag)
        {
            var pagesOfClass = PagesOfClass(printdata, pagetype - 1);
            // One bucket per preset up to that coverage %, above the one before; a last bucket to 100 % catches the rest.
            var bucketTops = presets.Where(preset => preset > 0).ToList();
            if (bucketTops.Count == 0 || bucketTops.Max() < 100)
                bucketTops.Add(100);
            t = new DataTable();
            AddColumns(t, typeof(double), "MAX COVERAGE", "COUNT", "AREA", "COST");
            // The bucket's number, by which the grid sorts the rows.
            t.Columns.Add("CATEGORY", typeof(int));
            for (int bucket = 0; bucket < bucketTops.Count; bucket++)
            {
                var pagesInBucket = new List<DataRow>();
                foreach (var page in pagesOfClass)
                {
                    double coverage = (double)page["TOTAL COVERAGE"];
                    if (coverage <= bucketTops[bucket] && (bucket == 0 || coverage > bucketTops[bucket - 1]))
                        pagesInBucket.Add(page);
                }
                t.Rows.Add(bucketTops[bucket] / 100.0, pagesInBucket.Count, pagesInBucket.Sum(PrintArea), pagesInBucket.Sum(TonerCost), bucket);
            }
            pages = pagesOfClass.Count.ToString();
            total = pagesOfClass.Sum(PrintArea).ToString();
            totalcost = pagesOfClass.Sum(TonerCost).ToString("F2");
        }

        public static void Media(ref DataTable t, ref DataTable printdata)
        {
            t = new DataTable();
            t.Columns.Add("MEDIA NAME", typeof(string));
            AddColumns(t, typeof(double), "COUNT", "AREA");
            var byMedia = RowsOf(printdata).GroupBy(page => (string)page["MEDIA NAME"]);
            foreach (var media in byMedia.OrderBy(media => media.Key))
                t.Rows.Add(media.Key, media.Count(), media.Sum(PrintArea));
        }

        /// <summary>
        /// One row per value of field, in the order the values first appear: the value in a column named as field,
        /// then count, area and cost for each class and in total ("MONO COUNT", "MONO AREA", "MONO COST" and so on).
        /// </summary>
        static DataTable TotalsByKey(IEnumerable<DataRow> rows, string field, string[] classColumns, Func<DataRow, int> classOf,
            Func<DataRow, double> count, Func<DataRow, double> area, Func<DataRow, double> cost)
        {
            var table = new DataTable();
            table.Columns.Add(field, typeof(string));
            foreach (var className in classColumns)
                AddColumns(table, typeof(double), className + " COUNT", className + " AREA", className + " COST");
            int classCount = classColumns.Length - 1;
            string logColumn = LogColumn(field);
            foreach (var group in rows.GroupBy(row => row[logColumn].ToString()))
            {
                double[] counts = SumByClass(group, classOf, classCount, count), areas = SumByClass(group, classOf, classCount, area),
                    costs = SumByClass(group, classOf, classCount, cost);
                var values = new List<object> { group.Key };
                for (int i = 0; i <= classCount; i++)
                    values.AddRange(new object[] { counts[i], areas[i], costs[i] });
                table.Rows.Add(values.ToArray());
            }
            return table;
        }

        public static void GetTotalsByField(ref DataTable t, ref DataTable printdata, ref string field, double rate0, double rate1, double rate2, bool flag)
        {
            // The cost of a page is its area at its class's rate.
            double[] costPerArea = { rate0, rate1, rate2 };
            t = TotalsByKey(RowsOf(printdata), field, printClassColumns, PrintClass, page => 1, PrintArea,
                page => PrintArea(page) * costPerArea[PrintClass(page)]);
        }

        public static void GetScanTotalsByField(ref DataTable t, ref DataTable scandata, ref string field)
        {
            t = TotalsByKey(RowsOf(scandata), field, scanClassColumns, ScanClass, PageCount, ScanArea, ScanCost);
        }

        static void AddLastJobColumns(DataTable table)
        {
            table.Columns.Add("JobCount", typeof(int));
            AddColumns(table, typeof(string), "USER", "PROJECT");
            AddColumns(table, typeof(double), "MONO COUNT", "COLOR COUNT", "CYAN COUNT", "TOTAL COUNT", "MONO AREA", "COLOR AREA", "CYAN AREA", "TOTAL AREA",
                "MONO COST", "MONO RATE", "COLOR COST", "COLOR RATE", "CYAN COST", "CYAN RATE", "TOTAL COST");
            table.Columns.Add("JOB NAME", typeof(string));
            table.Columns.Add("DATE ENDED", typeof(DateTime));
        }

        static DateTime LastEnded(IEnumerable<DataRow> pages) => pages.Max(page => (DateTime)page["DATE ENDED"]);

        public static void GetLastJobs(ref DataTable t, ref DataTable printdata, ref string groupby, ref int lastjobmax, double newBlackClicks, double newColorClicks, double newCyanClicks, bool flag)
        {
            double[] costPerArea = { newBlackClicks, newColorClicks, newCyanClicks };
            string key = groupby;
            t = ClearedTable(t, AddLastJobColumns);
            // Even in a table passed in, column 0 is JobCount: the caller picks a job by RowFilter "JobCount='n'".
            t.Columns[0].ColumnName = "JobCount";
            var jobs = RowsOf(printdata).GroupBy(page => page[key].ToString());
            // Newest job first, by the end of its last page; jobs that ended at the same time keep their log order.
            int jobCount = 0;
            foreach (var job in jobs.OrderByDescending(job => LastEnded(job)).Take(lastjobmax))
            {
                double[] pageCount = PrintSums(job, page => 1), area = PrintSums(job, PrintArea), cost = new double[3], rate = new double[3];
                for (int printClass = 0; printClass < 3; printClass++)
                {
                    cost[printClass] = area[printClass] * costPerArea[printClass];
                    // A class's rate is shown only where the job has area of that class.
                    rate[printClass] = area[printClass] == 0 ? 0 : costPerArea[printClass];
                }
                t.Rows.Add(jobCount++, job.First()["USER"], job.First()["PROJECT"], pageCount[0], pageCount[1], pageCount[2], pageCount[3],
                    area[0], area[1], area[2], area[3], cost[0], rate[0], cost[1], rate[1], cost[2], rate[2], cost[0] + cost[1] + cost[2],
                    job.Key, LastEnded(job));
            }
        }

        static void AddLastScanJobColumns(DataTable table)
        {
            table.Columns.Add("JobCount", typeof(int));
            AddColumns(table, typeof(string), "USER", "JOB");
            AddColumns(table, typeof(double), "MONO COUNT", "COLOR COUNT", "TOTAL COUNT", "MONO AREA", "COLOR AREA", "TOTAL AREA",
                "MONO COST", "MONO RATE", "COLOR COST", "COLOR RATE", "TOTAL COST");
            AddColumns(table, typeof(DateTime), "DATE", "TIME");
        }

        public static void GetLastScanJobs(ref DataTable t, ref DataTable scandata, ref string groupby, ref int lastjobmax)
        {
            string logColumn = LogColumn(groupby);
            t = ClearedTable(t, AddLastScanJobColumns);
            // Even in a table passed in, column 0 is JobCount: the caller picks a job by RowFilter "JobCount='n'".
            t.Columns[0].ColumnName = "JobCount";
            var jobs = RowsOf(scandata).GroupBy(scan => scan[logColumn].ToString());
            // Newest job first, by its last scan; jobs last scanned at the same time keep their log order.
            int jobCount = 0;
            foreach (var job in jobs.OrderByDescending(job => job.Max(ScanTime)).Take(lastjobmax))
            {
                double[] pageCount = ScanSums(job, PageCount), area = ScanSums(job, ScanArea), cost = ScanSums(job, ScanCost);
                // The last scan's time goes in both the DATE and the TIME column.
                DateTime lastScan = job.Max(ScanTime);
                t.Rows.Add(jobCount++, job.First()["USER"], job.Key, pageCount[0], pageCount[1], pageCount[2], area[0], area[1], area[2],
                    cost[0], ScanRate(cost[0], pageCount[0], area[0]), cost[1], ScanRate(cost[1], pageCount[1], area[1]), cost[2], lastScan, lastScan);
            }
        }

        /// <summary>Cost per page, or per area unit when ScanCostByUnit is set.</summary>
        static double ScanRate(double cost, double count, double area) => PerUnit(cost, Settings.Default.ScanCostByUnit ? area : count);

        static void AddJobFileColumns(DataTable table)
        {
            table.Columns.Add("FILENAME", typeof(string));
            AddColumns(table, typeof(double), "YELLOW COVERAGE", "MAGENTA COVERAGE", "CYAN COVERAGE", "BLACK COVERAGE", "TOTAL COVERAGE",
                "AREA", "MONO COST", "COLOR COST", "CYAN COST", "COST PER AREA");
        }

        /// <summary>The mean coverage of the pages by one toner ("TOTAL" for all), as a fraction.</summary>
        static double MeanCoverage(IEnumerable<DataRow> pages, string toner) => pages.Average(page => (double)page[toner + " COVERAGE"]) / 100;

        public static void GetFilesforJob(ref DataTable t, ref DataTable printdata, ref string jobname, double newBlackClicks, double newColorClicks, double newCyanClicks, double blackCount, double colorCount, double cyanCount, bool flag)
        {
            double[] costPerArea = { newBlackClicks, newColorClicks, newCyanClicks };
            t = ClearedTable(t, AddJobFileColumns);
            var pagesOfJob = new List<DataRow>();
            foreach (var page in RowsOf(printdata))
                if (page["JOB NAME"].ToString() == jobname)
                    pagesOfJob.Add(page);
            // One row per file of the job, in log order.
            foreach (var file in pagesOfJob.GroupBy(page => (string)page["FILENAME"]))
            {
                double[] area = PrintSums(file, PrintArea);
                double[] cost = { area[0] * costPerArea[0], area[1] * costPerArea[1], area[2] * costPerArea[2] };
                t.Rows.Add(file.Key, MeanCoverage(file, "YELLOW"), MeanCoverage(file, "MAGENTA"), MeanCoverage(file, "CYAN"),
                    MeanCoverage(file, "BLACK"), MeanCoverage(file, "TOTAL"), area[3], cost[0], cost[1], cost[2], PerUnit(cost[0] + cost[1] + cost[2], area[3]));
            }
        }

        static void AddScanJobFileColumns(DataTable table)
        {
            AddColumns(table, typeof(string), "USER", "FILENAME");
            AddColumns(table, typeof(DateTime), "DATE", "TIME");
            AddColumns(table, typeof(double), "PAGECOUNT", "FILESIZE MB");
            table.Columns.Add("DESTINATION", typeof(string));
            AddColumns(table, typeof(double), "AREA", "MONO COST", "COLOR COST", "RATE");
        }

        public static void GetFilesforScanJob(ref DataTable t, ref DataTable scandata, ref string jobname)
        {
            t = ClearedTable(t, AddScanJobFileColumns);
            var scansOfJob = new List<DataRow>();
            foreach (var scan in RowsOf(scandata))
                if (scan["PROJECT"].ToString() == jobname)
                    scansOfJob.Add(scan);
            // Oldest scan first; scans made at the same time keep their log order.
            foreach (var scan in scansOfJob.OrderBy(ScanTime))
            {
                double cost = ScanCost(scan), pageCount = PageCount(scan), area = ScanArea(scan);
                DateTime time = ScanTime(scan);
                double fileSizeMB = (long)scan["FILESIZE"] / 1048576.0;
                string destination = ((SimpleReport.scanDestination)(int)scan["DESTINATION"]).ToString();
                // The time goes in both the DATE and the TIME column; the cost under the scan's class.
                t.Rows.Add(scan["USER"], scan["FILENAME"], time, time, pageCount, fileSizeMB, destination, area,
                    ScanClass(scan) == 0 ? cost : 0, ScanClass(scan) == 1 ? cost : 0, ScanRate(cost, pageCount, area));
            }
        }
    }
}
