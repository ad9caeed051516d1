/*
 * Holds the working state of a print and scan cost report window and starts it up when the form
 * loads. Many DataTable fields hold print, scan, user, job and coverage data, and other fields
 * hold the fee values, modes and print-page images used elsewhere in the form. On load, a
 * background listener thread is started and an SNMP get for a fixed OID is sent to the IPv4
 * broadcast address, and to an IPv6 multicast address when an IPv6 adapter is found and enabled in
 * settings. The load handler then upgrades settings if flagged, sizes the form, creates the shared
 * log list, shows only the first panel and defaults the date range to the current month.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace ELVELIA
{
	public partial class frmCostAppHome : Form
	{
		/// <summary>
		/// Each table starts as an empty DataTable with no columns, so these fields are never null
		/// once the form is constructed; code that reads rows must still expect zero rows until
		/// they are filled.
		/// </summary>
		private DataTable printdata = new DataTable();
		private DataTable scandata = new DataTable();
		private DataTable printtotals = new DataTable();
		private DataTable scantotals = new DataTable();
		private DataTable scanunits = new DataTable();
		private DataTable scantocopy = new DataTable();
		private DataTable scancosts = new DataTable();
		private DataTable scantocopycosts = new DataTable();
		private DataTable onejob = new DataTable();
		private DataTable MediaTotals = new DataTable();
		private DataTable PrintUnits = new DataTable();
		private DataTable CartsCons = new DataTable();
		private DataTable AveCov = new DataTable();
		private DataTable TonerService = new DataTable();
		/// <summary>
		/// Holds six strings, each null until something assigns it.
		/// </summary>
		private String[] Counters = new String[6];
		private DataTable Users = new DataTable();
		private DataTable Jobs = new DataTable();
		private DataTable Desc = new DataTable();
		private DataTable LastJob = new DataTable();
		private DataTable LastScanJob = new DataTable();
		private DataTable Files = new DataTable();
		private DataTable ScanFiles = new DataTable();
		private DataTable MonoCatTotals = new DataTable();
		private DataTable ColorCatTotals = new DataTable();
		private DataTable CyanCatTotals = new DataTable();
		private DataTable MonoPerTotals = new DataTable();
		private DataTable ColorPerTotals = new DataTable();
		private DataTable CyanPerTotals = new DataTable();
		private DataTable PrintCountbyDate = new DataTable();
		private DataTable ScanCountbyDate = new DataTable();
		/// <summary>
		/// Both bitmaps stay null until assigned, so any drawing code that uses them needs them set
		/// first.
		/// </summary>
		private Bitmap memoryImage;
		private Bitmap memoryImage2;
		/// <summary>
		/// Created here rather than by the designer; its PrintPage handler is only attached in
		/// frmCostAppHome_Load, so it has no page handler before the form has loaded.
		/// </summary>
		private System.Drawing.Printing.PrintDocument printDocument1 = new System.Drawing.Printing.PrintDocument();
		/// <summary>
		/// The form starts in monthly mode.
		/// </summary>
		private Boolean monthlymode = true;
		/// <summary>
		/// The current culture's NumberFormat can be read-only; Clone returns a writable copy, so
		/// setting CurrencySymbol in the load handler changes only this form's formatting and not
		/// the culture.
		/// </summary>
		private NumberFormatInfo numberFormatInfo = (NumberFormatInfo)CultureInfo.CurrentCulture.NumberFormat.Clone();
		private Bitmap[] bpPrintPages;
		/// <summary>
		/// At least one page is assumed until a print routine sets another count.
		/// </summary>
		private int pages_to_print = 1;
		private int print_mode;
		private int page_to_print;
		/// <summary>
		/// These four fee values start at 0.0 until assigned elsewhere.
		/// </summary>
		private double mtfeem;
		private double mtfeec;
		private double scanfeem;
		private double scanfeec;
		private bool scanlogfound;
		private bool scanmode;
		private bool exclusivescan;
		/// <summary>
		/// Starts false; the load handler only ever sets it to true, when the CyanMode setting is
		/// Checked.
		/// </summary>
		private bool cyanmode;

		/// <summary>
		/// the log
		/// </summary>
		public static ListBox lbLog;

		private String PrinterIP = "";
		private String ModelName = "";

		private int intLastJobNum;

		/// <summary>
		/// The designer fields from here on are all null until InitializeComponent assigns them.
		/// </summary>
		private IContainer components;
		private DataGridView dataGridView1;
		private Label lblTitle;
		private MenuStrip menuStrip1;
		private ToolStripMenuItem aboutToolStripMenuItem;
		private ToolStripMenuItem versionInfoToolStripMenuItem;
		private ToolStrip toolStrip1;
		private ToolStripButton toolStripButton1;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripButton toolStripButton3;
		private ToolStripButton toolStripButton2;
		private ToolStripButton toolStripButton4;
		private ToolStripButton toolStripButton5;
		private ToolStripButton toolStripButton6;
		private ToolStripButton toolStripButton7;
		private Panel panel1;
		private Panel panel2;
		private Panel panel3;
		private Panel panel4;
		private Panel panel5;
		private Panel panel6;
		private Panel panel7;
		private Button btnReset;
		private Label lblHeader;
		private Panel panel1A;
		private DateTimePicker dateTimePicker2;
		private DateTimePicker dateTimePicker1;
		private Label label2;
		private ComboBox cbPrinterIP;
		private Label label6;
		private Label label5;
		private TextBox tbPrinterLog;
		private FolderBrowserDialog folderBrowserDialog1;
		private Button btnBrowse;
		private Panel panel2A;
		private DataGridView dataGridView2;
		private Label label7;
		private Label label9;
		private Label label8;
		private DataGridView dataGridView4;
		private DataGridView dataGridView3;
		private DataGridView dataGridView6;
		private DataGridView dataGridView5;
		private Label label14;
		private Label label13;
		private Label label12;
		private Label label11;
		private Label label10;
		private Label label16;
		private Label label15;
		private DataGridView dataGridView7;
		private Panel panel8;
		private Panel panelButtons;
		private Button btnPrint;
		private Button btnEmail;
		private Panel panel3A;
		private GroupBox groupBox4;
		private GroupBox groupBox3;
		private GroupBox groupBox2;
		private GroupBox groupBox1;
		private DataGridView dataGridView11;
		private DataGridView dataGridView10;
		private DataGridView dataGridView9;
		private DataGridView dataGridView8;
		private Panel panel4A;
		private DataGridView dataGridView12;
		private Panel panel5A;
		private DataGridView dgvUsers;
		private Label label17;
		private Label label19;
		private Label label18;
		private Label label23;
		private Label label22;
		private Label label21;
		private Label label20;
		private Button button3;
		private TextBox textBox1;
		private Panel panel6A;
		private Label label24;
		private Label label25;
		private Label label26;
		private Label label27;
		private Button button4;
		private TextBox textBox2;
		private DataGridView dgvJobs;
		private Label label28;
		private Panel panel7A;
		private Label label29;
		private Label label30;
		private Label label33;
		private DataGridView dgvRecentJob;
		private Label label31;
		private Button btnUserUp;
		private TextBox tbLastJob;
		private DataGridView dgvRecentJobFiles;
		private Button btnUserDown;
		private Label label34;
		private PrintDialog printDialog1;
		private ToolStripMenuItem fileToolStripMenuItem;
		private ToolStripMenuItem printToolStripMenuItem;
		private ToolStripMenuItem eMailToolStripMenuItem;
		private ToolStripMenuItem resetToolStripMenuItem;
		private ToolStripMenuItem toolsToolStripMenuItem;
		private ToolStripMenuItem optionsToolStripMenuItem1;
		private RadioButton radioButton2;
		private RadioButton radioButton1;
		private Label label1;
		private Label label4;
		private TextBox textBox4;
		private TextBox textBox3;
		private Label label36;
		private TextBox textBox9;
		private TextBox textBox10;
		private Label label35;
		private TextBox textBox7;
		private TextBox textBox8;
		private Label label32;
		private TextBox textBox5;
		private TextBox textBox6;
		private Panel panel7b;
		private Button button5;
		private Button button2;
		private Button btnResetPrinters;
		private Chart chart1;
		private Chart chart3;
		private Chart chart2;
		private Button btnChart3;
		private Button btnChart2;
		private Button btnChart1;
		private Button button6;
		private Chart chart4;
		private GroupBox groupBox5;
		private Label lblWorking;
		private Panel panelPrint;
		private PictureBox pbData;
		private Panel panel9;
		private Label label50;
		private Label label49;
		private Label label48;
		private Label label47;
		private Label label46;
		private Label label43;
		private ImageList imageList1;
		private Label label55;
		private Label label56;
		private Label label53;
		private Label label54;
		private PictureBox pbChart2;
		private PictureBox pbChart1;
		private PictureBox pbChart3;
		private Button button7;
		private Button button8;
		private Label lblDATE;
		private Label lblKIPCODE;
		private Label lblPrintModelName;
		private ComboBox cbLocalModel;
		private Panel panPrint2;
		private Chart chPUser;
		private Button btnUserChart;
		private Chart chPJob;
		private Button btnJobChart;
		private ToolStripMenuItem exportDataToolStripMenuItem;
		private Label lblP2Model;
		private PictureBox pbP2C2;
		private PictureBox pbP2C1;
		private Panel panP2P1;
		private Label lblP2T7v;
		private Label lblP2T7;
		private Label lblP2T3v;
		private Label lblP2T3;
		private Label lblP2v4;
		private Label lblP2v3;
		private Label lblP2v2;
		private Label lblP2v1;
		private Label lblP2T4;
		private Label label71;
		private Label label72;
		private Label lblP2T5v;
		private Label lblP2T5;
		private Label lblP2T2v;
		private Label lblP2T2;
		private PictureBox pbP2L;
		private Panel pan2Print2a;
		private PictureBox pbP2a;
		private Label lblP2aModel;
		private Label label59;
		private Label label60;
		private Label label61;
		private PictureBox pbP2aHead;
		private Label lblP2aPage;
		private Label lblP2Page;
		private Panel panPrint3;
		private Panel panP3P2;
		private Label lblP3JCfsfV;
		private Label lblP3JBfsfV;
		private Label lblP3JCfsf;
		private Label lblP3JBFsf;
		private Label lblP3JCfV;
		private Label lblP3JTfV;
		private Label lblP3JBfV;
		private Label lblP3JTf;
		private Label lblP3JCf;
		private Label lblP3JBf;
		private Label lblP3JCsfV;
		private Label lblP3JTsfV;
		private Label lblP3JBsfV;
		private Label lblP3JTsf;
		private Label lblP3JCsf;
		private Label lblP3JBsf;
		private Label lblP3JCpcV;
		private Label lblP3JTpcV;
		private Label lblP3JBpcV;
		private Label lblP3JTpc;
		private Label lblP3JCpc;
		private Label lblP3JBpc;
		private Label lblP3JDisV;
		private Label lblP3JDis;
		private Label lblP3JUserV;
		private Label lblP3JUser;
		private Label lblP3JCyanPcV;
		private Label lblP3Page;
		private Label lblP3Fees;
		private PictureBox pbP3L;
		private Panel panP3P1;
		private Label lblP3TEdV;
		private Label lblP3TEd;
		private Label lblP3TSdV;
		private Label lblP3TSd;
		private Label lblP3TCaV5;
		private Label lblP3TCaV4;
		private Label lblP3TCaV3;
		private Label lblP3TCaV2;
		private Label lblP3TCa;
		private Label label80;
		private Label label81;
		private Label lblP3TIpV;
		private Label lblP3TIp;
		private Label lblP3TmV;
		private Label lblP3Tm;
		private Label lblP3TDgV;
		private Label lblP3TDg;
		private PictureBox pbP3C2;
		private PictureBox pbP3C1;
		private Label lblP3Header;
		private Panel panel13;
		private Panel panel12;
		private Panel panel10;
		private Label lblP3JJnV;
		private Label lblP3JJn;
		private Chart chRecentJobs;
		private ToolStripButton tsbDesc;
		private Panel panDesc;
		private DataGridView dgvDesc;
		private Label label58;
		private Panel panDescA;
		private Button btnDescChart;
		private Button btnDescRefresh;
		private Label lblDescBW;
		private Label lblDescC;
		private Label lblDescSearch;
		private Button btnDescSearch;
		private TextBox tbDescSearch;
		private Label lblDescT;
		private Chart chPDesc;
		private Label label62;
		private Panel panelScanSum;
		private DataGridView dataGridViewScanSumUnits;
		private Label lblTotalScanUnits;
		private DataGridView dataGridViewScanSum;
		private Label lblTotalScan;
		private Label lblScanCost;
		private DataGridView dataGridViewScanCosts;
		private Chart tfsChart;
		private Button btntfsChart;
		private Button btntfsChartB;
		private Chart tfsChartB;
		private Chart tfsChartC;
		private Button btntfsChartC;
		private ToolStripButton toolStripButton8;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripButton toolStripButton9;
		private ToolStripTextBox menuStripSerialTb;
		private ToolStripTextBox menuStripCustomerTb;
		private Label label63;
		private OpenFileDialog openFileDialog1;
		private Label label64;
		private Label label39;
		private Label label40;
		private Label label41;
		private Label label42;
		private Label label38;
		private Label label37;
		private Label label66;
		private Label label65;
		private Label label45;
		private Label lblP2T1;
		private Label lblP2T1v;
		private Label label67;
		private Label label57;
		private Label label52;
		private Label label51;
		private Label label73;
		private Label label70;
		private Label label69;
		private Label label68;
		private Label label75;
		private Label label74;
		private Label label79;
		private Label label78;
		private Label label77;
		private Label label76;
		private Label label82;
		private ToolStripMenuItem SimpleReportToolStripMenuItem;
		private DataGridViewTextBoxColumn CA;
		private DataGridViewTextBoxColumn CAUnits;
		private DataGridViewTextBoxColumn CB;
		private DataGridViewTextBoxColumn CBUnits;
		private DataGridViewTextBoxColumn CC;
		private DataGridViewTextBoxColumn CCunits;
		private GroupBox groupBox7;
		private Label label84;
		private TextBox textBox13;
		private TextBox textBox14;
		private DataGridView dataGridView14;
		private GroupBox groupBox6;
		private Label label83;
		private TextBox textBox11;
		private TextBox textBox12;
		private DataGridView dataGridView13;
		private Label label85;
		private Label label86;
		private Label lblDescCyan;
		private Label label87;
		private Label lblCyanTonerCase;
		private Label lblCyanExcess;
		private Label lblCyanAllowance;
		private Label label88;
		private Label lblCyanTonerCaseRj;
		private Label lblCyanExcessRj;
		private Label lblCyanAllowanceRj;
		private Label lblP3JCyanPc;
		private Label lblP3JCyanFV;
		private Label lblP3JCyanF;
		private Label lblP3JCyanFsfV;
		private Label lblP3JCyanFSf;
		private Label lblP3JCyanSfV;
		private Label lblP3JCyanSf;
		private Label label89;
		private Label label44;
		private Button btnPullInfo;
		private Panel coveragePrintPanel;
		private Label lblHeaderCoveragePrintPanel;
		private PictureBox pbRanges;
		private PictureBox pbCoverages;
		private Label lblHCDGVal;
		private Label lblHCDG;
		private Label lblHCIPAVal;
		private Label lblHCIPA;
		private Label lblHCModelVal;
		private Label lblHCModel;
		private Panel panelHeaderCoveragePrintPanel;
		private Label lblHCTonerCaseCyan;
		private Label lblHCExcessChgCyan;
		private Label lblHCExcessChgColor;
		private Label lblHCAllowanceColor;
		private Label lblHCTonerCaseColor;
		private Label lblHCEDValue;
		private Label lblHCED;
		private Label lblHCSDValue;
		private Label lblHCSD;
		private Label lblHCTonerCaseBW;
		private Label lblHCExcessChgBW;
		private Label lblHCAllowanceBW;
		private Label lblHCBMR;
		private Label lblHCCA;
		private Label lblHCAllowanceCyan;
		private Label labelRetrieving;
		private GroupBox groupBoxDateRangeSelection;
		private RadioButton radioButtonByMonth;
		private RadioButton radioButtonByRange;
		private Label lblTotalScanToCopy;
		private DataGridView dataGridViewScanToCopy;
		private DataGridView dataGridViewScanToCopyCosts;
		private Label lblScanToCopyCosts;
		private TextBox textBox15;
		private TextBox textBox16;
		private TextBox textBox17;
		private RadioButton radioButton3;
		private Label label3;

		public frmCostAppHome()
		{
			// Builds the controls; no data is loaded and no network traffic happens until the Load
			// event fires.
			InitializeComponent();
		}

		/// <summary>
		/// Returns the localized string with the given numeric id from IPSLang; the ids are used as
		/// they are, with no local meaning attached.
		/// </summary>
		private string gs(int number)
		{
			return IPSLang.GetString(number);
		}

		/// <summary>
		/// Static so it can be called without a form reference; lbLog must already exist, which
		/// means a form's Load must have run first, and as a Windows Forms control it should only
		/// be touched from the thread that created it.
		/// </summary>
		public static void WriteLog(string ln)
		{
			lbLog.Items.Add(ln);
		}

		private void frmCostAppHome_Load(object sender, EventArgs e)
		{
			// Read once and used for both the IPv6 and IPv4 queries below.
			String community = Properties.Settings.Default.SNMPCommunity;

			// Started before any query is sent so that replies can be received. As a background
			// thread it does not keep the process running after the main thread ends.
			new Thread(new ThreadStart(_v4Listener)) { IsBackground = true }.Start();

			// May return null, in which case the IPv6 query is skipped entirely.
			System.Net.IPAddress v6Addr = GetV6Adapter();

			// Both operands are plain booleans, so the non-short-circuit & gives the same result
			// as &&; both an adapter and the ShowIPv6 setting are required.
			if (v6Addr != null & Properties.Settings.Default.ShowIPv6)
			{
				// Port 0 lets the operating system choose the local port for the IPv6 endpoint.
				EndPoint localEP = new IPEndPoint(v6Addr, 0);

				// The endpoint is passed as the thread's object parameter, so the listener
				// receives it boxed as an object.
				new Thread(new ParameterizedThreadStart(_v6Listener)) { IsBackground = true }.Start(localEP);

				// Blocks the UI thread for one second, giving the just-started IPv6 listener time
				// to run before the query below is sent.
				System.Threading.Thread.Sleep(1000);


				// The same get request as the IPv4 one below, with the same community and OID,
				// sent to the IPv6 multicast target.
				v6Server.SendTo(SNMPPacket.Create("get", community, "1.3.6.1.4.1.2699.1.2.1.2.1.1.3.1"), v6Multicast);
			}


			// Sent on every load, whether or not the IPv6 query was sent.
			v4Server.SendTo(SNMPPacket.Create("get", community, "1.3.6.1.4.1.2699.1.2.1.2.1.1.3.1"), v4Broadcast);


			SetText(null);

			// The flag is cleared right after Upgrade, so the upgrade runs only while the flag is
			// set; the cleared flag is only kept across runs if the settings are saved somewhere.
			if (Properties.Settings.Default.CallUpgrade)
			{
				Properties.Settings.Default.Upgrade();
				Properties.Settings.Default.CallUpgrade = false;
			}
			// Fixed starting size; lblWorking is centred against this Width at the end of the
			// handler.
			Width = 1024;
			Height = 675;

			// A fresh list is made on each load and sized to match panel1A's height.
			lbLog = new ListBox();
			lbLog.Left = 0;
			lbLog.Top = 0;
			lbLog.Height = panel1A.Height;
			lbLog.BringToFront();

			// All panels are hidden first so that only panel1 ends up visible.
			TurnOffAllPanels();
			panel1.Visible = true;
			lblHeader.Text = gs(1);
			lblHeader.Text = gs(2513);
			ColorTheForm();
			radioButton1.Checked = true;
			// Attached once per Load; printDocument1.Print calls printDocument1_PrintPage for each
			// page until that handler reports there are no more pages.
			printDocument1.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument1_PrintPage);
			// The range defaults to the whole current month: the start is day 1, and the end is
			// the day DaysInMonth returns, so in a 30-day month the pickers show the 1st to the
			// 30th.
			dateTimePicker1.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
			dateTimePicker2.Value = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month));





			// Only CheckState.Checked turns cyan mode on; Unchecked and Indeterminate both leave
			// it false.
			if (ELVELIA.Properties.Settings.Default.CyanMode == CheckState.Checked)
			{
				cyanmode = true;
			}

			// radioButton3 is enabled only when the log directory exists; otherwise it keeps
			// whatever enabled state the designer gave it.
			if (System.IO.Directory.Exists(Constants.ImageProLogDir))
			{
				radioButton3.Enabled = true;
			}
			// Applied to the cloned format only, so amounts formatted with numberFormatInfo use
			// the configured symbol while the rest of the number format follows the current
			// culture.
			numberFormatInfo.CurrencySymbol = Properties.Settings.Default.CurrencySymbol;
			// Any culture name other than exactly "en-US" disables the simple report menu item,
			// including other English cultures.
			if (CultureInfo.CurrentCulture.Name != "en-US")
			{
				SimpleReportToolStripMenuItem.Enabled = false;
			}
			RemoveOldFiles();
			DoForm1Strings();
			// Centres the label horizontally: with Width 1024 and a label 200 wide, Left becomes
			// 512 − 100 = 412.
			lblWorking.Left = this.Width / 2 - lblWorking.Width / 2;
		}
	}
}
