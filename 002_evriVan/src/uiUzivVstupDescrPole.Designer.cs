namespace evriVan
{
    partial class uiUzivVstupDescrPole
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uiUzivVstupDescrPole));
            this.lblNadpis = new System.Windows.Forms.Label();
            this.pnlJednotky = new System.Windows.Forms.Panel();
            this.lblJedn = new System.Windows.Forms.Label();
            this.pnlHodnoty = new System.Windows.Forms.Panel();
            this.tlpHodnoty = new System.Windows.Forms.TableLayoutPanel();
            this.pnlNapoveda = new System.Windows.Forms.Panel();
            this.btnNapoveda = new System.Windows.Forms.Button();
            this.pnlJednotky.SuspendLayout();
            this.pnlHodnoty.SuspendLayout();
            this.pnlNapoveda.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblNadpis
            // 
            this.lblNadpis.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblNadpis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblNadpis.Location = new System.Drawing.Point(0, 0);
            this.lblNadpis.Name = "lblNadpis";
            this.lblNadpis.Size = new System.Drawing.Size(222, 27);
            this.lblNadpis.TabIndex = 0;
            this.lblNadpis.Text = "nadpis\r\n testjg";
            this.lblNadpis.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblNadpis.Click += new System.EventHandler(this.control_Click);
            // 
            // pnlJednotky
            // 
            this.pnlJednotky.Controls.Add(this.lblJedn);
            this.pnlJednotky.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlJednotky.Location = new System.Drawing.Point(246, 0);
            this.pnlJednotky.Name = "pnlJednotky";
            this.pnlJednotky.Size = new System.Drawing.Size(80, 27);
            this.pnlJednotky.TabIndex = 1;
            // 
            // lblJedn
            // 
            this.lblJedn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblJedn.Location = new System.Drawing.Point(0, 0);
            this.lblJedn.Name = "lblJedn";
            this.lblJedn.Size = new System.Drawing.Size(80, 27);
            this.lblJedn.TabIndex = 1;
            this.lblJedn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblJedn.Click += new System.EventHandler(this.control_Click);
            // 
            // pnlHodnoty
            // 
            this.pnlHodnoty.Controls.Add(this.tlpHodnoty);
            this.pnlHodnoty.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlHodnoty.Location = new System.Drawing.Point(326, 0);
            this.pnlHodnoty.MinimumSize = new System.Drawing.Size(40, 0);
            this.pnlHodnoty.Name = "pnlHodnoty";
            this.pnlHodnoty.Size = new System.Drawing.Size(133, 27);
            this.pnlHodnoty.TabIndex = 2;
            this.pnlHodnoty.Click += new System.EventHandler(this.control_Click);
            // 
            // tlpHodnoty
            // 
            this.tlpHodnoty.ColumnCount = 3;
            this.tlpHodnoty.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tlpHodnoty.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tlpHodnoty.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tlpHodnoty.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpHodnoty.Location = new System.Drawing.Point(0, 0);
            this.tlpHodnoty.Name = "tlpHodnoty";
            this.tlpHodnoty.RowCount = 1;
            this.tlpHodnoty.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpHodnoty.Size = new System.Drawing.Size(133, 27);
            this.tlpHodnoty.TabIndex = 4;
            // 
            // pnlNapoveda
            // 
            this.pnlNapoveda.Controls.Add(this.btnNapoveda);
            this.pnlNapoveda.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlNapoveda.Location = new System.Drawing.Point(222, 0);
            this.pnlNapoveda.Margin = new System.Windows.Forms.Padding(0);
            this.pnlNapoveda.Name = "pnlNapoveda";
            this.pnlNapoveda.Size = new System.Drawing.Size(24, 27);
            this.pnlNapoveda.TabIndex = 5;
            // 
            // btnNapoveda
            // 
            this.btnNapoveda.Image = ((System.Drawing.Image)(resources.GetObject("btnNapoveda.Image")));
            this.btnNapoveda.Location = new System.Drawing.Point(0, 2);
            this.btnNapoveda.Name = "btnNapoveda";
            this.btnNapoveda.Size = new System.Drawing.Size(24, 23);
            this.btnNapoveda.TabIndex = 0;
            this.btnNapoveda.UseVisualStyleBackColor = true;
            this.btnNapoveda.Click += new System.EventHandler(this.btnNapoveda_Click);
            // 
            // uiUzivVstupDescrPole
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlHodnoty);
            this.Controls.Add(this.pnlJednotky);
            this.Controls.Add(this.pnlNapoveda);
            this.Controls.Add(this.lblNadpis);
            this.Name = "uiUzivVstupDescrPole";
            this.pnlJednotky.ResumeLayout(false);
            this.pnlHodnoty.ResumeLayout(false);
            this.pnlNapoveda.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblNadpis;
        private System.Windows.Forms.Panel pnlJednotky;
        private System.Windows.Forms.Label lblJedn;
        private System.Windows.Forms.Panel pnlHodnoty;
        private System.Windows.Forms.Panel pnlNapoveda;
        private System.Windows.Forms.Button btnNapoveda;
        private System.Windows.Forms.TableLayoutPanel tlpHodnoty;
    }
}
