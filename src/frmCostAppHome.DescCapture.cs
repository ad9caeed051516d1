/*
 * Builds the printable pages of the description report from the form's live controls. Charts are
 * drawn into half-panel bitmaps for the first page. Header labels are filled from settings and
 * from the chosen model's rates. The description grid is then stretched to its full height and
 * drawn into one bitmap, which is sliced: the first slice goes on panPrint2, and each further
 * slice is drawn onto a temporary panel that borrows the same designer labels and picture boxes.
 * The finished page images end up in bpPrintPages, and pages_to_print and page_to_print are reset
 * for the print step.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Security.Cryptography;
using System.Net.Mail;
using System.IO.Compression;

namespace ELVELIA
{
    public partial class frmCostAppHome : Form
    {
        /// <summary>
        /// Each chart is shrunk to 387 by 191, made visible only long enough for DrawToBitmap, then
        /// set back to the panel's size and hidden. The grid gets its height and scroll bars back
        /// before either return. Afterwards the screen is as it was, except that the three charts
        /// end hidden and the print labels hold new text.
        /// </summary>
        private void CaptureDescScreen()
        {
            //chart capture for pdf
            if (chPDesc.Visible)
            {
                // All three charts start hidden, so only the one being captured is shown while it
                // is drawn.
                chPDesc.Visible = false;
            }

            if (chart2.Visible)
            {
                chart2.Visible = false;
            }

            if (tfsChartC.Visible)
            {
                tfsChartC.Visible = false;
            }

            // Scan mode captures tfsChartC into the second chart slot, and other modes capture
            // chart2. The target bitmap is half the panel wide less 3 pixels and half as tall, and
            // the drawn area is the 387 by 191 chart at its top-left corner.
            if (!scanmode)
            {
                memoryImage2 = new Bitmap(panDescA.Width / 2 - 3, (panDescA.Height / 2));
                chart2.Height = 191;
                chart2.Width = 387;
                chart2.Visible = true;
                chart2.DrawToBitmap(memoryImage2, new System.Drawing.Rectangle(0, 0, chart2.Width, chart2.Height));
                pbP2C2.Image = memoryImage2;
                // Setting the chart back to the panel's size undoes the resize that was made only
                // for the capture.
                chart2.Height = panDescA.Height;
                chart2.Width = panDescA.Width;
                chart2.Visible = false;
            }
            else
            {
                memoryImage2 = new Bitmap(panDescA.Width / 2 - 3, (panDescA.Height / 2));
                tfsChartC.Height = 191;
                tfsChartC.Width = 387;
                tfsChartC.Visible = true;
                tfsChartC.DrawToBitmap(memoryImage2, new System.Drawing.Rectangle(0, 0, tfsChartC.Width, tfsChartC.Height));
                pbP2C2.Image = memoryImage2;
                tfsChartC.Height = panDescA.Height;
                tfsChartC.Width = panDescA.Width;
                tfsChartC.Visible = false;
            }

            // A fresh bitmap is needed because memoryImage2 now holds pbP2C2's picture, and
            // drawing into it again would overwrite that picture.
            memoryImage2 = new Bitmap(panDescA.Width / 2 - 3, (panDescA.Height / 2));
            chPDesc.Height = 191;
            chPDesc.Width = 387;
            chPDesc.Visible = true;
            chPDesc.DrawToBitmap(memoryImage2, new System.Drawing.Rectangle(0, 0, chPDesc.Width, chPDesc.Height));
            pbP2C1.Image = memoryImage2;
            chPDesc.Height = panDescA.Height;
            chPDesc.Width = panDescA.Width;
            chPDesc.Visible = false;

            //create the print output panel from the information entered by user

            panPrint2.Height = 796;
            panPrint2.Width = 1036;


            // With the print panel fixed at 1036 by 796, panP2P1 is centred horizontally. The
            // first chart box lines up with its left edge, and the second sits 5 pixels to the
            // right of the first.
            panP2P1.Left = panPrint2.Width / 2 - panP2P1.Width / 2;
            pbP2C1.Left = panP2P1.Left;
            pbP2C2.Left = panP2P1.Left + pbP2C1.Width + 5;

            // The first-page grid picture shares panP2P1's left edge and width, and the group
            // header labels below are placed from the same edge.
            pbP2L.Left = panP2P1.Left;
            pbP2L.Width = panP2P1.Width;

            // Exclusive scan replaces the model with the one stored in settings and prints N/A for
            // the address; the replaced ModelName also drives the rate lookup below.
            if (exclusivescan)
            {
                ModelName = Properties.Settings.Default.ExclusiveScanModel;
                PrinterIP = ": N/A";
            }

            // Three lines: the upper-cased model, then the serial and customer texts from the menu
            // strip boxes.
            lblP2T1v.Text = $"{ModelName.ToUpper()}\r\n{menuStripSerialTb.Text}\r\n{menuStripCustomerTb.Text}";

            // "yyy" gives at least three year digits, so a four-digit year prints in full, and
            // "HH" is a 24-hour clock.
            lblP2T2v.Text = DateTime.Now.ToString("yyy:MM:dd  HH:mm:ss");

            lblP2T5.Text = gs(2602);
            // Only the text before the first '%' is printed, so a value like "abc%2" shows as
            // "abc"; a value without '%' is printed unchanged.
            lblP2T5v.Text = PrinterIP.Contains("%") ? PrinterIP.Substring(0, PrinterIP.IndexOf('%')) : PrinterIP;

            if (monthlymode)
            {
                // In monthly mode the title's second line is gs(2723); otherwise it is gs(2681).
                // The first line names gs(206) in scan mode and two joined texts otherwise.
                lblP2Model.Text = scanmode ? "KIP " + gs(206) + "\r\n" + gs(2723) : "KIP " + gs(1364) + " + " + gs(2502) + "\r\n" + gs(2723);
            }
            else
            {
                lblP2Model.Text = scanmode ? "KIP " + gs(206) + "\r\n" + gs(2681) : "KIP " + gs(1364) + " + " + gs(2502) + "\r\n" + gs(2681);
            }

            // The report period comes from the two date pickers, in the same format as the print
            // time above.
            lblP2T3v.Text = dateTimePicker1.Value.ToString("yyy:MM:dd  HH:mm:ss");
            lblP2T7v.Text = dateTimePicker2.Value.ToString("yyy:MM:dd  HH:mm:ss");

            var cSym = Properties.Settings.Default.CurrencySymbol;

            // Every rate starts at zero, so a model name that matches no case below prints zeros
            // for all of them.
            double mPerPage = 0;

            double cPerPage = 0;

            double cyPerpage = 0;

            // The four scan prices are formatted to three decimals here and are used only when
            // scanmode is set.
            var scanMono = Properties.Settings.Default.ScanMono.ToString("N3");

            var scanColor = Properties.Settings.Default.ScanColor.ToString("N3");

            var scanToCopyMono = Properties.Settings.Default.ScanToCopyMono.ToString("N3");

            var scanToCopyColor = Properties.Settings.Default.ScanToCopyColor.ToString("N3");

            double cbmr = 0;

            double ccmr = 0;

            int cspmono = 0;

            int csPColor = 0;

            int csPCyan = 0;

            double chgMono = 0;

            double chgColor = 0;

            double chgCyan = 0;

            // Matching is done on the upper-cased name, so a lower-case model still finds its
            // case. Each case reads that model's toner-per-page, base, allowance and excess-charge
            // settings.
            switch (ModelName.ToUpper())
            {
                case "DDP480":

                    mPerPage = Properties.Settings.Default.TonerMonoDDP480;
                    cPerPage = Properties.Settings.Default.TonerColorDDP480;
                    cyPerpage = Properties.Settings.Default.TonerCyanDDP480;

                    cbmr = Properties.Settings.Default.BMRDDP480Color;

                    cspmono = Properties.Settings.Default.PADDP480Mono;
                    csPColor = Properties.Settings.Default.PADDP480Color;
                    csPCyan = Properties.Settings.Default.PADDP480Cyan;

                    chgMono = Properties.Settings.Default.CHGDDP480Mono;
                    chgColor = Properties.Settings.Default.CHGDDP480Color;
                    chgCyan = Properties.Settings.Default.CHGDDP480Cyan;

                    break;
                case "EST480":

                    mPerPage = Properties.Settings.Default.TonerMonoEST480;
                    cPerPage = Properties.Settings.Default.TonerColorEST480;
                    cyPerpage = Properties.Settings.Default.TonerCyanEST480;

                    cbmr = Properties.Settings.Default.BMREST480Color;

                    cspmono = Properties.Settings.Default.PAEST480Mono;
                    csPColor = Properties.Settings.Default.PAEST480Color;
                    csPCyan = Properties.Settings.Default.PAEST480Cyan;

                    chgMono = Properties.Settings.Default.CHGEST480Mono;
                    chgColor = Properties.Settings.Default.CHGEST480Color;
                    chgCyan = Properties.Settings.Default.CHGEST480Cyan;

                    break;
                case "800":

                    mPerPage = Properties.Settings.Default.TonerMono800;
                    cPerPage = Properties.Settings.Default.TonerColor800;
                    cyPerpage = Properties.Settings.Default.TonerCyan800;

                    cbmr = Properties.Settings.Default.BMR800Color;

                    cspmono = Properties.Settings.Default.PA800Mono;
                    csPColor = Properties.Settings.Default.PA800Color;
                    csPCyan = Properties.Settings.Default.PA800Cyan;

                    chgMono = Properties.Settings.Default.CHG800Mono;
                    chgColor = Properties.Settings.Default.CHG800Color;
                    chgCyan = Properties.Settings.Default.CHG800Cyan;

                    break;
                case "600":

                    mPerPage = Properties.Settings.Default.TonerMono600;
                    cPerPage = Properties.Settings.Default.TonerColor600;
                    cyPerpage = Properties.Settings.Default.TonerCyan600;

                    cbmr = Properties.Settings.Default.BMR600Color;

                    cspmono = Properties.Settings.Default.PA600Mono;
                    csPColor = Properties.Settings.Default.PA600Color;
                    csPCyan = Properties.Settings.Default.PA600Cyan;

                    chgMono = Properties.Settings.Default.CHG600Mono;
                    chgColor = Properties.Settings.Default.CHG600Color;
                    chgCyan = Properties.Settings.Default.CHG600Cyan;

                    break;
                case "900":

                    mPerPage = Properties.Settings.Default.TonerMono900;
                    cPerPage = Properties.Settings.Default.TonerColor900;
                    cyPerpage = Properties.Settings.Default.TonerCyan900;

                    cbmr = Properties.Settings.Default.BMR900Color;

                    cspmono = Properties.Settings.Default.PA900Mono;
                    csPColor = Properties.Settings.Default.PA900Color;
                    csPCyan = Properties.Settings.Default.PA900Cyan;

                    chgMono = Properties.Settings.Default.CHG900Mono;
                    chgColor = Properties.Settings.Default.CHG900Color;
                    chgCyan = Properties.Settings.Default.CHG900Cyan;

                    break;
                case "940":

                    mPerPage = Properties.Settings.Default.TonerMono;
                    cPerPage = Properties.Settings.Default.TonerColor;
                    cyPerpage = Properties.Settings.Default.TonerCyan940;

                    cbmr = Properties.Settings.Default.BMR940Color;

                    cspmono = Properties.Settings.Default.PA940Mono;
                    csPColor = Properties.Settings.Default.PA940Color;
                    csPCyan = Properties.Settings.Default.PA940Cyan;

                    chgMono = Properties.Settings.Default.CHG940Mono;
                    chgColor = Properties.Settings.Default.CHG940Color;
                    chgCyan = Properties.Settings.Default.CHG940Cyan;

                    break;
                // From this case on, each model sets only mono figures, so cPerPage, cyPerpage,
                // csPColor, csPCyan, chgColor and chgCyan keep their zero defaults.
                case "770K":

                    mPerPage = Properties.Settings.Default.T770;

                    cbmr = Properties.Settings.Default.BMR770;

                    cspmono = Properties.Settings.Default.PA770;

                    chgMono = Properties.Settings.Default.CHG770;
                    break;
                case "7170K":

                    mPerPage = Properties.Settings.Default.T7170;

                    cbmr = Properties.Settings.Default.BMR7170;

                    cspmono = Properties.Settings.Default.PA7170;

                    chgMono = Properties.Settings.Default.CHG7170;
                    break;
                case "7570K":
                    mPerPage = Properties.Settings.Default.T7570;

                    cbmr = Properties.Settings.Default.BMR7570;

                    cspmono = Properties.Settings.Default.PA7570;

                    chgMono = Properties.Settings.Default.CHG7570;
                    break;
                case "7770K":
                    mPerPage = Properties.Settings.Default.T7770;

                    cbmr = Properties.Settings.Default.BMR7770;

                    cspmono = Properties.Settings.Default.PA7770;

                    chgMono = Properties.Settings.Default.CHG7770;
                    break;
                case "7970K":
                    mPerPage = Properties.Settings.Default.T7970;

                    cbmr = Properties.Settings.Default.BMR7970;

                    cspmono = Properties.Settings.Default.PA7970;

                    chgMono = Properties.Settings.Default.CHG7970;

                    break;
            }

            lblP2T4.Text = gs(2639) + ":";
            // In scan mode both branches print the same four scan prices. Outside scan mode,
            // monthly mode prints the base charge and allowances, while the other mode prints N/A
            // on the same rows.
            if (monthlymode)
            {
                lblP2v1.Text = scanmode ? gs(2530) + " " + gs(3697) + " " + gs(2679) + ": " + cSym + scanMono : gs(2716) + ": " + cSym + cbmr.ToString("N2");
                label51.Text = scanmode ? gs(2530) + " " + gs(2759) + " " + gs(2679) + ": " + cSym + scanToCopyMono : gs(2716) + " " + gs(2531) + ": " + cSym + ccmr.ToString("N2");
                // Allowances are integer counts, so they print without the currency symbol or a
                // number format.
                lblP2v2.Text = scanmode ? gs(2531) + " " + gs(3697) + " " + gs(2679) + ": " + cSym + scanColor : gs(2717) + " " + gs(2530) + ": " + cspmono;
                label52.Text = scanmode ? gs(2531) + " " + gs(2759) + " " + gs(2679) + ": " + cSym + scanToCopyColor : gs(2717) + " " + gs(2531) + ": " + csPColor;

            }
            else
            {
                lblP2v1.Text = scanmode ? gs(2530) + " " + gs(3697) + " " + gs(2679) + ": " + cSym + scanMono : gs(2716) + ": N/A";
                label51.Text = scanmode ? gs(2530) + " " + gs(2759) + " " + gs(2679) + ": " + cSym + scanToCopyMono : gs(2716) + " " + gs(2531) + ": N/A";
                lblP2v2.Text = scanmode ? gs(2531) + " " + gs(3697) + " " + gs(2679) + ": " + cSym + scanColor : gs(2717) + " " + gs(2530) + ": N/A";
                label52.Text = scanmode ? gs(2531) + " " + gs(2759) + " " + gs(2679) + ": " + cSym + scanToCopyColor : gs(2717) + " " + gs(2531) + ": N/A";
            }

            // Excess charges use three decimals and toner cost per page uses two; all four lines
            // are blank in scan mode.
            lblP2v3.Text = scanmode ? "" : gs(2718) + " " + gs(2530) + ": " + cSym + chgMono.ToString("N3");
            label57.Text = scanmode ? "" : gs(2718) + " " + gs(2531) + ": " + cSym + chgColor.ToString("N3");
            lblP2v4.Text = scanmode ? "" : gs(2640) + ": " + cSym + mPerPage.ToString("N2");
            label67.Text = scanmode ? "" : gs(2641) + ": " + cSym + cPerPage.ToString("N2");


            if (monthlymode)
            {
                // The cyan rows are blank in scan mode or when cyanmode is off. Outside monthly
                // mode only the allowance reads N/A, and the cyan excess charge and toner cost
                // still print.
                lblCyanAllowance.Text = scanmode || !cyanmode ? "" : gs(2717) + " " + gs(2608) + ": " + csPCyan;
                lblCyanExcess.Text = scanmode || !cyanmode ? "" : gs(2718) + " " + gs(2608) + ": " + cSym + chgCyan.ToString("N3");
                lblCyanTonerCase.Text = scanmode || !cyanmode ? "" : gs(2728) + " " + cSym + cyPerpage.ToString("N2");
            }
            else
            {
                lblCyanAllowance.Text = scanmode || !cyanmode ? "" : gs(2717) + " " + gs(2608) + ": N/A";
                lblCyanExcess.Text = scanmode || !cyanmode ? "" : gs(2718) + " " + gs(2608) + ": " + cSym + chgCyan.ToString("N3");
                lblCyanTonerCase.Text = scanmode || !cyanmode ? "" : gs(2728) + " " + cSym + cyPerpage.ToString("N2");
            }

            // current keeps the on-screen grid height so both return paths can restore it.
            int current = dgvDesc.Height;
            int height = 0;
            // Summing every row's height gives the body height. The grid is then resized to that
            // plus the header height and 2 pixels, with scroll bars off, so DrawToBitmap renders
            // every row rather than only the visible window.
            for (int i = 0; i <= dgvDesc.Rows.Count - 1; i++)
            {
                height += dgvDesc.Rows[i].Height;
            }

            dgvDesc.Height = height;
            dgvDesc.ScrollBars = ScrollBars.None;

            dgvDesc.Height = height + dgvDesc.ColumnHeadersHeight + 2;

            //edit label (header) sizes to match dgv

            if (scanmode)
            {
                // Group header labels each span three grid columns, starting after column 0 at
                // panP2P1's left edge: label59 covers columns 1 to 3 and label60 covers 4 to 6. In
                // scan mode label88 is hidden and label61 covers 7 to 9.
                label59.Left = panP2P1.Left + dgvDesc.Columns[0].Width;
                label59.Width = dgvDesc.Columns[1].Width + dgvDesc.Columns[2].Width + dgvDesc.Columns[3].Width;
                label60.Left = label59.Left + dgvDesc.Columns[1].Width + dgvDesc.Columns[2].Width + dgvDesc.Columns[3].Width;
                label60.Width = dgvDesc.Columns[4].Width + dgvDesc.Columns[5].Width + dgvDesc.Columns[6].Width;
                label88.Visible = false;
                label61.Left = label60.Left + dgvDesc.Columns[4].Width + dgvDesc.Columns[5].Width + dgvDesc.Columns[6].Width;
                label61.Width = dgvDesc.Columns[7].Width + dgvDesc.Columns[8].Width + dgvDesc.Columns[9].Width;
            }
            else
            {
                label59.Left = panP2P1.Left + dgvDesc.Columns[0].Width;
                label59.Width = dgvDesc.Columns[1].Width + dgvDesc.Columns[2].Width + dgvDesc.Columns[3].Width;
                label60.Left = label59.Left + dgvDesc.Columns[1].Width + dgvDesc.Columns[2].Width + dgvDesc.Columns[3].Width;
                label60.Width = dgvDesc.Columns[4].Width + dgvDesc.Columns[5].Width + dgvDesc.Columns[6].Width;

                // With cyanmode on, label88 takes columns 7 to 9 and label61 moves on to columns
                // 10 to 12.
                if (cyanmode)
                {
                    label88.Visible = true;
                    label88.Left = label60.Left + dgvDesc.Columns[4].Width + dgvDesc.Columns[5].Width + dgvDesc.Columns[6].Width;
                    label88.Width = dgvDesc.Columns[7].Width + dgvDesc.Columns[8].Width + dgvDesc.Columns[9].Width;
                    label61.Left = label88.Left + dgvDesc.Columns[7].Width + dgvDesc.Columns[8].Width + dgvDesc.Columns[9].Width;
                    label61.Width = dgvDesc.Columns[10].Width + dgvDesc.Columns[11].Width + dgvDesc.Columns[12].Width;
                }
                else
                {
                    // Without cyanmode, label61 starts right where label60 ends and takes its
                    // width from columns 10 to 12.
                    label88.Visible = false;
                    label61.Left = label60.Left + dgvDesc.Columns[4].Width + dgvDesc.Columns[5].Width + dgvDesc.Columns[6].Width;
                    label61.Width = dgvDesc.Columns[10].Width + dgvDesc.Columns[11].Width + dgvDesc.Columns[12].Width;
                }
            }

            // Capture width is the row header width plus every column's width. It is the width of
            // the full grid bitmap and of every slice cut from it.
            int captureWidth = dgvDesc.RowHeadersWidth;
            foreach (DataGridViewColumn c in dgvDesc.Columns)
            {
                captureWidth += c.Width;
            }

            //determine how many pages will print based on total height of all rows


            int rowheight = dgvDesc.ColumnHeadersHeight;

            // i2 indexes the next row, while rowheight starts at the header height and adds rows
            // until it passes pbP2L's height, then drops back a fixed 22. Example: header 30, rows
            // 22 high and pbP2L 200 give 184 after seven rows; the eighth row makes 206, which is
            // cut back to 184. If every row fits, the loop stops at the row count with the full
            // sum.
            int i2 = 0;

            while (rowheight <= pbP2L.Height)
            {
                if (i2 > dgvDesc.Rows.Count - 1)
                {
                    break;
                }

                rowheight += dgvDesc.Rows[i2].Height;

                i2 += 1;

                if (rowheight > pbP2L.Height)
                {
                    rowheight = rowheight - 22;
                    break;
                }
            }

            // The grid is drawn once at full height, and every page slice below is cloned from
            // this one bitmap.
            Bitmap dgvvBMP = new Bitmap(captureWidth, dgvDesc.Height); // this is the full height bitmap
            dgvDesc.DrawToBitmap(dgvvBMP, new System.Drawing.Rectangle(0, 0, captureWidth, dgvDesc.Height));

            Rectangle lRct = new Rectangle(0, 0, captureWidth, rowheight);

            // This first slice is the top rowheight pixels of the grid image, sized by the loop
            // above to fit pbP2L.
            Bitmap newbmp = dgvvBMP.Clone(lRct, dgvvBMP.PixelFormat); //this is the header and whatever rows fit on page 1
            pbP2L.Image = newbmp;

            //check number of pages and height of pbp2a - multiply by how many pages
            //next page contents is from newbmp.y - height of dgv draw to bitmap rectangle

            int pbp2aheight = pbP2a.Height;

            // pbP2a's height is read before the loop, which switches that box to AutoSize. Each
            // later slice moves down by this height. Remainder is the part of the grid image that
            // is not on page one.
            int Remainder = dgvDesc.Height - rowheight;

            // Less than 22 pixels left counts as no more rows. Example: when every row fits,
            // rowheight is the header plus all rows and the grid is 2 pixels taller, so the
            // remainder of 2 keeps the report to one page.
            if (Remainder < 22)
            {
                //no need to draw a second page
                pages_to_print = 1;
                // For a single page, the grid regains its screen height and scroll bars and the
                // page label is hidden. panPrint2 is then shown just long enough to draw the only
                // page image.
                page_to_print = 0;
                dgvDesc.Height = current;
                dgvDesc.ScrollBars = ScrollBars.Both;
                lblP2Page.Visible = false;

                bpPrintPages = new Bitmap[1];
                bpPrintPages[0] = new Bitmap(panPrint2.Width, panPrint2.Height);
                panPrint2.Visible = true;
                panPrint2.DrawToBitmap(bpPrintPages[0], new System.Drawing.Rectangle(0, 0, panPrint2.Width, panPrint2.Height));
                panPrint2.Visible = false;
                dgvvBMP.Dispose();

                return;
            }

            // Integer division counts the full pbP2a-height blocks of the remainder beyond the first
            // child page. Example: remainder 700 with pbP2a 300 gives 699 / 300 = 2, so
            // pages_to_print is 4; a remainder of 600 fills two pages and gives 3.
            int extraPages = (Remainder - 1) / pbp2aheight;

            pages_to_print = 2 + extraPages; //two fixed pages (1 for charts and one for header) PLUS full child pages

            page_to_print = 0;

            // The strip from the top of the full grid image, as tall as the column headers, is
            // reused as the column header on every following page.
            Rectangle lRct2 = new Rectangle(0, 0, captureWidth, dgvDesc.ColumnHeadersHeight);
            Bitmap newbmphead = dgvvBMP.Clone(lRct2, dgvvBMP.PixelFormat); //this is the header


            // Slot 0 stays null during the loop. It is filled from panPrint2 afterwards, once the
            // first page's label can show the total.
            bpPrintPages = new Bitmap[pages_to_print];

            //add child panel to masterpanel and use copy back to pdf to create as many pages as there are pages of dgv
            //select the section of the dgv to copy

            for (int ii = 1; ii < pages_to_print; ii++)
            {
                //before copying to pdf print output panel

                Panel ChildPanel = new Panel();
                // A new panel is made for each page, sized and coloured like panPrint2, so every
                // page image has the same dimensions.
                ChildPanel.Height = panPrint2.Height;
                ChildPanel.Width = panPrint2.Width;
                ChildPanel.BackColor = panPrint2.BackColor;

                Label ChildModel = lblP2aModel;
                // ChildModel, ChildPage, ChildPBhead and
                // ChildPB all refer to the existing designer controls. AddRange then moves those
                // same controls into each new ChildPanel on every pass.
                ChildModel.Text = lblP2Model.Text;
                // On every pass the header labels copy the first page's texts, so each page
                // repeats the model, address and time lines.
                label74.Text = lblP2T1.Text;
                label75.Text = lblP2T1v.Text;
                label76.Text = lblP2T5.Text;
                label77.Text = lblP2T5v.Text;
                label78.Text = lblP2T2.Text;
                label79.Text = lblP2T2v.Text;

                // Because each pass re-parents the same controls, they are left on the last
                // ChildPanel once the loop finishes.
                ChildPanel.Controls.AddRange(new Control[] { ChildModel, label74, label75, label76, label77, label78, label79 });

                Label ChildPage = lblP2aPage;
                ChildPanel.Controls.Add(ChildPage);
                // Pages are numbered from 1 with the first page included, so ii = 1 prints as page
                // 2 of pages_to_print.
                ChildPage.Text = gs(2356) + " " + (ii + 1) + " of " + pages_to_print;

                PictureBox ChildPBhead = pbP2aHead;
                ChildPBhead.Height = dgvDesc.ColumnHeadersHeight;
                ChildPBhead.Width = pbP2L.Width;
                // AutoSize sizes the header box to the shared header strip, so its Height set
                // above matters only until the image is assigned.
                ChildPBhead.SizeMode = PictureBoxSizeMode.AutoSize;
                ChildPBhead.Left = panP2P1.Left;
                ChildPBhead.Image = newbmphead;

                ChildPanel.Controls.Add(ChildPBhead);

                PictureBox ChildPB = pbP2a;
                ChildPB.Width = pbP2L.Width;
                ChildPB.SizeMode = PictureBoxSizeMode.AutoSize;
                ChildPB.Left = panP2P1.Left;
                ChildPanel.Controls.Add(ChildPB);
                // The body box starts 2 pixels above the header box's bottom edge, so the two
                // strips overlap slightly.
                ChildPB.Top = ChildPBhead.Top + ChildPBhead.Height - 2;

                // Each body slice runs from rowheight down to the bottom of the grid image, not
                // just one page's worth. AutoSize lets the box grow to that height, and only the
                // part inside the fixed-size ChildPanel is drawn into the page bitmap. Example:
                // with rowheight 184 and pbP2a 300, the second child slice starts at 484.
                Rectangle rct2 = new Rectangle(0, rowheight, captureWidth, dgvDesc.Height - rowheight);
                Bitmap newbmp2 = dgvvBMP.Clone(rct2, dgvvBMP.PixelFormat); //this is the body

                ChildPB.Image = newbmp2;



                Bitmap childpdf = new Bitmap(ChildPanel.Width, ChildPanel.Height);

                ChildPanel.DrawToBitmap(childpdf, new System.Drawing.Rectangle(0, 0, ChildPanel.Width, ChildPanel.Height));

                // Child page images are stored at their own page index, from slot 1 up.
                bpPrintPages[ii] = childpdf;

                // Adding pbP2a's original height moves the start of the next slice down by one
                // body box.
                rowheight = rowheight + pbp2aheight;

            }

            // The grid's screen height and scroll bars are restored, as in the single-page path.
            dgvDesc.Height = current;
            dgvDesc.ScrollBars = ScrollBars.Both;
            // pbP2a goes back to one page's height, which the next capture reads.
            pbP2a.SizeMode = PictureBoxSizeMode.Normal;
            pbP2a.Height = pbp2aheight;
            dgvvBMP.Dispose();

            // The first page is drawn last, after its page label is set, so the total page count
            // appears on its image.
            lblP2Page.Visible = true;

            lblP2Page.Text = gs(2356) + " 1 of " + pages_to_print;

            bpPrintPages[0] = new Bitmap(panPrint2.Width, panPrint2.Height);
            panPrint2.Visible = true;
            panPrint2.DrawToBitmap(bpPrintPages[0], new System.Drawing.Rectangle(0, 0, panPrint2.Width, panPrint2.Height));
            panPrint2.Visible = false;
        }
    }
}
