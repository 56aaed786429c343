namespace bradelix
{
    partial class frmVlastnosti
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblNazev;
        private System.Windows.Forms.TextBox txtNazev;
        private System.Windows.Forms.Label lblProjektant;
        private System.Windows.Forms.TextBox txtProjektant;
        private System.Windows.Forms.Label lblVedProjektu;
        private System.Windows.Forms.TextBox txtVedProjektu;
        private System.Windows.Forms.Label lblZakaznik;
        private System.Windows.Forms.TextBox txtZakaznik;
        private System.Windows.Forms.Label lblPoznamka;
        private System.Windows.Forms.TextBox txtPoznamka;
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
            this.lblNazev = new System.Windows.Forms.Label();
            this.txtNazev = new System.Windows.Forms.TextBox();
            this.lblProjektant = new System.Windows.Forms.Label();
            this.txtProjektant = new System.Windows.Forms.TextBox();
            this.lblVedProjektu = new System.Windows.Forms.Label();
            this.txtVedProjektu = new System.Windows.Forms.TextBox();
            this.lblZakaznik = new System.Windows.Forms.Label();
            this.txtZakaznik = new System.Windows.Forms.TextBox();
            this.lblPoznamka = new System.Windows.Forms.Label();
            this.txtPoznamka = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblNazev
            // 
            this.lblNazev.Location = new System.Drawing.Point(3, 12);
            this.lblNazev.Name = "lblNazev";
            this.lblNazev.Size = new System.Drawing.Size(143, 23);
            this.lblNazev.TabIndex = 0;
            this.lblNazev.Text = "Název:";
            this.lblNazev.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtNazev
            // 
            this.txtNazev.Location = new System.Drawing.Point(152, 14);
            this.txtNazev.Name = "txtNazev";
            this.txtNazev.Size = new System.Drawing.Size(314, 20);
            this.txtNazev.TabIndex = 1;
            // 
            // lblProjektant
            // 
            this.lblProjektant.Location = new System.Drawing.Point(3, 41);
            this.lblProjektant.Name = "lblProjektant";
            this.lblProjektant.Size = new System.Drawing.Size(143, 23);
            this.lblProjektant.TabIndex = 2;
            this.lblProjektant.Text = "Projektant:";
            this.lblProjektant.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtProjektant
            // 
            this.txtProjektant.Location = new System.Drawing.Point(152, 43);
            this.txtProjektant.Name = "txtProjektant";
            this.txtProjektant.Size = new System.Drawing.Size(314, 20);
            this.txtProjektant.TabIndex = 3;
            // 
            // lblVedProjektu
            // 
            this.lblVedProjektu.Location = new System.Drawing.Point(3, 70);
            this.lblVedProjektu.Name = "lblVedProjektu";
            this.lblVedProjektu.Size = new System.Drawing.Size(143, 23);
            this.lblVedProjektu.TabIndex = 4;
            this.lblVedProjektu.Text = "Vedoucí projektu:";
            this.lblVedProjektu.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtVedProjektu
            // 
            this.txtVedProjektu.Location = new System.Drawing.Point(152, 72);
            this.txtVedProjektu.Name = "txtVedProjektu";
            this.txtVedProjektu.Size = new System.Drawing.Size(314, 20);
            this.txtVedProjektu.TabIndex = 5;
            // 
            // lblZakaznik
            // 
            this.lblZakaznik.Location = new System.Drawing.Point(3, 99);
            this.lblZakaznik.Name = "lblZakaznik";
            this.lblZakaznik.Size = new System.Drawing.Size(143, 23);
            this.lblZakaznik.TabIndex = 6;
            this.lblZakaznik.Text = "Zákazník:";
            this.lblZakaznik.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtZakaznik
            // 
            this.txtZakaznik.Location = new System.Drawing.Point(152, 101);
            this.txtZakaznik.Name = "txtZakaznik";
            this.txtZakaznik.Size = new System.Drawing.Size(314, 20);
            this.txtZakaznik.TabIndex = 7;
            // 
            // lblPoznamka
            // 
            this.lblPoznamka.Location = new System.Drawing.Point(3, 128);
            this.lblPoznamka.Name = "lblPoznamka";
            this.lblPoznamka.Size = new System.Drawing.Size(143, 23);
            this.lblPoznamka.TabIndex = 8;
            this.lblPoznamka.Text = "Poznámka:";
            this.lblPoznamka.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtPoznamka
            // 
            this.txtPoznamka.Location = new System.Drawing.Point(152, 130);
            this.txtPoznamka.Name = "txtPoznamka";
            this.txtPoznamka.Size = new System.Drawing.Size(314, 80);
            this.txtPoznamka.TabIndex = 9;
            this.txtPoznamka.Multiline = true;
            this.txtPoznamka.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(310, 225);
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
            this.btnCancel.Location = new System.Drawing.Point(391, 225);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 11;
            this.btnCancel.Text = "Storno";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // frmVlastnosti
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(475, 260);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtPoznamka);
            this.Controls.Add(this.lblPoznamka);
            this.Controls.Add(this.txtZakaznik);
            this.Controls.Add(this.lblZakaznik);
            this.Controls.Add(this.txtVedProjektu);
            this.Controls.Add(this.lblVedProjektu);
            this.Controls.Add(this.txtProjektant);
            this.Controls.Add(this.lblProjektant);
            this.Controls.Add(this.txtNazev);
            this.Controls.Add(this.lblNazev);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmVlastnosti";
            this.Text = "frmVlastnosti";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmVlastnosti_FormClosing);
            this.Load += new System.EventHandler(this.frmVlastnosti_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
