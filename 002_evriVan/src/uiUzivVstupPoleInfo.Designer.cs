namespace evriVan
{
    partial class uiUzivVstupPoleInfo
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uiUzivVstupInputPoleCisla));
            this.lblNadpis = new System.Windows.Forms.Label();
            this.pnlJednotky = new System.Windows.Forms.Panel();
            this.lblJedn = new System.Windows.Forms.Label();
            this.pnlHodnoty = new System.Windows.Forms.Panel();
            this.tlpHodnoty = new System.Windows.Forms.TableLayoutPanel();
            this.pnlNapoveda = new System.Windows.Forms.Panel();
            this.btnNapoveda = new System.Windows.Forms.Button();
            this.cmbJedn = new System.Windows.Forms.ComboBox();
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
            this.lblNadpis.Size = new System.Drawing.Size(219, 27);
            this.lblNadpis.TabIndex = 0;
            this.lblNadpis.Text = "nadpis";
            this.lblNadpis.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblNadpis.SizeChanged += new System.EventHandler(this.lblNadpis_SizeChanged);
            this.lblNadpis.TextChanged += new System.EventHandler(this.lblNadpis_TextChanged);
            this.lblNadpis.Click += new System.EventHandler(this.control_Click);
            // 
            // pnlJednotky
            // 
            this.pnlJednotky.Controls.Add(this.cmbJedn);
            this.pnlJednotky.Controls.Add(this.lblJedn);
            this.pnlJednotky.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlJednotky.Location = new System.Drawing.Point(243, 0);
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
            this.lblJedn.Text = "label1";
            this.lblJedn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblJedn.Click += new System.EventHandler(this.control_Click);
            // 
            // pnlHodnoty
            // 
            this.pnlHodnoty.Controls.Add(this.tlpHodnoty);
            this.pnlHodnoty.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlHodnoty.Location = new System.Drawing.Point(323, 0);
            this.pnlHodnoty.MinimumSize = new System.Drawing.Size(30, 0);
            this.pnlHodnoty.Name = "pnlHodnoty";
            this.pnlHodnoty.Size = new System.Drawing.Size(136, 27);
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
            this.tlpHodnoty.Size = new System.Drawing.Size(136, 27);
            this.tlpHodnoty.TabIndex = 0;
            // 
            // pnlNapoveda
            // 
            this.pnlNapoveda.Controls.Add(this.btnNapoveda);
            this.pnlNapoveda.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlNapoveda.Location = new System.Drawing.Point(219, 0);
            this.pnlNapoveda.Margin = new System.Windows.Forms.Padding(0);
            this.pnlNapoveda.Name = "pnlNapoveda";
            this.pnlNapoveda.Size = new System.Drawing.Size(24, 27);
            this.pnlNapoveda.TabIndex = 6;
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
            // cmbJedn
            // 
            this.cmbJedn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbJedn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbJedn.FormattingEnabled = true;
            this.cmbJedn.Location = new System.Drawing.Point(3, 3);
            this.cmbJedn.Name = "cmbJedn";
            this.cmbJedn.Size = new System.Drawing.Size(77, 21);
            this.cmbJedn.TabIndex = 0;
            this.cmbJedn.Visible = false;
            this.cmbJedn.SelectedIndexChanged += new System.EventHandler(this.cmbJedn_SelectedIndexChanged);
            // 
            // uiUzivVstupPoleInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlHodnoty);
            this.Controls.Add(this.pnlJednotky);
            this.Controls.Add(this.pnlNapoveda);
            this.Controls.Add(this.lblNadpis);
            this.Name = "uiUzivVstupInputPole";
            this.pnlJednotky.ResumeLayout(false);
            this.pnlHodnoty.ResumeLayout(false);
            this.pnlNapoveda.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblNadpis;
        private System.Windows.Forms.Panel pnlJednotky;
        private System.Windows.Forms.Label lblJedn;
        private System.Windows.Forms.Panel pnlHodnoty;
        private System.Windows.Forms.Panel pnlNapoveda;
        private System.Windows.Forms.Button btnNapoveda;
        private System.Windows.Forms.TableLayoutPanel tlpHodnoty;
        private System.Windows.Forms.ComboBox cmbJedn;
    }
}
