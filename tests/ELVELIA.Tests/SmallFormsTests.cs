using System.Reflection;
using System.Windows.Forms;
using ELVELIA;
using ELVELIA.Properties;
using Xunit;

// With the main window's collection: under Mono the first window made picks the thread that
// every later Task continuation of the program is posted to, and that must be the window's.
[Collection("Printer")]
public class SmallFormsTests
{
    private static T Field<T>(object form, string name) =>
        (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);

    [Fact]
    public void Form6BoxSetsAndSavesByRangeWarning()
    {
        bool before = Settings.Default.ByRangeWarning;
        try
        {
            Settings.Default.ByRangeWarning = false;
            using (var f = new Form6())
                Field<CheckBox>(f, "checkBoxDontShow").Checked = true;
            Settings.Default.Reload();
            Assert.True(Settings.Default.ByRangeWarning);
        }
        finally
        {
            Settings.Default.ByRangeWarning = before;
            Settings.Default.Save();
        }
    }

    [Fact]
    public void Form7OkFillsExclusiveScanSettings()
    {
        var s = Settings.Default;
        string[] before = { s.ExclusiveScanCustomer, s.ExclusiveScanSNPrefix, s.ExclusiveScanSN, s.ExclusiveScanModel };
        try
        {
            using (var f = new Form7())
            {
                Field<TextBox>(f, "textBoxCustomer").Text = "Acme";
                Field<TextBox>(f, "textBoxSNPrefix").Text = "AB";
                Field<TextBox>(f, "textBoxSN").Text = "1234";
                Field<TextBox>(f, "textBoxModel").Text = "800";
                f.GetType().GetMethod("buttonOK_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(f, new object[] { null, null });
            }
            Assert.Equal(new[] { "Acme", "AB", "1234", "800" }, new[] { s.ExclusiveScanCustomer, s.ExclusiveScanSNPrefix, s.ExclusiveScanSN, s.ExclusiveScanModel });
        }
        finally
        {
            s.ExclusiveScanCustomer = before[0];
            s.ExclusiveScanSNPrefix = before[1];
            s.ExclusiveScanSN = before[2];
            s.ExclusiveScanModel = before[3];
        }
    }
}
