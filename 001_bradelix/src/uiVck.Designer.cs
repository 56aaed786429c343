namespace bradelix
{
    partial class uiVck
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uiVck));
            this.lblNadpis = new System.Windows.Forms.Label();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsVlozit = new System.Windows.Forms.ToolStripButton();
            this.tsAktualizovat = new System.Windows.Forms.ToolStripButton();
            this.tsReset = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.panelHlavni = new System.Windows.Forms.Panel();
            this.panelCAD = new System.Windows.Forms.Panel();
            this.linkLabelRevit = new System.Windows.Forms.LinkLabel();
            this.linkLabelCAD = new System.Windows.Forms.LinkLabel();
            this.uiCADnahled = new evriVan.uiUzivVstupPanelNahledChyby();
            this.panelPopis = new System.Windows.Forms.Panel();
            this.linkLabelPopis = new System.Windows.Forms.LinkLabel();
            this.rtbInfoPopis = new System.Windows.Forms.RichTextBox();
            this.uiVCKvzhled11 = new bradelix.uiVCKvzhled1();
            this.uiVCKvzhled21 = new bradelix.uiVCKvzhled2();
            this.rbKonfigurace = new System.Windows.Forms.RadioButton();
            this.rbCAD = new System.Windows.Forms.RadioButton();
            this.rbPopis = new System.Windows.Forms.RadioButton();
            this.panelNadpis = new System.Windows.Forms.Panel();
            this.pnlNacitani = new System.Windows.Forms.Panel();
            this.toolStrip1.SuspendLayout();
            this.panelHlavni.SuspendLayout();
            this.panelCAD.SuspendLayout();
            this.panelPopis.SuspendLayout();
            this.panelNadpis.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblNadpis
            // 
            this.lblNadpis.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblNadpis.BackColor = System.Drawing.Color.YellowGreen;
            this.lblNadpis.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblNadpis.Location = new System.Drawing.Point(0, 0);
            this.lblNadpis.Name = "lblNadpis";
            this.lblNadpis.Size = new System.Drawing.Size(820, 28);
            this.lblNadpis.TabIndex = 5;
            this.lblNadpis.Text = "Info kód";
            this.lblNadpis.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsVlozit,
            this.tsAktualizovat,
            this.tsReset,
            this.toolStripSeparator1});
            this.toolStrip1.Location = new System.Drawing.Point(0, 28);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(820, 25);
            this.toolStrip1.TabIndex = 6;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsVlozit
            // 
            this.tsVlozit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsVlozit.Image = ((System.Drawing.Image)(resources.GetObject("tsVlozit.Image")));
            this.tsVlozit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsVlozit.Name = "tsVlozit";
            this.tsVlozit.Size = new System.Drawing.Size(23, 22);
            this.tsVlozit.Text = "tsVlozit";
            this.tsVlozit.Click += new System.EventHandler(this.tsVlozit_Click);
            // 
            // tsAktualizovat
            // 
            this.tsAktualizovat.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsAktualizovat.Image = ((System.Drawing.Image)(resources.GetObject("tsAktualizovat.Image")));
            this.tsAktualizovat.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsAktualizovat.Name = "tsAktualizovat";
            this.tsAktualizovat.Size = new System.Drawing.Size(23, 22);
            this.tsAktualizovat.Text = "toolStripButton1";
            this.tsAktualizovat.Click += new System.EventHandler(this.tsAktualizovat_Click);
            // 
            // tsReset
            // 
            this.tsReset.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsReset.Image = ((System.Drawing.Image)(resources.GetObject("tsReset.Image")));
            this.tsReset.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsReset.Name = "tsReset";
            this.tsReset.Size = new System.Drawing.Size(23, 22);
            this.tsReset.Text = "toolStripButton1";
            this.tsReset.Click += new System.EventHandler(this.tsReset_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // panelHlavni
            // 
            this.panelHlavni.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.panelHlavni.Controls.Add(this.panelCAD);
            this.panelHlavni.Controls.Add(this.panelPopis);
            this.panelHlavni.Controls.Add(this.uiVCKvzhled11);
            this.panelHlavni.Controls.Add(this.uiVCKvzhled21);
            this.panelHlavni.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelHlavni.Location = new System.Drawing.Point(0, 53);
            this.panelHlavni.Name = "panelHlavni";
            this.panelHlavni.Size = new System.Drawing.Size(820, 439);
            this.panelHlavni.TabIndex = 8;
            // 
            // panelCAD
            // 
            this.panelCAD.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelCAD.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panelCAD.Controls.Add(this.linkLabelRevit);
            this.panelCAD.Controls.Add(this.linkLabelCAD);
            this.panelCAD.Controls.Add(this.uiCADnahled);
            this.panelCAD.Location = new System.Drawing.Point(0, 0);
            this.panelCAD.Name = "panelCAD";
            this.panelCAD.Size = new System.Drawing.Size(820, 439);
            this.panelCAD.TabIndex = 11;
            // 
            // linkLabelRevit
            // 
            this.linkLabelRevit.AutoSize = true;
            this.linkLabelRevit.Location = new System.Drawing.Point(18, 9);
            this.linkLabelRevit.Name = "linkLabelRevit";
            this.linkLabelRevit.Size = new System.Drawing.Size(74, 13);
            this.linkLabelRevit.TabIndex = 12;
            this.linkLabelRevit.TabStop = true;
            this.linkLabelRevit.Text = "linkLabelRevit";
            this.linkLabelRevit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.linkLabelRevit.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelRevit_LinkClicked);
            // 
            // linkLabelCAD
            // 
            this.linkLabelCAD.AutoSize = true;
            this.linkLabelCAD.Location = new System.Drawing.Point(17, 9);
            this.linkLabelCAD.Name = "linkLabelCAD";
            this.linkLabelCAD.Size = new System.Drawing.Size(71, 13);
            this.linkLabelCAD.TabIndex = 10;
            this.linkLabelCAD.TabStop = true;
            this.linkLabelCAD.Text = "linkLabelCAD";
            this.linkLabelCAD.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelCAD_LinkClicked);
            // 
            // uiCADnahled
            // 
            this.uiCADnahled.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uiCADnahled.AutoScroll = true;
            this.uiCADnahled.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.uiCADnahled.bTlacitkoNahled = true;
            this.uiCADnahled.Location = new System.Drawing.Point(20, 44);
            this.uiCADnahled.Name = "uiCADnahled";
            this.uiCADnahled.Size = new System.Drawing.Size(781, 380);
            this.uiCADnahled.TabIndex = 11;
            // 
            // panelPopis
            // 
            this.panelPopis.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelPopis.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panelPopis.Controls.Add(this.linkLabelPopis);
            this.panelPopis.Controls.Add(this.rtbInfoPopis);
            this.panelPopis.Location = new System.Drawing.Point(0, 0);
            this.panelPopis.Name = "panelPopis";
            this.panelPopis.Size = new System.Drawing.Size(820, 439);
            this.panelPopis.TabIndex = 10;
            // 
            // linkLabelPopis
            // 
            this.linkLabelPopis.AutoSize = true;
            this.linkLabelPopis.Location = new System.Drawing.Point(17, 13);
            this.linkLabelPopis.Name = "linkLabelPopis";
            this.linkLabelPopis.Size = new System.Drawing.Size(75, 13);
            this.linkLabelPopis.TabIndex = 9;
            this.linkLabelPopis.TabStop = true;
            this.linkLabelPopis.Text = "linkLabelPopis";
            this.linkLabelPopis.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelPopis_LinkClicked);
            // 
            // rtbInfoPopis
            // 
            this.rtbInfoPopis.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rtbInfoPopis.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.rtbInfoPopis.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbInfoPopis.Location = new System.Drawing.Point(20, 44);
            this.rtbInfoPopis.Name = "rtbInfoPopis";
            this.rtbInfoPopis.ReadOnly = true;
            this.rtbInfoPopis.Size = new System.Drawing.Size(781, 392);
            this.rtbInfoPopis.TabIndex = 8;
            this.rtbInfoPopis.Text = "";
            // 
            // uiVCKvzhled11
            // 
            this.uiVCKvzhled11.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uiVCKvzhled11.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.uiVCKvzhled11.Location = new System.Drawing.Point(0, 0);
            this.uiVCKvzhled11.Name = "uiVCKvzhled11";
            this.uiVCKvzhled11.Size = new System.Drawing.Size(820, 439);
            this.uiVCKvzhled11.TabIndex = 7;
            // 
            // uiVCKvzhled21
            // 
            this.uiVCKvzhled21.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uiVCKvzhled21.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.uiVCKvzhled21.Location = new System.Drawing.Point(0, 0);
            this.uiVCKvzhled21.Name = "uiVCKvzhled21";
            this.uiVCKvzhled21.Size = new System.Drawing.Size(820, 439);
            this.uiVCKvzhled21.TabIndex = 9;
            // 
            // rbKonfigurace
            // 
            this.rbKonfigurace.AutoSize = true;
            this.rbKonfigurace.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.rbKonfigurace.Checked = true;
            this.rbKonfigurace.Location = new System.Drawing.Point(226, 32);
            this.rbKonfigurace.Name = "rbKonfigurace";
            this.rbKonfigurace.Size = new System.Drawing.Size(82, 17);
            this.rbKonfigurace.TabIndex = 9;
            this.rbKonfigurace.TabStop = true;
            this.rbKonfigurace.Text = "Konfigurace";
            this.rbKonfigurace.UseVisualStyleBackColor = true;
            this.rbKonfigurace.CheckedChanged += new System.EventHandler(this.tsCmbZobrazit_SelectedIndexChanged);
            // 
            // rbCAD
            // 
            this.rbCAD.AutoSize = true;
            this.rbCAD.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.rbCAD.Location = new System.Drawing.Point(325, 32);
            this.rbCAD.Name = "rbCAD";
            this.rbCAD.Size = new System.Drawing.Size(47, 17);
            this.rbCAD.TabIndex = 10;
            this.rbCAD.Text = "CAD";
            this.rbCAD.UseVisualStyleBackColor = true;
            this.rbCAD.CheckedChanged += new System.EventHandler(this.tsCmbZobrazit_SelectedIndexChanged);
            // 
            // rbPopis
            // 
            this.rbPopis.AutoSize = true;
            this.rbPopis.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.rbPopis.Location = new System.Drawing.Point(388, 32);
            this.rbPopis.Name = "rbPopis";
            this.rbPopis.Size = new System.Drawing.Size(51, 17);
            this.rbPopis.TabIndex = 11;
            this.rbPopis.Text = "Popis";
            this.rbPopis.UseVisualStyleBackColor = true;
            this.rbPopis.CheckedChanged += new System.EventHandler(this.tsCmbZobrazit_SelectedIndexChanged);
            // 
            // panelNadpis
            // 
            this.panelNadpis.BackColor = System.Drawing.Color.YellowGreen;
            this.panelNadpis.Controls.Add(this.lblNadpis);
            this.panelNadpis.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelNadpis.Location = new System.Drawing.Point(0, 0);
            this.panelNadpis.Name = "panelNadpis";
            this.panelNadpis.Size = new System.Drawing.Size(820, 28);
            this.panelNadpis.TabIndex = 12;
            // 
            // pnlNacitani
            // 
            this.pnlNacitani.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.pnlNacitani.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlNacitani.Location = new System.Drawing.Point(0, 0);
            this.pnlNacitani.Name = "pnlNacitani";
            this.pnlNacitani.Size = new System.Drawing.Size(820, 492);
            this.pnlNacitani.TabIndex = 12;
            this.pnlNacitani.Visible = false;
            // 
            // uiVck
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.Controls.Add(this.rbPopis);
            this.Controls.Add(this.rbCAD);
            this.Controls.Add(this.rbKonfigurace);
            this.Controls.Add(this.panelHlavni);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.panelNadpis);
            this.Controls.Add(this.pnlNacitani);
            this.Name = "uiVck";
            this.Size = new System.Drawing.Size(820, 492);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panelHlavni.ResumeLayout(false);
            this.panelCAD.ResumeLayout(false);
            this.panelCAD.PerformLayout();
            this.panelPopis.ResumeLayout(false);
            this.panelPopis.PerformLayout();
            this.panelNadpis.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblNadpis;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton tsVlozit;
        private System.Windows.Forms.ToolStripButton tsAktualizovat;
        private System.Windows.Forms.ToolStripButton tsReset;
        private uiVCKvzhled1 uiVCKvzhled11;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.Panel panelHlavni;
        private System.Windows.Forms.RichTextBox rtbInfoPopis;
        private uiVCKvzhled2 uiVCKvzhled21;
        private System.Windows.Forms.Panel panelPopis;
        private System.Windows.Forms.LinkLabel linkLabelPopis;
        private System.Windows.Forms.Panel panelCAD;
        private System.Windows.Forms.LinkLabel linkLabelCAD;
        private evriVan.uiUzivVstupPanelNahledChyby uiCADnahled;
        private System.Windows.Forms.RadioButton rbKonfigurace;
        private System.Windows.Forms.RadioButton rbCAD;
        private System.Windows.Forms.RadioButton rbPopis;
        private System.Windows.Forms.Panel panelNadpis;
        private System.Windows.Forms.Panel pnlNacitani;
        private System.Windows.Forms.LinkLabel linkLabelRevit;
    }
}
