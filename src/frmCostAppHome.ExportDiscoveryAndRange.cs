/*
 * Handles the home form's data export, printer discovery over UDP, chart and view-mode toggles,
 * date-range selection and shutdown. The export handler copies whichever table scanmode selects
 * into a header-plus-rows object array and passes it to Export.ExportToExcel. Two endless listener
 * loops, one on v4Server and one on v6Server, read datagrams and pull a length-prefixed text value
 * out at computed offsets. They hand matching values to SetText or Set6Text through Invoke, so
 * cbPrinterIP is changed only on its own thread. The view toggles flip scanmode and swap the
 * grid's DataSource, and the export later reads that same flag.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Threading;
using System.Data.OleDb;
using System.Text;
using System.Data;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace ELVELIA
{
    public partial class frmCostAppHome : Form
    {
        /// <summary>
        /// Export the datatable to an Excel spreadsheet.
        /// </summary>
        private void exportDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            //Export to Excel
            try
            {
                // r and c are 1-based row and column cursors shared by the whole handler. While r
                // == 1 the header row has not been written yet, so headers go in only while the
                // first DataRow is processed, and an empty table yields an array with no header at
                // all.
                int r = 1, c = 1;

                if (scanmode)
                {
                    // One row is added for the header, and the extra column stays null. Columns 46
                    // to 49 (1-based) are skipped by the jump below, so those cells stay null as
                    // well.
                    var formattedScanData = new object[scandata.Rows.Count + 1, scandata.Columns.Count + 1];

                    foreach (DataRow dr in scandata.Select())
                    {
                        for (; c - 1 <= dr.ItemArray.GetUpperBound(0); c++)
                        {
                            if (r == 1)
                            {
                                // The inner pass writes every column name into row 0. It uses the
                                // same 46-to-50 jump, so headers and values stay aligned.
                                for (; c - 1 <= dr.ItemArray.GetUpperBound(0); c++)
                                {
                                    // Example: after 1-based column 45 is written, c becomes 46
                                    // and is moved to 50. The next cell written is index 49, and
                                    // indices 45 to 48 stay empty in every row. With fewer than 50
                                    // columns the loop ends at that point.
                                    if (c == 46)
                                    {
                                        c = 50;
                                    }
                                    formattedScanData[r - 1, c - 1] = scandata.Columns[c - 1].ColumnName;
                                }
                                // After the header pass c is reset and r advanced. The outer loop
                                // then writes this same DataRow's first value into array row 1, so
                                // the first data row is not lost.
                                c = 1;
                                r++;
                            }

                            if (c == 46)
                            {
                                c = 50;
                            }

                            //Put the column at the correct position in the table
                            formattedScanData[r - 1, c - 1] = dr.ItemArray[c - 1];
                        }
                        // Reset for the next DataRow, which lands one array row lower.
                        c = 1;
                        r++;
                    }

                    Export.ExportToExcel(ref formattedScanData);
                }
                else
                {
                    // The same layout rules as the scan branch, applied to printdata.
                    var formattedData = new object[printdata.Rows.Count + 1, printdata.Columns.Count + 1];

                    foreach (DataRow dr in printdata.Select())
                    {
                        for (; c - 1 <= dr.ItemArray.GetUpperBound(0); c++)
                        {
                            if (r == 1)
                            {
                                for (; c - 1 <= dr.ItemArray.GetUpperBound(0); c++)
                                {
                                    if (c == 46)
                                    {
                                        c = 50;
                                    }
                                    formattedData[r - 1, c - 1] = printdata.Columns[c - 1].ColumnName;
                                }
                                c = 1;
                                r++;
                            }

                            if (c == 46)
                            {
                                c = 50;
                            }

                            //Put the column at the correct position in the table
                            formattedData[r - 1, c - 1] = dr.ItemArray[c - 1];
                        }
                        c = 1;
                        r++;
                    }

                    // When cyanmode is false, the header cell at index 34 (the 35th column) is
                    // relabelled after all rows are copied.
                    if (cyanmode == false)
                    {
                        formattedData[0, 34] = "Color/Mono";
                    }

                    Export.ExportToExcel(ref formattedData);
                }
            }
            catch
            {
                // Any failure while copying or exporting ends in this single message box.
                MessageBox.Show(gs(2700));
            }
        }

        /// <summary>
        /// Opens the simple report dialog.
        /// </summary>
        private void SimpleReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The combo's current item collection is passed to the dialog. ShowDialog is modal, so
            // the handler waits until the dialog closes.
            Form5 sub2 = new Form5(this.cbPrinterIP.Items);
            sub2.ShowDialog();
            sub2 = null;
        }

        //automatic IP search based on broadcasting

        private void _v4Listener()
        {
            byte[] buf = new byte[1024];
            // Bind sits outside the try. A bind failure therefore leaves the method, while receive
            // and parse errors inside the loop are ignored.
            v4Server.EnableBroadcast = true;
            v4Server.Bind(v4Endpoint);
            while (true)
            {
                try
                {
                    // Cleared first, so no bytes of an earlier, longer datagram are read with a shorter one.
                    Array.Clear(buf, 0, buf.Length);
                    // ReceiveFrom overwrites v4Endpoint with the sender's endpoint. That endpoint
                    // is appended to the text handed to SetText and is reused as the ref target on
                    // the next receive.
                    v4Server.ReceiveFrom(buf, ref v4Endpoint);
                    Console.WriteLine(v4Endpoint.ToString());
                    int oidLength, valueLength, valueStart;
                    int name_offset;
                    // Offsets come from the datagram itself. Byte 6 gives a variable skip, the
                    // byte at 23 plus that skip gives a second length, and the byte two past that
                    // gives the value length. Example: if buf[6]=6, oidLength is read from
                    // buf[29]; if that byte is 10, valueLength comes from buf[41] and the value
                    // starts at 42.
                    name_offset = Convert.ToInt16(buf[6]);
                    oidLength = Convert.ToInt16(buf[23 + name_offset]);
                    valueLength = Convert.ToInt16(buf[25 + name_offset + oidLength]);

                    valueStart = 26 + name_offset + oidLength;
                    // Only values that contain the fixed marker string are forwarded. Offsets that
                    // run past the buffer throw, the empty catch swallows the error, and the loop
                    // waits for the next datagram.
                    if (Encoding.ASCII.GetString(buf, valueStart, valueLength).Contains("MFG:KIP"))
                    {
                        // Invoke blocks this thread until SetText has run on the thread that owns
                        // the combo box, as Windows Forms requires for control access.
                        this.cbPrinterIP.Invoke(new SetTextCallback(SetText), new object[] { Encoding.ASCII.GetString(buf, valueStart, valueLength) + v4Endpoint });
                    }
                }
                catch (Exception)
                { }
            }
        }

        private void _v6Listener(object o)
        {
            // The bind endpoint arrives as the object argument and then serves as the ref target
            // that each ReceiveFrom overwrites with the sender. The offset parsing matches
            // _v4Listener.
            EndPoint v6Endpoint = (EndPoint)o;

            byte[] buf = new byte[1024];
            v6Server.EnableBroadcast = true;
            v6Server.Bind(v6Endpoint);
            while (true)
            {
                try
                {
                    // Cleared first, so no bytes of an earlier, longer datagram are read with a shorter one.
                    Array.Clear(buf, 0, buf.Length);
                    v6Server.ReceiveFrom(buf, ref v6Endpoint);
                    int oidLength, valueLength, valueStart;
                    int name_offset;
                    name_offset = Convert.ToInt16(buf[6]);
                    oidLength = Convert.ToInt16(buf[23 + name_offset]);
                    valueLength = Convert.ToInt16(buf[25 + name_offset + oidLength]);

                    valueStart = 26 + name_offset + oidLength;

                    if (Encoding.ASCII.GetString(buf, valueStart, valueLength).Contains("MFG:KIP"))
                    {
                        // Set6Text depends on the text form of the appended endpoint, which for
                        // IPv6 wraps the address in square brackets.
                        this.cbPrinterIP.Invoke(new SetTextCallback(Set6Text), new object[] { Encoding.ASCII.GetString(buf, valueStart, valueLength) + v6Endpoint });
                    }
                }
                catch (Exception)
                { }
            }
        }

        /// <summary>
        /// Returns the first IPv6 unicast address on the first interface that is up and supports
        /// IPv6, in enumeration order. Only the address family is checked, so the address can be of
        /// any scope. Returns null when none is found or the enumeration throws.
        /// </summary>
        private IPAddress GetV6Adapter()
        {
            IPAddress v6GlobalAddress = null;

            try
            {
                foreach (NetworkInterface iface in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (iface.OperationalStatus == OperationalStatus.Up && iface.Supports(NetworkInterfaceComponent.IPv6))
                    {
                        foreach (UnicastIPAddressInformation unicastAddress in iface.GetIPProperties().UnicastAddresses)
                        {
                            if (unicastAddress.Address.AddressFamily == AddressFamily.InterNetworkV6)
                            {
                                v6GlobalAddress = (unicastAddress.Address);
                                return (v6GlobalAddress);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                v6GlobalAddress = null;
            }

            return (v6GlobalAddress);
        }


        private void SetText(string someText)
        {
            // Runs through Invoke from _v4Listener. It resets the combo text first, then either
            // adds one discovered entry or, for text that Utilities.IsNullOrEmpty rejects, lists
            // the saved printer slots.
            this.cbPrinterIP.Text = "[" + gs(2520) + "]";

            if (!Utilities.IsNullOrEmpty(someText))
            {
                // Builds "model - address" from semicolon-separated fields. Field 2 is taken after
                // its first colon, upper-cased, and stripped of any leading run of K, I, P and
                // space characters, because TrimStart takes a character set, not a prefix. Field 4
                // is taken up to its first colon. Example: field 2 "X:kip 123" gives "123", and
                // field 4 "host:161" gives "host".
                this.cbPrinterIP.Items.Add(someText.Split(';')[2].Split(':')[1].ToUpper().TrimStart("KIP ".ToCharArray()) + "   -   " + someText.Split(';')[4].Split(':')[0]);

                // Selects the first item, which is the new entry only if the list was empty
                // before.
                this.cbPrinterIP.SelectedIndex = 0;
            }
            else
            {
                // Each saved slot, checked from 1 to 10, is listed only when both its address and
                // printer settings are non-empty; the name setting may be empty. Empty slots are
                // skipped, and later ones are still listed.
                if (!string.IsNullOrEmpty(ELVELIA.Properties.Settings.Default.MEIP) && !string.IsNullOrEmpty(ELVELIA.Properties.Settings.Default.MEPrinter))
                {
                    this.cbPrinterIP.Items.Add(ELVELIA.Properties.Settings.Default.MEPrinter + "   -   " + ELVELIA.Properties.Settings.Default.MEIP + "   -   " + ELVELIA.Properties.Settings.Default.MEName);
                }
                if (!string.IsNullOrEmpty(ELVELIA.Properties.Settings.Default.MEIP2) && !string.IsNullOrEmpty(ELVELIA.Properties.Settings.Default.MEP2))
                {
                    this.cbPrinterIP.Items.Add(ELVELIA.Properties.Settings.Default.MEP2 + "   -   " + ELVELIA.Properties.Settings.Default.MEIP2 + "   -   " + ELVELIA.Properties.Settings.Default.MEN2);
                }
                if (!string.IsNullOrEmpty(ELVELIA.Properties.Settings.Default.MEIP3) && !string.IsNullOrEmpty(ELVELIA.Properties.Settings.Default.MEP3))
                {
                    this.cbPrinterIP.Items.Add(ELVELIA.Properties.Settings.Default.MEP3 + "   -   " + ELVELIA.Properties.Settings.Default.MEIP3 + "   -   " + ELVELIA.Properties.Settings.Default.MEN3);
                }
                if (!string.IsNullOrEmpty(ELVELIA.Properties.Settings.Default.MEIP4) && !string.IsNullOrEmpty(ELVELIA.Properties.Settings.Default.MEP4))
                {
                    this.cbPrinterIP.Items.Add(ELVELIA.Properties.Settings.Default.MEP4 + "   -   " + ELVELIA.Properties.Settings.Default.MEIP4 + "   -   " + ELVELIA.Properties.Settings.Default.MEN4);
                }
                if (!string.IsNullOrEmpty(ELVELIA.Properties.Settings.Default.MEIP5) && !string.IsNullOrEmpty(ELVELIA.Properties.Settings.Default.MEP5))
                {
                    this.cbPrinterIP.Items.Add(ELVELIA.Properties.Settings.Default.MEP5 + "   -   " + ELVELIA.Properties.Settings.Default.MEIP5 + "   -   " + ELVELIA.Properties.Settings.Default.MEN5);
                }
                if (!string.IsNullOrEmpty(ELVELIA.Properties.Settings.Default.MEIP6) && !string.IsNullOrEmpty(ELVELIA.Properties.Settings.Default.MEP6))
                {
                    this.cbPrinterIP.Items.Add(ELVELIA.Properties.Settings.Default.MEP6 + "   -   " + ELVELIA.Properties.Settings.Default.MEIP6 + "   -   " + ELVELIA.Properties.Settings.Default.MEN6);
                }
                if (!string.IsNullOrEmpty(ELVELIA.Properties.Settings.Default.MEIP7) && !string.IsNullOrEmpty(ELVELIA.Properties.Settings.Default.MEP7))
                {
                    this.cbPrinterIP.Items.Add(ELVELIA.Properties.Settings.Default.MEP7 + "   -   " + ELVELIA.Properties.Settings.Default.MEIP7 + "   -   " + ELVELIA.Properties.Settings.Default.MEN7);
                }
                if (!string.IsNullOrEmpty(ELVELIA.Properties.Settings.Default.MEIP8) && !string.IsNullOrEmpty(ELVELIA.Properties.Settings.Default.MEP8))
                {
                    this.cbPrinterIP.Items.Add(ELVELIA.Properties.Settings.Default.MEP8 + "   -   " + ELVELIA.Properties.Settings.Default.MEIP8 + "   -   " + ELVELIA.Properties.Settings.Default.MEN8);
                }
                if (!string.IsNullOrEmpty(ELVELIA.Properties.Settings.Default.MEIP9) && !string.IsNullOrEmpty(ELVELIA.Properties.Settings.Default.MEP9))
                {
                    this.cbPrinterIP.Items.Add(ELVELIA.Properties.Settings.Default.MEP9 + "   -   " + ELVELIA.Properties.Settings.Default.MEIP9 + "   -   " + ELVELIA.Properties.Settings.Default.MEN9);
                }
                if (!string.IsNullOrEmpty(ELVELIA.Properties.Settings.Default.MEIP10) && !string.IsNullOrEmpty(ELVELIA.Properties.Settings.Default.MEP10))
                {
                    this.cbPrinterIP.Items.Add(ELVELIA.Properties.Settings.Default.MEP10 + "   -   " + ELVELIA.Properties.Settings.Default.MEIP10 + "   -   " + ELVELIA.Properties.Settings.Default.MEN10);
                }
            }

            // Both controls are enabled on either path.
            this.cbPrinterIP.Enabled = true;
            this.btnPullInfo.Enabled = true;
        }

        private void Set6Text(string someText)
        {
            if (!Utilities.IsNullOrEmpty(someText))
            {
                // Only appends to the list and leaves the combo text, selection and enabled state
                // alone. The address is the text between the square brackets of the appended
                // endpoint, so "[addr]:161" gives "addr".
                this.cbPrinterIP.Items.Add(someText.Split(';')[2].Split(':')[1].ToUpper().TrimStart("KIP ".ToCharArray()) + "   -   " + someText.Split('[')[1].Split(']')[0]);
            }
        }

        #region Scan Summary mode - Chart Displays -

        /// <summary>
        /// Shows the first scan chart at full panel size.
        /// </summary>
        private void btntfsChart_Click(object sender, EventArgs e)
        {
            // Shows the chart and grows panelScanSum to fill panel2A. Clicking the chart itself
            // hides it and restores the fixed size.
            tfsChart.Visible = true;
            panelScanSum.Width = this.panel2A.Width;
            panelScanSum.Height = this.panel2A.Height;
        }

        private void tfsChart_Click(object sender, EventArgs e)
        {
            // All three chart click handlers restore the same 775 by 467 size.
            panelScanSum.Width = 775;
            panelScanSum.Height = 467;
            tfsChart.Visible = false;
        }
        private void tfsChartB_Click(object sender, EventArgs e)
        {
            panelScanSum.Width = 775;
            panelScanSum.Height = 467;
            tfsChartB.Visible = false;
        }
        private void tfsChartC_Click(object sender, EventArgs e)
        {
            panelScanSum.Width = 775;
            panelScanSum.Height = 467;
            tfsChartC.Visible = false;

        } 
        /// <summary>
        /// Same as btntfsChart_Click, for the second chart.
        /// </summary>
        private void btntfsChartB_Click(object sender, EventArgs e)
        {
            tfsChartB.Visible = true;
            panelScanSum.Width = this.panel2A.Width;
            panelScanSum.Height = this.panel2A.Height;
        }
        private void btntfsChartC_Click(object sender, EventArgs e)
        {
            tfsChartC.Visible = true;
            panelScanSum.Width = this.panel2A.Width;
            panelScanSum.Height = this.panel2A.Height;
        }

        #endregion

        #region Viewing mode Toggles

        /// <summary>
        /// Sets us to scan view mode.
        /// </summary>
        private void toolStripButton8_Click(object sender, EventArgs e)
        {
            // Returns early when scan mode is already on, so panels and colors are not rebuilt.
            if (scanmode) { return; }

            TurnOffAllPanels();

            // The export handler reads scanmode to choose scandata over printdata.
            scanmode = true;

            // print_mode is set to 1 by both toggles and reset to 0 by Recalculate.
            print_mode = 1;

            lblHeader.Text = gs(2677);

            panelScanSum.Visible = true;
            panel2A.Visible = false;

            // These two buttons are enabled only in usage mode.
            toolStripButton3.Enabled = false;
            toolStripButton4.Enabled = false;

            toolStripButton8.BackColor = Color.FromArgb(194, 224, 255);
            toolStripButton8.ForeColor = SystemColors.ControlText;
            toolStripButton9.BackColor = SystemColors.Control;
            toolStripButton9.ForeColor = SystemColors.GrayText;
            // The recent-files grid shows ScanFiles here and Files in usage mode.
            dgvRecentJobFiles.DataSource = ScanFiles;
            panel2.Visible = true;
        }

        /// <summary>
        /// Sets us to usage viewing mode.
        /// </summary>
        private void toolStripButton9_Click(object sender, EventArgs e)
        {
            // Mirror of the scan toggle. It returns early when usage mode is already on.
            if (scanmode == false) { return; }

            TurnOffAllPanels();

            scanmode = false;

            print_mode = 1;

            lblHeader.Text = gs(2719);

            panel2A.Visible = true;
            panelScanSum.Visible = false;

            toolStripButton3.Enabled = true;
            toolStripButton4.Enabled = true;

            toolStripButton9.BackColor = Color.FromArgb(194, 224, 255);
            toolStripButton9.ForeColor = SystemColors.ControlText;
            toolStripButton8.BackColor = SystemColors.Control;
            toolStripButton8.ForeColor = SystemColors.GrayText;
            dgvRecentJobFiles.DataSource = Files;
            panel2.Visible = true;
        }

        #endregion

        private void dateTimePicker1_ValueChanged(object sender, EventArgs e)
        {
            if (monthlymode == true)
            {
                // In monthly mode any picked date is snapped to its whole month. A mid-February
                // value in a leap year becomes the 1st, and DaysInMonth puts dateTimePicker2 on
                // the 29th. Setting Value raises this event again, but that nested pass finds day
                // 1 and changes nothing.
                dateTimePicker1.Value = new DateTime(dateTimePicker1.Value.Year, dateTimePicker1.Value.Month, 1);
                dateTimePicker2.Value = new DateTime(dateTimePicker1.Value.Year, dateTimePicker1.Value.Month, DateTime.DaysInMonth(dateTimePicker1.Value.Year, dateTimePicker1.Value.Month));
            }
        }

        /// <summary>
        /// Clears the displays and recalculates.
        /// </summary>
        private void Recalculate()
        {
            // The status label is set before the rebuild and again after it.
            lblWorking.Text = gs(2750);

            ClearTheDataGrids();

            TurnOffAllPanels();

            chart1.Visible = false;
            chart2.Visible = false;
            chart3.Visible = false;
            chart1.Titles.Clear();
            chart2.Titles.Clear();
            chart3.Titles.Clear();

            tfsChart.Visible = false;
            tfsChartB.Visible = false;
            tfsChartC.Visible = false;
            tfsChart.Titles.Clear();
            tfsChartB.Titles.Clear();
            tfsChartC.Titles.Clear();

            // The job counter and printer address are reset before DoPage1 rebuilds the page.
            intLastJobNum = 0;
            PrinterIP = "n/a";

            print_mode = 0;

            // Invoke runs DoPage1 synchronously on the form's thread and returns only after it
            // finishes, so the final status text appears once the rebuild is done.
            this.Invoke(new ThreadStart(delegate() { DoPage1(); }));

            lblWorking.Text = gs(2511);
        }

        private void radioButtonByMonth_CheckedChanged(object sender, EventArgs e)
        {
            // monthlymode and the end-picker lock are set whether this button was checked or
            // unchecked. The dates are snapped only when it is checked.
            monthlymode = true;
            dateTimePicker2.Enabled = false;
            if (radioButtonByMonth.Checked == true)
            {
                dateTimePicker1.Value = new DateTime(dateTimePicker1.Value.Year, dateTimePicker1.Value.Month, 1);
                dateTimePicker2.Value = new DateTime(dateTimePicker1.Value.Year, dateTimePicker1.Value.Month, DateTime.DaysInMonth(dateTimePicker1.Value.Year, dateTimePicker1.Value.Month));
            }
        }

        private void radioButtonByRange_CheckedChanged(object sender, EventArgs e)
        {
            monthlymode = false;
            dateTimePicker2.Enabled = true;

            // The notice dialog appears each time range mode is checked while the ByRangeWarning
            // setting is false. '&' evaluates both sides, which gives the same result as '&&'
            // here.
            if ((radioButtonByRange.Checked == true) & (ELVELIA.Properties.Settings.Default.ByRangeWarning == false))
            {
                Form6 sub1 = new Form6();
                sub1.ShowDialog();
                sub1 = null;
            }

        }

        private void frmCostAppHome_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The four exclusive-scan settings are cleared and saved on close, so they do not
            // carry into the next run.
            ELVELIA.Properties.Settings.Default.ExclusiveScanSNPrefix = string.Empty;
            ELVELIA.Properties.Settings.Default.ExclusiveScanSN = string.Empty;
            ELVELIA.Properties.Settings.Default.ExclusiveScanModel = string.Empty;
            ELVELIA.Properties.Settings.Default.ExclusiveScanCustomer = string.Empty;
            ELVELIA.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container only on an explicit Dispose, not from a
            // finalizer, then lets the base form dispose the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
