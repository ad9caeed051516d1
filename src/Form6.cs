using System;
using System.Windows.Forms;

namespace ELVELIA
{
    /// <summary>
    /// Warning shown when "by range" is chosen while ByRangeWarning is false; the box stops it
    /// from showing again.
    /// </summary>
    public partial class Form6 : Form
    {
        public Form6()
        {
            InitializeComponent();
        }

        private void checkBoxDontShow_CheckedChanged(object sender, EventArgs e)
        {
            Properties.Settings.Default.ByRangeWarning = checkBoxDontShow.Checked;
            Properties.Settings.Default.Save();
        }
    }
}
