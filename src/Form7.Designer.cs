namespace ELVELIA
{
    partial class Form7
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label labelCustomer;
        private System.Windows.Forms.TextBox textBoxCustomer;
        private System.Windows.Forms.Label labelSNPrefix;
        private System.Windows.Forms.TextBox textBoxSNPrefix;
        private System.Windows.Forms.Label labelSN;
        private System.Windows.Forms.TextBox textBoxSN;
        private System.Windows.Forms.Label labelModel;
        private System.Windows.Forms.TextBox textBoxModel;
        private System.Windows.Forms.Button buttonOK;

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
            this.labelCustomer = new System.Windows.Forms.Label();
            this.textBoxCustomer = new System.Windows.Forms.TextBox();
            this.labelSNPrefix = new System.Windows.Forms.Label();
            this.textBoxSNPrefix = new System.Windows.Forms.TextBox();
            this.labelSN = new System.Windows.Forms.Label();
            this.textBoxSN = new System.Windows.Forms.TextBox();
            this.labelModel = new System.Windows.Forms.Label();
            this.textBoxModel = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelCustomer
            // 
            this.labelCustomer.AutoSize = true;
            this.labelCustomer.Location = new System.Drawing.Point(12, 18);
            this.labelCustomer.Name = "labelCustomer";
            this.labelCustomer.TabIndex = 0;
            this.labelCustomer.Text = "Customer:";
            // 
            // textBoxCustomer
            // 
            this.textBoxCustomer.Location = new System.Drawing.Point(130, 15);
            this.textBoxCustomer.Name = "textBoxCustomer";
            this.textBoxCustomer.Size = new System.Drawing.Size(200, 20);
            this.textBoxCustomer.TabIndex = 1;
            // 
            // labelSNPrefix
            // 
            this.labelSNPrefix.AutoSize = true;
            this.labelSNPrefix.Location = new System.Drawing.Point(12, 46);
            this.labelSNPrefix.Name = "labelSNPrefix";
            this.labelSNPrefix.TabIndex = 2;
            this.labelSNPrefix.Text = "Serial Number Prefix:";
            // 
            // textBoxSNPrefix
            // 
            this.textBoxSNPrefix.Location = new System.Drawing.Point(130, 43);
            this.textBoxSNPrefix.Name = "textBoxSNPrefix";
            this.textBoxSNPrefix.Size = new System.Drawing.Size(200, 20);
            this.textBoxSNPrefix.TabIndex = 3;
            // 
            // labelSN
            // 
            this.labelSN.AutoSize = true;
            this.labelSN.Location = new System.Drawing.Point(12, 74);
            this.labelSN.Name = "labelSN";
            this.labelSN.TabIndex = 4;
            this.labelSN.Text = "Serial Number:";
            // 
            // textBoxSN
            // 
            this.textBoxSN.Location = new System.Drawing.Point(130, 71);
            this.textBoxSN.Name = "textBoxSN";
            this.textBoxSN.Size = new System.Drawing.Size(200, 20);
            this.textBoxSN.TabIndex = 5;
            // 
            // labelModel
            // 
            this.labelModel.AutoSize = true;
            this.labelModel.Location = new System.Drawing.Point(12, 102);
            this.labelModel.Name = "labelModel";
            this.labelModel.TabIndex = 6;
            this.labelModel.Text = "Model:";
            // 
            // textBoxModel
            // 
            this.textBoxModel.Location = new System.Drawing.Point(130, 99);
            this.textBoxModel.Name = "textBoxModel";
            this.textBoxModel.Size = new System.Drawing.Size(200, 20);
            this.textBoxModel.TabIndex = 7;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(255, 128);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 8;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // Form7
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(344, 163);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.textBoxModel);
            this.Controls.Add(this.labelModel);
            this.Controls.Add(this.textBoxSN);
            this.Controls.Add(this.labelSN);
            this.Controls.Add(this.textBoxSNPrefix);
            this.Controls.Add(this.labelSNPrefix);
            this.Controls.Add(this.textBoxCustomer);
            this.Controls.Add(this.labelCustomer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form7";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Scan Log Details";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
