// Stand-in for the printer maker's helper GetIPSData.exe, which is not on this machine. It fetches
// \StatInfo\IPSUnattend.dat and every file named in <folder>/Months.Dat (one a line) from the
// printer through Routines into <folder>, and exits 1 when the printer cannot be reached or has
// no state file.
// Usage: GetIPSData.exe <printer address> <folder>
using System;
using System.IO;
using ELVELIA;

static class GetIPSData
{
    static int Main(string[] args)
    {
        try
        {
            // without the state file the fetch has failed, as Form5 treats it
            if (!File.Exists(Routines.DumpLogData(Routines.ConnectKIPPrinter(args[0], 8421), @"\StatInfo\IPSUnattend.dat", args[1])))
                return 1;
            foreach (string name in File.ReadAllLines(Path.Combine(args[1], "Months.Dat")))
                Routines.DumpLogData(Routines.ConnectKIPPrinter(args[0], 8421), name, args[1]);
        }
        catch (Exception e)
        {
            Console.WriteLine(e.Message);
            return 1;
        }
        return 0;
    }
}
