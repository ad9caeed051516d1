/*
 * Builds the recent-job page and three top-five cost charts on the home form. The toolstrip
 * handler resets job state and calls ShowTheSelectedJob. It then relabels, formats and lays out
 * the columns of dgvRecentJob and dgvRecentJobFiles according to scanmode, cyanmode and the
 * UseMetric and ScanCostByUnit settings, and places group-header labels over column spans by
 * adding up column widths. DoUserChart, DoJobChart and DoDescChart follow one pattern: sort a grid
 * descending by a mode-dependent cost column, chart its first five rows, and fold the remaining
 * rows into one extra point. Most captions come from gs with numeric keys.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace ELVELIA
{
    public partial class frmCostAppHome : Form
    {
        /// <summary>
        /// Shows the recent-job page. No column index is touched until ShowTheSelectedJob has
        /// returned. After that, dgvRecentJob needs at least 16 columns in scan mode and at least
        /// 20 otherwise, and dgvRecentJobFiles needs at least 11. With fewer columns, the Columns
        /// indexer throws ArgumentOutOfRangeException.
        /// </summary>
        private void toolStripButton7_Click(object sender, EventArgs e)
        {
            TurnOffAllPanels();

            lblWorking.Text = gs(2511);
            // DoEvents processes pending window messages, so the status text is painted before
            // ShowTheSelectedJob runs.
            Application.DoEvents();

            // These are set before ShowTheSelectedJob runs, so that call sees a last-job number of
            // zero and print_mode 4.
            intLastJobNum = 0;
            print_mode = 4;
            // Unbinding the files grid here means rows from the previous binding are not left on
            // screen.
            dgvRecentJobFiles.DataSource = null;

            ShowTheSelectedJob();

            if (scanmode)
            {
                lblHeader.Text = gs(2682) + " " + gs(206);
            }
            else
            {
                lblHeader.Text = gs(2682) + " " + gs(1364) + " + " + gs(2502);
            }

            // This is read after ShowTheSelectedJob returns and is shown one-based, so an
            // intLastJobNum of 0 displays as 1.
            tbLastJob.Text = Convert.ToString(intLastJobNum + 1);

            string strC = Properties.Settings.Default.CurrencySymbol;

            // Only dgvRecentJob is checked. With no rows, the method stops before any column
            // setup, so panel7 stays hidden and btnEmail and btnPrint keep whatever enabled state
            // they had.
            if (dgvRecentJob.Rows.Count == 0)
            {
                lblWorking.Text = gs(2752);
                return;
            }

            // Column 0 is hidden in both modes.
            dgvRecentJob.Columns[0].Visible = false;

            if (scanmode)
            {
                // Scan mode also hides columns 1, 14 and 15, and this branch reads no index above
                // 15.
                dgvRecentJob.Columns[1].Visible = false;
                dgvRecentJob.Columns[14].Visible = false;
                dgvRecentJob.Columns[15].Visible = false;

                // Columns 3–5, 6–8 and 9/11/13 repeat the same three captions (2530, 2531, 2532).
                // Only the group labels set further down tell the three groups apart.
                dgvRecentJob.Columns[2].HeaderText = gs(2670);
                dgvRecentJob.Columns[3].HeaderText = gs(2530);
                dgvRecentJob.Columns[4].HeaderText = gs(2531);
                dgvRecentJob.Columns[5].HeaderText = gs(2532);
                dgvRecentJob.Columns[6].HeaderText = gs(2530);
                dgvRecentJob.Columns[7].HeaderText = gs(2531);
                dgvRecentJob.Columns[8].HeaderText = gs(2532);
                dgvRecentJob.Columns[9].HeaderText = gs(2530);
                dgvRecentJob.Columns[11].HeaderText = gs(2531);
                dgvRecentJob.Columns[13].HeaderText = gs(2532);

                // Columns 10 and 12 are per-unit costs. With ScanCostByUnit set they use the
                // metric or imperial unit key. Otherwise they use key 206 in both unit systems, so
                // only the by-unit branches differ.
                if (Properties.Settings.Default.UseMetric)
                {
                    if (Properties.Settings.Default.ScanCostByUnit)
                    {
                        dgvRecentJob.Columns[10].HeaderText = gs(2530) + "/ " + gs(2540);
                        dgvRecentJob.Columns[12].HeaderText = gs(2531) + "/ " + gs(2540);
                    }
                    else
                    {
                        dgvRecentJob.Columns[10].HeaderText = gs(2530) + "/ " + gs(206);
                        dgvRecentJob.Columns[12].HeaderText = gs(2531) + "/ " + gs(206);
                    }
                }
                else
                {
                    if (Properties.Settings.Default.ScanCostByUnit)
                    {
                        dgvRecentJob.Columns[10].HeaderText = gs(2530) + "/ " + gs(3655);
                        dgvRecentJob.Columns[12].HeaderText = gs(2531) + "/ " + gs(3655);
                    }
                    else
                    {
                        dgvRecentJob.Columns[10].HeaderText = gs(2530) + "/ " + gs(206);
                        dgvRecentJob.Columns[12].HeaderText = gs(2531) + "/ " + gs(206);
                    }
                }

                // Column 2's width must be set before the label arithmetic below, which reads it.
                // Columns 6–8 show three fixed decimals. Columns 9–13 use C3, which takes the
                // currency symbol and separators from numberFormatInfo rather than the thread
                // culture.
                dgvRecentJob.Columns[2].Width = 280;
                dgvRecentJob.Columns[6].DefaultCellStyle.Format = "F3";
                dgvRecentJob.Columns[7].DefaultCellStyle.Format = "F3";
                dgvRecentJob.Columns[8].DefaultCellStyle.Format = "F3";
                dgvRecentJob.Columns[9].DefaultCellStyle.FormatProvider = numberFormatInfo;
                dgvRecentJob.Columns[9].DefaultCellStyle.Format = "C3";
                dgvRecentJob.Columns[10].DefaultCellStyle.FormatProvider = numberFormatInfo;
                dgvRecentJob.Columns[10].DefaultCellStyle.Format = "C3";
                dgvRecentJob.Columns[11].DefaultCellStyle.FormatProvider = numberFormatInfo;
                dgvRecentJob.Columns[11].DefaultCellStyle.Format = "C3";
                dgvRecentJob.Columns[12].DefaultCellStyle.FormatProvider = numberFormatInfo;
                dgvRecentJob.Columns[12].DefaultCellStyle.Format = "C3";
                dgvRecentJob.Columns[13].DefaultCellStyle.FormatProvider = numberFormatInfo;
                dgvRecentJob.Columns[13].DefaultCellStyle.Format = "C3";

                // Columns 0 and 1 are hidden, so label29 starts right after column 2. For example,
                // with dgvRecentJob.Left at 10 and column 2 at 280, label29.Left is 290 and it
                // spans columns 3–5.
                label29.Text = gs(2379);
                label29.Left = dgvRecentJob.Left + dgvRecentJob.Columns[2].Width;
                label29.Width = dgvRecentJob.Columns[3].Width + dgvRecentJob.Columns[4].Width + dgvRecentJob.Columns[5].Width;
                // label30 starts where label29 ends and spans columns 6–8, the same width sum used
                // for its Left.
                label30.Left = label29.Left + dgvRecentJob.Columns[3].Width + dgvRecentJob.Columns[4].Width + dgvRecentJob.Columns[5].Width;
                label30.Width = dgvRecentJob.Columns[6].Width + dgvRecentJob.Columns[7].Width + dgvRecentJob.Columns[8].Width;

                // label30's caption is the unit name for the active measurement system.
                if (Properties.Settings.Default.UseMetric)
                {
                    label30.Text = gs(2540);
                }
                else
                {
                    label30.Text = gs(3655);
                }

                // label31 follows label30 and covers the five cost columns 9–13.
                label31.Left = label30.Left + dgvRecentJob.Columns[6].Width + dgvRecentJob.Columns[7].Width + dgvRecentJob.Columns[8].Width;
                label31.Width = dgvRecentJob.Columns[9].Width + dgvRecentJob.Columns[10].Width + dgvRecentJob.Columns[11].Width + dgvRecentJob.Columns[12].Width + dgvRecentJob.Columns[13].Width;

                // The files grid in scan mode has its own column layout. Index 7 is a quantity and
                // 8–10 are costs.
                dgvRecentJobFiles.Columns[0].HeaderText = gs(3586);
                dgvRecentJobFiles.Columns[1].HeaderText = gs(4111);
                dgvRecentJobFiles.Columns[2].HeaderText = gs(2538);
                dgvRecentJobFiles.Columns[3].HeaderText = gs(3137);
                dgvRecentJobFiles.Columns[4].HeaderText = gs(2656);
                dgvRecentJobFiles.Columns[5].HeaderText = gs(1350) + " (MB)";
                dgvRecentJobFiles.Columns[6].HeaderText = gs(4261);
                dgvRecentJobFiles.Columns[8].HeaderText = gs(2530);
                dgvRecentJobFiles.Columns[9].HeaderText = gs(2531);

                // Column 7 gets the unit in its caption. Column 10 shows the currency symbol from
                // settings per unit, or per key 206 when ScanCostByUnit is off.
                if (Properties.Settings.Default.UseMetric)
                {
                    dgvRecentJobFiles.Columns[7].HeaderText = gs(2532) + " " + gs(2540);

                    if (Properties.Settings.Default.ScanCostByUnit)
                    {
                        dgvRecentJobFiles.Columns[10].HeaderText = strC + "/" + gs(2540);
                    }
                    else
                    {
                        dgvRecentJobFiles.Columns[10].HeaderText = strC + "/" + gs(206);
                    }
                }
                else
                {
                    dgvRecentJobFiles.Columns[7].HeaderText = gs(2532) + " " + gs(3655);

                    if (Properties.Settings.Default.ScanCostByUnit)
                    {
                        dgvRecentJobFiles.Columns[10].HeaderText = strC + "/" + gs(3655);
                    }
                    else
                    {
                        dgvRecentJobFiles.Columns[10].HeaderText = strC + "/" + gs(206);
                    }
                }

                // Columns 2 and 3 get date and time formats. N0 gives whole numbers with group
                // separators, N2 gives two decimals, and F2 gives two decimals without separators.
                dgvRecentJobFiles.Columns[2].DefaultCellStyle.Format = "yyyy-MM-dd";
                dgvRecentJobFiles.Columns[3].DefaultCellStyle.Format = "HH:mm:ss";
                dgvRecentJobFiles.Columns[4].DefaultCellStyle.Format = "N0";
                dgvRecentJobFiles.Columns[5].DefaultCellStyle.Format = "N2";
                dgvRecentJobFiles.Columns[7].DefaultCellStyle.Format = "F2";
                dgvRecentJobFiles.Columns[8].DefaultCellStyle.FormatProvider = numberFormatInfo;
                dgvRecentJobFiles.Columns[8].DefaultCellStyle.Format = "C3";
                dgvRecentJobFiles.Columns[9].DefaultCellStyle.FormatProvider = numberFormatInfo;
                dgvRecentJobFiles.Columns[9].DefaultCellStyle.Format = "C3";
                dgvRecentJobFiles.Columns[10].DefaultCellStyle.FormatProvider = numberFormatInfo;
                dgvRecentJobFiles.Columns[10].DefaultCellStyle.Format = "C3";

                // Widths are fixed before intLeft is computed, because it sums them.
                dgvRecentJobFiles.Columns[0].Width = 160;
                dgvRecentJobFiles.Columns[1].Width = 160;

                // intLeft is the files grid's Left plus the widths of columns 0–7, so label33 sits
                // over cost columns 8–10. For example, Left 10, columns 0 and 1 at 160 each and
                // columns 2–7 at 100 each give 10 + 320 + 600 = 930.
                int intLeft = dgvRecentJobFiles.Left + dgvRecentJobFiles.Columns[0].Width + dgvRecentJobFiles.Columns[1].Width +
                    dgvRecentJobFiles.Columns[2].Width + dgvRecentJobFiles.Columns[3].Width + dgvRecentJobFiles.Columns[4].Width + dgvRecentJobFiles.Columns[5].Width + dgvRecentJobFiles.Columns[6].Width + dgvRecentJobFiles.Columns[7].Width;

                label33.Left = intLeft;
                label33.Width = dgvRecentJobFiles.Columns[8].Width + dgvRecentJobFiles.Columns[9].Width + dgvRecentJobFiles.Columns[10].Width;
            }
            else
            {
                // Column 1 is set visible explicitly because an earlier scan-mode pass over the
                // same grid may have hidden it. Columns 18 and 19 are hidden in this mode.
                dgvRecentJob.Columns[1].Visible = true;
                dgvRecentJob.Columns[18].Visible = false;
                dgvRecentJob.Columns[19].Visible = false;

                // Columns 1 and 2 are fixed at 140 before the label math. Both branches below
                // start label29 after these two columns.
                dgvRecentJob.Columns[1].Width = 140;
                dgvRecentJob.Columns[2].Width = 140;
                label29.Text = gs(2539);

                // When cyanmode is off, columns 5, 9, 15 and 16 are hidden. The group-header spans
                // below leave them out, so the labels match only the visible columns.
                if (cyanmode == false)
                {
                    dgvRecentJob.Columns[5].Visible = false;
                    dgvRecentJob.Columns[9].Visible = false;
                    dgvRecentJob.Columns[15].Visible = false;
                    dgvRecentJob.Columns[16].Visible = false;
                    label29.Left = dgvRecentJob.Left + dgvRecentJob.Columns[1].Width + dgvRecentJob.Columns[2].Width;
                    label29.Width = dgvRecentJob.Columns[3].Width + dgvRecentJob.Columns[4].Width + dgvRecentJob.Columns[6].Width;
                    label30.Left = label29.Left + dgvRecentJob.Columns[3].Width + dgvRecentJob.Columns[4].Width + dgvRecentJob.Columns[6].Width;
                    label30.Width = dgvRecentJob.Columns[7].Width + dgvRecentJob.Columns[8].Width + dgvRecentJob.Columns[10].Width;
                    label31.Left = label30.Left + dgvRecentJob.Columns[7].Width + dgvRecentJob.Columns[8].Width + dgvRecentJob.Columns[10].Width;
                    label31.Width = dgvRecentJob.Columns[11].Width + dgvRecentJob.Columns[12].Width + dgvRecentJob.Columns[13].Width + dgvRecentJob.Columns[14].Width + dgvRecentJob.Columns[17].Width;
                }
                else
                {
                    // Column visibility persists on the grid, so these are re-shown in case an
                    // earlier pass with cyanmode off hid them. Each span then includes the extra
                    // columns; label31, for instance, covers all of 11–17.
                    dgvRecentJob.Columns[5].Visible = true;
                    dgvRecentJob.Columns[9].Visible = true;
                    dgvRecentJob.Columns[15].Visible = true;
                    dgvRecentJob.Columns[16].Visible = true;
                    label29.Left = dgvRecentJob.Left + dgvRecentJob.Columns[1].Width + dgvRecentJob.Columns[2].Width;
                    label29.Width = dgvRecentJob.Columns[3].Width + dgvRecentJob.Columns[4].Width + dgvRecentJob.Columns[5].Width + dgvRecentJob.Columns[6].Width;
                    label30.Left = label29.Left + dgvRecentJob.Columns[3].Width + dgvRecentJob.Columns[4].Width + dgvRecentJob.Columns[5].Width + dgvRecentJob.Columns[6].Width;
                    label30.Width = dgvRecentJob.Columns[7].Width + dgvRecentJob.Columns[8].Width + dgvRecentJob.Columns[9].Width + dgvRecentJob.Columns[10].Width;
                    label31.Left = label30.Left + dgvRecentJob.Columns[7].Width + dgvRecentJob.Columns[8].Width + dgvRecentJob.Columns[9].Width + dgvRecentJob.Columns[10].Width;
                    label31.Width = dgvRecentJob.Columns[11].Width + dgvRecentJob.Columns[12].Width + dgvRecentJob.Columns[13].Width + dgvRecentJob.Columns[14].Width + dgvRecentJob.Columns[15].Width + dgvRecentJob.Columns[16].Width + dgvRecentJob.Columns[17].Width;
                }

                // There are three caption groups: 3–6, 7–10 and 11–17. Key 2608 appears only on
                // columns 5, 9, 15 and 16, which are exactly the columns that cyanmode hides or
                // shows.
                dgvRecentJob.Columns[1].HeaderText = gs(3586);
                dgvRecentJob.Columns[2].HeaderText = gs(2670);
                dgvRecentJob.Columns[3].HeaderText = gs(2530);
                dgvRecentJob.Columns[4].HeaderText = gs(2531);
                dgvRecentJob.Columns[5].HeaderText = gs(2608);
                dgvRecentJob.Columns[6].HeaderText = gs(2532);
                dgvRecentJob.Columns[7].HeaderText = gs(2530);
                dgvRecentJob.Columns[8].HeaderText = gs(2531);
                dgvRecentJob.Columns[9].HeaderText = gs(2608);
                dgvRecentJob.Columns[10].HeaderText = gs(2532);
                dgvRecentJob.Columns[11].HeaderText = gs(2530);

                // Per-unit captions go on 12, 14 and 16, each following the matching total at 11,
                // 13 and 15. Column 17 is the total for the 2532 group.
                if (Properties.Settings.Default.UseMetric)
                {
                    dgvRecentJob.Columns[12].HeaderText = gs(2530) + "/ " + gs(2540);
                    dgvRecentJob.Columns[14].HeaderText = gs(2531) + "/ " + gs(2540);
                    dgvRecentJob.Columns[16].HeaderText = gs(2608) + "/ " + gs(2540);
                }
                else
                {
                    dgvRecentJob.Columns[12].HeaderText = gs(2530) + "/ " + gs(3655);
                    dgvRecentJob.Columns[14].HeaderText = gs(2531) + "/ " + gs(3655);
                    dgvRecentJob.Columns[16].HeaderText = gs(2608) + "/ " + gs(3655);
                }

                dgvRecentJob.Columns[13].HeaderText = gs(2531);
                dgvRecentJob.Columns[15].HeaderText = gs(2608);
                dgvRecentJob.Columns[17].HeaderText = gs(2532);
                // Columns 7–10 show three fixed decimals, and 11–17 are currency with three
                // decimals through numberFormatInfo.
                dgvRecentJob.Columns[7].DefaultCellStyle.Format = "F3";
                dgvRecentJob.Columns[8].DefaultCellStyle.Format = "F3";
                dgvRecentJob.Columns[9].DefaultCellStyle.Format = "F3";
                dgvRecentJob.Columns[10].DefaultCellStyle.Format = "F3";
                dgvRecentJob.Columns[11].DefaultCellStyle.FormatProvider = numberFormatInfo;
                dgvRecentJob.Columns[11].DefaultCellStyle.Format = "C3";
                dgvRecentJob.Columns[12].DefaultCellStyle.FormatProvider = numberFormatInfo;
                dgvRecentJob.Columns[12].DefaultCellStyle.Format = "C3";
                dgvRecentJob.Columns[13].DefaultCellStyle.FormatProvider = numberFormatInfo;
                dgvRecentJob.Columns[13].DefaultCellStyle.Format = "C3";
                dgvRecentJob.Columns[14].DefaultCellStyle.FormatProvider = numberFormatInfo;
                dgvRecentJob.Columns[14].DefaultCellStyle.Format = "C3";
                dgvRecentJob.Columns[15].DefaultCellStyle.FormatProvider = numberFormatInfo;
                dgvRecentJob.Columns[15].DefaultCellStyle.Format = "C3";
                dgvRecentJob.Columns[16].DefaultCellStyle.FormatProvider = numberFormatInfo;
                dgvRecentJob.Columns[16].DefaultCellStyle.Format = "C3";
                dgvRecentJob.Columns[17].DefaultCellStyle.FormatProvider = numberFormatInfo;
                dgvRecentJob.Columns[17].DefaultCellStyle.Format = "C3";

                // Columns 1–4 carry literal single-letter captions rather than gs keys.
                dgvRecentJobFiles.Columns[0].HeaderText = gs(4111);
                dgvRecentJobFiles.Columns[1].HeaderText = "Y";
                dgvRecentJobFiles.Columns[2].HeaderText = "M";
                dgvRecentJobFiles.Columns[3].HeaderText = "C";
                dgvRecentJobFiles.Columns[4].HeaderText = "K";
                dgvRecentJobFiles.Columns[5].HeaderText = gs(2532);
                dgvRecentJobFiles.Columns[6].HeaderText = gs(3655);
                dgvRecentJobFiles.Columns[7].HeaderText = gs(2530);
                dgvRecentJobFiles.Columns[8].HeaderText = gs(2531);
                dgvRecentJobFiles.Columns[9].HeaderText = gs(2608);

                // P2 multiplies by 100 and adds a percent sign, so a stored 0.1234 shows as 12.34
                // with the culture's percent symbol. These columns use the thread culture, not
                // numberFormatInfo.
                dgvRecentJobFiles.Columns[1].DefaultCellStyle.Format = "P2";
                dgvRecentJobFiles.Columns[2].DefaultCellStyle.Format = "P2";
                dgvRecentJobFiles.Columns[3].DefaultCellStyle.Format = "P2";
                dgvRecentJobFiles.Columns[4].DefaultCellStyle.Format = "P2";
                dgvRecentJobFiles.Columns[5].DefaultCellStyle.Format = "P2";
                dgvRecentJobFiles.Columns[6].DefaultCellStyle.Format = "F2";
                dgvRecentJobFiles.Columns[7].DefaultCellStyle.FormatProvider = numberFormatInfo;
                dgvRecentJobFiles.Columns[7].DefaultCellStyle.Format = "C3";
                dgvRecentJobFiles.Columns[8].DefaultCellStyle.FormatProvider = numberFormatInfo;
                dgvRecentJobFiles.Columns[8].DefaultCellStyle.Format = "C3";
                dgvRecentJobFiles.Columns[9].DefaultCellStyle.FormatProvider = numberFormatInfo;
                dgvRecentJobFiles.Columns[9].DefaultCellStyle.Format = "C3";
                dgvRecentJobFiles.Columns[10].DefaultCellStyle.FormatProvider = numberFormatInfo;
                dgvRecentJobFiles.Columns[10].DefaultCellStyle.Format = "C3";

                // Column 0 is fixed at 280 before label33 is placed. label33 starts after columns
                // 0–6 in both branches.
                dgvRecentJobFiles.Columns[0].Width = 280;

                // Column 9 carries key 2608, so it follows cyanmode like the matching columns of
                // dgvRecentJob. label33 spans cost columns 7, 8 and 10, plus 9 when it is shown.
                if (cyanmode == false)
                {
                    dgvRecentJobFiles.Columns[9].Visible = false;
                    label33.Left = dgvRecentJob.Left + dgvRecentJobFiles.Columns[0].Width + dgvRecentJobFiles.Columns[1].Width +
                        dgvRecentJobFiles.Columns[2].Width + dgvRecentJobFiles.Columns[3].Width + dgvRecentJobFiles.Columns[4].Width + dgvRecentJobFiles.Columns[5].Width + dgvRecentJobFiles.Columns[6].Width;
                    label33.Width = dgvRecentJobFiles.Columns[7].Width + dgvRecentJobFiles.Columns[8].Width + dgvRecentJobFiles.Columns[10].Width;

                }
                else
                {
                    dgvRecentJobFiles.Columns[9].Visible = true;
                    label33.Left = dgvRecentJob.Left + dgvRecentJobFiles.Columns[0].Width + dgvRecentJobFiles.Columns[1].Width +
                        dgvRecentJobFiles.Columns[2].Width + dgvRecentJobFiles.Columns[3].Width + dgvRecentJobFiles.Columns[4].Width + dgvRecentJobFiles.Columns[5].Width + dgvRecentJobFiles.Columns[6].Width;
                    label33.Width = dgvRecentJobFiles.Columns[7].Width + dgvRecentJobFiles.Columns[8].Width + dgvRecentJobFiles.Columns[9].Width + dgvRecentJobFiles.Columns[10].Width;
                }

                // These captions are set after the ones above. In metric mode, column 6's caption
                // from key 3655 is replaced by key 2540; in imperial mode it is rewritten with the
                // same key.
                if (Properties.Settings.Default.UseMetric)
                {
                    label30.Text = gs(2540);
                    dgvRecentJobFiles.Columns[6].HeaderText = gs(2540);
                    dgvRecentJobFiles.Columns[10].HeaderText = strC + "/" + gs(2540);
                }
                else
                {
                    label30.Text = gs(3655);
                    dgvRecentJobFiles.Columns[6].HeaderText = gs(3655);
                    dgvRecentJobFiles.Columns[10].HeaderText = strC + "/" + gs(3655);
                }
            }

            // The grid-wide default right-aligns numbers. The per-column styles for the text
            // columns take precedence over that default.
            dgvRecentJob.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dgvRecentJob.Columns[1].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dgvRecentJob.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;

            dgvRecentJobFiles.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dgvRecentJobFiles.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;

            // Selection is cleared so that no cell starts highlighted after the grids are filled.
            dgvRecentJob.ClearSelection();
            dgvRecentJobFiles.ClearSelection();

            // Email and print are enabled only when the page was built with at least one job row.
            btnEmail.Enabled = true;
            btnPrint.Enabled = true;

            // panel7 is shown last, after all captions, formats and label positions are set.
            panel7.Visible = true;
        }

        /// <summary>
        /// Charts the five users with the highest cost from dgvUsers in chPUser and lumps any
        /// further users into one extra point. Sorting reorders dgvUsers on screen too, and the
        /// loops read rows in that sorted order. The cost column is 8 in scan mode with
        /// ScanCostByUnit, 7 in scan mode without it, and 11 otherwise. The same index must be used
        /// in the sort, the top-five loop and the remainder loop.
        /// </summary>
        private void DoUserChart()
        {
            if (scanmode)
            {
                if (Properties.Settings.Default.ScanCostByUnit)
                {
                    dgvUsers.Sort(dgvUsers.Columns[8], ListSortDirection.Descending);
                }
                else
                {
                    dgvUsers.Sort(dgvUsers.Columns[7], ListSortDirection.Descending);
                }
            }
            else
            {
                dgvUsers.Sort(dgvUsers.Columns[11], ListSortDirection.Descending);
            }

            // iMax is the lesser of 5 and the row count. Three rows give three points and no
            // remainder; zero rows give an empty series that still gets a title.
            int iMax = 5;

            if (dgvUsers.Rows.Count < iMax)
            {
                iMax = dgvUsers.Rows.Count;
            }

            // Points and titles are cleared first, so repeated calls replace the chart instead of
            // appending to it.
            chPUser.Series[0].Points.Clear();
            chPUser.Titles.Clear();

            for (int i = 0; i < iMax; i++)
            {
                if (scanmode)
                {
                    if (Properties.Settings.Default.ScanCostByUnit)
                    {
                        double dblCost1 = Convert.ToDouble(dgvUsers.Rows[i].Cells[8].Value);
                        chPUser.Series[0].Points.AddY(dblCost1);
                    }
                    else
                    {
                        double dblCost1 = Convert.ToDouble(dgvUsers.Rows[i].Cells[7].Value);
                        chPUser.Series[0].Points.AddY(dblCost1);
                    }
                }
                else
                {
                    double dblCost1 = Convert.ToDouble(dgvUsers.Rows[i].Cells[11].Value);
                    chPUser.Series[0].Points.AddY(dblCost1);
                }

                // Each point's legend is the text in column 0, and an empty string is shown as
                // "--".
                string strLegend = dgvUsers.Rows[i].Cells[0].Value.ToString();
                if (string.IsNullOrEmpty(strLegend))
                {
                    strLegend = "--";
                }

                // Points[i] is the point just added, because the series was emptied and one point
                // is added per iteration.
                chPUser.Series[0].Points[i].LegendText = strLegend;
            }

            // With more than five rows, iMax is 5 and rows 5 onward are summed. For example,
            // sorted costs 50, 40, 30, 20, 10, 6, 3, 1 give five points and a sixth worth 6 + 3 +
            // 1 = 10.
            if (dgvUsers.Rows.Count > 5)
            {
                double dblCost3 = 0;
                for (int i = iMax; i < dgvUsers.Rows.Count; i++)
                {
                    if (scanmode)
                    {
                        if (Properties.Settings.Default.ScanCostByUnit)
                        {
                            // This is an unboxing cast, so these cells must hold boxed double
                            // values. Any other type throws InvalidCastException here, even though
                            // the top-five loop would have converted it.
                            dblCost3 += (double)dgvUsers.Rows[i].Cells[8].Value;
                        }
                        else
                        {
                            dblCost3 += (double)dgvUsers.Rows[i].Cells[7].Value;
                        }
                    }
                    else
                    {
                        dblCost3 += (double)dgvUsers.Rows[i].Cells[11].Value;
                    }
                }
                chPUser.Series[0].Points.AddY(dblCost3);
                // Index iMax, which is 5, is the sixth point, the one added on the line above.
                chPUser.Series[0].Points[iMax].LegendText = gs(2686);
            }

            // The title depends on unit system and mode. Scan mode without ScanCostByUnit uses key
            // 2767 in both unit systems.
            if (Properties.Settings.Default.UseMetric)
            {
                if (scanmode)
                {
                    if (Properties.Settings.Default.ScanCostByUnit)
                    {
                        chPUser.Titles.Add(gs(2687));
                    }
                    else
                    {
                        chPUser.Titles.Add(gs(2767));
                    }
                }
                else
                {
                    chPUser.Titles.Add(gs(2687));
                }
            }
            else
            {
                if (scanmode)
                {
                    if (Properties.Settings.Default.ScanCostByUnit)
                    {
                        chPUser.Titles.Add(gs(2688));
                    }
                    else
                    {
                        chPUser.Titles.Add(gs(2767));
                    }
                }
                else
                {
                    chPUser.Titles.Add(gs(2688));
                }
            }

            dgvUsers.ClearSelection();
            // Header height is reset to 21 after charting; the other two chart methods do not do
            // this.
            dgvUsers.ColumnHeadersHeight = 21;
        }

        /// <summary>
        /// Follows the same pattern as DoUserChart, on dgvJobs and chPJob. The cost column is 8, 7
        /// or 11 by mode, the top five rows become points, and any remaining rows are summed into
        /// one point labelled with key 2689. dgvJobs is left sorted descending on screen. Rows
        /// beyond the fifth must hold boxed doubles in the cost column, because the remainder loop
        /// unboxes them directly.
        /// </summary>
        private void DoJobChart()
        {
            if (scanmode)
            {
                if (Properties.Settings.Default.ScanCostByUnit)
                {
                    dgvJobs.Sort(dgvJobs.Columns[8], ListSortDirection.Descending);
                }
                else
                {
                    dgvJobs.Sort(dgvJobs.Columns[7], ListSortDirection.Descending);
                }
            }
            else
            {
                dgvJobs.Sort(dgvJobs.Columns[11], ListSortDirection.Descending);
            }

            // The cap is 5 points, or fewer when dgvJobs has fewer rows.
            int iMax = 5;

            if (dgvJobs.Rows.Count < iMax)
            {
                iMax = dgvJobs.Rows.Count;
            }

            // The series and titles are emptied so the point indices below start at 0.
            chPJob.Series[0].Points.Clear();
            chPJob.Titles.Clear();

            for (int i = 0; i < iMax; i++)
            {
                if (scanmode)
                {
                    if (Properties.Settings.Default.ScanCostByUnit)
                    {
                        double dblCost1 = Convert.ToDouble(dgvJobs.Rows[i].Cells[8].Value);
                        chPJob.Series[0].Points.AddY(dblCost1);
                    }
                    else
                    {
                        double dblCost1 = Convert.ToDouble(dgvJobs.Rows[i].Cells[7].Value);
                        chPJob.Series[0].Points.AddY(dblCost1);
                    }
                }
                else
                {
                    double dblCost1 = Convert.ToDouble(dgvJobs.Rows[i].Cells[11].Value);
                    chPJob.Series[0].Points.AddY(dblCost1);
                }

                // The legend comes from column 0, with "--" for empty text.
                string strLegend = dgvJobs.Rows[i].Cells[0].Value.ToString();
                if (string.IsNullOrEmpty(strLegend))
                {
                    strLegend = "--";
                }

                chPJob.Series[0].Points[i].LegendText = strLegend;
            }

            // The remainder point exists only with more than five rows. It then lands at index 5.
            if (dgvJobs.Rows.Count > 5)
            {
                double dblCost = 0;
                for (int i = iMax; i < dgvJobs.Rows.Count; i++)
                {
                    if (scanmode)
                    {
                        if (Properties.Settings.Default.ScanCostByUnit)
                        {
                            dblCost += (double)dgvJobs.Rows[i].Cells[8].Value;
                        }
                        else
                        {
                            dblCost += (double)dgvJobs.Rows[i].Cells[7].Value;
                        }
                    }
                    else
                    {
                        dblCost += (double)dgvJobs.Rows[i].Cells[11].Value;
                    }
                }
                chPJob.Series[0].Points.AddY(dblCost);
                chPJob.Series[0].Points[iMax].LegendText = gs(2689);
            }

            // Scan mode without ScanCostByUnit uses title key 2768 regardless of units. The other
            // cases pick 2690 for metric and 2691 for imperial.
            if (Properties.Settings.Default.UseMetric)
            {
                if (scanmode)
                {
                    if (Properties.Settings.Default.ScanCostByUnit)
                    {
                        chPJob.Titles.Add(gs(2690));
                    }
                    else
                    {
                        chPJob.Titles.Add(gs(2768));
                    }
                }
                else
                {
                    chPJob.Titles.Add(gs(2690));
                }
            }
            else
            {
                if (scanmode)
                {
                    if (Properties.Settings.Default.ScanCostByUnit)
                    {
                        chPJob.Titles.Add(gs(2691));
                    }
                    else
                    {
                        chPJob.Titles.Add(gs(2768));
                    }
                }
                else
                {
                    chPJob.Titles.Add(gs(2691));
                }
            }
            dgvJobs.ClearSelection();
        }

        /// <summary>
        /// Follows the same pattern for dgvDesc and chPDesc, with remainder legend key 2692 and
        /// title keys 2693, 2694 and 2769. Unlike the other two methods, the top five points are
        /// added with Points.Add and a one-element Y array, which also yields one point with one Y
        /// value. The remainder still uses AddY.
        /// </summary>
        private void DoDescChart()
        {
            if (scanmode)
            {
                if (Properties.Settings.Default.ScanCostByUnit)
                {
                    dgvDesc.Sort(dgvDesc.Columns[8], ListSortDirection.Descending);
                }
                else
                {
                    dgvDesc.Sort(dgvDesc.Columns[7], ListSortDirection.Descending);
                }
            }
            else
            {
                dgvDesc.Sort(dgvDesc.Columns[11], ListSortDirection.Descending);
            }

            // The cap is the smaller of 5 and dgvDesc's row count.
            int iMax = 5;

            if (dgvDesc.Rows.Count < iMax)
            {
                iMax = dgvDesc.Rows.Count;
            }

            // Clearing first keeps Points[i] below aligned with row i.
            chPDesc.Series[0].Points.Clear();
            chPDesc.Titles.Clear();

            for (int i = 0; i < iMax; i++)
            {
                if (scanmode)
                {
                    if (Properties.Settings.Default.ScanCostByUnit)
                    {
                        double dblCost1 = Convert.ToDouble(dgvDesc.Rows[i].Cells[8].Value);
                        // Add with a one-element array creates a single data point whose only Y
                        // value is the cost.
                        chPDesc.Series[0].Points.Add(new double[] { dblCost1 });
                    }
                    else
                    {
                        double dblCost1 = Convert.ToDouble(dgvDesc.Rows[i].Cells[7].Value);
                        chPDesc.Series[0].Points.Add(new double[] { dblCost1 });
                    }
                }
                else
                {
                    double dblCost1 = Convert.ToDouble(dgvDesc.Rows[i].Cells[11].Value);
                    chPDesc.Series[0].Points.Add(new double[] { dblCost1 });
                }

                string strLegend = dgvDesc.Rows[i].Cells[0].Value.ToString();
                if (string.IsNullOrEmpty(strLegend))
                {
                    strLegend = "--";
                }

                chPDesc.Series[0].Points[i].LegendText = strLegend;
            }

            // Rows 5 onward are summed into one point at index 5. For example, remaining costs of
            // 4 and 2 give a point worth 6.
            if (dgvDesc.Rows.Count > 5)
            {
                double dblCost = 0;
                for (int i = iMax; i < dgvDesc.Rows.Count; i++)
                {
                    if (scanmode)
                    {
                        if (Properties.Settings.Default.ScanCostByUnit)
                        {
                            dblCost += (double)dgvDesc.Rows[i].Cells[8].Value;
                        }
                        else
                        {
                            dblCost += (double)dgvDesc.Rows[i].Cells[7].Value;
                        }
                    }
                    else
                    {
                        dblCost += (double)dgvDesc.Rows[i].Cells[11].Value;
                    }
                }
                chPDesc.Series[0].Points.AddY(dblCost);
                chPDesc.Series[0].Points[iMax].LegendText = gs(2692);
            }

            // The title key is chosen exactly as in the other two charts: 2693 for metric, 2694
            // for imperial, and 2769 for scan mode without ScanCostByUnit.
            if (Properties.Settings.Default.UseMetric)
            {
                if (scanmode)
                {
                    if (Properties.Settings.Default.ScanCostByUnit)
                    {
                        chPDesc.Titles.Add(gs(2693));
                    }
                    else
                    {
                        chPDesc.Titles.Add(gs(2769));
                    }
                }
                else
                {
                    chPDesc.Titles.Add(gs(2693));
                }
            }
            else
            {
                if (scanmode)
                {
                    if (Properties.Settings.Default.ScanCostByUnit)
                    {
                        chPDesc.Titles.Add(gs(2694));
                    }
                    else
                    {
                        chPDesc.Titles.Add(gs(2769));
                    }
                }
                else
                {
                    chPDesc.Titles.Add(gs(2694));
                }
            }
            // The selection is cleared after sorting so that no row appears picked.
            dgvDesc.ClearSelection();
        }
    }
}
