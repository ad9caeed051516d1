/*
 * Builds chart images for the most recent job, sends a report as a PDF email attachment, and loads
 * the selected recent job and its files into the grids. DoRecentJobChart reads row 0 of
 * dgvRecentJob, the grid that ShowTheSelectedJob binds to the recent-job table and filters to the
 * job numbered intLastJobNum. The column layout of that row depends on scanmode, and cyanmode adds
 * a third value in print mode. SendAnEmail captures a screen according to print_mode. It then
 * builds the PDF on a background task, from memoryImage in modes 1 and 7 or from bpPrintPages
 * otherwise, and sends it over SMTP. A continuation on the UI context reports any failure that
 * escapes the task.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Net.Mime;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using PdfSharp;
using PdfSharp.Drawing;
using PdfSharp.Pdf;

namespace ELVELIA {
  public partial class frmCostAppHome : Form {

    /// <summary>
    /// Fills pie chart chPUser with counts and column chart chRecentJobs with areas, renders each
    /// to a bitmap and shows them in pbP3C1 and pbP3C2. Every value comes from
    /// dgvRecentJob.Rows[0], so the grid must hold at least one row, or the indexer throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    private void DoRecentJobChart() {
      var charto = chPUser;
      charto.Titles.Clear();
      // AddY appends points, so clearing first keeps the indexes 0, 1 and 2 used below pointing at
      // this call's color, mono and cyan slices.
      charto.Series[0].Points.Clear();
      // The chart is sized explicitly before DrawToBitmap, so the rendered layout depends on this
      // size rather than on the on-screen control.
      charto.Height = 191;
      charto.Width = 387;
      if (scanmode) {
        // Convert.ToInt32 rounds fractional values to the nearest even integer, so 2.5 gives 2 and
        // 3.5 gives 4. A null cell gives 0, and DBNull throws InvalidCastException.
        var colorCount = Convert.ToInt32(dgvRecentJob.Rows[0].Cells[4].Value);
        charto.Series[0].Points.AddY(colorCount);
        charto.Series[0].Points[0].Label = gs(2417) + " - " + colorCount.ToString();
        charto.Series[0].Points[0].LegendText = gs(2531);

        var monoCount = Convert.ToInt32(dgvRecentJob.Rows[0].Cells[3].Value);
        charto.Series[0].Points.AddY(monoCount);
        charto.Series[0].Points[1].Label = gs(2530) + " - " + monoCount.ToString();
        charto.Series[0].Points[1].LegendText = gs(2530);
        // In scan mode the total for the title is in cell 5. Print mode reads it from cell 6
        // because cell 5 holds the cyan count there.
        charto.Titles.Add(gs(2760) + " (" + dgvRecentJob.Rows[0].Cells[5].Value.ToString() + ")");
        // Assigning null removes the custom attribute, so scan charts fall back to the default pie
        // label placement while print charts put labels outside.
        charto.Series[0]["PieLabelStyle"] = null;
      } else {
        var colorCount = Convert.ToInt32(dgvRecentJob.Rows[0].Cells[4].Value);
        charto.Series[0].Points.AddY(colorCount);
        charto.Series[0].Points[0].Label = gs(2417) + " - " + colorCount.ToString();
        charto.Series[0].Points[0].LegendText = gs(2531);

        var monoCount = Convert.ToInt32(dgvRecentJob.Rows[0].Cells[3].Value);
        charto.Series[0].Points.AddY(monoCount);
        charto.Series[0].Points[1].Label = gs(2530) + " - " + monoCount.ToString();
        charto.Series[0].Points[1].LegendText = gs(2530);

        // Points[2] exists only after this third AddY, so the cyan label must stay inside this
        // condition.
        if (cyanmode) {
          var cyanCount = Convert.ToInt32(dgvRecentJob.Rows[0].Cells[5].Value);
          charto.Series[0].Points.AddY(cyanCount);
          charto.Series[0].Points[2].Label = gs(2608) + " - " + cyanCount.ToString();
          charto.Series[0].Points[2].LegendText = gs(2608);
        }
        charto.Titles.Add(gs(2524) + " (" + dgvRecentJob.Rows[0].Cells[6].Value.ToString() + ")");
        charto.Series[0]["PieLabelStyle"] = "Outside";
      }

      // The bitmap takes its size from pbP2C1, and the image is shown in pbP3C1.
      Bitmap bmp;
      bmp = new Bitmap(pbP2C1.Width, pbP2C1.Height);
      charto.DrawToBitmap(bmp, new Rectangle(0, 0, pbP2C1.Width, pbP2C1.Width));
      pbP3C1.Image = bmp;

      var charts = chRecentJobs;
      charts.Titles.Clear();
      // Series.Clear removes the series themselves, not just their points. Every call therefore
      // re-adds them, and Series[0], [1] and [2] follow the order of the Add calls.
      charts.Series.Clear();
      charts.Height = 191;
      charts.Width = 387;
      if (scanmode) {
        charts.Series.Add(gs(2531));
        charts.Series.Add(gs(2530));

        charts.Series[0].Points.Clear();
        charts.Series[1].Points.Clear();
        charts.Series[0].ChartType = SeriesChartType.Column;
        charts.Series[1].ChartType = SeriesChartType.Column;
        // Each series holds a single point, so the X axis carries no useful scale and is hidden.
        charts.ChartAreas[0].AxisX.Enabled = AxisEnabled.False;

        // A null cell throws NullReferenceException at ToString, and text that is not numeric in
        // the current culture throws FormatException from Parse.
        double scanColorArea = double.Parse(dgvRecentJob.Rows[0].Cells[7].Value.ToString());
        // Cell 8 is unboxed straight to double, so it has to hold a boxed double. Any other
        // numeric type throws InvalidCastException here, whereas the area cells are safe because
        // they go through ToString and Parse.
        charts.Series[0].Points.AddXY((double)dgvRecentJob.Rows[0].Cells[8].Value, scanColorArea);
        charts.Series[0].Points[0].LegendText = gs(2531);
        // Series.Label applies to every point in the series. F3 rounds to three decimals, so
        // 0.12345 shows as "0.123".
        charts.Series[0].Label = gs(2531) + "-" + scanColorArea.ToString("F3");

        double scanMonoArea = double.Parse(dgvRecentJob.Rows[0].Cells[6].Value.ToString());
        charts.Series[1].Points.AddXY((double)dgvRecentJob.Rows[0].Cells[8].Value, scanMonoArea);
        charts.Series[1].Points[0].LegendText = gs(2530);
        charts.Series[1].Label = gs(2530) + "-" + scanMonoArea.ToString("F3");

        // UseMetric only chooses the title text. The number is the same sum either way and is not
        // converted between units.
        if (Properties.Settings.Default.UseMetric) {
          // The title shows the sum of both areas. For example, 1.2345 + 0.5 prints as "1.735"
          // because of the F3 format.
          charts.Titles.Add(gs(2543) + " (" + (scanMonoArea + scanColorArea).ToString("F3") + ")");
        } else {
          charts.Titles.Add(gs(2542) + " (" + (scanMonoArea + scanColorArea).ToString("F3") + ")");
        }
        // The 3D view uses a rotation of -85 degrees and an inclination of 15 degrees, and scan
        // and print modes use identical values.
        charts.ChartAreas[0].Area3DStyle.Enable3D = true;
        charts.ChartAreas[0].Area3DStyle.Rotation = -85;
        charts.ChartAreas[0].Area3DStyle.Inclination = 15;

        bmp = new Bitmap(pbP2C2.Width, pbP2C2.Height);
        // do the actual draw of the chart to the bitmap
        charts.DrawToBitmap(bmp, new Rectangle(0, 0, pbP2C2.Width, pbP2C2.Width));
        pbP3C2.Image = bmp;
        // The scan branch has already drawn its image, so returning here keeps the print-mode
        // series code below from adding a second set of series.
        return;
      }
      // Print mode. The color and mono series are always added, and cyan becomes Series[2] only
      // when cyanmode is set.
      charts.Series.Add(gs(2531));
      charts.Series.Add(gs(2530));

      charts.Series[0].Points.Clear();
      charts.Series[1].Points.Clear();
      charts.Series[0].ChartType = SeriesChartType.Column;
      charts.Series[1].ChartType = SeriesChartType.Column;
      if (cyanmode) {
        charts.Series.Add(gs(2608));
        charts.Series[2].Points.Clear();
        charts.Series[2].ChartType = SeriesChartType.Column;
      }
      charts.ChartAreas[0].AxisX.Enabled = AxisEnabled.False;

      // In print mode the areas shift to cells 8 (color), 7 (mono) and 9 (cyan), and the X value
      // moves to cell 10.
      var colorArea = double.Parse(dgvRecentJob.Rows[0].Cells[8].Value.ToString());
      // Every series takes its X value from the same cell, so the columns share one X position and
      // stand side by side.
      charts.Series[0].Points.AddXY((double)dgvRecentJob.Rows[0].Cells[10].Value, colorArea);
      charts.Series[0].Points[0].LegendText = gs(2531);
      charts.Series[0].Label = gs(2531) + "-" + colorArea.ToString("F3");

      double monoArea = double.Parse(dgvRecentJob.Rows[0].Cells[7].Value.ToString());
      charts.Series[1].Points.AddXY((double)dgvRecentJob.Rows[0].Cells[10].Value, monoArea);
      charts.Series[1].Points[0].LegendText = gs(2530);
      charts.Series[1].Label = gs(2530) + "-" + monoArea.ToString("F3");

      // These settings apply only to the mono series and let its label move above the plot so it
      // does not collide with the color label.
      charts.Series[1].SmartLabelStyle.AllowOutsidePlotArea = LabelOutsidePlotAreaStyle.Yes;
      charts.Series[1].SmartLabelStyle.IsMarkerOverlappingAllowed = false;
      charts.Series[1].SmartLabelStyle.MovingDirection = LabelAlignmentStyles.Top;

      // Cyan area is parsed even when cyanmode is off, so cell 9 must still hold a parseable
      // value. It is added to the title only in cyan mode.
      double cyanArea = double.Parse(dgvRecentJob.Rows[0].Cells[9].Value.ToString());
      if (cyanmode) {
        charts.Series[2].Points.AddXY((double)dgvRecentJob.Rows[0].Cells[10].Value, cyanArea);
        charts.Series[2].Points[0].LegendText = gs(2608);
        charts.Series[2].Label = gs(2608) + "-" + cyanArea.ToString("F3");
      }
      // With mono 1.0, color 0.25 and cyan 0.5, cyan mode shows "1.750". Without cyan mode the
      // title shows "1.250" and leaves the parsed cyan value out.
      if (Properties.Settings.Default.UseMetric) {
        charts.Titles.Add(cyanmode
                            ? gs(2735) + " (" + (monoArea + colorArea + cyanArea).ToString("F3") + ")"
                            : gs(2543) + " (" + (monoArea + colorArea).ToString("F3") + ")");
      } else {
        charts.Titles.Add(cyanmode
                            ? gs(2736) + " (" + (monoArea + colorArea + cyanArea).ToString("F3") + ")"
                            : gs(2542) + " (" + (monoArea + colorArea).ToString("F3") + ")");
      }
      charts.ChartAreas[0].Area3DStyle.Enable3D = true;
      charts.ChartAreas[0].Area3DStyle.Rotation = -85;
      charts.ChartAreas[0].Area3DStyle.Inclination = 15;

      // The bitmap is sized from pbP2C2 and shown in pbP3C2, as in the scan branch.
      var bmps = new Bitmap(pbP2C2.Width, pbP2C2.Height);
      charts.DrawToBitmap(bmps, new Rectangle(0, 0, pbP2C2.Width, pbP2C2.Width));
      pbP3C2.Image = bmps;
    }

    /// <summary>
    /// Optionally asks for confirmation, checks the mail settings, captures the page for
    /// print_mode, then builds and sends the PDF on a background task. A validation failure or a
    /// cancel returns before any capture or file work.
    /// </summary>
    private void SendAnEmail() {
      // When the prompt setting is on, the dialog is modal, and a false okbutton cancels the whole
      // send.
      if (Properties.Settings.Default.EmailPromptCheck) {
        var emailbox = new frmEmail();
        emailbox.ShowDialog();
        if (!emailbox.okbutton) {
          return;
        }
        emailbox = null;
      }

      // Each check stops on an empty setting and shows a message instead of starting the task.
      if (Properties.Settings.Default.EmailToAddr == "") {
        MessageBox.Show(gs(2611));
        return;
      }
      if (Properties.Settings.Default.SMTPServer == "") {
        MessageBox.Show(gs(2612));
        return;
      }

      // The task below reads memoryImage in modes 1 and 7 and bpPrintPages in every other mode, so
      // the capture must fill the one the mode uses. A mode outside 1 to 7 captures nothing and
      // still builds its PDF from the current bpPrintPages.
      switch (print_mode) {
          case 1: // MODE 1 = Summary Page
            CaptureScreens(); break;
          case 2: // MODE 2 = Users Tab
            CaptureUserScreen(); break;
          case 3: // MODE 3 = Jobs Tab
            CaptureJobScreen(); break;
          case 4: // MODE 4 = The Last Job Tab
            CaptureRecentJobScreen(); break;
          case 5: // MODE 5 = Device Description
            CaptureDescScreen(); break;
          case 6: // MODE 6 = Coverage Report
          case 7: // MODE 7 = Media Report
            CaptureCoverageOrMediaScreen(print_mode == 7); break;
      }

      // StartNew schedules on TaskScheduler.Current, which is the thread pool when this is called
      // outside a task, so the PDF build and the SMTP send run off the calling thread.
      Task.Factory.StartNew(() => {
        var msg = new MailMessage();

        // The non-short-circuit | evaluates both comparisons, and the result is the same as with
        // ||.
        if (print_mode == 1 | print_mode == 7) {
          // printing the first page in here for summary or media reports
          string imagePath = Environment.GetEnvironmentVariable("TMP") + "/namename.jpeg";

          string outPath = (print_mode == 1) ? Environment.GetEnvironmentVariable("TMP") + "/ELVELIA_Report_Summary.pdf" : Environment.GetEnvironmentVariable("TMP") + "/ELVELIA_Report_Details.pdf";

          // Leftover files from an earlier send are deleted so that the JPEG and the PDF are
          // written fresh.
          if (File.Exists(imagePath)) {
            File.Delete(imagePath);
          }
          if (File.Exists(outPath)) {
            File.Delete(outPath);
          }

          // The document is created with the same path as outPath, and PdfSharp writes it to that
          // file when the document is closed below.
          PdfDocument document = (print_mode == 1) ? new PdfDocument(Environment.GetEnvironmentVariable("TMP") + "/ELVELIA_Report_Summary.pdf") : new PdfDocument(Environment.GetEnvironmentVariable("TMP") + "/ELVELIA_Report_Details.pdf");


          var page = new PdfPage();

          if (Properties.Settings.Default.UseMetric) {
            Bitmap pdfimg = Utilities.ResizeImage(memoryImage, 1614, 2298);
            pdfimg.Save(imagePath, ImageFormat.Jpeg);
            pdfimg.Dispose();
            page.Size = PageSize.A4;
            page.Orientation = PageOrientation.Portrait;
          } else {
            Bitmap pdfimg = Utilities.ResizeImage(memoryImage, 1660, 2160);
            pdfimg.Save(imagePath, ImageFormat.Jpeg);
            pdfimg.Dispose();
            page.Size = PageSize.Letter;
            page.Orientation = PageOrientation.Portrait;
          }
          // memoryImage is disposed here on the worker thread, so the field holds a disposed
          // bitmap until the next capture replaces it.
          memoryImage.Dispose();
          document.AddPage(page);

          document.Info.Author = "DORRELOR Cost Center";
          document.Info.Creator = "DORRELOR Cost Center";
          document.Info.Subject = "DORRELOR Cost Center";
          document.Info.Title = "DORRELOR Cost Center";

          XGraphics gfx = XGraphics.FromPdfPage(page);
          var image = XImage.FromFile(imagePath);
          // The image is centered on the page. On an A4 page 595 points wide, a 500-point-wide
          // image starts at 297.5 - 250 = 47.5. An image larger than the page gets a negative
          // offset and is clipped at both edges.
          gfx.DrawImage(image, (gfx.PageSize.Width/2) - (image.PointWidth/2),
                        (gfx.PageSize.Height/2) - (image.PointHeight/2));

          /******This circumvents an issue in PDFSharp where memorystream causes Outlook or Thunderbird to identify the attachment as a .tmp file with no icon.***********/
          document.Close();
          // The document has to be closed before the Attachment opens outPath, so that the file is
          // complete when it is read.
          document.Dispose();
          gfx.Dispose();
          image.Dispose();

          // The Substring keeps the text after the first '/'. When the name contains none, IndexOf
          // gives -1 and the whole name is kept.
          var mailPDF = new Attachment(outPath, "application/pdf");
          mailPDF.Name = mailPDF.Name.Substring(mailPDF.Name.IndexOf('/') + 1);
          ContentDisposition disposition = mailPDF.ContentDisposition;
          // The disposition dates come from the file system times of the PDF that was just
          // written.
          disposition.CreationDate = File.GetLastWriteTime(outPath);
          disposition.ModificationDate = File.GetLastWriteTime(outPath);
          disposition.ReadDate = File.GetLastAccessTime(outPath);
          disposition.FileName = mailPDF.Name;

          // The body is built as an HTML view and a plain-text view carrying the same text, with
          // the PDF as the only attachment.
          msg.To.Add(Properties.Settings.Default.EmailToAddr);
          msg.Subject = gs(2683);
          msg.From = new MailAddress(Properties.Settings.Default.SMTPFromAddr, Properties.Settings.Default.SMTPFromName);
          string mimeType = "text/html";
          string html = gs(2684) + " <br><br> ";
          string plaintext = gs(2684);
          AlternateView htmlView = AlternateView.CreateAlternateViewFromString(html, null, mimeType);
          AlternateView plainView = AlternateView.CreateAlternateViewFromString(plaintext, null, "text/plain");
          msg.AlternateViews.Add(htmlView);
          msg.AlternateViews.Add(plainView);
          msg.Attachments.Add(mailPDF);
        } else {
          // else if it's anything else we'll work off the bpPrintPages for multipage reports
          string outPath = Environment.GetEnvironmentVariable("TMP") + "/ELVELIA_Report_Details.pdf";

          if (File.Exists(outPath)) {
            File.Delete(outPath);
          }

          var document = new PdfDocument(Environment.GetEnvironmentVariable("TMP") + "/ELVELIA_Report_Details.pdf");

          document.Info.Author = "DORRELOR Cost Center";
          document.Info.Creator = "DORRELOR Cost Center";
          document.Info.Subject = "DORRELOR Cost Center";
          document.Info.Title = "DORRELOR Cost Center";

          // Each page gets its own JPEG, so three pages produce bpPrintPage0, bpPrintPage1 and
          // bpPrintPage2. These files stay in TMP until the next send deletes them first.
          for (int page = 0; page < bpPrintPages.Length; page++) {
            string pagePath = Environment.GetEnvironmentVariable("TMP") + "/bpPrintPage" + page + ".jpeg";

            if (File.Exists(pagePath)) {
              File.Delete(pagePath);
            }

            // Mode 6 pages are portrait. Every other mode is landscape, with the resize width and
            // height swapped to match.
            if (Properties.Settings.Default.UseMetric) {
              var pdfpage = new PdfPage();
              if (print_mode == 6) {
                Bitmap pdfimg = Utilities.ResizeImage(bpPrintPages[page], 1614, 2298);
                pdfimg.Save(pagePath, ImageFormat.Jpeg);
                pdfimg.Dispose();
              } else {
                Bitmap pdfimg = Utilities.ResizeImage(bpPrintPages[page], 2298, 1614);
                pdfimg.Save(pagePath, ImageFormat.Jpeg);
                pdfimg.Dispose();
              }

              pdfpage.Size = PageSize.A4;
              pdfpage.Orientation = (print_mode == 6) ? PageOrientation.Portrait : PageOrientation.Landscape;

              document.AddPage(pdfpage);

              XGraphics gfx = XGraphics.FromPdfPage(pdfpage);
              var image = XImage.FromFile(pagePath);
              gfx.DrawImage(image, (gfx.PageSize.Width/2) - (image.PointWidth/2),
                            (gfx.PageSize.Height/2) - (image.PointHeight/2));

              // The graphics and image for each page are disposed inside the loop, before the next
              // page's XGraphics is created.
              gfx.Dispose();
              image.Dispose();
            } else {
              var pdfpage = new PdfPage();
              if (print_mode == 6) {
                Bitmap pdfimg = Utilities.ResizeImage(bpPrintPages[page], 1660, 2160);
                pdfimg.Save(pagePath, ImageFormat.Jpeg);
                pdfimg.Dispose();
              } else {
                Bitmap pdfimg = Utilities.ResizeImage(bpPrintPages[page], 2160, 1660);
                pdfimg.Save(pagePath, ImageFormat.Jpeg);
                pdfimg.Dispose();
              }

              pdfpage.Size = PageSize.Letter;
              pdfpage.Orientation = (print_mode == 6) ? PageOrientation.Portrait : PageOrientation.Landscape;

              document.AddPage(pdfpage);

              XGraphics gfx = XGraphics.FromPdfPage(pdfpage);
              var image = XImage.FromFile(pagePath);
              gfx.DrawImage(image, (gfx.PageSize.Width/2) - (image.PointWidth/2),
                            (gfx.PageSize.Height/2) - (image.PointHeight/2));

              gfx.Dispose();
              image.Dispose();
            }
          }

          /******This circumvents an issue in PDFSharp where memorystream causes Outlook or Thunderbird to identify the attachment as a .tmp file with no icon.***********/
          document.Close();
          document.Dispose();

          var mailPDF = new Attachment(outPath, "application/pdf");
          mailPDF.Name = mailPDF.Name.Substring(mailPDF.Name.IndexOf('/') + 1);
          ContentDisposition disposition = mailPDF.ContentDisposition;
          disposition.CreationDate = File.GetLastWriteTime(outPath);
          disposition.ModificationDate = File.GetLastWriteTime(outPath);
          disposition.ReadDate = File.GetLastAccessTime(outPath);
          disposition.FileName = mailPDF.Name;

          msg.To.Add(Properties.Settings.Default.EmailToAddr);
          msg.Subject = gs(2683);
          msg.From = new MailAddress(Properties.Settings.Default.SMTPFromAddr, Properties.Settings.Default.SMTPFromName);
          string mimeType = "text/html";
          string html = gs(2684) + ": <br><br>  ";
          string plaintext = gs(2684) + ":";
          AlternateView htmlView = AlternateView.CreateAlternateViewFromString(html, null, mimeType);
          AlternateView plainView = AlternateView.CreateAlternateViewFromString(plaintext, null, "text/plain");
          msg.AlternateViews.Add(htmlView);
          msg.AlternateViews.Add(plainView);
          msg.Attachments.Add(mailPDF);
        }

        try {
          // Only SmtpException is caught here. Any other failure, such as an invalid address in
          // msg.To.Add, faults the task, and the continuation reports it.
          using (var client = new SmtpClient(Properties.Settings.Default.SMTPServer, Properties.Settings.Default.SMTPPortNum)) {
            // UseSSL is a CheckState, so only Checked enables SSL. Both Unchecked and
            // Indeterminate leave it off.
            if (Properties.Settings.Default.UseSSL == CheckState.Checked) {
              client.EnableSsl = true;
            }

            var cred = new NetworkCredential();
            cred.UserName = Properties.Settings.Default.SMTPUser;
            // The stored password is passed through ScrambleAPassword with true before it goes
            // into the credential.
            cred.Password = ScrambleAPassword(Properties.Settings.Default.SMTPPassword, true);

            // SmtpClient replaces Credentials whenever UseDefaultCredentials is set, so this has
            // to come before the explicit credentials are assigned.
            client.UseDefaultCredentials = false;
            client.Credentials = cred;
            client.Send(msg);
          }
        } catch (SmtpException exSmtp) {
          MessageBox.Show(gs(2685) + ":" + Environment.NewLine + exSmtp.Message);
        } finally {
          // Disposing the message also disposes its attachments and views, which releases the open
          // stream on the PDF file.
          msg.Dispose();
        }
      }).ContinueWith(task => {
        if (task.IsFaulted) {
          // A faulted task holds an AggregateException, and only its first inner exception's
          // message is shown.
          MessageBox.Show(gs(2685) + ":" + Environment.NewLine + task.Exception.InnerException.Message);
        }
      }, CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
    }


    /// <summary>
    /// Reloads the recent-job table for the current mode, binds it to dgvRecentJob filtered to
    /// intLastJobNum, then loads the files of the first remaining row into dgvRecentJobFiles and
    /// updates the date label.
    /// </summary>
    private void ShowTheSelectedJob() {
      // Scan data and print data group on differently named columns.
      var groupby = scanmode ? "Job" : "Job Name";
      string jobname = "";

      double newBlackClicks = 0, newColorClicks = 0, newCyanClicks = 0;
      if (!exclusivescan) {
        // Each cell is unboxed straight to double, so it must hold a boxed double. Only 0/0 (NaN)
        // maps to 0, so 300/100 gives 3, and a nonzero value over 0 gives infinity and passes
        // through. In exclusivescan mode all three ratios stay 0.
        newBlackClicks = double.IsNaN((double)dataGridView6[1, 0].Value/(double)dataGridView3[0, 0].Value)
                             ? 0
                             : (double)dataGridView6[1, 0].Value/(double)dataGridView3[0, 0].Value;
        newColorClicks = double.IsNaN((double)dataGridView6[1, 1].Value/(double)dataGridView3[1, 0].Value)
                           ? 0
                           : (double)dataGridView6[1, 1].Value/(double)dataGridView3[1, 0].Value;
        newCyanClicks = double.IsNaN((double)dataGridView6[1, 2].Value/(double)dataGridView3[2, 0].Value)
                          ? 0
                          : (double)dataGridView6[1, 2].Value/(double)dataGridView3[2, 0].Value;
      }

      // This value and the tables are passed by ref, so the ProcessData methods can replace any of
      // them, including LastScanJob or LastJob before they are bound.
      int lastjobmax = Properties.Settings.Default.RecentJobMax;

      if (scanmode) {
        ProcessData.GetLastScanJobs(ref LastScanJob, ref scandata, ref groupby, ref lastjobmax);
        dgvRecentJob.DataSource = LastScanJob;
        // With intLastJobNum 5 the filter is "JobCount='5'". The grid shows the table's
        // DefaultView, so Rows[0] below is the first matching row.
        LastScanJob.DefaultView.RowFilter = "JobCount='" + (intLastJobNum) + "'";
      } else {
        ProcessData.GetLastJobs(ref LastJob, ref printdata, ref groupby, ref lastjobmax, newBlackClicks, newColorClicks,
                                newCyanClicks, false);
        dgvRecentJob.DataSource = LastJob;
        LastJob.DefaultView.RowFilter = "JobCount='" + (intLastJobNum) + "'";
      }
      // When no row matches, the file grid and the date label keep whatever they showed before.
      if (dgvRecentJob.Rows.Count > 0) {
        if (scanmode) {
          jobname = dgvRecentJob.Rows[0].Cells[2].Value.ToString();
          ProcessData.GetFilesforScanJob(ref ScanFiles, ref scandata, ref jobname);
          dgvRecentJobFiles.DataSource = ScanFiles;
        } else {
          // These cells are unboxed directly as well, so they must hold boxed doubles or the cast
          // throws InvalidCastException.
          double blackCount = (double)dgvRecentJob[7, 0].Value;
          double colorCount = (double)dgvRecentJob[8, 0].Value;
          double cyanCount = (double)dgvRecentJob[9, 0].Value;

          // The job name is in cell 18 in print mode and in cell 2 in scan mode.
          jobname = dgvRecentJob.Rows[0].Cells[18].Value.ToString();
          ProcessData.GetFilesforJob(ref Files, ref printdata, ref jobname, newBlackClicks, newColorClicks, newCyanClicks,
                                     blackCount, colorCount, cyanCount, false);
          dgvRecentJobFiles.DataSource = Files;
        }
        // The Files filter is cleared in both modes, including scan mode, where the grid shows
        // ScanFiles instead.
        Files.DefaultView.RowFilter = "";
        if (scanmode) {
          lblDATE.Visible = false;
        } else {
          // HH is the 24-hour clock, so 13:05 and 01:05 display apart.
          lblDATE.Text = ((DateTime)dgvRecentJob.Rows[0].Cells[19].Value).ToString("yyyy-MM-dd  HH:mm:ss");
          lblDATE.Visible = true;
        }
      }

      // Rebinding can leave a row selected, so both grids are cleared and no row shows as
      // highlighted.
      dgvRecentJob.ClearSelection();
      dgvRecentJobFiles.ClearSelection();
    }
  }
}
