/*
 * Builds the print images for the recent-job report. CaptureRecentJobScreen has DoRecentJobChart
 * and DoRecentJobSummary fill panPrint3 first. It then stretches dgvRecentJobFiles to show every
 * row, draws it once to a bitmap and cuts that bitmap into a first-page part plus slices for later
 * pages. Each later page is laid out on a new panel that borrows the same labels and picture
 * boxes. Every page becomes one bitmap in bpPrintPages, with pages_to_print and page_to_print set
 * beside it, and the grid's size and scrollbars are put back on both exit paths.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ELVELIA {
	public partial class frmCostAppHome : Form {
		/// <summary>
		/// Page 0 is always a drawing of panPrint3, holding the summary and as many file rows as
		/// fit in pbP3L. Any further pages hold the rest of the file grid under a copy of its
		/// column header. DoRecentJobSummary must run first, because the later pages copy its label
		/// texts.
		/// </summary>
		private void CaptureRecentJobScreen() {
			DoRecentJobChart();
			DoRecentJobSummary();
			// Fixed page size in pixels; the centring below and the size of every page bitmap
			// follow from it.
			panPrint3.Height = 796;
			panPrint3.Width = 1036;
			lblP2Model.Text = scanmode ? "KIP " + gs(206) + "\r\n" + gs(2724) : "KIP " + gs(1364) + " + " + gs(2502) + "\r\n" + gs(2724);
			lblP3Fees.Text = gs(2578);
			// Centres both panels across the page; for example a 700-pixel panel on the 1036-pixel
			// page gets Left = 518 - 350 = 168.
			panP3P1.Left = panPrint3.Width / 2 - panP3P1.Width / 2;
			panP3P2.Left = panPrint3.Width / 2 - panP3P2.Width / 2;
			pbP3C1.Left = panP3P1.Left;
			pbP3C2.Left = panP3P1.Left + pbP3C1.Width + 5;
			pbP3L.Left = panP3P1.Left;
			pbP3L.Width = panP3P1.Width;
			pbP3L.SizeMode = PictureBoxSizeMode.Normal;
			// Kept so the on-screen grid can be shrunk back after the capture, on both the
			// one-page and the many-page path.
			int oldheight = dgvRecentJobFiles.Height;
			int newheight = 0;
			// Sums every row's height so the grid can be made tall enough for DrawToBitmap to draw
			// all rows, not just those visible; the extra 2 pixels cover the border.
			for (int i = 0; i <= dgvRecentJobFiles.Rows.Count - 1; i++) { newheight += dgvRecentJobFiles.Rows[i].Height; }
			dgvRecentJobFiles.Height = newheight + dgvRecentJobFiles.ColumnHeadersHeight + 2;
			// Scrollbars off and selection cleared so neither shows in the captured picture.
			dgvRecentJobFiles.ScrollBars = ScrollBars.None;
			dgvRecentJobFiles.ClearSelection();
			// Places the fees heading over the fee columns, whose indices depend on the mode. In
			// the default branch the width skips column 9. Every branch needs the grid to have at
			// least 11 columns.
			if (scanmode) {
				lblP3Fees.Left = pbP3L.Left + dgvRecentJobFiles.Columns[0].Width + dgvRecentJobFiles.Columns[1].Width + dgvRecentJobFiles.Columns[2].Width + dgvRecentJobFiles.Columns[3].Width + dgvRecentJobFiles.Columns[4].Width + dgvRecentJobFiles.Columns[5].Width + dgvRecentJobFiles.Columns[6].Width + dgvRecentJobFiles.Columns[7].Width;
				lblP3Fees.Width = dgvRecentJobFiles.Columns[8].Width + dgvRecentJobFiles.Columns[9].Width + dgvRecentJobFiles.Columns[10].Width;
			} else if (cyanmode) {
				lblP3Fees.Left = pbP3L.Left + dgvRecentJobFiles.Columns[0].Width + dgvRecentJobFiles.Columns[1].Width + dgvRecentJobFiles.Columns[2].Width + dgvRecentJobFiles.Columns[3].Width + dgvRecentJobFiles.Columns[4].Width + dgvRecentJobFiles.Columns[5].Width + dgvRecentJobFiles.Columns[6].Width;
				lblP3Fees.Width = dgvRecentJobFiles.Columns[7].Width + dgvRecentJobFiles.Columns[8].Width + dgvRecentJobFiles.Columns[9].Width + dgvRecentJobFiles.Columns[10].Width;
			} else {
				lblP3Fees.Left = pbP3L.Left + dgvRecentJobFiles.Columns[0].Width + dgvRecentJobFiles.Columns[1].Width + dgvRecentJobFiles.Columns[2].Width + dgvRecentJobFiles.Columns[3].Width + dgvRecentJobFiles.Columns[4].Width + dgvRecentJobFiles.Columns[5].Width + dgvRecentJobFiles.Columns[6].Width;
				lblP3Fees.Width = dgvRecentJobFiles.Columns[7].Width + dgvRecentJobFiles.Columns[8].Width + dgvRecentJobFiles.Columns[10].Width;
			}
			int pos = dgvRecentJobFiles.ColumnHeadersHeight;
			// Full picture width: row headers plus every column's width.
			int printwidth = dgvRecentJobFiles.RowHeadersWidth;
			int i2 = 0;
			for (int i = 0; i < dgvRecentJobFiles.Columns.Count; i++) { printwidth += dgvRecentJobFiles.Columns[i].Width; }
			// Finds where page 0's cut falls. Example: a 24-pixel header, 22-pixel rows and a
			// 500-pixel pbP3L give pos 486 after 21 rows. Row 22 takes it to 508, past the limit,
			// so it is backed off 22 to 486 and that row starts the next page. If the rows run out
			// first, pos ends at header plus all rows.
			while (pos <= pbP3L.Height) {
				if (i2 > dgvRecentJobFiles.Rows.Count - 1) { break; }
				pos += dgvRecentJobFiles.Rows[i2].Height;
				i2++;
				if (pos > pbP3L.Height) { pos -= 22; break; }
			}
			Bitmap bmp1 = new Bitmap(printwidth, dgvRecentJobFiles.Height);
			dgvRecentJobFiles.DrawToBitmap(bmp1, new Rectangle(0, 0, printwidth, dgvRecentJobFiles.Height));
			// The stretched grid is header plus rows plus 2 pixels tall, so pos + 2 reaching the
			// bitmap height means every row fitted and the whole picture is used; otherwise only
			// the top pos pixels go on page 0.
			if (pos + 2 >= bmp1.Height) { pbP3L.Image = bmp1; } else {
				Rectangle rectP = new Rectangle(0, 0, printwidth, pos); Bitmap bmp2 = bmp1.Clone(rectP, bmp1.PixelFormat);
				pbP3L.Image = bmp2;
			}
			// Read before pbP2a is set to AutoSize in the loop below, which changes its height;
			// this is one later page's share of rows.
			int pageHeight = pbP2a.Height;
			// Pixels of grid still undrawn below the cut.
			int botheight = dgvRecentJobFiles.Height - pos;
			// Under 22 pixels left, the report is a single page. The grid is restored at once and
			// the page label is hidden, since there is nothing to count.
			if (botheight < 22) {
				pages_to_print = 1; page_to_print = 0; dgvRecentJobFiles.Height = oldheight; dgvRecentJobFiles.ScrollBars = ScrollBars.Both;
				lblP3Page.Visible = false;
				bpPrintPages = new Bitmap[1];
				bpPrintPages[0] = new Bitmap(panPrint3.Width, panPrint3.Height);
				panPrint3.Visible = true;
				panPrint3.DrawToBitmap(bpPrintPages[0], new Rectangle(0, 0, panPrint3.Width, panPrint3.Height));
				panPrint3.Visible = false;
				return;
			}
			// Integer division of the leftover height, less one pixel, by one later page's picture
			// height. Example: 1500 pixels left and a 700-pixel picture give 2, so pages_to_print
			// is 4; 1400 pixels left fill two pages and give 1.
			int fullPages = (botheight - 1) / pageHeight;
			// One page for the summary page plus one for the last leftover, plus the whole pages
			// counted above.
			pages_to_print = 2 + fullPages;
			page_to_print = 0;
			// The column-header strip from the top of the full picture, drawn again at the top of
			// every later page.
			Rectangle rect1 = new Rectangle(0, 0, printwidth, dgvRecentJobFiles.ColumnHeadersHeight); Bitmap bmpHeader = bmp1.Clone(rect1, bmp1.PixelFormat);
			bpPrintPages = new Bitmap[pages_to_print];
			// Each pass builds page i and writes it into bpPrintPages[i], while page 0's slot is
			// filled after the loop. For a count of 4, pages 1 to 3 are labelled "2 of 4" to "4 of
			// 4".
			for (int i = 1; i < pages_to_print; i++) {
				Panel panel1 = new Panel(); panel1.Height = panPrint3.Height; panel1.Width = panPrint3.Width; panel1.BackColor = panPrint2.BackColor;
				// lblF2, pbHeader and pb2 are the existing form controls, not new ones. Adding a
				// control to panel1 takes it away from its former parent, so the same set moves
				// into each new panel and is drawn before the next pass moves it again.
				Label lblF2 = lblP2aModel; lblF2.Text = lblP2Model.Text;
				// Copies the summary's machine, address and date texts from page 0 so each later
				// page repeats them.
				label74.Text = lblP3Tm.Text; label75.Text = lblP3TmV.Text; label76.Text = lblP3TIp.Text; label77.Text = lblP3TIpV.Text; label78.Text = lblP3TDg.Text; label79.Text = lblP3TDgV.Text;
				panel1.Controls.AddRange(new System.Windows.Forms.Control[7] { lblF2, label74, label75, label76, label77, label78, label79 });
				panel1.Controls.Add(lblP2aPage);
				lblP2aPage.Text = gs(2356) + " " + (i + 1) + " of " + pages_to_print;
				PictureBox pbHeader = pbP2aHead;
				pbHeader.Height = dgvRecentJobFiles.ColumnHeadersHeight;
				pbHeader.Width = pbP3L.Width;
				pbHeader.SizeMode = PictureBoxSizeMode.AutoSize;
				pbHeader.Left = panP3P2.Left;
				pbHeader.Image = bmpHeader;
				panel1.Controls.Add(pbHeader);
				PictureBox pb2 = pbP2a;
				pb2.Width = pbP3L.Width;
				pb2.SizeMode = PictureBoxSizeMode.AutoSize;
				pb2.Left = panP3P2.Left;
				panel1.Controls.Add(pb2);
				// The row slice starts 2 pixels up, so it overlaps the header picture's bottom
				// edge.
				pb2.Top = pbHeader.Top + pbHeader.Height - 2;
				// Takes everything from pos to the bottom of the grid. With AutoSize, pb2 grows to
				// the full slice, and panel1's fixed height cuts off what lies below the page.
				Rectangle rect6 = new Rectangle(0, pos, printwidth, dgvRecentJobFiles.Height - pos);
				Bitmap bmp6 = bmp1.Clone(rect6, bmp1.PixelFormat);
				pb2.Image = bmp6;
				bpPrintPages[i] = new Bitmap(panel1.Width, panel1.Height);
				panel1.DrawToBitmap(bpPrintPages[i], new Rectangle(0, 0, panel1.Width, panel1.Height));
				// Moves the cut down by one page's share, so the next slice starts where this
				// page's visible part stopped.
				pos += pageHeight;
			}
			// Put the on-screen grid back to its normal size and scrolling before drawing page 0,
			// and pbP2a back to one page's height, which the next capture reads.
			dgvRecentJobFiles.Height = oldheight; dgvRecentJobFiles.ScrollBars = ScrollBars.Both;
			// bmp1 is disposed only after every slice and the header strip have been cut from it.
			pbP2a.SizeMode = PictureBoxSizeMode.Normal; pbP2a.Height = pageHeight; bmp1.Dispose();
			lblP3Page.Visible = true;
			// Counts from 1 for readers, while page_to_print and the array index start at 0.
			lblP3Page.Text = gs(2356) + " 1 of " + pages_to_print;
			bpPrintPages[0] = new Bitmap(panPrint3.Width, panPrint3.Height);
			// The panel is shown only for the draw and hidden again at once, so page 0 is captured
			// last, after every label has its final text.
			panPrint3.Visible = true;
			panPrint3.DrawToBitmap(bpPrintPages[0], new Rectangle(0, 0, panPrint3.Width, panPrint3.Height));
			panPrint3.Visible = false;
		}
		/// <summary>
		/// Fills the report's summary labels. The top block shows machine, address, dates and
		/// pricing from settings, and the lower block shows the job figures from row 0 of
		/// dgvRecentJob. That grid must have at least one row, and the cells read below must hold
		/// text that double.Parse accepts in the current culture, or the call throws.
		/// </summary>
		private void DoRecentJobSummary() {
			lblP3Tm.Text = gs(2601);
			// In exclusive-scan setup the model comes from settings and no printer address is
			// shown. ModelName and PrinterIP are overwritten, not just displayed differently.
			if (exclusivescan) {
				ModelName = Properties.Settings.Default.ExclusiveScanModel;
				PrinterIP = ": N/A";
			}
			lblP3TmV.Text = ModelName.ToUpper() + "\r\n" + menuStripSerialTb.Text + "\r\n" + menuStripCustomerTb.Text;
			// Drops everything from the first '%' onward, as in an IPv6 zone suffix, so
			// "fe80::1%3" shows as "fe80::1".
			lblP3TIp.Text = gs(2602); lblP3TIpV.Text = PrinterIP.Contains("%") ? PrinterIP.Substring(0, PrinterIP.IndexOf('%')) : PrinterIP;
			// Report time and the chosen date range share one format with two spaces between date
			// and time.
			lblP3TDg.Text = gs(2603); lblP3TDgV.Text = DateTime.Now.ToString("yyyy-MM-dd  HH:mm:ss");
			lblP3TSd.Text = gs(1625); lblP3TSdV.Text = dateTimePicker1.Value.ToString("yyyy-MM-dd  HH:mm:ss");
			lblP3TEd.Text = gs(1626); lblP3TEdV.Text = dateTimePicker2.Value.ToString("yyyy-MM-dd  HH:mm:ss");
			string curr = Properties.Settings.Default.CurrencySymbol;
			lblP3TCa.Text = gs(2639) + ":";
			double tml = 0, tmc = 0, tmy = 0;
			string sml1 = Properties.Settings.Default.ScanMono.ToString("N3");
			string sml2 = Properties.Settings.Default.ScanColor.ToString("N3");
			string scp1 = Properties.Settings.Default.ScanToCopyMono.ToString("N3");
			string scp2 = Properties.Settings.Default.ScanToCopyColor.ToString("N3");
			double BMR = 0;
			int pa = 0, pac = 0, pac2 = 0; //these are for number of pages
			double chg = 0, chgc = 0, chgc2 = 0; //these are for actual allowances
			// Loads the per-model toner prices, rate, page counts and charges shown below. A model
			// that matches no case leaves them all at 0. The five K models set only the first
			// value of each group, so their colour and cyan figures stay 0.
			switch (ModelName.ToUpper()) {
				case "DDP480":
					tml = Properties.Settings.Default.TonerMonoDDP480; tmc = Properties.Settings.Default.TonerColorDDP480; tmy = Properties.Settings.Default.TonerCyanDDP480;
					BMR = Properties.Settings.Default.BMRDDP480Color;
					pa = Properties.Settings.Default.PADDP480Mono; pac = Properties.Settings.Default.PADDP480Color; pac2 = Properties.Settings.Default.PADDP480Cyan;
					chg = Properties.Settings.Default.CHGDDP480Mono; chgc = Properties.Settings.Default.CHGDDP480Color; chgc2 = Properties.Settings.Default.CHGDDP480Cyan;
					break;
				case "EST480":
					tml = Properties.Settings.Default.TonerMonoEST480; tmc = Properties.Settings.Default.TonerColorEST480; tmy = Properties.Settings.Default.TonerCyanEST480;
					BMR = Properties.Settings.Default.BMREST480Color;
					pa = Properties.Settings.Default.PAEST480Mono; pac = Properties.Settings.Default.PAEST480Color; pac2 = Properties.Settings.Default.PAEST480Cyan;
					chg = Properties.Settings.Default.CHGEST480Mono; chgc = Properties.Settings.Default.CHGEST480Color; chgc2 = Properties.Settings.Default.CHGEST480Cyan;
					break;
				case "800": 
					tml = Properties.Settings.Default.TonerMono800; tmc = Properties.Settings.Default.TonerColor800; tmy = Properties.Settings.Default.TonerCyan800;
					BMR = Properties.Settings.Default.BMR800Color;
					pa = Properties.Settings.Default.PA800Mono; pac = Properties.Settings.Default.PA800Color; pac2 = Properties.Settings.Default.PA800Cyan;
					chg = Properties.Settings.Default.CHG800Mono;chgc = Properties.Settings.Default.CHG800Color;chgc2=Properties.Settings.Default.CHG800Cyan;
					break;
				case "600":
					tml = Properties.Settings.Default.TonerMono600; tmc = Properties.Settings.Default.TonerColor600; tmy = Properties.Settings.Default.TonerCyan600;
					BMR = Properties.Settings.Default.BMR600Color;
					pa = Properties.Settings.Default.PA600Mono; pac = Properties.Settings.Default.PA600Color; pac2 = Properties.Settings.Default.PA600Cyan;
					chg = Properties.Settings.Default.CHG600Mono; chgc = Properties.Settings.Default.CHG600Color; chgc2 = Properties.Settings.Default.CHG600Cyan;
					break;
				case "900":
					tml = Properties.Settings.Default.TonerMono900; tmc = Properties.Settings.Default.TonerColor900; tmy = Properties.Settings.Default.TonerCyan900;
					BMR = Properties.Settings.Default.BMR900Color;
					pa = Properties.Settings.Default.PA900Mono; pac = Properties.Settings.Default.PA900Color; pac2 = Properties.Settings.Default.PA900Cyan;
					chg = Properties.Settings.Default.CHG900Mono; chgc = Properties.Settings.Default.CHG900Color; chgc2 = Properties.Settings.Default.CHG900Cyan;
					break;
				case "940": 
					tml = Properties.Settings.Default.TonerMono; tmc = Properties.Settings.Default.TonerColor; tmy = Properties.Settings.Default.TonerCyan940;
					BMR = Properties.Settings.Default.BMR940Color;
					pa = Properties.Settings.Default.PA940Mono; pac = Properties.Settings.Default.PA940Color; pac2 = Properties.Settings.Default.PA940Cyan;
					chg = Properties.Settings.Default.CHG940Mono; chgc = Properties.Settings.Default.CHG940Color; chgc2 = Properties.Settings.Default.CHG940Cyan;
					break;
				case "770K":
					tml = Properties.Settings.Default.T770;
					BMR = Properties.Settings.Default.BMR770;
					pa = Properties.Settings.Default.PA770; chg = Properties.Settings.Default.CHG770;
					break;
				case "7170K":
					tml = Properties.Settings.Default.T7170;
					BMR = Properties.Settings.Default.BMR7170;
					pa = Properties.Settings.Default.PA7170; chg = Properties.Settings.Default.CHG7170;
					break;
				case "7570K":
					tml = Properties.Settings.Default.T7570;
					BMR = Properties.Settings.Default.BMR7570;
					pa = Properties.Settings.Default.PA7570; chg = Properties.Settings.Default.CHG7570;
					break;
				case "7770K":
					tml = Properties.Settings.Default.T7770;
					BMR = Properties.Settings.Default.BMR7770;
					pa = Properties.Settings.Default.PA7770; chg = Properties.Settings.Default.CHG7770;
					break;
				case "7970K":
					tml = Properties.Settings.Default.T7970;
					BMR = Properties.Settings.Default.BMR7970;
					pa = Properties.Settings.Default.PA7970; chg = Properties.Settings.Default.CHG7970;
					break;
			}
			// Scan mode shows four scan prices from settings at three decimals and blanks the
			// rate, allowance, charge and toner labels. When ScanCostByUnit is set, each price
			// label gets the extra gs(2679) text.
			if (scanmode) {
				lblP3Header.Text = "KIP " + gs(206) + "\r\n" + gs(2724);
				if (Properties.Settings.Default.ScanCostByUnit) {
					lblP3TCaV2.Text = (gs(2530) + " " + gs(3697) + " " + gs(2679) + ": " + curr) + sml1;
					label68.Text = gs(2530) + " " + gs(2759) + " " + gs(2679) + ": " + curr + scp1;
					lblP3TCaV3.Text = (gs(2531) + " " + gs(3697) + " " + gs(2679) + ": " + curr) + sml2;
					label69.Text = gs(2531) + " " + gs(2759) + " " + gs(2679) + ": " + curr + scp2;
				} else {
					lblP3TCaV2.Text = (gs(2530) + " " + gs(3697) + ": " + curr) + sml1;
					label68.Text = gs(2530) + " " + gs(2759) + ": " + curr + scp1;
					lblP3TCaV3.Text = (gs(2531) + " " + gs(3697) + ": " + curr) + sml2;
					label69.Text = gs(2531) + " " + gs(2759) + ": " + curr + scp2;
				}
				lblP3TCaV4.Text = "";
				label70.Text = "";
				lblP3TCaV5.Text = "";
				label73.Text = "";
				lblCyanAllowanceRj.Text = ""; lblCyanExcessRj.Text = ""; lblCyanTonerCaseRj.Text = "";
			} else {
				lblP3Header.Text = "KIP " + gs(1364) + " + " + gs(2502) + "\r\n" + gs(2724);
				// Rate and page allowances are shown only in monthly mode and read "N/A"
				// otherwise. The cyan lines appear only in cyan mode and stay empty otherwise.
				lblP3TCaV2.Text = monthlymode ? gs(2716) + ": " + curr + BMR.ToString("N2") : gs(2716) + ": N/A";
				label68.Text = "";
				lblP3TCaV3.Text = monthlymode ? gs(2717) + " " + gs(2530) + ": " + pa : gs(2717) + " " + gs(2530) + ": N/A";
				label69.Text = monthlymode ? gs(2717) + " " + gs(2531) + ": " + pac : gs(2717) + " " + gs(2531) + ": N/A";
				if (monthlymode) {
					lblCyanAllowanceRj.Text = cyanmode ? gs(2717) + " " + gs(2608) + ": " + pac2 : "";
				} else {
					lblCyanAllowanceRj.Text = cyanmode ? gs(2717) + " " + gs(2608) + ": N/A" : "";
				}
				// Charges use three decimals and toner prices two, each after the currency symbol
				// from settings.
				lblP3TCaV4.Text = gs(2718) + " " + gs(2530) + ": " + curr + chg.ToString("N3");
				label70.Text = gs(2718) + " " + gs(2531) + ": " + curr + chgc.ToString("N3");
				lblCyanExcessRj.Text = cyanmode ? gs(2718) + " " + gs(2608) + ": " + curr + chgc2.ToString("N3") : "";
				lblP3TCaV5.Text = gs(2640) + ": " + curr + tml.ToString("N2");
				label73.Text = gs(2641) + ": " + curr + tmc.ToString("N2");
				lblCyanTonerCaseRj.Text = cyanmode ? gs(2728) + " " + curr + tmy.ToString("N2") : "";
			}
			// Scan mode reads row 0's cells 2 to 13. It has no user column and no cyan figures, so
			// its cell indices differ from the print branch below.
			if (scanmode) {
				lblP3JUser.Text = ""; lblP3JUserV.Text = "";
				lblP3JDis.Text = gs(2670); lblP3JDisV.Text = dgvRecentJob.Rows[0].Cells[2].Value.ToString();
				lblP3JJn.Text = ""; lblP3JJnV.Text = "";
				lblP3JBpc.Text = gs(2530) + " " + gs(2379); lblP3JBpcV.Text = dgvRecentJob.Rows[0].Cells[3].Value.ToString();
				lblP3JCpc.Text = gs(2531) + " " + gs(2379); lblP3JCpcV.Text = dgvRecentJob.Rows[0].Cells[4].Value.ToString();
				lblP3JCyanPc.Text = ""; lblP3JCyanPcV.Text = "";
				lblP3JTpc.Text = gs(2532) + " " + gs(2379); lblP3JTpcV.Text = dgvRecentJob.Rows[0].Cells[5].Value.ToString();
				// The unit caption depends on UseMetric. In scan mode ScanCostByUnit decides
				// whether the fee-per-unit caption uses the area unit or gs(206).
				if (Properties.Settings.Default.UseMetric) {
					lblP3JBsf.Text = gs(2644); lblP3JCsf.Text = gs(2645); lblP3JCyanSf.Text = ""; lblP3JTsf.Text = gs(2646);
					if (Properties.Settings.Default.ScanCostByUnit) {
						lblP3JBFsf.Text = gs(2530) + " " + gs(2578) + " / " + gs(2540);
						lblP3JCfsf.Text = gs(2531) + " " + gs(2578) + " / " + gs(2540);
					} else {
						lblP3JBFsf.Text = gs(2530) + " " + gs(2578) + " / " + gs(206);
						lblP3JCfsf.Text = gs(2531) + " " + gs(2578) + " / " + gs(206);
					}
					lblP3JCyanFSf.Text = "";
				} else {
					lblP3JBsf.Text = gs(2649); lblP3JCsf.Text = gs(2650); lblP3JCyanSf.Text = ""; lblP3JTsf.Text = gs(2651);
					if (Properties.Settings.Default.ScanCostByUnit) {
						lblP3JBFsf.Text = gs(2530) + " " + gs(2578) + " / " + gs(2541);
						lblP3JCfsf.Text = gs(2531) + " " + gs(2578) + " / " + gs(2541);
					} else {
						lblP3JBFsf.Text = gs(2530) + " " + gs(2578) + " / " + gs(206);
						lblP3JCfsf.Text = gs(2531) + " " + gs(2578) + " / " + gs(206);
					}
					lblP3JCyanFSf.Text = "";
				}
				lblP3JBsfV.Text = double.Parse(dgvRecentJob.Rows[0].Cells[6].Value.ToString()).ToString("F3");
				lblP3JCsfV.Text = double.Parse(dgvRecentJob.Rows[0].Cells[7].Value.ToString()).ToString("F3");
				lblP3JTsfV.Text = double.Parse(dgvRecentJob.Rows[0].Cells[8].Value.ToString()).ToString("F3");
				lblP3JCyanSfV.Text = "";
				// Fees are formatted with "C2", which uses the current culture's currency symbol,
				// not the CurrencySymbol setting used in the summary above.
				lblP3JBfsfV.Text = double.Parse(dgvRecentJob.Rows[0].Cells[10].Value.ToString()).ToString("C2");
				lblP3JCfsfV.Text = double.Parse(dgvRecentJob.Rows[0].Cells[12].Value.ToString()).ToString("C2");
				lblP3JCyanFsfV.Text = "";
				lblP3JBf.Text = gs(2530) + " " + gs(2578); lblP3JBfV.Text = double.Parse(dgvRecentJob.Rows[0].Cells[9].Value.ToString()).ToString("C2");
				lblP3JCf.Text = gs(2531) + " " + gs(2578); lblP3JCfV.Text = double.Parse(dgvRecentJob.Rows[0].Cells[11].Value.ToString()).ToString("C2");
				lblP3JCyanF.Text = ""; lblP3JCyanFV.Text = "";
				lblP3JTf.Text = gs(2532) + " " + gs(2578); lblP3JTfV.Text = double.Parse(dgvRecentJob.Rows[0].Cells[13].Value.ToString()).ToString("C2");
			} else {
				// The print branch reads row 0's cells 1 to 17. Cells 5, 9, 15 and 16 are shown
				// only in cyan mode, but every other index is fixed whichever mode is on.
				lblP3JUser.Text = gs(3586); lblP3JUserV.Text = dgvRecentJob.Rows[0].Cells[1].Value.ToString();
				lblP3JDis.Text = gs(2670); lblP3JDisV.Text = dgvRecentJob.Rows[0].Cells[2].Value.ToString();
				lblP3JJn.Text = ""; lblP3JJnV.Text = "";
				lblP3JBpc.Text = gs(2530) + " " + gs(2539); lblP3JBpcV.Text = dgvRecentJob.Rows[0].Cells[3].Value.ToString();
				lblP3JCpc.Text = gs(2642); lblP3JCpcV.Text = dgvRecentJob.Rows[0].Cells[4].Value.ToString();
				lblP3JCyanPc.Text = cyanmode ? gs(2729) : ""; lblP3JCyanPcV.Text = cyanmode ? dgvRecentJob.Rows[0].Cells[5].Value.ToString() : "";
				lblP3JTpc.Text = gs(2643); lblP3JTpcV.Text = dgvRecentJob.Rows[0].Cells[6].Value.ToString();
				if (Properties.Settings.Default.UseMetric) {
					lblP3JBsf.Text = gs(2644); lblP3JCsf.Text = gs(2645); lblP3JCyanSf.Text = cyanmode ? gs(2730) : ""; lblP3JTsf.Text = gs(2646);
					lblP3JBFsf.Text = gs(2530) + " " + gs(2578) + " / " + gs(2540); lblP3JCfsf.Text = gs(2531) + " " + gs(2578) + " / " + gs(2540); lblP3JCyanFSf.Text = cyanmode ? gs(2731) : "";
				} else {
					lblP3JBsf.Text = gs(2649); lblP3JCsf.Text = gs(2650); lblP3JCyanSf.Text = cyanmode ? gs(2732) : ""; lblP3JTsf.Text = gs(2651);
					lblP3JBFsf.Text = gs(2530) + " " + gs(2578) + " / " + gs(2541); lblP3JCfsf.Text = gs(2531) + " " + gs(2578) + " / " + gs(2541); lblP3JCyanFSf.Text = cyanmode ? gs(2733) : "";
				}
				lblP3JBsfV.Text = double.Parse(dgvRecentJob.Rows[0].Cells[7].Value.ToString()).ToString("F3");
				lblP3JCsfV.Text = double.Parse(dgvRecentJob.Rows[0].Cells[8].Value.ToString()).ToString("F3");
				lblP3JCyanSfV.Text = cyanmode ? double.Parse(dgvRecentJob.Rows[0].Cells[9].Value.ToString()).ToString("F3") : "";
				lblP3JTsfV.Text = double.Parse(dgvRecentJob.Rows[0].Cells[10].Value.ToString()).ToString("F3");
				lblP3JBfsfV.Text = double.Parse(dgvRecentJob.Rows[0].Cells[12].Value.ToString()).ToString("C2");
				lblP3JCfsfV.Text = double.Parse(dgvRecentJob.Rows[0].Cells[14].Value.ToString()).ToString("C2");
				lblP3JCyanFsfV.Text = cyanmode ? double.Parse(dgvRecentJob.Rows[0].Cells[16].Value.ToString()).ToString("C2") : "";
				lblP3JBf.Text = gs(2530) + " " + gs(2578); lblP3JBfV.Text = double.Parse(dgvRecentJob.Rows[0].Cells[11].Value.ToString()).ToString("C2");
				lblP3JCf.Text = gs(2531) + " " + gs(2578); lblP3JCfV.Text = double.Parse(dgvRecentJob.Rows[0].Cells[13].Value.ToString()).ToString("C2");
				lblP3JCyanF.Text = cyanmode ? gs(2734) : ""; lblP3JCyanFV.Text = cyanmode ? double.Parse(dgvRecentJob.Rows[0].Cells[15].Value.ToString()).ToString("C2") : "";
				lblP3JTf.Text = gs(2532) + " " + gs(2578); lblP3JTfV.Text = double.Parse(dgvRecentJob.Rows[0].Cells[17].Value.ToString()).ToString("C2");
			}
		}
	}
}
