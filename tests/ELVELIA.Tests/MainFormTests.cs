/*
 * Drives the main window frmCostAppHome end to end: pulls from PrinterStandIn over the network,
 * from a zip of its disk and from the scan-only folder, then its pages, searches, charts, options,
 * e-mail, printing and the simple report. MainWindow is a collection fixture shared with
 * ConfigTests; it starts PrinterStandIn, copies the scan logs and zips the disk, then opens the
 * window on an STA thread of its own and waits until it is shown. Each test reaches the window's
 * private controls by reflection and works them inside Invoke. Actions that open a modal dialog go
 * through Modal, which starts them with BeginInvoke and polls for the dialog.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ELVELIA;
using ELVELIA.Properties;
using Xunit;

// The window classes share Mono's one WinForms driver and the settings: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The main window, opened once for the whole run: its sockets are static and bind once per
// process. It runs on a thread of its own with a message loop; tests act on it through Invoke.
public class MainWindow : IDisposable
{
    /// <summary>
    /// Assigned on the UI thread; tests can use it only after the constructor's wait on Shown has
    /// returned.
    /// </summary>
    public frmCostAppHome Form;
    /// <summary>
    /// A folder unique to the run, made the process's temporary folder by UseTemp.
    /// </summary>
    public readonly string Temp = Path.Combine(Path.GetTempPath(), "mw-" + Guid.NewGuid().ToString("N"));
    /// <summary>
    /// Static so Pull can hand the zip path to the window without a fixture instance; the unique
    /// name keeps runs apart.
    /// </summary>
    public static readonly string Zip = Path.Combine(Path.GetTempPath(), "sample-" + Guid.NewGuid().ToString("N") + ".zip");

    public MainWindow()
    {
        // Started before the window opens and before the zip, which is built from its Disk folder.
        PrinterStandIn.Start();
        Directory.CreateDirectory(Temp);
        UseTemp();
        // The scan-only source is offered when the scan program's log folder exists at start.
        Directory.CreateDirectory(Constants.ImageProLogDir);
        // The STF files in the disk's Logdir become the logs the scan-only source reads.
        foreach (var f in Directory.GetFiles(Path.Combine(PrinterStandIn.Disk, "Logdir"), "STF*"))
            File.Copy(f, Path.Combine(Constants.ImageProLogDir, Path.GetFileName(f)), true);
        // The zip holds the whole disk folder and is what the log-file pulls open.
        System.IO.Compression.ZipFile.CreateFromDirectory(PrinterStandIn.Disk, Zip);
        var shown = new ManualResetEvent(false);
        var ui = new Thread(() =>
        {
            Form = new frmCostAppHome();
            // Set from the UI thread once the window is on screen; the constructor blocks on it so
            // Form is assigned before any test uses it.
            Form.Shown += (s, e) => shown.Set();
            Application.Run(Form);
        }) { IsBackground = true };
        // WinForms windows need a single-threaded apartment thread.
        ui.SetApartmentState(ApartmentState.STA);
        ui.Start();
        // Waits up to 60 s; a window that never shows fails the whole collection here.
        Assert.True(shown.WaitOne(60000), "main window did not open");
    }

    public void UseTemp()
    {
        // Each test class constructor calls this again, so both variables point at Temp at the
        // start of every test.
        Environment.SetEnvironmentVariable("Temp", Temp);
        Environment.SetEnvironmentVariable("TMP", Temp);
    }

    public void Do(Action a) => Form.Invoke(a);
    public T Do<T>(Func<T> f) => (T)Form.Invoke(f);
    /// <summary>
    /// Static is in the flags because some of the window's fields are static; GetValue ignores the
    /// instance for those.
    /// </summary>
    public T Get<T>(string name) => (T)typeof(frmCostAppHome).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).GetValue(Form);
    /// <summary>
    /// With no arguments the method is called as an event handler, with a null sender and
    /// EventArgs.Empty.
    /// </summary>
    public void Call(string method, params object[] args) =>
        Do(() => typeof(frmCostAppHome).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Form, args.Length > 0 ? args : new object[] { null, EventArgs.Empty }));

    // Starts something that opens a modal dialog of type T, acts on the dialog, and waits until
    // what was started has ended.
    public void Modal<T>(Action start, Action<T> act, string title = null) where T : Form
    {
        // BeginInvoke instead of Invoke: the started call does not return until the modal dialog
        // closes, so the test thread must stay free to find and work the dialog.
        var done = Form.BeginInvoke(start);
        T dialog = null;
        // Polls up to 300 times at 100 ms, about 30 s, for a visible form of type T other than the
        // main window, matching the title when one is given.
        for (int i = 0; i < 300 && dialog == null; i++)
        {
            Thread.Sleep(100);
            dialog = Do(() => Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && f != Form && (title == null || f.Text == title)));
        }
        Assert.NotNull(dialog);
        // Runs on the dialog's thread, the same UI thread, whose modal loop keeps handling Invoke
        // calls.
        dialog.Invoke(new Action(() => act(dialog)));
        // Once act has closed the dialog the started call returns; EndInvoke rethrows any
        // exception it raised.
        Assert.True(done.AsyncWaitHandle.WaitOne(60000), "the window did not finish");
        Form.EndInvoke(done);
    }

    public void Dispose()
    {
        // Closing the main window ends Application.Run on the UI thread.
        Do(() => Form.Close());
        File.Delete(Zip);
    }
}

/// <summary>
/// xUnit creates each fixture of this collection once and passes it to any test class constructor
/// in the collection that asks for it.
/// </summary>
[CollectionDefinition("Printer")]
public class PrinterAndWindow : ICollectionFixture<PrinterStandIn>, ICollectionFixture<MainWindow> { }

[Collection("Printer")]
public class MainFormTests
{
    /// <summary>
    /// The printer list entry the window shows for PrinterStandIn; printer pulls select it by this
    /// text.
    /// </summary>
    const string StandIn = "940   -   127.0.0.1";
    static readonly DateTime Nov1 = new DateTime(2026, 11, 1), Nov30 = new DateTime(2026, 11, 30);
    readonly MainWindow w;
    /// <summary>
    /// Points the temporary folder variables back at the fixture's folder before each test.
    /// </summary>
    public MainFormTests(MainWindow w) { this.w = w; w.UseTemp(); }

    T C<T>(string name) => w.Get<T>(name);

    /// <summary>
    /// Sets up a pull by month and clicks Pull; source names the radio button, radioButton1 for the
    /// printer, radioButton2 for a log file and radioButton3 for the scan-only folder.
    /// </summary>
    void Pull(string source, DateTime from, DateTime to, Action<Form7> scanOnly = null)
    {
        Action start = () =>
        {
            C<ToolStripButton>("toolStripButton1").PerformClick(); // back to the start page
            C<RadioButton>("radioButtonByMonth").Checked = true;
            C<DateTimePicker>("dateTimePicker1").Value = from;
            C<DateTimePicker>("dateTimePicker2").Value = to;
            C<RadioButton>(source).Checked = true;
            if (source == "radioButton1")
                C<ComboBox>("cbPrinterIP").Text = StandIn;
            if (source == "radioButton2")
            {
                // what Browse does once a file is chosen
                C<TextBox>("tbPrinterLog").Text = MainWindow.Zip;
                C<Button>("btnPullInfo").Enabled = true;
            }
            C<Button>("btnPullInfo").PerformClick();
        };
        // The scan-only pull opens Form7 and blocks until it closes, so it goes through Modal; the
        // other pulls finish inside a single Invoke.
        if (scanOnly == null)
            w.Do(start);
        else
            w.Modal(start, scanOnly);
    }

    // mono, colour and total (column 2 is cyan)
    static string[] Cells(DataGridView g, int row = 0) =>
        new[] { 0, 1, 3 }.Select(c => g.Rows[row].Cells[c].FormattedValue.ToString()).ToArray();

    /// <summary>
    /// The entry appears some time after the window starts, so this polls up to 100 times at 100 ms
    /// before asserting.
    /// </summary>
    void WaitForStandIn()
    {
        for (int i = 0; i < 100 && !w.Do(() => C<ComboBox>("cbPrinterIP").Items.Contains(StandIn)); i++)
            Thread.Sleep(100);
        Assert.True(w.Do(() => C<ComboBox>("cbPrinterIP").Items.Contains(StandIn)));
    }

    [Fact]
    public void DiscoveryListsThePrinterAndFindPrintersListsItAgain()
    {
        WaitForStandIn();
        w.Do(() =>
        {
            C<ToolStripButton>("toolStripButton1").PerformClick(); // back to the start page
            C<RadioButton>("radioButton1").Checked = true;
            // With the list cleared, the entry can only come back through the new search that the
            // reset button starts.
            C<ComboBox>("cbPrinterIP").Items.Clear();
            C<Button>("btnResetPrinters").PerformClick();
        });
        WaitForStandIn();
        // The entry must be listed once, not once per search.
        Assert.Equal(1, w.Do(() => C<ComboBox>("cbPrinterIP").Items.Cast<string>().Count(i => i == StandIn)));
    }

    [Fact]
    public void PullFromThePrinterShowsTheMonthOnTheSummaryPage()
    {
        WaitForStandIn();
        Pull("radioButton1", Nov1, Nov30);
        w.Do(() =>
        {
            Assert.True(C<Panel>("panel2A").Visible);
            // Mono, colour and total pages for the month: 3 + 2 = 5.
            Assert.Equal(new[] { "3", "2", "5" }, Cells(C<DataGridView>("dataGridView2")));
            // Parsed and reformatted so the check does not depend on how the grid formats its
            // numbers.
            Assert.Equal(new[] { "15", "18", "33" }, Cells(C<DataGridView>("dataGridView3")).Select(v => double.Parse(v).ToString()));
            Assert.EndsWith("SN940-0042", C<ToolStripTextBox>("menuStripSerialTb").Text);
        });
    }

    [Fact]
    public void PullFromZipThenScanSummaryToggleExportAndReset()
    {
        // A second month of the zip, with 3 mono and 3 colour pages.
        Pull("radioButton2", new DateTime(2026, 12, 1), new DateTime(2026, 12, 31));
        w.Do(() =>
        {
            Assert.Equal(new[] { "3", "3", "6" }, Cells(C<DataGridView>("dataGridView2")));
            Assert.EndsWith("Harbour Design Ltd", C<ToolStripTextBox>("menuStripCustomerTb").Text);
            // no spreadsheet program here: export is disabled and relabelled
            Assert.False(C<ToolStripMenuItem>("exportDataToolStripMenuItem").Enabled);
            // The label is a string number because IPSLang.GetString returns the number itself as
            // the text.
            Assert.Equal("2713", C<ToolStripMenuItem>("exportDataToolStripMenuItem").Text);

            // toolStripButton8 and toolStripButton9 switch between the scan summary panel and the
            // print summary panel.
            C<ToolStripButton>("toolStripButton8").PerformClick();
            Assert.True(C<Panel>("panelScanSum").Visible);
            Assert.False(C<Panel>("panel2A").Visible);
            C<ToolStripButton>("toolStripButton9").PerformClick();
            Assert.True(C<Panel>("panel2A").Visible);

            C<ToolStripButton>("toolStripButton1").PerformClick();
            Assert.True(C<Panel>("panel1").Visible);
            // Back on the start page, toolStripButton2 is disabled.
            Assert.False(C<ToolStripButton>("toolStripButton2").Enabled);
        });
    }

    [Fact]
    public void PullTheScanOnlyFolderAsksForItsDetails()
    {
        Pull("radioButton3", Nov1, Nov30, f7 =>
        {
            // Fills the four detail boxes of Form7 and confirms; the window then shows the
            // customer, and the serial as prefix plus number, SC and 77 giving SC77.
            foreach (var (box, text) in new[] { ("textBoxCustomer", "Scan Co"), ("textBoxSNPrefix", "SC"), ("textBoxSN", "77"), ("textBoxModel", "SCANNER") })
                ((TextBox)typeof(Form7).GetField(box, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f7)).Text = text;
            ((Button)typeof(Form7).GetField("buttonOK", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f7)).PerformClick();
        });
        w.Do(() =>
        {
            Assert.True(C<Panel>("panelScanSum").Visible);
            Assert.EndsWith("Scan Co", C<ToolStripTextBox>("menuStripCustomerTb").Text);
            Assert.EndsWith("SC77", C<ToolStripTextBox>("menuStripSerialTb").Text);

            // the older scan job, HOSP-7, was scanned in the afternoon
            C<ToolStripButton>("toolStripButton7").PerformClick();
            C<Button>("btnUserUp").PerformClick();
            // Column 3 of the files grid holds the scan time.
            Assert.Equal("16:21:40", Cell(C<DataGridView>("dgvRecentJobFiles"), 0, 3));
            C<ToolStripButton>("toolStripButton1").PerformClick();
        });
    }

    /// <summary>
    /// Counts the rows left visible, which is how the search buttons filter.
    /// </summary>
    static int Shown(DataGridView g) => g.Rows.Cast<DataGridViewRow>().Count(r => r.Visible);
    static string Cell(DataGridView g, int row, int column) => g.Rows[row].Cells[column].FormattedValue.ToString();

    [Fact]
    public void PagesOfAMonthWithTheirSearchChartAndJobControls()
    {
        Pull("radioButton2", Nov1, Nov30);
        w.Do(() =>
        {
            C<ToolStripButton>("toolStripButton3").PerformClick();
            // Mono then colour, each as a page count and an area: 3 pages with 15.00, 2 pages with
            // 18.00.
            Assert.Equal(new[] { "3", "15.00", "2", "18.00" }, new[] { "textBox3", "textBox4", "textBox7", "textBox8" }.Select(n => C<TextBox>(n).Text));

            C<ToolStripButton>("toolStripButton4").PerformClick();
            var media = C<DataGridView>("dataGridView12");
            Assert.Equal(new[] { "Bond 20lb", "4", "21.00" }, new[] { 0, 1, 2 }.Select(c => Cell(media, 0, c)));

            C<ToolStripButton>("toolStripButton5").PerformClick();
            var users = C<DataGridView>("dgvUsers");
            Assert.Equal(new[] { "mbrown", "2", "9.000" }, new[] { 0, 10, 11 }.Select(c => Cell(users, 2, c)));
            C<TextBox>("textBox1").Text = "smith";
            // button3 filters the users on textBox1, leaving one row; button5 shows all three
            // again.
            C<Button>("button3").PerformClick();
            Assert.Equal(1, Shown(users));
            C<Button>("button5").PerformClick();
            Assert.Equal(3, Shown(users));
            C<Button>("btnUserChart").PerformClick();
            Assert.True(C<Control>("chPUser").Visible);

            C<ToolStripButton>("toolStripButton6").PerformClick();
            var jobs = C<DataGridView>("dgvJobs");
            Assert.Equal(new[] { "PRJ-42", "3", "24.000" }, new[] { 0, 10, 11 }.Select(c => Cell(jobs, 0, c)));
            C<TextBox>("textBox2").Text = "HOSP";
            // button4 filters the jobs on textBox2, leaving only HOSP-7; button2 brings back both.
            C<Button>("button4").PerformClick();
            Assert.Equal(1, Shown(jobs));
            Assert.Equal("HOSP-7", Cell(jobs, 0, 0));
            C<Button>("button2").PerformClick();
            Assert.Equal(2, Shown(jobs));
            C<Button>("btnJobChart").PerformClick();
            Assert.True(C<Control>("chPJob").Visible);

            C<ToolStripButton>("tsbDesc").PerformClick();
            var desc = C<DataGridView>("dgvDesc");
            Assert.Equal(new[] { "ENG", "ARCH" }, new[] { 0, 1 }.Select(r => Cell(desc, r, 0)));
            C<TextBox>("tbDescSearch").Text = "AR";
            // A part of a name matches: AR keeps ARCH and hides ENG.
            C<Button>("btnDescSearch").PerformClick();
            Assert.Equal(1, Shown(desc));
            C<Button>("btnDescRefresh").PerformClick();
            Assert.Equal(2, Shown(desc));
            C<Button>("btnDescChart").PerformClick();
            Assert.True(C<Control>("chPDesc").Visible);

            // the recent job page starts at the newest job; up steps to the one before
            C<ToolStripButton>("toolStripButton7").PerformClick();
            // Column 18 holds the job number; the page opens at 000104.
            Assert.Equal("000104", Cell(C<DataGridView>("dgvRecentJob"), 0, 18));
            C<Button>("btnUserUp").PerformClick();
            // After one step up, the job box reads 2 and the grid shows 000103.
            Assert.Equal("2", C<TextBox>("tbLastJob").Text);
            Assert.Equal("000103", Cell(C<DataGridView>("dgvRecentJob"), 0, 18));
            Assert.Equal("elev.pdf", Cell(C<DataGridView>("dgvRecentJobFiles"), 0, 0));
            C<Button>("btnUserDown").PerformClick();
            Assert.Equal("000104", Cell(C<DataGridView>("dgvRecentJob"), 0, 18));
            // an emptied job box counts as 0: up steps on from the job shown
            C<TextBox>("tbLastJob").Text = "";
            C<Button>("btnUserUp").PerformClick();
            Assert.Equal("2", C<TextBox>("tbLastJob").Text);
        });
        // the recent job page's chart is drawn for the printed page, before the print dialog
        w.Modal<Form>(() => C<ToolStripMenuItem>("printToolStripMenuItem").PerformClick(), dialog => dialog.Close(), "Print");
        w.Do(() => Assert.Equal(2, C<System.Windows.Forms.DataVisualization.Charting.Chart>("chRecentJobs").Series.Count));
    }

    /// <summary>
    /// Reads a private control of any dialog by its field name.
    /// </summary>
    static TC Of<TC>(Form f, string name) => (TC)f.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);

    [Fact]
    public void DateRangeModeWarnsOnceThenPullsTheRange()
    {
        bool before = Settings.Default.ByRangeWarning;
        // Cleared so that switching to date-range mode opens the warning Form6; the finally block
        // puts the old value back.
        Settings.Default.ByRangeWarning = false;
        try
        {
            w.Do(() => C<ToolStripButton>("toolStripButton1").PerformClick());
            w.Modal<Form6>(() => C<RadioButton>("radioButtonByRange").Checked = true, f6 =>
            {
                // Ticking the box before closing is what must keep the second switch from warning.
                Of<CheckBox>(f6, "checkBoxDontShow").Checked = true;
                f6.Close();
            });
            // ticked: choosing date-range mode again shows no warning
            var again = w.Form.BeginInvoke(new Action(() => { C<RadioButton>("radioButtonByMonth").Checked = true; C<RadioButton>("radioButtonByRange").Checked = true; }));
            // A second warning would block the started call; if it is still running after 5 s, the
            // open Form6 is closed so the test fails without hanging.
            bool warnedAgain = !again.AsyncWaitHandle.WaitOne(5000);
            if (warnedAgain)
                w.Do(() => Application.OpenForms.OfType<Form6>().First().Close());
            Assert.False(warnedAgain);
            w.Do(() =>
            {
                Assert.True(C<DateTimePicker>("dateTimePicker2").Enabled);
                // A range across two months, both covered by jobs in the zip.
                C<DateTimePicker>("dateTimePicker1").Value = new DateTime(2026, 11, 20);
                C<DateTimePicker>("dateTimePicker2").Value = new DateTime(2026, 12, 4);
                C<RadioButton>("radioButton2").Checked = true;
                C<TextBox>("tbPrinterLog").Text = MainWindow.Zip;
                C<Button>("btnPullInfo").Enabled = true;
                C<Button>("btnPullInfo").PerformClick();
                // 000102 (Nov 20) .. 000106 (Dec 4): mono 000104 and 000105 p1-2, colour the rest
                Assert.Equal(new[] { "3", "4", "7" }, Cells(C<DataGridView>("dataGridView2")));
            });
        }
        finally
        {
            Settings.Default.ByRangeWarning = before;
            Settings.Default.Save();
            // Leaves the window in month mode for the tests that follow.
            w.Do(() => C<RadioButton>("radioButtonByMonth").Checked = true);
        }
    }

    [Fact]
    public void OptionsOkWithAChangedFigurePullsAgain()
    {
        Pull("radioButton2", Nov1, Nov30);
        bool metric = Settings.Default.UseMetric;
        CheckState cyan = Settings.Default.CyanMode;
        // The window's own field for cyan mode, set directly in the finally block because
        // restoring the settings does not reach the open window.
        var cyanmode = typeof(frmCostAppHome).GetField("cyanmode", BindingFlags.NonPublic | BindingFlags.Instance);
        try
        {
            w.Modal<frmConfig>(() => C<ToolStripMenuItem>("optionsToolStripMenuItem1").PerformClick(), c =>
            {
                // Flipping both the unit and cyan mode gives OK a changed figure, so the window
                // pulls again.
                Of<RadioButton>(c, "radMet").Checked = !metric;
                Of<CheckBox>(c, "cbCyanMode").Checked = cyan != CheckState.Checked;
                Of<Button>(c, "btnOKC").PerformClick();
            });
            // pulled again: the area grid is in the other unit now, and the daily averages
            // chart's title has the cyan average only in cyan mode
            w.Do(() => Assert.StartsWith(metric ? "15." : "1.39", Cell(C<DataGridView>("dataGridView3"), 0, 0)));
            // 2748 is the string number in the daily averages title, expected only when the flip
            // turned cyan mode on.
            Assert.Equal(cyan != CheckState.Checked, w.Do(() => C<System.Windows.Forms.DataVisualization.Charting.Chart>("chart3").Titles[0].Text.Contains("2748")));
        }
        finally
        {
            Settings.Default.UseMetric = metric;
            Settings.Default.CyanMode = cyan;
            Settings.Default.Save();
            cyanmode.SetValue(w.Form, cyan == CheckState.Checked);
        }
    }

    [Fact]
    public void VersionInfoShowsTheProgramAndItsVersion()
    {
        string text = null;
        w.Modal<Form4>(() => C<ToolStripMenuItem>("versionInfoToolStripMenuItem").PerformClick(), f4 =>
        {
            text = Of<Label>(f4, "labelVersion").Text;
            f4.Close();
        });
        // Compared with the assembly's own version read by reflection, so a new version number
        // needs no change here.
        Assert.Equal("ELVELIA " + typeof(frmCostAppHome).Assembly.GetName().Version, text);
    }

    // One SMTP session on loopback; returns the message text.
    static System.Threading.Tasks.Task<string> SmtpSink(out int port)
    {
        // Port 0 picks a free port, returned through out before the session starts.
        var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
        listener.Start();
        port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
        return System.Threading.Tasks.Task.Run(() =>
        {
            using (var client = listener.AcceptTcpClient())
            using (var reader = new StreamReader(client.GetStream()))
            using (var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
            {
                // Stops listening after the one connection; the accepted session goes on.
                listener.Stop();
                var message = new System.Text.StringBuilder();
                writer.WriteLine("220 sink");
                for (string line; (line = reader.ReadLine()) != null;)
                {
                    // Body lines go into message until the lone dot; every other command gets 250,
                    // and QUIT gets 221 and ends the session.
                    if (line.StartsWith("DATA"))
                    {
                        writer.WriteLine("354 go on");
                        while ((line = reader.ReadLine()) != ".")
                            message.AppendLine(line);
                    }
                    writer.WriteLine(line.StartsWith("QUIT") ? "221 bye" : "250 ok");
                    if (line.StartsWith("QUIT"))
                        break;
                }
                // Headers and body as the client sent them, one line each.
                return message.ToString();
            }
        });
    }

    [Fact]
    public void EmailAsksThenSendsThePageAsPdf()
    {
        Pull("radioButton2", Nov1, Nov30);
        // The settings the test changes, put back in finally; nothing is saved, so only the
        // in-memory values change.
        var saved = new[] { "EmailPromptCheck", "EmailToAddr", "SMTPServer", "SMTPPortNum", "SMTPFromAddr" }.ToDictionary(n => n, n => Settings.Default[n]);
        try
        {
            // a send that fails outside SMTP, here on the recipient, is reported
            Settings.Default.EmailPromptCheck = false;
            Settings.Default.EmailToAddr = "no address";
            Settings.Default.SMTPServer = "127.0.0.1";
            // With prompting off the send goes ahead at once and fails on the recipient; the
            // reported message box has an empty title and is closed.
            w.Modal<Form>(() => C<ToolStripMenuItem>("eMailToolStripMenuItem").PerformClick(), message => message.Close(), "");

            // Started before the send so the listener is already open when the window connects.
            var received = SmtpSink(out int port);
            Settings.Default.EmailPromptCheck = true;
            Settings.Default.EmailToAddr = "office@example.com";
            Settings.Default.SMTPServer = "127.0.0.1";
            Settings.Default.SMTPPortNum = port;
            Settings.Default.SMTPFromAddr = "costs@example.com";
            // With prompting on, frmEmail opens first and its OK button sends the mail.
            w.Modal<frmEmail>(() => C<ToolStripMenuItem>("eMailToolStripMenuItem").PerformClick(), e => Of<Button>(e, "btnOK").PerformClick());
            Assert.True(received.Wait(60000), "no mail arrived");
            Assert.Contains("To: office@example.com", received.Result);
            Assert.Contains("application/pdf", received.Result);
            // The attachment is the summary page as a PDF file of this name.
            Assert.Contains("ELVELIA_Report_Summary.pdf", received.Result);
        }
        finally
        {
            foreach (var kv in saved)
                Settings.Default[kv.Key] = kv.Value;
        }
    }

    // The machine's printer is a PDF queue that writes each job into ~/PDF (stubs/pdf-printer.sh).
    static readonly string Printed = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
    /// <summary>
    /// 0 while the folder does not exist yet, before the first job.
    /// </summary>
    static int PrintedCount() => Directory.Exists(Printed) ? Directory.GetFiles(Printed, "*.pdf").Length : 0;
    static void WaitForPrint(int before)
    {
        // Polls up to 300 times at 100 ms for a new PDF; exactly one more must appear.
        for (int i = 0; i < 300 && PrintedCount() == before; i++)
            Thread.Sleep(100);
        Assert.Equal(before + 1, PrintedCount());
    }
    /// <summary>
    /// Finds the print dialog's OK button by its text.
    /// </summary>
    static void PressPrintOk(Form dialog) => dialog.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();

    [Fact]
    public void PrintButtonAndFilePrintEachPrintThePage()
    {
        Pull("radioButton2", Nov1, Nov30);
        int before = PrintedCount();
        // btnPrint prints without a dialog, so one Invoke is enough; the file menu's print opens
        // the Print dialog and goes through Modal.
        w.Do(() => C<Button>("btnPrint").PerformClick());
        WaitForPrint(before);
        w.Modal<Form>(() => C<ToolStripMenuItem>("printToolStripMenuItem").PerformClick(), PressPrintOk, "Print");
        WaitForPrint(before + 1);

        // the jobs page's printed period starts at midnight
        w.Do(() => C<ToolStripButton>("toolStripButton6").PerformClick());
        w.Modal<Form>(() => C<ToolStripMenuItem>("printToolStripMenuItem").PerformClick(), dialog => dialog.Close(), "Print");
        Assert.Equal("2026-11-01  00:00:00", w.Do(() => C<Label>("lblP2T3v").Text));
    }

    [Fact]
    public void SimpleReportPrintsTheMeterReportFetchedFromThePrinterAndKeepsThePulledLogs()
    {
        WaitForStandIn();
        Pull("radioButton1", Nov1, Nov30);
        // The first meter grid cell after a printer pull, checked again at the end.
        Assert.Equal("120533", w.Do(() => Cell(C<DataGridView>("dataGridView7"), 0, 0)));
        int before = PrintedCount();
        Form5 report = null;
        // BeginInvoke, because the report window is modal and blocks the click; it is then found
        // by polling OpenForms.
        var done = w.Form.BeginInvoke(new Action(() => C<ToolStripMenuItem>("SimpleReportToolStripMenuItem").PerformClick()));
        for (int i = 0; i < 100 && report == null; i++)
        {
            Thread.Sleep(100);
            report = w.Do(() => Application.OpenForms.OfType<Form5>().FirstOrDefault());
        }
        // Chooses the month, a meter report and the printer as source, then confirms; the window
        // fetches the readings and opens a Print dialog.
        report.Invoke(new Action(() =>
        {
            Of<DateTimePicker>(report, "startDatePicker").Value = Nov1;
            Of<DateTimePicker>(report, "endDatePicker").Value = Nov30;
            Of<RadioButton>(report, "radioButtonMeter").Checked = true;
            Of<RadioButton>(report, "radioButtonPrinter").Checked = true;
            Of<ComboBox>(report, "comboBoxPrinterInfos").Text = StandIn;
            Of<Button>(report, "buttonOK").PerformClick();
        }));
        Form dialog = null;
        for (int i = 0; i < 300 && dialog == null; i++)
        {
            Thread.Sleep(100);
            // Found by its Print title, polled for up to 30 s.
            dialog = w.Do(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Print" && f.Visible));
        }
        // The report text is read from the private field before printing.
        string text = (string)typeof(Form5).GetField("reportDocumentContents", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(report);
        // Nov 1 .. Nov 30 readings: meter A 120450 -> 120533, B 84210 -> 84247, 30 m run = 98 ft
        Assert.Contains("Total:\t\t83\t\t\t\t37", text);
        Assert.EndsWith("98 LINEAR FT.", text);
        dialog.Invoke(new Action(() => PressPrintOk(dialog)));
        WaitForPrint(before);
        report.Invoke(new Action(report.Close));
        // The menu click returns once the report window has closed.
        Assert.True(done.AsyncWaitHandle.WaitOne(30000));
        // the summary page reads the pulled meter log again
        w.Do(() => C<ToolStripButton>("toolStripButton2").PerformClick());
        Assert.Equal("120533", w.Do(() => Cell(C<DataGridView>("dataGridView7"), 0, 0)));
    }
}
