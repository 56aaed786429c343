namespace SetupBradelix
{
    partial class frmAplikace
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox picLogo;
        private System.Windows.Forms.Label lblVerze;
        private System.Windows.Forms.Label lblJazyk;
        private System.Windows.Forms.ComboBox cmbJazyk;
        private System.Windows.Forms.Label lblAdresar;
        private System.Windows.Forms.TextBox txtAdresar;
        private System.Windows.Forms.Button btnProchazet;
        private System.Windows.Forms.Button btnInstalovat;
        private System.Windows.Forms.Button btnOdinstalovat;
        private System.Windows.Forms.Button btnZrusit;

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
            this.picLogo = new System.Windows.Forms.PictureBox();
            this.lblVerze = new System.Windows.Forms.Label();
            this.lblJazyk = new System.Windows.Forms.Label();
            this.cmbJazyk = new System.Windows.Forms.ComboBox();
            this.lblAdresar = new System.Windows.Forms.Label();
            this.txtAdresar = new System.Windows.Forms.TextBox();
            this.btnProchazet = new System.Windows.Forms.Button();
            this.btnInstalovat = new System.Windows.Forms.Button();
            this.btnOdinstalovat = new System.Windows.Forms.Button();
            this.btnZrusit = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).BeginInit();
            this.SuspendLayout();
            // 
            // picLogo
            // 
            this.picLogo.Image = global::SetupBradelix.Properties.Resources.logo1;
            this.picLogo.Location = new System.Drawing.Point(12, 12);
            this.picLogo.Name = "picLogo";
            this.picLogo.Size = new System.Drawing.Size(420, 80);
            this.picLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picLogo.TabIndex = 0;
            this.picLogo.TabStop = false;
            // 
            // lblVerze
            // 
            this.lblVerze.Location = new System.Drawing.Point(12, 98);
            this.lblVerze.Name = "lblVerze";
            this.lblVerze.Size = new System.Drawing.Size(420, 20);
            this.lblVerze.TabIndex = 1;
            this.lblVerze.Text = "Verze";
            this.lblVerze.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblJazyk
            // 
            this.lblJazyk.Location = new System.Drawing.Point(12, 128);
            this.lblJazyk.Name = "lblJazyk";
            this.lblJazyk.Size = new System.Drawing.Size(130, 21);
            this.lblJazyk.TabIndex = 2;
            this.lblJazyk.Text = "Jazyk:";
            this.lblJazyk.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cmbJazyk
            // 
            this.cmbJazyk.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbJazyk.Location = new System.Drawing.Point(148, 128);
            this.cmbJazyk.Name = "cmbJazyk";
            this.cmbJazyk.Size = new System.Drawing.Size(284, 21);
            this.cmbJazyk.TabIndex = 3;
            this.cmbJazyk.SelectedIndexChanged += new System.EventHandler(this.cmbJazyk_SelectedIndexChanged);
            // 
            // lblAdresar
            // 
            this.lblAdresar.Location = new System.Drawing.Point(12, 160);
            this.lblAdresar.Name = "lblAdresar";
            this.lblAdresar.Size = new System.Drawing.Size(420, 20);
            this.lblAdresar.TabIndex = 4;
            this.lblAdresar.Text = "Instalovat do složky:";
            // 
            // txtAdresar
            // 
            this.txtAdresar.Location = new System.Drawing.Point(12, 183);
            this.txtAdresar.Name = "txtAdresar";
            this.txtAdresar.Size = new System.Drawing.Size(322, 20);
            this.txtAdresar.TabIndex = 5;
            // 
            // btnProchazet
            // 
            this.btnProchazet.Location = new System.Drawing.Point(340, 181);
            this.btnProchazet.Name = "btnProchazet";
            this.btnProchazet.Size = new System.Drawing.Size(92, 24);
            this.btnProchazet.TabIndex = 6;
            this.btnProchazet.Text = "Procházet...";
            this.btnProchazet.UseVisualStyleBackColor = true;
            this.btnProchazet.Click += new System.EventHandler(this.btnProchazet_Click);
            // 
            // btnInstalovat
            // 
            this.btnInstalovat.Location = new System.Drawing.Point(12, 222);
            this.btnInstalovat.Name = "btnInstalovat";
            this.btnInstalovat.Size = new System.Drawing.Size(130, 28);
            this.btnInstalovat.TabIndex = 7;
            this.btnInstalovat.Text = "Instalovat";
            this.btnInstalovat.UseVisualStyleBackColor = true;
            this.btnInstalovat.Click += new System.EventHandler(this.btnInstalovat_Click);
            // 
            // btnOdinstalovat
            // 
            this.btnOdinstalovat.Location = new System.Drawing.Point(148, 222);
            this.btnOdinstalovat.Name = "btnOdinstalovat";
            this.btnOdinstalovat.Size = new System.Drawing.Size(130, 28);
            this.btnOdinstalovat.TabIndex = 8;
            this.btnOdinstalovat.Text = "Odinstalovat";
            this.btnOdinstalovat.UseVisualStyleBackColor = true;
            this.btnOdinstalovat.Click += new System.EventHandler(this.btnOdinstalovat_Click);
            // 
            // btnZrusit
            // 
            this.btnZrusit.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnZrusit.Location = new System.Drawing.Point(332, 222);
            this.btnZrusit.Name = "btnZrusit";
            this.btnZrusit.Size = new System.Drawing.Size(100, 28);
            this.btnZrusit.TabIndex = 9;
            this.btnZrusit.Text = "Zrušit";
            this.btnZrusit.UseVisualStyleBackColor = true;
            this.btnZrusit.Click += new System.EventHandler(this.btnZrusit_Click);
            // 
            // frmAplikace
            // 
            this.AcceptButton = this.btnInstalovat;
            this.CancelButton = this.btnZrusit;
            this.ClientSize = new System.Drawing.Size(444, 262);
            this.Controls.Add(this.picLogo);
            this.Controls.Add(this.lblVerze);
            this.Controls.Add(this.lblJazyk);
            this.Controls.Add(this.cmbJazyk);
            this.Controls.Add(this.lblAdresar);
            this.Controls.Add(this.txtAdresar);
            this.Controls.Add(this.btnProchazet);
            this.Controls.Add(this.btnInstalovat);
            this.Controls.Add(this.btnOdinstalovat);
            this.Controls.Add(this.btnZrusit);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = global::SetupBradelix.Properties.Resources.ikona_lorberia;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAplikace";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Bradelix KISS®™";
            ((System.ComponentModel.ISupportInitialize)(this.picLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
