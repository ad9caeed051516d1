using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text; // the Stringbuilder class is in here
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;
using System.Threading.Tasks;

namespace ELVELIA
{
    /// <summary>
    /// This is the main cost application form
    /// </summary>
    public partial class frmCostAppHome : Form
    {
        #region "Event Handlers"

        /// <summary>
        /// Brings up the local file browser
        /// </summary>
        /// <param name="sender">not used by this can come from several places
        /// <param name="e">not used</param>
        private void btnBrowse_Click(object sender, EventArgs e)
        {

            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                btnPullInfo.Enabled = true;
                tbPrinterLog.Text = openFileDialog1.FileName;
            }
            else
            {
                tbPrinterLog.Clear();
            }
        }

        /// <summary>
        /// Performs a more mild reset than pressing F12 or Reset from the launcher
        /// emptying all datasets, resetting key variables to place the
        /// main app in its default start state 
        /// </summary>
        /// <param name="sender">not used but can be from several sources
        /// <param name="e">not used</param>
        private void btnReset_Click(object sender, EventArgs e)
        {
            DoResetStuff();
        }

        /// <summary>
        /// Prints pages as they have been stored off as an image
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">used to pass objects and settings to printers</param>
        private void printDocument1_PrintPage(System.Object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            dynamic thePrinterG;
            if (print_mode == 1 | print_mode == 7)
            {
                thePrinterG = e.Graphics;
                thePrinterG.DrawImage(memoryImage, thePrinterG.VisibleClipBounds);
            }
            else if (page_to_print < pages_to_print - 1)
            {
                thePrinterG = e.Graphics;
                thePrinterG.DrawImage(bpPrintPages[page_to_print], thePrinterG.VisibleClipBounds);
                page_to_print++;
                e.HasMorePages = true;
            }
            else
            {
                e.HasMorePages = false;
                thePrinterG = e.Graphics;
                thePrinterG.DrawImage(bpPrintPages[page_to_print], thePrinterG.VisibleClipBounds);
            }
        }

        /// <summary>
        /// Prints the current page or pages
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">used to determine which page or pages to print</param>
        private void btnPrint_Click(object sender, EventArgs e)
        {
            switch (print_mode)
            {
                case 1:
                    CaptureScreens();
                    printDocument1.DefaultPageSettings.Landscape = false;
                    break;

                case 2:
                    CaptureUserScreen();
                    printDocument1.DefaultPageSettings.Landscape = true;
                    break;

                case 3:
                    CaptureJobScreen();
                    printDocument1.DefaultPageSettings.Landscape = true;
                    break;

                case 4:
                    CaptureRecentJobScreen();
                    printDocument1.DefaultPageSettings.Landscape = true;
                    break;

                case 5:
                    CaptureDescScreen();
                    printDocument1.DefaultPageSettings.Landscape = true;
                    break;

                case 6:
                    CaptureCoverageOrMediaScreen(false);
                    printDocument1.DefaultPageSettings.Landscape = false;
                    break;

                case 7:
                    CaptureCoverageOrMediaScreen(true);
                    printDocument1.DefaultPageSettings.Landscape = false;
                    break;
            }
            Task.Factory.StartNew(() =>
            {
                printDocument1.DocumentName = "Zentrix Cost Center Report";
                printDocument1.Print();

            });
        }

        /// <summary>
        /// Generates an email based on what current page is being viewed
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void btnEmail_Click(object sender, EventArgs e)
        {
            SendAnEmail();
        }

