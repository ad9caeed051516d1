/*
 * Fills the main cost form's controls with text and builds the report pages behind its toolbar
 * buttons. DoForm1Strings gives each menu, button, label and group box its text from gs, then
 * lines up a column of labels against the left edge of the grids they caption. Most report
 * handlers follow one pattern: hide the panels, show the working text, set print_mode, and have
 * ProcessData fill a DataTable held in a form field from printdata or scandata. They then bind
 * that table to a grid, set headers, number formats and alignment, show one panel, and enable the
 * print and e-mail buttons. print_mode and the filled tables stay on the form after a handler
 * returns, and the reset handler disables both buttons again and clears scanlogfound.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Net.Mail;
using ELVELIA.Properties;
using Microsoft.VisualBasic.FileIO;
using System.IO.Compression;
using SD = System.Drawing;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using System.Linq.Expressions;
using PdfSharp.Pdf.IO;
using static ELVELIA.GlobalSub;
using Bitmap = System.Drawing.Bitmap;
using Rectangle = System.Drawing.Rectangle;
using Size = System.Drawing.Size;
using Series = System.Windows.Forms.DataVisualization.Charting.Series;

namespace ELVELIA
{
    public partial class frmCostAppHome : Form
    {
        /// <summary>
        /// Only assigns text and positions, so running it again just overwrites the same
        /// properties. Every text comes from gs by number, and fixed suffixes such as a colon, a
        /// space or " %" are added here rather than taken from the returned text. Several controls
        /// share one number; for example, 2532 is used for a whole set of total labels.
        /// </summary>
        private void DoForm1Strings()
        {
            btnPrint.Text = gs(2502);
            btnEmail.Text = gs(2504);
            btnReset.Text = gs(2506);
            toolStripButton1.Text = gs(2512);
            toolStripButton1.ToolTipText = gs(2512);
            toolStripButton2.Text = gs(2522);
            toolStripButton2.ToolTipText = gs(2522);
            toolStripButton3.Text = gs(2545);
            toolStripButton3.ToolTipText = gs(2545);
            toolStripButton4.Text = gs(2551);
            toolStripButton4.ToolTipText = gs(2551);
            toolStripButton5.Text = gs(2553);
            toolStripButton5.ToolTipText = gs(2553);
            toolStripButton6.Text = gs(2658);
            toolStripButton6.ToolTipText = gs(2658);
            tsbDesc.Text = gs(2659);
            tsbDesc.ToolTipText = gs(2659);
            toolStripButton7.Text = gs(2660);
            toolStripButton7.ToolTipText = gs(2660);

            toolStripButton8.Text = gs(2662);
            toolStripButton8.ToolTipText = gs(2662);
            toolStripButton9.Text = gs(2661);
            toolStripButton9.ToolTipText = gs(2661);



            lblWorking.Text = gs(2511);

            fileToolStripMenuItem.Text = gs(2501);
            toolsToolStripMenuItem.Text = gs(2507);
            aboutToolStripMenuItem.Text = gs(2510);
            printToolStripMenuItem.Text = gs(2503);
            eMailToolStripMenuItem.Text = gs(2505);
            resetToolStripMenuItem.Text = gs(2506);
            optionsToolStripMenuItem1.Text = gs(2508);
            exportDataToolStripMenuItem.Text = gs(2657);
            versionInfoToolStripMenuItem.Text = gs(2600);

            menuStripCustomerTb.Text = gs(5461) + ": ";
            menuStripSerialTb.Text = gs(5476) + ": ";

            label2.Text = gs(2514) + ":";
            label5.Text = gs(2515);
            label6.Text = gs(2516);
            label62.Text = gs(2517) + ":";
            label63.Text = gs(5919) + " .ZIP:";
            btnPullInfo.Text = gs(2521);
            label7.Text = gs(2524);
            label8.Text = gs(2525);
            label9.Text = gs(2526);
            label10.Text = gs(2528) + " %";
            label11.Text = gs(2529);
            label12.Text = gs(2530);
            label13.Text = gs(2531);
            label85.Text = gs(2608);
            label14.Text = gs(2532);
            label82.Text = gs(2716);
            label15.Text = gs(2533);
            // Builds one caption from two gs results joined by a single space.
            lblScanCost.Text = gs(3697) + " " + gs(2578);
            lblTotalScan.Text = gs(2757);
            lblTotalScanToCopy.Text = gs(2758);
            lblScanToCopyCosts.Text = gs(2761);

            // Right-aligns each caption so it ends 4 pixels left of the grid it labels. The
            // placement reads the label's Width after its text was set above, so it must keep
            // running after the text assignments. For example, with dataGridView2.Left at 300 and
            // a label 120 wide, Left becomes 300 - 120 - 4 = 176.
            label7.Left = dataGridView2.Left - label7.Width - 4;
            label8.Left = dataGridView2.Left - label8.Width - 4;
            label9.Left = dataGridView2.Left - label9.Width - 4;
            label10.Left = dataGridView2.Left - label10.Width - 4;
            label11.Left = dataGridView2.Left - label11.Width - 4;
            label12.Left = dataGridView2.Left - label12.Width - 4;
            label13.Left = dataGridView2.Left - label13.Width - 4;
            label85.Left = dataGridView2.Left - label85.Width - 4;
            label14.Left = dataGridView2.Left - label14.Width - 4;
            label82.Left = dataGridView2.Left - label82.Width - 4;
            // label15 is measured against dataGridView7 instead of dataGridView2, because it
            // captions that grid.
            label15.Left = dataGridView7.Left - label15.Width - 4;

            // Group boxes and labels on the other report panels get their text here too, so it is
            // already in place before any panel is shown.
            groupBox1.Text = gs(2547);
            groupBox2.Text = gs(2549);
            groupBox3.Text = gs(2548);
            groupBox4.Text = gs(2550);
            groupBox6.Text = gs(2737);
            groupBox7.Text = gs(2725);
            label4.Text = gs(2532);
            label32.Text = gs(2532);
            label35.Text = gs(2532);
            label36.Text = gs(2532);

            label83.Text = gs(2532);
            label84.Text = gs(2532);
            label20.Text = gs(2555);
            label23.Text = gs(2530);
            label22.Text = gs(2531);
            label86.Text = gs(2608);
            label21.Text = gs(2532);
            label27.Text = gs(2669);
            label24.Text = gs(2530);
            label25.Text = gs(2531);
            label87.Text = gs(2608);
            label26.Text = gs(2532);
            lblDescSearch.Text = gs(2671);
            lblDescBW.Text = gs(2530);
            lblDescC.Text = gs(2531);
            lblDescCyan.Text = gs(2608);
            lblDescT.Text = gs(2532);
            label29.Text = gs(2539);
            label31.Text = gs(2578);
            label33.Text = gs(2578);
            label40.Text = gs(2601);
            label42.Text = gs(2602) + ":";
            label37.Text = gs(2603) + ":";
            label54.Text = gs(2515) + ":";
            label56.Text = gs(2516) + ":";
            label46.Text = gs(2578) + ":";
        }

        /// <summary>
        /// Returns the form to its start page: every panel is hidden, the reset work runs, and only
        /// panel1 is shown again.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e) // Reset 
        {

            TurnOffAllPanels();
            // DoResetStuff runs after the panels are hidden and before panel1 is made visible, so
            // the start page is the only panel left showing.
            DoResetStuff();
            panel1.Visible = true;
            lblHeader.Text = gs(2513);
            // Print and e-mail stay disabled until a report handler enables them again.
            btnEmail.Enabled = false;
            btnPrint.Enabled = false;
            // Clearing scanlogfound means a scan log has to be found again after the reset.
            scanlogfound = false;
        }

        /// <summary>
        /// The job billing page is built entirely by DoPage1. Unlike the other handlers, this one
        /// does not hide panels or call DoEvents itself.
        /// </summary>
        private void
            toolStripButton2_Click(object sender, EventArgs e) // job billing report
        {
            lblWorking.Text = gs(2511);
            DoPage1();
            // The buttons are enabled only after DoPage1 returns, so a failure inside it leaves
            // them in their earlier state.
            btnEmail.Enabled = true;
            btnPrint.Enabled = true;
        }

        /// <summary>
        /// Builds the category billing page. For each page type, mono (1), color (2) and cyan (3),
        /// it fills one table of totals by percent and one of totals by preset category, then binds
        /// all six tables to grids and fills the summary boxes.
        /// </summary>
        private void toolStripButton3_Click(object sender, EventArgs e) //category billing
        {
            TurnOffAllPanels();
            lblWorking.Text = gs(2511);
            // Lets the working text repaint before the long, blocking ProcessData calls run on the
            // UI thread.
            Application.DoEvents();
            // Mode 6 marks the category billing page as the current report.
            print_mode = 6;
            string currsymbol = Settings.Default.CurrencySymbol;
            // These strings go to ProcessData by ref, so their starting values are simply replaced
            // by whatever the calls write back. The cost strings start empty and are only filled
            // by GetCategoryTotals.
            string monopagestest = "a";
            string monototaltest = "b";
            string colorpagestest = "a";
            string colortotaltest = "b";
            string cyanpagestest = "a";
            string cyantotaltest = "b";
            string monocatpagestest = "a";
            string monocattotaltest = "b";
            string colorcatpagestest = "a";
            string colorcattotaltest = "b";
            string cyancatpagestest = "a";
            string cyancattotaltest = "b";
            string monocattotalcost = "";
            string colorcattotalcost = "";
            string cyancattotalcost = "";


            // Nine presets per colour mode, indexes 0 to 8, are read from settings on every click.
            // Each array is passed by ref together with the matching page type.
            int[] monocatpresets =
            {
                Settings.Default.MonoCat0, Settings.Default.MonoCat1, Settings.Default.MonoCat2,
                Settings.Default.MonoCat3, Settings.Default.MonoCat4, Settings.Default.MonoCat5,
                Settings.Default.MonoCat6, Settings.Default.MonoCat7, Settings.Default.MonoCat8
            };

            int[] colorcatpresets =
            {
                Settings.Default.ColorCat0, Settings.Default.ColorCat1, Settings.Default.ColorCat2,
                Settings.Default.ColorCat3, Settings.Default.ColorCat4, Settings.Default.ColorCat5,
                Settings.Default.ColorCat6, Settings.Default.ColorCat7, Settings.Default.ColorCat8
            };

            int[] cyancatpresets =
            {
                Settings.Default.CyanCat0, Settings.Default.CyanCat1, Settings.Default.CyanCat2,
                Settings.Default.CyanCat3, Settings.Default.CyanCat4, Settings.Default.CyanCat5,
                Settings.Default.CyanCat6, Settings.Default.CyanCat7, Settings.Default.CyanCat8
            };

            // pagetype travels by ref. It is set again before the second call of each pair, so
            // each call starts from the intended type even if the previous call changed it.
            int pagetype = 1;
            ProcessData.GetCategoryTotalsbyPercent(ref MonoPerTotals, ref printdata, ref pagetype, ref monopagestest,
                ref monototaltest, false);
            ProcessData.GetCategoryTotals(ref MonoCatTotals, ref printdata, ref pagetype, ref monocatpagestest,
                ref monocattotaltest, ref monocattotalcost, ref monocatpresets, false);

            pagetype = 2;
            ProcessData.GetCategoryTotalsbyPercent(ref ColorPerTotals, ref printdata, ref pagetype, ref colorpagestest,
                ref colortotaltest, false);
            pagetype = 2;
            ProcessData.GetCategoryTotals(ref ColorCatTotals, ref printdata, ref pagetype, ref colorcatpagestest,
                ref colorcattotaltest, ref colorcattotalcost, ref colorcatpresets, false);

            pagetype = 3;
            ProcessData.GetCategoryTotalsbyPercent(ref CyanPerTotals, ref printdata, ref pagetype, ref cyanpagestest,
                ref cyantotaltest, false);
            pagetype = 3;
            ProcessData.GetCategoryTotals(ref CyanCatTotals, ref printdata, ref pagetype, ref cyancatpagestest,
                ref cyancattotaltest, ref cyancattotalcost, ref cyancatpresets, false);


            // Each grid shows its form-level table directly, so later changes to those tables
            // appear in the grids.
            dataGridView8.DataSource = MonoPerTotals;
            dataGridView9.DataSource = MonoCatTotals;
            dataGridView10.DataSource = ColorPerTotals;
            dataGridView11.DataSource = ColorCatTotals;
            dataGridView13.DataSource = CyanPerTotals;
            dataGridView14.DataSource = CyanCatTotals;

            // Sorts each category grid by column 4 and then hides that column, so it orders the
            // rows without being displayed. The category tables therefore need at least five
            // columns. The by-percent grids are left in the order the tables come in.
            dataGridView9.Sort(dataGridView9.Columns[4], ListSortDirection.Ascending);
            dataGridView9.Columns[4].Visible = false;
            dataGridView11.Sort(dataGridView11.Columns[4], ListSortDirection.Ascending);
            dataGridView11.Columns[4].Visible = false;
            dataGridView14.Sort(dataGridView14.Columns[4], ListSortDirection.Ascending);
            dataGridView14.Columns[4].Visible = false;
            // The summary boxes are positioned before they are made visible.
            PositionSomeBoxes();
            textBox3.Visible = true;
            textBox4.Visible = true;
            label4.Visible = true;
            textBox5.Visible = true;
            textBox6.Visible = true;
            label32.Visible = true;
            textBox7.Visible = true;
            textBox8.Visible = true;
            label35.Visible = true;
            textBox9.Visible = true;
            textBox10.Visible = true;
            label36.Visible = true;

            // A total string that does not parse in the current culture leaves the double at 0 and
            // shows 0.00. For example, "1234.5" shows as 1234.50.
            double monodoubletotal;
            double.TryParse(monototaltest, out monodoubletotal);
            double monocatdoubletotal;
            double.TryParse(monocattotaltest, out monocatdoubletotal);

            textBox3.Text = monopagestest;
            textBox4.Text = monodoubletotal.ToString("F2");
            textBox5.Text = monocatpagestest;
            textBox6.Text = monocatdoubletotal.ToString("F2");

            double colordoubletotal;
            double.TryParse(colortotaltest, out colordoubletotal);
            double colorcatdoubletotal;
            double.TryParse(colorcattotaltest, out colorcatdoubletotal);

            // Page counts are shown exactly as returned, and only the totals are reformatted to
            // two decimals.
            textBox7.Text = colorpagestest;
            textBox8.Text = colordoubletotal.ToString("F2");
            textBox9.Text = colorcatpagestest;
            textBox10.Text = colorcatdoubletotal.ToString("F2");

            double cyandoubletotal;
            double.TryParse(cyantotaltest, out cyandoubletotal);
            double cyancatdoubletotal;
            double.TryParse(cyancattotaltest, out cyancatdoubletotal);

            textBox11.Text = cyanpagestest;
            textBox12.Text = cyandoubletotal.ToString("F2");
            textBox13.Text = cyancatpagestest;
            textBox14.Text = cyancatdoubletotal.ToString("F2");

            // Cost strings are not parsed; the currency symbol from settings is just placed in
            // front of the returned text.
            textBox15.Text = currsymbol + monocattotalcost;
            textBox16.Text = currsymbol + colorcattotalcost;
            textBox17.Text = currsymbol + cyancattotalcost;

            // Clears the default selection so no row shows as highlighted when the page opens.
            dataGridView8.ClearSelection();
            dataGridView9.ClearSelection();
            dataGridView10.ClearSelection();
            dataGridView11.ClearSelection();
            dataGridView13.ClearSelection();
            dataGridView14.ClearSelection();
            // P2 multiplies by 100 and adds a percent sign, so a stored 0.125 shows as 12.50 with
            // a percent sign.
            dataGridView8.Columns[0].HeaderText = "%";
            dataGridView8.Columns[0].DefaultCellStyle.Format = "P2";


            dataGridView8.Columns[1].HeaderText = gs(110);
            dataGridView8.Columns[2].DefaultCellStyle.Format = "F2";

            dataGridView9.Columns[0].HeaderText = "%";
            dataGridView9.Columns[0].DefaultCellStyle.Format = "P2";

            dataGridView9.Columns[1].HeaderText = gs(110);
            dataGridView9.Columns[2].DefaultCellStyle.Format = "F2";
            dataGridView9.Columns[3].HeaderText = gs(2762);
            // Column 3 exists only on the category grids. It formats with numberFormatInfo, so the
            // currency symbol and separators come from that object rather than from the thread
            // culture.
            dataGridView9.Columns[3].DefaultCellStyle.Format = "C2";
            dataGridView9.Columns[3].DefaultCellStyle.FormatProvider = numberFormatInfo;

            dataGridView10.Columns[0].HeaderText = "%";
            dataGridView10.Columns[0].DefaultCellStyle.Format = "P2";
            dataGridView10.Columns[1].HeaderText = gs(110);
            dataGridView10.Columns[2].DefaultCellStyle.Format = "F2";

            dataGridView11.Columns[0].HeaderText = "%";
            dataGridView11.Columns[0].DefaultCellStyle.Format = "P2";
            dataGridView11.Columns[1].HeaderText = gs(110);
            dataGridView11.Columns[2].DefaultCellStyle.Format = "F2";
            dataGridView11.Columns[3].HeaderText = gs(2762);
            dataGridView11.Columns[3].DefaultCellStyle.Format = "C2";
            dataGridView11.Columns[3].DefaultCellStyle.FormatProvider = numberFormatInfo;

            dataGridView13.Columns[0].HeaderText = "%";
            dataGridView13.Columns[0].DefaultCellStyle.Format = "P2";
            dataGridView13.Columns[1].HeaderText = gs(110);
            dataGridView13.Columns[2].DefaultCellStyle.Format = "F2";

            dataGridView14.Columns[0].HeaderText = "%";
            dataGridView14.Columns[0].DefaultCellStyle.Format = "P2";
            dataGridView14.Columns[1].HeaderText = gs(110);
            dataGridView14.Columns[2].DefaultCellStyle.Format = "F2";
            dataGridView14.Columns[3].HeaderText = gs(2762);
            dataGridView14.Columns[3].DefaultCellStyle.Format = "C2";
            dataGridView14.Columns[3].DefaultCellStyle.FormatProvider = numberFormatInfo;

            // Column 2 of all six grids gets one of two header texts depending on the UseMetric
            // setting.
            if (Settings.Default.UseMetric)
            {
                dataGridView8.Columns[2].HeaderText = gs(2540);
                dataGridView9.Columns[2].HeaderText = gs(2540);
                dataGridView10.Columns[2].HeaderText = gs(2540);
                dataGridView11.Columns[2].HeaderText = gs(2540);
                dataGridView13.Columns[2].HeaderText = gs(2540);
                dataGridView14.Columns[2].HeaderText = gs(2540);
            }
            else
            {
                dataGridView8.Columns[2].HeaderText = gs(3655);
                dataGridView9.Columns[2].HeaderText = gs(3655);
                dataGridView10.Columns[2].HeaderText = gs(3655);
                dataGridView11.Columns[2].HeaderText = gs(3655);
                dataGridView13.Columns[2].HeaderText = gs(3655);
                dataGridView14.Columns[2].HeaderText = gs(3655);
            }

            // Cell contents are right-aligned across the whole grid so the numbers line up.
            dataGridView8.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridView9.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridView10.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridView11.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridView13.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridView14.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridView8.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridView9.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridView10.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridView11.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridView13.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridView14.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            // The cyan group boxes are shown only in cyan mode, but the cyan tables are computed
            // either way.
            if (cyanmode)
            {
                groupBox6.Visible = true;
                groupBox7.Visible = true;
            }
            else
            {
                groupBox6.Visible = false;
                groupBox7.Visible = false;
            }

            // The panel is shown only after all binding and formatting is finished, and the header
            // text is set with it.
            panel3.Visible = true;
            lblHeader.Text = gs(2631);
            btnEmail.Enabled = true;
            btnPrint.Enabled = true;
        }

        /// <summary>
        /// Builds the media page: ProcessData.Media fills MediaTotals from printdata, and the table
        /// is shown in a single grid sized to fit all of its rows.
        /// </summary>
        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            TurnOffAllPanels();
            lblWorking.Text = gs(2511);
            Application.DoEvents();
            // Mode 7 marks the media page as the current report.
            print_mode = 7;
            panel4.Visible = true;
            lblHeader.Text = gs(2552);

            // MediaTotals is passed by ref and bound right after this call.
            ProcessData.Media(ref MediaTotals, ref printdata);

            dataGridView12.DataSource = MediaTotals;

            dataGridView12.Columns[0].HeaderText = gs(2551);
            dataGridView12.Columns[1].HeaderText = gs(110);
            dataGridView12.Columns[2].DefaultCellStyle.Format = "F2";
            if (Settings.Default.UseMetric)
                dataGridView12.Columns[2].HeaderText = gs(2540);
            else
                dataGridView12.Columns[2].HeaderText = gs(3655);


            // The wide first column holds text and stays left-aligned, while the numeric columns
            // are right-aligned.
            dataGridView12.Columns[0].Width = 550;
            dataGridView12.ClearSelection();
            dataGridView12.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridView12.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;

            // Sets the grid height to the header plus every row, so all rows show without a
            // vertical scrollbar. For example, a 23-pixel header and three 22-pixel rows give 23 +
            // 66 = 89.
            int totalRowHeights = dataGridView12.ColumnHeadersHeight;
            foreach (DataGridViewRow dr in dataGridView12.Rows)
                totalRowHeights += dr.Height;
            dataGridView12.Height = totalRowHeights;

            btnEmail.Enabled = true;
            btnPrint.Enabled = true;
        }

        /// <summary>
        /// Builds the per-user page from scan data in scan mode, or from print data otherwise. The
        /// page shows one name column followed by groups of three columns, each with a caption
        /// label stretched across it, and then draws the user chart.
        /// </summary>
        private void toolStripButton5_Click(object sender, EventArgs e)
        {
            TurnOffAllPanels();
            lblWorking.Text = gs(2511);
            Application.DoEvents();
            // Mode 2 marks the user page as the current report.
            print_mode = 2;
            // Unbinds the grid before Users is replaced with a new empty table, so the grid is
            // never bound to the table being discarded.
            dgvUsers.DataSource = null;
            Users = new DataTable();
            string userfield;

            // Totals are grouped by the field named "User".
            userfield = "User";
            if (scanmode)
            {
                ProcessData.GetScanTotalsByField(ref Users, ref scandata, ref userfield);
                // With no scan rows the method stops after showing a message. panel5 stays hidden,
                // the print and e-mail buttons keep their earlier state, and DoUserChart is not
                // called.
                if (Users.Rows.Count == 0)
                {
                    lblWorking.Text = gs(2749);
                    return;
                }
                else
                {
                    dgvUsers.DataSource = Users;
                    // An empty RowFilter shows all rows of the new table.
                    Users.DefaultView.RowFilter = "";
                    lblHeader.Text = gs(2554) + ": " + gs(206);
                    dgvUsers.Columns[0].Width = 200;
                    // Each caption starts where the previous group ends and spans three columns.
                    // For example, with dgvUsers.Left 10 and a name column of 200, label23.Left is
                    // 210. If columns 1 to 3 are 100, 80 and 90 wide, label23 is 270 wide and
                    // label22 starts at 480.
                    label23.Left = dgvUsers.Left + dgvUsers.Columns[0].Width;
                    label23.Width = dgvUsers.Columns[1].Width + dgvUsers.Columns[2].Width + dgvUsers.Columns[3].Width;
                    label22.Left = label23.Left + dgvUsers.Columns[1].Width +
                                   dgvUsers.Columns[2].Width + dgvUsers.Columns[3].Width;
                    label22.Width = dgvUsers.Columns[4].Width + dgvUsers.Columns[5].Width + dgvUsers.Columns[6].Width;
                    // Scan mode always uses columns 7 to 9 for the third group and hides the cyan
                    // caption, with label21 placed over those columns instead.
                    label86.Visible = false;
                    dgvUsers.Columns[7].Visible = true;
                    dgvUsers.Columns[8].Visible = true;
                    dgvUsers.Columns[9].Visible = true;
                    label21.Left = label22.Left + dgvUsers.Columns[4].Width + dgvUsers.Columns[5].Width +
                                   dgvUsers.Columns[6].Width;
                    label21.Width = dgvUsers.Columns[7].Width + dgvUsers.Columns[8].Width + dgvUsers.Columns[9].Width;
                    dgvUsers.Columns[0].HeaderText = gs(3586);
                    dgvUsers.Columns[1].HeaderText = gs(3654);
                    dgvUsers.Columns[3].HeaderText = gs(2578);
                    dgvUsers.Columns[4].HeaderText = gs(3654);
                    dgvUsers.Columns[6].HeaderText = gs(2578);
                    dgvUsers.Columns[7].HeaderText = gs(3654);
                    dgvUsers.Columns[9].HeaderText = gs(2578);
                    if (Settings.Default.UseMetric)
                    {
                        dgvUsers.Columns[2].HeaderText = gs(2540);
                        dgvUsers.Columns[5].HeaderText = gs(2540);
                        dgvUsers.Columns[8].HeaderText = gs(2540);
                    }
                    else
                    {
                        dgvUsers.Columns[2].HeaderText = gs(3655);
                        dgvUsers.Columns[5].HeaderText = gs(3655);
                        dgvUsers.Columns[8].HeaderText = gs(3655);
                    }
                    // F3 and C3 show three decimals, so 0.0125 appears as 0.013. The currency
                    // columns use numberFormatInfo for their symbol and separators.
                    dgvUsers.Columns[2].DefaultCellStyle.Format = "F3";
                    dgvUsers.Columns[3].DefaultCellStyle.FormatProvider = numberFormatInfo;
                    dgvUsers.Columns[3].DefaultCellStyle.Format = "C3";
                    dgvUsers.Columns[5].DefaultCellStyle.Format = "F3";
                    dgvUsers.Columns[6].DefaultCellStyle.FormatProvider = numberFormatInfo;
                    dgvUsers.Columns[6].DefaultCellStyle.Format = "C3";
                    dgvUsers.Columns[8].DefaultCellStyle.Format = "F3";
                    dgvUsers.Columns[9].DefaultCellStyle.FormatProvider = numberFormatInfo;
                    dgvUsers.Columns[9].DefaultCellStyle.Format = "C3";
                }
            }
            else
            {
                double monoServiceRate;
                // Each rate is a grid value divided by another grid value: dataGridView6 column
                // 1, rows 0, 1 and 2 over dataGridView3 row 0, columns 0, 1 and 2, in the order
                // mono, color, cyan. For example, 12.5 over 50 gives 0.25. When both cells are
                // zero the division yields NaN, and the rate is then set to 0. The (double)
                // casts unbox the cell values, so those cells must hold boxed doubles or an
                // InvalidCastException is thrown.
                monoServiceRate = double.IsNaN((double)dataGridView6[1, 0].Value / (double)dataGridView3[0, 0].Value) ? 0 : (double)dataGridView6[1, 0].Value / (double)dataGridView3[0, 0].Value;
                double colorServiceRate;
                colorServiceRate = double.IsNaN((double)dataGridView6[1, 1].Value / (double)dataGridView3[1, 0].Value) ? 0 : (double)dataGridView6[1, 1].Value / (double)dataGridView3[1, 0].Value;
                double cyanServiceRate;
                cyanServiceRate = double.IsNaN((double)dataGridView6[1, 2].Value / (double)dataGridView3[2, 0].Value) ? 0 : (double)dataGridView6[1, 2].Value / (double)dataGridView3[2, 0].Value;


                // The three rates go to GetTotalsByField with printdata. They are computed only in
                // this branch, so scan mode never reads dataGridView6 or dataGridView3.
                ProcessData.GetTotalsByField(ref Users, ref printdata, ref userfield, monoServiceRate, colorServiceRate,
                    cyanServiceRate, false);
                dgvUsers.DataSource = Users;
                Users.DefaultView.RowFilter = "";
                lblHeader.Text = gs(2554) + ": " + gs(1364) + " + " + gs(2502);
                dgvUsers.Columns[0].Width = 200;
                // Without cyan mode, the cyan columns 7 to 9 and their caption are hidden. label21
                // then follows label22 directly and spans the last group, columns 10 to 12. Hidden
                // columns add no width to the layout.
                if (!cyanmode)
                {
                    label86.Visible = false;
                    dgvUsers.Columns[7].Visible = false;
                    dgvUsers.Columns[8].Visible = false;
                    dgvUsers.Columns[9].Visible = false;
                    label23.Left = dgvUsers.Left + dgvUsers.Columns[0].Width;
                    label23.Width = dgvUsers.Columns[1].Width + dgvUsers.Columns[2].Width + dgvUsers.Columns[3].Width;
                    label22.Left = label23.Left + dgvUsers.Columns[1].Width + dgvUsers.Columns[2].Width +
                                   dgvUsers.Columns[3].Width;
                    label22.Width = dgvUsers.Columns[4].Width + dgvUsers.Columns[5].Width + dgvUsers.Columns[6].Width;
                    label21.Left = label22.Left + dgvUsers.Columns[4].Width + dgvUsers.Columns[5].Width +
                                   dgvUsers.Columns[6].Width;
                    label21.Width = dgvUsers.Columns[10].Width + dgvUsers.Columns[11].Width + dgvUsers.Columns[12].Width;
                }
                else
                {
                    label23.Left = dgvUsers.Left + dgvUsers.Columns[0].Width;
                    label23.Width = dgvUsers.Columns[1].Width + dgvUsers.Columns[2].Width + dgvUsers.Columns[3].Width;
                    label22.Left = label23.Left + dgvUsers.Columns[1].Width + dgvUsers.Columns[2].Width +
                                   dgvUsers.Columns[3].Width;
                    label22.Width = dgvUsers.Columns[4].Width + dgvUsers.Columns[5].Width + dgvUsers.Columns[6].Width;
                    // In cyan mode, label86 captions columns 7 to 9 between label22 and label21.
                    // The last group then starts after those three columns.
                    label86.Visible = true;
                    label86.Left = label22.Left + dgvUsers.Columns[4].Width + dgvUsers.Columns[5].Width +
                                   dgvUsers.Columns[6].Width;
                    label86.Width = dgvUsers.Columns[7].Width + dgvUsers.Columns[8].Width + dgvUsers.Columns[9].Width;
                    label21.Left = label86.Left + dgvUsers.Columns[7].Width + dgvUsers.Columns[8].Width +
                                   dgvUsers.Columns[9].Width;
                    label21.Width = dgvUsers.Columns[10].Width + dgvUsers.Columns[11].Width + dgvUsers.Columns[12].Width;
                    dgvUsers.Columns[7].Visible = true;
                    dgvUsers.Columns[8].Visible = true;
                    dgvUsers.Columns[9].Visible = true;
                }


                // Headers are set for all thirteen columns in print mode, including the cyan ones,
                // even when they are hidden.
                dgvUsers.Columns[0].HeaderText = gs(3586);
                dgvUsers.Columns[1].HeaderText = gs(2656);
                dgvUsers.Columns[3].HeaderText = gs(2578);
                dgvUsers.Columns[4].HeaderText = gs(2656);
                dgvUsers.Columns[6].HeaderText = gs(2578);
                dgvUsers.Columns[7].HeaderText = gs(2656);
                dgvUsers.Columns[9].HeaderText = gs(2578);
                dgvUsers.Columns[10].HeaderText = gs(2656);
                dgvUsers.Columns[12].HeaderText = gs(2578);
                if (Settings.Default.UseMetric)
                {
                    dgvUsers.Columns[2].HeaderText = gs(2540);
                    dgvUsers.Columns[5].HeaderText = gs(2540);
                    dgvUsers.Columns[8].HeaderText = gs(2540);
                    dgvUsers.Columns[11].HeaderText = gs(2540);
                }
                else
                {
                    dgvUsers.Columns[2].HeaderText = gs(3655);
                    dgvUsers.Columns[5].HeaderText = gs(3655);
                    dgvUsers.Columns[8].HeaderText = gs(3655);
                    dgvUsers.Columns[11].HeaderText = gs(3655);
                }
                // The same three-decimal formats as in scan mode, extended to columns 11 and 12 of
                // the last group.
                dgvUsers.Columns[2].DefaultCellStyle.Format = "F3";
                dgvUsers.Columns[3].DefaultCellStyle.FormatProvider = numberFormatInfo;
                dgvUsers.Columns[3].DefaultCellStyle.Format = "C3";
                dgvUsers.Columns[5].DefaultCellStyle.Format = "F3";
                dgvUsers.Columns[6].DefaultCellStyle.FormatProvider = numberFormatInfo;
                dgvUsers.Columns[6].DefaultCellStyle.Format = "C3";
                dgvUsers.Columns[8].DefaultCellStyle.Format = "F3";
                dgvUsers.Columns[9].DefaultCellStyle.FormatProvider = numberFormatInfo;
                dgvUsers.Columns[9].DefaultCellStyle.Format = "C3";
                dgvUsers.Columns[11].DefaultCellStyle.Format = "F3";
                dgvUsers.Columns[12].DefaultCellStyle.FormatProvider = numberFormatInfo;
                dgvUsers.Columns[12].DefaultCellStyle.Format = "C3";
            }

            // The grid is right-aligned overall, with the name column switched back to left
            // alignment.
            dgvUsers.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dgvUsers.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            panel5.Visible = true;
            btnEmail.Enabled = true;
            btnPrint.Enabled = true;
            // The chart is drawn last, after the grid has been bound and the panel shown.
            DoUserChart();
        }
    }
}
