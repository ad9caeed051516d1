/*
 * Declares the fields and constructor of a Windows Forms configuration dialog. Most fields are
 * controls whose names group them into tab pages: measurement units and a recent-jobs track bar,
 * email and SMTP settings, three data grids with reset buttons, per-model cost entry boxes next to
 * a set of model radio buttons, and ten rows of printer combo boxes with IP and tbMEN boxes. The
 * constructor only calls InitializeComponent, which in the Windows Forms pattern creates and
 * places these controls. needToReset and validPrinters are the only public fields declared here,
 * and gs shortens calls to IPSLang.GetString.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;

namespace ELVELIA
{
    public partial class frmConfig : Form
    {
        /// <summary>
        /// Starts false and is public, so code outside the form can read or change it; the
        /// constructor shown here never touches it.
        /// </summary>
        public Boolean needToReset = false;
        /// <summary>
        /// Designer container field; as a reference field it stays null until assigned, and
        /// components held by it are disposed with it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Button btnCancelC;
        private TextBox textBox6;
        private TabPage tabPage4;
        /// <summary>
        /// The 940 cost group; the service and toner boxes declared beside its labels (tbCService,
        /// tbMService, tbCToner, tbMToner) carry no model prefix, unlike tb800CService and the
        /// other 800 fields, so a change to one model's fields must search both spellings.
        /// </summary>
        private GroupBox gb940;
        private Label label10;
        private Label label9;
        private Label lbl940Color;
        private TextBox tbCService;
        private TextBox tbMService;
        private TextBox tbCToner;
        private TextBox tbMToner;
        private Label lbl940Mono;
        private CheckBox cbCostOverride;
        private TabPage tabPage3;
        private GroupBox groupBox2;
        /// <summary>
        /// Grids and reset buttons are declared in matching numbered pairs: btnColorReset with
        /// dataGridView2 in groupBox2, btnMonoReset with dataGridView1 in groupBox1, and later
        /// btnCyanReset with dataGridView3 in groupBox3.
        /// </summary>
        private Button btnColorReset;
        private DataGridView dataGridView2;
        private GroupBox groupBox1;
        private Button btnMonoReset;
        private DataGridView dataGridView1;
        private TabPage tabPage2;
        /// <summary>
        /// Email options are two check boxes plus textBox7 with label6; the SMTP group's numbered
        /// text boxes are declared next to label1 to label5 by matching number, which is the only
        /// hint in these declarations to what each box holds.
        /// </summary>
        private GroupBox gbEmail;
        private CheckBox cbAttachment;
        private CheckBox cbEmail;
        private TextBox textBox7;
        private Label label6;
        private GroupBox gbSMTP;
        private TextBox textBox8;
        /// <summary>
        /// btnTestEmail, textBox8 and the later sslCheckBox are declared with the SMTP fields, so a
        /// new SMTP setting would likely sit among them.
        /// </summary>
        private Button btnTestEmail;
        private TextBox textBox5;
        private Label label5;
        private TextBox textBox4;
        private Label label4;
        private TextBox textBox3;
        private Label label3;
        private TextBox textBox2;
        private Label label2;
        private TextBox textBox1;
        private Label label1;
        private TabPage tabPage1;
        private GroupBox gbRecentJobs;
        private Label label11;
        /// <summary>
        /// The recent-jobs group holds a single track bar with label11 beside it.
        /// </summary>
        private TrackBar trackJob;
        private GroupBox gbUnits;
        /// <summary>
        /// radMet and radEng share the gbUnits container, so by default Windows Forms lets only one
        /// of them be checked at a time.
        /// </summary>
        private RadioButton radMet;
        private RadioButton radEng;
        private TabControl tabControl1;
        private TabPage tabPage5;
        /// <summary>
        /// Printer rows two to ten use a number suffix on each name (tbMEIP2 with cboMEP2, up to
        /// tbMEIP10 with cboMEP10); row one uses the unnumbered tbMEIP and cboMEPrinters, so loops
        /// over the rows must special-case the first.
        /// </summary>
        private TextBox tbMEIP10;
        private ComboBox cboMEP10;
        private TextBox tbMEIP9;
        private ComboBox cboMEP9;
        private TextBox tbMEIP8;
        private ComboBox cboMEP8;
        private TextBox tbMEIP7;
        private ComboBox cboMEP7;
        private TextBox tbMEIP6;
        private ComboBox cboMEP6;
        private TextBox tbMEIP5;
        private ComboBox cboMEP5;
        private TextBox tbMEIP4;
        private ComboBox cboMEP4;
        private TextBox tbMEIP3;
        private ComboBox cboMEP3;
        private TextBox tbMEIP2;
        private ComboBox cboMEP2;
        private Label lblIP1;
        private Label lblMEIP;
        private Label lblMEPrinters;
        private TextBox tbMEIP;
        private ComboBox cboMEPrinters;
        private Label lblIP10;
        private Label lblIP9;
        private Label lblIP8;
        private Label lblIP7;
        private Label lblIP6;
        private Label lblIP5;
        private Label lblIP4;
        private Label lblIP3;
        private Label lblIP2;
        /// <summary>
        /// tbMEN2 to tbMEN10 complete the row set with tbMEN1 below, giving ten tbMEN boxes against
        /// ten IP boxes and ten combo boxes.
        /// </summary>
        private TextBox tbMEN10;
        private TextBox tbMEN9;
        private TextBox tbMEN8;
        private TextBox tbMEN7;
        private TextBox tbMEN6;
        private TextBox tbMEN5;
        private TextBox tbMEN4;
        private TextBox tbMEN3;
        private TextBox tbMEN2;
        private Label lblMEN;
        private TextBox tbMEN1;
        /// <summary>
        /// Models 770, 7170, 7570, 7770 and 7970 each get a single S value, a single T value and
        /// BMR, PA and CHG boxes, with no mono, color or cyan split.
        /// </summary>
        private GroupBox gb7970;
        private Label lbl7970SCost;
        private Label lbl7970TCost;
        private TextBox tb7970SVal;
        private TextBox tb7970TVal;
        private Label lbl7970Type;
        private GroupBox gb7770;
        private TextBox tb7770SVal;
        private TextBox tb7770TVal;
        private Label lbl7770SCost;
        private Label lbl7770TCost;
        private Label lbl7770Type;
        private GroupBox gb7170;
        private TextBox tb7170SVal;
        private TextBox tb7170TVal;
        private Label lbl7170SCost;
        private Label lbl7170TCost;
        private Label lbl7170Type;
        private GroupBox gb770;
        private Label lbl770SCost;
        private Label lbl770TCost;
        private TextBox tb770SVal;
        private TextBox tb770TVal;
        private Label lbl770Type;
        private Button btnOKC;
        private Label lblValidate;
        private GroupBox gbScanner;
        private TextBox tbScanColorVal;
        private Label lblScanColor;
        private TextBox tbScanMonoVal;
        private Label lblScanCost;
        private Label lblScanMono;
        /// <summary>
        /// Models 800, 940, 900, 600, DDP480 and EST480 instead split their values into mono, color
        /// and cyan boxes, while BMR has only a color box for each of them.
        /// </summary>
        private GroupBox gb800;
        private Label lbl800SCost;
        private Label lbl800TCost;
        private Label lbl800Color;
        private TextBox tb800CService;
        private TextBox tb800MService;
        private TextBox tb800CToner;
        private TextBox tb800MToner;
        private Label lbl800Mono;
        private CheckBox checkBox1;
        /// <summary>
        /// Each model radio button has a group box with the same suffix (rb770 and gb770, rbScanner
        /// and gbScanner, and the later rb7570, rb900, rb600, rbDDP480 and rbEST480), which is the
        /// naming link to keep when adding a model.
        /// </summary>
        private GroupBox gbCostModel;
        private RadioButton rb7170;
        private RadioButton rb770;
        private RadioButton rbScanner;
        private RadioButton rb940;
        private RadioButton rb800;
        private RadioButton rb7970;
        private RadioButton rb7770;
        private Label lbl770CHG;
        private Label lbl770PA;
        private Label lbl770BMR;
        private TextBox tb770BMRVal;
        private TextBox tb770CHGVal;
        private TextBox tb770PAVal;
        private TextBox tb7970PAVal;
        private TextBox tb7970CHGVal;
        private Label lbl7970PA;
        private Label lbl7970CHG;
        private Label lbl7970BMR;
        private TextBox tb7970BMRVal;
        private Label lbl7770PA;
        private TextBox tb7770CHGVal;
        private TextBox tb7770PAVal;
        private TextBox tb7770BMRVal;
        private Label lbl7770BMR;
        private Label lbl7770CHG;
        private Label lbl7170CHG;
        private Label lbl7170PA;
        private TextBox tb7170BMRVal;
        private TextBox tb7170PAVal;
        private TextBox tb7170CHGVal;
        private Label lbl7170BMR;
        private Label lbl800CHG;
        private Label lbl800PA;
        private Label lbl800BMR;
        private TextBox tb800PAValColor;
        private TextBox tb800PAValMono;
        private TextBox tb800CHGValColor;
        private TextBox tb800CHGValMono;
        private TextBox tb800BMRValColor;
        private TextBox tb940CHGValColor;
        private TextBox tb940CHGValMono;
        private TextBox tb940PAValColor;
        private TextBox tb940PAValMono;
        private TextBox tb940BMRValColor;
        private Label lbl940CHG;
        private Label lbl940PA;
        private Label lbl940BMR;
        private CheckBox sslCheckBox;
        /// <summary>
        /// radShow and radHide sit together in gbIPv6, so by default only one can be checked.
        /// </summary>
        private GroupBox gbIPv6;
        private RadioButton radHide;
        private RadioButton radShow;
        /// <summary>
        /// The cyan grid group is declared beside the cyan toner boxes for 940 and 800; cyan values
        /// for the other split models follow with their own groups.
        /// </summary>
        private GroupBox groupBox3;
        private Button btnCyanReset;
        private DataGridView dataGridView3;
        private TextBox tb940CyanToner;
        private Label lbl940Cyan;
        private TextBox tb800CyanToner;
        private Label lbl800Cyan;
        private TextBox tb800CHGValCyan;
        private TextBox tb800PAValCyan;
        private TextBox tb940CHGValCyan;
        private TextBox tb940PAValCyan;
        private GroupBox gbMisc;
        /// <summary>
        /// gbMisc holds cbCyanMode and the cbCurrency combo box labelled by lblCurrency.
        /// </summary>
        private CheckBox cbCyanMode;
        private ComboBox cbCurrency;
        private Label lblCurrency;
        private RadioButton rb7570;
        private GroupBox gb7570;
        private Label lbl7570Type;
        private Label lbl7570SCost;
        private Label lbl7570TCost;
        private Label lbl7570CHG;
        private Label lbl7570PA;
        private Label lbl7570BMR;
        private TextBox tb7570SVal;
        private TextBox tb7570TVal;
        private TextBox tb7570CHGVal;
        private TextBox tb7570PAVal;
        private TextBox tb7570BMRVal;
        private TextBox textBox9;
        private Label lblSNMP;
        /// <summary>
        /// The scan-to-copy color and mono boxes are declared beside the scanner cost boxes
        /// tbScanColorVal and tbScanMonoVal.
        /// </summary>
        private TextBox tbScanToCopyColorVal;
        private TextBox tbScanToCopyMonoVal;
        private Label lblScanToCopyCost;
        /// <summary>
        /// rbScanCostByScan and rbScanCostByUnit share gbScanCostMethod, so by default checking one
        /// unchecks the other.
        /// </summary>
        private GroupBox gbScanCostMethod;
        private RadioButton rbScanCostByScan;
        private RadioButton rbScanCostByUnit;
        private RadioButton rb900;
        private GroupBox gb900;
        private TextBox tb900PAValCyan;
        private TextBox tb900CHGValCyan;
        private TextBox tb900CyanToner;
        private Label lbl900Cyan;
        private TextBox tb900BMRValColor;
        private TextBox tb900PAValColor;
        private TextBox tb900PAValMono;
        private TextBox tb900CHGValColor;
        private TextBox tb900CHGValMono;
        private Label lbl900TCost;
        private Label lbl900CHG;
        private Label lbl900PA;
        private Label lbl900BMR;
        private Label lbl900Color;
        private TextBox tb900CToner;
        private TextBox tb900MToner;
        private Label lbl900Mono;
        private RadioButton rb600;
        private GroupBox gb600;
        private TextBox tb600PAValCyan;
        private TextBox tb600CHGValCyan;
        private TextBox tb600CyanToner;
        private Label lbl600Cyan;
        private TextBox tb600BMRValColor;
        private TextBox tb600PAValColor;
        private TextBox tb600PAValMono;
        private TextBox tb600CHGValColor;
        private TextBox tb600CHGValMono;
        private Label lbl600TCost;
        private Label lbl600CHG;
        private Label lbl600PA;
        private Label lbl600BMR;
        private Label lbl600Color;
        private TextBox tb600CToner;
        private TextBox tb600MToner;
        private Label lbl600Mono;
        private RadioButton rbEST480;
        private RadioButton rbDDP480;
        private GroupBox gbDDP480;
        private TextBox tbDDP480PAValCyan;
        private TextBox tbDDP480CHGValCyan;
        private TextBox tbDDP480CyanToner;
        private Label lblDDP480Cyan;
        private TextBox tbDDP480BMRValColor;
        private TextBox tbDDP480PAValColor;
        private TextBox tbDDP480PAValMono;
        private TextBox tbDDP480CHGValColor;
        private TextBox tbDDP480CHGValMono;
        private Label lblDDP480TCost;
        private Label lblDDP480CHG;
        private Label lblDDP480PA;
        private Label lblDDP480BMR;
        private Label lblDDP480Color;
        private TextBox tbDDP480CToner;
        private TextBox tbDDP480MToner;
        private Label lblDDP480Mono;
        private GroupBox gbEST480;
        private TextBox tbEST480PAValCyan;
        private TextBox tbEST480CHGValCyan;
        private TextBox tbEST480CyanToner;
        private Label lblEST480Cyan;
        private TextBox tbEST480BMRValColor;
        private TextBox tbEST480PAValColor;
        private TextBox tbEST480PAValMono;
        private TextBox tbEST480CHGValColor;
        private TextBox tbEST480CHGValMono;
        private Label lblEST480TCost;
        private Label lblEST480CHG;
        private Label lblEST480PA;
        private Label lblEST480BMR;
        private Label lblEST480Color;
        private TextBox tbEST480CToner;
        private TextBox tbEST480MToner;
        private Label lblEST480Mono;
        /// <summary>
        /// Public and true by default, the counterpart of needToReset; no code shown here changes
        /// it.
        /// </summary>
        public Boolean validPrinters = true;

        public frmConfig()
        {
            // Every control field above is null until this call returns, so any code added to the
            // constructor that touches a control must come after it.
            InitializeComponent();
        }

        /// <summary>
        /// Returns IPSLang.GetString(number) unchanged; whatever that method gives for an unknown
        /// number passes straight through to the caller.
        /// </summary>
        private string gs(int number) { return IPSLang.GetString(number); }
    }
}
