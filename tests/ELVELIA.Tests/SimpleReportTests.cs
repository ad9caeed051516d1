using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using ELVELIA;
using Xunit;

public class SimpleReportTests
{
    static readonly List<string> Details = new List<string> { "SerialNumber=SN1", "Model=940", "IP=127.0.0.1", "DealerName=D", "Service=S" };
    static readonly DateTime Start = new DateTime(2026, 11, 1), End = new DateTime(2026, 11, 30);

    // The tables are built with Form5's own column lists, as Form5 builds them before a report.
    static DataTable Table(string columnList)
    {
        var form = FormatterServices.GetUninitializedObject(typeof(Form5));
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
        Print(t, "A", 1, 1, 3.0, 30);
        var outside = t.NewRow(); outside.ItemArray = t.Rows[0].ItemArray; outside["DATE STARTED"] = new DateTime(2026, 12, 5); t.Rows.Add(outside);
        var lines = Lines(0, t);
        var totals = lines.Where(l => l.StartsWith("Total:")).Select(l => l.Trim().Split('\t').Last()).ToList();
        Assert.Equal(new[] { "7.50", "4.00" }, totals);
        Assert.Contains(lines, l => l.EndsWith("\t4.50"));
        Assert.Equal("11.50", lines.Single(l => l.StartsWith("Combined Totals:")).Split('\t').Last());
        Assert.Equal(new[] { "PROJECT:\t\tA", "PROJECT:\t\tB" }, lines.Where(l => l.StartsWith("PROJECT:")));
    }

    [Fact]
    public void ScanReportCountsPagesAndAreaByProject()
    {
        var t = Table("GetScanColumnHeaders");
        foreach (var (project, pages, area, dest) in new[] { ("P", 2L, 1.5, 5), ("P", 1L, 2.0, 0), ("Q", 3L, 4.0, 1) })
        {
            var r = t.NewRow();
            r["PROJECT"] = project; r["USER"] = "u"; r["FILENAME"] = "f.pdf"; r["PAGECOUNT"] = pages; r["AREA"] = area; r["DESTINATION"] = dest;
            r["DATE"] = r["TIME"] = new DateTime(2026, 11, 4, 9, 0, 0);
            t.Rows.Add(r);
        }
        var lines = Lines(1, t);
        Assert.Equal(new[] { "Total:\t\t\t\t\t\t\t\t\t3\t\t\t\t\t3.50", "Total:\t\t\t\t\t\t\t\t\t3\t\t\t\t\t4.00" }, lines.Where(l => l.StartsWith("Total:")));
        Assert.Equal("Combined Totals:\t\t\t\t\t\t\t6\t\t\t\t\t7.50", lines.Single(l => l.StartsWith("Combined")));
        Assert.Contains(lines, l => l.Contains("\tCOPY\t"));
    }
}
