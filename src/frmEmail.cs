using System;
using System.Windows.Forms;

namespace ELVELIA
{
    /// <summary>
    /// Asks before a report is e-mailed; okbutton is true only when OK was pressed.
    /// </summary>
    public partial class frmEmail : Form
    {
        public bool okbutton;

        public frmEmail()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            okbutton = true;
            Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
