/*
 * Lays out the home form's page panels and their inner controls whenever the form is resized, and
 * also deletes leftover temp files, clears grid selections and sets backgrounds to the system
 * control colour. The resize handler stacks eight full-width page panels directly under the header
 * label and centres each page's inner content panel horizontally. It splits panel3A into a
 * two-column, three-row grid of group boxes, then sizes the grids inside from those boxes.
 * PositionSomeBoxes runs only when dataGridView8 has a data source; otherwise twelve text boxes
 * and labels are hidden. The other three methods stand alone and need no call order.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace ELVELIA
{
    public partial class frmCostAppHome : Form
    {
        /// <summary>
        /// Recomputes every position from the form's current Width and Height on each call, so
        /// nothing depends on the previous layout. Width and Height are the outer form size, which
        /// is why fixed pixel margins are subtracted before the panels are sized.
        /// </summary>
        private void frmCostAppHome_Resize(object sender, EventArgs e)
        {
            // Makes the tool strip 10 pixels wider than the form, so its right end extends past
            // the visible edge.
            toolStrip1.Width = this.Width + 10;
            panel1.Top = lblHeader.Top + lblHeader.Height;
            panel2.Top = lblHeader.Top + lblHeader.Height;
            panel3.Top = lblHeader.Top + lblHeader.Height;
            panel4.Top = lblHeader.Top + lblHeader.Height;
            panel5.Top = lblHeader.Top + lblHeader.Height;
            panel6.Top = lblHeader.Top + lblHeader.Height;
            panel7.Top = lblHeader.Top + lblHeader.Height;
            panDesc.Top = lblHeader.Top + lblHeader.Height;
            panel1.Left = 0;
            panel2.Left = 0;
            panel3.Left = 0;
            panel4.Left = 0;
            panel5.Left = 0;
            panel6.Left = 0;
            panel7.Left = 0;
            panDesc.Left = 0;
            panel1.Width = this.Width;
            panel2.Width = this.Width;
            panel3.Width = this.Width;
            panel4.Width = this.Width;
            panel5.Width = this.Width;
            panel6.Width = this.Width;
            panel7.Width = this.Width;
            panDesc.Width = this.Width;
            // Fills the space below the header with a 30-pixel bottom allowance; for example, a
            // header at Top 40 with Height 30 on a 600-pixel form gives page panels at Top 70 and
            // 500 pixels tall.
            int height = this.Height - (lblHeader.Top + lblHeader.Height) - 30;
            panel1.Height = height;
            panel2.Height = height;
            panel3.Height = height;
            panel4.Height = height;
            panel5.Height = height;
            panel6.Height = height;
            panel7.Height = height;
            panDesc.Height = height;
            // Right-aligns the button panel with a 20-pixel gap from the form's right edge.
            panelButtons.Left = this.Width - panelButtons.Width - 20;
            lblHeader.Left = 0;
            lblHeader.Width = this.Width;
            panel1A.Top = 0;
            // Centres the inner panel with integer division and shifts it 4 pixels left; a
            // 1000-pixel form and a 600-pixel panel give 500 - 300 - 4 = 196.
            panel1A.Left = this.Width / 2 - panel1A.Width / 2 - 4;
            // Child coordinates are relative to panel1A, so this centres the button inside that
            // panel, not on the form.
            btnPullInfo.Left = panel1A.Width / 2 - btnPullInfo.Width / 2;
            panel2A.Top = 0;
            panel2A.Left = this.Width / 2 - panel2A.Width / 2 - 4;
            panelScanSum.Top = 0;
            panelScanSum.Left = this.Width / 2 - panelScanSum.Width / 2 - 4;
            panel3A.Top = 0;
            // panel3A is stretched rather than kept at a fixed size, so the centring formula below
            // leaves it near the left edge: a width of 980 on a 1000-pixel form gives a Left of
            // 500 - 490 - 4 = 6.
            panel3A.Width = this.Width - 20;
            panel3A.Height = this.Height - (lblHeader.Top + lblHeader.Height) - 40;
            panel3A.Left = this.Width / 2 - panel3A.Width / 2 - 4;
            int controlMargin = 10;
            // Three margins across (left, gap, right) leave two equal columns: a panel3A width of
            // 980 gives containerWidth 950 and 475 per column, and the right column starts at 475
            // + 20 = 495 and ends at 970.
            int containerWidth = panel3A.Width - controlMargin * 3;
            int containerWidthHalf = containerWidth / 2;
            int containerHeight = panel3A.Height - controlMargin * 3;
            // Rows are a third of the height left after three margins: a panel3A height of 520
            // gives 490 and 163 per row, with rows at Top 10, 183 and 356.
            int containerHeightThird = containerHeight / 3;
            groupBox1.Width = containerWidthHalf;
            groupBox1.Height = containerHeightThird;
            groupBox2.Width = containerWidthHalf;
            groupBox2.Height = containerHeightThird;
            groupBox3.Width = containerWidthHalf;
            groupBox3.Height = containerHeightThird;
            groupBox4.Width = containerWidthHalf;
            groupBox4.Height = containerHeightThird;
            groupBox6.Width = containerWidthHalf;
            groupBox6.Height = containerHeightThird;
            groupBox7.Width = containerWidthHalf;
            groupBox7.Height = containerHeightThird;
            groupBox1.Left = controlMargin;
            groupBox1.Top = controlMargin;
            groupBox2.Left = containerWidthHalf + controlMargin * 2;
            groupBox2.Top = controlMargin;
            groupBox3.Left = controlMargin;
            groupBox3.Top = containerHeightThird + controlMargin * 2;
            groupBox4.Left = containerWidthHalf + controlMargin * 2;
            groupBox4.Top = containerHeightThird + controlMargin * 2;
            groupBox6.Left = controlMargin;
            groupBox6.Top = containerHeightThird * 2 + controlMargin * 3;
            groupBox7.Left = containerWidthHalf + controlMargin * 2;
            groupBox7.Top = containerHeightThird * 2 + controlMargin * 3;
            int controlMarginS = 10;
            // Each grid sits 20 pixels down and 30 pixels in from its group box, and leaves room
            // below for the text box that belongs to that grid. Grids 9 to 11 take their size from
            // groupBox1, which gives the same result because groupBox1 to groupBox4 were all just
            // given the same width and height.
            dataGridView8.Top = controlMarginS * 2;
            dataGridView8.Left = controlMarginS * 3;
            dataGridView8.Width = groupBox1.Width - controlMarginS * 4;
            dataGridView8.Height = groupBox1.Height - controlMarginS * 3 - textBox3.Height;
            dataGridView9.Top = controlMarginS * 2;
            dataGridView9.Left = controlMarginS * 3;
            dataGridView9.Width = groupBox1.Width - controlMarginS * 4;
            dataGridView9.Height = groupBox1.Height - controlMarginS * 3 - textBox5.Height;
            dataGridView10.Top = controlMarginS * 2;
            dataGridView10.Left = controlMarginS * 3;
            dataGridView10.Width = groupBox1.Width - controlMarginS * 4;
            dataGridView10.Height = groupBox1.Height - controlMarginS * 3 - textBox7.Height;
            dataGridView11.Top = controlMarginS * 2;
            dataGridView11.Left = controlMarginS * 3;
            dataGridView11.Width = groupBox1.Width - controlMarginS * 4;
            dataGridView11.Height = groupBox1.Height - controlMarginS * 3 - textBox9.Height;

            dataGridView13.Top = controlMarginS * 2;
            dataGridView13.Left = controlMarginS * 3;
            dataGridView13.Width = groupBox6.Width - controlMarginS * 4;
            dataGridView13.Height = groupBox6.Height - controlMarginS * 3 - textBox11.Height;

            dataGridView14.Top = controlMarginS * 2;
            dataGridView14.Left = controlMarginS * 3;
            dataGridView14.Width = groupBox7.Width - controlMarginS * 4;
            dataGridView14.Height = groupBox7.Height - controlMarginS * 3 - textBox13.Height;

            // The summary text boxes are only placed when the first grid is bound to data; without
            // data they are hidden, so empty totals are not shown.
            if (dataGridView8.DataSource != null)
            {
                PositionSomeBoxes();
            }
            else
            {
                textBox3.Visible = false;
                textBox4.Visible = false;
                label4.Visible = false;
                textBox5.Visible = false;
                textBox6.Visible = false;
                label32.Visible = false;
                textBox7.Visible = false;
                textBox8.Visible = false;
                label35.Visible = false;
                textBox9.Visible = false;
                textBox10.Visible = false;
                label36.Visible = false;
            }
            panel4A.Top = 0;
            panel4A.Left = this.Width / 2 - panel4A.Width / 2 - 4;
            panel4A.Height = this.Height - (lblHeader.Top + lblHeader.Height) - 40;
            // The grid is 10 pixels narrower than its panel and centred in it; an 800-pixel panel
            // gives a 790-pixel grid at Left 400 - 395 = 5.
            dataGridView12.Width = panel4A.Width - 10;
            dataGridView12.Left = panel4A.Width / 2 - dataGridView12.Width / 2;
            panel4A.Top = 0;
            panel4A.Left = this.Width / 2 - panel4A.Width / 2 - 4;
            panel5A.Top = 0;
            panel5A.Left = this.Width / 2 - panel5A.Width / 2 - 4;
            panel5A.Height = this.Height - (lblHeader.Top + lblHeader.Height) - 40;
            // Keeps the grid's designed Top and stretches it to 6 pixels above the bottom of its
            // panel; the next three pages repeat this pattern for their grids.
            dgvUsers.Height = panel5A.Height - dgvUsers.Top - 6;
            panel6A.Top = 0;
            panel6A.Left = this.Width / 2 - panel6A.Width / 2 - 4;
            panel6A.Height = this.Height - (lblHeader.Top + lblHeader.Height) - 40;
            dgvJobs.Height = panel6A.Height - dgvJobs.Top - 6;

            panel7A.Top = 0;
            panel7A.Left = this.Width / 2 - panel7A.Width / 2 - 4;
            panel7A.Height = this.Height - (lblHeader.Top + lblHeader.Height) - 40;
            dgvRecentJobFiles.Height = panel7A.Height - dgvRecentJobFiles.Top - 6;
            // Centres panel7b within panel7A's width using coordinates relative to panel7A.
            panel7b.Left = panel7A.Width / 2 - panel7b.Width / 2;

            panDescA.Top = 0;
            panDescA.Left = this.Width / 2 - panDescA.Width / 2 - 4;
            panDescA.Height = this.Height - (lblHeader.Top + lblHeader.Height) - 40;
            dgvDesc.Height = panDescA.Height - dgvDesc.Top - 6;

            // All six charts are placed at the panel's origin and sized to fill panel2A exactly.
            chart1.Left = 0;
            chart1.Top = 0;
            chart1.Width = panel2A.Width;
            chart1.Height = panel2A.Height;
            chart2.Left = 0;
            chart2.Top = 0;
            chart2.Width = panel2A.Width;
            chart2.Height = panel2A.Height;
            chart3.Left = 0;
            chart3.Top = 0;
            chart3.Width = panel2A.Width;
            chart3.Height = panel2A.Height;
            tfsChart.Left = 0;
            tfsChart.Top = 0;
            tfsChart.Width = panel2A.Width;
            tfsChart.Height = panel2A.Height;
            tfsChartB.Left = 0;
            tfsChartB.Top = 0;
            tfsChartB.Width = panel2A.Width;
            tfsChartB.Height = panel2A.Height;
            tfsChartC.Left = 0;
            tfsChartC.Top = 0;
            tfsChartC.Width = panel2A.Width;
            tfsChartC.Height = panel2A.Height;
            // The user and job charts are sized to their panels without changing their position.
            chPUser.Width = panel5A.Width;
            chPUser.Height = panel5A.Height;
            chPJob.Width = panel6A.Width;
            chPJob.Height = panel6A.Height;
            // Centres the working label on the form's outer width.
            lblWorking.Left = this.Width / 2 - lblWorking.Width / 2;
        }

        /// <summary>
        /// Uses the Temp environment variable as the folder, deletes two fixed file names, then
        /// deletes every file matching four log-name patterns. Any exception stops the remaining
        /// deletions and its full text is shown in a message box. If Temp is unset, the null folder
        /// makes Directory.GetFiles throw, which ends up in that catch.
        /// </summary>
        private void RemoveOldFiles()
        {
            try
            {
                string fileName = "";
                string directoryName = System.Environment.GetEnvironmentVariable("Temp");
                fileName = directoryName + "\\Months.Dat";
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
                fileName = directoryName + "\\IPSUnattend.dat";
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
                // GetFiles returns an array before the loop starts, so deleting files while
                // looping does not disturb the enumeration.
                foreach (string file in Directory.GetFiles(directoryName, "Mono*.Log"))
                {
                    File.Delete(file);
                }
                foreach (string file in Directory.GetFiles(directoryName, "Color*.Log"))
                {
                    File.Delete(file);
                }
                foreach (string file in Directory.GetFiles(directoryName, "Meter*.Log"))
                {
                    File.Delete(file);
                }
                foreach (string file in Directory.GetFiles(directoryName, "STF*.Log"))
                {
                    File.Delete(file);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Removes only the selection highlight from fifteen grids; their rows and data sources are
        /// left unchanged.
        /// </summary>
        private void ClearTheDataGrids()
        {
            dataGridView2.ClearSelection();
            dataGridView3.ClearSelection();
            dataGridView4.ClearSelection();
            dataGridView5.ClearSelection();
            dataGridView6.ClearSelection();
            dataGridView7.ClearSelection();
            dataGridView8.ClearSelection();
            dataGridView9.ClearSelection();
            dataGridView10.ClearSelection();
            dataGridView11.ClearSelection();
            dataGridView12.ClearSelection();
            dgvUsers.ClearSelection();
            dataGridViewScanSum.ClearSelection();
            dataGridViewScanSumUnits.ClearSelection();
            dataGridViewScanCosts.ClearSelection();
        }

        /// <summary>
        /// Sets seventeen labels and panels to SystemColors.Control, so their background follows
        /// the current Windows colour scheme instead of any colour set at design time.
        /// </summary>
        private void ColorTheForm()
        {
            lblTitle.BackColor = SystemColors.Control;
            lblHeader.BackColor = SystemColors.Control;
            panel1.BackColor = SystemColors.Control;
            panel1A.BackColor = SystemColors.Control;
            panel2.BackColor = SystemColors.Control;
            panel2A.BackColor = SystemColors.Control;
            panelScanSum.BackColor = SystemColors.Control;
            panel3.BackColor = SystemColors.Control;
            panel3A.BackColor = SystemColors.Control;
            panel4.BackColor = SystemColors.Control;
            panel4A.BackColor = SystemColors.Control;
            panel5.BackColor = SystemColors.Control;
            panel5A.BackColor = SystemColors.Control;
            panel6.BackColor = SystemColors.Control;
            panel6A.BackColor = SystemColors.Control;
            panel7.BackColor = SystemColors.Control;
            panel7A.BackColor = SystemColors.Control;
        }
    }
}
