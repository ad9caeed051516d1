// TEMPORARY scaffold: placeholders so the whole program compiles while the real pieces are
// written. Each piece's author deletes its placeholder here when the real one lands.
using System;
using System.Data;
using System.Windows.Forms;

namespace ELVELIA
{
    // PLACEHOLDER ProcessData (issue 4)
    public static class ProcessData
    {
        public static bool Get_Log_Info(ref bool localfiles, ref string temppath, ref string PrinterIP, ref DateTime sdate, ref DateTime edate, ref DataTable datatest, ref double tfeem, ref double sfeem, ref int[] MonoArray, ref bool CheckCosts, ref bool UseEnglish, ref double FivePercCov, ref double GramsPerCart, ref DataTable scandata, ref double scanfeem, ref double scanfeec, ref bool scanlogfound, ref double scantocopyfeem, ref double scantocopyfeec) { throw new NotImplementedException(); }
        public static bool Get_Log_Info(ref bool localfiles, ref string temppath, ref string PrinterIP, ref DateTime sdate, ref DateTime edate, ref DataTable datatest, ref double tfeem, ref double tfeec, ref double tfeecyan, ref double sfeem, ref double sfeec, ref double sfeecyan, ref int[] MonoArray, ref int[] ColorArray, ref int[] CyanArray, ref bool CheckCosts, ref bool UseEnglish, ref int ColorType, ref DataTable scandata, ref double scanfeem, ref double scanfeec, ref bool scanlogfound, ref double scantocopyfeem, ref double scantocopyfeec, bool cyanmode, bool exclusivescan) { throw new NotImplementedException(); }
        public static void PrintTotals(ref DataTable t, ref DataTable datatest, ref int tempdisp) { throw new NotImplementedException(); }
        public static void CartsUsed(ref DataTable t, ref DataTable datatest, ref double divisor) { throw new NotImplementedException(); }
        public static void AverageCoverage(ref DataTable t, ref DataTable datatest) { throw new NotImplementedException(); }
        public static void TonerServiceFees(bool monthlymode, ref DataTable t, ref DataTable datatest, double blackref, int Paraff, double chg, int Paraff_color, double chg_color, int Paraff_cyan, double chg_cyan, bool flag) { throw new NotImplementedException(); }
        public static void ScanTotals(ref DataTable t, ref DataTable scandata, ref int tempdisp) { throw new NotImplementedException(); }
        public static void ScanCountbyDateType(ref DataTable t, ref DataTable scandata) { throw new NotImplementedException(); }
        public static void PrintCountbyDateType(ref DataTable t, ref DataTable datatest, bool flag) { throw new NotImplementedException(); }
        public static void GetCounters(ref string[] Counters, ref DateTime fromdate, ref string logname, ref bool tempmetric, ref bool CBonly) { throw new NotImplementedException(); }
        public static void GetCategoryTotalsbyPercent(ref DataTable t, ref DataTable datatest, ref int pagetype, ref string pages, ref string total, bool flag) { throw new NotImplementedException(); }
        public static void GetCategoryTotals(ref DataTable t, ref DataTable datatest, ref int pagetype, ref string pages, ref string total, ref string totalcost, ref int[] presets, bool flag) { throw new NotImplementedException(); }
        public static void Media(ref DataTable t, ref DataTable datatest) { throw new NotImplementedException(); }
        public static void GetTotalsByField(ref DataTable t, ref DataTable datatest, ref string field, double rate0, double rate1, double rate2, bool flag) { throw new NotImplementedException(); }
        public static void GetScanTotalsByField(ref DataTable t, ref DataTable scandata, ref string field) { throw new NotImplementedException(); }
        public static void GetLastJobs(ref DataTable t, ref DataTable datatest, ref string groupby, ref int lastjobmax, double newBlackClicks, double newColorClicks, double newCyanClicks, bool flag) { throw new NotImplementedException(); }
        public static void GetLastScanJobs(ref DataTable t, ref DataTable scandata, ref string groupby, ref int lastjobmax) { throw new NotImplementedException(); }
        public static void GetFilesforJob(ref DataTable t, ref DataTable datatest, ref string jobname, double newBlackClicks, double newColorClicks, double newCyanClicks, double blackCount, double colorCount, double cyanCount, bool flag) { throw new NotImplementedException(); }
        public static void GetFilesforScanJob(ref DataTable t, ref DataTable scandata, ref string jobname) { throw new NotImplementedException(); }
    }

    // PLACEHOLDER Routines (issue 3)
    public static class Routines
    {
        public static object ConnectKIPPrinter(string ip, int port) { throw new NotImplementedException(); }
        public static string DumpLogData(object connection, string remotePath) { throw new NotImplementedException(); }
    }

    // PLACEHOLDER small forms (issue 6)
    public class Form4 : Form { }
    public class Form6 : Form { }
    public class Form7 : Form { }
    public class frmEmail : Form { public bool okbutton; }

    // PLACEHOLDER main form designer (issue 7)
    // Creates every designer field by reflection, then runs the designer parts, so the form can
    // be opened while the real InitializeComponent is written.
    public partial class frmCostAppHome
    {
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            foreach (var f in GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public))
                if (f.GetValue(this) == null && typeof(System.ComponentModel.IComponent).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract && f.FieldType.GetConstructor(Type.EmptyTypes) != null)
                    f.SetValue(this, Activator.CreateInstance(f.FieldType));
            InitializeComponentPart3();
            InitializeComponentPart4();
        }
        // PLACEHOLDER for the lost tail of the designer code (helper "designer B")
        private void InitializeComponentPart4() { }
    }
}
