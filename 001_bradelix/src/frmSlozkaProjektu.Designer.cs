namespace bradelix
{
    partial class frmSlozkaProjektu
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblNazev;
        private System.Windows.Forms.Label lblPocetKusu;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TextBox txtNazev;
        private System.Windows.Forms.TextBox txtPocetKusu;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.RadioButton rbPoduroven;
        private System.Windows.Forms.Label lblUmisteni;
        private System.Windows.Forms.RadioButton rbStejnaUroven;
        private System.Windows.Forms.Label lblPozice;
        private System.Windows.Forms.TextBox txtPozice;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSlozkaProjektu));
            this.lblNazev = new System.Windows.Forms.Label();
            this.lblPocetKusu = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.txtNazev = new System.Windows.Forms.TextBox();
            this.txtPocetKusu = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.rbPoduroven = new System.Windows.Forms.RadioButton();
            this.lblUmisteni = new System.Windows.Forms.Label();
            this.rbStejnaUroven = new System.Windows.Forms.RadioButton();
            this.lblPozice = new System.Windows.Forms.Label();
            this.txtPozice = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lblNazev
            // 
            this.lblNazev.Location = new System.Drawing.Point(16, 41);
            this.lblNazev.Name = "lblNazev";
            this.lblNazev.Size = new System.Drawing.Size(130, 23);
            this.lblNazev.TabIndex = 0;
            this.lblNazev.Text = "Název:";
            this.lblNazev.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblPocetKusu
            // 
            this.lblPocetKusu.Location = new System.Drawing.Point(3, 71);
            this.lblPocetKusu.Name = "lblPocetKusu";
            this.lblPocetKusu.Size = new System.Drawing.Size(143, 23);
            this.lblPocetKusu.TabIndex = 1;
            this.lblPocetKusu.Text = "Pocet ks:";
            this.lblPocetKusu.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(310, 112);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 60;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // txtNazev
            // 
            this.txtNazev.Location = new System.Drawing.Point(152, 43);
            this.txtNazev.Name = "txtNazev";
            this.txtNazev.Size = new System.Drawing.Size(314, 20);
            this.txtNazev.TabIndex = 30;
            // 
            // txtPocetKusu
            // 
            this.txtPocetKusu.Location = new System.Drawing.Point(152, 73);
            this.txtPocetKusu.Name = "txtPocetKusu";
            this.txtPocetKusu.Size = new System.Drawing.Size(61, 20);
            this.txtPocetKusu.TabIndex = 40;
            this.txtPocetKusu.Leave += new System.EventHandler(this.txtPocetKusu_Leave);
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(391, 112);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 50;
            this.btnOK.Text = "ok";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // rbPoduroven
            // 
            this.rbPoduroven.Checked = true;
            this.rbPoduroven.Location = new System.Drawing.Point(152, 8);
            this.rbPoduroven.Name = "rbPoduroven";
            this.rbPoduroven.Size = new System.Drawing.Size(138, 24);
            this.rbPoduroven.TabIndex = 6;
            this.rbPoduroven.TabStop = true;
            this.rbPoduroven.Text = "nova uroven";
            this.rbPoduroven.UseVisualStyleBackColor = true;
            // 
            // lblUmisteni
            // 
            this.lblUmisteni.Location = new System.Drawing.Point(16, 9);
            this.lblUmisteni.Name = "lblUmisteni";
            this.lblUmisteni.Size = new System.Drawing.Size(130, 23);
            this.lblUmisteni.TabIndex = 7;
            this.lblUmisteni.Text = "umisteni";
            this.lblUmisteni.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // rbStejnaUroven
            // 
            this.rbStejnaUroven.Location = new System.Drawing.Point(296, 8);
            this.rbStejnaUroven.Name = "rbStejnaUroven";
            this.rbStejnaUroven.Size = new System.Drawing.Size(138, 24);
            this.rbStejnaUroven.TabIndex = 8;
            this.rbStejnaUroven.Text = "stejna uroven";
            this.rbStejnaUroven.UseVisualStyleBackColor = true;
            // 
            // lblPozice
            // 
            this.lblPozice.Location = new System.Drawing.Point(16, 9);
            this.lblPozice.Name = "lblPozice";
            this.lblPozice.Size = new System.Drawing.Size(130, 23);
            this.lblPozice.TabIndex = 9;
            this.lblPozice.Text = "Pozice v proj:";
            this.lblPozice.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtPozice
            // 
            this.txtPozice.Location = new System.Drawing.Point(152, 11);
            this.txtPozice.Name = "txtPozice";
            this.txtPozice.Size = new System.Drawing.Size(64, 20);
            this.txtPozice.TabIndex = 10;
            // 
            // frmSlozkaProjektu
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(475, 154);
            this.Controls.Add(this.txtPozice);
            this.Controls.Add(this.rbStejnaUroven);
            this.Controls.Add(this.rbPoduroven);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtPocetKusu);
            this.Controls.Add(this.txtNazev);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.lblPocetKusu);
            this.Controls.Add(this.lblNazev);
            this.Controls.Add(this.lblPozice);
            this.Controls.Add(this.lblUmisteni);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "frmSlozkaProjektu";
            this.Text = "frmSlozkaProjektu";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmSlozkaProjektu_FormClosing);
            this.Load += new System.EventHandler(this.frmSlozkaProjektu_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
