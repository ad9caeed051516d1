/*
 * Builds the per-job and per-description cost reports on the form. Each click handler sets
 * print_mode and swaps in a fresh shared DataTable (Jobs or Desc). In scan mode it fills that
 * table from scandata. Otherwise it fills it from printdata, using service rates taken from
 * dataGridView6 and dataGridView3. The table is then bound to a grid, group header labels are
 * placed by adding up column widths, and headers are localized through gs. Numeric columns get
 * quantity or currency formats, and then the matching chart routine runs and the report panel and
 * the email and print buttons are enabled.
 */
using System;
using System.Windows.Forms;

using System.Data;
using System.Windows.Forms.DataVisualization.Charting;
namespace ELVELIA
{
    public partial class frmCostAppHome : Form
    {
        #region Processing Tab

        /// <summary>
        /// Shows totals grouped by the Job field. print_mode is set to 3 before any data work, so
        /// it already holds if the method returns early on an empty result.
        /// </summary>
        private void toolStripButton6_Click(object sender, EventArgs e)
        {
            TurnOffAllPanels();
            lblWorking.Text = gs(2511);
            // DoEvents handles pending window messages, so the working text can repaint before the
            // totals calculation runs.
            Application.DoEvents();
            print_mode = 3;

            // The grid is unbound before Jobs is replaced, so it never shows a table that is about
            // to be dropped.
            dgvJobs.DataSource = null;

            Jobs = new DataTable();
            // jb holds the field name "Job", the field the totals are grouped by, and is passed by
            // reference as the call requires.
            String jb = "Job";
            if (scanmode)
            {
                // The scan branch yields ten columns: a name column, then three groups of three
                // (columns 1–3, 4–6 and 7–9) that the labels below sit over.
                ProcessData.GetScanTotalsByField(ref Jobs, ref scandata, ref jb);
                lblHeader.Text = gs(2696) + " " + gs(206);
                // On an empty result the working text shows a message and the method returns
                // before binding. The grid stays empty, the chart is not redrawn, and panel6 and
                // the buttons are left as TurnOffAllPanels set them.
                if (Jobs.Rows.Count == 0)
                {
                    lblWorking.Text = gs(2751);
                    return;
                }
                else
                {
                    dgvJobs.DataSource = Jobs;
                    dgvJobs.ClearSelection();

                    // Column 0 is fixed at 200 before the labels are placed, because every label
                    // position starts from it. For example, with columns 1–3 at 100 each, label24
                    // starts at 200 and is 300 wide, and label25 starts at 500.
                    dgvJobs.Columns[0].Width = 200;
                    label24.Left = dgvJobs.Columns[0].Width;
                    label24.Width = (dgvJobs.Columns[1].Width + dgvJobs.Columns[2].Width) + dgvJobs.Columns[3].Width;

                    label25.Left = (label24.Left + dgvJobs.Columns[1].Width) + dgvJobs.Columns[2].Width + dgvJobs.Columns[3].Width;
                    label25.Width = (dgvJobs.Columns[4].Width + dgvJobs.Columns[5].Width) + dgvJobs.Columns[6].Width;

                    // label87 is the label for the extra group that only the print branch can
                    // show, so it is hidden for scan data.
                    label87.Visible = false;

                    // In scan mode label26 covers the last group, columns 7–9, right after
                    // label25's group.
                    label26.Left = (label25.Left + dgvJobs.Columns[4].Width) +
                        dgvJobs.Columns[5].Width + dgvJobs.Columns[6].Width;
                    label26.Width = (dgvJobs.Columns[7].Width + dgvJobs.Columns[8].Width) + dgvJobs.Columns[9].Width;

                    // Every group uses the same header scheme: its first and third columns get
                    // fixed texts, and its middle column's text depends on the measurement setting
                    // below.
                    dgvJobs.Columns[0].HeaderText = gs(2670);
                    dgvJobs.Columns[1].HeaderText = gs(3654);
                    dgvJobs.Columns[3].HeaderText = gs(2578);
                    dgvJobs.Columns[4].HeaderText = gs(3654);
                    dgvJobs.Columns[6].HeaderText = gs(2578);
                    dgvJobs.Columns[7].HeaderText = gs(3654);
                    dgvJobs.Columns[9].HeaderText = gs(2578);

                    // The UseMetric setting only changes the middle header of each group (columns
                    // 2, 5 and 8).
                    if (Properties.Settings.Default.UseMetric)
                    {
                        dgvJobs.Columns[2].HeaderText = gs(2540);
                        dgvJobs.Columns[5].HeaderText = gs(2540);
                        dgvJobs.Columns[8].HeaderText = gs(2540);
                    }
                    else
                    {
                        dgvJobs.Columns[2].HeaderText = gs(3655);
                        dgvJobs.Columns[5].HeaderText = gs(3655);
                        dgvJobs.Columns[8].HeaderText = gs(3655);
                    }

                    // Middle columns are shown with three decimals (F3). Third columns use
                    // currency with three decimals (C3), with numberFormatInfo supplying the
                    // number settings for that format.
                    dgvJobs.Columns[2].DefaultCellStyle.Format = "F3";
                    dgvJobs.Columns[3].DefaultCellStyle.FormatProvider = numberFormatInfo;
                    dgvJobs.Columns[3].DefaultCellStyle.Format = "C3";
                    dgvJobs.Columns[5].DefaultCellStyle.Format = "F3";
                    dgvJobs.Columns[6].DefaultCellStyle.FormatProvider = numberFormatInfo;
                    dgvJobs.Columns[6].DefaultCellStyle.Format = "C3";
                    dgvJobs.Columns[8].DefaultCellStyle.Format = "F3";
                    dgvJobs.Columns[9].DefaultCellStyle.FormatProvider = numberFormatInfo;
                    dgvJobs.Columns[9].DefaultCellStyle.Format = "C3";

                    // The grid-wide style right-aligns the numbers, and the column 0 style
                    // overrides it so names stay left-aligned.
                    dgvJobs.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    dgvJobs.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                }

            }
            else
            {
                // The service rate is the service cost (dataGridView6 column 1) over the matching
                // area (dataGridView3 row 0): row 0 is mono, row 1 colour and row 2 cyan. A 0/0
                // division gives NaN, which is replaced with 0.0 so the totals are not poisoned.
                // For example, 12 over 240 gives 0.05, and 0 over 0 gives 0.0.
                double monoServiceRate = (Double.IsNaN((double)dataGridView6[1, 0].Value / (double)dataGridView3[0, 0].Value)) ? 0.0 : (double)dataGridView6[1, 0].Value / (double)dataGridView3[0, 0].Value;
                // The casts unbox the cell values, so each of these cells must hold a boxed
                // double. Null or any other type throws before the NaN check runs.
                double colorServiceRate = (Double.IsNaN((double)dataGridView6[1, 1].Value / (double)dataGridView3[1, 0].Value)) ? 0.0 : (double)dataGridView6[1, 1].Value / (double)dataGridView3[1, 0].Value;
                double cyanServiceRate = (Double.IsNaN((double)dataGridView6[1, 2].Value / (double)dataGridView3[2, 0].Value)) ? 0.0 : (double)dataGridView6[1, 2].Value / (double)dataGridView3[2, 0].Value;
                // The three rates are passed in mono, colour, cyan order. Jobs is refilled by
                // reference, so it must be a fresh table. The layout below reads columns by
                // position and depends on the column order this call produces.
                ProcessData.GetTotalsByField(ref Jobs, ref printdata, ref jb, monoServiceRate, colorServiceRate, cyanServiceRate, false);
                // The header names the print data source instead of the scan one used in the other
                // branch.
                lblHeader.Text = gs(2696) + " " + gs(1364) + " + " + gs(2502);
                // An empty print result is handled like an empty scan result: a message, then an
                // early return with nothing bound.
                if (Jobs.Rows.Count == 0)
                {
                    lblWorking.Text = gs(2751);
                    return;
                }
                else
                {
                    dgvJobs.DataSource = Jobs;
                    dgvJobs.ClearSelection();
                    // The print branch yields thirteen columns: the name column, then groups at
                    // 1–3, 4–6, 7–9 and 10–12.
                    dgvJobs.Columns[0].Width = 200;
                    // With cyanmode off, the cyan group (columns 7–9) and its label87 are hidden.
                    // Hidden columns take no space, so label26 follows label25 directly.
                    if (cyanmode == false)
                    {
                        label87.Visible = false;
                        dgvJobs.Columns[7].Visible = false;
                        dgvJobs.Columns[8].Visible = false;
                        dgvJobs.Columns[9].Visible = false;

                        // Here the label positions include the grid's own Left. For example, with
                        // dgvJobs.Left at 10 and column 0 at 200, label24 starts at 210.
                        label24.Left = (dgvJobs.Left) + dgvJobs.Columns[0].Width;
                        label24.Width = (dgvJobs.Columns[1].Width + dgvJobs.Columns[2].Width) + dgvJobs.Columns[3].Width;

                        label25.Left = (label24.Left + dgvJobs.Columns[1].Width) + dgvJobs.Columns[2].Width + dgvJobs.Columns[3].Width;
                        label25.Width = (dgvJobs.Columns[4].Width + dgvJobs.Columns[5].Width) + dgvJobs.Columns[6].Width;

                        label26.Left = (label25.Left + dgvJobs.Columns[4].Width) +
                            dgvJobs.Columns[5].Width + dgvJobs.Columns[6].Width;
                        // label26 always covers the last group, columns 10–12, whichever of the
                        // two layouts is used.
                        label26.Width = (dgvJobs.Columns[10].Width + dgvJobs.Columns[11].Width) + dgvJobs.Columns[12].Width;
                    }
                    else
                    {
                        // With cyanmode on, label87 is placed over columns 7–9 between label25 and
                        // label26, and label26 moves right by the width of that group.
                        label87.Visible = true;
                        dgvJobs.Columns[7].Visible = true;
                        dgvJobs.Columns[8].Visible = true;
                        dgvJobs.Columns[9].Visible = true;

                        label24.Left = (dgvJobs.Left) + dgvJobs.Columns[0].Width;
                        label24.Width = (dgvJobs.Columns[1].Width + dgvJobs.Columns[2].Width) + dgvJobs.Columns[3].Width;

                        label25.Left = (label24.Left + dgvJobs.Columns[1].Width) + dgvJobs.Columns[2].Width + dgvJobs.Columns[3].Width;
                        label25.Width = (dgvJobs.Columns[4].Width + dgvJobs.Columns[5].Width) + dgvJobs.Columns[6].Width;

                        // label87 starts where label25's group ends. For example, if label25
                        // starts at 510 and columns 4–6 are 100 wide each, label87 starts at 810.
                        label87.Left = (label25.Left + dgvJobs.Columns[4].Width) +
                            dgvJobs.Columns[5].Width + dgvJobs.Columns[6].Width;
                        label87.Width = (dgvJobs.Columns[7].Width + dgvJobs.Columns[8].Width) + dgvJobs.Columns[9].Width;

                        label26.Left = (label87.Left + dgvJobs.Columns[7].Width) +
                            dgvJobs.Columns[8].Width + dgvJobs.Columns[9].Width;
                        label26.Width = (dgvJobs.Columns[10].Width + dgvJobs.Columns[11].Width) + dgvJobs.Columns[12].Width;
                    }

                    // The headers follow the same three-column pattern as in scan mode, with one
                    // more group (columns 10–12) and a different first-column text for each group.
                    dgvJobs.Columns[0].HeaderText = gs(2670);
                    dgvJobs.Columns[1].HeaderText = gs(2656);
                    dgvJobs.Columns[3].HeaderText = gs(2578);
                    dgvJobs.Columns[4].HeaderText = gs(2656);
                    dgvJobs.Columns[6].HeaderText = gs(2578);
                    dgvJobs.Columns[7].HeaderText = gs(2656);
                    dgvJobs.Columns[9].HeaderText = gs(2578);
                    dgvJobs.Columns[10].HeaderText = gs(2656);
                    dgvJobs.Columns[12].HeaderText = gs(2578);

                    // The measurement setting now covers four middle columns, including column 11.
                    if (Properties.Settings.Default.UseMetric)
                    {
                        dgvJobs.Columns[2].HeaderText = gs(2540);
                        dgvJobs.Columns[5].HeaderText = gs(2540);
                        dgvJobs.Columns[8].HeaderText = gs(2540);
                        dgvJobs.Columns[11].HeaderText = gs(2540);
                    }
                    else
                    {
                        dgvJobs.Columns[2].HeaderText = gs(3655);
                        dgvJobs.Columns[5].HeaderText = gs(3655);
                        dgvJobs.Columns[8].HeaderText = gs(3655);
                        dgvJobs.Columns[11].HeaderText = gs(3655);
                    }

                    // Formats are set on the hidden cyan columns too, so they are ready if the
                    // grid is rebuilt with cyanmode on.
                    dgvJobs.Columns[2].DefaultCellStyle.Format = "F3";
                    dgvJobs.Columns[3].DefaultCellStyle.FormatProvider = numberFormatInfo;
                    dgvJobs.Columns[3].DefaultCellStyle.Format = "C3";
                    dgvJobs.Columns[5].DefaultCellStyle.Format = "F3";
                    dgvJobs.Columns[6].DefaultCellStyle.FormatProvider = numberFormatInfo;
                    dgvJobs.Columns[6].DefaultCellStyle.Format = "C3";
                    dgvJobs.Columns[8].DefaultCellStyle.Format = "F3";
                    dgvJobs.Columns[9].DefaultCellStyle.FormatProvider = numberFormatInfo;
                    dgvJobs.Columns[9].DefaultCellStyle.Format = "C3";
                    dgvJobs.Columns[11].DefaultCellStyle.Format = "F3";
                    dgvJobs.Columns[12].DefaultCellStyle.FormatProvider = numberFormatInfo;
                    dgvJobs.Columns[12].DefaultCellStyle.Format = "C3";

                    dgvJobs.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                    dgvJobs.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                }
            }
            // The chart is drawn only after a non-empty result has been bound and laid out.
            DoJobChart();
            // The panel and the email and print buttons are enabled only on this path, after a
            // report has been built.
            panel6.Visible = true;
            btnEmail.Enabled = true;
            btnPrint.Enabled = true;
        }
        
