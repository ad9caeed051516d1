using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace ELVELIA
{
    public partial class frmConfig : Form
    {
        //----------------------------------------------------------------------------
        private void trackBar1_ValueChanged(object sender, EventArgs e)
        {
            label11.Text = Convert.ToString(trackJob.Value);
            label11.Left = 158 - label11.Width;
        }
        //----------------------------------------------------------------------------
        private void btnMonoReset_Click(object sender, EventArgs e)
        {
            FillTheMonoRanges(true);
        }
        //----------------------------------------------------------------------------
        private void btnColorReset_Click(object sender, EventArgs e)
        {
            FillTheColorRanges(true);
        }
        //----------------------------------------------------------------------------
        private void btnCyanReset_Click(object sender, EventArgs e)
        {
            FillTheCyanRanges(true);
        }
        //----------------------------------------------------------------------------
        private string ScrambleAPassword(string OrigPassword, bool Unscramble)
        {
            int strLen = OrigPassword.Length;
            int x = 0;
            int intTest = 0;
            string newPassword = "";
            string Buff = "";

            if (Unscramble)
            {
                for (int i = 0; i < strLen; i++)
                {
                    if (!int.TryParse(OrigPassword.Substring(i, 1), out intTest))
                    { return ""; }
                }

                for (int i = 0; i < strLen / 3; i++)
                {
                    Buff = OrigPassword.Substring(i * 3, 3);
                    Buff = Buff.Trim();
                    x = Convert.ToInt32(Buff);
                    switch (i % 10)
                    {
                        case 0: x = x - 9; break;
                        case 1: x = x + 2; break;
                        case 2: x = x + 0; break;
                        case 3: x = x - 4; break;
                        case 4: x = x - 13; break;
                        case 5: x = x - 3; break;
                        case 6: x = x + 4; break;
                        case 7: x = x + 5; break;
                        case 8: x = x + 0; break;
                        case 9: x = x - 11; break;
                    }
                    newPassword = newPassword + char.ConvertFromUtf32(x);
                }
            }
            else
            {
                for (int i = 0; i < strLen; i++)
                {
                    x = char.ConvertToUtf32(OrigPassword, i);
                    switch (i % 10)
                    {
                        case 0: x = x + 9; break;
                        case 1: x = x - 2; break;
                        case 2: x = x + 0; break;
                        case 3: x = x + 4; break;
                        case 4: x = x + 13; break;
                        case 5: x = x + 3; break;
                        case 6: x = x - 4; break;
                        case 7: x = x - 5; break;
                        case 8: x = x + 0; break;
                        case 9: x = x + 11; break;
                    }
                    Buff = "000" + Convert.ToString(x);
                    newPassword = newPassword + Buff.Substring(Buff.Length - 3);
                }
            }
            return newPassword;
        }
        //----------------------------------------------------------------------

        private void tbTonerVal_TextChanged(object sender, EventArgs e)
        {
            TextBox thisBox = (TextBox)sender;
            double Scratch;
            bool isToner = Double.TryParse(thisBox.Text, out Scratch);

            if (isToner)
            {
                thisBox.BackColor = Color.LightGreen;
                btnOKC.Enabled = true;
            }
            else
            {
                thisBox.BackColor = Color.Yellow;
                btnOKC.Enabled = false;
            }
            needToReset = true;
        }
        //----------------------------------------------------------------------------

        private void tbMEIP_TextChanged(object sender, EventArgs e)
        {
            TextBox thisBox = (TextBox)sender;

            System.Net.IPAddress ip;
            bool valIP = System.Net.IPAddress.TryParse(thisBox.Text, out ip);

            if (valIP)
            {
                thisBox.BackColor = Color.LightGreen;
            }
            else
            {
                thisBox.BackColor = Color.Yellow;
            }
        }
        //----------------------------------------------------------------------------

        private void tbTonerVal_Leave(object sender, EventArgs e)
        {
            TextBox thisBox = (TextBox)sender;
            double Scratch;
            bool isToner = Double.TryParse(thisBox.Text, out Scratch);
            if (isToner)
            {
                thisBox.Text = Scratch.ToString("F2");
            }
        }
        //----------------------------------------------------------------------------

        private void tbServiceVal_Leave(object sender, EventArgs e)
        {
            TextBox thisBox = (TextBox)sender;
            double Scratch;
            bool isToner = Double.TryParse(thisBox.Text, out Scratch);
            if (isToner)
            {
                thisBox.Text = Scratch.ToString("F3");
            }
        }
        //----------------------------------------------------------------------------

        private void tbMEIP_Leave(object sender, EventArgs e)
        {
            lblValidate.Visible = true;
            TextBox thisBox = (TextBox)sender;

            System.Net.IPAddress ip;
            if (System.Net.IPAddress.TryParse(thisBox.Text, out ip))
            {
                ThreadStart delegatedCheckon = delegate
                {
                    string kawpdfEXE = frmCostAppHome.kawpdftEXE;
                    if (File.Exists(kawpdfEXE))
                    {
                        ProcessStartInfo start = new ProcessStartInfo();
                        start.FileName = kawpdfEXE;
                        start.Arguments = "-r -i " + ip + " -c Logdir\\Rollinfo.dat -u " + Environment.GetEnvironmentVariable("Temp") + @"\Rollinfo.dat";
                        start.WindowStyle = ProcessWindowStyle.Hidden;
                        start.CreateNoWindow = true;
                        start.RedirectStandardOutput = true;
                        start.UseShellExecute = false;
                        Process p = Process.Start(start);
                        p.WaitForExit();
                        p.Start();
                        TextReader r = p.StandardOutput;
                        string Answer;
                        while ((Answer = r.ReadLine()) != null)
                        {
                            if (Answer.Contains("Success"))
                            {
                                thisBox.Text = gs(3431) + " KIP " + gs(102) + " " + gs(4262);
                                thisBox.ForeColor = Color.Red;
                                validPrinters = false;
                                return;
                            }
                            else if (Answer.Contains("Sockets failed"))
                            {
                                thisBox.Text = gs(2711);
                                thisBox.ForeColor = Color.Red;
                                validPrinters = false;
                                return;
                            }
                        }
                        needToReset = true;
                        return;
                    }
                    thisBox.Text = gs(2712);
                    thisBox.ForeColor = Color.Red;
                    validPrinters = false;
                    return;
                };
                this.Invoke(delegatedCheckon);
            }
            else
            {
                thisBox.Text = (ip == null) ? null : gs(3431) + " " + gs(2602);
                thisBox.ForeColor = Color.Red;
            }
            lblValidate.Visible = false;
        }
        //----------------------------------------------------------------------------

        private void tbMEIP_Enter(object sender, EventArgs e)
        {
            validPrinters = true;
            TextBox thisBox = (TextBox)sender;
            thisBox.Clear();
            thisBox.ForeColor = Color.Black;
        }
        //----------------------------------------------------------------------------

        private void gbCostModel_CheckedChanged(object sender, EventArgs e)
        {
            clearEntry();
            RadioButton selectedButton = (sender as RadioButton);
            int tag = int.Parse(selectedButton.Tag.ToString());
            switch (tag)
            {
                case 0:
                    gb770.Visible = true;
                    break;
                case 1:
                    gb7170.Visible = true;
                    break;
                case 2:
                    gb7770.Visible = true;
                    break;
                case 3:
                    gb7970.Visible = true;
                    break;
                case 4:
                    gb800.Visible = true;
                    break;
                case 5:
                    gb940.Visible = true;
                    break;
                case 6:
                    gbScanner.Visible = true;
                    break;
                case 7:
                    gb7570.Visible = true;
                    break;
                case 8:
                    gb900.Visible = true;
                    break;
                case 9:
                    gb600.Visible = true;
                    break;
                case 10:
                    gbDDP480.Visible = true;
                    break;
                case 11:
                    gbEST480.Visible = true;
                    break;
            }
        }
        //----------------------------------------------------------------------------

        private void clearEntry()
        {
            gb770.Visible = false;
            gb7170.Visible = false;
            gb7570.Visible = false;
            gb7770.Visible = false;
            gb7970.Visible = false;
            gb940.Visible = false;
            gb800.Visible = false;
            gb900.Visible = false;
            gb600.Visible = false;
            gbScanner.Visible = false;
            gbDDP480.Visible = false;
            gbEST480.Visible = false;
        }

        private void tbPA_TextChanged(object sender, EventArgs e)
        {
            TextBox thisBox = (TextBox)sender;
            int Scratch;
            bool isPA = Int32.TryParse(thisBox.Text, out Scratch);

            if (isPA)
            {
                thisBox.BackColor = Color.LightGreen;
                btnOKC.Enabled = true;

            }
            else
            {
                thisBox.BackColor = Color.Yellow;
                btnOKC.Enabled = false;
            }
            needToReset = true;
        }
        //----------------------------------------------------------------------------

        private void tbPA_Leave(object sender, EventArgs e)
        {
            TextBox thisBox = (TextBox)sender;
            int Scratch;
            bool isToner = Int32.TryParse(thisBox.Text, out Scratch);
            if (isToner)
            {
                thisBox.Text = Scratch.ToString();
            }
        }

        //----------------------------------------------------------------------------
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (tabControl1.SelectedTab == tabControl1.TabPages[3])
            {
                if (cbCyanMode.Checked)
                {
                    lbl800Cyan.Visible = true;
                    lbl940Cyan.Visible = true;
                    lbl900Cyan.Visible = true;
                    lbl600Cyan.Visible = true;
                    lblDDP480Cyan.Visible = true;
                    lblEST480Cyan.Visible = true;

                    tb800PAValCyan.Visible = true;
                    tb940PAValCyan.Visible = true;
                    tb900PAValCyan.Visible = true;
                    tb600PAValCyan.Visible = true;
                    tbDDP480PAValCyan.Visible = true;
                    tbEST480PAValCyan.Visible = true;

                    tb800CHGValCyan.Visible = true;
                    tb940CHGValCyan.Visible = true;
                    tb900CHGValCyan.Visible = true;
                    tb600CHGValCyan.Visible = true;
                    tbDDP480CHGValCyan.Visible = true;
                    tbEST480CHGValCyan.Visible = true;

                    tb800CyanToner.Visible = true;
                    tb940CyanToner.Visible = true;
                    tb900CyanToner.Visible = true;
                    tb600CyanToner.Visible = true;
                    tbDDP480CyanToner.Visible = true;
                    tbEST480CyanToner.Visible = true;

                }
                else
                {
                    lbl800Cyan.Visible = false;
                    lbl940Cyan.Visible = false;
                    lbl900Cyan.Visible = false;
                    lbl600Cyan.Visible = false;
                    lblDDP480Cyan.Visible = false;
                    lblEST480Cyan.Visible = false;

                    tb800PAValCyan.Visible = false;
                    tb940PAValCyan.Visible = false;
                    tb900PAValCyan.Visible = false;
                    tb600PAValCyan.Visible = false;
                    tbDDP480PAValCyan.Visible = false;
                    tbEST480PAValCyan.Visible = false;

                    tb800CHGValCyan.Visible = false;
                    tb940CHGValCyan.Visible = false;
                    tb900CHGValCyan.Visible = false;
                    tb600CHGValCyan.Visible = false;
                    tbDDP480CHGValCyan.Visible = false;
                    tbEST480CHGValCyan.Visible = false;

                    tb800CyanToner.Visible = false;
                    tb940CyanToner.Visible = false;
                    tb900CyanToner.Visible = false;
                    tb600CyanToner.Visible = false;
                    tbDDP480CyanToner.Visible = false;
                    tbEST480CyanToner.Visible = false;

                }
            }
            if (tabControl1.SelectedTab == tabControl1.TabPages[2])
            {
                if (cbCyanMode.Checked)
                    groupBox3.Visible = true;
                else
                    groupBox3.Visible = false;
            }
        }
        //----------------------------------------------------------------------------

        private void frmConfig_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (needToReset)
            {
                this.DialogResult = DialogResult.Yes;
            }
        }
        //----------------------------------------------------------------------------

        private void cbCurrency_SelectionChangeCommitted(object sender, EventArgs e)
        {
            needToReset = true;
        }

        private void CoverageValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (tabControl1.SelectedTab == tabControl1.TabPages[2])
            {
                needToReset = true;
                foreach (Control panel in tabControl1.TabPages[2].Controls)
                {
                    foreach (DataGridView dataGrid in panel.Controls.OfType<DataGridView>())
                    {
                        List<int> RangeList = new List<int>();
                        dataGrid.ClearSelection();

                        int cntr;
                        int intTest;
                        bool res;

                        for (cntr = 0; cntr <= dataGrid.RowCount - 1; cntr++)
                        {
                            if (dataGrid[0, cntr].Value != null)
                            {
                                res = (int.TryParse(dataGrid[0, cntr].Value.ToString(), out intTest));

                                if (!res || intTest <= 0)
                                {
                                    dataGrid[0, cntr].Value = null;
                                    continue;
                                }

                                if (!RangeList.Contains(int.Parse(dataGrid[0, cntr].Value.ToString())))
                                {
                                    RangeList.Add(int.Parse(dataGrid[0, cntr].Value.ToString()));
                                }
                                else
                                    dataGrid[0, cntr].Value = null;

                                RangeList.Sort();
                                dataGrid[0, cntr].Style.BackColor = Color.White;
                            }
                            else
                            {
                                dataGrid[0, cntr].Style.BackColor = Color.White;
                            }
                        }
                        for (cntr = 0; cntr <= RangeList.Count - 1; cntr++)
                        {
                            dataGrid[0, cntr].Value = RangeList[cntr];
                        }
                    }
                }
            }
        }
        //----------------------------------------------------------------------------

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        //----------------------------------------------------------------------------

    }
}
