using System;
using System.Diagnostics;
using System.IO;
using ELVELIA;
using Xunit;

// Runs the printer stand-in (stubs/Printer, built beside this project) on its sample disk, once
// for the whole run: the main window's fixture needs it before the window opens.
public class PrinterStandIn : IDisposable
{
    static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory.Replace(Path.Combine("tests", "ELVELIA.Tests"), Path.Combine("stubs", "Printer"));
    public static readonly string Disk = Path.GetFullPath(Path.Combine(Bin, "../../../disk"));
    static Process printer;

    public PrinterStandIn() { Start(); }

    public static void Start()
    {
        if (printer != null)
            return;
        if (Environment.GetEnvironmentVariable("Temp") == null)
            Environment.SetEnvironmentVariable("Temp", Path.GetTempPath());
        printer = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(Bin, "Printer.exe") + "\" \"" + Disk + "\"") { UseShellExecute = false, RedirectStandardOutput = true });
        if (printer.StandardOutput.ReadLine() == null)
            throw new InvalidOperationException("printer stand-in did not start; build stubs/Printer");
        printer.StandardOutput.ReadToEndAsync(); // its log of requests, read so that it never blocks on a full pipe
    }

    public void Dispose() { printer?.Kill(); printer = null; }
}

[Collection("Printer")]
public class RoutinesTests
{
    [Fact]
    public void FileArrivesIntact()
    {
        // a path from the printer root, and a bare log name from its log folder
        foreach (var (remote, onDisk) in new[] { (@"\StatInfo\IPSUnattend.dat", "StatInfo/IPSUnattend.dat"), ("ColorLog-Nov26.Log", "Logdir/ColorLog-Nov26.Log") })
        {
            string local = Routines.DumpLogData(Routines.ConnectKIPPrinter("127.0.0.1", 8421), remote);
            Assert.Equal(File.ReadAllBytes(Path.Combine(PrinterStandIn.Disk, onDisk)), File.ReadAllBytes(local));
            File.Delete(local);
        }
    }

    [Fact]
    public void MissingFileLeavesNoFile()
    {
        // not even an older copy where the copies go
        Directory.CreateDirectory(Environment.GetEnvironmentVariable("Temp") + "/Routines");
        File.WriteAllText(Environment.GetEnvironmentVariable("Temp") + "/Routines/ColorLog-Jan20.Log", "old");
        string local = Routines.DumpLogData(Routines.ConnectKIPPrinter("127.0.0.1", 8421), "ColorLog-Jan20.Log");
        Assert.False(File.Exists(local));
    }
}
