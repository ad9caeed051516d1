/*
 * Renders the user report screen into a set of page bitmaps. Two charts and the user grid are each
 * drawn into an image at a fixed size, and the header labels are filled from the chosen model's
 * cost settings and the scanmode, monthlymode and cyanmode flags. The grid is then stretched to
 * its full height and drawn once; that image is sliced into a first page and as many continuation
 * pages as the leftover rows need. The result is left in bpPrintPages, with pages_to_print set to
 * its length and page_to_print reset to 0.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO.Ports;
using System.Windows.Forms.DataVisualization.Charting;

namespace ELVELIA
{
    public partial class frmCostAppHome : Form
    {
        /// <summary>
        /// Captures the User Report screen.
        /// </summary>
        private void CaptureUserScreen()
        {
            // All three charts start hidden. Each one is made visible only while it is drawn, then
            // hidden again.
            if (chPUser.Visible == true) { chPUser.Visible = false; }
            if (chart2.Visible == true) { chart2.Visible = false; }
            if (tfsChartC.Visible == true) { tfsChartC.Visible = false; }

            // memoryImage2 is the target for the first chart capture. Its size is half of
            // panel5A's width less 3 pixels, by half of panel5A's height.
            memoryImage2 = new Bitmap(panel5A.Width / 2 - 3, panel5A.Height / 2);
            if (scanmode == false)
            {
                // The chart is shrunk to 387 by 191 just for the capture. The rectangle passed to
                // DrawToBitmap uses those same dimensions.
                chart2.Height = 191;
                chart2.Width = 387;
                chart2.Visible = true;
                chart2.DrawToBitmap(memoryImage2, new Rectangle(0, 0, chart2.Width, chart2.Height));
                pbP2C2.Image = memoryImage2;
                // Restores chart2 to panel2A's size after capture, so the on-screen layout is
                // unchanged.
                chart2.Height = panel2A.Height;
                chart2.Width = panel2A.Width;
                chart2.Visible = false;
            }
            else
            {
                // In scanmode, tfsChartC takes chart2's place in pbP2C2, with the same resize,
                // draw and restore steps.
                tfsChartC.Height = 191;
                tfsChartC.Width = 387;
                tfsChartC.Visible = true;
                tfsChartC.DrawToBitmap(memoryImage2, new Rectangle(0, 0, tfsChartC.Width, tfsChartC.Height));
                pbP2C2.Image = memoryImage2;
                tfsChartC.Height = panel2A.Height;
                tfsChartC.Width = panel2A.Width;
                tfsChartC.Visible = false;
            }

            // A new bitmap is needed here because pbP2C2.Image still references the first one.
            // Drawing chPUser into that same object would overwrite the image in pbP2C2.
            memoryImage2 = new Bitmap(panel5A.Width / 2 - 3, panel5A.Height / 2);
            chPUser.Height = 191;
            chPUser.Width = 387;
            chPUser.Visible = true;
            chPUser.DrawToBitmap(memoryImage2, new Rectangle(0, 0, chPUser.Width, chPUser.Height));
            pbP2C1.Image = memoryImage2;
            // chPUser goes back to panel5A's size, not panel2A's like the other two charts.
            chPUser.Height = panel5A.Height;
            chPUser.Width = panel5A.Width;
            chPUser.Visible = false;

            // The print panel gets a fixed size, 1036 wide by 796 high. Every page bitmap below
            // takes this size.
            panPrint2.Height = 796;
            panPrint2.Width = 1036;

            // Centres panP2P1 horizontally. For example, a width of 1000 gives Left = 518 − 500 =
            // 18.
            panP2P1.Left = (panPrint2.Width / 2) - (panP2P1.Width / 2);
            pbP2C1.Left = panP2P1.Left;
            // pbP2C2 sits just right of pbP2C1, with a 5-pixel gap. pbP2L shares panP2P1's left
            // edge and width.
            pbP2C2.Left = panP2P1.Left + pbP2C1.Width + 5;
            pbP2L.Left = panP2P1.Left;
            pbP2L.Width = panP2P1.Width;

            if (exclusivescan == true)
            {
                // This overwrites the ModelName and PrinterIP fields themselves, so the values
                // persist after the capture returns.
                ModelName = Properties.Settings.Default.ExclusiveScanModel;
                PrinterIP = ": N/A";
            }

            // Three lines: the upper-cased model, then the serial text, then the customer text
            // from the menu strip boxes.
            lblP2T1v.Text = ModelName.ToUpper() + "\r\n" + menuStripSerialTb.Text + "\r\n" + menuStripCustomerTb.Text;
            lblP2T2v.Text = DateTime.Now.ToString("yyyy-MM-dd  HH:mm:ss");
            lblP2T5.Text = gs(2602);
            // Everything from the first '%' onward is dropped. For example, "abc%2" shows as
            // "abc"; without a '%', the value is shown unchanged.
            lblP2T5v.Text = PrinterIP.Contains("%") ? PrinterIP.Substring(0, PrinterIP.IndexOf('%')) : PrinterIP;
            // Four combinations of monthlymode and scanmode choose the title. Scan mode uses
            // gs(206), and the other mode joins gs(1364) and gs(2502).
            if (monthlymode)
                lblP2Model.Text = scanmode ? "KIP " + gs(206) + "\r\n" + gs(2721) : "KIP " + gs(1364) + " + " + gs(2502) + "\r\n" + gs(2721);
            else
                lblP2Model.Text = scanmode ? "KIP " + gs(206) + "\r\n" + gs(2635) : "KIP " + gs(1364) + " + " + gs(2502) + "\r\n" + gs(2635);
            // The report period comes from the two date pickers, in the same format as the capture
            // timestamp.
            lblP2T3v.Text = dateTimePicker1.Value.ToString("yyyy-MM-dd  HH:mm:ss");
            lblP2T7v.Text = dateTimePicker2.Value.ToString("yyyy-MM-dd  HH:mm:ss");

            string CurrencySymbol = Properties.Settings.Default.CurrencySymbol;
            // All rates start at zero. A model name matching no case leaves every value at 0, and
            // the labels below print those zeros.
            double TonerMono = 0, TonerColor = 0, TonerCyan = 0, BMR = 0;
            int AllowanceMono = 0, AllowanceColor = 0, AllowanceCyan = 0;
            double ExcMono = 0, ExcColor = 0, ExcCyan = 0;

            // Scan and transfer rates are formatted once, to three decimals, because they are only
            // ever used as text.
            string ScanMono = Properties.Settings.Default.ScanMono.ToString("N3");
            string ScanColor = Properties.Settings.Default.ScanColor.ToString("N3");
            string TransferMono = Properties.Settings.Default.ScanToCopyMono.ToString("N3");
            string TransferColor = Properties.Settings.Default.ScanToCopyColor.ToString("N3");

            // ModelName is upper-cased before matching, so case in the stored name does not
            // matter. The "940" case reads the unsuffixed TonerMono and TonerColor settings.
            switch (ModelName.ToUpper())
            {
                case "DDP480":
                    TonerMono = Properties.Settings.Default.TonerMonoDDP480;
                    TonerColor = Properties.Settings.Default.TonerColorDDP480;
                    TonerCyan = Properties.Settings.Default.TonerCyanDDP480;
                    BMR = Properties.Settings.Default.BMRDDP480Color;
                    AllowanceMono = Properties.Settings.Default.PADDP480Mono;
                    AllowanceColor = Properties.Settings.Default.PADDP480Color;
                    AllowanceCyan = Properties.Settings.Default.PADDP480Cyan;
                    ExcMono = Properties.Settings.Default.CHGDDP480Mono;
                    ExcColor = Properties.Settings.Default.CHGDDP480Color;
                    ExcCyan = Properties.Settings.Default.CHGDDP480Cyan;
                    break;
                case "EST480":
                    TonerMono = Properties.Settings.Default.TonerMonoEST480;
                    TonerColor = Properties.Settings.Default.TonerColorEST480;
                    TonerCyan = Properties.Settings.Default.TonerCyanEST480;
                    BMR = Properties.Settings.Default.BMREST480Color;
                    AllowanceMono = Properties.Settings.Default.PAEST480Mono;
                    AllowanceColor = Properties.Settings.Default.PAEST480Color;
                    AllowanceCyan = Properties.Settings.Default.PAEST480Cyan;
                    ExcMono = Properties.Settings.Default.CHGEST480Mono;
                    ExcColor = Properties.Settings.Default.CHGEST480Color;
                    ExcCyan = Properties.Settings.Default.CHGEST480Cyan;
                    break;
                case "800":
                    TonerMono = Properties.Settings.Default.TonerMono800;
                    TonerColor = Properties.Settings.Default.TonerColor800;
                    TonerCyan = Properties.Settings.Default.TonerCyan800;
                    BMR = Properties.Settings.Default.BMR800Color;
                    AllowanceMono = Properties.Settings.Default.PA800Mono;
                    AllowanceColor = Properties.Settings.Default.PA800Color;
                    AllowanceCyan = Properties.Settings.Default.PA800Cyan;
                    ExcMono = Properties.Settings.Default.CHG800Mono;
                    ExcColor = Properties.Settings.Default.CHG800Color;
                    ExcCyan = Properties.Settings.Default.CHG800Cyan;
                    break;
                case "600":
                    TonerMono = Properties.Settings.Default.TonerMono600;
                    TonerColor = Properties.Settings.Default.TonerColor600;
                    TonerCyan = Properties.Settings.Default.TonerCyan600;
                    BMR = Properties.Settings.Default.BMR600Color;
                    AllowanceMono = Properties.Settings.Default.PA600Mono;
                    AllowanceColor = Properties.Settings.Default.PA600Color;
                    AllowanceCyan = Properties.Settings.Default.PA600Cyan;
                    ExcMono = Properties.Settings.Default.CHG600Mono;
                    ExcColor = Properties.Settings.Default.CHG600Color;
                    ExcCyan = Properties.Settings.Default.CHG600Cyan;
                    break;
                case "900":
                    TonerMono = Properties.Settings.Default.TonerMono900;
                    TonerColor = Properties.Settings.Default.TonerColor900;
                    TonerCyan = Properties.Settings.Default.TonerCyan900;
                    BMR = Properties.Settings.Default.BMR900Color;
                    AllowanceMono = Properties.Settings.Default.PA900Mono;
                    AllowanceColor = Properties.Settings.Default.PA900Color;
                    AllowanceCyan = Properties.Settings.Default.PA900Cyan;
                    ExcMono = Properties.Settings.Default.CHG900Mono;
                    ExcColor = Properties.Settings.Default.CHG900Color;
                    ExcCyan = Properties.Settings.Default.CHG900Cyan;
                    break;
                case "940":
                    TonerMono = Properties.Settings.Default.TonerMono;
                    TonerColor = Properties.Settings.Default.TonerColor;
                    TonerCyan = Properties.Settings.Default.TonerCyan940;
                    BMR = Properties.Settings.Default.BMR940Color;
                    AllowanceMono = Properties.Settings.Default.PA940Mono;
                    AllowanceColor = Properties.Settings.Default.PA940Color;
                    AllowanceCyan = Properties.Settings.Default.PA940Cyan;
                    ExcMono = Properties.Settings.Default.CHG940Mono;
                    ExcColor = Properties.Settings.Default.CHG940Color;
                    ExcCyan = Properties.Settings.Default.CHG940Cyan;
                    break;
                // These models set only the mono toner, BMR, allowance and excess values. Their
                // colour and cyan fields stay 0.
                case "770K":
                    TonerMono = Properties.Settings.Default.T770;
                    BMR = Properties.Settings.Default.BMR770;
                    AllowanceMono = Properties.Settings.Default.PA770;
                    ExcMono = Properties.Settings.Default.CHG770;
                    break;
                case "7170K":
                    TonerMono = Properties.Settings.Default.T7170;
                    BMR = Properties.Settings.Default.BMR7170;
                    AllowanceMono = Properties.Settings.Default.PA7170;
                    ExcMono = Properties.Settings.Default.CHG7170;
                    break;
                case "7570K":
                    TonerMono = Properties.Settings.Default.T7570;
                    BMR = Properties.Settings.Default.BMR7570;
                    AllowanceMono = Properties.Settings.Default.PA7570;
                    ExcMono = Properties.Settings.Default.CHG7570;
                    break;
                case "7770K":
                    TonerMono = Properties.Settings.Default.T7770;
                    BMR = Properties.Settings.Default.BMR7770;
                    AllowanceMono = Properties.Settings.Default.PA7770;
                    ExcMono = Properties.Settings.Default.CHG7770;
                    break;
                case "7970K":
                    TonerMono = Properties.Settings.Default.T7970;
                    BMR = Properties.Settings.Default.BMR7970;
                    AllowanceMono = Properties.Settings.Default.PA7970;
                    ExcMono = Properties.Settings.Default.CHG7970;
                    break;
            }


            // gs(2639) heads the cost block in every mode.
            lblP2T4.Text = gs(2639) + ":";

            if (scanmode)
            {
                // When ScanCostByUnit is set, gs(2679) is inserted before the colon. The mono and
                // colour scan and transfer lines follow the same pattern.
                lblP2v1.Text = Properties.Settings.Default.ScanCostByUnit ? (gs(2530) + " " + gs(3697) + " " + gs(2679) + ": " + CurrencySymbol + ScanMono) : (gs(2530) + " " + gs(3697) + ": " + CurrencySymbol + ScanMono);
                label51.Text = Properties.Settings.Default.ScanCostByUnit ? (gs(2530) + " " + gs(2759) + " " + gs(2679) + ": " + CurrencySymbol + TransferMono) : (gs(2530) + " " + gs(2759) + ": " + CurrencySymbol + TransferMono);
                lblP2v2.Text = Properties.Settings.Default.ScanCostByUnit ? (gs(2531) + " " + gs(3697) + " " + gs(2679) + ": " + CurrencySymbol + ScanColor) : (gs(2531) + " " + gs(3697) + ": " + CurrencySymbol + ScanColor);
                label52.Text = Properties.Settings.Default.ScanCostByUnit ? (gs(2531) + " " + gs(2759) + " " + gs(2679) + ": " + CurrencySymbol + TransferColor) : (gs(2531) + " " + gs(2759) + ": " + CurrencySymbol + TransferColor);

                // Scan mode has no excess, toner or cyan figures, so those labels are emptied
                // rather than left with text from an earlier capture.
                lblP2v3.Text = ""; label57.Text = "";
                lblP2v4.Text = ""; label67.Text = "";
                lblCyanAllowance.Text = ""; lblCyanExcess.Text = ""; lblCyanTonerCase.Text = "";
            }
            else
            {
                if (monthlymode)
                {
                    // Monthly mode shows BMR to two decimals. The allowances are integers, printed
                    // as they are, without a currency symbol.
                    lblP2v1.Text = gs(2716) + ": " + CurrencySymbol + BMR.ToString("N2");
                    label51.Text = "";
                    lblP2v2.Text = gs(2717) + " " + gs(2530) + ": " + AllowanceMono;
                    label52.Text = gs(2717) + " " + gs(2531) + ": " + AllowanceColor;
                    // The three cyan labels are filled only in cyanmode; otherwise they are
                    // emptied.
                    lblCyanAllowance.Text = cyanmode ? (gs(2717) + " " + gs(2608) + ": " + AllowanceCyan) : "";
                    lblCyanExcess.Text = cyanmode ? (gs(2718) + " " + gs(2608) + ": " + CurrencySymbol + ExcCyan.ToString("N3")) : "";
                    lblCyanTonerCase.Text = cyanmode ? (gs(2728) + " " + CurrencySymbol + TonerCyan.ToString("N2")) : "";
                }
                else
                {
                    // Outside monthly mode, BMR and the allowances read N/A. The cyan excess and
                    // cyan toner figures are still shown when cyanmode is on.
                    lblP2v1.Text = gs(2716) + ": N/A";
                    label51.Text = "";
                    lblP2v2.Text = gs(2717) + " " + gs(2530) + ": N/A";
                    label52.Text = gs(2717) + " " + gs(2531) + ": N/A";
                    lblCyanAllowance.Text = cyanmode ? (gs(2717) + " " + gs(2608) + ": N/A") : "";
                    lblCyanExcess.Text = cyanmode ? (gs(2718) + " " + gs(2608) + ": " + CurrencySymbol + ExcCyan.ToString("N3")) : "";
                    lblCyanTonerCase.Text = cyanmode ? (gs(2728) + " " + CurrencySymbol + TonerCyan.ToString("N2")) : "";
                }

                // Excess charges (three decimals) and toner prices (two decimals) appear in both
                // monthly and non-monthly modes.
                lblP2v3.Text = gs(2718) + " " + gs(2530) + ": " + CurrencySymbol + ExcMono.ToString("N3");
                label57.Text = gs(2718) + " " + gs(2531) + ": " + CurrencySymbol + ExcColor.ToString("N3");
                lblP2v4.Text = gs(2640) + ": " + CurrencySymbol + TonerMono.ToString("N2"); label67.Text = gs(2641) + ": " + CurrencySymbol + TonerColor.ToString("N2");
            }

            // The on-screen height is saved here and restored on both return paths.
            int p2OrigH = dgvUsers.Height;
            int p2NewH = 0;

            // Sums every row's height. For example, 30 rows of 22 px give 660.
            for (int j = 0; j <= dgvUsers.Rows.Count - 1; j++)
            { p2NewH = p2NewH + dgvUsers.Rows[j].Height; }

            // With the grid sized to all of its rows and scroll bars off, DrawToBitmap captures
            // every row, not just the visible ones.
            dgvUsers.Height = p2NewH;
            dgvUsers.ScrollBars = ScrollBars.None;

            // Group captions line up above column groups: label59 over columns 1–3 and label60
            // over 4–6. In scanmode, label61 spans 7–9 and label88 is hidden.
            if (scanmode == true)
            {
                // For example, with panP2P1.Left of 18 and column 0 at 120 px wide, label59 starts
                // at 138.
                label59.Left = panP2P1.Left + dgvUsers.Columns[0].Width;
                label59.Width = dgvUsers.Columns[1].Width + dgvUsers.Columns[2].Width + dgvUsers.Columns[3].Width;
                label60.Left = label59.Left + dgvUsers.Columns[1].Width + dgvUsers.Columns[2].Width + dgvUsers.Columns[3].Width;
                label60.Width = dgvUsers.Columns[4].Width + dgvUsers.Columns[5].Width + dgvUsers.Columns[6].Width;
                label88.Visible = false;
                label61.Left = label60.Left + dgvUsers.Columns[4].Width + dgvUsers.Columns[5].Width + dgvUsers.Columns[6].Width;
                label61.Width = dgvUsers.Columns[7].Width + dgvUsers.Columns[8].Width + dgvUsers.Columns[9].Width;
            }
            else
            {
                label59.Left = panP2P1.Left + dgvUsers.Columns[0].Width;
                label59.Width = dgvUsers.Columns[1].Width + dgvUsers.Columns[2].Width + dgvUsers.Columns[3].Width;
                label60.Left = label59.Left + dgvUsers.Columns[1].Width + dgvUsers.Columns[2].Width + dgvUsers.Columns[3].Width;
                label60.Width = dgvUsers.Columns[4].Width + dgvUsers.Columns[5].Width + dgvUsers.Columns[6].Width;
             
                // In cyanmode, label88 takes columns 7–9 and label61 moves to columns 10–12. The
                // grid must then have at least 13 columns, or the indexing throws.
                if (cyanmode)
                {
                    label88.Visible = true;
                    label88.Left = label60.Left + dgvUsers.Columns[4].Width + dgvUsers.Columns[5].Width + dgvUsers.Columns[6].Width;
                    label88.Width = dgvUsers.Columns[7].Width + dgvUsers.Columns[8].Width + dgvUsers.Columns[9].Width;
                    label61.Left = label88.Left + dgvUsers.Columns[7].Width + dgvUsers.Columns[8].Width + dgvUsers.Columns[9].Width;
                    label61.Width = dgvUsers.Columns[10].Width + dgvUsers.Columns[11].Width + dgvUsers.Columns[12].Width;
                }
                else
                {
                    label88.Visible = false;
                    // Without cyan, label61 starts directly after label60's group but takes the
                    // combined width of columns 10–12.
                    label61.Left = label60.Left + dgvUsers.Columns[4].Width + dgvUsers.Columns[5].Width + dgvUsers.Columns[6].Width;
                    label61.Width = dgvUsers.Columns[10].Width + dgvUsers.Columns[11].Width + dgvUsers.Columns[12].Width;
                }
            }

            // The final height is the rows plus the column header plus 2 pixels. This is the
            // height the full grid image is drawn at.
            dgvUsers.Height = p2NewH + dgvUsers.ColumnHeadersHeight + 2;


            int P2CHH = dgvUsers.ColumnHeadersHeight;
            // P2CHW is the full image width: the row header width plus every column's width.
            int P2CHW = dgvUsers.RowHeadersWidth;
            int IRC = 0;
            for (int d = 0; d < dgvUsers.Columns.Count; d++)
            {
                P2CHW = P2CHW + dgvUsers.Columns[d].Width;
            }

            // Grows P2CHH row by row until the first page area, pbP2L's height, is exceeded. For
            // example, with a 400 px area, a 24 px header and 22 px rows, 17 rows reach 398 and
            // the 18th would reach 420.
            while (P2CHH <= pbP2L.Height)
            {
                // If every row fits, the loop ends here, and P2CHH equals the header height plus
                // all rows.
                if (IRC > dgvUsers.Rows.Count - 1) { break; }

                P2CHH = P2CHH + dgvUsers.Rows[IRC].Height;
                IRC = IRC + 1;

                if (P2CHH > pbP2L.Height)
                {
                    // On overflow, 22 pixels are subtracted rather than the overflowing row's own
                    // height. In the example above, 420 becomes 398.
                    P2CHH = P2CHH - 22;
                    break;
                }
            }

            // The whole stretched grid is drawn once; each page image below is cut from this
            // bitmap.
            Bitmap bmap1 = new Bitmap(P2CHW, dgvUsers.Height);
            dgvUsers.DrawToBitmap(bmap1, new Rectangle(0, 0, P2CHW, dgvUsers.Height));

            Rectangle firstPageRect = new Rectangle(0, 0, P2CHW, P2CHH);
            // The first page keeps the top P2CHH pixels, which include the column headers.
            Bitmap firstPageImage = bmap1.Clone(firstPageRect, bmap1.PixelFormat);

            pbP2L.Image = firstPageImage;

            // pa1h is the body height of one continuation page. It is read before AutoSize below
            // can change pbP2a's height.
            int pa1h = pbP2a.Height;

            // Example: when all rows fit, P2CHH is the grid height less 2, so remHeight is 2 and
            // only one page is made.
            int remHeight = dgvUsers.Height - P2CHH;

            if (remHeight < 22)
            {
                // Single-page path: restore the grid, hide the page number, and render panPrint2
                // alone into bpPrintPages[0].
                pages_to_print = 1;
                page_to_print = 0;

                dgvUsers.Height = p2OrigH;
                dgvUsers.ScrollBars = ScrollBars.Both;
                lblP2Page.Visible = false;

                bpPrintPages = new Bitmap[1];
                bpPrintPages[0] = new Bitmap(panPrint2.Width, panPrint2.Height);

                // DrawToBitmap is called with the panel briefly made visible; it is hidden again
                // straight after.
                panPrint2.Visible = true;
                panPrint2.DrawToBitmap(bpPrintPages[0],
                    new Rectangle(0, 0, panPrint2.Width, panPrint2.Height));
                panPrint2.Visible = false;
                // bmap1 can be disposed because pbP2L holds firstPageImage, a separate bitmap
                // produced by Clone.
                bmap1.Dispose();

                return;
            }

            // The leftover height is split into continuation pages of pbP2a's height, the last one
            // taking what is left. Example: 500 px left and a page area of 400 px give n = 1, so 3
            // pages in all; 800 px left fills two pages exactly, so n is 1 as well.
            int n = (remHeight - 1) / pa1h;
            pages_to_print = 2 + n;
            page_to_print = 0;

            // The top of the grid image, as tall as the column headers, holds them; they are
            // repeated at the top of every continuation page.
            Rectangle headerRect = new Rectangle(0, 0, P2CHW, dgvUsers.ColumnHeadersHeight);
            // One header bitmap is cloned once and shared by every continuation page.
            Bitmap headerImage = bmap1.Clone(headerRect, bmap1.PixelFormat);

            // Slot 0 stays empty until the first page is drawn after the loop; slots 1 onward are
            // filled inside it.
            bpPrintPages = new Bitmap[pages_to_print];

            // t is the zero-based page index, so each continuation page's label shows t + 1. For
            // example, t = 1 of 3 reads "2 of 3".
            for (int t = 1; t < pages_to_print; t++)
            {
                // A fresh panel of panPrint2's size and colour serves as the canvas for each
                // continuation page.
                Panel P2 = new Panel();
                P2.Height = panPrint2.Height;
                P2.Width = panPrint2.Width;
                P2.BackColor = panPrint2.BackColor;

                Label P2a = lblP2aModel;
                // The form's own labels and picture boxes are reused. Adding a
                // control to P2 takes it away from its previous parent, so each iteration moves
                // the same controls onto the new page.
                P2a.Text = lblP2Model.Text;

                // The model, the printer IP line and the timestamp are copied onto the
                // continuation-page labels, so each page repeats the first page's header.
                label74.Text = lblP2T1.Text; label75.Text = lblP2T1v.Text;
                label76.Text = lblP2T5.Text; label77.Text = lblP2T5v.Text;
                label78.Text = lblP2T2.Text; label79.Text = lblP2T2v.Text;

                P2.Controls.AddRange(new Control[] { P2a, label74, label75, label76, label77, label78, label79 });

                Label P2b = lblP2aPage;
                P2.Controls.Add(P2b);
                P2b.Text = gs(2356) + " " + (t + 1) + " of " + pages_to_print;
               
                PictureBox Pb2h = pbP2aHead;
                // The header strip takes the column header height and is aligned with the first
                // page's grid image.
                Pb2h.Height = dgvUsers.ColumnHeadersHeight;
                Pb2h.Width = pbP2L.Width;
                Pb2h.Left = pbP2L.Left;
                Pb2h.SizeMode = PictureBoxSizeMode.AutoSize;
                Pb2h.Image = headerImage;
                P2.Controls.Add(Pb2h);

                PictureBox P2Pb1 = pbP2a;
                P2Pb1.Width = pbP2L.Width;
                P2Pb1.SizeMode = PictureBoxSizeMode.AutoSize;
                P2Pb1.Left = panP2P1.Left;
                P2.Controls.Add(P2Pb1);              
                // The body is placed 2 pixels up, overlapping the bottom of the header strip.
                P2Pb1.Top = Pb2h.Top + Pb2h.Height - 2;

                // The slice runs from P2CHH to the bottom of the grid image. Only the part that
                // fits on the page panel appears in the page bitmap.
                Rectangle bodyRect = new Rectangle(0, P2CHH, P2CHW, dgvUsers.Height - P2CHH);
                Bitmap bodyImage = bmap1.Clone(bodyRect, bmap1.PixelFormat);

                P2Pb1.Image = bodyImage;

                bpPrintPages[t] = new Bitmap(P2.Width, P2.Height);
                P2.DrawToBitmap(bpPrintPages[t],
                    new Rectangle(0, 0, P2.Width, P2.Height));

                // The next page starts one page body further down. For example, 398 becomes 798
                // when pa1h is 400.
                P2CHH = P2CHH + pa1h;
            }

            // Put the grid back to its screen height and scroll bars once all slices have been
            // taken, and pbP2a back to one page's height, which the next capture reads.
            dgvUsers.Height = p2OrigH;
            dgvUsers.ScrollBars = ScrollBars.Both;
            pbP2a.SizeMode = PictureBoxSizeMode.Normal;
            pbP2a.Height = pa1h;
            bmap1.Dispose();

            // The first page's label is set only now, once pages_to_print is known.
            lblP2Page.Visible = true;
            lblP2Page.Text = gs(2356) + " 1 of " + pages_to_print;

            // Page 1 is rendered last, from panPrint2, which holds the charts, header labels and
            // the first grid slice already placed above.
            bpPrintPages[0] = new Bitmap(panPrint2.Width, panPrint2.Height);
            panPrint2.Visible = true;
            panPrint2.DrawToBitmap(bpPrintPages[0],
                new Rectangle(0, 0, panPrint2.Width, panPrint2.Height));

            panPrint2.Visible = false;


        }
    }
}
