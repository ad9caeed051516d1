/*
 * Tests the options window frmConfig by reaching its private controls through reflection, editing
 * them, clicking its buttons and checking both the DialogResult and the stored application
 * settings. The constructor snapshots every setting and shows a fresh window, and Dispose closes
 * that window and writes the snapshot back, so each test starts from the settings as they were and
 * leaves them that way. After OK, a second frmConfig is opened to check that the edited values
 * come back from the settings into the controls.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ELVELIA;
using ELVELIA.Properties;
using Xunit;

// With the main window's collection: under Mono the first window made picks the thread that
// every later Task continuation of the program is posted to, and that must be the window's.
[Collection("Printer")]
public class ConfigTests : IDisposable
{
    /// <summary>
    /// Keyed by setting name and filled before any test edits, so Dispose can put back every value,
    /// including those the window writes to disk on OK.
    /// </summary>
    readonly Dictionary<string, object> saved = new Dictionary<string, object>();
    /// <summary>
    /// A new window per test, because xUnit builds a new instance of the class for each test.
    /// </summary>
    readonly frmConfig form = new frmConfig();

    public ConfigTests()
    {
        foreach (SettingsProperty p in Settings.Default.Properties)
            saved[p.Name] = Settings.Default[p.Name];
        // Shown first so the window's Load handling has run before the test touches its controls.
        form.Show();
    }

    public void Dispose()
    {
        form.Dispose();
        foreach (var s in saved)
            Settings.Default[s.Key] = s.Value;
        // Saved after restoring so the file on disk matches the snapshot again, since OK in a test
        // writes the edited settings to disk.
        Settings.Default.Save();
    }

    /// <summary>
    /// Reads a private instance field by name; a wrong name makes GetField return null and the call
    /// throw, which fails the test.
    /// </summary>
    static T Get<T>(frmConfig f, string name) =>
        (T)typeof(frmConfig).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
    T Get<T>(string name) => Get<T>(form, name);

    [Fact]
    public void OkSavesTheEditsAndAsksForANewPull()
    {
        bool metric = !Settings.Default.UseMetric;
        Get<RadioButton>(metric ? "radMet" : "radEng").Checked = true;
        Get<TextBox>("tb800MToner").Text = "123.45";
        Get<TextBox>("textBox4").Text = "pw1";
        Get<TabControl>("tabControl1").SelectedIndex = 2;
        DataGridView grid = Get<DataGridView>("dataGridView1");
        // Row 8 is the last of the nine range cells; adding 50 keeps it above the others and
        // changes it, e.g. the default 100 becomes 150, which OK must store as MonoCat8.
        int top = Convert.ToInt32(grid[0, 8].Value) + 50;
        grid[0, 8].Value = top.ToString();

        Get<Button>("btnOKC").PerformClick();

        Assert.Equal(DialogResult.Yes, form.DialogResult);
        Settings.Default.Reload();
        Assert.Equal(metric, Settings.Default.UseMetric);
        Assert.Equal(123.45, Settings.Default.TonerMono800);
        Assert.Equal(top, Settings.Default.MonoCat8);
        // The password is stored as something other than the typed text, yet a new window shows
        // the typed text again.
        Assert.NotEqual("pw1", Settings.Default.SMTPPassword);
        using (frmConfig again = new frmConfig())
        {
            again.Show();
            Assert.Equal("pw1", Get<TextBox>(again, "textBox4").Text);
            // Toner figures come back formatted with two decimals.
            Assert.Equal(123.45.ToString("F2"), Get<TextBox>(again, "tb800MToner").Text);
            Assert.Equal(top.ToString(), Get<DataGridView>(again, "dataGridView1")[0, 8].Value.ToString());
        }
    }

    [Fact]
    public void CancelAfterAnEditAsksForNoNewPull()
    {
        // the edit asks for a new pull on closing; Cancel takes that back
        Get<TextBox>("tb800MToner").Text = (Settings.Default.TonerMono800 + 1).ToString();

        Get<Button>("btnCancelC").PerformClick();

        Assert.Equal(DialogResult.Cancel, form.DialogResult);
    }

    [Fact]
    public void RangeGridBlanksADuplicateThatOkSavesAs0AndResetRestoresTheDefaults()
    {
        Get<TabControl>("tabControl1").SelectedIndex = 2;
        DataGridView grid = Get<DataGridView>("dataGridView1");
        // Copying row 0 into row 1 makes a duplicate, which the grid blanks, so fewer than nine
        // non-empty values remain and all of them differ.
        grid[0, 1].Value = grid[0, 0].Value.ToString();
        var values = Enumerable.Range(0, 9).Select(r => grid[0, r].Value).Where(v => v != null).Select(v => Convert.ToInt32(v)).ToList();
        Assert.Equal(values.Count, values.Distinct().Count());
        Assert.True(values.Count < 9);

        Get<Button>("btnOKC").PerformClick();
        // Saved values keep the order of the non-empty cells, with a 0 appended for each blank;
        // with eight values left, MonoCat8 is 0.
        Assert.Equal(values.Concat(Enumerable.Repeat(0, 9 - values.Count)), Enumerable.Range(0, 9).Select(i => (int)Settings.Default["MonoCat" + i]));

        using (frmConfig again = new frmConfig())
        {
            again.Show();
            Get<TabControl>(again, "tabControl1").SelectedIndex = 2;
            // Reset followed by OK stores the nine defaults checked below.
            Get<Button>(again, "btnMonoReset").PerformClick();
            Get<Button>(again, "btnOKC").PerformClick();
        }
        Assert.Equal(new[] { 5, 10, 20, 30, 40, 50, 60, 80, 100 },
            Enumerable.Range(0, 9).Select(i => (int)Settings.Default["MonoCat" + i]));
    }

    [Fact]
    public void TestButtonSendsOneMessage()
    {
        // Port 0 lets the system pick a free port, which is read back from LocalEndpoint for
        // textBox2.
        var server = new TcpListener(IPAddress.Loopback, 0);
        server.Start();
        string received = null;
        var thread = new Thread(() =>
        {
            using (var client = server.AcceptTcpClient())
            using (var reader = new StreamReader(client.GetStream()))
            using (var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
            {
                writer.WriteLine("220 test");
                string line, data = "";
                while ((line = reader.ReadLine()) != null && !line.StartsWith("QUIT"))
                {
                    // Collects the message lines until the lone dot that ends SMTP DATA; received
                    // stays null if no DATA command arrives.
                    if (line == "DATA") { writer.WriteLine("354 go"); while ((line = reader.ReadLine()) != ".") data += line + "\n"; received = data; }
                    writer.WriteLine("250 ok");
                }
                writer.WriteLine("221 bye");
            }
        });
        thread.Start();
        Get<TabControl>("tabControl1").SelectedIndex = 1;
        Get<TextBox>("textBox1").Text = "127.0.0.1";
        Get<TextBox>("textBox2").Text = ((IPEndPoint)server.LocalEndpoint).Port.ToString();
        Get<TextBox>("textBox5").Text = "from@example.com";
        Get<TextBox>("textBox7").Text = "to@example.com";

        Get<Button>("btnTestEmail").PerformClick();
        // The wait is bounded, so a send that never connects fails on the asserts instead of
        // hanging the run.
        thread.Join(5000);
        server.Stop();

        Assert.Equal(Color.LightGreen, Get<Button>("btnTestEmail").BackColor);
        // The subject is a string number because IPSLang.GetString returns the number itself as
        // the text.
        Assert.Contains("Subject: 2683", received);
        Assert.Contains("to@example.com", received);
    }
}
