namespace bradelix
{
    partial class frmNastaveni
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblTlak;
        private System.Windows.Forms.ComboBox cmbTlak;
        private System.Windows.Forms.Label lblPrutok;
        private System.Windows.Forms.ComboBox cmbPrutok;
        private System.Windows.Forms.Label lblRychlost;
        private System.Windows.Forms.ComboBox cmbRychlost;
        private System.Windows.Forms.Label lblPlocha;
        private System.Windows.Forms.ComboBox cmbPlocha;
        private System.Windows.Forms.Label lblHmotnost;
        private System.Windows.Forms.ComboBox cmbHmotnost;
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
            this.lblTlak = new System.Windows.Forms.Label();
            this.cmbTlak = new System.Windows.Forms.ComboBox();
            this.lblPrutok = new System.Windows.Forms.Label();
            this.cmbPrutok = new System.Windows.Forms.ComboBox();
            this.lblRychlost = new System.Windows.Forms.Label();
            this.cmbRychlost = new System.Windows.Forms.ComboBox();
            this.lblPlocha = new System.Windows.Forms.Label();
            this.cmbPlocha = new System.Windows.Forms.ComboBox();
            this.lblHmotnost = new System.Windows.Forms.Label();
            this.cmbHmotnost = new System.Windows.Forms.ComboBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblTlak
            // 
            this.lblTlak.Location = new System.Drawing.Point(3, 12);
            this.lblTlak.Name = "lblTlak";
            this.lblTlak.Size = new System.Drawing.Size(143, 23);
            this.lblTlak.TabIndex = 0;
            this.lblTlak.Text = "Tlak:";
            this.lblTlak.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbTlak
            // 
            this.cmbTlak.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTlak.Location = new System.Drawing.Point(152, 14);
            this.cmbTlak.Name = "cmbTlak";
            this.cmbTlak.Size = new System.Drawing.Size(120, 20);
            this.cmbTlak.TabIndex = 1;
            // 
            // lblPrutok
            // 
            this.lblPrutok.Location = new System.Drawing.Point(3, 41);
            this.lblPrutok.Name = "lblPrutok";
            this.lblPrutok.Size = new System.Drawing.Size(143, 23);
            this.lblPrutok.TabIndex = 2;
            this.lblPrutok.Text = "Průtok:";
            this.lblPrutok.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbPrutok
            // 
            this.cmbPrutok.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPrutok.Location = new System.Drawing.Point(152, 43);
            this.cmbPrutok.Name = "cmbPrutok";
            this.cmbPrutok.Size = new System.Drawing.Size(120, 20);
            this.cmbPrutok.TabIndex = 3;
            // 
            // lblRychlost
            // 
            this.lblRychlost.Location = new System.Drawing.Point(3, 70);
            this.lblRychlost.Name = "lblRychlost";
            this.lblRychlost.Size = new System.Drawing.Size(143, 23);
            this.lblRychlost.TabIndex = 4;
            this.lblRychlost.Text = "Rychlost:";
            this.lblRychlost.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbRychlost
            // 
            this.cmbRychlost.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRychlost.Location = new System.Drawing.Point(152, 72);
            this.cmbRychlost.Name = "cmbRychlost";
            this.cmbRychlost.Size = new System.Drawing.Size(120, 20);
            this.cmbRychlost.TabIndex = 5;
            // 
            // lblPlocha
            // 
            this.lblPlocha.Location = new System.Drawing.Point(3, 99);
            this.lblPlocha.Name = "lblPlocha";
            this.lblPlocha.Size = new System.Drawing.Size(143, 23);
            this.lblPlocha.TabIndex = 6;
            this.lblPlocha.Text = "Plocha:";
            this.lblPlocha.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbPlocha
            // 
            this.cmbPlocha.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPlocha.Location = new System.Drawing.Point(152, 101);
            this.cmbPlocha.Name = "cmbPlocha";
            this.cmbPlocha.Size = new System.Drawing.Size(120, 20);
            this.cmbPlocha.TabIndex = 7;
            // 
            // lblHmotnost
            // 
            this.lblHmotnost.Location = new System.Drawing.Point(3, 128);
            this.lblHmotnost.Name = "lblHmotnost";
            this.lblHmotnost.Size = new System.Drawing.Size(143, 23);
            this.lblHmotnost.TabIndex = 8;
            this.lblHmotnost.Text = "Hmotnost:";
            this.lblHmotnost.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cmbHmotnost
            // 
            this.cmbHmotnost.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbHmotnost.Location = new System.Drawing.Point(152, 130);
            this.cmbHmotnost.Name = "cmbHmotnost";
            this.cmbHmotnost.Size = new System.Drawing.Size(120, 20);
            this.cmbHmotnost.TabIndex = 9;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(116, 165);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 10;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(197, 165);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "Storno";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmNastaveni
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(284, 200);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.cmbHmotnost);
            this.Controls.Add(this.lblHmotnost);
            this.Controls.Add(this.cmbPlocha);
            this.Controls.Add(this.lblPlocha);
            this.Controls.Add(this.cmbRychlost);
            this.Controls.Add(this.lblRychlost);
            this.Controls.Add(this.cmbPrutok);
            this.Controls.Add(this.lblPrutok);
            this.Controls.Add(this.cmbTlak);
            this.Controls.Add(this.lblTlak);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmNastaveni";
            this.Text = "frmNastaveni";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmNastaveni_FormClosing);
            this.Load += new System.EventHandler(this.frmNastaveni_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
