namespace evriVan
{
    partial class uiUzivVstupDescr
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uiUzivVstupDescr));
            this.lblNadpis = new System.Windows.Forms.Label();
            this.lblNadpis1 = new System.Windows.Forms.Label();
            this.lblNadpis2 = new System.Windows.Forms.Label();
            this.lblNadpis3 = new System.Windows.Forms.Label();
            this.lblChyba1 = new System.Windows.Forms.Label();
            this.pnlNapoveda = new System.Windows.Forms.Panel();
            this.btnNapoveda = new System.Windows.Forms.Button();
            this.pnlNapoveda.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblNadpis
            // 
            this.lblNadpis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblNadpis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblNadpis.Location = new System.Drawing.Point(0, 2);
            this.lblNadpis.Name = "lblNadpis";
            this.lblNadpis.Size = new System.Drawing.Size(433, 25);
            this.lblNadpis.TabIndex = 0;
            this.lblNadpis.Text = "nadpis";
            this.lblNadpis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblNadpis.Click += new System.EventHandler(this.lblNadpis_Click);
            // 
            // lblNadpis1
            // 
            this.lblNadpis1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblNadpis1.Location = new System.Drawing.Point(370, 0);
            this.lblNadpis1.Name = "lblNadpis1";
            this.lblNadpis1.Size = new System.Drawing.Size(48, 24);
            this.lblNadpis1.TabIndex = 1;
            this.lblNadpis1.Text = "nad";
            this.lblNadpis1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblNadpis1.Visible = false;
            // 
            // lblNadpis2
            // 
            this.lblNadpis2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblNadpis2.Location = new System.Drawing.Point(208, 4);
            this.lblNadpis2.Name = "lblNadpis2";
            this.lblNadpis2.Size = new System.Drawing.Size(48, 24);
            this.lblNadpis2.TabIndex = 2;
            this.lblNadpis2.Text = "nad";
            this.lblNadpis2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblNadpis2.Visible = false;
            // 
            // lblNadpis3
            // 
            this.lblNadpis3.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblNadpis3.Location = new System.Drawing.Point(262, -2);
            this.lblNadpis3.Name = "lblNadpis3";
            this.lblNadpis3.Size = new System.Drawing.Size(48, 24);
            this.lblNadpis3.TabIndex = 3;
            this.lblNadpis3.Text = "nad";
            this.lblNadpis3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblNadpis3.Visible = false;
            // 
            // lblChyba1
            // 
            this.lblChyba1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblChyba1.ForeColor = System.Drawing.Color.Red;
            this.lblChyba1.Location = new System.Drawing.Point(316, 0);
            this.lblChyba1.Name = "lblChyba1";
            this.lblChyba1.Size = new System.Drawing.Size(48, 24);
            this.lblChyba1.TabIndex = 4;
            this.lblChyba1.Text = "nad";
            this.lblChyba1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblChyba1.Visible = false;
            // 
            // pnlNapoveda
            // 
            this.pnlNapoveda.Controls.Add(this.btnNapoveda);
            this.pnlNapoveda.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlNapoveda.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.pnlNapoveda.Location = new System.Drawing.Point(433, 2);
            this.pnlNapoveda.Margin = new System.Windows.Forms.Padding(0);
            this.pnlNapoveda.MaximumSize = new System.Drawing.Size(26, 25);
            this.pnlNapoveda.Name = "pnlNapoveda";
            this.pnlNapoveda.Size = new System.Drawing.Size(26, 25);
            this.pnlNapoveda.TabIndex = 8;
            // 
            // btnNapoveda
            // 
            this.btnNapoveda.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.btnNapoveda.Image = ((System.Drawing.Image)(resources.GetObject("btnNapoveda.Image")));
            this.btnNapoveda.Location = new System.Drawing.Point(0, 0);
            this.btnNapoveda.MaximumSize = new System.Drawing.Size(24, 23);
            this.btnNapoveda.Name = "btnNapoveda";
            this.btnNapoveda.Size = new System.Drawing.Size(24, 23);
            this.btnNapoveda.TabIndex = 0;
            this.btnNapoveda.UseVisualStyleBackColor = true;
            this.btnNapoveda.Click += new System.EventHandler(this.btnNapoveda_Click);
            // 
            // uiUzivVstupDescr
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblChyba1);
            this.Controls.Add(this.lblNadpis3);
            this.Controls.Add(this.lblNadpis2);
            this.Controls.Add(this.lblNadpis1);
            this.Controls.Add(this.lblNadpis);
            this.Controls.Add(this.pnlNapoveda);
            this.Name = "uiUzivVstupDescr";
            this.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.pnlNapoveda.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblNadpis;
        private System.Windows.Forms.Label lblNadpis1;
        private System.Windows.Forms.Label lblNadpis2;
        private System.Windows.Forms.Label lblNadpis3;
        private System.Windows.Forms.Label lblChyba1;
        private System.Windows.Forms.Panel pnlNapoveda;
        private System.Windows.Forms.Button btnNapoveda;
    }
}
