/*
 * Lays out the summary text boxes under six grids, hides or resets the form's panels and charts,
 * and draws panels into bitmaps for printing. CaptureCoverageOrMediaScreen fills the header labels
 * of coveragePrintPanel with the time, model, serial, customer, printer IP, date range and
 * per-model rates from settings. It then renders either one page bitmap per coverage/range grid
 * pair into bpPrintPages, or the single grid dataGridView12 into memoryImage. The boxes are placed
 * from the grids' current geometry, so PositionSomeBoxes has to run again after any grid's height
 * or width changes. The methods share form fields such as memoryImage, bpPrintPages, page
 * counters, ModelName, PrinterIP, cyanmode and monthlymode.
 */
namespace ELVELIA
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    public partial class frmCostAppHome : Form
    {
        /// <summary>
        /// Puts a row of text boxes just below each of six grids, one box under each column from
        /// column 1 onward, and right-aligns a label to the left of the first box. Column 0 is
        /// never covered. Grids 8, 10 and 13 need at least three columns, and grids 9, 11 and 14 at
        /// least four; with fewer, Columns[n] throws. Example: grid Left 10, column 0 width 100,
        /// column 1 width 80 gives textBox3 Left 110 and Width 80, then textBox4 Left 110 + 1 + 80
        /// = 191.
        /// </summary>
        private void PositionSomeBoxes()
        {
            // Two pixels below the grid's bottom edge, so the boxes follow the grid when the
            // capture code stretches it to show all rows.
            this.textBox3.Top = this.dataGridView8.Top + this.dataGridView8.Height + 2;
            // Starts after column 0's width, so the first box lines up under column 1.
            this.textBox3.Left = this.dataGridView8.Left + this.dataGridView8.Columns[0].Width;
            this.textBox3.Width = this.dataGridView8.Columns[1].Width;
            this.textBox4.Top = this.textBox3.Top;
            // The extra pixel keeps a one-pixel gap between neighbouring boxes.
            this.textBox4.Left = this.textBox3.Left + 1 + this.dataGridView8.Columns[1].Width;
            this.textBox4.Width = this.dataGridView8.Columns[2].Width;
            this.label4.Top = this.textBox3.Top + 3;
            // Uses the label's current Width, so the label ends two pixels left of the first box.
            // The 3-pixel drop in Top lines its text up with the box text.
            this.label4.Left = this.textBox3.Left - this.label4.Width - 2;

            // This grid and grids 11 and 14 get a third box under column 3. Grids 8, 10 and 13
            // only get two.
            this.textBox5.Top = this.dataGridView9.Top + this.dataGridView9.Height + 2;
            this.textBox5.Left = this.dataGridView9.Left + this.dataGridView9.Columns[0].Width;
            this.textBox5.Width = this.dataGridView9.Columns[1].Width;
            this.textBox6.Top = this.textBox5.Top;
            this.textBox6.Left = this.textBox5.Left + 1 + this.dataGridView9.Columns[1].Width;
            this.textBox6.Width = this.dataGridView9.Columns[2].Width;
            // Third box chained from the second in the same way: previous Left + 1 + previous
            // column width.
            this.textBox15.Top = this.textBox6.Top;
            this.textBox15.Left = this.textBox6.Left + 1 + this.dataGridView9.Columns[2].Width;
            this.textBox15.Width = this.dataGridView9.Columns[3].Width;
            this.label32.Top = this.textBox5.Top + 3;
            this.label32.Left = this.textBox5.Left - this.label32.Width - 2;

            this.textBox7.Top = this.dataGridView10.Top + this.dataGridView10.Height + 2;
            this.textBox7.Left = this.dataGridView10.Left + this.dataGridView10.Columns[0].Width;
            this.textBox7.Width = this.dataGridView10.Columns[1].Width;
            this.textBox8.Top = this.textBox7.Top;
            this.textBox8.Left = this.textBox7.Left + 1 + this.dataGridView10.Columns[1].Width;
            this.textBox8.Width = this.dataGridView10.Columns[2].Width;
            this.label35.Top = this.textBox7.Top + 3;
            this.label35.Left = this.textBox7.Left - this.label35.Width - 2;

            this.textBox9.Top = this.dataGridView11.Top + this.dataGridView11.Height + 2;
            this.textBox9.Left = this.dataGridView11.Left + this.dataGridView11.Columns[0].Width;
            this.textBox9.Width = this.dataGridView11.Columns[1].Width;
            this.textBox10.Top = this.textBox9.Top;
            this.textBox10.Left = this.textBox9.Left + 1 + this.dataGridView11.Columns[1].Width;
            this.textBox10.Width = this.dataGridView11.Columns[2].Width;
            this.textBox16.Top = this.textBox10.Top;
            this.textBox16.Left = this.textBox10.Left + 1 + this.dataGridView11.Columns[2].Width;
            this.textBox16.Width = this.dataGridView11.Columns[3].Width;
            this.label36.Top = this.textBox9.Top + 3;
            this.label36.Left = this.textBox9.Left - this.label36.Width - 2;

            this.textBox11.Top = this.dataGridView13.Top + this.dataGridView13.Height + 2;
            this.textBox11.Left = this.dataGridView13.Left + this.dataGridView13.Columns[0].Width;
            this.textBox11.Width = this.dataGridView13.Columns[1].Width;
            this.textBox12.Top = this.textBox11.Top;
            this.textBox12.Left = this.textBox11.Left + 1 + this.dataGridView13.Columns[1].Width;
            this.textBox12.Width = this.dataGridView13.Columns[2].Width;
            this.label83.Top = this.textBox11.Top + 3;
            this.label83.Left = this.textBox11.Left - this.label83.Width - 2;

            this.textBox13.Top = this.dataGridView14.Top + this.dataGridView14.Height + 2;
            this.textBox13.Left = this.dataGridView14.Left + this.dataGridView14.Columns[0].Width;
            this.textBox13.Width = this.dataGridView14.Columns[1].Width;
            this.textBox14.Top = this.textBox13.Top;
            this.textBox14.Left = this.textBox13.Left + 1 + this.dataGridView14.Columns[1].Width;
            this.textBox14.Width = this.dataGridView14.Columns[2].Width;
            this.textBox17.Top = this.textBox14.Top;
            this.textBox17.Left = this.textBox14.Left + 1 + this.dataGridView14.Columns[2].Width;
            this.textBox17.Width = this.dataGridView14.Columns[3].Width;
            this.label84.Top = this.textBox13.Top + 3;
            this.label84.Left = this.textBox13.Left - this.label84.Width - 2;
        }

        /// <summary>
        /// Hides every panel and chart listed here, leaving the caller to show the one it wants.
        /// panel2A and coveragePrintPanel are not touched.
        /// </summary>
        private void TurnOffAllPanels()
        {
            this.panel1.Visible = false;
            this.panel2.Visible = false;
            this.panel3.Visible = false;
            this.panel4.Visible = false;
            this.panel5.Visible = false;
            this.panel6.Visible = false;
            this.panel7.Visible = false;
            this.panDesc.Visible = false;
            this.panelScanSum.Visible = false;
            this.chart1.Visible = false;
            this.chart2.Visible = false;
            this.chart3.Visible = false;
            this.chPUser.Visible = false;
            this.chPJob.Visible = false;
            this.tfsChart.Visible = false;
            this.tfsChartB.Visible = false;
            this.tfsChartC.Visible = false;
        }

        /// <summary>
        /// Returns the form to its start state. It hides everything, clears the grids, shows
        /// panel1, sets a fixed window size, disables the report and print actions, and clears scan
        /// and job state.
        /// </summary>
        private void DoResetStuff()
        {
            this.TurnOffAllPanels();
            this.ClearTheDataGrids();
            // Made visible after TurnOffAllPanels, so panel1 ends as the only one of those panels
            // that is shown.
            this.panel1.Visible = true;
            this.lblHeader.Text = gs(2513);
            // 0x400 by 0x2a3 is 1024 by 675 pixels.
            base.Width = 0x400;
            base.Height = 0x2a3;
            this.toolStripButton2.Enabled = false;
            this.toolStripButton3.Enabled = false;
            this.toolStripButton4.Enabled = false;
            this.toolStripButton5.Enabled = false;
            this.toolStripButton6.Enabled = false;
            this.toolStripButton7.Enabled = false;
            this.toolStripButton8.Enabled = false;
            // While disabled, button 8 is drawn with grey text and button 9 with normal text, both
            // on the control background.
            this.toolStripButton8.BackColor = SystemColors.Control;
            this.toolStripButton8.ForeColor = SystemColors.GrayText;
            this.toolStripButton9.Enabled = false;
            this.toolStripButton9.BackColor = SystemColors.Control;
            this.toolStripButton9.ForeColor = SystemColors.ControlText;
            this.menuStripCustomerTb.Text = gs(5461) + ": ";
            this.menuStripSerialTb.Text = gs(5476) + ": ";
            this.tsbDesc.Enabled = false;
            this.btnPrint.Enabled = false;
            this.btnEmail.Enabled = false;
            this.printToolStripMenuItem.Enabled = false;
            this.eMailToolStripMenuItem.Enabled = false;
            // The charts are already hidden by TurnOffAllPanels; here their titles are also
            // emptied so old titles do not stay.
            this.chart1.Visible = false;
            this.chart2.Visible = false;
            this.chart3.Visible = false;
            this.chart1.Titles.Clear();
            this.chart2.Titles.Clear();
            this.chart3.Titles.Clear();
            this.tfsChart.Visible = false;
            this.tfsChartB.Visible = false;
            this.tfsChartC.Visible = false;
            this.tfsChart.Titles.Clear();
            this.tfsChartB.Titles.Clear();
            this.tfsChartC.Titles.Clear();
            this.scanlogfound = false;
            this.intLastJobNum = 0;
            // "N/A" contains no '%', so a capture made in this state prints it unchanged as the
            // IP.
            this.PrinterIP = "N/A";
            this.print_mode = 0;
            this.scanlogfound = false;
            this.scanmode = false;
            this.exclusivescan = false;
            // The exclusive-scan settings are cleared in memory only; nothing here calls Save.
            Properties.Settings.Default.ExclusiveScanCustomer = string.Empty;
            Properties.Settings.Default.ExclusiveScanModel = string.Empty;
            Properties.Settings.Default.ExclusiveScanSN = string.Empty;
            Properties.Settings.Default.ExclusiveScanSNPrefix = string.Empty;
        }

        /// <summary>
        /// Draws panel2A into memoryImage at its current size, replacing the previous image. The
        /// panel is painted white for the capture. Afterwards it is set to SystemColors.Control,
        /// not to whatever colour it had before.
        /// </summary>
        public void CaptureScreen()
        {
            this.memoryImage = new Bitmap(this.panel2A.Width, this.panel2A.Height);
            this.panel2A.BackColor = Color.White;
            this.panel2A.DrawToBitmap(this.memoryImage, new Rectangle(0, 0, this.panel2A.Width, this.panel2A.Height));
            this.panel2A.BackColor = SystemColors.Control;
        }

        /// <summary>
        /// Builds the print image or images for either the coverage view or the media view. Both
        /// paths first fill the shared header labels on coveragePrintPanel. With isMedia false, one
        /// page per grid pair goes into bpPrintPages: mono, colour, and also cyan when cyanmode is
        /// on. With isMedia true, one page goes into memoryImage only. Any visible chart is hidden
        /// first and is not shown again by this method.
        /// </summary>
        private void CaptureCoverageOrMediaScreen(bool isMedia = false)
        {
            if (this.chart1.Visible)
            {
                this.chart1.Visible = false;
            }
            if (this.chart2.Visible)
            {
                this.chart2.Visible = false;
            }
            if (this.chart3.Visible)
            {
                this.chart3.Visible = false;
            }
            if (this.tfsChart.Visible)
            {
                this.tfsChart.Visible = false;
            }
            if (this.tfsChartB.Visible)
            {
                this.tfsChartB.Visible = false;
            }
            if (this.tfsChartC.Visible)
            {
                this.tfsChartC.Visible = false;
            }
            // The format uses "HH", so times are on a 24-hour clock.
            this.lblHCDGVal.Text = DateTime.Now.ToString("yyyy-MM-dd  HH:mm:ss");
            // Model in upper case, then the full serial and customer menu texts (caption
            // included), one per line, separated by CRLF.
            this.lblHCModelVal.Text = this.ModelName.ToUpper() + "\r\n" + this.menuStripSerialTb.Text + "\r\n" + this.menuStripCustomerTb.Text;
            // Cuts the IP at the first '%', so a value like "abc%2" prints as "abc". A value
            // without '%' prints as it is.
            this.lblHCIPAVal.Text = this.PrinterIP.Contains("%") ? this.PrinterIP.Substring(0, this.PrinterIP.IndexOf('%')) : this.PrinterIP;
            // Start and end of the reported range come from the two date pickers, in the same
            // format as the capture time.
            this.lblHCSDValue.Text = this.dateTimePicker1.Value.ToString("yyyy-MM-dd  HH:mm:ss");
            this.lblHCEDValue.Text = this.dateTimePicker2.Value.ToString("yyyy-MM-dd  HH:mm:ss");
            // The print panel gets a fixed size of 0x31c by 0x40c, which is 796 by 1036 pixels.
            this.coveragePrintPanel.Width = 0x31c;
            this.coveragePrintPanel.Height = 0x40c;
            // Centres the header horizontally: a 400-wide header gets Left = 398 - 200 = 198.
            this.panelHeaderCoveragePrintPanel.Left = (this.coveragePrintPanel.Width / 2) - (this.panelHeaderCoveragePrintPanel.Width / 2);
            string currencySymbol = Properties.Settings.Default.CurrencySymbol;
            // Every rate starts at zero. A model not matched below keeps all zeros, and the labels
            // then print zero amounts instead of failing.
            double tonerMono = 0.0;
            double tonerColor = 0.0;
            double tonerCyan = 0.0;
            double baseRate = 0.0;
            int allowanceMono = 0;
            int allowanceColor = 0;
            int allowanceCyan = 0;
            double chargeMono = 0.0;
            double chargeColor = 0.0;
            double chargeCyan = 0.0;
            // The match runs on the upper-cased name, so "ddp480" and "DDP480" pick the same case.
            // A null ModelName throws here.
            switch (this.ModelName.ToUpper())
            {
                case "DDP480":
                    tonerMono = Properties.Settings.Default.TonerMonoDDP480;
                    tonerColor = Properties.Settings.Default.TonerColorDDP480;
                    tonerCyan = Properties.Settings.Default.TonerCyanDDP480;
                    baseRate = Properties.Settings.Default.BMRDDP480Color;
                    allowanceMono = Properties.Settings.Default.PADDP480Mono;
                    allowanceColor = Properties.Settings.Default.PADDP480Color;
                    allowanceCyan = Properties.Settings.Default.PADDP480Cyan;
                    chargeMono = Properties.Settings.Default.CHGDDP480Mono;
                    chargeColor = Properties.Settings.Default.CHGDDP480Color;
                    chargeCyan = Properties.Settings.Default.CHGDDP480Cyan;
                    break;

                case "EST480":
                    tonerMono = Properties.Settings.Default.TonerMonoEST480;
                    tonerColor = Properties.Settings.Default.TonerColorEST480;
                    tonerCyan = Properties.Settings.Default.TonerCyanEST480;
                    baseRate = Properties.Settings.Default.BMREST480Color;
                    allowanceMono = Properties.Settings.Default.PAEST480Mono;
                    allowanceColor = Properties.Settings.Default.PAEST480Color;
                    allowanceCyan = Properties.Settings.Default.PAEST480Cyan;
                    chargeMono = Properties.Settings.Default.CHGEST480Mono;
                    chargeColor = Properties.Settings.Default.CHGEST480Color;
                    chargeCyan = Properties.Settings.Default.CHGEST480Cyan;
                    break;

                case "600":
                    tonerMono = Properties.Settings.Default.TonerMono600;
                    tonerColor = Properties.Settings.Default.TonerColor600;
                    tonerCyan = Properties.Settings.Default.TonerCyan600;
                    baseRate = Properties.Settings.Default.BMR600Color;
                    allowanceMono = Properties.Settings.Default.PA600Mono;
                    allowanceColor = Properties.Settings.Default.PA600Color;
                    allowanceCyan = Properties.Settings.Default.PA600Cyan;
                    chargeMono = Properties.Settings.Default.CHG600Mono;
                    chargeColor = Properties.Settings.Default.CHG600Color;
                    chargeCyan = Properties.Settings.Default.CHG600Cyan;
                    break;

                case "800":
                    tonerMono = Properties.Settings.Default.TonerMono800;
                    tonerColor = Properties.Settings.Default.TonerColor800;
                    tonerCyan = Properties.Settings.Default.TonerCyan800;
                    baseRate = Properties.Settings.Default.BMR800Color;
                    allowanceMono = Properties.Settings.Default.PA800Mono;
                    allowanceColor = Properties.Settings.Default.PA800Color;
                    allowanceCyan = Properties.Settings.Default.PA800Cyan;
                    chargeMono = Properties.Settings.Default.CHG800Mono;
                    chargeColor = Properties.Settings.Default.CHG800Color;
                    chargeCyan = Properties.Settings.Default.CHG800Cyan;
                    break;

                case "900":
                    tonerMono = Properties.Settings.Default.TonerMono900;
                    tonerColor = Properties.Settings.Default.TonerColor900;
                    tonerCyan = Properties.Settings.Default.TonerCyan900;
                    baseRate = Properties.Settings.Default.BMR900Color;
                    allowanceMono = Properties.Settings.Default.PA900Mono;
                    allowanceColor = Properties.Settings.Default.PA900Color;
                    allowanceCyan = Properties.Settings.Default.PA900Cyan;
                    chargeMono = Properties.Settings.Default.CHG900Mono;
                    chargeColor = Properties.Settings.Default.CHG900Color;
                    chargeCyan = Properties.Settings.Default.CHG900Cyan;
                    break;

                // Unlike the other colour models, this one reads toner prices from the settings
                // without a model suffix.
                case "940":
                    tonerMono = Properties.Settings.Default.TonerMono;
                    tonerColor = Properties.Settings.Default.TonerColor;
                    tonerCyan = Properties.Settings.Default.TonerCyan940;
                    baseRate = Properties.Settings.Default.BMR940Color;
                    allowanceMono = Properties.Settings.Default.PA940Mono;
                    allowanceColor = Properties.Settings.Default.PA940Color;
                    allowanceCyan = Properties.Settings.Default.PA940Cyan;
                    chargeMono = Properties.Settings.Default.CHG940Mono;
                    chargeColor = Properties.Settings.Default.CHG940Color;
                    chargeCyan = Properties.Settings.Default.CHG940Cyan;
                    break;

                // This model and the next four set only mono values; colour and cyan toner,
                // allowance and charge stay 0.
                case "770K":
                    tonerMono = Properties.Settings.Default.T770;
                    baseRate = Properties.Settings.Default.BMR770;
                    allowanceMono = Properties.Settings.Default.PA770;
                    chargeMono = Properties.Settings.Default.CHG770;
                    break;

                case "7170K":
                    tonerMono = Properties.Settings.Default.T7170;
                    baseRate = Properties.Settings.Default.BMR7170;
                    allowanceMono = Properties.Settings.Default.PA7170;
                    chargeMono = Properties.Settings.Default.CHG7170;
                    break;

                case "7570K":
                    tonerMono = Properties.Settings.Default.T7570;
                    baseRate = Properties.Settings.Default.BMR7570;
                    allowanceMono = Properties.Settings.Default.PA7570;
                    chargeMono = Properties.Settings.Default.CHG7570;
                    break;

                case "7770K":
                    tonerMono = Properties.Settings.Default.T7770;
                    baseRate = Properties.Settings.Default.BMR7770;
                    allowanceMono = Properties.Settings.Default.PA7770;
                    chargeMono = Properties.Settings.Default.CHG7770;
                    break;

                case "7970K":
                    tonerMono = Properties.Settings.Default.T7970;
                    baseRate = Properties.Settings.Default.BMR7970;
                    allowanceMono = Properties.Settings.Default.PA7970;
                    chargeMono = Properties.Settings.Default.CHG7970;
                    break;
            }
            this.lblHCCA.Text = gs(2639) + ":";
            // Only monthly mode prints a base rate (two decimals) and the page allowances, which
            // are whole numbers printed as they are; otherwise each shows "N/A". The cyan line is
            // empty text when cyanmode is off, so it takes no visible space in the header.
            if (this.monthlymode)
            {
                this.lblHCBMR.Text = gs(2716) + ": " + currencySymbol + baseRate.ToString("N2");
                this.lblHCAllowanceBW.Text = gs(2717) + " " + gs(2530) + ": " + allowanceMono;
                this.lblHCAllowanceColor.Text = gs(2717) + " " + gs(2531) + ": " + allowanceColor;
                this.lblHCAllowanceCyan.Text = this.cyanmode ? (gs(2717) + " " + gs(2608) + ": " + allowanceCyan) : "";
            }
            else
            {
                this.lblHCBMR.Text = gs(2716) + ": N/A";
                this.lblHCAllowanceBW.Text = gs(2717) + " " + gs(2530) + ": N/A";
                this.lblHCAllowanceColor.Text = gs(2717) + " " + gs(2531) + ": N/A";
                this.lblHCAllowanceCyan.Text = this.cyanmode ? (gs(2717) + " " + gs(2608) + ": N/A") : "";
            }
            // Excess charges are printed in both modes with three decimals, with the currency
            // symbol placed directly before the number. For example, 0.0125 becomes "0.013" in a
            // culture using '.' as the decimal mark.
            this.lblHCExcessChgBW.Text = gs(2718) + " " + gs(2530) + ": " + currencySymbol + chargeMono.ToString("N3");
            this.lblHCExcessChgColor.Text = gs(2718) + " " + gs(2531) + ": " + currencySymbol + chargeColor.ToString("N3");
            this.lblHCExcessChgCyan.Text = this.cyanmode ? (gs(2718) + " " + gs(2608) + ": " + currencySymbol + chargeCyan.ToString("N3")) : "";
            // Toner prices use two decimals; the cyan toner line again appears only in cyan mode.
            this.lblHCTonerCaseBW.Text = gs(2640) + ": " + currencySymbol + tonerMono.ToString("N2");
            this.lblHCTonerCaseColor.Text = gs(2641) + ": " + currencySymbol + tonerColor.ToString("N2");
            this.lblHCTonerCaseCyan.Text = this.cyanmode ? (gs(2728) + " " + currencySymbol + tonerCyan.ToString("N2")) : "";
            // Coverage path. Each grid is stretched to show every row, its group box is drawn to a
            // bitmap, the grid is shrunk back, and two such bitmaps are placed side by side before
            // the whole panel is drawn as one page.
            if (!isMedia)
            {
                Bitmap image;
                // Only groupBox1's and dataGridView8's widths are saved. At the end all six boxes
                // and grids get these two widths, so boxes or grids that started with other widths
                // are not kept.
                int groupBoxWidth = this.groupBox1.Width;
                int gridWidth = this.dataGridView8.Width;
                this.pbCoverages.Visible = true;
                this.pbRanges.Visible = true;
                // For the capture, boxes become 0x1e7 = 487 pixels wide and grids 0x1bf = 447,
                // leaving 40 pixels of box around each grid.
                this.groupBox1.Width = 0x1e7;
                this.groupBox2.Width = 0x1e7;
                this.groupBox3.Width = 0x1e7;
                this.groupBox4.Width = 0x1e7;
                this.groupBox6.Width = 0x1e7;
                this.groupBox7.Width = 0x1e7;
                this.dataGridView8.Width = 0x1bf;
                this.dataGridView9.Width = 0x1bf;
                this.dataGridView10.Width = 0x1bf;
                this.dataGridView11.Width = 0x1bf;
                this.dataGridView13.Width = 0x1bf;
                this.dataGridView14.Width = 0x1bf;
                // Each picture box takes half the panel, 796 / 2 = 398 pixels. With StretchImage,
                // a 487-wide capture is squeezed into 398. pbRanges sits directly to the right of
                // pbCoverages.
                this.pbCoverages.Width = this.coveragePrintPanel.Width / 2;
                this.pbRanges.Width = this.coveragePrintPanel.Width / 2;
                this.pbCoverages.SizeMode = PictureBoxSizeMode.StretchImage;
                this.pbRanges.SizeMode = PictureBoxSizeMode.StretchImage;
                this.pbRanges.Left = this.pbCoverages.Left + this.pbCoverages.Width;
                // One page slot for each pair: 3 with cyan, else 2. pages_to_print matches the
                // array length, and page_to_print starts again at 0.
                this.bpPrintPages = new Bitmap[this.cyanmode ? 3 : 2];
                this.pages_to_print = this.cyanmode ? 3 : 2;
                this.page_to_print = 0;
                // AutoSize lets each box grow to enclose its stretched grid, and the white
                // background makes the capture print on white.
                this.groupBox1.AutoSize = true;
                this.groupBox2.AutoSize = true;
                this.groupBox1.BackColor = Color.White;
                this.groupBox2.BackColor = Color.White;
                this.groupBox3.AutoSize = true;
                this.groupBox4.AutoSize = true;
                this.groupBox3.BackColor = Color.White;
                this.groupBox4.BackColor = Color.White;
                this.groupBox6.AutoSize = true;
                this.groupBox7.AutoSize = true;
                this.groupBox6.BackColor = Color.White;
                this.groupBox7.BackColor = Color.White;
                // The on-screen height is saved for restoring. The full height is the header plus
                // every row: a 23-pixel header with 10 rows of 22 gives 23 + 220 = 243. An empty
                // grid gives just the header height.
                int height = this.dataGridView8.Height;
                int gridHeight = this.dataGridView8.ColumnHeadersHeight;
                for (int i = 0; i <= (this.dataGridView8.Rows.Count - 1); i++)
                {
                    gridHeight += this.dataGridView8.Rows[i].Height;
                }
                // With scroll bars off and the full height, all rows are drawn with no scroll bar
                // in the image.
                this.dataGridView8.ScrollBars = ScrollBars.None;
                this.dataGridView8.Height = gridHeight;
                // Moves the total boxes down under the taller grid so they fall inside the group
                // box and appear in the capture.
                this.PositionSomeBoxes();
                // The header names the first page's subject with gs(2530); the wording in front
                // differs between monthly and other mode.
                if (this.monthlymode)
                {
                    this.lblHeaderCoveragePrintPanel.Text = gs(2753) + "\r\n" + gs(2530);
                }
                else
                {
                    this.lblHeaderCoveragePrintPanel.Text = gs(2631) + ":\r\n" + gs(2530);
                }
                // The bitmap is sized after AutoSize has grown the box, so the whole box,
                // including the boxes under the grid, is drawn.
                image = new Bitmap(this.groupBox1.Width, this.groupBox1.Height);
                this.groupBox1.DrawToBitmap(image, new Rectangle(0, 0, image.Width, image.Height));
                // A tall capture is squeezed to 780 pixels high at the same width, so one grid
                // never runs past the page. For example, a 1200-high capture is drawn at 780 and
                // its rows look shorter; one at 780 or less is kept as it is. The full-size capture
                // is released once squeezed.
                if (image.Height > 780)
                {
                    using (Bitmap full = image) image = Utilities.ResizeImage(full, this.groupBox1.Width, 780);
                }
                // The picture box takes the image's height (at most 780 after squeezing) while its
                // width stays at half the panel.
                this.pbCoverages.Height = image.Height;
                this.pbCoverages.Image = image;
                // The grid is given both scroll bars and its saved height again, whatever scroll
                // bar setting it had before.
                this.dataGridView8.ScrollBars = ScrollBars.Both;
                this.dataGridView8.Height = height;
                // Same steps for the range grid of the first pair, whose image goes into pbRanges
                // beside the coverage image.
                height = this.dataGridView9.Height;
                gridHeight = this.dataGridView9.ColumnHeadersHeight;
                for (int j = 0; j <= (this.dataGridView9.Rows.Count - 1); j++)
                {
                    gridHeight += this.dataGridView9.Rows[j].Height;
                }
                this.dataGridView9.ScrollBars = ScrollBars.None;
                this.dataGridView9.Height = gridHeight;
                this.PositionSomeBoxes();
                image = new Bitmap(this.groupBox2.Width, this.groupBox2.Height);
                this.groupBox2.DrawToBitmap(image, new Rectangle(0, 0, image.Width, image.Height));
                if (image.Height > 780)
                {
                    using (Bitmap full = image) image = Utilities.ResizeImage(full, this.groupBox2.Width, 780);
                }
                this.pbRanges.Height = image.Height;
                this.pbRanges.Image = image;
                this.dataGridView9.ScrollBars = ScrollBars.Both;
                this.dataGridView9.Height = height;
                // The first page: the print panel is shown only for DrawToBitmap and hidden again.
                // memoryImage is reassigned for each page, so after this method it holds the last
                // page.
                this.memoryImage = new Bitmap(this.coveragePrintPanel.Width, this.coveragePrintPanel.Height);
                this.coveragePrintPanel.Visible = true;
                this.coveragePrintPanel.DrawToBitmap(this.memoryImage, new Rectangle(0, 0, this.coveragePrintPanel.Width, this.coveragePrintPanel.Height));
                this.coveragePrintPanel.Visible = false;
                this.bpPrintPages[0] = this.memoryImage;
                // Second page, from grids 10 and 11 in groupBox3 and groupBox4, with the header
                // naming gs(2531). The same steps and the 780-pixel limit apply.
                height = this.dataGridView10.Height;
                gridHeight = this.dataGridView10.ColumnHeadersHeight;
                for (int k = 0; k <= (this.dataGridView10.Rows.Count - 1); k++)
                {
                    gridHeight += this.dataGridView10.Rows[k].Height;
                }
                this.dataGridView10.ScrollBars = ScrollBars.None;
                this.dataGridView10.Height = gridHeight;
                this.PositionSomeBoxes();
                if (this.monthlymode)
                {
                    this.lblHeaderCoveragePrintPanel.Text = gs(2753) + "\r\n" + gs(2531);
                }
                else
                {
                    this.lblHeaderCoveragePrintPanel.Text = gs(2631) + ":\r\n" + gs(2531);
                }
                image = new Bitmap(this.groupBox3.Width, this.groupBox3.Height);
                this.groupBox3.DrawToBitmap(image, new Rectangle(0, 0, image.Width, image.Height));
                if (image.Height > 780)
                {
                    using (Bitmap full = image) image = Utilities.ResizeImage(full, this.groupBox3.Width, 780);
                }
                this.pbCoverages.Height = image.Height;
                this.pbCoverages.Image = image;
                this.dataGridView10.ScrollBars = ScrollBars.Both;
                this.dataGridView10.Height = height;
                height = this.dataGridView11.Height;
                gridHeight = this.dataGridView11.ColumnHeadersHeight;
                for (int m = 0; m <= (this.dataGridView11.Rows.Count - 1); m++)
                {
                    gridHeight += this.dataGridView11.Rows[m].Height;
                }
                this.dataGridView11.ScrollBars = ScrollBars.None;
                this.dataGridView11.Height = gridHeight;
                this.PositionSomeBoxes();
                image = new Bitmap(this.groupBox4.Width, this.groupBox4.Height);
                this.groupBox4.DrawToBitmap(image, new Rectangle(0, 0, image.Width, image.Height));
                if (image.Height > 780)
                {
                    using (Bitmap full = image) image = Utilities.ResizeImage(full, this.groupBox4.Width, 780);
                }
                this.pbRanges.Height = image.Height;
                this.pbRanges.Image = image;
                this.dataGridView11.ScrollBars = ScrollBars.Both;
                this.dataGridView11.Height = height;
                this.memoryImage = new Bitmap(this.coveragePrintPanel.Width, this.coveragePrintPanel.Height);
                this.coveragePrintPanel.Visible = true;
                this.coveragePrintPanel.DrawToBitmap(this.memoryImage, new Rectangle(0, 0, this.coveragePrintPanel.Width, this.coveragePrintPanel.Height));
                this.coveragePrintPanel.Visible = false;
                this.bpPrintPages[1] = this.memoryImage;
                // Third page, built only in cyan mode, from grids 13 and 14 with the header naming
                // gs(2608).
                if (this.cyanmode)
                {
                    height = this.dataGridView13.Height;
                    gridHeight = this.dataGridView13.ColumnHeadersHeight;
                    for (int n = 0; n <= (this.dataGridView13.Rows.Count - 1); n++)
                    {
                        gridHeight += this.dataGridView13.Rows[n].Height;
                    }
                    this.dataGridView13.ScrollBars = ScrollBars.None;
                    this.dataGridView13.Height = gridHeight;
                    this.PositionSomeBoxes();
                    if (this.monthlymode)
                    {
                        this.lblHeaderCoveragePrintPanel.Text = gs(2753) + "\r\n" + gs(2608);
                    }
                    else
                    {
                        this.lblHeaderCoveragePrintPanel.Text = gs(2631) + ":\r\n" + gs(2608);
                    }
                    image = new Bitmap(this.groupBox6.Width, this.groupBox6.Height);
                    this.groupBox6.DrawToBitmap(image, new Rectangle(0, 0, image.Width, image.Height));
                    if (image.Height > 780)
                    {
                        using (Bitmap full = image) image = Utilities.ResizeImage(full, this.groupBox6.Width, 780);
                    }
                    this.pbCoverages.Height = image.Height;
                    this.pbCoverages.Image = image;
                    this.dataGridView13.ScrollBars = ScrollBars.Both;
                    this.dataGridView13.Height = height;
                    height = this.dataGridView14.Height;
                    gridHeight = this.dataGridView14.ColumnHeadersHeight;
                    for (int row = 0; row <= (this.dataGridView14.Rows.Count - 1); row++)
                    {
                        gridHeight += this.dataGridView14.Rows[row].Height;
                    }
                    this.dataGridView14.ScrollBars = ScrollBars.None;
                    this.dataGridView14.Height = gridHeight;
                    this.PositionSomeBoxes();
                    image = new Bitmap(this.groupBox7.Width, this.groupBox7.Height);
                    this.groupBox7.DrawToBitmap(image, new Rectangle(0, 0, image.Width, image.Height));
                    if (image.Height > 780)
                    {
                        using (Bitmap full = image) image = Utilities.ResizeImage(full, this.groupBox7.Width, 780);
                    }
                    this.pbRanges.Height = image.Height;
                    this.pbRanges.Image = image;
                    this.dataGridView14.ScrollBars = ScrollBars.Both;
                    this.dataGridView14.Height = height;
                    this.memoryImage = new Bitmap(this.coveragePrintPanel.Width, this.coveragePrintPanel.Height);
                    this.coveragePrintPanel.Visible = true;
                    this.coveragePrintPanel.DrawToBitmap(this.memoryImage, new Rectangle(0, 0, this.coveragePrintPanel.Width, this.coveragePrintPanel.Height));
                    this.coveragePrintPanel.Visible = false;
                    this.bpPrintPages[2] = this.memoryImage;
                }
                // Puts the six group boxes back to fixed size and control colour, restores the
                // saved widths, and places the total boxes again under the restored grids.
                this.groupBox1.AutoSize = false;
                this.groupBox2.AutoSize = false;
                this.groupBox1.BackColor = SystemColors.Control;
                this.groupBox2.BackColor = SystemColors.Control;
                this.groupBox3.AutoSize = false;
                this.groupBox4.AutoSize = false;
                this.groupBox3.BackColor = SystemColors.Control;
                this.groupBox4.BackColor = SystemColors.Control;
                this.groupBox6.AutoSize = false;
                this.groupBox7.AutoSize = false;
                this.groupBox6.BackColor = SystemColors.Control;
                this.groupBox7.BackColor = SystemColors.Control;
                this.groupBox1.Width = groupBoxWidth;
                this.groupBox2.Width = groupBoxWidth;
                this.groupBox3.Width = groupBoxWidth;
                this.groupBox4.Width = groupBoxWidth;
                this.groupBox6.Width = groupBoxWidth;
                this.groupBox7.Width = groupBoxWidth;
                this.dataGridView8.Width = gridWidth;
                this.dataGridView9.Width = gridWidth;
                this.dataGridView10.Width = gridWidth;
                this.dataGridView11.Width = gridWidth;
                this.dataGridView13.Width = gridWidth;
                this.dataGridView14.Width = gridWidth;
                this.PositionSomeBoxes();
            }
            else
            {
                // Media path: only pbCoverages is used. dataGridView12 is drawn at its current
                // on-screen size without being stretched, so rows scrolled out of view are not in
                // the image. bpPrintPages and the page counters are left unchanged here.
                this.pbCoverages.Visible = true;
                this.pbRanges.Visible = false;
                if (this.monthlymode)
                {
                    this.lblHeaderCoveragePrintPanel.Text = gs(2754);
                }
                else
                {
                    this.lblHeaderCoveragePrintPanel.Text = gs(2552);
                }
                // The picture box takes the grid image's exact size, so no scaling happens on this
                // path.
                Bitmap bitmap2 = new Bitmap(this.dataGridView12.Width, this.dataGridView12.Height);
                this.dataGridView12.DrawToBitmap(bitmap2, new Rectangle(0, 0, bitmap2.Width, bitmap2.Height));
                this.pbCoverages.Width = bitmap2.Width;
                this.pbCoverages.Height = bitmap2.Height;
                this.pbCoverages.Image = bitmap2;
                // Centres the grid image on the 796-wide panel: a 600-wide grid gets Left = 398 -
                // 300 = 98. This Left is not reset afterwards.
                this.pbCoverages.Left = (this.coveragePrintPanel.Width / 2) - (this.pbCoverages.Width / 2);
                // The single media page goes into memoryImage only, drawn with the same
                // show-draw-hide steps as the coverage pages.
                this.memoryImage = new Bitmap(this.coveragePrintPanel.Width, this.coveragePrintPanel.Height);
                this.coveragePrintPanel.Visible = true;
                this.coveragePrintPanel.DrawToBitmap(this.memoryImage, new Rectangle(0, 0, this.coveragePrintPanel.Width, this.coveragePrintPanel.Height));
                this.coveragePrintPanel.Visible = false;
            }
        }
    }
}
