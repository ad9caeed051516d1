namespace ELVELIA
{
    partial class Form5
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.DateTimePicker startDatePicker;
        private System.Windows.Forms.DateTimePicker endDatePicker;
        private System.Windows.Forms.Label label_StartDate;
        private System.Windows.Forms.Label label_EndDate;
        private System.Windows.Forms.GroupBox groupBoxLogType;
        private System.Windows.Forms.RadioButton radioButtonPrinting;
        private System.Windows.Forms.GroupBox groupBoxOutput;
        private System.Windows.Forms.RadioButton radioButtonMeter;
        private System.Windows.Forms.RadioButton radioButtonScanning;
        private System.Windows.Forms.RadioButton radioButtonNotepad;
        private System.Windows.Forms.RadioButton radioButtonPrinter;
        private System.Windows.Forms.Label labelRetrieving;
        private System.Windows.Forms.PictureBox progressPictureBox;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.ComboBox comboBoxPrinterInfos;
        private System.Windows.Forms.Label labelSelectPrinter;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form5));
            this.startDatePicker = new System.Windows.Forms.DateTimePicker();
            this.endDatePicker = new System.Windows.Forms.DateTimePicker();
            this.label_StartDate = new System.Windows.Forms.Label();
            this.label_EndDate = new System.Windows.Forms.Label();
            this.groupBoxLogType = new System.Windows.Forms.GroupBox();
            this.radioButtonMeter = new System.Windows.Forms.RadioButton();
            this.radioButtonScanning = new System.Windows.Forms.RadioButton();
            this.radioButtonPrinting = new System.Windows.Forms.RadioButton();
            this.groupBoxOutput = new System.Windows.Forms.GroupBox();
            this.radioButtonNotepad = new System.Windows.Forms.RadioButton();
            this.radioButtonPrinter = new System.Windows.Forms.RadioButton();
            this.labelRetrieving = new System.Windows.Forms.Label();
            this.progressPictureBox = new System.Windows.Forms.PictureBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.comboBoxPrinterInfos = new System.Windows.Forms.ComboBox();
            this.labelSelectPrinter = new System.Windows.Forms.Label();
            this.groupBoxLogType.SuspendLayout();
            this.groupBoxOutput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.progressPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // startDatePicker
            // 
            this.startDatePicker.Location = new System.Drawing.Point(40, 89);
            this.startDatePicker.Name = "startDatePicker";
            this.startDatePicker.Size = new System.Drawing.Size(200, 20);
            this.startDatePicker.TabIndex = 0;
            // 
            // endDatePicker
            // 
            this.endDatePicker.Location = new System.Drawing.Point(324, 89);
            this.endDatePicker.Name = "endDatePicker";
            this.endDatePicker.Size = new System.Drawing.Size(200, 20);
            this.endDatePicker.TabIndex = 1;
            // 
            // label_StartDate
            // 
            this.label_StartDate.AutoSize = true;
            this.label_StartDate.Location = new System.Drawing.Point(110, 73);
            this.label_StartDate.Name = "label_StartDate";
            this.label_StartDate.Size = new System.Drawing.Size(58, 13);
            this.label_StartDate.TabIndex = 2;
            this.label_StartDate.Text = "Start Date:";
            // 
            // label_EndDate
            // 
            this.label_EndDate.AutoSize = true;
            this.label_EndDate.Location = new System.Drawing.Point(394, 73);
            this.label_EndDate.Name = "label_EndDate";
            this.label_EndDate.Size = new System.Drawing.Size(55, 13);
            this.label_EndDate.TabIndex = 3;
            this.label_EndDate.Text = "End Date:";
            // 
            // groupBoxLogType
            // 
            this.groupBoxLogType.Controls.Add(this.radioButtonMeter);
            this.groupBoxLogType.Controls.Add(this.radioButtonScanning);
            this.groupBoxLogType.Controls.Add(this.radioButtonPrinting);
            this.groupBoxLogType.Location = new System.Drawing.Point(138, 131);
            this.groupBoxLogType.Name = "groupBoxLogType";
            this.groupBoxLogType.Size = new System.Drawing.Size(311, 54);
            this.groupBoxLogType.TabIndex = 5;
            this.groupBoxLogType.TabStop = false;
            this.groupBoxLogType.Text = "Type";
            // 
            // radioButtonMeter
            // 
            this.radioButtonMeter.AutoSize = true;
            this.radioButtonMeter.Location = new System.Drawing.Point(234, 20);
            this.radioButtonMeter.Name = "radioButtonMeter";
            this.radioButtonMeter.Size = new System.Drawing.Size(52, 17);
            this.radioButtonMeter.TabIndex = 3;
            this.radioButtonMeter.Tag = "2";
            this.radioButtonMeter.Text = "Meter";
            this.radioButtonMeter.UseVisualStyleBackColor = true;
            // 
            // radioButtonScanning
            // 
            this.radioButtonScanning.AutoSize = true;
            this.radioButtonScanning.Location = new System.Drawing.Point(125, 20);
            this.radioButtonScanning.Name = "radioButtonScanning";
            this.radioButtonScanning.Size = new System.Drawing.Size(70, 17);
            this.radioButtonScanning.TabIndex = 1;
            this.radioButtonScanning.Tag = "1";
            this.radioButtonScanning.Text = "Scanning";
            this.radioButtonScanning.UseVisualStyleBackColor = true;
            // 
            // radioButtonPrinting
            // 
            this.radioButtonPrinting.AutoSize = true;
            this.radioButtonPrinting.Checked = true;
            this.radioButtonPrinting.Location = new System.Drawing.Point(28, 20);
            this.radioButtonPrinting.Name = "radioButtonPrinting";
            this.radioButtonPrinting.Size = new System.Drawing.Size(60, 17);
            this.radioButtonPrinting.TabIndex = 0;
            this.radioButtonPrinting.TabStop = true;
            this.radioButtonPrinting.Tag = "0";
            this.radioButtonPrinting.Text = "Printing";
            this.radioButtonPrinting.UseVisualStyleBackColor = true;
            // 
            // groupBoxOutput
            // 
            this.groupBoxOutput.Controls.Add(this.radioButtonNotepad);
            this.groupBoxOutput.Controls.Add(this.radioButtonPrinter);
            this.groupBoxOutput.Location = new System.Drawing.Point(138, 191);
            this.groupBoxOutput.Name = "groupBoxOutput";
            this.groupBoxOutput.Size = new System.Drawing.Size(311, 54);
            this.groupBoxOutput.TabIndex = 6;
            this.groupBoxOutput.TabStop = false;
            this.groupBoxOutput.Text = "Output";
            // 
            // radioButtonNotepad
            // 
            this.radioButtonNotepad.AutoSize = true;
            this.radioButtonNotepad.Checked = true;
            this.radioButtonNotepad.Location = new System.Drawing.Point(201, 20);
            this.radioButtonNotepad.Name = "radioButtonNotepad";
            this.radioButtonNotepad.Size = new System.Drawing.Size(106, 17);
            this.radioButtonNotepad.TabIndex = 2;
            this.radioButtonNotepad.TabStop = true;
            this.radioButtonNotepad.Tag = "1";
            this.radioButtonNotepad.Text = "Send to Notepad";
            this.radioButtonNotepad.UseVisualStyleBackColor = true;
            // 
            // radioButtonPrinter
            // 
            this.radioButtonPrinter.AutoSize = true;
            this.radioButtonPrinter.Location = new System.Drawing.Point(28, 20);
            this.radioButtonPrinter.Name = "radioButtonPrinter";
            this.radioButtonPrinter.Size = new System.Drawing.Size(95, 17);
            this.radioButtonPrinter.TabIndex = 1;
            this.radioButtonPrinter.Tag = "0";
            this.radioButtonPrinter.Text = "Send to Printer";
            this.radioButtonPrinter.UseVisualStyleBackColor = true;
            // 
            // labelRetrieving
            // 
            this.labelRetrieving.AutoSize = true;
            this.labelRetrieving.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelRetrieving.ForeColor = System.Drawing.SystemColors.Highlight;
            this.labelRetrieving.Location = new System.Drawing.Point(247, 309);
            this.labelRetrieving.Name = "labelRetrieving";
            this.labelRetrieving.Size = new System.Drawing.Size(108, 13);
            this.labelRetrieving.TabIndex = 8;
            this.labelRetrieving.Text = "Retrieving Data...";
            this.labelRetrieving.Visible = false;
            // 
            // progressPictureBox
            // 
            this.progressPictureBox.Image = global::ELVELIA.Properties.Resources.Spinner;
            this.progressPictureBox.Location = new System.Drawing.Point(219, 305);
            this.progressPictureBox.Name = "progressPictureBox";
            this.progressPictureBox.Size = new System.Drawing.Size(20, 20);
            this.progressPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.progressPictureBox.TabIndex = 9;
            this.progressPictureBox.TabStop = false;
            this.progressPictureBox.Visible = false;
            // 
            // buttonOK
            // 
            this.buttonOK.Enabled = false;
            this.buttonOK.Location = new System.Drawing.Point(186, 262);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 10;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(324, 262);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 11;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // comboBoxPrinterInfos
            // 
            this.comboBoxPrinterInfos.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxPrinterInfos.FormattingEnabled = true;
            this.comboBoxPrinterInfos.Location = new System.Drawing.Point(166, 29);
            this.comboBoxPrinterInfos.Name = "comboBoxPrinterInfos";
            this.comboBoxPrinterInfos.Size = new System.Drawing.Size(258, 21);
            this.comboBoxPrinterInfos.Sorted = true;
            this.comboBoxPrinterInfos.TabIndex = 12;
            this.comboBoxPrinterInfos.Tag = "0";
            // 
            // labelSelectPrinter
            // 
            this.labelSelectPrinter.AutoSize = true;
            this.labelSelectPrinter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelSelectPrinter.ForeColor = System.Drawing.SystemColors.Highlight;
            this.labelSelectPrinter.Location = new System.Drawing.Point(247, 9);
            this.labelSelectPrinter.Name = "labelSelectPrinter";
            this.labelSelectPrinter.Size = new System.Drawing.Size(88, 13);
            this.labelSelectPrinter.TabIndex = 13;
            this.labelSelectPrinter.Text = "Select Printer:";
            // 
            // Form5
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(571, 351);
            this.Controls.Add(this.labelSelectPrinter);
            this.Controls.Add(this.comboBoxPrinterInfos);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.progressPictureBox);
            this.Controls.Add(this.labelRetrieving);
            this.Controls.Add(this.groupBoxOutput);
            this.Controls.Add(this.groupBoxLogType);
            this.Controls.Add(this.label_EndDate);
            this.Controls.Add(this.label_StartDate);
            this.Controls.Add(this.endDatePicker);
            this.Controls.Add(this.startDatePicker);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form5";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Print Cost Center: Simple Report";
            this.groupBoxLogType.ResumeLayout(false);
            this.groupBoxLogType.PerformLayout();
            this.groupBoxOutput.ResumeLayout(false);
            this.groupBoxOutput.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.progressPictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
