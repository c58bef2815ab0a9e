namespace TalsaNo
{
    partial class frmEULA
    {
        private System.ComponentModel.IContainer components = null;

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
            this.txtAgreement = new System.Windows.Forms.TextBox();
            this.cmdAccept = new System.Windows.Forms.Button();
            this.cmdDecline = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtAgreement
            // 
            this.txtAgreement.Location = new System.Drawing.Point(12, 12);
            this.txtAgreement.Multiline = true;
            this.txtAgreement.Name = "txtAgreement";
            this.txtAgreement.ReadOnly = true;
            this.txtAgreement.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtAgreement.Size = new System.Drawing.Size(460, 200);
            this.txtAgreement.TabIndex = 2;
            this.txtAgreement.Text = "TalsaNo licence agreement\r\n\r\n" +
                "TalsaNo is provided as is, without warranty of any kind. You use it at your own risk.\r\n\r\n" +
                "TalsaNo runs PowerShell commands against your cloud site with the credentials you give it. " +
                "Those commands can change the site: maintenance mode, power state, applications and user sessions. " +
                "You are responsible for every change made with it.\r\n\r\n" +
                "The authors are not liable for any loss or damage that comes from using TalsaNo.\r\n\r\n" +
                "Click Accept to agree and go on, or Decline to close the program.";
            // 
            // cmdAccept
            // 
            this.cmdAccept.Location = new System.Drawing.Point(316, 224);
            this.cmdAccept.Name = "cmdAccept";
            this.cmdAccept.Size = new System.Drawing.Size(75, 23);
            this.cmdAccept.TabIndex = 0;
            this.cmdAccept.Text = "Accept";
            this.cmdAccept.UseVisualStyleBackColor = true;
            this.cmdAccept.Click += new System.EventHandler(this.cmdAccept_Click);
            // 
            // cmdDecline
            // 
            this.cmdDecline.Location = new System.Drawing.Point(397, 224);
            this.cmdDecline.Name = "cmdDecline";
            this.cmdDecline.Size = new System.Drawing.Size(75, 23);
            this.cmdDecline.TabIndex = 1;
            this.cmdDecline.Text = "Decline";
            this.cmdDecline.UseVisualStyleBackColor = true;
            this.cmdDecline.Click += new System.EventHandler(this.cmdDecline_Click);
            // 
            // frmEULA
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 259);
            this.Controls.Add(this.cmdDecline);
            this.Controls.Add(this.cmdAccept);
            this.Controls.Add(this.txtAgreement);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmEULA";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TalsaNo - Licence Agreement";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmEULA_FormClosed);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.TextBox txtAgreement;
        private System.Windows.Forms.Button cmdAccept;
        private System.Windows.Forms.Button cmdDecline;
    }
}
