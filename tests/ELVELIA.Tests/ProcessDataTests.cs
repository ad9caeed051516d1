/*
 * Checks how ProcessData reads print and scan logs for a date range and turns them into totals
 * tables. Each test instance copies the fixture folder into its own temporary folder and points
 * Temp and TMP at it, and Dispose deletes that folder. Most tests first call Load, which runs
 * Get_Log_Info over 2024-03-05..06 and fills printdata and scandata. Each such test then passes
 * those tables by ref to one totalling method and compares rows numerically with a tolerance.
 * GetCounters is called without Load.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ELVELIA;
using ELVELIA.Properties;
using Xunit;

// Data/ProcessData, range 2024-03-05..06. In range: pages 001 p1 (ann, PRJ-A, 10 sq ft, Mono, K 4 %),
// 001 p2 (ann, PRJ-A, 10, Mono, K 6 %), 002 (bob, PRJ-A, 20, Color, 2+3+5+10 = 20 %, 03-06 23:30),
// 003 (ann, PRJ-B, 5, Mono, K 50 %); 000 (03-04 23:59) and 004 (03-07 00:00) are out.
// Grams = sq ft x cov / 5 x .029: 001 .232 + .348, 003 1.45 (mono 2.03 g at 1/g), 002 2.32 g at 2/g = 4.64.
// Scans: s1 2 p mono file 3 sq ft, s2 1 p colour copy 4, s3 4 p colour file 1; s4 (03-08) out.
// In the Printer collection: it shares the Temp variable with the Routines tests.
[Collection("Printer")]
public class ProcessDataTests : IDisposable
{
    /// <summary>
    /// Resolved under the test binary's output folder, so the fixture logs must be copied there at
    /// build time.
    /// </summary>
    static readonly string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "ProcessData");
    /// <summary>
    /// A fresh Guid per instance, and xUnit makes one instance per test, so tests never share or
    /// clean up each other's copies.
    /// </summary>
    readonly string temp = Path.Combine(Path.GetTempPath(), "pd-" + Guid.NewGuid().ToString("N"));
    DataTable printdata, scandata;
    bool scanlogfound;

    public ProcessDataTests()
    {
        Directory.CreateDirectory(temp);
        foreach (var f in Directory.GetFiles(data))
            File.Copy(f, Path.Combine(temp, Path.GetFileName(f)));
        // These variables are process-wide, so they stay set for any test that runs later in the
        // same process.
        Environment.SetEnvironmentVariable("Temp", temp);
        Environment.SetEnvironmentVariable("TMP", temp);
    }

    public void Dispose() => Directory.Delete(temp, true);

    bool Load(string folder, bool scanByUnit = false)
    {
        // saved keeps the user's ScanCostByUnit so the finally block can put it back even if
        // Get_Log_Info throws; otherwise by-unit costing would leak into later tests.
        bool local = true, check = false, english = true, saved = Settings.Default.ScanCostByUnit;
        string ip = "127.0.0.1";
        DateTime s = new DateTime(2024, 3, 5), e = new DateTime(2024, 3, 6);
        // tm, tc and tcy are print rates and z zeroes three more; sm and sc are per-scan file
        // rates and cm and cc copy rates, and the scan totals below are traced from these numbers.
        double tm = 1, tc = 2, tcy = 4, z = 0, sm = 1, sc = 2, cm = 3, cc = 5;
        int[] cats = new int[9];
        int type = 3;
        Settings.Default.ScanCostByUnit = scanByUnit;
        try
        {
            // The same cats array goes in for all three category arguments.
            return ProcessData.Get_Log_Info(ref local, ref folder, ref ip, ref s, ref e, ref printdata, ref tm, ref tc, ref tcy, ref z, ref z, ref z,
                ref cats, ref cats, ref cats, ref check, ref english, ref type, ref scandata, ref sm, ref sc, ref scanlogfound, ref cm, ref cc, false, false);
        }
        finally { Settings.Default.ScanCostByUnit = saved; }
    }

    /// <summary>
    /// Checks only the first expected.Length cells of a row.
    /// </summary>
    static void Near(double[] expected, DataTable t, int row = 0) => Near(expected, t.Rows[row].ItemArray);
    static void Near(double[] expected, object[] cells) =>
        Assert.Equal(expected, cells.Take(expected.Length).Select(Convert.ToDouble).ToArray(), new Tol());
    class Tol : System.Collections.Generic.IEqualityComparer<double>
    {
        /// <summary>
        /// An absolute tolerance of 1e-9 absorbs rounding in sums such as .232 + .348 + 1.45.
        /// </summary>
        public bool Equals(double a, double b) => Math.Abs(a - b) < 1e-9;
        /// <summary>
        /// A constant hash makes every pair go through Equals, so the tolerance decides equality.
        /// </summary>
        public int GetHashCode(double d) => 0;
    }

    [Fact]
    public void LogsFromFolderGiveRangeAndClassTotals()
    {
        Assert.True(Load(temp));
        Assert.True(scanlogfound);
        // The first job appears twice because its two pages are separate rows; jobs 000 and 004
        // fall outside the range.
        Assert.Equal(new[] { "001", "001", "002", "003" }, printdata.Rows.Cast<DataRow>().Select(r => r["Job Name"]).OrderBy(x => x));
        DataTable t = null;
        int disp = 1;
        ProcessData.PrintTotals(ref t, ref printdata, ref disp);
        // Display 1 counts pages by class: 3 mono (two from 001, one from 003), 1 colour, none in
        // the third class, 4 in all.
        Near(new double[] { 3, 1, 0, 4 }, t);
        disp = 2;
        ProcessData.PrintTotals(ref t, ref printdata, ref disp);
        // Display 2 sums square feet: mono 10 + 10 + 5 = 25, colour 20, total 45.
        Near(new double[] { 25, 20, 0, 45 }, t);
        Assert.IsType<double>(t.Rows[0][3]);
    }

    [Fact]
    public void MalformedLineShowsMessageAndFails()
    {
        // Runs on a worker thread because the message box blocks Get_Log_Info until it is closed.
        var run = Task.Run(() => Load(Path.Combine(data, "bad")));
        Form box = null;
        // Polls for up to 200 × 50 ms = 10 s for the box to appear.
        for (int i = 0; i < 200 && box == null; i++)
        {
            Thread.Sleep(50);
            // the list is read off the window thread, so it may change under the read: read again
            try { box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Print Cost Center" && f.Visible); }
            catch (InvalidOperationException) { }
        }
        Assert.NotNull(box);
        // The form is closed through Invoke so that it is closed on the thread that owns it.
        box.Invoke(new Action(box.Close));
        Assert.True(run.Wait(10000));
        Assert.False(run.Result);
    }

    [Fact]
    public void ScanTotalsSplitFileFromCopyAndCostPerScanOrUnit()
    {
        DataTable t = null;
        foreach (var byUnit in new[] { false, true })
        {
            Assert.True(Load(temp, byUnit));
            for (int disp = 1; disp <= 5; disp++)
            {
                ProcessData.ScanTotals(ref t, ref scandata, ref disp);
                // Per display: file pages (mono 2, colour 4), square feet (3, 4 + 1), file cost
                // (per scan 2 × 1 and 4 × 2, per unit 3 × 1 and 1 × 2), copy pages (0, 1), copy
                // cost (per scan 1 × 5, per unit 4 × 5).
                var expected = new[] {
                    new double[] { 2, 4, 6 }, new double[] { 3, 5, 8 },
                    byUnit ? new double[] { 3, 2, 5 } : new double[] { 2, 8, 10 },
                    new double[] { 0, 1, 1 },
                    byUnit ? new double[] { 0, 20, 20 } : new double[] { 0, 5, 5 } }[disp - 1];
                Near(expected, t);
            }
        }
    }

    [Fact]
    public void TonerServiceFeesApplyAllowanceAndBaseRateOnlyMonthly()
    {
        Load(temp);
        DataTable t = null;
        ProcessData.TonerServiceFees(false, ref t, ref printdata, 100, 1, .5, 5, 2, 0, 0, false);
        // Toner grams add up at 1 per gram: .232 + .348 + 1.45 = 2.03. The last cell divides the
        // row total by 25 sq ft.
        Near(new[] { 2.03, 1.5, 3.53, 3.53 / 25 }, t, 0);
        Near(new[] { 4.64, 2, 6.64, 6.64 / 20 }, t, 1);
        Near(new double[] { 0, 0, 0, 0 }, t, 3);
        // The totals row adds the mono and colour rows: 2.03 + 4.64 = 6.67.
        Near(new[] { 6.67, 3.5, 10.17, 10.17 / 45 }, t, 4);
        ProcessData.TonerServiceFees(true, ref t, ref printdata, 100, 1, .5, 5, 2, 0, 0, false);
        Near(new[] { 2.03, 1, 3.03 }, t, 0);
        Near(new[] { 4.64, 0, 4.64 }, t, 1);
        // With monthly billing the 100 base rate appears on this row.
        Near(new double[] { 0, 100, 100, 0 }, t, 3);
        Near(new[] { 6.67, 101, 107.67 }, t, 4);
    }

    [Fact]
    public void TotalsByFieldGroupUnderTheFieldName()
    {
        Load(temp);
        DataTable t = null;
        string field = "Job";
        ProcessData.GetTotalsByField(ref t, ref printdata, ref field, .1, .2, .3, false);
        Assert.Equal(13, t.Columns.Count);
        // PRJ-A row after the name: mono 2 pages, 20 sq ft, 20 × .1 = 2; colour 1 page, 20 sq ft,
        // 20 × .2 = 4; third class empty; total 3 pages, 40 sq ft, 6.
        Near(new[] { 2, 20, 2, 1, 20, 4, 0, 0, 0, 3, 40, 6.0 }, t.Select("[Job] Like 'PRJ-A'").Single().ItemArray.Skip(1).ToArray());
        field = "User";
        ProcessData.GetTotalsByField(ref t, ref printdata, ref field, .1, .2, .3, false);
        Assert.Equal("User", t.Columns[0].ColumnName);
        // ann has pages 001 and 003: 3 pages, 10 + 10 + 5 = 25 sq ft, 25 × .1 = 2.5.
        Assert.Equal(new object[] { "ann", 3.0, 25.0, 2.5 }, t.Rows[0].ItemArray.Take(4));
    }

    [Fact]
    public void CategoryTotalsFillThresholdBuckets()
    {
        Load(temp);
        DataTable t = null;
        int type = 1;
        string pages = "", total = "", cost = "";
        int[] presets = { 4, 10, 0, 0, 0, 0, 0, 0, 0 };
        // Presets 4 and 10 give the 4 % and 10 % buckets, and coverage above them lands in the 100
        // % bucket.
        ProcessData.GetCategoryTotals(ref t, ref printdata, ref type, ref pages, ref total, ref cost, ref presets, false);
        Assert.Equal(3, t.Rows.Count);
        Near(new[] { .04, 1, 10, .232, 0 }, t, 0);
        Near(new[] { .10, 1, 10, .348, 1 }, t, 1);
        Near(new[] { 1, 1, 5, 1.45, 2 }, t, 2);
        // Formatting 25.0 with the current culture keeps the expected total text right under any
        // locale.
        Assert.Equal(new[] { "3", 25.0.ToString(), "2.03" }, new[] { pages, total, cost });
    }

    [Fact]
    public void LastJobsNewestFirstWithJobCount()
    {
        Load(temp);
        var t = new DataTable();
        var keep = t;
        string groupby = "Job Name";
        int max = 2;
        ProcessData.GetLastJobs(ref t, ref printdata, ref groupby, ref max, .1, .2, .3, false);
        // Column 18 holds the job name. With max 2 only two jobs come back, and job 002 comes
        // first.
        Assert.Equal(new object[] { "002", "003" }, t.Rows.Cast<DataRow>().Select(r => r[18]));
        t.DefaultView.RowFilter = "JobCount='1'";
        Assert.Equal("003", t.DefaultView[0][18]);
        max = 10;
        ProcessData.GetLastJobs(ref t, ref printdata, ref groupby, ref max, .1, .2, .3, false);
        // The table passed in is refilled in place, not replaced.
        Assert.Same(keep, t);
        Assert.Equal(3, t.Rows.Count);
        // Job 001's two pages merge into one row: 2 mono pages, 20 sq ft, 20 × .1 = 2, and 2 / 20
        // = .1 per sq ft.
        Near(new[] { 2, 0, 0, 2, 20, 0, 0, 20, 2, .1 }, t.Rows[2].ItemArray.Skip(3).ToArray());
        // Column 19 holds the job's date.
        Assert.Equal(new DateTime(2024, 3, 5, 8, 2, 0), t.Rows[2][19]);
    }

    [Fact]
    public void CountersComeFromTheEndMonthMeterLog()
    {
        var counters = new string[6];
        var end = new DateTime(2024, 3, 6);
        string log = "";
        bool imperial = true, cb = false;
        ProcessData.GetCounters(ref counters, ref end, ref log, ref imperial, ref cb);
        // Imperial mode returns each counter with its unit as a value, unit pair.
        Assert.Equal(new[] { "1000", "SQ FT", "2000", "SQ FT", "50", "SQ FT" }, counters);
        imperial = false;
        ProcessData.GetCounters(ref counters, ref end, ref log, ref imperial, ref cb);
        // Metric values are square metres rounded to whole numbers: 1000 × 0.0929 = 92.9 becomes
        // 93, 2000 becomes 186, and 50 becomes 5.
        Assert.Equal(new[] { "93", "SQ M", "186", "SQ M", "5", "SQ M" }, counters);
        end = new DateTime(2024, 4, 6);
        ProcessData.GetCounters(ref counters, ref end, ref log, ref imperial, ref cb);
        // For an end date in April 2024 every counter reads N/A and its unit is left empty.
        Assert.Equal(new[] { "N/A", "", "N/A", "", "N/A", "" }, counters);
    }
}
