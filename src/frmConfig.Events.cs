/*
 * Settings dialog logic: frmConfig_Load copies Properties.Settings into the controls, the edit
 * handlers colour and reformat boxes as they change, and btnOKC_Click checks every entry again,
 * writes the values back and saves. The shared flag needToReset records whether anything was
 * changed. Edit handlers and SetFigure set it, Load and Cancel clear it, and frmConfig_FormClosing
 * turns it into DialogResult.Yes. TextBoxes and CostBoxes pair controls with setting names, so
 * loading and saving walk the same lists. The SMTP password passes through ScrambleAPassword in
 * both directions. The three coverage grids are filled from settings, kept sorted and unique while
 * edited, and read back as nine integers each.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Threading;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace ELVELIA
{
    public partial class frmConfig : Form
    {
        //----------------------------------------------------------------------------
        private void trackBar1_ValueChanged(object sender, EventArgs e)
        {
            // Shows the slider value in the label; frmConfig_Load also calls this directly.
            label11.Text = Convert.ToString(trackJob.Value);
            // Right-aligns the label on x = 158 so longer numbers grow to the left: a label 24
            // pixels wide gets Left = 134.
            label11.Left = 158 - label11.Width;
        }
        //----------------------------------------------------------------------------
        private void btnMonoReset_Click(object sender, EventArgs e)
        {
            // Reset only refills the grid with the default values; nothing is stored until OK is
            // pressed.
            FillTheMonoRanges(true);
        }
        //----------------------------------------------------------------------------
        private void btnColorReset_Click(object sender, EventArgs e)
        {
            FillTheColorRanges(true);
        }
        //----------------------------------------------------------------------------
        private void btnCyanReset_Click(object sender, EventArgs e)
        {
            FillTheCyanRanges(true);
        }
        //----------------------------------------------------------------------------
        private string ScrambleAPassword(string OrigPassword, bool Unscramble)
        {
            // Scrambling shifts each character's code point by an offset chosen by its position
            // mod 10 and writes the result as three zero-padded digits. Unscrambling reads the
            // digits back in groups of three and applies the opposite offset. Example: "Ab" gives
            // 'A' 65+9=74 "074" and 'b' 98-2=96 "096", so "074096"; unscrambling gives 74-9=65 and
            // 96+2=98.
            int strLen = OrigPassword.Length;
            int x = 0;
            int intTest = 0;
            string newPassword = "";
            string Buff = "";

            if (Unscramble)
            {
                // A stored value with any non-digit character yields an empty password; an empty
                // input also returns "".
                for (int i = 0; i < strLen; i++)
                {
                    if (!int.TryParse(OrigPassword.Substring(i, 1), out intTest))
                    { return ""; }
                }

                // Integer division drops one or two trailing digits when the length is not a
                // multiple of three.
                for (int i = 0; i < strLen / 3; i++)
                {
                    Buff = OrigPassword.Substring(i * 3, 3);
                    Buff = Buff.Trim();
                    x = Convert.ToInt32(Buff);
                    // Each case is the negation of the matching case in the scramble switch below,
                    // so the two tables have to be changed together.
                    switch (i % 10)
                    {
                        case 0: x = x - 9; break;
                        case 1: x = x + 2; break;
                        case 2: x = x + 0; break;
                        case 3: x = x - 4; break;
                        case 4: x = x - 13; break;
                        case 5: x = x - 3; break;
                        case 6: x = x + 4; break;
                        case 7: x = x + 5; break;
                        case 8: x = x + 0; break;
                        case 9: x = x - 11; break;
                    }
                    newPassword = newPassword + char.ConvertFromUtf32(x);
                }
            }
            else
            {
                for (int i = 0; i < strLen; i++)
                {
                    x = char.ConvertToUtf32(OrigPassword, i);
                    switch (i % 10)
                    {
                        case 0: x = x + 9; break;
                        case 1: x = x - 2; break;
                        case 2: x = x + 0; break;
                        case 3: x = x + 4; break;
                        case 4: x = x + 13; break;
                        case 5: x = x + 3; break;
                        case 6: x = x - 4; break;
                        case 7: x = x - 5; break;
                        case 8: x = x + 0; break;
                        case 9: x = x + 11; break;
                    }
                    // Prefixing "000" and keeping the last three characters gives a fixed width:
                    // 74 becomes "00074" and then "074".
                    Buff = "000" + Convert.ToString(x);
                    newPassword = newPassword + Buff.Substring(Buff.Length - 3);
                }
            }
            return newPassword;
        }
        //----------------------------------------------------------------------

        private void tbTonerVal_TextChanged(object sender, EventArgs e)
        {
            // Shared by several cost boxes, so the box comes from sender.
            TextBox thisBox = (TextBox)sender;
            double Scratch;
            bool isToner = Double.TryParse(thisBox.Text, out Scratch);

            if (isToner)
            {
                thisBox.BackColor = Color.LightGreen;
                // The button state follows only the box just edited; btnOKC_Click checks every
                // cost box again before anything is saved.
                btnOKC.Enabled = true;
            }
            else
            {
                thisBox.BackColor = Color.Yellow;
                btnOKC.Enabled = false;
            }
            // Any edit, valid or not, counts as a change.
            needToReset = true;
        }
        //----------------------------------------------------------------------------

        private void tbMEIP_TextChanged(object sender, EventArgs e)
        {
            TextBox thisBox = (TextBox)sender;

            System.Net.IPAddress ip;
            // Only colours the box; what happens to the text is decided when the box is left.
            bool valIP = System.Net.IPAddress.TryParse(thisBox.Text, out ip);

            if (valIP)
            {
                thisBox.BackColor = Color.LightGreen;
            }
            else
            {
                thisBox.BackColor = Color.Yellow;
            }
        }
        //----------------------------------------------------------------------------

        private void tbTonerVal_Leave(object sender, EventArgs e)
        {
            TextBox thisBox = (TextBox)sender;
            double Scratch;
            bool isToner = Double.TryParse(thisBox.Text, out Scratch);
            if (isToner)
            {
                // Normalises to two decimals, e.g. "3.5" becomes "3.50", the same format
                // frmConfig_Load uses for most double settings.
                thisBox.Text = Scratch.ToString("F2");
            }
        }
        //----------------------------------------------------------------------------

        private void tbServiceVal_Leave(object sender, EventArgs e)
        {
            TextBox thisBox = (TextBox)sender;
            double Scratch;
            bool isService = Double.TryParse(thisBox.Text, out Scratch);
            if (isService)
            {
                // Three decimals, e.g. "0.1" becomes "0.100", matching how frmConfig_Load shows
                // CHG and Scan settings.
                thisBox.Text = Scratch.ToString("F3");
            }
        }
        //----------------------------------------------------------------------------

        private void tbMEIP_Leave(object sender, EventArgs e)
        {
            lblValidate.Visible = true;
            TextBox thisBox = (TextBox)sender;

            System.Net.IPAddress ip;
            // Only a parsable address runs the external check; other text is replaced by a message
            // in the else branch.
            if (System.Net.IPAddress.TryParse(thisBox.Text, out ip))
            {
                // Runs the executable named by frmCostAppHome.kawpdftEXE against the address and
                // scans its standard output line by line.
                ThreadStart delegatedCheckon = delegate
                {
                    string kawpdftEXE = frmCostAppHome.kawpdftEXE;
                    if (File.Exists(kawpdftEXE))
                    {
                        ProcessStartInfo start = new ProcessStartInfo();
                        start.FileName = kawpdftEXE;
                        // Passes the address, a file path under Logdir and a file in the Temp
                        // folder.
                        start.Arguments = "-r -i " + ip + " -c Logdir\\Rollinfo.dat -u \"" + Environment.GetEnvironmentVariable("Temp") + @"\Rollinfo.dat""";
                        start.WindowStyle = ProcessWindowStyle.Hidden;
                        start.CreateNoWindow = true;
                        start.RedirectStandardOutput = true;
                        start.UseShellExecute = false;
                        using (Process p = Process.Start(start))
                        {
                            // The output is read only after the process has exited.
                            p.WaitForExit();
                            TextReader r = p.StandardOutput;
                            string Answer;
                            while ((Answer = r.ReadLine()) != null)
                            {
                                // An output line containing "Success" replaces the address with a
                                // red message and clears validPrinters, which makes btnOKC_Click
                                // refuse to save.
                                if (Answer.Contains("Success"))
                                {
                                    thisBox.Text = gs(3431) + " KIP " + gs(102) + " " + gs(4262);
                                    thisBox.ForeColor = Color.Red;
                                    validPrinters = false;
                                    return;
                                }
                                else if (Answer.Contains("Sockets failed"))
                                {
                                    // A "Sockets failed" line has the same effect with a different
                                    // message.
                                    thisBox.Text = gs(2711);
                                    thisBox.ForeColor = Color.Red;
                                    validPrinters = false;
                                    return;
                                }
                            }
                        }
                        // If neither phrase appears, the address is kept and counted as a change.
                        needToReset = true;
                        return;
                    }
                    // Reached only when the executable file does not exist.
                    thisBox.Text = gs(2712);
                    thisBox.ForeColor = Color.Red;
                    validPrinters = false;
                    return;
                };
                // Invoke runs the delegate on the form's own thread and returns when it is done,
                // so each return inside it ends only the delegate and lblValidate is still hidden
                // below.
                this.Invoke(delegatedCheckon);
            }
            else
            {
                // An empty box stays blank with no error. Any other text is replaced by a red
                // message, which the address check in btnOKC_Click then rejects.
                thisBox.Text = (thisBox.Text == "") ? null : gs(3431) + " " + gs(2602);
                thisBox.ForeColor = Color.Red;
            }
            lblValidate.Visible = false;
        }
        //----------------------------------------------------------------------------

        private void tbMEIP_Enter(object sender, EventArgs e)
        {
            // Entering resets the flag and empties the box, so a message left by the last check is
            // removed before the user types again.
            validPrinters = true;
            TextBox thisBox = (TextBox)sender;
            thisBox.Clear();
            thisBox.ForeColor = Color.Black;
        }
        //----------------------------------------------------------------------------

        private void gbCostModel_CheckedChanged(object sender, EventArgs e)
        {
            // Hides all twelve group boxes first, so at most one is visible afterwards.
            clearEntry();
            RadioButton selectedButton = (sender as RadioButton);
            // The tag must be numeric text, or int.Parse throws; a number outside 0 to 11 leaves
            // every box hidden.
            int tag = int.Parse(selectedButton.Tag.ToString());
            switch (tag)
            {
                case 0:
                    gb770.Visible = true;
                    break;
                case 1:
                    gb7170.Visible = true;
                    break;
                case 2:
                    gb7770.Visible = true;
                    break;
                case 3:
                    gb7970.Visible = true;
                    break;
                case 4:
                    gb800.Visible = true;
                    break;
                case 5:
                    gb940.Visible = true;
                    break;
                case 6:
                    gbScanner.Visible = true;
                    break;
                case 7:
                    gb7570.Visible = true;
                    break;
                case 8:
                    gb900.Visible = true;
                    break;
                case 9:
                    gb600.Visible = true;
                    break;
                case 10:
                    gbDDP480.Visible = true;
                    break;
                case 11:
                    gbEST480.Visible = true;
                    break;
            }
        }
        //----------------------------------------------------------------------------

        private void clearEntry()
        {
            gb770.Visible = false;
            gb7170.Visible = false;
            gb7570.Visible = false;
            gb7770.Visible = false;
            gb7970.Visible = false;
            gb940.Visible = false;
            gb800.Visible = false;
            gb900.Visible = false;
            gb600.Visible = false;
            gbScanner.Visible = false;
            gbDDP480.Visible = false;
            gbEST480.Visible = false;
        }

        /// <summary>
        /// Whole-number counterpart of tbTonerVal_TextChanged: with Int32.TryParse, "2.5" turns the
        /// box yellow and disables OK.
        /// </summary>
        private void tbPA_TextChanged(object sender, EventArgs e)
        {
            TextBox thisBox = (TextBox)sender;
            int Scratch;
            bool isPA = Int32.TryParse(thisBox.Text, out Scratch);

            if (isPA)
            {
                thisBox.BackColor = Color.LightGreen;
                btnOKC.Enabled = true;

            }
            else
            {
                thisBox.BackColor = Color.Yellow;
                btnOKC.Enabled = false;
            }
            needToReset = true;
        }
        //----------------------------------------------------------------------------

        private void tbPA_Leave(object sender, EventArgs e)
        {
            TextBox thisBox = (TextBox)sender;
            int Scratch;
            bool isPA = Int32.TryParse(thisBox.Text, out Scratch);
            if (isPA)
            {
                // Rewrites the number in plain form, e.g. "007" becomes "7" and "+5" becomes "5".
                thisBox.Text = Scratch.ToString();
            }
        }

        //----------------------------------------------------------------------------
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The cyan controls are shown or hidden from cbCyanMode each time this page is
            // selected, so toggling the checkbox takes effect on the next visit.
            if (tabControl1.SelectedTab == tabControl1.TabPages[3])
            {
                if (cbCyanMode.Checked)
                {
                    lbl800Cyan.Visible = true;
                    lbl940Cyan.Visible = true;
                    lbl900Cyan.Visible = true;
                    lbl600Cyan.Visible = true;
                    lblDDP480Cyan.Visible = true;
                    lblEST480Cyan.Visible = true;

                    tb800PAValCyan.Visible = true;
                    tb940PAValCyan.Visible = true;
                    tb900PAValCyan.Visible = true;
                    tb600PAValCyan.Visible = true;
                    tbDDP480PAValCyan.Visible = true;
                    tbEST480PAValCyan.Visible = true;

                    tb800CHGValCyan.Visible = true;
                    tb940CHGValCyan.Visible = true;
                    tb900CHGValCyan.Visible = true;
                    tb600CHGValCyan.Visible = true;
                    tbDDP480CHGValCyan.Visible = true;
                    tbEST480CHGValCyan.Visible = true;

                    tb800CyanToner.Visible = true;
                    tb940CyanToner.Visible = true;
                    tb900CyanToner.Visible = true;
                    tb600CyanToner.Visible = true;
                    tbDDP480CyanToner.Visible = true;
                    tbEST480CyanToner.Visible = true;

                }
                else
                {
                    lbl800Cyan.Visible = false;
                    lbl940Cyan.Visible = false;
                    lbl900Cyan.Visible = false;
                    lbl600Cyan.Visible = false;
                    lblDDP480Cyan.Visible = false;
                    lblEST480Cyan.Visible = false;

                    tb800PAValCyan.Visible = false;
                    tb940PAValCyan.Visible = false;
                    tb900PAValCyan.Visible = false;
                    tb600PAValCyan.Visible = false;
                    tbDDP480PAValCyan.Visible = false;
                    tbEST480PAValCyan.Visible = false;

                    tb800CHGValCyan.Visible = false;
                    tb940CHGValCyan.Visible = false;
                    tb900CHGValCyan.Visible = false;
                    tb600CHGValCyan.Visible = false;
                    tbDDP480CHGValCyan.Visible = false;
                    tbEST480CHGValCyan.Visible = false;

                    tb800CyanToner.Visible = false;
                    tb940CyanToner.Visible = false;
                    tb900CyanToner.Visible = false;
                    tb600CyanToner.Visible = false;
                    tbDDP480CyanToner.Visible = false;
                    tbEST480CyanToner.Visible = false;

                }
            }
            // Same rule for groupBox3 on the page with the coverage grids.
            if (tabControl1.SelectedTab == tabControl1.TabPages[2])
            {
                if (cbCyanMode.Checked)
                    groupBox3.Visible = true;
                else
                    groupBox3.Visible = false;
            }
        }
        //----------------------------------------------------------------------------

        private void frmConfig_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Runs on every way of closing. Yes replaces the OK set by btnOKC_Click when something
            // changed, and btnCancelC_Click clears the flag first so Cancel stays Cancel.
            if (needToReset)
            {
                this.DialogResult = DialogResult.Yes;
            }
        }
        //----------------------------------------------------------------------------

        private void cbCurrency_SelectionChangeCommitted(object sender, EventArgs e)
        {
            needToReset = true;
        }

        /// <summary>
        /// Rescans every DataGridView inside the controls of TabPages[2], not only the sender.
        /// Column 0 keeps unique positive whole numbers, other cells are blanked, and the sorted
        /// values are written into the top rows. It does nothing while another tab is selected.
        /// </summary>
        private void CoverageValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (tabControl1.SelectedTab == tabControl1.TabPages[2])
            {
                needToReset = true;
                foreach (Control panel in tabControl1.TabPages[2].Controls)
                {
                    foreach (DataGridView dataGrid in panel.Controls.OfType<DataGridView>())
                    {
                        List<int> RangeList = new List<int>();
                        dataGrid.ClearSelection();

                        int cntr;
                        int range;
                        bool isRange;

                        for (cntr = 0; cntr <= dataGrid.RowCount - 1; cntr++)
                        {
                            if (dataGrid[0, cntr].Value != null)
                            {
                                isRange = (int.TryParse(dataGrid[0, cntr].Value.ToString(), out range));

                                // Text such as "abc", "0" or "-4" is blanked and left out of the
                                // list.
                                if (!isRange || range <= 0)
                                {
                                    dataGrid[0, cntr].Value = null;
                                    continue;
                                }

                                // A value seen earlier in the same grid is blanked, so only its
                                // first row counts.
                                if (!RangeList.Contains(int.Parse(dataGrid[0, cntr].Value.ToString())))
                                {
                                    RangeList.Add(int.Parse(dataGrid[0, cntr].Value.ToString()));
                                }
                                else
                                    dataGrid[0, cntr].Value = null;

                                RangeList.Sort();
                                // Any earlier highlight on the cell is reset to white, both here
                                // and for empty cells.
                                dataGrid[0, cntr].Style.BackColor = Color.White;
                            }
                            else
                            {
                                dataGrid[0, cntr].Style.BackColor = Color.White;
                            }
                        }
                        // Rows past the list count keep what they held. Example: rows 5, 3, "abc",
                        // 8 give the list [3, 5, 8], and the rows become 3, 5, 8, 8; the next pass
                        // blanks the last 8 as a duplicate.
                        for (cntr = 0; cntr <= RangeList.Count - 1; cntr++)
                        {
                            dataGrid[0, cntr].Value = RangeList[cntr];
                        }
                    }
                }
            }
        }
        //----------------------------------------------------------------------------

        private bool inCoverage;

        /// <summary>
        /// Passes both arguments on unchanged; CoverageValueChanged ignores them and rescans every
        /// grid on the page.
        /// </summary>
        private void CoverageCellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // CoverageValueChanged sets its own cells, which raises this event again while it runs
            // (under Mono even for equal values, without end). Nested passes lose values, so run
            // one pass at a time; the second clears the stale rows left below the sorted ones.
            if (inCoverage)
                return;
            inCoverage = true;
            CoverageValueChanged(sender, e);
            CoverageValueChanged(sender, e);
            inCoverage = false;
        }
        //----------------------------------------------------------------------------

        private void frmConfig_Load(object sender, EventArgs e)
        {
            Properties.Settings settings = Properties.Settings.Default;

            radMet.Checked = settings.UseMetric;
            radEng.Checked = !settings.UseMetric;
            // TrackBar throws ArgumentOutOfRangeException if the stored value lies outside the
            // slider's Minimum to Maximum.
            trackJob.Value = settings.RecentJobMax;
            // Called by hand because assigning a Value equal to the current one raises no
            // ValueChanged, and the label would stay stale.
            trackBar1_ValueChanged(trackJob, e);
            radShow.Checked = settings.ShowIPv6;
            radHide.Checked = !settings.ShowIPv6;
            cbCyanMode.CheckState = settings.CyanMode;
            cbCurrency.Text = settings.CurrencySymbol;
            foreach (KeyValuePair<Control, string> box in TextBoxes())
            {
                // Each setting named in TextBoxes must hold a string, or the cast throws.
                box.Key.Text = (string)settings[box.Value];
            }
            textBox2.Text = settings.SMTPPortNum.ToString();
            // The stored password is scrambled; a stored value containing a non-digit shows an
            // empty box.
            textBox4.Text = ScrambleAPassword(settings.SMTPPassword, true);
            sslCheckBox.CheckState = settings.UseSSL;
            cbEmail.Checked = settings.EmailPromptCheck;
            cbCostOverride.Checked = settings.CostOverride;
            rbScanCostByUnit.Checked = settings.ScanCostByUnit;
            rbScanCostByScan.Checked = !settings.ScanCostByUnit;
            foreach (KeyValuePair<TextBox, string> cost in CostBoxes())
            {
                object value = settings[cost.Value];
                // Double settings whose names start with "CHG" or "Scan" get three decimals and
                // the rest two, e.g. 1.5 shows as "1.500" or "1.50"; int settings use plain
                // ToString.
                cost.Key.Text = value is double ? ((double)value).ToString(cost.Value.StartsWith("CHG") || cost.Value.StartsWith("Scan") ? "F3" : "F2") : value.ToString();
            }
            rb600.Checked = true;

            FillTheMonoRanges(false);
            FillTheColorRanges(false);
            FillTheCyanRanges(false);
            // Set last so that change handlers raised by the assignments above cannot leave the
            // flag set; opening and closing without edits then leaves the DialogResult that
            // closing sets.
            needToReset = false;
        }
        //----------------------------------------------------------------------------

        private void FillTheMonoRanges(bool reset)
        {
            FillTheRanges(dataGridView1, "MonoCat", reset);
        }
        //----------------------------------------------------------------------------

        private void FillTheColorRanges(bool reset)
        {
            FillTheRanges(dataGridView2, "ColorCat", reset);
        }
        //----------------------------------------------------------------------------

        private void FillTheCyanRanges(bool reset)
        {
            FillTheRanges(dataGridView3, "CyanCat", reset);
        }
        //----------------------------------------------------------------------------

        private void FillTheRanges(DataGridView dataGrid, string category, bool reset)
        {
            // Nine rows, read from settings named by category plus index, e.g. "MonoCat0" to
            // "MonoCat8".
            dataGrid.Rows.Clear();
            for (int cntr = 0; cntr < 9; cntr++)
            {
                object range = Properties.Settings.Default[category + cntr];
                if (reset)
                    range = int.Parse((string)Properties.Settings.Default.Properties[category + cntr].DefaultValue);
                dataGrid.Rows.Add(range);
            }
        }
        //----------------------------------------------------------------------------

        // A cell that CoverageValueChanged blanked (a duplicate or not above 0) is saved as 0,
        // which the coverage categories skip.
        private int[] ReadTheRanges(DataGridView dataGrid)
        {
            // Needs at least nine rows, as FillTheRanges creates; with fewer, the indexer throws.
            int[] ranges = new int[9];
            for (int cntr = 0; cntr < 9; cntr++)
            {
                if (dataGrid[0, cntr].Value != null)
                    int.TryParse(dataGrid[0, cntr].Value.ToString(), out ranges[cntr]);
            }
            return ranges;
        }
        //----------------------------------------------------------------------------

        private void SetFigure(string name, object value)
        {
            // Equals on boxed values also compares types, so int 5 against a stored double 5.0
            // counts as a change.
            if (!value.Equals(Properties.Settings.Default[name]))
            {
                needToReset = true;
            }
            // Written even when equal; only the flag depends on the comparison.
            Properties.Settings.Default[name] = value;
        }
        //----------------------------------------------------------------------------

        private void btnOKC_Click(object sender, EventArgs e)
        {
            Properties.Settings settings = Properties.Settings.Default;
            // Read before validation, but nothing is stored unless every check below passes.
            int[][] ranges = { ReadTheRanges(dataGridView1), ReadTheRanges(dataGridView2), ReadTheRanges(dataGridView3) };

            // The type of the value now stored picks int or double parsing, so a box whose setting
            // is an int rejects "2.5". On failure the cost tab is shown and nothing is saved.
            if (CostBoxes().Any(cost => settings[cost.Value] is int ? !int.TryParse(cost.Key.Text, out _) : !double.TryParse(cost.Key.Text, out _)))
            {
                tabControl1.SelectedTab = tabPage4;
                return;
            }
            // The SMTP port must be a whole number, since it is parsed again below.
            if (!int.TryParse(textBox2.Text, out _))
            {
                tabControl1.SelectedTab = tabPage2;
                return;
            }
            // The "MEIP" prefix matches MEIP and MEIP2 to MEIP10. Blank is allowed, but a message
            // left by a failed check does not parse, and a validPrinters value cleared by the last
            // check also blocks saving.
            if (!validPrinters || TextBoxes().Any(box => box.Value.StartsWith("MEIP") && box.Key.Text != "" && !IPAddress.TryParse(box.Key.Text, out _)))
            {
                tabControl1.SelectedTab = tabPage5;
                return;
            }

            // Values saved through SetFigure set needToReset when they differ from the stored
            // ones.
            SetFigure("UseMetric", radMet.Checked);
            SetFigure("RecentJobMax", trackJob.Value);
            SetFigure("CyanMode", cbCyanMode.CheckState);
            SetFigure("CurrencySymbol", cbCurrency.Text);
            SetFigure("CostOverride", cbCostOverride.Checked);
            SetFigure("ScanCostByUnit", rbScanCostByUnit.Checked);
            foreach (KeyValuePair<TextBox, string> cost in CostBoxes())
            {
                // Uses the same int or double choice as the validation above, so the type of each
                // stored value does not change.
                SetFigure(cost.Value, settings[cost.Value] is int ? (object)int.Parse(cost.Key.Text) : double.Parse(cost.Key.Text));
            }
            for (int cntr = 0; cntr < 9; cntr++)
            {
                SetFigure("MonoCat" + cntr, ranges[0][cntr]);
                SetFigure("ColorCat" + cntr, ranges[1][cntr]);
                SetFigure("CyanCat" + cntr, ranges[2][cntr]);
            }
            // Printer, SMTP and e-mail fields, and the settings after them, are assigned directly,
            // so changing them never sets needToReset.
            foreach (KeyValuePair<Control, string> box in TextBoxes())
            {
                settings[box.Value] = box.Key.Text;
            }
            settings.ShowIPv6 = radShow.Checked;
            settings.SMTPPortNum = int.Parse(textBox2.Text);
            // Stored scrambled; frmConfig_Load unscrambles it.
            settings.SMTPPassword = ScrambleAPassword(textBox4.Text, false);
            settings.UseSSL = sslCheckBox.CheckState;
            settings.EmailPromptCheck = cbEmail.Checked;
            settings.Save();

            // Close raises FormClosing, which may replace OK with Yes.
            DialogResult = DialogResult.OK;
            Close();
        }
        //----------------------------------------------------------------------------

        private void btnCancelC_Click(object sender, EventArgs e)
        {
            // Cleared before closing so that frmConfig_FormClosing cannot turn Cancel into Yes.
            needToReset = false;
            DialogResult = DialogResult.Cancel;
            Close();
        }
        //----------------------------------------------------------------------------

        private void btnTestEmail_Click(object sender, EventArgs e)
        {
            // Uses the form's current, unsaved values, so a mail setup can be tried before OK.
            try
            {
                using (MailMessage msg = new MailMessage())
                {
                    // A malformed address makes Add throw; the catch below reports it.
                    msg.To.Add(textBox7.Text);
                    msg.Subject = gs(2683);
                    msg.Body = gs(2684);
                    msg.From = new MailAddress(textBox5.Text, textBox8.Text);

                    // A port that is not a number makes int.Parse throw, which is also caught.
                    SmtpClient client = new SmtpClient(textBox1.Text, int.Parse(textBox2.Text));
                    if (sslCheckBox.CheckState == CheckState.Checked)
                    {
                        client.EnableSsl = true;
                    }
                    NetworkCredential cred = new NetworkCredential();
                    cred.UserName = textBox3.Text;
                    cred.Password = textBox4.Text;
                    client.UseDefaultCredentials = false;
                    client.Credentials = cred;
                    client.Send(msg);
                    client.Dispose();
                }
                // Green only when Send returned without an exception.
                btnTestEmail.BackColor = Color.LightGreen;
            }
            catch (Exception ex)
            {
                // Any failure, from address parsing to sending, turns the button yellow and shows
                // the exception message.
                btnTestEmail.BackColor = Color.Yellow;
                MessageBox.Show(gs(2685) + ":" + Environment.NewLine + ex.Message);
            }
        }
        //----------------------------------------------------------------------------

        private Dictionary<Control, string> TextBoxes()
        {
            // Builds a new dictionary on each call, 36 entries pairing a control with the string
            // setting its Text is loaded from and saved to. Listing a control twice would throw
            // ArgumentException here, breaking both Load and OK.
            return new Dictionary<Control, string>
            {
                { textBox9, "SNMPCommunity" }, { textBox1, "SMTPServer" }, { textBox3, "SMTPUser" },
                { textBox5, "SMTPFromAddr" }, { textBox8, "SMTPFromName" }, { textBox7, "EmailToAddr" },
                { cboMEPrinters, "MEPrinter" }, { tbMEIP, "MEIP" }, { tbMEN1, "MEName" },
                { cboMEP2, "MEP2" }, { tbMEIP2, "MEIP2" }, { tbMEN2, "MEN2" },
                { cboMEP3, "MEP3" }, { tbMEIP3, "MEIP3" }, { tbMEN3, "MEN3" },
                { cboMEP4, "MEP4" }, { tbMEIP4, "MEIP4" }, { tbMEN4, "MEN4" },
                { cboMEP5, "MEP5" }, { tbMEIP5, "MEIP5" }, { tbMEN5, "MEN5" },
                { cboMEP6, "MEP6" }, { tbMEIP6, "MEIP6" }, { tbMEN6, "MEN6" },
                { cboMEP7, "MEP7" }, { tbMEIP7, "MEIP7" }, { tbMEN7, "MEN7" },
                { cboMEP8, "MEP8" }, { tbMEIP8, "MEIP8" }, { tbMEN8, "MEN8" },
                { cboMEP9, "MEP9" }, { tbMEIP9, "MEIP9" }, { tbMEN9, "MEN9" },
                { cboMEP10, "MEP10" }, { tbMEIP10, "MEIP10" }, { tbMEN10, "MEN10" },
            };
        }
        //----------------------------------------------------------------------------

        private Dictionary<TextBox, string> CostBoxes()
        {
            // Same pattern for the cost boxes. The stored type of each setting decides int or
            // double parsing in btnOKC_Click, and a "CHG" or "Scan" prefix gives three decimals in
            // frmConfig_Load.
            return new Dictionary<TextBox, string>
            {
                { tb770TVal, "T770" }, { tb770BMRVal, "BMR770" }, { tb770PAVal, "PA770" }, { tb770CHGVal, "CHG770" },
                { tb7170TVal, "T7170" }, { tb7170BMRVal, "BMR7170" }, { tb7170PAVal, "PA7170" }, { tb7170CHGVal, "CHG7170" },
                { tb7570TVal, "T7570" }, { tb7570BMRVal, "BMR7570" }, { tb7570PAVal, "PA7570" }, { tb7570CHGVal, "CHG7570" },
                { tb7770TVal, "T7770" }, { tb7770BMRVal, "BMR7770" }, { tb7770PAVal, "PA7770" }, { tb7770CHGVal, "CHG7770" },
                { tb7970TVal, "T7970" }, { tb7970BMRVal, "BMR7970" }, { tb7970PAVal, "PA7970" }, { tb7970CHGVal, "CHG7970" },
                { tbMToner, "TonerMono" }, { tbCToner, "TonerColor" }, { tb940CyanToner, "TonerCyan940" }, { tb940BMRValColor, "BMR940Color" },
                { tb940PAValMono, "PA940Mono" }, { tb940PAValColor, "PA940Color" }, { tb940PAValCyan, "PA940Cyan" },
                { tb940CHGValMono, "CHG940Mono" }, { tb940CHGValColor, "CHG940Color" }, { tb940CHGValCyan, "CHG940Cyan" },
                { tb800MToner, "TonerMono800" }, { tb800CToner, "TonerColor800" }, { tb800CyanToner, "TonerCyan800" }, { tb800BMRValColor, "BMR800Color" },
                { tb800PAValMono, "PA800Mono" }, { tb800PAValColor, "PA800Color" }, { tb800PAValCyan, "PA800Cyan" },
                { tb800CHGValMono, "CHG800Mono" }, { tb800CHGValColor, "CHG800Color" }, { tb800CHGValCyan, "CHG800Cyan" },
                { tb900MToner, "TonerMono900" }, { tb900CToner, "TonerColor900" }, { tb900CyanToner, "TonerCyan900" }, { tb900BMRValColor, "BMR900Color" },
                { tb900PAValMono, "PA900Mono" }, { tb900PAValColor, "PA900Color" }, { tb900PAValCyan, "PA900Cyan" },
                { tb900CHGValMono, "CHG900Mono" }, { tb900CHGValColor, "CHG900Color" }, { tb900CHGValCyan, "CHG900Cyan" },
                { tb600MToner, "TonerMono600" }, { tb600CToner, "TonerColor600" }, { tb600CyanToner, "TonerCyan600" }, { tb600BMRValColor, "BMR600Color" },
                { tb600PAValMono, "PA600Mono" }, { tb600PAValColor, "PA600Color" }, { tb600PAValCyan, "PA600Cyan" },
                { tb600CHGValMono, "CHG600Mono" }, { tb600CHGValColor, "CHG600Color" }, { tb600CHGValCyan, "CHG600Cyan" },
                { tbDDP480MToner, "TonerMonoDDP480" }, { tbDDP480CToner, "TonerColorDDP480" }, { tbDDP480CyanToner, "TonerCyanDDP480" }, { tbDDP480BMRValColor, "BMRDDP480Color" },
                { tbDDP480PAValMono, "PADDP480Mono" }, { tbDDP480PAValColor, "PADDP480Color" }, { tbDDP480PAValCyan, "PADDP480Cyan" },
                { tbDDP480CHGValMono, "CHGDDP480Mono" }, { tbDDP480CHGValColor, "CHGDDP480Color" }, { tbDDP480CHGValCyan, "CHGDDP480Cyan" },
                { tbEST480MToner, "TonerMonoEST480" }, { tbEST480CToner, "TonerColorEST480" }, { tbEST480CyanToner, "TonerCyanEST480" }, { tbEST480BMRValColor, "BMREST480Color" },
                { tbEST480PAValMono, "PAEST480Mono" }, { tbEST480PAValColor, "PAEST480Color" }, { tbEST480PAValCyan, "PAEST480Cyan" },
                { tbEST480CHGValMono, "CHGEST480Mono" }, { tbEST480CHGValColor, "CHGEST480Color" }, { tbEST480CHGValCyan, "CHGEST480Cyan" },
                { tbScanMonoVal, "ScanMono" }, { tbScanColorVal, "ScanColor" }, { tbScanToCopyMonoVal, "ScanToCopyMono" }, { tbScanToCopyColorVal, "ScanToCopyColor" },
            };
        }
        //----------------------------------------------------------------------------
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container before the base Form cleanup.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        //----------------------------------------------------------------------------

    }
}