        /// <summary>
        /// Goes to the options menu
        /// </summary>
        /// <param name="sender">not used but can be from several sources</param>
        /// <param name="e">not used</param>
        private void optionsToolStripMenuItem1_Click(System.Object sender, System.EventArgs e)
        {
            DialogResult result;
            frmConfig c = new frmConfig();

            result = c.ShowDialog();
            c = null;

            if (ELVELIA.Properties.Settings.Default.CyanMode == CheckState.Checked)
            {
                cyanmode = true;
            }
            else
            {
                cyanmode = false;
            }


            if (result.ToString() == "Yes")
            {
                if (!(dataGridView2.DataSource == null))
                {
                    numberFormatInfo.CurrencySymbol = ELVELIA.Properties.Settings.Default.CurrencySymbol;
                    btnPullInfo_Click(sender, new System.EventArgs());
                }
            }
        }
        /// <summary>
        /// Validates some parameters and does the entire process of taking the log filesZIP file 'unzipping' creating
        /// datasets for each page of information and building a report
        /// </summary>
        /// <param name="sender">not used but can be from several sources</param>
        /// <param name="e">not used</param>
        private void btnPullInfo_Click(System.Object sender, System.EventArgs e)
        {
            String temppath = Environment.GetEnvironmentVariable("Temp");
            Double tfeem = 0,
            tfeec = 0,
            tfeecyan = 0,
            sfeem = 0,
            sfeec = 0,
            sfeecyan = 0,
            scanfeem = 0,
            scanfeec = 0,
            scantocopyfeem = 0,
            scantocopyfeec = 0;
            DateTime sdate;
            DateTime edate;
            bool localfiles = false;
            String[] unattendLines;
            sdate = dateTimePicker1.Value;
            edate = dateTimePicker2.Value;


            RemoveOldFiles();
            labelRetrieving.Visible = true;

            if (radioButton2.Checked)
            {

                localfiles = true;
                try
                {

                    if (File.Exists(tbPrinterLog.Text))
                    {

                        using (ZipArchive archive = ZipFile.OpenRead(tbPrinterLog.Text))
                        {
                            foreach (ZipArchiveEntry entry in archive.Entries)
                                entry.ExtractToFile(temppath + "\\" + entry.Name, true);
                        }

                        if (!File.Exists(temppath + "\\IPSUnattend.dat"))
                        {
                            if (Directory.GetFiles(temppath, "STF*.Log").Length > 0)
                            {//Just a scan log with no other logs
                                exclusivescan = true;
                                scanmode = true;
                                ModelName = "KIP SCANNER";
                            }
                            else
                            {
                                MessageBox.Show("ZIP " + gs(2698));
                                labelRetrieving.Visible = false;
                                return;
                            }

                        }
                        else
                        {

                            unattendLines = File.ReadAllLines(temppath + "\\IPSUnattend.dat");
                            foreach (string s in unattendLines)
                            {
                                if (s.Contains("Model="))
                                {
                                    ModelName = s.Substring(s.IndexOf("=") + 1);
                                }
                            }
                        }


                    }
                    else
                    {
                        // A typed path that names no file is a ZIP error as well.
                        MessageBox.Show("ZIP " + gs(2698));
                        labelRetrieving.Visible = false;
                        return;
                    }

                }
                catch
                {
                    MessageBox.Show("ZIP " + gs(2698));
                    labelRetrieving.Visible = false;
                    return;
                }

            }

            if (radioButton3.Checked)
            {

                localfiles = true;
                string[] scanlogarray = Directory.GetFiles(Constants.ImageProLogDir, "STF*.Log");
                if (scanlogarray.Length > 0)
                {
                    foreach (var scanlog in scanlogarray)
                    {
                        File.Copy(scanlog, temppath + "\\" + Path.GetFileName(scanlog));
                        exclusivescan = true;
                        scanmode = true;
                        ModelName = "KIP SCANNER";
                    }
                }
                else
                {
                    MessageBox.Show(gs(2698));
                    labelRetrieving.Visible = false;
                    return;
                }
            }
            else if (!File.Exists(GetIPSDataEXE))
            {

                MessageBox.Show(gs(2575) + " " + GetIPSDataEXE);
                labelRetrieving.Visible = false;
                return;
            }


            if (!localfiles)
            {
                if (cbPrinterIP.Text == gs(2573) | cbPrinterIP.Text == "[" + gs(2520) + "]")
                {
                    MessageBox.Show(gs(2574));
                    labelRetrieving.Visible = false;
                    return;
                }
                else if (cbPrinterIP.Text.Contains("-"))
                {
                    string[] split = cbPrinterIP.Text.Split(new Char[] { '-' });
                    String ipText = split[1].Trim();
                    ModelName = split[0].Trim();
                    IPAddress address;
                    if (IPAddress.TryParse(ipText, out address))
                    {
                        PrinterIP = address.ToString();
                    }
                    else
                    {
                        MessageBox.Show(gs(4874));
                        labelRetrieving.Visible = false;
                        return;
                    }

                }
                else
                {
                    MessageBox.Show(gs(4874));
                    labelRetrieving.Visible = false;
                    return;
                }

            }



            int[] MonoArray = new int[9];
            MonoArray[0] = Properties.Settings.Default.MonoCat0;
            MonoArray[1] = Properties.Settings.Default.MonoCat1;
            MonoArray[2] = Properties.Settings.Default.MonoCat2;
            MonoArray[3] = Properties.Settings.Default.MonoCat3;
            MonoArray[4] = Properties.Settings.Default.MonoCat4;
            MonoArray[5] = Properties.Settings.Default.MonoCat5;
            MonoArray[6] = Properties.Settings.Default.MonoCat6;
            MonoArray[7] = Properties.Settings.Default.MonoCat7;
            MonoArray[8] = Properties.Settings.Default.MonoCat8;

            int[] ColorArray = new int[9];

            ColorArray[0] = Properties.Settings.Default.ColorCat0;
            ColorArray[1] = Properties.Settings.Default.ColorCat1;
            ColorArray[2] = Properties.Settings.Default.ColorCat2;
            ColorArray[3] = Properties.Settings.Default.ColorCat3;
            ColorArray[4] = Properties.Settings.Default.ColorCat4;
            ColorArray[5] = Properties.Settings.Default.ColorCat5;
            ColorArray[6] = Properties.Settings.Default.ColorCat6;
            ColorArray[7] = Properties.Settings.Default.ColorCat7;
            ColorArray[8] = Properties.Settings.Default.ColorCat8;

            int[] CyanArray = new int[9];
            CyanArray[0] = Properties.Settings.Default.CyanCat0;
            CyanArray[1] = Properties.Settings.Default.CyanCat1;
            CyanArray[2] = Properties.Settings.Default.CyanCat2;
            CyanArray[3] = Properties.Settings.Default.CyanCat3;
            CyanArray[4] = Properties.Settings.Default.CyanCat4;
            CyanArray[5] = Properties.Settings.Default.CyanCat5;
            CyanArray[6] = Properties.Settings.Default.CyanCat6;
            CyanArray[7] = Properties.Settings.Default.CyanCat7;
            CyanArray[8] = Properties.Settings.Default.CyanCat8;
            Properties.Settings.Default.CostOverride = true;

            bool UseEnglish = true;
            if ((Properties.Settings.Default.UseMetric))
                UseEnglish = false;




            if ((Properties.Settings.Default.CostOverride))
            {
                bool Mono = false;
                double FivePercCov = 0;
                double GramsPerCart = 0;
                int ColorType = 0;
                bool CheckCosts = false;

                switch (ModelName.ToUpper())
                {
                    case "600":
                        {
                            ColorType = 3;

                            tfeem = Properties.Settings.Default.TonerMono600 / 1000D;
                            tfeec = Properties.Settings.Default.TonerColor600 / 1000D;
                            tfeecyan = Properties.Settings.Default.TonerCyan600 / 1000D;
                            scanfeem = Properties.Settings.Default.ScanMono;
                            scanfeec = Properties.Settings.Default.ScanColor;
                            scantocopyfeem = Properties.Settings.Default.ScanToCopyMono;
                            scantocopyfeec = Properties.Settings.Default.ScanToCopyColor;
                            break;
                        }

                    case "800":
                        ColorType = 3;
                        tfeem = Properties.Settings.Default.TonerMono800 / 2000D;
                        tfeec = Properties.Settings.Default.TonerColor800 / 2000D;
                        tfeecyan = Properties.Settings.Default.TonerCyan800 / 2000D;
                        scanfeem = Properties.Settings.Default.ScanMono;
                        scanfeec = Properties.Settings.Default.ScanColor;
                        scantocopyfeem = Properties.Settings.Default.ScanToCopyMono;
                        scantocopyfeec = Properties.Settings.Default.ScanToCopyColor;

                        break;

                    case "900":
                        ColorType = 4;
                        tfeem = Properties.Settings.Default.TonerMono900 / 3000D;
                        tfeec = Properties.Settings.Default.TonerColor900 / 3000D;
                        tfeecyan = Properties.Settings.Default.TonerCyan900 / 3000D;
                        scanfeem = Properties.Settings.Default.ScanMono;
                        scanfeec = Properties.Settings.Default.ScanColor;
                        scantocopyfeem = Properties.Settings.Default.ScanToCopyMono;
                        scantocopyfeec = Properties.Settings.Default.ScanToCopyColor;

                        break;

                    case "940":
                        ColorType = 1;

                        tfeem = Properties.Settings.Default.TonerMono / 2000D;
                        tfeec = Properties.Settings.Default.TonerColor / 2000D;
                        tfeecyan = Properties.Settings.Default.TonerCyan940 / 2000D;
                        scanfeem = Properties.Settings.Default.ScanMono;
                        scanfeec = Properties.Settings.Default.ScanColor;
                        scantocopyfeem = Properties.Settings.Default.ScanToCopyMono;
                        scantocopyfeec = Properties.Settings.Default.ScanToCopyColor;
                        break;


                    case "770K":
                        Mono = true;
                        FivePercCov = .029;
                        GramsPerCart = 200D;

                        tfeem = Properties.Settings.Default.T770 / 400D;
                        scanfeem = Properties.Settings.Default.ScanMono;
                        scanfeec = Properties.Settings.Default.ScanColor;
                        scantocopyfeem = Properties.Settings.Default.ScanToCopyMono;
                        scantocopyfeec = Properties.Settings.Default.ScanToCopyColor;
                        break;

                    case "7170K":
                        Mono = true;
                        FivePercCov = .029;
                        GramsPerCart = 400D;

                        tfeem = Properties.Settings.Default.T7170 / 800D;
                        scanfeem = Properties.Settings.Default.ScanMono;
                        scanfeec = Properties.Settings.Default.ScanColor;
                        scantocopyfeem = Properties.Settings.Default.ScanToCopyMono;
                        scantocopyfeec = Properties.Settings.Default.ScanToCopyColor;
                        break;

                    case "7570K":
                        Mono = true;
                        FivePercCov = .029;
                        GramsPerCart = 600D;
                        tfeem = Properties.Settings.Default.T7570 / 1200D;
                        scanfeem = Properties.Settings.Default.ScanMono;
                        scanfeec = Properties.Settings.Default.ScanColor;
                        scantocopyfeem = Properties.Settings.Default.ScanToCopyMono;
                        scantocopyfeec = Properties.Settings.Default.ScanToCopyColor;
                        break;

                    case "7770K":
                        Mono = true;
                        FivePercCov = .0359;
                        GramsPerCart = 550D;

                        tfeem = Properties.Settings.Default.T7770 / 2200D;
                        scanfeem = Properties.Settings.Default.ScanMono;
                        scanfeec = Properties.Settings.Default.ScanColor;
                        scantocopyfeem = Properties.Settings.Default.ScanToCopyMono;
                        scantocopyfeec = Properties.Settings.Default.ScanToCopyColor;
                        break;

                    case "7970K":
                        Mono = true;
                        FivePercCov = .0359;
                        GramsPerCart = 700D;
                        tfeem = Properties.Settings.Default.T7970 / 2800D;
                        scanfeem = Properties.Settings.Default.ScanMono;
                        scanfeec = Properties.Settings.Default.ScanColor;
                        scantocopyfeem = Properties.Settings.Default.ScanToCopyMono;
                        scantocopyfeec = Properties.Settings.Default.ScanToCopyColor;
                        break;

                    case "DDP480":
                        ColorType = 3;
                        tfeem = Properties.Settings.Default.TonerMonoDDP480 / 2000D;
                        tfeec = Properties.Settings.Default.TonerColorDDP480 / 2000D;
                        tfeecyan = Properties.Settings.Default.TonerCyanDDP480 / 2000D;
                        scanfeem = Properties.Settings.Default.ScanMono;
                        scanfeec = Properties.Settings.Default.ScanColor;
                        scantocopyfeem = Properties.Settings.Default.ScanToCopyMono;
                        scantocopyfeec = Properties.Settings.Default.ScanToCopyColor;
                        break;

                    case "EST480":
                        ColorType = 3;
                        tfeem = Properties.Settings.Default.TonerMonoEST480 / 2000D;
                        tfeec = Properties.Settings.Default.TonerColorEST480 / 2000D;
                        tfeecyan = Properties.Settings.Default.TonerCyanEST480 / 2000D;
                        scanfeem = Properties.Settings.Default.ScanMono;
                        scanfeec = Properties.Settings.Default.ScanColor;
                        scantocopyfeem = Properties.Settings.Default.ScanToCopyMono;
                        scantocopyfeec = Properties.Settings.Default.ScanToCopyColor;
                        break;

                    case "KIP SCANNER":
                        scanfeem = Properties.Settings.Default.ScanMono;
                        scanfeec = Properties.Settings.Default.ScanColor;
                        scantocopyfeem = Properties.Settings.Default.ScanToCopyMono;
                        scantocopyfeec = Properties.Settings.Default.ScanToCopyColor;
                        break;

                    default:
                        MessageBox.Show(gs(3431) + " Zentrix " + gs(102) + " " + gs(4262));
                        labelRetrieving.Visible = false;
                        return;

                }

                bool resp = false;

                Task.Factory.StartNew(() =>
                {
                    if (Mono)
                    {
                        resp = ProcessData.Get_Log_Info(ref localfiles, ref temppath, ref PrinterIP, ref sdate, ref edate,
                            ref printdata, ref tfeem, ref sfeem, ref MonoArray, ref CheckCosts, ref UseEnglish, ref FivePercCov,
                            ref GramsPerCart, ref scandata, ref scanfeem, ref scanfeec, ref scanlogfound,
                            ref scantocopyfeem, ref scantocopyfeec);
                    }
                    else
                    {
                        resp = ProcessData.Get_Log_Info(ref localfiles, ref temppath, ref PrinterIP, ref sdate, ref edate,
                    ref printdata, ref tfeem, ref tfeec, ref tfeecyan, ref sfeem, ref sfeec, ref sfeecyan, ref MonoArray, ref ColorArray,
                    ref CyanArray, ref CheckCosts, ref UseEnglish, ref ColorType,
                    ref scandata, ref scanfeem, ref scanfeec, ref scanlogfound, ref scantocopyfeem, ref scantocopyfeec, cyanmode, exclusivescan);
                    }
                }).Wait();

                labelRetrieving.Visible = false;

                if (resp == false)
                {
                    return;
                }
                if (!exclusivescan)
                {
                    unattendLines = File.ReadAllLines(temppath + "\\IPSUnattend.dat");
                    foreach (string s in unattendLines)
                    {
                        if (s.Contains("CustomerName="))
                        {
                            menuStripCustomerTb.Text = gs(5461) + ": " + s.Substring(s.IndexOf("=") + 1);
                        }
                        if (s.Contains("SerialNumber="))
                        {
                            menuStripSerialTb.Text = gs(5476) + ": " + s.Substring(s.IndexOf("=") + 1);
                        }

                    }
                }
                else
                {
                    Form7 f7 = new Form7();
                    f7.ShowDialog();
                    f7 = null;
                    menuStripCustomerTb.Text = gs(5461) + ": " + Properties.Settings.Default.ExclusiveScanCustomer;
                    menuStripSerialTb.Text = gs(5476) + ": " + Properties.Settings.Default.ExclusiveScanSNPrefix + Properties.Settings.Default.ExclusiveScanSN;
                }
                
            }
            toolStripButton2.Enabled = true;
            //User Tab
            if(scanmode)
            {
                toolStripButton3.Enabled = false;
                toolStripButton4.Enabled = false;
            }
            else 
            {
                toolStripButton3.Enabled = true;
                toolStripButton4.Enabled = true;
            }
            //Jobs tab
            toolStripButton5.Enabled = true;
            toolStripButton6.Enabled = true;
            // Last Job tab
            toolStripButton7.Enabled = true;
            //Scanning used tab
            if (scanlogfound)
            {
                toolStripButton8.Enabled = true;
            }
            toolStripButton9.Enabled = true;
            if (!scanmode)
            {
                toolStripButton9.BackColor = Color.FromArgb(194, 224, 255);
            }
            tsbDesc.Enabled = true;
            btnPrint.Enabled = true;
            btnEmail.Enabled = true;
            printToolStripMenuItem.Enabled = true;
            eMailToolStripMenuItem.Enabled = true;
            lblWorking.Text = gs(2511);
            DoPage1();
        }

