namespace bradelix
{
    partial class frmZadaniKodu
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.Label lblKod;
        private System.Windows.Forms.TextBox txtKod;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;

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
            this.lblInfo = new System.Windows.Forms.Label();
            this.lblKod = new System.Windows.Forms.Label();
            this.txtKod = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.Location = new System.Drawing.Point(12, 9);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(454, 30);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = "Zadejte registrační kód.";
            // 
            // lblKod
            // 
            this.lblKod.Location = new System.Drawing.Point(3, 45);
            this.lblKod.Name = "lblKod";
            this.lblKod.Size = new System.Drawing.Size(143, 23);
            this.lblKod.TabIndex = 1;
            this.lblKod.Text = "Kód:";
            this.lblKod.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtKod
            // 
            this.txtKod.Location = new System.Drawing.Point(152, 47);
            this.txtKod.Name = "txtKod";
            this.txtKod.Size = new System.Drawing.Size(314, 20);
            this.txtKod.TabIndex = 2;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(310, 82);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(391, 82);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "Storno";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmZadaniKodu
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(475, 117);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtKod);
            this.Controls.Add(this.lblKod);
            this.Controls.Add(this.lblInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmZadaniKodu";
            this.Text = "frmZadaniKodu";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmZadaniKodu_FormClosing);
            this.Load += new System.EventHandler(this.frmZadaniKodu_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
