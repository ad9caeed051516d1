/*
 * Builds the bitmaps for a printable job report by filling a hidden print panel and drawing it to
 * images. CaptureJobScreen first copies the charts into picture boxes, then fills the header
 * labels and the per-model rate labels from application settings. It then stretches dgvJobs to its
 * full row height so the whole grid can be drawn into one bitmap. The top slice that fits pbP2L
 * goes on page one, and any rest is cut into continuation pages, each built on a new Panel that
 * borrows the form's lblP2a*, label74 to label79, pbP2aHead and pbP2a controls. The flags
 * scanmode, monthlymode, cyanmode and exclusivescan choose the chart and the labels, and the
 * result is left in the fields bpPrintPages, pages_to_print and page_to_print.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PdfSharp;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using PdfSharp.Drawing;
using System.Drawing.Printing;
using System.IO.Compression;

namespace ELVELIA
{
    public partial class frmCostAppHome : Form
    {
        // run this to show the printable page
        private void CaptureJobScreen()
        {
            #region 021 v20170802 - refresh page rendering
            // All three charts start hidden. Each one below is shown only while it is drawn, then
            // hidden again.
            if (chPJob.Visible == true) chPJob.Visible = false;
            if (chart2.Visible == true) chart2.Visible = false;
            if (tfsChartC.Visible == true) tfsChartC.Visible = false;
            // The bitmap is half of panel5A minus 3 px wide and half as tall. For example, a
            // 780×400 panel gives 387×200.
            memoryImage2 = new System.Drawing.Bitmap(panel5A.Width / 2 - 3, panel5A.Height / 2 );
            // scanmode decides which chart is drawn into the second image slot: chart2 when off,
            // tfsChartC when on.
            if (scanmode == false)
            {
                // DrawToBitmap draws a control at its current size, so the chart is set to a fixed
                // 387×191 for the capture. Afterwards it is sized back to panel2A.
                chart2.Height = 191;
                chart2.Width = 387;
                chart2.Visible = true;
                chart2.DrawToBitmap(memoryImage2, new Rectangle(0, 0, chart2.Width, chart2.Height));
                pbP2C2.Image = memoryImage2;
                chart2.Height = panel2A.Height;
                chart2.Width = panel2A.Width;
                chart2.Visible = false;
            }
            else
            {
                tfsChartC.Height = 191;
                tfsChartC.Width = 387;
                tfsChartC.Visible = true;
                tfsChartC.DrawToBitmap(memoryImage2, new Rectangle(0, 0, tfsChartC.Width, tfsChartC.Height));
                pbP2C2.Image = memoryImage2;
                tfsChartC.Height = panel2A.Height;
                tfsChartC.Width = panel2A.Width;
                tfsChartC.Visible = false;
            }
            // A new bitmap is made for the next chart, so pbP2C2 keeps its reference to the image
            // it was just given.
            memoryImage2 = new System.Drawing.Bitmap(panel6A.Width / 2 - 3, panel6A.Height / 2);
            chPJob.Height = 191;
            chPJob.Width = 387;
            chPJob.Visible = true;
            chPJob.DrawToBitmap(memoryImage2, new Rectangle(0, 0, chPJob.Width, chPJob.Height));
            pbP2C1.Image = memoryImage2;
            chPJob.Height = panel6A.Height;
            chPJob.Width = panel6A.Width;
            chPJob.Visible = false;
            // The print page is fixed at 1036×796 and panP2P1 is centred in it. For example, a
            // width of 800 gives Left = 518 - 400 = 118. pbP2C2 sits 5 px right of pbP2C1.
            panPrint2.Height = 796;
            panPrint2.Width = 1036;
            panP2P1.Left = panPrint2.Width / 2 - panP2P1.Width / 2;
            pbP2C1.Left = panP2P1.Left;
            pbP2C2.Left = panP2P1.Left + pbP2C1.Width + 5;
            pbP2L.Left = panP2P1.Left;
            pbP2L.Width = panP2P1.Width;
            #endregion

            // ModelName and PrinterIP are form fields, so this override also holds for the model
            // switch below and stays in place after the method returns.
            if (exclusivescan == true)
            {
                ModelName = Properties.Settings.Default.ExclusiveScanModel;
                PrinterIP = ": N/A";
            }
            // ModelName is upper-cased here and again in the switch, so it must not be null when
            // this runs.
            lblP2T1v.Text = ModelName.ToUpper() + "\r\n" + menuStripSerialTb.Text + "\r\n" + menuStripCustomerTb.Text;
            lblP2T2v.Text = DateTime.Now.ToString("yyyy-MM-dd  HH:mm:ss");
            lblP2T5.Text = gs(2602);
            // Text from the first '%' onward is dropped. For example, "fe80::1%12" shows as
            // "fe80::1", and a value with no '%' (such as ": N/A") is shown unchanged.
            lblP2T5v.Text = PrinterIP.Contains("%") ? PrinterIP.Substring(0, PrinterIP.IndexOf('%')) : PrinterIP;
            if (monthlymode == true)
            {
                // scanmode picks the first line, either gs(206) or gs(1364) + gs(2502).
                // monthlymode picks the second line, either gs(2722) or gs(2680).
                lblP2Model.Text = scanmode == false ? "DORRELOR " + gs(1364) + " + " + gs(2502) + "\r\n" + gs(2722) : "DORRELOR " + gs(206) + "\r\n" + gs(2722);
            }
            else
            {
                lblP2Model.Text = scanmode == false ? "DORRELOR " + gs(1364) + " + " + gs(2502) + "\r\n" + gs(2680) : "DORRELOR " + gs(206) + "\r\n" + gs(2680);
            }
            // Both pickers use the same "yyyy-MM-dd  HH:mm:ss" pattern as the print time above, so
            // all three read alike.
            lblP2T3v.Text = dateTimePicker1.Value.ToString("yyyy-MM-dd  HH:mm:ss");
            lblP2T7v.Text = dateTimePicker2.Value.ToString("yyyy-MM-dd  HH:mm:ss");
            #region ... calculations, do not modify ...
            string currencySymbol = Properties.Settings.Default.CurrencySymbol;
            // Every rate starts at zero, so a ModelName that matches no case prints zeros (for
            // example "0.00") instead of failing.
            double tmc = 0, tcc = 0 , tyc = 0 , bmr = 0; int pamc = 0, pacc = 0, pacyc = 0; double chgmc = 0, chgcc = 0, chgycc = 0;
            // Scan rates are turned into text once, with three decimals, whatever model is chosen.
            string scanMono = Properties.Settings.Default.ScanMono.ToString("N3");
            string scanColor = Properties.Settings.Default.ScanColor.ToString("N3");
            string scanToCopyMono = Properties.Settings.Default.ScanToCopyMono.ToString("N3");
            string scanToCopyColor = Properties.Settings.Default.ScanToCopyColor.ToString("N3");

            // The match is made on the upper-cased name, so each case label must be written in
            // upper case to be reachable.
            switch (ModelName.ToUpper())
            {
                case "DDP480":
                    tmc = Properties.Settings.Default.TonerMonoDDP480;
                    tcc = Properties.Settings.Default.TonerColorDDP480;
                    tyc = Properties.Settings.Default.TonerCyanDDP480;
                    bmr = Properties.Settings.Default.BMRDDP480Color;
                    pamc = Properties.Settings.Default.PADDP480Mono;
                    pacc = Properties.Settings.Default.PADDP480Color;
                    pacyc = Properties.Settings.Default.PADDP480Cyan;
                    chgmc = Properties.Settings.Default.CHGDDP480Mono;
                    chgcc = Properties.Settings.Default.CHGDDP480Color;
                    chgycc = Properties.Settings.Default.CHGDDP480Cyan;
                    break;
                case "EST480":
                    tmc = Properties.Settings.Default.TonerMonoEST480;
                    tcc = Properties.Settings.Default.TonerColorEST480;
                    tyc = Properties.Settings.Default.TonerCyanEST480;
                    bmr = Properties.Settings.Default.BMREST480Color;
                    pamc = Properties.Settings.Default.PAEST480Mono;
                    pacc = Properties.Settings.Default.PAEST480Color;
                    pacyc = Properties.Settings.Default.PAEST480Cyan;
                    chgmc = Properties.Settings.Default.CHGEST480Mono;
                    chgcc = Properties.Settings.Default.CHGEST480Color;
                    chgycc = Properties.Settings.Default.CHGEST480Cyan;
                    break;
                case "800":
                    tmc = Properties.Settings.Default.TonerMono800;
                    tcc = Properties.Settings.Default.TonerColor800;
                    tyc = Properties.Settings.Default.TonerCyan800;
                    bmr = Properties.Settings.Default.BMR800Color;
                    pamc = Properties.Settings.Default.PA800Mono;
                    pacc = Properties.Settings.Default.PA800Color;
                    pacyc = Properties.Settings.Default.PA800Cyan;
                    chgmc = Properties.Settings.Default.CHG800Mono;
                    chgcc = Properties.Settings.Default.CHG800Color;
                    chgycc = Properties.Settings.Default.CHG800Cyan;
                    break;
                case "600":
                    tmc = Properties.Settings.Default.TonerMono600;
                    tcc = Properties.Settings.Default.TonerColor600;
                    tyc = Properties.Settings.Default.TonerCyan600;
                    bmr = Properties.Settings.Default.BMR600Color;
                    pamc = Properties.Settings.Default.PA600Mono;
                    pacc = Properties.Settings.Default.PA600Color;
                    pacyc = Properties.Settings.Default.PA600Cyan;
                    chgmc = Properties.Settings.Default.CHG600Mono;
                    chgcc = Properties.Settings.Default.CHG600Color;
                    chgycc = Properties.Settings.Default.CHG600Cyan;
                    break;
                case "900":
                    tmc = Properties.Settings.Default.TonerMono900;
                    tcc = Properties.Settings.Default.TonerColor900;
                    tyc = Properties.Settings.Default.TonerCyan900;
                    bmr = Properties.Settings.Default.BMR900Color;
                    pamc = Properties.Settings.Default.PA900Mono;
                    pacc = Properties.Settings.Default.PA900Color;
                    pacyc = Properties.Settings.Default.PA900Cyan;
                    chgmc = Properties.Settings.Default.CHG900Mono;
                    chgcc = Properties.Settings.Default.CHG900Color;
                    chgycc = Properties.Settings.Default.CHG900Cyan;
                    break;
                case "940":
                    // The "940" case reads the unsuffixed TonerMono and TonerColor settings, while
                    // its cyan and other values use 940-suffixed names.
                    tmc = Properties.Settings.Default.TonerMono;
                    tcc = Properties.Settings.Default.TonerColor;
                    tyc = Properties.Settings.Default.TonerCyan940;
                    bmr = Properties.Settings.Default.BMR940Color;
                    pamc = Properties.Settings.Default.PA940Mono;
                    pacc = Properties.Settings.Default.PA940Color;
                    pacyc = Properties.Settings.Default.PA940Cyan;
                    chgmc = Properties.Settings.Default.CHG940Mono;
                    chgcc = Properties.Settings.Default.CHG940Color;
                    chgycc = Properties.Settings.Default.CHG940Cyan;
                    break;

                // The K models set only tmc, bmr, pamc and chgmc. Their colour and cyan values
                // stay at the zero set above.
                case "770K":
                    tmc = Properties.Settings.Default.T770;
                    bmr = Properties.Settings.Default.BMR770;
                    pamc = Properties.Settings.Default.PA770;
                    chgmc = Properties.Settings.Default.CHG770;
                    break;
                case "7170K":
                    tmc = Properties.Settings.Default.T7170;
                    bmr = Properties.Settings.Default.BMR7170;
                    pamc = Properties.Settings.Default.PA7170;
                    chgmc = Properties.Settings.Default.CHG7170;
                    break;
                case "7570K":
                    tmc = Properties.Settings.Default.T7570;
                    bmr = Properties.Settings.Default.BMR7570;
                    pamc = Properties.Settings.Default.PA7570;
                    chgmc = Properties.Settings.Default.CHG7570;
                    break;
                case "7770K":
                    tmc = Properties.Settings.Default.T7770;
                    bmr = Properties.Settings.Default.BMR7770;
                    pamc = Properties.Settings.Default.PA7770;
                    chgmc = Properties.Settings.Default.CHG7770;
                    break;
                case "7970K":
                    tmc = Properties.Settings.Default.T7970;
                    bmr = Properties.Settings.Default.BMR7970;
                    pamc = Properties.Settings.Default.PA7970;
                    chgmc = Properties.Settings.Default.CHG7970;
                    break;
            }
            #endregion ... calculations, do not modify ...

            lblP2T4.Text = gs(2639) + ":";
            // In scan mode four scan rates are shown. When ScanCostByUnit is true, gs(2679) is put
            // before the colon. The print labels not used in this mode are blanked so text from an
            // earlier capture does not carry over.
            if (scanmode == true)
            {
                lblP2v1.Text = Properties.Settings.Default.ScanCostByUnit == true ?  gs(2530) + " " + gs(3697) + " " + gs(2679) + ": " + currencySymbol + scanMono : gs(2530) + " " + gs(3697) + ": " + currencySymbol + scanMono;
                label51.Text = Properties.Settings.Default.ScanCostByUnit == true ? gs(2530) + " " + gs(2759) + " " + gs(2679) + ": " + currencySymbol + scanToCopyMono : gs(2530) + " " + gs(2759) + ": " + currencySymbol + scanToCopyMono;
                lblP2v2.Text = Properties.Settings.Default.ScanCostByUnit == true ? gs(2531) + " " + gs(3697) + " " + gs(2679) + ": " + currencySymbol + scanColor : gs(2531) + " " + gs(3697) + ": " + currencySymbol + scanColor;
                label52.Text = Properties.Settings.Default.ScanCostByUnit == true ? gs(2531) + " " + gs(2759) + " " + gs(2679) + ": " + currencySymbol + scanToCopyColor : gs(2531) + " " + gs(2759) + ": " + currencySymbol + scanToCopyColor;
                lblP2v3.Text = "";
                label57.Text = "";
                lblP2v4.Text = "";
                label67.Text = "";
                lblCyanAllowance.Text = "";
                lblCyanExcess.Text = "";
                lblCyanTonerCase.Text = "";
            }
            else
            {
                // Monthly mode shows the base rate with two decimals and the mono and colour
                // allowances as raw integers. The three cyan lines appear only when cyanmode is
                // on.
                if (monthlymode == true)
                {
                    lblP2v1.Text = gs(2716) + ": " + currencySymbol + bmr.ToString("N2");
                    label51.Text = "";
                    lblP2v2.Text = gs(2717) + " " + gs(2530) + ": " + pamc;
                    label52.Text = gs(2717) + " " + gs(2531) + ": " + pacc;
                    lblCyanAllowance.Text = cyanmode == false ? "" : gs(2717) + " " + gs(2608) + ": " + pacyc;
                    lblCyanExcess.Text = cyanmode == false ? "" : gs(2718) + " " + gs(2608) + ": " + currencySymbol + chgycc.ToString("N3");
                    lblCyanTonerCase.Text = cyanmode == false ? "" : gs(2728) + " " + currencySymbol + tyc.ToString("N2");
                }
                else
                {
                    // Outside monthly mode the base rate and allowances read N/A. The cyan excess
                    // charge and cyan toner price are still shown when cyanmode is on.
                    lblP2v1.Text = gs(2716) + ": N/A";
                    label51.Text = "";
                    lblP2v2.Text = gs(2717) + " " + gs(2530) + ": N/A";
                    label52.Text = gs(2717) + " " + gs(2531) + ": N/A";
                    lblCyanAllowance.Text = cyanmode == false ? "" : gs(2717) + " " + gs(2608) + ": N/A";
                    lblCyanExcess.Text = cyanmode == false ? "" : gs(2718) + " " + gs(2608) + ": " + currencySymbol + chgycc.ToString("N3");
                    lblCyanTonerCase.Text = cyanmode == false ? "" : gs(2728) + " " + currencySymbol + tyc.ToString("N2");
                }
                // The mono and colour excess charges (three decimals) and toner prices (two
                // decimals) are shown in every non-scan mode.
                lblP2v3.Text = gs(2718) + " " + gs(2530) + ": " + currencySymbol + chgmc.ToString("N3");
                label57.Text = gs(2718) + " " + gs(2531) + ": " + currencySymbol + chgcc.ToString("N3");
                lblP2v4.Text = gs(2640) + ": " + currencySymbol + tmc.ToString("N2");
                label67.Text = gs(2641) + ": " + currencySymbol + tcc.ToString("N2");
            }

            // The on-screen height is saved so it can be restored after capture. Row heights are
            // summed so the grid can show every row at once. For example, 30 rows of 22 px give
            // 660.
            int save_height = dgvJobs.Height;
            int height = 0;
            for (int i = 0; i <= dgvJobs.Rows.Count - 1; i++)
            {
                height += dgvJobs.Rows[i].Height;
            }
            dgvJobs.Height = height;
            dgvJobs.ScrollBars = ScrollBars.None;
            // With scrollbars off, the final height is rows + column header + 2. This lets
            // DrawToBitmap capture every row with no scrollbar in the image.
            dgvJobs.Height = height + dgvJobs.ColumnHeadersHeight + 2;
            // The caption labels are laid over groups of three columns, starting after column 0.
            // This needs at least 10 columns in scan mode and 13 otherwise, or the Columns index
            // throws.
            label59.Left = panP2P1.Left + dgvJobs.Columns[0].Width;
            label59.Width = dgvJobs.Columns[1].Width + dgvJobs.Columns[2].Width + dgvJobs.Columns[3].Width;
            label60.Left = label59.Left + dgvJobs.Columns[1].Width + dgvJobs.Columns[2].Width + dgvJobs.Columns[3].Width;
            label60.Width = dgvJobs.Columns[4].Width + dgvJobs.Columns[5].Width + dgvJobs.Columns[6].Width;
            if (scanmode == true)
            {
                label88.Visible = false;
                label61.Left = label60.Left + dgvJobs.Columns[4].Width + dgvJobs.Columns[5].Width + dgvJobs.Columns[6].Width;
                label61.Width = dgvJobs.Columns[7].Width + dgvJobs.Columns[8].Width + dgvJobs.Columns[9].Width;
            }
            else
            {
                // With cyan on, label88 covers columns 7 to 9, and label61 moves past them to
                // cover 10 to 12.
                if (cyanmode==true)
                {
                    label88.Visible = true;
                    label88.Left = label60.Left + dgvJobs.Columns[4].Width + dgvJobs.Columns[5].Width + dgvJobs.Columns[6].Width;
                    label88.Width = dgvJobs.Columns[7].Width + dgvJobs.Columns[8].Width + dgvJobs.Columns[9].Width;
                    label61.Left = label88.Left + dgvJobs.Columns[7].Width + dgvJobs.Columns[8].Width + dgvJobs.Columns[9].Width;
                    label61.Width = dgvJobs.Columns[10].Width + dgvJobs.Columns[11].Width + dgvJobs.Columns[12].Width;
                }
                else
                {
                    // Without cyan, label88 is hidden, and label61 starts right after columns 4 to
                    // 6 but takes the width of columns 10 to 12.
                    label88.Visible = false;
                    label61.Left = label60.Left + dgvJobs.Columns[4].Width + dgvJobs.Columns[5].Width + dgvJobs.Columns[6].Width;
                    label61.Width = dgvJobs.Columns[10].Width + dgvJobs.Columns[11].Width + dgvJobs.Columns[12].Width;
                }
            }

            // The width counts the row header plus every column in the collection. The height
            // starts with the column header only.
            int totalheight = dgvJobs.ColumnHeadersHeight;
            int totalwidth = dgvJobs.RowHeadersWidth;
            int row = 0;
            for (int i = 0; i < dgvJobs.Columns.Count; i++)
            {
                totalwidth += dgvJobs.Columns[i].Width;
            }
            
            // Rows are added until the height passes pbP2L. If the column header alone is taller
            // than pbP2L, the loop never runs.
            while (totalheight <= pbP2L.Height)
            {
                // When every row fits, the loop ends here with totalheight equal to header plus
                // all rows, which is 2 px less than the stretched grid height.
                if (row > dgvJobs.Rows.Count - 1) break;
                totalheight += dgvJobs.Rows[row].Height;
                row += 1;
                if (totalheight > pbP2L.Height)
                {
                    // On overshoot, 22 px is taken back. Example: header 23, pbP2L 400, rows of
                    // 22: after 17 rows the height is 397, row 18 makes it 419, and the cut is
                    // back at 397.
                    totalheight -= 22;
                    break;
                }
            }
            // The whole stretched grid is drawn once into a single bitmap. Every page slice below
            // is cloned from it.
            Bitmap memoryImage = new Bitmap(totalwidth, dgvJobs.Height);
            dgvJobs.DrawToBitmap(memoryImage, new Rectangle(0, 0, totalwidth, dgvJobs.Height));
            Rectangle section_rec = new Rectangle(0, 0, totalwidth, totalheight);
            Bitmap cropimage = memoryImage.Clone(section_rec, memoryImage.PixelFormat);
            pbP2L.Image = cropimage;
            // pbP2a's height is read before the page loop, because AutoSize there changes it. It
            // is also the step between continuation pages and is written back after the loop.
            int padp2a = pbP2a.Height;
            // When all rows fit, the leftover is just the 2 px margin, so the grid goes on one
            // page.
            int nonprintedsize = dgvJobs.Height - totalheight;
            if (nonprintedsize < 22)
            {
                pages_to_print = 1;
                page_to_print = 0;
                dgvJobs.Height = save_height;
                dgvJobs.ScrollBars = ScrollBars.Both;
                lblP2Page.Visible = false;
                // For a single page the grid is restored first, the page counter label is hidden,
                // and only slot 0 is filled.
                bpPrintPages = new Bitmap[1];
                bpPrintPages[0] = new Bitmap(panPrint2.Width, panPrint2.Height);
                // panPrint2 is shown only while it is drawn, then hidden again.
                panPrint2.Visible = true;
                panPrint2.DrawToBitmap(bpPrintPages[0], new Rectangle(0, 0, panPrint2.Width, panPrint2.Height));
                panPrint2.Visible = false;
                memoryImage.Dispose();
                return;
            }

            // Integer division: page one plus one continuation page, plus one more per full pbP2a
            // height of leftover beyond the first. Example: leftover 900 with padp2a 400 gives
            // 899 / 400 = 2, so pages_to_print = 4; leftover 800 fills two pages and gives 3.
            int numofextrapages = (nonprintedsize - 1) / padp2a;
            pages_to_print = 2 + numofextrapages;
            page_to_print = 0;
            // Takes the top of the grid image, as tall as the column headers, as the header strip
            // repeated on every continuation page.
            Rectangle section_rechead = new Rectangle(0, 0, totalwidth, dgvJobs.ColumnHeadersHeight);
            Bitmap cropimagehead = memoryImage.Clone(section_rechead, memoryImage.PixelFormat); 
            bpPrintPages = new Bitmap[pages_to_print];
            // Slot 0 is left for page one, which is drawn after this loop so its counter can show
            // the total.
            for (int i = 1; i < pages_to_print; i++)
            {
                // Each continuation page gets its own Panel with panPrint2's size and colour. The
                // panel is built only to be drawn and is not added to the form.
                Panel panforcap = new Panel();
                panforcap.Height = panPrint2.Height;
                panforcap.Width = panPrint2.Width;
                panforcap.BackColor = panPrint2.BackColor;

                Label modelLabel = lblP2aModel;
                // The form's own lblP2aModel is used, so every
                // page reuses and moves the same designer controls into panforcap; their text is
                // reset on each pass before capture.
                modelLabel.Text = lblP2Model.Text;
                label74.Text = lblP2T1.Text;
                label75.Text = lblP2T1v.Text;
                label76.Text = lblP2T5.Text;
                label77.Text = lblP2T5v.Text;
                label78.Text = lblP2T2.Text;
                label79.Text = lblP2T2v.Text;

                panforcap.Controls.AddRange(new Control[] { modelLabel, label74, label75, label76, label77, label78, label79 });
                Label pageLabel = lblP2aPage;
                panforcap.Controls.Add(pageLabel);
                // The page counter is i + 1 of the total. For example, the first pass with three
                // pages reads "2 of 3".
                pageLabel.Text = gs(2356) + " " + (i + 1) + " of " + pages_to_print;
                PictureBox pbPageHeader = pbP2aHead;
                // The header strip is the column-header slice. With AutoSize, its final size
                // follows that image, not the values set here.
                pbPageHeader.Height = dgvJobs.ColumnHeadersHeight;
                pbPageHeader.Width = pbP2L.Width;
                pbPageHeader.SizeMode = PictureBoxSizeMode.AutoSize;
                pbPageHeader.Left = panP2P1.Left;
                pbPageHeader.Image = cropimagehead;
                panforcap.Controls.Add(pbPageHeader);

                PictureBox pbForCapture2 = pbP2a;
                pbForCapture2.Width = pbP2L.Width;
                pbForCapture2.SizeMode = PictureBoxSizeMode.AutoSize;
                pbForCapture2.Left = panP2P1.Left;
                panforcap.Controls.Add(pbForCapture2);
                // The body image is placed 2 px above the bottom of the header strip, so the two
                // overlap by 2 px.
                pbForCapture2.Top = pbPageHeader.Top + pbPageHeader.Height - 2;
                // The slice runs from the current cut to the bottom of the grid image. The page is
                // drawn at panforcap's size, so it holds the part of the slice that fits.
                Rectangle section_rec2 = new Rectangle(0, totalheight, totalwidth, dgvJobs.Height - totalheight);
                Bitmap cropimage2 = memoryImage.Clone(section_rec2, memoryImage.PixelFormat);
                pbForCapture2.Image = cropimage2;

                bpPrintPages[i] = new Bitmap(panforcap.Width, panforcap.Height);
                panforcap.DrawToBitmap(bpPrintPages[i], new Rectangle(0, 0, panforcap.Width, panforcap.Height));
                // The next page starts padp2a px lower. Example: with a cut at 397 and padp2a of
                // 400, page 2 starts at 397 and page 3 at 797.
                totalheight += padp2a;
            } //for (int i = 1; i < pages_to_print; i++)

            // Restores the grid's on-screen height and scrollbars after capture; the single-page
            // branch does the same before its early return. pbP2a goes back to one page's height,
            // which the next capture reads.
            dgvJobs.Height = save_height;
            dgvJobs.ScrollBars = ScrollBars.Both;
            // pbP2a is put back to Normal at its saved height, so the next capture reads one
            // page's height from it.
            pbP2a.SizeMode = PictureBoxSizeMode.Normal;
            pbP2a.Height = padp2a;
            memoryImage.Dispose();
            // Page one gets a visible counter with the total, e.g. "1 of 3", before panPrint2 is
            // drawn into slot 0.
            lblP2Page.Visible = true;
            lblP2Page.Text =gs(2356) + " 1 of " + pages_to_print;
            bpPrintPages[0] = new Bitmap(panPrint2.Width, panPrint2.Height);
            panPrint2.Visible = true;
            panPrint2.DrawToBitmap(bpPrintPages[0], new Rectangle(0, 0, panPrint2.Width, panPrint2.Height));
            panPrint2.Visible = false;

        } //private void CaptureJobScreen()
        
    }
}