        /// <summary>
        /// Using network log files
        /// </summary>
        /// <param name="sender">not used but can be from several sources</param>
        /// <param name="e">not used</param>
        private void radioButton1_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            if (radioButton1.Checked == true)
            {
                tbPrinterLog.Enabled = false;
                btnBrowse.Enabled = false;
                cbLocalModel.Enabled = false;
                cbLocalModel.Text = "";
                cbPrinterIP.Enabled = true;
                cbPrinterIP.Text = "[" + gs(2520) + "]";
                btnResetPrinters.Enabled = true;
                btnPullInfo.Enabled = true;
            }
        }

        /// <summary>
        /// Using local log files
        /// </summary>
        /// <param name="sender">not used but can be from several sources</param>
        /// <param name="e">not used</param>
        private void radioButton2_CheckedChanged(System.Object sender, System.EventArgs e)
        //Use Local Log Files
        {
            if (radioButton2.Checked == true)
            {
                tbPrinterLog.Clear();
                tbPrinterLog.Enabled = true;
                cbLocalModel.Enabled = true;
                cbLocalModel.Text = "[" + gs(4262) + "]";
                btnBrowse.Enabled = true;
                cbPrinterIP.Enabled = false;
                cbPrinterIP.Text = "";
                btnResetPrinters.Enabled = false;
                btnPullInfo.Enabled = false;
            }
        }

        /// <summary>
        /// Using only Image Pro's scanning log
        /// </summary>
        /// <param name="sender">not used but can be from several sources</param>
        /// <param name="e">not used</param>
        private void radioButton3_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton3.Checked == true)
            {
                tbPrinterLog.Enabled = false;
                btnBrowse.Enabled = false;
                cbPrinterIP.Enabled = false;
                cbPrinterIP.Text = "";
                btnResetPrinters.Enabled = false;
                btnPullInfo.Enabled = true;
            }
        }


        /// <summary>
        /// Moves back one job when looking at the Jobs page changing the job data on screen
        /// used in conjuction with the job # selector text box
        /// </summary>
        /// <param name="sender">from button itself</param>
        /// <param name="e">not used</param>
        private void button6_Click(object sender, EventArgs e)
        {
            intLastJobNum = intLastJobNum - 1;
            if (intLastJobNum < 0)
            {
                intLastJobNum = 0;
            }

            tbLastJob.Text = System.Convert.ToString(intLastJobNum + 1);

        }
        /// <summary>
        /// Moves up one job when looking at the Jobs page changing the job data on screen up to 1000
        /// jobs but it really only processes a max of 500. Also used in conjuction with the job # selector
        /// text box
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void btnUserUp_Click(object sender, EventArgs e)
        {
            int maxjobs = Properties.Settings.Default.RecentJobMax;
            int ijobs;
            int numJ;
            if (scanmode)
            {
                ijobs = LastScanJob.Rows.Count;
            }
            else
            {
                ijobs = LastJob.Rows.Count;
            }

            // An emptied box counts as 0.
            int.TryParse(tbLastJob.Text, out numJ);

            if ((numJ + 1) <= ijobs)
            {
                intLastJobNum = intLastJobNum + 1;
            }
            else if ((numJ + 1) > maxjobs)
            {
                intLastJobNum = maxjobs - 1;
            }
            else
            {
                intLastJobNum = numJ - 1;
            }

            tbLastJob.Text = System.Convert.ToString(intLastJobNum + 1);

        }
        /// <summary>
        /// searches user name portion of USers page
        /// </summary>
        /// <param name="sender">button click</param>
        /// <param name="e">not used</param>
        private void button3_Click(object sender, EventArgs e)
        {
            Users.DefaultView.RowFilter = "User Like '%" + EscapeLikeValue(this.textBox1.Text) + "%' ";
        }
        /// <summary>
        /// Generates an email based on what current page is being viewed
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void eMailToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            SendAnEmail();
        }
        /// <summary>
        /// Prints current page which was stored as an image into the print queue also uses the print dlg
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void printToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            switch (print_mode)
            {
                case 1:
                    CaptureScreens();
                    printDocument1.DefaultPageSettings.Landscape = false;
                    break;

                case 2:
                    CaptureUserScreen();
                    printDocument1.DefaultPageSettings.Landscape = true;
                    break;

                case 3:
                    CaptureJobScreen();
                    printDocument1.DefaultPageSettings.Landscape = true;
                    break;

                case 4:
                    CaptureRecentJobScreen();
                    printDocument1.DefaultPageSettings.Landscape = true;
                    break;

                case 5:
                    CaptureDescScreen();
                    printDocument1.DefaultPageSettings.Landscape = true;
                    break;

                case 6:
                    CaptureCoverageOrMediaScreen(false);
                    printDocument1.DefaultPageSettings.Landscape = false;
                    break;

                case 7:
                    CaptureCoverageOrMediaScreen(true);
                    printDocument1.DefaultPageSettings.Landscape = false;
                    break;
            }

            DialogResult result;

            result = printDialog1.ShowDialog(this);

            if (result != DialogResult.OK)
            {
                return;
            }

            printDocument1.PrinterSettings = printDialog1.PrinterSettings;
            printDocument1.DocumentName = "Zentrix Cost Center Report";
            printDocument1.Print();

        }

        /// <summary>
        /// Performs a more mild reset than pressing F8 for instance does an F12 but not the entire app
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void resetToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            DoResetStuff();
        }
        /// <summary>
        /// search or filter feature for jobs code tab
        /// </summary>
        /// <param name="sender">from button</param>
        /// <param name="e">not used</param>
        private void button4_Click(object sender, EventArgs e)
        {
            Jobs.DefaultView.RowFilter = "[Job] Like '%" + EscapeLikeValue(this.textBox2.Text) + "%' ";
            dgvJobs.ClearSelection();
        }

        /// <summary>
        /// search or filter feature for description code tab
        /// </summary>
        /// <param name="sender">from button</param>
        /// <param name="e">not used</param>
        private void btnDescSearch_Click(object sender, EventArgs e)
        {
            Desc.DefaultView.RowFilter = "[Description] Like '%" + EscapeLikeValue(this.tbDescSearch.Text) + "%' ";
            dgvDesc.ClearSelection();
        }
        /// <summary>
        /// Escapes a value so it is matched literally inside a row filter Like expression
        /// </summary>
        /// <param name="value">text typed by the user</param>
        /// <returns>the escaped text</returns>
        private static string EscapeLikeValue(string value)
        {
            if (value == null)
            {
                return "";
            }
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                if (c == '*' || c == '%' || c == '[' || c == ']')
                {
                    sb.Append('[').Append(c).Append(']');
                }
                else if (c == '\'')
                {
                    sb.Append("''");
                }
                else
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// search or filter feature for users tab
        /// </summary>
        /// <param name="sender">from button</param>
        /// <param name="e">not used</param>
        private void button5_Click(object sender, EventArgs e)
        {
            Users.DefaultView.RowFilter = "";
        }
        /// <summary>
        /// search or filter feature for job code tab
        /// </summary>
        /// <param name="sender">from button</param>
        /// <param name="e">not used</param>
        private void button2_Click(object sender, EventArgs e)
        {
            Jobs.DefaultView.RowFilter = "";
            dgvJobs.ClearSelection();
        }
        /// <summary>
        /// search or filter feature for description code tab
        /// </summary>
        /// <param name="sender">from button</param>
        /// <param name="e">not used</param>
        private void btnDescRefresh_Click(object sender, EventArgs e)
        {
            Desc.DefaultView.RowFilter = "";
            dgvDesc.ClearSelection();
        }

        /// <summary>
        /// Takes you to the version info page
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void versionInfoToolStripMenuItem_Click(System.Object sender, System.EventArgs e)
        {
            Form4 f4 = new Form4();
            f4.ShowDialog();
            f4 = null;

        }
        /// <summary>
        /// Tries to find printers using LLMNR and or SNMP
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void btnResetPrinters_Click(System.Object sender, System.EventArgs e)
        {
            cbPrinterIP.Items.Clear();
            SetText(null);

            IPAddress v6Addr = GetV6Adapter();

            String SnmpCommunity = ELVELIA.Properties.Settings.Default.SNMPCommunity;

            if (v6Addr != null && ELVELIA.Properties.Settings.Default.ShowIPv6)
            {
                //Get locally grouped printers
                byte[] v6MultiGet = SNMPPacket.Create("get", SnmpCommunity, "1.3.6.1.4.1.2699.1.2.1.2.1.1.3.1");

                //Send broadcast for local printers
                v6Server.SendTo(v6MultiGet, v6Multicast);
            }

            byte[] v4BroadGet = SNMPPacket.Create("get", SnmpCommunity, "1.3.6.1.4.1.2699.1.2.1.2.1.1.3.1");
            v4Server.SendTo(v4BroadGet, v4Broadcast);
          
        }

        /// <summary>
        /// closes fullscreen version of chart1 on the users page
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void chart1_Click(object sender, EventArgs e)
        {
            chart1.Visible = false;
        }
        /// <summary>
        /// closes fullscreen version of chart2 on the users page
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void chart2_Click(object sender, EventArgs e)
        {
            chart2.Visible = false;
        }
        /// <summary>
        /// closes fullscreen version of chart3 on the users page
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void chart3_Click(object sender, EventArgs e)
        {
            chart3.Visible = false;
        }
        /// <summary>
        /// opens fullscreen version of chart1 on the users page
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void btnChart1_Click(object sender, EventArgs e)
        {
            chart1.Visible = true;
        }
        /// <summary>
        /// opens fullscreen version of chart2 on the users page
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void btnChart2_Click(object sender, EventArgs e)
        {
            chart2.Visible = true;
        }
        /// <summary>
        /// opens fullscreen version of chart3 on the users page
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void btnChart3_Click(object sender, EventArgs e)
        {
            chart3.Visible = true;
        }
        /// <summary>
        /// opens fullscreen version of chart4 on the coverage page
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void button6_Click_1(object sender, EventArgs e)
        {
            chart4.Left = 0;
            chart4.Top = 0;
            chart4.Width = panel2A.Width;
            chart4.Height = panel2A.Height;
            chart4.Visible = true;
        }
        /// <summary>
        /// closes fullscreen version of chart4 on the coverage page
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void chart4_Click(object sender, EventArgs e)
        {
            chart4.Visible = false;
        }

        /// <summary>
        /// test of password scrambling for printer processor
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void button7_Click(object sender, EventArgs e)
        {
            button7.Text = ScrambleAPassword("abcdefg1234567", false);
        }
        /// <summary>
        /// test of password unscrambling for printer processor
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void button8_Click(object sender, EventArgs e)
        {
            button8.Text = ScrambleAPassword(button7.Text, true);
        }
        /// <summary>
        /// Validates numeric changes in the selected job number selector for the job page
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void tbLastJob_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = !Char.IsDigit(e.KeyChar) && !Char.IsControl(e.KeyChar);

        }
        /// <summary>
        /// If a change is made to the job number selector update the text box for the job page
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void tbLastJob_TextChanged(object sender, EventArgs e)
        {
            try
            {
                int maxjobs = Properties.Settings.Default.RecentJobMax;
                if ((tbLastJob.Text != ""))
                {
                    int numJ = System.Convert.ToInt32(tbLastJob.Text);
                    if (numJ <= 0)
                    {
                        numJ = 1;
                    }
                    if (scanmode)
                    {
                        if (numJ <= LastScanJob.Rows.Count)
                        {
                            intLastJobNum = numJ - 1;
                            ShowTheSelectedJob();
                        }
                        int maxLJ = 0;
                        if (LastScanJob.Rows.Count > maxjobs)
                        {
                            maxLJ = maxjobs;
                        }
                        else if (maxjobs > LastScanJob.Rows.Count)
                        {
                            maxLJ = LastScanJob.Rows.Count;
                        }
                        else
                        {
                            maxLJ = maxjobs;
                        }

                        if (numJ > maxjobs)
                        {
                            intLastJobNum = maxLJ - 1;
                            ShowTheSelectedJob();
                        }
                    }
                    else
                    {
                        if (numJ <= LastJob.Rows.Count)
                        {
                            intLastJobNum = numJ - 1;
                            ShowTheSelectedJob();
                        }
                        int maxLJ = 0;
                        if (LastJob.Rows.Count > maxjobs)
                        {
                            maxLJ = maxjobs;
                        }
                        else if (maxjobs > LastJob.Rows.Count)
                        {
                            maxLJ = LastJob.Rows.Count;
                        }
                        else
                        {
                            maxLJ = maxjobs;
                        }

                        if (numJ > maxjobs)
                        {
                            intLastJobNum = maxLJ - 1;
                            ShowTheSelectedJob();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }
        /// <summary>
        /// Scramble or unscramble the password typed in the 2 test buttons
        /// </summary>
        /// <param name="OrigPassword">string password</param>
        /// <param name="Unscramble">scramble or unscramble</param>
        /// <returns>The scrambled or unscrambled string</returns>
        private string ScrambleAPassword(string OrigPassword, bool Unscramble)
        {
            long origLen = (long)OrigPassword.Length;
            long INCH;
            string cTmp = "";
            string NPass = "";
            string UPass = "";
            if (Unscramble)
            {
                //Need to break in sets of 3
                for (int i = 0; i < origLen / 3; i++)
                {
                    UPass = OrigPassword.Substring(i * 3, 3);
                    UPass = UPass.Trim();
                    INCH = System.Convert.ToInt64(UPass);
                    switch (i % 10)
                    {
                        case 0:
                            INCH = INCH - 9;
                            break;
                        case 1:
                            INCH = INCH + 2;
                            break;
                        case 2:
                            INCH = INCH;
                            break;
                        case 3:
                            INCH = INCH - 4;
                            break;
                        case 4:
                            INCH = INCH - 13;
                            break;
                        case 5:
                            INCH = INCH - 3;
                            break;
                        case 6:
                            INCH = INCH + 4;
                            break;
                        case 7:
                            INCH = INCH + 5;
                            break;
                        case 8:
                            INCH = INCH;
                            break;
                        case 9:
                            INCH = INCH - 11;
                            break;
                    }
                    cTmp = char.ConvertFromUtf32((int)INCH);
                    NPass = NPass + cTmp;
                }
            }
            else
            {
                for (int i = 0; i < origLen; i++)
                {
                    INCH = char.ConvertToUtf32(OrigPassword, i);
                    switch (i % 10)
                    {
                        case 0:
                            INCH = INCH + 9;
                            break;
                        case 1:
                            INCH = INCH - 2;
                            break;
                        case 2:
                            INCH = INCH;
                            break;
                        case 3:
                            INCH = INCH + 4;
                            break;
                        case 4:
                            INCH = INCH + 13;
                            break;
                        case 5:
                            INCH = INCH + 3;
                            break;
                        case 6:
                            INCH = INCH - 4;
                            break;
                        case 7:
                            INCH = INCH - 5;
                            break;
                        case 8:
                            INCH = INCH;
                            break;
                        case 9:
                            INCH = INCH + 11;
                            break;
                    }
                    cTmp = "000" + System.Convert.ToString(INCH);
                    NPass = NPass + cTmp.Substring(cTmp.Length - 3);
                }
            }

            return NPass;
        }
        /// <summary>
        /// takes us to a normal page view of users chart
        /// </summary>
        /// <param name="sender">not used</param>
        /// <param name="e">not used</param>
        private void btnUserChart_Click(object sender, EventArgs e)
        {
            chPUser.Left = 0;
            chPUser.Top = 0;
            chPUser.Width = panel5A.Width;
            chPUser.Height = panel5A.Height;
            chPUser.Visible = true;
        }


        /// <summary>
        /// takes us from a normal page view of users chart
        /// </summary>
        /// <param name="sender">chart</param>
        /// <param name="e">not used</param>
        private void chPUser_Click(object sender, EventArgs e)
        {
            chPUser.Visible = false;
        }


        /// <summary>
        /// takes us from a normal page view of Jobs chart
        /// </summary>
        /// <param name="sender">button</param>
        /// <param name="e">not used</param>
        private void btnJobChart_Click(object sender, EventArgs e)
        {
            chPJob.Left = 0;
            chPJob.Top = 0;
            chPJob.Width = panel6A.Width;
            chPJob.Height = panel6A.Height;
            chPJob.Visible = true;
        }
        /// <summary>
        /// takes us from a normal page view of Jobs chart
        /// </summary>
        /// <param name="sender">chart</param>
        /// <param name="e">not used</param>
        private void chPJob_Click(object sender, EventArgs e)
        {
            chPJob.Visible = false;
        }

        private void btnDescChart_Click(object sender, EventArgs e)
        {
            chPDesc.Left = 0;
            chPDesc.Top = 0;
            chPDesc.Width = panDescA.Width;
            chPDesc.Height = panDescA.Height;
            chPDesc.Visible = true;
        }

        private void chPDesc_Click(object sender, EventArgs e)
        {
            chPDesc.Visible = false;
        }
        #endregion
    }
}
