/*
 * Builds a printable summary image of the current cost or scan view. It hides every chart and
 * chart button, snapshots the data panel (panelScanSum in scan mode, panel2A otherwise) into
 * memoryImage for pbData, then renders three charts at reduced size into fresh bitmaps for
 * pbChart1, pbChart2 and pbChart3. It then lays those picture boxes out inside panelPrint and
 * fills its header and cost labels from form state and application settings. Finally it draws
 * panelPrint into a new memoryImage. The flags scanmode, monthlymode, cyanmode and exclusivescan
 * pick which controls, texts and rates are used, and exclusivescan also overwrites the ModelName
 * and PrinterIP fields.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms.DataVisualization;

namespace ELVELIA
{
    public partial class frmCostAppHome : Form
    {
        private void CaptureScreens()
        {
            // Charts are hidden before the panel snapshot, so the captured panel shows only what
            // lies beneath them; each chart is made visible again only briefly while it is drawn
            // on its own further down.
            if (chart1.Visible)
            { chart1.Visible = false; }
            if (chart2.Visible)
            { chart2.Visible = false; }
            if (chart3.Visible)
            { chart3.Visible = false; }
            if (tfsChart.Visible)
            { tfsChart.Visible = false; }
            if (tfsChartB.Visible)
            { tfsChartB.Visible = false; }
            if (tfsChartC.Visible)
            { tfsChartC.Visible = false; }
            memoryImage = scanmode ? new Bitmap(panelScanSum.Width, panelScanSum.Height) : new Bitmap(panel2A.Width, panel2A.Height);
            // A white, borderless panel gives the capture a print-like look; both panels get their
            // control colour and 3D border back after the three charts have been drawn.
            panel2A.BackColor = Color.White;
            panelScanSum.BackColor = Color.White;
            panel2A.BorderStyle = BorderStyle.None;
            panelScanSum.BorderStyle = BorderStyle.None;

            // All six chart buttons are hidden before the snapshot so none of them appears in the
            // image; afterwards only the three buttons that belong to the current mode are shown
            // again.
            btnChart1.Visible = false;
            btnChart2.Visible = false;
            btnChart3.Visible = false;
            btntfsChart.Visible = false;
            btntfsChartB.Visible = false;
            btntfsChartC.Visible = false;

            if (!scanmode)
            {
                panel2A.DrawToBitmap(memoryImage, new Rectangle(0, 0, panel2A.Width, panel2A.Height));
                btnChart1.Visible = true;
                btnChart2.Visible = true;
                btnChart3.Visible = true;
            }
            else
            {
                panelScanSum.DrawToBitmap(memoryImage, new Rectangle(0, 0, panelScanSum.Width, panelScanSum.Height));
                btntfsChart.Visible = true;
                btntfsChartB.Visible = true;
                btntfsChartC.Visible = true;
            }
            // pbData keeps this bitmap even though memoryImage is replaced later, because the
            // field is reassigned to a new Bitmap rather than drawn over.
            pbData.Image = memoryImage;

            // The first two chart bitmaps are half the size of panel2A, minus 3 pixels in width,
            // in both modes; for a 1000x600 panel each is 497x300. A new bitmap is created before
            // every chart, so each picture box holds its own image.
            memoryImage2 = new Bitmap(panel2A.Width / 2 - 3, panel2A.Height / 2);
            if (!scanmode)
            {
                // The chart is halved in size, made visible just long enough to draw, and then set
                // to the full size of panel2A, not to its previous size, and hidden again.
                chart1.Height = chart1.Height / 2;
                chart1.Width = chart1.Width / 2;
                chart1.Visible = true;
                chart1.DrawToBitmap(memoryImage2, new Rectangle(0, 0, chart1.Width, chart1.Height));
                chart1.Height = panel2A.Height;
                chart1.Width = panel2A.Width;
                chart1.Visible = false;
            }
            else
            {
                // In scan mode the same halve, draw and reset steps are applied to tfsChart, and
                // it is also reset to the size of panel2A.
                tfsChart.Height = tfsChart.Height / 2;
                tfsChart.Width = tfsChart.Width / 2;
                tfsChart.Visible = true;
                tfsChart.DrawToBitmap(memoryImage2, new Rectangle(0, 0, tfsChart.Width, tfsChart.Height));
                tfsChart.Height = panel2A.Height;
                tfsChart.Width = panel2A.Width;
                tfsChart.Visible = false;
            }
            pbChart1.Image = memoryImage2;
            memoryImage2 = new Bitmap(panel2A.Width / 2 - 3, panel2A.Height / 2);
            if (!scanmode)
            {
                chart2.Height = chart2.Height / 2;
                chart2.Width = chart2.Width / 2;
                chart2.Visible = true;
                chart2.DrawToBitmap(memoryImage2, new Rectangle(0, 0, chart2.Width, chart2.Height));
                chart2.Height = panel2A.Height;
                chart2.Width = panel2A.Width;
                chart2.Visible = false;
            }
            else
            {
                // In scan mode the second slot shows tfsChartC, while tfsChartB goes to the third
                // slot.
                tfsChartC.Height = tfsChartC.Height / 2;
                tfsChartC.Width = tfsChartC.Width / 2;
                tfsChartC.Visible = true;
                tfsChartC.DrawToBitmap(memoryImage2, new Rectangle(0, 0, tfsChartC.Width, tfsChartC.Height));
                tfsChartC.Height = panel2A.Height;
                tfsChartC.Width = panel2A.Width;
                tfsChartC.Visible = false;
            }
            pbChart2.Image = memoryImage2;
            // The third chart spans the whole width and only its height is halved, so it sits as a
            // wide strip below the two side-by-side charts.
            memoryImage2 = new Bitmap(panel2A.Width, panel2A.Height / 2);
            if (!scanmode)
            {
                chart3.Height = chart3.Height / 2;
                chart3.Visible = true;
                chart3.DrawToBitmap(memoryImage2, new Rectangle(0, 0, chart3.Width, chart3.Height));
                chart3.Height = panel2A.Height;
                chart3.Visible = false;
            }
            else
            {
                tfsChartB.Height = tfsChartB.Height / 2;
                tfsChartB.Visible = true;
                tfsChartB.DrawToBitmap(memoryImage2, new Rectangle(0, 0, tfsChartB.Width, tfsChartB.Height));
                tfsChartB.Height = panel2A.Height;
                tfsChartB.Visible = false;
            }

            pbChart3.Image = memoryImage2;

            //// restore
            panel2A.BackColor = SystemColors.Control;
            panelScanSum.BackColor = SystemColors.Control;
            panel2A.BorderStyle = BorderStyle.Fixed3D;
            panelScanSum.BorderStyle = BorderStyle.Fixed3D;

            // The width is the left margin plus the image plus the same margin again; with pbData
            // at Left 10 and Width 800, panelPrint becomes 820 wide. panel9 is then centred across
            // that width.
            panelPrint.Width = pbData.Left + pbData.Width + pbData.Left;
            panel9.Left = panelPrint.Width / 2 - panel9.Width / 2;

            // pbChart1 and pbChart2 sit in one row 5 pixels below pbData, pbChart3 goes 5 pixels
            // below that row, and a 10 pixel bottom margin finishes the height.
            pbChart1.Left = pbData.Left;
            pbChart1.Top = pbData.Top + pbData.Height + 5;
            pbChart2.Left = pbChart1.Left + pbChart2.Width + 4;
            pbChart2.Top = pbChart1.Top;
            pbChart3.Left = pbData.Left;
            pbChart3.Top = pbChart1.Top + pbChart1.Height + 5;
            panelPrint.Height = pbChart3.Top + pbChart3.Height + 10;
            // This bitmap is sized to the panelPrint layout just computed, so the layout steps
            // must run before it is created.
            memoryImage = new Bitmap(panelPrint.Width, panelPrint.Height);

            // "HH" is the 24-hour clock, so a morning and an evening time print apart. The period
            // labels below use the same format.
            label38.Text = DateTime.Now.ToString("yyyy-MM-dd  HH:mm:ss");
            // In exclusive scan mode the model name from settings replaces the ModelName field and
            // the printer address shows as not available. Both are fields, so the change lasts
            // beyond this call.
            if (exclusivescan) { ModelName = Properties.Settings.Default.ExclusiveScanModel; PrinterIP = ": N/A"; }
            label39.Text = ModelName.ToUpper() + "\r\n" + menuStripSerialTb.Text + "\r\n" + menuStripCustomerTb.Text;
            // Only the text before the first '%' is shown; an address without '%' is shown
            // unchanged.
            label41.Text = PrinterIP.Contains("%") ? PrinterIP.Substring(0, PrinterIP.IndexOf('%')) : PrinterIP;
            // The title depends on both flags: monthly or not picks the second line, and scan or
            // not picks the first line.
            if (monthlymode)
            { lblPrintModelName.Text = scanmode ? "KIP " + gs(206) + "\r\n" + gs(2720) : "KIP " + gs(1364) + " + " + gs(2502) + "\r\n" + gs(2720); }
            else
            { lblPrintModelName.Text = scanmode ? "KIP " + gs(206) + "\r\n" + gs(2634) : "KIP " + gs(1364) + " + " + gs(2502) + "\r\n" + gs(2634); }
            // The two period labels show the start and end values of the date pickers, with the
            // same 24-hour format as the print time.
            label53.Text = dateTimePicker1.Value.ToString("yyyy-MM-dd  HH:mm:ss");
            label55.Text = dateTimePicker2.Value.ToString("yyyy-MM-dd  HH:mm:ss");
            var sym = Properties.Settings.Default.CurrencySymbol;
            // With CostOverride the rates are read per model from settings; otherwise only four
            // labels are set from the fee fields, and the other cost labels keep whatever text
            // they already held.
            if (Properties.Settings.Default.CostOverride)
            {
                double tm = 0;
                double tc = 0;
                double ty = 0;
                double bmr = 0;
                int pam = 0;
                int pac = 0;
                int pay = 0;
                double chm = 0;
                double chc = 0;
                double chy = 0;
                // The four scan rates are formatted with three decimals ahead of time and are used
                // only in scan mode.
                string scm = Properties.Settings.Default.ScanMono.ToString("N3");
                string scc = Properties.Settings.Default.ScanColor.ToString("N3");
                string tcm = Properties.Settings.Default.ScanToCopyMono.ToString("N3");
                string tcc = Properties.Settings.Default.ScanToCopyColor.ToString("N3");
                // The model name is compared in upper case. A model with no matching case leaves
                // every rate at zero, so the labels show 0 values. The K models set only the mono
                // values, so their colour and cyan values stay zero. The "940" case reads the
                // settings that have no model suffix for mono and colour toner.
                switch (ModelName.ToUpper())
                {
                    case "DDP480":
                        tm = Properties.Settings.Default.TonerMonoDDP480;
                        tc = Properties.Settings.Default.TonerColorDDP480;
                        ty = Properties.Settings.Default.TonerCyanDDP480;
                        bmr = Properties.Settings.Default.BMRDDP480Color;
                        pam = Properties.Settings.Default.PADDP480Mono;
                        pac = Properties.Settings.Default.PADDP480Color;
                        pay = Properties.Settings.Default.PADDP480Cyan;
                        chm = Properties.Settings.Default.CHGDDP480Mono;
                        chc = Properties.Settings.Default.CHGDDP480Color;
                        chy = Properties.Settings.Default.CHGDDP480Cyan;
                        break;
                    case "EST480":
                        tm = Properties.Settings.Default.TonerMonoEST480;
                        tc = Properties.Settings.Default.TonerColorEST480;
                        ty = Properties.Settings.Default.TonerCyanEST480;
                        bmr = Properties.Settings.Default.BMREST480Color;
                        pam = Properties.Settings.Default.PAEST480Mono;
                        pac = Properties.Settings.Default.PAEST480Color;
                        pay = Properties.Settings.Default.PAEST480Cyan;
                        chm = Properties.Settings.Default.CHGEST480Mono;
                        chc = Properties.Settings.Default.CHGEST480Color;
                        chy = Properties.Settings.Default.CHGEST480Cyan;
                        break;
                    case "800":
                        tm = Properties.Settings.Default.TonerMono800;
                        tc = Properties.Settings.Default.TonerColor800;
                        ty = Properties.Settings.Default.TonerCyan800;
                        bmr = Properties.Settings.Default.BMR800Color;
                        pam = Properties.Settings.Default.PA800Mono;
                        pac = Properties.Settings.Default.PA800Color;
                        pay = Properties.Settings.Default.PA800Cyan;
                        chm = Properties.Settings.Default.CHG800Mono;
                        chc = Properties.Settings.Default.CHG800Color;
                        chy = Properties.Settings.Default.CHG800Cyan;
                        break;
                    case "600":
                        tm = Properties.Settings.Default.TonerMono600;
                        tc = Properties.Settings.Default.TonerColor600;
                        ty = Properties.Settings.Default.TonerCyan600;
                        bmr = Properties.Settings.Default.BMR600Color;
                        pam = Properties.Settings.Default.PA600Mono;
                        pac = Properties.Settings.Default.PA600Color;
                        pay = Properties.Settings.Default.PA600Cyan;
                        chm = Properties.Settings.Default.CHG600Mono;
                        chc = Properties.Settings.Default.CHG600Color;
                        chy = Properties.Settings.Default.CHG600Cyan;
                        break;
                    case "900":
                        tm = Properties.Settings.Default.TonerMono900;
                        tc = Properties.Settings.Default.TonerColor900;
                        ty = Properties.Settings.Default.TonerCyan900;
                        bmr = Properties.Settings.Default.BMR900Color;
                        pam = Properties.Settings.Default.PA900Mono;
                        pac = Properties.Settings.Default.PA900Color;
                        pay = Properties.Settings.Default.PA900Cyan;
                        chm = Properties.Settings.Default.CHG900Mono;
                        chc = Properties.Settings.Default.CHG900Color;
                        chy = Properties.Settings.Default.CHG900Cyan;
                        break;
                    case "940":
                        tm = Properties.Settings.Default.TonerMono;
                        tc = Properties.Settings.Default.TonerColor;
                        ty = Properties.Settings.Default.TonerCyan940;
                        bmr = Properties.Settings.Default.BMR940Color;
                        pam = Properties.Settings.Default.PA940Mono;
                        pac = Properties.Settings.Default.PA940Color;
                        pay = Properties.Settings.Default.PA940Cyan;
                        chm = Properties.Settings.Default.CHG940Mono;
                        chc = Properties.Settings.Default.CHG940Color;
                        chy = Properties.Settings.Default.CHG940Cyan;
                        break;
                    case "770K":
                        tm = Properties.Settings.Default.T770;
                        bmr = Properties.Settings.Default.BMR770;
                        pam = Properties.Settings.Default.PA770;
                        chm = Properties.Settings.Default.CHG770;
                        break;
                    case "7170K":
                        tm = Properties.Settings.Default.T7170;
                        bmr = Properties.Settings.Default.BMR7170;
                        pam = Properties.Settings.Default.PA7170;
                        chm = Properties.Settings.Default.CHG7170;
                        break;
                    case "7570K":
                        tm = Properties.Settings.Default.T7570;
                        bmr = Properties.Settings.Default.BMR7570;
                        pam = Properties.Settings.Default.PA7570;
                        chm = Properties.Settings.Default.CHG7570;
                        break;
                    case "7770K":
                        tm = Properties.Settings.Default.T7770;
                        bmr = Properties.Settings.Default.BMR7770;
                        pam = Properties.Settings.Default.PA7770;
                        chm = Properties.Settings.Default.CHG7770;
                        break;
                    case "7970K":
                        tm = Properties.Settings.Default.T7970;
                        bmr = Properties.Settings.Default.BMR7970;
                        pam = Properties.Settings.Default.PA7970;
                        chm = Properties.Settings.Default.CHG7970;
                        break;
                }
                label46.Text = gs(2639) + ":";
                // Monthly mode shows the actual BMR rate and page amounts; otherwise those
                // print-side values show "N/A". label45 carries text only in scan mode.
                if (monthlymode)
                {
                    label47.Text = scanmode ? gs(2530) + " " + gs(3697) + " " + gs(2679) + ": " + sym + scm : gs(2716) + ": " + sym + bmr.ToString("N2");
                    label45.Text = scanmode ? gs(2530) + " " + gs(2759) + " " + gs(2679) + ": " + sym + tcm : "";
                    label48.Text = scanmode ? gs(2531) + " " + gs(3697) + " " + gs(2679) + ": " + sym + scc : gs(2717) + " " + gs(2530) + ": " + pam;
                    label65.Text = scanmode ? gs(2531) + " " + gs(2759) + " " + gs(2679) + ": " + sym + tcc : gs(2717) + " " + gs(2531) + ": " + pac;
                }
                else
                {
                    label47.Text = scanmode ? gs(2530) + " " + gs(3697) + " " + gs(2679) + ": " + sym + scm : gs(2716) + ": N/A";
                    label45.Text = scanmode ? gs(2530) + " " + gs(2759) + " " + gs(2679) + ": " + sym + tcm : "";
                    label48.Text = scanmode ? gs(2531) + " " + gs(3697) + " " + gs(2679) + ": " + sym + scc : gs(2717) + " " + gs(2530) + ": N/A";
                    label65.Text = scanmode ? gs(2531) + " " + gs(2759) + " " + gs(2679) + ": " + sym + tcc : gs(2717) + " " + gs(2531) + ": N/A";
                }
                // In scan mode these consumable lines are blanked; the charges use three decimals
                // and the toner prices use two.
                label49.Text = scanmode ? "" : gs(2718) + " " + gs(2530) + ": " + sym + chm.ToString("N3");
                label66.Text = scanmode ? "" : gs(2718) + " " + gs(2531) + ": " + sym + chc.ToString("N3");
                label50.Text = scanmode ? "" : gs(2640) + ": " + sym + tm.ToString("N2");
                label64.Text = scanmode ? "" : gs(2641) + ": " + sym + tc.ToString("N2");
                // The cyan lines are filled only when not in scan mode and cyanmode is set.
                // Outside monthly mode the page amount reads "N/A", while the cyan charge and
                // toner price are still shown.
                if (monthlymode)
                {
                    label43.Text = (scanmode || !cyanmode) ? "" : gs(2717) + " " + gs(2608) + ": " + pay;
                    label44.Text = (scanmode || !cyanmode) ? "" : gs(2718) + " " + gs(2608) + ": " + sym + chy.ToString("N3");
                    label89.Text = (scanmode || !cyanmode) ? "" : gs(2728) + " " + sym + ty.ToString("N2");
                }
                else
                {
                    label43.Text = (scanmode || !cyanmode) ? "" : gs(2717) + " " + gs(2608) + ": N/A";
                    label44.Text = scanmode || !cyanmode ? "" : gs(2718) + " " + gs(2608) + ": " + sym + chy.ToString("N3");
                    label89.Text = (scanmode || !cyanmode) ? "" : gs(2728) + " " + sym + ty.ToString("N2");
                }
            }
            else
            {
                label47.Text = gs(2565) + ": " + sym + mtfeem;
                label48.Text = gs(2566) + ": " + sym + mtfeec;
                label49.Text = gs(2567) + ": " + sym + scanfeem;
                label50.Text = gs(2568) + ": " + sym + scanfeec;
            }
            // panelPrint is made visible only for the draw and hidden again straight after, so the
            // composed summary ends up in memoryImage without staying on screen.
            panelPrint.Visible = true;
            panelPrint.DrawToBitmap(memoryImage, new Rectangle(0, 0, panelPrint.Width, panelPrint.Height));
            panelPrint.Visible = false;
        }
    }
}