        /// <summary>
        /// Shows totals grouped by the Description field in dgvDesc and the shared Desc table, with
        /// print_mode 5. The label set is lblDescBW, lblDescC, lblDescCyan and lblDescT.
        /// </summary>
        private void tsbDesc_Click(object sender, EventArgs e)
        {
            TurnOffAllPanels();
            lblWorking.Text = gs(2511);
            Application.DoEvents();
            print_mode = 5;

            dgvDesc.DataSource = null;

            Desc = new DataTable();
            String desc = "Description";
            if (scanmode)
            {
                // As for jobs, scan totals give ten columns: a name column and three groups of
                // three.
                ProcessData.GetScanTotalsByField(ref Desc, ref scandata, ref desc);
                lblHeader.Text = gs(2697) + ": " + gs(206);
                // An empty scan result shows a message and returns before binding, the chart and
                // enabling the buttons.
                if (Desc.Rows.Count == 0)
                {
                    lblWorking.Text = gs(2749);
                    return;
                }
                dgvDesc.DataSource = Desc;
                // Setting the row filter to empty makes the default view show every row of the new
                // table.
                Desc.DefaultView.RowFilter = "";

                dgvDesc.Columns[0].Width = 200;
                // In scan mode columns 7–9 hold the last group, so they are forced visible in case
                // an earlier print report with cyanmode off hid them.
                dgvDesc.Columns[7].Visible = true;
                dgvDesc.Columns[8].Visible = true;
                dgvDesc.Columns[9].Visible = true;

                // Unlike the job report, these label positions do not add the grid's Left. For
                // example, with column 0 at 200 and columns 1–3 at 90 each, lblDescBW starts at
                // 200 and is 270 wide.
                lblDescBW.Left = dgvDesc.Columns[0].Width;
                lblDescBW.Width = (dgvDesc.Columns[1].Width + dgvDesc.Columns[2].Width) + dgvDesc.Columns[3].Width;

                lblDescC.Left = (lblDescBW.Left + dgvDesc.Columns[1].Width) + dgvDesc.Columns[2].Width + dgvDesc.Columns[3].Width;
                lblDescC.Width = (dgvDesc.Columns[4].Width + dgvDesc.Columns[5].Width) + dgvDesc.Columns[6].Width;

                // lblDescCyan is hidden because scan data has no cyan group. lblDescT therefore
                // covers columns 7–9 here.
                lblDescCyan.Visible = false;

                lblDescT.Left = (lblDescC.Left + dgvDesc.Columns[4].Width) +
                    dgvDesc.Columns[5].Width + dgvDesc.Columns[6].Width;
                lblDescT.Width = (dgvDesc.Columns[7].Width + dgvDesc.Columns[8].Width) + dgvDesc.Columns[9].Width;

                dgvDesc.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgvDesc.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;

                // Headers use the same texts as the job report except for the name column.
                dgvDesc.Columns[0].HeaderText = gs(2672);
                dgvDesc.Columns[1].HeaderText = gs(3654);
                dgvDesc.Columns[3].HeaderText = gs(2578);
                dgvDesc.Columns[4].HeaderText = gs(3654);
                dgvDesc.Columns[6].HeaderText = gs(2578);
                dgvDesc.Columns[7].HeaderText = gs(3654);
                dgvDesc.Columns[9].HeaderText = gs(2578);
                // Only the middle column of each group changes with UseMetric.
                if (Properties.Settings.Default.UseMetric)
                {
                    dgvDesc.Columns[2].HeaderText = gs(2540);
                    dgvDesc.Columns[5].HeaderText = gs(2540);
                    dgvDesc.Columns[8].HeaderText = gs(2540);
                }
                else
                {
                    dgvDesc.Columns[2].HeaderText = gs(3655);
                    dgvDesc.Columns[5].HeaderText = gs(3655);
                    dgvDesc.Columns[8].HeaderText = gs(3655);
                }

                // Quantity and currency formats mirror the job report, with the cost columns using
                // numberFormatInfo.
                dgvDesc.Columns[2].DefaultCellStyle.Format = "F3";
                dgvDesc.Columns[3].DefaultCellStyle.FormatProvider = numberFormatInfo;
                dgvDesc.Columns[3].DefaultCellStyle.Format = "C3";
                dgvDesc.Columns[5].DefaultCellStyle.Format = "F3";
                dgvDesc.Columns[6].DefaultCellStyle.FormatProvider = numberFormatInfo;
                dgvDesc.Columns[6].DefaultCellStyle.Format = "C3";
                dgvDesc.Columns[8].DefaultCellStyle.Format = "F3";
                dgvDesc.Columns[9].DefaultCellStyle.FormatProvider = numberFormatInfo;
                dgvDesc.Columns[9].DefaultCellStyle.Format = "C3";

                // Selection is cleared after binding, so no cell shows as selected when the report
                // opens.
                dgvDesc.ClearSelection();
            }
            else
            {
                // The same service rates as in the job report: mono, colour and cyan, each with
                // 0/0 turned from NaN into 0.0.
                double monoServiceRate = (Double.IsNaN((double)dataGridView6[1, 0].Value / (double)dataGridView3[0, 0].Value)) ? 0.0 : (double)dataGridView6[1, 0].Value / (double)dataGridView3[0, 0].Value;
                double colorServiceRate = (Double.IsNaN((double)dataGridView6[1, 1].Value / (double)dataGridView3[1, 0].Value)) ? 0.0 : (double)dataGridView6[1, 1].Value / (double)dataGridView3[1, 0].Value;
                double cyanServiceRate = (Double.IsNaN((double)dataGridView6[1, 2].Value / (double)dataGridView3[2, 0].Value)) ? 0.0 : (double)dataGridView6[1, 2].Value / (double)dataGridView3[2, 0].Value;
                // The table is bound directly after this call. The layout below reads columns 0 to
                // 12 by position, so the call must produce that column order.
                ProcessData.GetTotalsByField(ref Desc, ref printdata, ref desc, monoServiceRate, colorServiceRate, cyanServiceRate, false);
                lblHeader.Text = gs(2697) + ": " + gs(1364) + " + " + gs(2502);
                dgvDesc.DataSource = Desc;
                Desc.DefaultView.RowFilter = "";

                dgvDesc.Columns[0].Width = 200;
                // With cyanmode off, columns 7–9 and lblDescCyan are hidden, and lblDescT jumps
                // straight from lblDescC's group to columns 10–12.
                if (cyanmode == false)
                {
                    lblDescCyan.Visible = false;
                    dgvDesc.Columns[7].Visible = false;
                    dgvDesc.Columns[8].Visible = false;
                    dgvDesc.Columns[9].Visible = false;
                    lblDescBW.Left = dgvDesc.Columns[0].Width;
                    lblDescBW.Width = (dgvDesc.Columns[1].Width + dgvDesc.Columns[2].Width) + dgvDesc.Columns[3].Width;
                    lblDescC.Left = (lblDescBW.Left + dgvDesc.Columns[1].Width) + dgvDesc.Columns[2].Width + dgvDesc.Columns[3].Width;
                    lblDescC.Width = (dgvDesc.Columns[4].Width + dgvDesc.Columns[5].Width) + dgvDesc.Columns[6].Width;

                    lblDescT.Left = (lblDescC.Left + dgvDesc.Columns[4].Width) +
                        dgvDesc.Columns[5].Width + dgvDesc.Columns[6].Width;
                    lblDescT.Width = (dgvDesc.Columns[10].Width + dgvDesc.Columns[11].Width) + dgvDesc.Columns[12].Width;
                }
                else
                {
                    // With cyanmode on, columns 7–9 are shown, and lblDescCyan sits over them
                    // between the colour and total labels.
                    lblDescCyan.Visible = true;
                    dgvDesc.Columns[7].Visible = true;
                    dgvDesc.Columns[8].Visible = true;
                    dgvDesc.Columns[9].Visible = true;
                    lblDescBW.Left = dgvDesc.Columns[0].Width;
                    lblDescBW.Width = (dgvDesc.Columns[1].Width + dgvDesc.Columns[2].Width) + dgvDesc.Columns[3].Width;
                    lblDescC.Left = (lblDescBW.Left + dgvDesc.Columns[1].Width) + dgvDesc.Columns[2].Width + dgvDesc.Columns[3].Width;
                    lblDescC.Width = (dgvDesc.Columns[4].Width + dgvDesc.Columns[5].Width) + dgvDesc.Columns[6].Width;

                    // lblDescCyan starts where lblDescC's group ends. For example, if lblDescC
                    // starts at 470 and columns 4–6 total 270, lblDescCyan starts at 740.
                    lblDescCyan.Left = (lblDescC.Left + dgvDesc.Columns[4].Width) +
                        dgvDesc.Columns[5].Width + dgvDesc.Columns[6].Width;
                    lblDescCyan.Width = (dgvDesc.Columns[7].Width + dgvDesc.Columns[8].Width) + dgvDesc.Columns[9].Width;

                    // lblDescT starts after the cyan group, so it moves right by the combined
                    // width of columns 7–9.
                    lblDescT.Left = (lblDescCyan.Left + dgvDesc.Columns[7].Width) +
                        dgvDesc.Columns[8].Width + dgvDesc.Columns[9].Width;
                    lblDescT.Width = (dgvDesc.Columns[10].Width + dgvDesc.Columns[11].Width) + dgvDesc.Columns[12].Width;
                }

                // These are the same print header texts as the job report, with a
                // description-specific name header.
                dgvDesc.Columns[0].HeaderText = gs(2672);
                dgvDesc.Columns[1].HeaderText = gs(2656);
                dgvDesc.Columns[3].HeaderText = gs(2578);
                dgvDesc.Columns[4].HeaderText = gs(2656);
                dgvDesc.Columns[6].HeaderText = gs(2578);
                dgvDesc.Columns[7].HeaderText = gs(2656);
                dgvDesc.Columns[9].HeaderText = gs(2578);
                dgvDesc.Columns[10].HeaderText = gs(2656);
                dgvDesc.Columns[12].HeaderText = gs(2578);

                // The UseMetric setting picks the middle header text for all four groups.
                if (Properties.Settings.Default.UseMetric)
                {
                    dgvDesc.Columns[2].HeaderText = gs(2540);
                    dgvDesc.Columns[5].HeaderText = gs(2540);
                    dgvDesc.Columns[8].HeaderText = gs(2540);
                    dgvDesc.Columns[11].HeaderText = gs(2540);
                }
                else
                {
                    dgvDesc.Columns[2].HeaderText = gs(3655);
                    dgvDesc.Columns[5].HeaderText = gs(3655);
                    dgvDesc.Columns[8].HeaderText = gs(3655);
                    dgvDesc.Columns[11].HeaderText = gs(3655);
                }

                // Numbers are right-aligned across the grid, and the name column is set back to
                // left.
                dgvDesc.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dgvDesc.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;

                // Column 11 gets the quantity format and column 12 the currency format, since
                // print data adds a fourth group.
                dgvDesc.Columns[2].DefaultCellStyle.Format = "F3";
                dgvDesc.Columns[3].DefaultCellStyle.FormatProvider = numberFormatInfo;
                dgvDesc.Columns[3].DefaultCellStyle.Format = "C3";
                dgvDesc.Columns[5].DefaultCellStyle.Format = "F3";
                dgvDesc.Columns[6].DefaultCellStyle.FormatProvider = numberFormatInfo;
                dgvDesc.Columns[6].DefaultCellStyle.Format = "C3";
                dgvDesc.Columns[8].DefaultCellStyle.Format = "F3";
                dgvDesc.Columns[9].DefaultCellStyle.FormatProvider = numberFormatInfo;
                dgvDesc.Columns[9].DefaultCellStyle.Format = "C3";
                dgvDesc.Columns[11].DefaultCellStyle.Format = "F3";
                dgvDesc.Columns[12].DefaultCellStyle.FormatProvider = numberFormatInfo;
                dgvDesc.Columns[12].DefaultCellStyle.Format = "C3";
                dgvDesc.ClearSelection();
            }
            // Both branches end here. The panel is shown and the buttons are enabled before the
            // chart is drawn, which is the reverse of the job report.
            panDesc.Visible = true;
            btnEmail.Enabled = true;
            btnPrint.Enabled = true;
            DoDescChart();
        }

        #endregion
    }
}
