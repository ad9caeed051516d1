/*
 * Checks the text reports SimpleReport.GenerateReport builds from print and scan tables, and
 * Form5's print-page handler. Each table gets its columns from Form5's private column-list
 * methods, called by reflection on a Form5 whose constructor never runs, so no window is created.
 * Tests add rows dated in and out of November 2026 and split the report into lines. They then
 * compare the tab-separated project and combined totals. The print test draws one page onto a
 * bitmap and checks that both margins stay blank.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using ELVELIA;
using ELVELIA.Properties;
using Xunit;

public class SimpleReportTests
{
    static readonly List<string> Details = new List<string> { "SerialNumber=SN1", "Model=940", "IP=127.0.0.1", "DealerName=D", "Service=S" };
    /// <summary>
    /// End is midnight on November 30, yet rows later that day still count, as the day-30 print row
    /// shows.
    /// </summary>
    static readonly DateTime Start = new DateTime(2026, 11, 1), End = new DateTime(2026, 11, 30);

    // The tables are built with Form5's own column lists, as Form5 builds them before a report.
    static DataTable Table(string columnList)
    {
        // GetUninitializedObject skips Form5's constructor, so this works only while the
        // column-list methods need no state the constructor sets.
        var form = FormatterServices.GetUninitializedObject(typeof(Form5));
        // Static is in the flags so the method is found whether or not it is static; Invoke
        // ignores the target for a static method.
        var columns = (List<DataColumn>)typeof(Form5).GetMethod(columnList, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).Invoke(form, null);
        var table = new DataTable();
        table.Columns.AddRange(columns.ToArray());
        return table;
    }

    static string[] Lines(int type, DataTable table) =>
        SimpleReport.GenerateReport(type, table, Start, End, Details).ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.None);

    static void Print(DataTable t, string project, int page, int pages, double area, int day)
    {
        var r = t.NewRow();
        r["PROJECT"] = project; r["USER"] = "u"; r["MEDIA NAME"] = "Bond";
        r["PAGE NUMBER"] = page; r["TOTAL PAGES"] = pages; r["TOTAL SETS"] = 1; r["SQ FOOTAGE"] = area;
        // Start and end are the same moment, 10:00 on the given November day.
        r["DATE STARTED"] = r["DATE ENDED"] = new DateTime(2026, 11, day, 10, 0, 0);
        t.Rows.Add(r);
    }

    [Fact]
    public void PrintReportTotalsEachProjectAndSkipsRowsOutsideTheRange()
    {
        var t = Table("GetPrintColumnHeaders");
        Print(t, "B", 1, 1, 4.0, 3);
        Print(t, "A", 1, 2, 2.0, 2);
        Print(t, "A", 2, 2, 2.5, 2);
        // Project A totals 2.0 + 2.5 + 3.0 = 7.50, and project B totals 4.00.
        Print(t, "A", 1, 1, 3.0, 30);
        var outside = t.NewRow(); outside.ItemArray = t.Rows[0].ItemArray; outside["DATE STARTED"] = new DateTime(2026, 12, 5); t.Rows.Add(outside);
        // a project sorted first but with no rows in the range gets no section
        var early = t.NewRow(); early.ItemArray = outside.ItemArray; early["PROJECT"] = "0"; t.Rows.Add(early);
        bool metric = Settings.Default.UseMetric;
        try
        {
            // the area label follows the setting on each report, back to feet after a metric one
            Settings.Default.UseMetric = true;
            // Metric reports end the heading with SQ. M.
            Assert.Contains(Lines(0, t), l => l.EndsWith("\tSQ. M"));
            Settings.Default.UseMetric = false;
            Assert.Contains(Lines(0, t), l => l.EndsWith("\tSQ FT."));
        }
        finally
        {
            Settings.Default.UseMetric = metric;
        }
        var lines = Lines(0, t);
        var totals = lines.Where(l => l.StartsWith("Total:")).Select(l => l.Trim().Split('\t').Last()).ToList();
        // Sections come out sorted by project, so A comes before B even though B's row was added
        // first.
        Assert.Equal(new[] { "7.50", "4.00" }, totals);
        // A's two-page job shows as one line with 2.0 + 2.5 = 4.50.
        Assert.Contains(lines, l => l.EndsWith("\t4.50"));
        // Combined total: 7.50 + 4.00 = 11.50; the December rows add nothing.
        Assert.Equal("11.50", lines.Single(l => l.StartsWith("Combined Totals:")).Split('\t').Last());
        Assert.Equal(new[] { "PROJECT:\t\tA", "PROJECT:\t\tB" }, lines.Where(l => l.StartsWith("PROJECT:")));
    }

    [Fact]
    public void ScanReportCountsPagesAndAreaByProject()
    {
        var t = Table("GetScanColumnHeaders");
        // project A lies outside the range and gets no section
        foreach (var (project, pages, area, dest, day) in new[] { ("P", 2L, 1.5, 5, 4), ("P", 1L, 2.0, 0, 4), ("Q", 3L, 4.0, 1, 4), ("A", 1L, 1.0, 0, 34) })
        {
            var r = t.NewRow();
            r["PROJECT"] = project; r["USER"] = "u"; r["FILENAME"] = "f.pdf"; r["PAGECOUNT"] = pages; r["AREA"] = area; r["DESTINATION"] = dest;
            // A day offset of 34 lands on December 4, outside the range.
            r["DATE"] = r["TIME"] = new DateTime(2026, 11, 1, 9, 0, 0).AddDays(day - 1);
            t.Rows.Add(r);
        }
        var lines = Lines(1, t);
        // P has 2 + 1 = 3 pages over 1.5 + 2.0 = 3.50; Q has 3 pages over 4.00.
        Assert.Equal(new[] { "Total:\t\t\t\t\t\t\t\t\t3\t\t\t\t\t3.50", "Total:\t\t\t\t\t\t\t\t\t3\t\t\t\t\t4.00" }, lines.Where(l => l.StartsWith("Total:")));
        Assert.Equal("Combined Totals:\t\t\t\t\t\t\t6\t\t\t\t\t7.50", lines.Single(l => l.StartsWith("Combined")));
        // One of the destination codes is printed as COPY.
        Assert.Contains(lines, l => l.Contains("\tCOPY\t"));
        Assert.Equal(new[] { "PROJECT:\t\tP", "PROJECT:\t\tQ" }, lines.Where(l => l.StartsWith("PROJECT:")));
    }

    [Fact]
    public void PrintedPageIsDrawnInTheMarginsItIsMeasuredFor()
    {
        var report = FormatterServices.GetUninitializedObject(typeof(Form5));
        // 400 lines are more than one page holds, so the handler must report more pages.
        typeof(Form5).GetField("reportToPrint", BindingFlags.NonPublic | BindingFlags.Instance)
            .SetValue(report, string.Join(Environment.NewLine, Enumerable.Range(1, 400).Select(i => "line " + i)));
        using (var page = new Bitmap(850, 1100))
        using (var g = Graphics.FromImage(page))
        {
            g.Clear(Color.White);
            // The margin bounds span y 100..1000 on an 850 × 1100 page.
            var e = new PrintPageEventArgs(g, new Rectangle(100, 100, 650, 900), new Rectangle(0, 0, 850, 1100), new PageSettings());
            typeof(Form5).GetMethod("reportPrintDocument_PrintPage", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(report, new object[] { null, e });
            Assert.True(e.HasMorePages);
            // the text the next page goes on from is all that was drawn: nothing above or below the margins
            foreach (int y in Enumerable.Range(0, 100).Concat(Enumerable.Range(1000, 100)))
                for (int x = 0; x < 850; x++)
                    Assert.Equal(-1, page.GetPixel(x, y).ToArgb());
        }
    }
}
