namespace bradelix
{
    partial class frmLogUdaje
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblEmail;
        private System.Windows.Forms.Label lblJmeno;
        private System.Windows.Forms.Label lblFirma;
        private System.Windows.Forms.TextBox txtEmail;
        private System.Windows.Forms.TextBox txtJmeno;
        private System.Windows.Forms.TextBox txtFirma;
        private System.Windows.Forms.CheckBox chkStudent;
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
            this.lblEmail = new System.Windows.Forms.Label();
            this.lblJmeno = new System.Windows.Forms.Label();
            this.lblFirma = new System.Windows.Forms.Label();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.txtJmeno = new System.Windows.Forms.TextBox();
            this.txtFirma = new System.Windows.Forms.TextBox();
            this.chkStudent = new System.Windows.Forms.CheckBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblEmail
            // 
            this.lblEmail.Location = new System.Drawing.Point(3, 12);
            this.lblEmail.Name = "lblEmail";
            this.lblEmail.Size = new System.Drawing.Size(143, 23);
            this.lblEmail.TabIndex = 0;
            this.lblEmail.Text = "E-mail:";
            this.lblEmail.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblJmeno
            // 
            this.lblJmeno.Location = new System.Drawing.Point(3, 41);
            this.lblJmeno.Name = "lblJmeno";
            this.lblJmeno.Size = new System.Drawing.Size(143, 23);
            this.lblJmeno.TabIndex = 2;
            this.lblJmeno.Text = "Jméno:";
            this.lblJmeno.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblFirma
            // 
            this.lblFirma.Location = new System.Drawing.Point(3, 70);
            this.lblFirma.Name = "lblFirma";
            this.lblFirma.Size = new System.Drawing.Size(143, 23);
            this.lblFirma.TabIndex = 4;
            this.lblFirma.Text = "Firma:";
            this.lblFirma.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtEmail
            // 
            this.txtEmail.Location = new System.Drawing.Point(152, 14);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(314, 20);
            this.txtEmail.TabIndex = 1;
            // 
            // txtJmeno
            // 
            this.txtJmeno.Location = new System.Drawing.Point(152, 43);
            this.txtJmeno.Name = "txtJmeno";
            this.txtJmeno.Size = new System.Drawing.Size(314, 20);
            this.txtJmeno.TabIndex = 3;
            // 
            // txtFirma
            // 
            this.txtFirma.Location = new System.Drawing.Point(152, 72);
            this.txtFirma.Name = "txtFirma";
            this.txtFirma.Size = new System.Drawing.Size(314, 20);
            this.txtFirma.TabIndex = 5;
            // 
            // chkStudent
            // 
            this.chkStudent.Location = new System.Drawing.Point(152, 98);
            this.chkStudent.Name = "chkStudent";
            this.chkStudent.Size = new System.Drawing.Size(314, 24);
            this.chkStudent.TabIndex = 6;
            this.chkStudent.Text = "Student";
            this.chkStudent.UseVisualStyleBackColor = true;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(310, 132);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 7;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(391, 132);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 8;
            this.btnCancel.Text = "Storno";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmLogUdaje
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(475, 167);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.chkStudent);
            this.Controls.Add(this.txtFirma);
            this.Controls.Add(this.txtJmeno);
            this.Controls.Add(this.txtEmail);
            this.Controls.Add(this.lblFirma);
            this.Controls.Add(this.lblJmeno);
            this.Controls.Add(this.lblEmail);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmLogUdaje";
            this.Text = "frmLogUdaje";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmLogUdaje_FormClosing);
            this.Load += new System.EventHandler(this.frmLogUdaje_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
