/*
 * Builds the cost-summary page: it picks per-model rates from the settings, has ProcessData fill
 * the print and scan DataTables, binds those tables to grids, and draws pie, column and line
 * charts. The scan tables, grids and charts are built only when scanlogfound is set. The print
 * grid layout and charts are built only when exclusivescan is clear. GetCounters runs on every
 * call. Most charts read their values back from row 0 of the grids just bound, so each grid must
 * be bound and filled before its chart is built. The method shares many form fields with the rest
 * of the class (printdata, scandata, the result tables, the mode flags and the date pickers) and
 * ends by choosing the visible panels and header from scanmode.
 */
using System;
using System.Data;
using System.Drawing;
using System.Data.OleDb;
using System.Windows.Forms;


#region PageOne

namespace ELVELIA
{
    public partial class frmCostAppHome : Form
    {

        /// <summary>
        /// Rebuilds the whole summary page on each call. Series are cleared or recreated and titles
        /// are rebuilt, so a second call replaces what is shown instead of adding to it. It reads
        /// ModelName, monthlymode, cyanmode, exclusivescan, scanlogfound, scanmode and both date
        /// pickers, so these must be set before it runs.
        /// </summary>
        private void DoPage1()
        {
            print_mode = 1;
            // The export item is switched back on at every visit, so one failed probe does not
            // keep it off for good; the probe below can turn it off again.
            exportDataToolStripMenuItem.Enabled = true;
            try
            {
                // An Excel instance is started through COM only to test whether that is possible.
                // Quit and ReleaseComObject then close it and release the runtime-callable wrapper
                // at once, instead of leaving the process to the garbage collector.
                Microsoft.Office.Interop.Excel.Application excelApp = new Microsoft.Office.Interop.Excel.Application();
                excelApp.Quit();
                System.Runtime.InteropServices.Marshal.ReleaseComObject(excelApp);
            }
            catch (Exception)
            {
                // Any exception in the probe, including one from Quit or ReleaseComObject,
                // disables export and replaces the item's text with gs(2713).
                exportDataToolStripMenuItem.Enabled = false;
                exportDataToolStripMenuItem.Text = gs(2713);
            }
            TurnOffAllPanels();
            // DoEvents handles the window messages already queued, so the form can repaint after
            // TurnOffAllPanels before the long work below starts.
            Application.DoEvents();
            // numberFormatInfo is later given as the FormatProvider to the cost grids and to
            // dataGridView6, and its currency symbol is reloaded from settings on every call.
            numberFormatInfo.CurrencySymbol = ELVELIA.Properties.Settings.Default.CurrencySymbol;

            // tempdisp is passed by ref to PrintTotals and ScanTotals and selects which table they
            // build, so it is set explicitly before each of those calls.
            int tempdisp = 1;
            // All rates start at zero. The model switch overwrites only the ones its case names,
            // so any rate a case leaves out is passed on as zero.
            double divisor = 0;
            double blackref = 0;
            int Paraff = 0, Paraff_color = 0, Paraff_cyan = 0;
            double chg = 0, chg_color = 0, chg_cyan = 0;
            // enddate is the end of the selected range (dateTimePicker2). It is passed to
            // GetCounters.
            DateTime enddate = dateTimePicker2.Value;

            // ModelName is upper-cased before the match, so "ddp480" or "770k" find their cases.
            // In every case blackref and the Paraff values come from settings only in monthlymode
            // and are zero otherwise, while the chg values are read in either mode.
            switch (ModelName.ToUpper())
            {
                case "DDP480":
                    divisor = 1000;
                    // Outside monthlymode these zeros are what TonerServiceFees receives for
                    // blackref and the Paraff values.
                    blackref = monthlymode ? ELVELIA.Properties.Settings.Default.BMRDDP480Color : 0;
                    Paraff = monthlymode ? ELVELIA.Properties.Settings.Default.PADDP480Mono : 0;
                    Paraff_color = monthlymode ? ELVELIA.Properties.Settings.Default.PADDP480Color : 0;
                    Paraff_cyan = monthlymode ? ELVELIA.Properties.Settings.Default.PADDP480Cyan : 0;
                    chg = ELVELIA.Properties.Settings.Default.CHGDDP480Mono;
                    chg_color = ELVELIA.Properties.Settings.Default.CHGDDP480Color;
                    chg_cyan = ELVELIA.Properties.Settings.Default.CHGDDP480Cyan;
                    break;
                case "EST480":
                    divisor = 1000;
                    blackref = monthlymode ? ELVELIA.Properties.Settings.Default.BMREST480Color : 0;
                    Paraff = monthlymode ? ELVELIA.Properties.Settings.Default.PAEST480Mono : 0;
                    Paraff_color = monthlymode ? ELVELIA.Properties.Settings.Default.PAEST480Color : 0;
                    Paraff_cyan = monthlymode ? ELVELIA.Properties.Settings.Default.PAEST480Cyan : 0;
                    chg = ELVELIA.Properties.Settings.Default.CHGEST480Mono;
                    chg_color = ELVELIA.Properties.Settings.Default.CHGEST480Color;
                    chg_cyan = ELVELIA.Properties.Settings.Default.CHGEST480Cyan;
                    break;
                case "600":
                    divisor = 500;
                    blackref = monthlymode ? ELVELIA.Properties.Settings.Default.BMR600Color : 0;
                    Paraff = monthlymode ? ELVELIA.Properties.Settings.Default.PA600Mono : 0;
                    Paraff_color = monthlymode ? ELVELIA.Properties.Settings.Default.PA600Color : 0;
                    Paraff_cyan = monthlymode ? ELVELIA.Properties.Settings.Default.PA600Cyan : 0;
                    chg = ELVELIA.Properties.Settings.Default.CHG600Mono;
                    chg_color = ELVELIA.Properties.Settings.Default.CHG600Color;
                    chg_cyan = ELVELIA.Properties.Settings.Default.CHG600Cyan;
                    break;
                case "800":
                    divisor = 1000;
                    blackref = monthlymode ? ELVELIA.Properties.Settings.Default.BMR800Color : 0;
                    Paraff = monthlymode ? ELVELIA.Properties.Settings.Default.PA800Mono : 0;
                    Paraff_color = monthlymode ? ELVELIA.Properties.Settings.Default.PA800Color : 0;
                    Paraff_cyan = monthlymode ? ELVELIA.Properties.Settings.Default.PA800Cyan : 0;
                    chg = ELVELIA.Properties.Settings.Default.CHG800Mono;
                    chg_color = ELVELIA.Properties.Settings.Default.CHG800Color;
                    chg_cyan = ELVELIA.Properties.Settings.Default.CHG800Cyan;
                    break;
                case "900":
                    divisor = 1500;
                    blackref = monthlymode ? ELVELIA.Properties.Settings.Default.BMR900Color : 0;
                    Paraff = monthlymode ? ELVELIA.Properties.Settings.Default.PA900Mono : 0;
                    Paraff_color = monthlymode ? ELVELIA.Properties.Settings.Default.PA900Color : 0;
                    Paraff_cyan = monthlymode ? ELVELIA.Properties.Settings.Default.PA900Cyan : 0;
                    chg = ELVELIA.Properties.Settings.Default.CHG900Mono;
                    chg_color = ELVELIA.Properties.Settings.Default.CHG900Color;
                    chg_cyan = ELVELIA.Properties.Settings.Default.CHG900Cyan;
                    break;
                case "940":
                    divisor = 1000;
                    blackref = monthlymode ? ELVELIA.Properties.Settings.Default.BMR940Color : 0;
                    Paraff = monthlymode ? ELVELIA.Properties.Settings.Default.PA940Mono : 0;
                    Paraff_color = monthlymode ? ELVELIA.Properties.Settings.Default.PA940Color : 0;
                    Paraff_cyan = monthlymode ? ELVELIA.Properties.Settings.Default.PA940Cyan : 0;
                    chg = ELVELIA.Properties.Settings.Default.CHG940Mono;
                    chg_color = ELVELIA.Properties.Settings.Default.CHG940Color;
                    chg_cyan = ELVELIA.Properties.Settings.Default.CHG940Cyan;
                    break;
                case "770K":
                    // The K models read one setting per rate with no Mono/Color/Cyan suffix, so
                    // Paraff_color, Paraff_cyan, chg_color and chg_cyan stay at zero for them.
                    divisor = 200;
                    blackref = monthlymode ? ELVELIA.Properties.Settings.Default.BMR770 : 0;
                    Paraff = monthlymode ? ELVELIA.Properties.Settings.Default.PA770 : 0;
                    chg = ELVELIA.Properties.Settings.Default.CHG770;
                    break;
                case "7170K":
                    divisor = 400;
                    blackref = monthlymode ? ELVELIA.Properties.Settings.Default.BMR7170 : 0;
                    Paraff = monthlymode ? ELVELIA.Properties.Settings.Default.PA7170 : 0;
                    chg = ELVELIA.Properties.Settings.Default.CHG7170;
                    break;
                case "7570K":
                    divisor = 600;
                    blackref = monthlymode ? ELVELIA.Properties.Settings.Default.BMR7570 : 0;
                    Paraff = monthlymode ? ELVELIA.Properties.Settings.Default.PA7570 : 0;
                    chg = ELVELIA.Properties.Settings.Default.CHG7570;
                    break;
                case "7770K":
                    divisor = 550;
                    blackref = monthlymode ? ELVELIA.Properties.Settings.Default.BMR7770 : 0;
                    Paraff = monthlymode ? ELVELIA.Properties.Settings.Default.PA7770 : 0;
                    chg = ELVELIA.Properties.Settings.Default.CHG7770;
                    break;
                case "7970K":
                    divisor = 700;
                    blackref = monthlymode ? ELVELIA.Properties.Settings.Default.BMR7970 : 0;
                    Paraff = monthlymode ? ELVELIA.Properties.Settings.Default.PA7970 : 0;
                    chg = ELVELIA.Properties.Settings.Default.CHG7970;
                    break;
                // An unrecognised model sets every rate to zero, divisor included, and these zeros
                // are passed as they are to CartsUsed and TonerServiceFees.
                default:
                    divisor = 0;
                    blackref = 0;
                    Paraff = 0;
                    Paraff_color = 0;
                    Paraff_cyan = 0;
                    chg = 0;
                    chg_color = 0;
                    chg_cyan = 0;
                    break;
            }

            // When exclusivescan is set these calls are skipped, so printtotals, PrintUnits,
            // CartsCons, AveCov and TonerService keep whatever they held before this call.
            if (!exclusivescan)
            {
                // tempdisp 1 fills printtotals with counts and tempdisp 2 fills PrintUnits with
                // area, both from the same printdata.
                ProcessData.PrintTotals(ref printtotals, ref printdata, ref tempdisp);
                tempdisp = 2;
                ProcessData.PrintTotals(ref PrintUnits, ref printdata, ref tempdisp);
                // divisor from the model switch goes to CartsUsed by ref, so the CartsCons table
                // depends on which case matched above.
                ProcessData.CartsUsed(ref CartsCons, ref printdata, ref divisor);
                ProcessData.AverageCoverage(ref AveCov, ref printdata);
                // Arguments follow monthlymode and the data: blackref, then the Paraff/chg pairs
                // for mono, color and cyan in that order, then false.
                ProcessData.TonerServiceFees(monthlymode, ref TonerService, ref printdata, blackref, Paraff, chg, Paraff_color, chg_color, Paraff_cyan, chg_cyan, false);
            }
            // dataGridView7 is emptied on every call, before either branch runs. The print branch
            // later adds exactly one row, so repeated visits never stack rows.
            dataGridView7.Rows.Clear();

            // When scanlogfound is false, none of the scan grids or tfsChart, tfsChartB and
            // tfsChartC is touched, and they keep their earlier content.
            if (scanlogfound)
            {
                // tempdisp values 1 to 5 each build a different table from the same scandata, in
                // the order scantotals, scanunits, scancosts, scantocopy and scantocopycosts.
                tempdisp = 1;
                ProcessData.ScanTotals(ref scantotals, ref scandata, ref tempdisp);
                tempdisp = 2;
                ProcessData.ScanTotals(ref scanunits, ref scandata, ref tempdisp);
                tempdisp = 3;
                ProcessData.ScanTotals(ref scancosts, ref scandata, ref tempdisp);
                tempdisp = 4;
                ProcessData.ScanTotals(ref scantocopy, ref scandata, ref tempdisp);
                tempdisp = 5;
                ProcessData.ScanTotals(ref scantocopycosts, ref scandata, ref tempdisp);
                // ScanCountbyDate is the per-date table that the tfsChartB loops read row by row
                // further down.
                ProcessData.ScanCountbyDateType(ref ScanCountbyDate, ref scandata);

                //set scanning summary data grid
                dataGridViewScanSum.DataSource = scantotals;
                // Headers are set by column position, so every scan table bound here needs at
                // least three columns. Column 2 is the one labelled gs(2532) and later read for
                // totals.
                dataGridViewScanSum.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dataGridViewScanSum.Columns[0].HeaderText = gs(2530);
                dataGridViewScanSum.Columns[1].HeaderText = gs(2531);
                dataGridViewScanSum.Columns[2].HeaderText = gs(2532);

                //set scanning to portal/copy data grid
                dataGridViewScanToCopy.DataSource = scantocopy;
                dataGridViewScanToCopy.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                dataGridViewScanToCopy.Columns[0].HeaderText = gs(2530);
                dataGridViewScanToCopy.Columns[1].HeaderText = gs(2531);
                dataGridViewScanToCopy.Columns[2].HeaderText = gs(2532);

                //set scanning units data grid
                dataGridViewScanSumUnits.DataSource = scanunits;
                dataGridViewScanSumUnits.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                // F3 shows three decimals, so an area of 1.23456 appears as 1.235.
                dataGridViewScanSumUnits.Columns[0].DefaultCellStyle.Format = "F3";
                dataGridViewScanSumUnits.Columns[1].DefaultCellStyle.Format = "F3";
                dataGridViewScanSumUnits.Columns[2].DefaultCellStyle.Format = "F3";

                // Only the unit suffix differs: gs(2540) when UseMetric is set and gs(3655)
                // otherwise. The print units grid and the chart axes use the same pair.
                if (ELVELIA.Properties.Settings.Default.UseMetric)
                {
                    dataGridViewScanSumUnits.Columns[0].HeaderText = gs(2530) + " " + gs(2540);
                    dataGridViewScanSumUnits.Columns[1].HeaderText = gs(2531) + " " + gs(2540);
                    dataGridViewScanSumUnits.Columns[2].HeaderText = gs(2532) + " " + gs(2540);
                }
                else
                {
                    dataGridViewScanSumUnits.Columns[0].HeaderText = gs(2530) + " " + gs(3655);
                    dataGridViewScanSumUnits.Columns[1].HeaderText = gs(2531) + " " + gs(3655);
                    dataGridViewScanSumUnits.Columns[2].HeaderText = gs(2532) + " " + gs(3655);
                }

                //set scanning cost data grid
                dataGridViewScanCosts.DataSource = scancosts;
                // The two cost grids are aligned bottom-right, unlike the count and unit grids,
                // which use middle-right.
                dataGridViewScanCosts.DefaultCellStyle.Alignment = DataGridViewContentAlignment.BottomRight;
                dataGridViewScanCosts.Columns[0].HeaderText = gs(2530);
                dataGridViewScanCosts.Columns[1].HeaderText = gs(2531);
                dataGridViewScanCosts.Columns[2].HeaderText = gs(2532);
                // The provider carries the currency symbol loaded at the top of the method and is
                // used when the cells format their values.
                dataGridViewScanCosts.DefaultCellStyle.FormatProvider = numberFormatInfo;

                //set scanning to portal/copy cost data grid
                dataGridViewScanToCopyCosts.DataSource = scantocopycosts;
                dataGridViewScanToCopyCosts.DefaultCellStyle.Alignment = DataGridViewContentAlignment.BottomRight;
                dataGridViewScanToCopyCosts.Columns[0].HeaderText = gs(2530);
                dataGridViewScanToCopyCosts.Columns[1].HeaderText = gs(2531);
                dataGridViewScanToCopyCosts.Columns[2].HeaderText = gs(2532);
                dataGridViewScanToCopyCosts.DefaultCellStyle.FormatProvider = numberFormatInfo;

                // A bound DataGridView selects its first cell by default, so clearing the
                // selection leaves no cell highlighted when the page opens.
                dataGridViewScanSum.ClearSelection();
                dataGridViewScanToCopy.ClearSelection();
                dataGridViewScanSumUnits.ClearSelection();
                dataGridViewScanCosts.ClearSelection();
                dataGridViewScanToCopyCosts.ClearSelection();

                //set scanning chart
                tfsChart.Series[0].ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Pie;
                // The scan pie is drawn in 3D at 45 degrees of rotation and inclination and is
                // sized to panel2A so that it fills that panel.
                tfsChart.ChartAreas[0].Area3DStyle.Enable3D = true;
                tfsChart.ChartAreas[0].Area3DStyle.Rotation = 45;
                tfsChart.ChartAreas[0].Area3DStyle.Inclination = 45;
                tfsChart.Height = panel2A.Height;
                tfsChart.Width = panel2A.Width;
                tfsChart.Titles.Clear();
                // Both titles show column 2 of row 0 of the two scan count grids in brackets, one
                // title per grid.
                tfsChart.Titles.Add(gs(2757) + " (" + dataGridViewScanSum.Rows[0].Cells[2].Value.ToString() + ")");
                tfsChart.Titles.Add(gs(2758) + " (" + dataGridViewScanToCopy.Rows[0].Cells[2].Value.ToString() + ")");
                // Series1 is created on the first visit and only emptied on later ones, so its
                // points are rebuilt without duplicates.
                if (tfsChart.Series.IndexOf("Series1") == -1)
                {
                    tfsChart.Series.Add("Series1");
                }
                else
                {
                    tfsChart.Series["Series1"].Points.Clear();
                }

                // Points are addressed by position: point 0 is column 1 and point 1 is column 0 of
                // the scan-to-file grid, each labelled with the header text plus " STF".
                if (dataGridViewScanSum.Rows.Count > 0)
                {
                    tfsChart.Series["Series1"].Points.AddY((dataGridViewScanSum.Rows[0].Cells[1].Value));
                    tfsChart.Series["Series1"].Points[0].AxisLabel = gs(2531) + " STF";
                    tfsChart.Series["Series1"].Points[0].LegendText = gs(2531) + " STF";
                    tfsChart.Series["Series1"].Points[0].Label = dataGridViewScanSum.Rows[0].Cells[1].Value.ToString();
                    tfsChart.Series["Series1"].Points.AddY((dataGridViewScanSum.Rows[0].Cells[0].Value));
                    tfsChart.Series["Series1"].Points[1].AxisLabel = gs(2530) + " STF";
                    tfsChart.Series["Series1"].Points[1].LegendText = gs(2530) + " STF";
                    tfsChart.Series["Series1"].Points[1].Label = dataGridViewScanSum.Rows[0].Cells[0].Value.ToString();
                }
                if (dataGridViewScanToCopy.Rows.Count > 0)
                {
                    // Indexes 2 and 3 assume that the block above has already added points 0 and
                    // 1. The scan-to-copy points use gs(1364) where the others use " STF".
                    tfsChart.Series["Series1"].Points.AddY((dataGridViewScanToCopy.Rows[0].Cells[1].Value));
                    tfsChart.Series["Series1"].Points[2].AxisLabel = gs(2531) + " " + gs(1364);
                    tfsChart.Series["Series1"].Points[2].LegendText = gs(2531) + " " + gs(1364);
                    tfsChart.Series["Series1"].Points[2].Label = dataGridViewScanToCopy.Rows[0].Cells[1].Value.ToString();
                    tfsChart.Series["Series1"].Points.AddY((dataGridViewScanToCopy.Rows[0].Cells[0].Value));
                    tfsChart.Series["Series1"].Points[3].AxisLabel = gs(2530) + " " + gs(1364);
                    tfsChart.Series["Series1"].Points[3].LegendText = gs(2530) + " " + gs(1364);
                    tfsChart.Series["Series1"].Points[3].Label = dataGridViewScanToCopy.Rows[0].Cells[0].Value.ToString();
                }
                // Because the series are cleared first, each IndexOf check below finds nothing and
                // adds its series. They are added in the order gs(2531), gs(2530),
                // gs(2531)+gs(1364), gs(2530)+gs(1364), and that order is what the positional
                // indexes 1 to 3 in the ChartType lines refer to.
                tfsChartB.Series.Clear();
                // DataSource is set to ScanCountbyDate, but the plotted points are added one by
                // one by the loops below.
                tfsChartB.DataSource = ScanCountbyDate;
                tfsChartB.ChartAreas[0].Area3DStyle.Enable3D = false;
                tfsChartB.ChartAreas[0].Area3DStyle.Rotation = 0;
                tfsChartB.ChartAreas[0].Area3DStyle.Inclination = 0;
                tfsChartB.Height = panel2A.Height;
                tfsChartB.Width = panel2A.Width;
                if (tfsChartB.Series.IndexOf(gs(2531)) == -1)
                {
                    tfsChartB.Series.Add(gs(2531));
                }
                else
                {
                    tfsChartB.Series[gs(2531)].Points.Clear();
                }

                if (tfsChartB.Series.IndexOf(gs(2530)) == -1)
                {
                    tfsChartB.Series.Add(gs(2530));
                }
                else
                {
                    tfsChartB.Series[gs(2530)].Points.Clear();
                }
                // The scan-to-copy series names join the two strings with no space, while their
                // legend text below puts a space between them. Lookups by name must use the
                // unspaced form.
                if (tfsChartB.Series.IndexOf(gs(2531) + gs(1364)) == -1)
                {
                    tfsChartB.Series.Add(gs(2531) + gs(1364));
                }
                else
                {
                    tfsChartB.Series[gs(2531) + gs(1364)].Points.Clear();
                }
                if (tfsChartB.Series.IndexOf(gs(2530) + gs(1364)) == -1)
                {
                    tfsChartB.Series.Add(gs(2530) + gs(1364));
                }
                else
                {
                    tfsChartB.Series[gs(2530) + gs(1364)].Points.Clear();
                }

                tfsChartB.Series[gs(2531)].ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
                tfsChartB.Series[1].ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
                tfsChartB.Series[2].ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
                tfsChartB.Series[3].ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
                tfsChartB.ChartAreas[0].AxisX.LabelStyle.Format = "yyyy-MM-dd";

                // Each loop reads column 0 as the date plus one value column, from 1 to 4 in
                // series order, so ScanCountbyDate needs at least five columns in that layout.
                foreach (DataRow r in ScanCountbyDate.Select())
                {
                    DateTime date;
                    // If the date cell does not parse, date stays DateTime.MinValue and the point is
                    // plotted at that date.
                    DateTime.TryParse(r[0].ToString(), out date);
                    tfsChartB.Series[gs(2531)].Points.AddXY(date.Date, r.ItemArray[1]);
                }
                foreach (DataRow r in ScanCountbyDate.Select())
                {
                    DateTime date;
                    DateTime.TryParse(r[0].ToString(), out date);
                    tfsChartB.Series[gs(2530)].Points.AddXY(date.Date, r.ItemArray[2]);
                }
                // These two loops add the full parsed DateTime rather than date.Date, so any time
                // part in column 0 stays in the X value of the scan-to-copy series.
                foreach (DataRow r in ScanCountbyDate.Select())
                {
                    DateTime date;
                    DateTime.TryParse(r[0].ToString(), out date);
                    tfsChartB.Series[gs(2531) + gs(1364)].Points.AddXY(date, r.ItemArray[3]);
                }
                foreach (DataRow r in ScanCountbyDate.Select())
                {
                    DateTime date;
                    DateTime.TryParse(r[0].ToString(), out date);
                    tfsChartB.Series[gs(2530) + gs(1364)].Points.AddXY(date, r.ItemArray[4]);
                }
                // A border width of 5 draws each line series as a thick line. The legend texts add
                // " STF" or gs(1364) to the header text, with a space.
                tfsChartB.Series[gs(2531)].BorderWidth = 5;
                tfsChartB.Series[gs(2530)].BorderWidth = 5;
                tfsChartB.Series[gs(2531)].LegendText = gs(2531) + " STF";
                tfsChartB.Series[gs(2530)].LegendText = gs(2530) + " STF";
                tfsChartB.Series[gs(2531) + gs(1364)].BorderWidth = 5;
                tfsChartB.Series[gs(2530) + gs(1364)].BorderWidth = 5;
                tfsChartB.Series[gs(2531) + gs(1364)].LegendText = gs(2531) + " " + gs(1364);
                tfsChartB.Series[gs(2530) + gs(1364)].LegendText = gs(2530) + " " + gs(1364);
                tfsChartB.ChartAreas[0].AxisX.Title = gs(2538);
                tfsChartB.ChartAreas[0].AxisY.Title = gs(2615);

                // The range is counted inclusively. A difference of 2 whole days gives dayCount = 3.
                TimeSpan ts1 = dateTimePicker2.Value - dateTimePicker1.Value;
                // Because dayCount is an int, the averages below use integer division and are
                // truncated. For example, 10 scans over dayCount = 3 gives 3.
                int dayCount = ts1.Days + 1; //convert days to integer because timespan cannot divide by integer and double cannot divide into timespan properly

                // Titles are cleared and rebuilt from the daily averages, with one title for each
                // count grid that has rows.
                tfsChartB.Titles.Clear();
                if (dataGridViewScanSum.Rows.Count > 0)
                {
                    // Column 0 goes into aScanMono and column 1 into aScanColor, and each
                    // is printed next to its own label in the title string.
                    int aScanMono = (Convert.ToInt32(dataGridViewScanSum.Rows[0].Cells[0].Value)) / dayCount;
                    int aScanColor = (Convert.ToInt32(dataGridViewScanSum.Rows[0].Cells[1].Value)) / dayCount;
                    int aScanned = (Convert.ToInt32(dataGridViewScanSum.Rows[0].Cells[2].Value)) / dayCount;
                    string scantofileaverage = " - (" + gs(2535) + ":" + aScanColor + "   " + gs(2536) + ":" + aScanMono + "   " + gs(2537) + ":" + aScanned + " )";
                    tfsChartB.Titles.Add(gs(2676) + " " + scantofileaverage);
                }
                if (dataGridViewScanToCopy.Rows.Count > 0)
                {
                    // The scan-to-copy grid is averaged over the same dayCount and added as the
                    // second title, behind the scan-to-file one.
                    int aScanMono = (Convert.ToInt32(dataGridViewScanToCopy.Rows[0].Cells[0].Value)) / dayCount;
                    int aScanColor = (Convert.ToInt32(dataGridViewScanToCopy.Rows[0].Cells[1].Value)) / dayCount;
                    int aScanned = (Convert.ToInt32(dataGridViewScanToCopy.Rows[0].Cells[2].Value)) / dayCount;
                    string scantoportalcopyaverage = " - (" + gs(2535) + ":" + aScanColor + "   " + gs(2536) + ":" + aScanMono + "   " + gs(2537) + ":" + aScanned + " )";
                    tfsChartB.Titles.Add(gs(2766) + " " + scantoportalcopyaverage);
                }

                //set the chart
                tfsChartC.Series.Clear();
                // ResetAutoValues sets the properties that the chart computes itself, such as axis
                // ranges, back to automatic, so values from the previous build do not fix the
                // scale.
                tfsChartC.ResetAutoValues();
                // The units grid is set as DataSource, but the points are still added one by one
                // below.
                tfsChartC.DataSource = dataGridViewScanSumUnits;
                // The X axis is hidden because both series plot their point at the same X value.
                tfsChartC.ChartAreas[0].AxisX.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.False;
                tfsChartC.ChartAreas[0].Area3DStyle.Enable3D = true;
                tfsChartC.ChartAreas[0].Area3DStyle.Rotation = -85;
                tfsChartC.ChartAreas[0].Area3DStyle.Inclination = 15;
                tfsChartC.Height = panel2A.Height;
                tfsChartC.Width = panel2A.Width;
                // After the Clear above these checks always add, gs(2531) first and gs(2530)
                // second, so Series[0] in the ChartType line is the gs(2531) series.
                if (tfsChartC.Series.IndexOf(gs(2531)) == -1)
                {
                    tfsChartC.Series.Add(gs(2531));
                }
                else
                {
                    tfsChartC.Series[1].Points.Clear();
                }

                if (tfsChartC.Series.IndexOf(gs(2530)) == -1)
                {
                    tfsChartC.Series.Add(gs(2530));
                }
                else
                {
                    tfsChartC.Series[0].Points.Clear();
                }

                // Only Series[0] is set here. A newly added Series already defaults to the Column
                // type, which covers the gs(2530) series.
                tfsChartC.Series[0].ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Column;

                // The Y-axis title depends on two settings. With ScanCostByUnit it shows the area
                // unit, gs(2540) for metric and gs(3655) otherwise. Without ScanCostByUnit it is
                // gs(3654) in both unit systems.
                if (ELVELIA.Properties.Settings.Default.UseMetric)
                {
                    if (ELVELIA.Properties.Settings.Default.ScanCostByUnit)
                    {
                        tfsChartC.ChartAreas[0].AxisY.Title = gs(2540);
                    }
                    else
                    {
                        tfsChartC.ChartAreas[0].AxisY.Title = gs(3654);
                    }
                }
                else
                {
                    if (ELVELIA.Properties.Settings.Default.ScanCostByUnit)
                    {
                        tfsChartC.ChartAreas[0].AxisY.Title = gs(3655);
                    }
                    else
                    {
                        tfsChartC.ChartAreas[0].AxisY.Title = gs(3654);
                    }
                }
                if (dataGridViewScanSumUnits.Rows.Count > 0)
                {
                    tfsChartC.Titles.Clear();

                    // In area mode the total is column 2 of the units grid with three decimals. In
                    // count mode it is column 2 of both count grids added together with no
                    // decimals, so 120 in dataGridViewScanSum plus 30 in dataGridViewScanToCopy
                    // gives "(150)".
                    string scantotalunits;
                    if (ELVELIA.Properties.Settings.Default.ScanCostByUnit)
                    {
                        scantotalunits = "(" + Convert.ToDouble(dataGridViewScanSumUnits.Rows[0].Cells[2].Value).ToString("F3") + ")";
                    }
                    else
                    {
                        scantotalunits = "(" + (Convert.ToDouble(dataGridViewScanSum.Rows[0].Cells[2].Value) + Convert.ToDouble(dataGridViewScanToCopy.Rows[0].Cells[2].Value)).ToString("F0") + ")";
                    }

                    // The title text is gs(2543) for metric or gs(2542) for imperial in area mode,
                    // and gs(2760) in count mode for either unit system.
                    if (ELVELIA.Properties.Settings.Default.UseMetric)
                    {
                        if (ELVELIA.Properties.Settings.Default.ScanCostByUnit)
                        {
                            tfsChartC.Titles.Add(gs(2543) + " " + scantotalunits);
                        }
                        else
                        {
                            tfsChartC.Titles.Add(gs(2760) + " " + scantotalunits);
                        }
                    }
                    else
                    {
                        if (ELVELIA.Properties.Settings.Default.ScanCostByUnit)
                        {
                            tfsChartC.Titles.Add(gs(2542) + " " + scantotalunits);
                        }
                        else
                        {
                            tfsChartC.Titles.Add(gs(2760) + " " + scantotalunits);
                        }
                    }
                    // In area mode both series share X = column 2 rounded to two places, and Y is
                    // column 1 for gs(2531) and column 0 for gs(2530). The (double) cast unboxes,
                    // so those cells must hold doubles. Each label parses the cell text again, so
                    // text that does not parse shows as 0.000.
                    if (ELVELIA.Properties.Settings.Default.ScanCostByUnit == true)
                    {
                        tfsChartC.Series[gs(2531)].Points.AddXY((Math.Round((double)dataGridViewScanSumUnits.Rows[0].Cells[2].Value, 2)), (dataGridViewScanSumUnits.Rows[0].Cells[1].Value));
                        double scanColorArea;
                        double.TryParse(dataGridViewScanSumUnits.Rows[0].Cells[1].Value.ToString(), out scanColorArea);
                        tfsChartC.Series[gs(2531)].Label = gs(2531) + " - " + scanColorArea.ToString("F3");
                        tfsChartC.Series[gs(2530)].Points.AddXY((Math.Round((double)dataGridViewScanSumUnits.Rows[0].Cells[2].Value, 2)), (dataGridViewScanSumUnits.Rows[0].Cells[0].Value));
                        double scanMonoArea;
                        double.TryParse(dataGridViewScanSumUnits.Rows[0].Cells[0].Value.ToString(), out scanMonoArea);
                        tfsChartC.Series[gs(2530)].Label = gs(2530) + " - " + scanMonoArea.ToString("F3");
                    }
                    else
                    {
                        // In count mode the two count grids are added column by column. X is the
                        // sum of their column 2, and Y is the sum of column 1, or of column 0 for
                        // gs(2530). For example, column 1 values of 40 and 10 give Y = 50 and a
                        // label ending in " - 50".
                        tfsChartC.Series[gs(2531)].Points.AddXY(
                            Convert.ToDouble(dataGridViewScanSum.Rows[0].Cells[2].Value) + Convert.ToDouble(dataGridViewScanToCopy.Rows[0].Cells[2].Value),
                            Convert.ToDouble(dataGridViewScanSum.Rows[0].Cells[1].Value) + Convert.ToDouble(dataGridViewScanToCopy.Rows[0].Cells[1].Value));
                        tfsChartC.Series[gs(2531)].Label = gs(2531) + " - " + (Convert.ToDouble(dataGridViewScanSum.Rows[0].Cells[1].Value) + Convert.ToDouble(dataGridViewScanToCopy.Rows[0].Cells[1].Value)).ToString("F0");

                        tfsChartC.Series[gs(2530)].Points.AddXY(
                            Convert.ToDouble(dataGridViewScanSum.Rows[0].Cells[2].Value) + Convert.ToDouble(dataGridViewScanToCopy.Rows[0].Cells[2].Value),
                            Convert.ToDouble(dataGridViewScanSum.Rows[0].Cells[0].Value) + Convert.ToDouble(dataGridViewScanToCopy.Rows[0].Cells[0].Value));
                        tfsChartC.Series[gs(2530)].Label = gs(2530) + " - " + (Convert.ToDouble(dataGridViewScanSum.Rows[0].Cells[0].Value) + Convert.ToDouble(dataGridViewScanToCopy.Rows[0].Cells[0].Value)).ToString("F0");

                    }

                }

            }

            // CBonly is true only while radioButton2 is checked. Like english, enddate and
            // logname, it is passed to GetCounters by ref.
            bool CBonly = false;
            if (radioButton2.Checked)
                CBonly = true;

            // english is the inverse of the UseMetric setting: it is true only when imperial
            // units are selected, and it is passed as-is to GetCounters.
            bool english = true;
            if (ELVELIA.Properties.Settings.Default.UseMetric)
                english = false;

            // GetCounters fills Counters from the tbPrinterLog text, the end date and the two
            // flags. Counters later becomes the single row of dataGridView7.
            string logname = tbPrinterLog.Text;
            ProcessData.GetCounters(ref Counters, ref enddate, ref logname, ref english, ref CBonly);

            //set the tables
            dataGridView2.DataSource = printtotals;
            dataGridView2.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridView3.DataSource = PrintUnits;
            dataGridView3.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridView4.DataSource = CartsCons;
            dataGridView4.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridView5.DataSource = AveCov;
            dataGridView5.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridView6.DataSource = TonerService;
            dataGridView6.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            dataGridView7.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

            // The print layout indexes columns 0 to 3 of dataGridView2 to dataGridView5 and
            // columns 0 to 5 of dataGridView7, so the bound tables must have at least that many
            // columns.
            if (!exclusivescan)
            {
                dataGridView2.Columns[0].HeaderText = gs(2530);
                dataGridView2.Columns[1].HeaderText = gs(2531);
                dataGridView2.Columns[2].HeaderText = gs(2608);
                dataGridView2.Columns[3].HeaderText = gs(2532);

                // Column 2 (gs(2608)) is shown only in cyanmode. The same rule hides column 2 of
                // dataGridView5 and dataGridView3, columns 4 and 5 of dataGridView7, and the
                // gs(2608) chart series.
                if (!cyanmode)
                {
                    dataGridView2.Columns[2].Visible = false;
                }
                else
                {
                    dataGridView2.Columns[2].Visible = true;
                }

                // F2 shows two decimals, so 1.456 appears as 1.46.
                dataGridView4.Columns[0].HeaderText = gs(2610);
                dataGridView4.Columns[0].DefaultCellStyle.Format = "F2";
                dataGridView4.Columns[1].HeaderText = gs(2608);
                dataGridView4.Columns[1].DefaultCellStyle.Format = "F2";
                dataGridView4.Columns[2].HeaderText = gs(2609);
                dataGridView4.Columns[2].DefaultCellStyle.Format = "F2";
                dataGridView4.Columns[3].HeaderText = gs(2607);
                dataGridView4.Columns[3].DefaultCellStyle.Format = "F2";

                dataGridView5.Columns[0].HeaderText = gs(2530);
                // P2 multiplies by 100 and appends the culture's percent sign, so a stored 0.0525
                // is shown as 5.25 %.
                dataGridView5.Columns[0].DefaultCellStyle.Format = "P2";
                dataGridView5.Columns[1].HeaderText = gs(2531);
                dataGridView5.Columns[1].DefaultCellStyle.Format = "P2";
                dataGridView5.Columns[2].HeaderText = gs(2608);
                dataGridView5.Columns[2].DefaultCellStyle.Format = "P2";
                if (!cyanmode)
                {
                    dataGridView5.Columns[2].Visible = false;
                }
                else
                {
                    dataGridView5.Columns[2].Visible = true;
                }
                dataGridView6.DefaultCellStyle.FormatProvider = numberFormatInfo;
                dataGridView6.Columns[0].HeaderText = gs(5336);
                // The indexer takes [column, row], so these lines grey out columns 0 and 3 of row
                // 3. dataGridView6 therefore needs at least four rows and four columns.
                dataGridView6[0, 3].Style.BackColor = Color.Gray;
                dataGridView6[3, 3].Style.BackColor = Color.Gray;
                label82.Visible = true;

                // Outside monthlymode, columns 1 and 2 of row 3 get the same grey for background
                // and text, which hides their values, and label82 is hidden too.
                if (!monthlymode)
                {
                    dataGridView6[1, 3].Style.BackColor = Color.Gray;
                    dataGridView6[1, 3].Style.ForeColor = Color.Gray;
                    dataGridView6[2, 3].Style.BackColor = Color.Gray;
                    dataGridView6[2, 3].Style.ForeColor = Color.Gray;
                    label82.Visible = false;
                }
                dataGridView6.Columns[1].HeaderText = gs(2378);
                dataGridView6.Columns[2].HeaderText = gs(2532);
                // Column 2 is set apart with a light green background and a 5-pixel divider to its
                // right.
                dataGridView6.Columns[2].DefaultCellStyle.BackColor = Color.FromArgb(192, 255, 192);
                dataGridView6.Columns[2].DividerWidth = 5;
                dataGridView6.Columns[3].HeaderText = gs(2679);

                // Hiding row 2 makes the grid five row heights tall instead of six. label82 and
                // label14 move up by about 20 pixels, from y 311 and 332 to 291 and 311.
                if (!cyanmode)
                {
                    dataGridView6.Rows[2].Visible = false;
                    dataGridView6.Height = dataGridView6.RowTemplate.Height * 5;
                    label85.Visible = false;
                    label82.Location = new Point(25, 291);
                    label14.Location = new Point(25, 311);
                }
                else
                {
                    dataGridView6.Rows[2].Visible = true;
                    dataGridView6.Height = dataGridView6.RowTemplate.Height * 6;
                    label85.Visible = true;
                    label82.Location = new Point(25, 311);
                    label14.Location = new Point(25, 332);
                }

                // These are the six counter column headers, and columns 4 and 5 appear only in
                // cyanmode.
                dataGridView7.Columns[0].HeaderText = gs(2665);
                dataGridView7.Columns[1].HeaderText = gs(2666);
                dataGridView7.Columns[2].HeaderText = gs(2667);
                dataGridView7.Columns[3].HeaderText = gs(2668);
                dataGridView7.Columns[4].HeaderText = gs(2738);
                dataGridView7.Columns[5].HeaderText = gs(2739);
                if (!cyanmode)
                {
                    dataGridView7.Columns[4].Visible = false;
                    dataGridView7.Columns[5].Visible = false;
                }
                else
                {
                    dataGridView7.Columns[4].Visible = true;
                    dataGridView7.Columns[5].Visible = true;
                }

                // One row is added, and SetValues fills its cells from Counters in column order.
                // The Rows.Clear near the top keeps the grid at one row across calls.
                dataGridView7.Rows.Add(1);
                dataGridView7.Rows[0].SetValues(Counters);

                //set units
                if (ELVELIA.Properties.Settings.Default.UseMetric)
                {
                    // label1 and label16 take the same unit text as the column suffixes of
                    // dataGridView3.
                    label1.Text = gs(2540);
                    label16.Text = gs(2540);
                    dataGridView3.Columns[0].HeaderText = gs(2530) + " " + gs(2540);
                    dataGridView3.Columns[1].HeaderText = gs(2531) + " " + gs(2540);
                    dataGridView3.Columns[2].HeaderText = gs(2608) + " " + gs(2540);
                    dataGridView3.Columns[3].HeaderText = gs(2532) + " " + gs(2540);
                }
                else
                {
                    label1.Text = gs(3655);
                    label16.Text = gs(3655);
                    dataGridView3.Columns[0].HeaderText = gs(2530) + " " + gs(3655);
                    dataGridView3.Columns[1].HeaderText = gs(2531) + " " + gs(3655);
                    dataGridView3.Columns[2].HeaderText = gs(2608) + " " + gs(3655);
                    dataGridView3.Columns[3].HeaderText = gs(2532) + " " + gs(3655);
                }

                // All four unit columns show three decimals, matching the scan units grid.
                dataGridView3.Columns[0].DefaultCellStyle.Format = "F3";
                dataGridView3.Columns[1].DefaultCellStyle.Format = "F3";
                dataGridView3.Columns[2].DefaultCellStyle.Format = "F3";
                dataGridView3.Columns[3].DefaultCellStyle.Format = "F3";

                if (!cyanmode)
                {
                    dataGridView3.Columns[2].Visible = false;
                }
                else
                {
                    dataGridView3.Columns[2].Visible = true;
                }

                //set the chart
                chart1.Series[0].ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Pie;

                // chart1 follows the same pattern as tfsChart: Series1 is created once and then
                // only has its points cleared.
                if (chart1.Series.IndexOf("Series1") == -1)
                {
                    chart1.Series.Add("Series1");
                }
                else
                {
                    chart1.Series["Series1"].Points.Clear();
                }

                // Point 0 is column 1 and point 1 is column 0 of dataGridView2, and in cyanmode
                // point 2 is column 2. Each label joins the header text with the raw cell value.
                chart1.Series["Series1"].Points.AddY((dataGridView2.Rows[0].Cells[1].Value));
                chart1.Series["Series1"].Points[0].AxisLabel = gs(2531);
                chart1.Series["Series1"].Points[0].LegendText = gs(2531);
                chart1.Series["Series1"].Points[0].Label = gs(2531) + " - " + dataGridView2.Rows[0].Cells[1].Value.ToString();

                chart1.Series["Series1"].Points.AddY((dataGridView2.Rows[0].Cells[0].Value));
                chart1.Series["Series1"].Points[1].AxisLabel = gs(2530);
                chart1.Series["Series1"].Points[1].LegendText = gs(2530);
                chart1.Series["Series1"].Points[1].Label = gs(2530) + " - " + dataGridView2.Rows[0].Cells[0].Value.ToString();

                if (cyanmode)
                {
                    chart1.Series["Series1"].Points.AddY((dataGridView2.Rows[0].Cells[2].Value));
                    chart1.Series["Series1"].Points[2].AxisLabel = gs(2608);
                    chart1.Series["Series1"].Points[2].LegendText = gs(2608);
                    chart1.Series["Series1"].Points[2].Label = gs(2608) + " - " + dataGridView2.Rows[0].Cells[2].Value.ToString();
                }
                // The title is made again on every build, so it shows the current total.
                chart1.Titles.Clear();
                chart1.Titles.Add(gs(2524) + " (" + dataGridView2.Rows[0].Cells[3].Value.ToString() + ")");
                chart1.ChartAreas[0].Area3DStyle.Enable3D = true;
                chart1.ChartAreas[0].Area3DStyle.Rotation = 45;
                chart1.ChartAreas[0].Area3DStyle.Inclination = 45;
                // PieLabelStyle is a custom series property, and "Outside" draws the slice labels
                // outside the pie.
                chart1.Series["Series1"]["PieLabelStyle"] = "Outside";
                chart1.Height = panel2A.Height;
                chart1.Width = panel2A.Width;

                // tempdisp is set back to 2 so that the PrintTotals call below fills PrintUnits
                // the same way as the call near the top.
                tempdisp = 2;

                //set the chart
                chart2.Series.Clear();
                // As with tfsChartC, the automatic values are reset after Series.Clear so the old
                // data does not set the axis scale.
                chart2.ResetAutoValues();
                chart2.ChartAreas[0].AxisX.Enabled = System.Windows.Forms.DataVisualization.Charting.AxisEnabled.False;
                chart2.Titles.Clear();
                ProcessData.PrintTotals(ref PrintUnits, ref printdata, ref tempdisp);
                // dataGridView3 is set as DataSource, but the points are added one by one further
                // down.
                chart2.DataSource = dataGridView3;
                // After the Clear above, series are added as gs(2531) at index 0, gs(2530) at
                // index 1 and, in cyanmode, gs(2608) at index 2.
                if (chart2.Series.IndexOf(gs(2531)) == -1)
                {
                    chart2.Series.Add(gs(2531));
                }
                else
                {
                    chart2.Series[0].Points.Clear();
                }

                if (chart2.Series.IndexOf(gs(2530)) == -1)
                {
                    chart2.Series.Add(gs(2530));
                }
                else
                {
                    chart2.Series[1].Points.Clear();
                }

                if (cyanmode)
                {
                    if (chart2.Series.IndexOf(gs(2608)) == -1)
                    {
                        chart2.Series.Add(gs(2608));
                    }
                    else
                    {
                        chart2.Series[2].Points.Clear();
                    }
                }
                // The titles were cleared above, so the title is built on every visit. It shows
                // column 3 of the units grid with three decimals.
                if (chart2.Titles.Count == 0)
                {
                    double comparevalue;
                    double.TryParse(dataGridView3.Rows[0].Cells[3].Value.ToString(), out comparevalue);
                    string comparevalueunit = "(" + comparevalue.ToString("F3") + ")";
                    if (ELVELIA.Properties.Settings.Default.UseMetric)
                    {
                        chart2.Titles.Add(cyanmode ? gs(2735) + " " + comparevalueunit : gs(2543) + " " + comparevalueunit);
                    }
                    else
                    {
                        chart2.Titles.Add(cyanmode ? gs(2736) + " " + comparevalueunit : gs(2542) + " " + comparevalueunit);
                    }
                }

                // Only Series[0] is set here. The other series keep the Column type that a new
                // Series has by default.
                chart2.Series[0].ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Column;

                // Every series uses X = column 2 of dataGridView3 rounded to two places (12.3456
                // becomes 12.35), so all columns share one category. Y is column 1, column 0 and,
                // in cyanmode, column 2. The (double) casts require these cells to hold doubles.
                chart2.Series[gs(2531)].Points.AddXY(Math.Round((double)dataGridView3.Rows[0].Cells[2].Value, 2), (dataGridView3.Rows[0].Cells[1].Value));
                double colorArea;
                double.TryParse(dataGridView3.Rows[0].Cells[1].Value.ToString(), out colorArea);
                chart2.Series[gs(2531)].Label = gs(2531) + " - " + colorArea.ToString("F3");
                // Only the gs(2531) label may go outside the plot area. It must not overlap
                // markers and moves upward when it collides.
                chart2.Series[gs(2531)].SmartLabelStyle.AllowOutsidePlotArea = System.Windows.Forms.DataVisualization.Charting.LabelOutsidePlotAreaStyle.Yes;
                chart2.Series[gs(2531)].SmartLabelStyle.IsMarkerOverlappingAllowed = false;
                chart2.Series[gs(2531)].SmartLabelStyle.MovingDirection = System.Windows.Forms.DataVisualization.Charting.LabelAlignmentStyles.Top;
                chart2.Series[gs(2530)].Points.AddXY((Math.Round((double)dataGridView3.Rows[0].Cells[2].Value, 2)), (dataGridView3.Rows[0].Cells[0].Value));
                double monoArea;
                // As in the scan chart, each label parses the cell text again, so text that does
                // not parse shows as 0.000.
                double.TryParse(dataGridView3.Rows[0].Cells[0].Value.ToString(), out monoArea);
                chart2.Series[gs(2530)].Label = gs(2530) + " - " + monoArea.ToString("F3");
                if (cyanmode)
                {
                    chart2.Series[gs(2608)].Points.AddXY((Math.Round((double)dataGridView3.Rows[0].Cells[2].Value, 2)), (dataGridView3.Rows[0].Cells[2].Value));
                    double cyanArea;
                    double.TryParse(dataGridView3.Rows[0].Cells[2].Value.ToString(), out cyanArea);
                    chart2.Series[gs(2608)].Label = gs(2608) + " - " + cyanArea.ToString("F3");
                }

                // The Y-axis title is the area unit, gs(2540) for metric and gs(3655) otherwise,
                // and it does not depend on ScanCostByUnit here.
                if (ELVELIA.Properties.Settings.Default.UseMetric)
                {
                    chart2.ChartAreas[0].AxisY.Title = gs(2540);
                }
                else
                {
                    chart2.ChartAreas[0].AxisY.Title = gs(3655);
                }
                chart2.ChartAreas[0].Area3DStyle.Enable3D = true;
                chart2.ChartAreas[0].Area3DStyle.Rotation = -85;
                chart2.ChartAreas[0].Area3DStyle.Inclination = 15;

                // PrintCountbyDate has to be filled here, before chart3 is bound to it and read
                // row by row.
                ProcessData.PrintCountbyDateType(ref PrintCountbyDate, ref printdata, false);

                chart2.Height = panel2A.Height;
                chart2.Width = panel2A.Width;


                //set the chart
                chart3.Series.Clear();
                // After Series.Clear the checks always add, in the order gs(2531), gs(2530) and,
                // in cyanmode, gs(2608), which is why Series[1] below is the gs(2530) series.
                chart3.DataSource = PrintCountbyDate;
                if (chart3.Series.IndexOf(gs(2531)) == -1)
                {
                    chart3.Series.Add(gs(2531));
                }
                else
                {
                    chart3.Series[gs(2531)].Points.Clear();
                }

                if (chart3.Series.IndexOf(gs(2530)) == -1)
                {
                    chart3.Series.Add(gs(2530));
                }
                else
                {
                    chart3.Series[gs(2530)].Points.Clear();
                }

                if (cyanmode)
                {
                    if (chart3.Series.IndexOf(gs(2608)) == -1)
                    {
                        chart3.Series.Add(gs(2608));
                    }
                    else
                    {
                        chart3.Series[gs(2608)].Points.Clear();
                    }
                }

                chart3.Series[gs(2531)].ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
                chart3.Series[1].ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;

                if (cyanmode)
                {
                    chart3.Series[gs(2608)].ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
                }

                // X-axis labels use the yyyy-MM-dd pattern, the same as in tfsChartB.
                chart3.ChartAreas[0].AxisX.LabelStyle.Format = "yyyy-MM-dd";

                // Column 0 is parsed as the date, and columns 1, 2 and 3 feed the gs(2531),
                // gs(2530) and gs(2608) series. All three loops use date.Date, so any time part is
                // dropped.
                foreach (DataRow r in PrintCountbyDate.Select())
                {
                    DateTime date;
                    DateTime.TryParse(r[0].ToString(), out date);
                    chart3.Series[gs(2531)].Points.AddXY(date.Date, r.ItemArray[1]);
                }
                foreach (DataRow r in PrintCountbyDate.Select())
                {
                    DateTime date;
                    DateTime.TryParse(r[0].ToString(), out date);
                    chart3.Series[gs(2530)].Points.AddXY(date.Date, r.ItemArray[2]);
                }
                if (cyanmode)
                {
                    foreach (DataRow r in PrintCountbyDate.Select())
                    {
                        DateTime date;
                        DateTime.TryParse(r[0].ToString(), out date);
                        chart3.Series[gs(2608)].Points.AddXY(date.Date, r.ItemArray[3]);
                    }
                    chart3.Series[gs(2608)].BorderWidth = 5;
                }

                // The mono and color lines get the same thick border as the cyan line set inside
                // the cyanmode block.
                chart3.Series[gs(2531)].BorderWidth = 5;
                chart3.Series[gs(2530)].BorderWidth = 5;


                chart3.ChartAreas[0].AxisX.Title = gs(2538);
                chart3.ChartAreas[0].AxisY.Title = gs(2539);

                DateTime fromtime = dateTimePicker1.Value;
                DateTime totime = dateTimePicker2.Value;
                // Days counts whole days only. From 09:00 on one day to 08:00 two days later is 1
                // day 23 hours, so Days is 1 and dayCount is 2.
                TimeSpan ts2 = totime - fromtime;
                // Same inclusive day count as for scans. With dayCount = 3, a total of 100 pages averages
                // 33 per day.
                int dayCount = ts2.Days + 1;
                // Convert.ToInt32 rounds a fractional cell to the nearest integer, with ties going
                // to the even number, before the integer division, so 10.5 becomes 10. Column 2 is
                // averaged even outside cyanmode, but the title shows it only in cyanmode.
                int aMono = (Convert.ToInt32(dataGridView2.Rows[0].Cells[0].Value)) / dayCount;
                int aColor = (Convert.ToInt32(dataGridView2.Rows[0].Cells[1].Value)) / dayCount;
                int aCyan = (Convert.ToInt32(dataGridView2.Rows[0].Cells[2].Value)) / dayCount;
                int aTotal = (Convert.ToInt32(dataGridView2.Rows[0].Cells[3].Value)) / dayCount;

                string strPrintAverage;
                // The title shows gs(2535) with the column 1 average, gs(2536) with the column 0
                // average and gs(2537) with the total average. The cyan form inserts gs(2748)
                // directly followed by the cyan average.
                if (!cyanmode)
                {
                    strPrintAverage = " - (" + gs(2535) + ":" + aColor + "   " + gs(2536) + ":" + aMono + "   " + gs(2537) + ":" + aTotal + " )";
                }
                else
                {
                    strPrintAverage = " - (" + gs(2535) + ":" + aColor + "   " + gs(2536) + ":" + aMono + "   " + gs(2748) + aCyan + "   " + gs(2537) + ":" + aTotal + " )";
                }
                // Like the other charts, the title is made again on every build, so it shows the
                // current averages.
                chart3.Titles.Clear();
                chart3.Titles.Add(gs(2534) + strPrintAverage);
                chart3.ChartAreas[0].Area3DStyle.Enable3D = false;
                chart3.ChartAreas[0].Area3DStyle.Rotation = 0;
                chart3.ChartAreas[0].Area3DStyle.Inclination = 0;
                chart3.Height = panel2A.Height;
                chart3.Width = panel2A.Width;

                // Clearing the selection after the grids are filled leaves no cell highlighted in
                // any print grid.
                dataGridView2.ClearSelection();
                dataGridView3.ClearSelection();
                dataGridView4.ClearSelection();
                dataGridView5.ClearSelection();
                dataGridView6.ClearSelection();
                dataGridView7.ClearSelection();

            }
            // panel2 is made visible in both branches. scanmode decides whether panelScanSum or
            // panel2A is shown with it and which header text is used.
            if (scanmode)
            {

                panel2.Visible = true;
                panelScanSum.Visible = true;

                lblHeader.Text = gs(2677);

                if (exclusivescan)
                {
                    // In scan-only sessions toolStripButton9 is disabled as well. It is not
                    // re-enabled anywhere in this method.
                    toolStripButton9.Enabled = false;
                }
            }
            else
            {
                panel2.Visible = true;
                panel2A.Visible = true;
                lblHeader.Text = gs(2719);
            }
        }
    }
}


#endregion
