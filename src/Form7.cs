using System;
using System.Windows.Forms;

namespace ELVELIA
{
    /// <summary>
    /// Asks, after a scan-only pull, for the details such a log lacks; OK writes them to the
    /// ExclusiveScan* settings.
    /// </summary>
    public partial class Form7 : Form
    {
        public Form7()
        {
            InitializeComponent();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            Properties.Settings.Default.ExclusiveScanCustomer = textBoxCustomer.Text;
            Properties.Settings.Default.ExclusiveScanSNPrefix = textBoxSNPrefix.Text;
            Properties.Settings.Default.ExclusiveScanSN = textBoxSN.Text;
            Properties.Settings.Default.ExclusiveScanModel = textBoxModel.Text;
            Close();
        }
    }
}
