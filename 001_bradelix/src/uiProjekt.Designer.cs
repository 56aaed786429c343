namespace bradelix
{
    partial class uiProjekt
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolStrip tsProjekt;
        private System.Windows.Forms.ToolStripButton tsNovaSlozka;
        private System.Windows.Forms.ToolStripButton tsUpravit;
        private System.Windows.Forms.Panel panelHorni;
        private System.Windows.Forms.TreeView tvProjekt;
        private System.Windows.Forms.Splitter splitterHor;
        private System.Windows.Forms.Panel panelDolni;
        private evriVan.uiUzivVstupPanelNahledChyby uiNahled;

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
            this.tsProjekt = new System.Windows.Forms.ToolStrip();
            this.tsNovaSlozka = new System.Windows.Forms.ToolStripButton();
            this.tsUpravit = new System.Windows.Forms.ToolStripButton();
            this.panelHorni = new System.Windows.Forms.Panel();
            this.tvProjekt = new System.Windows.Forms.TreeView();
            this.splitterHor = new System.Windows.Forms.Splitter();
            this.panelDolni = new System.Windows.Forms.Panel();
            this.uiNahled = new evriVan.uiUzivVstupPanelNahledChyby();
            this.tsProjekt.SuspendLayout();
            this.panelHorni.SuspendLayout();
            this.panelDolni.SuspendLayout();
            this.SuspendLayout();
            // 
            // tsProjekt
            // 
            this.tsProjekt.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsProjekt.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsNovaSlozka,
            this.tsUpravit});
            this.tsProjekt.Location = new System.Drawing.Point(0, 0);
            this.tsProjekt.Name = "tsProjekt";
            this.tsProjekt.Size = new System.Drawing.Size(417, 25);
            this.tsProjekt.TabIndex = 0;
            // 
            // tsNovaSlozka
            // 
            this.tsNovaSlozka.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsNovaSlozka.Name = "tsNovaSlozka";
            this.tsNovaSlozka.Text = "Nová složka";
            this.tsNovaSlozka.Click += new System.EventHandler(this.tsNovaSlozka_Click);
            // 
            // tsUpravit
            // 
            this.tsUpravit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsUpravit.Name = "tsUpravit";
            this.tsUpravit.Text = "Upravit";
            this.tsUpravit.Click += new System.EventHandler(this.tsUpravit_Click);
            // 
            // panelHorni
            // 
            this.panelHorni.Controls.Add(this.tvProjekt);
            this.panelHorni.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelHorni.Location = new System.Drawing.Point(0, 25);
            this.panelHorni.Name = "panelHorni";
            this.panelHorni.Size = new System.Drawing.Size(417, 265);
            this.panelHorni.TabIndex = 1;
            // 
            // tvProjekt
            // 
            this.tvProjekt.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tvProjekt.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvProjekt.HideSelection = true;
            this.tvProjekt.Location = new System.Drawing.Point(0, 0);
            this.tvProjekt.Name = "tvProjekt";
            this.tvProjekt.Size = new System.Drawing.Size(417, 265);
            this.tvProjekt.TabIndex = 0;
            this.tvProjekt.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvProjekt_NodeMouseClick);
            this.tvProjekt.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvProjekt_NodeMouseDoubleClick);
            this.tvProjekt.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tvProjekt_KeyUp);
            // 
            // splitterHor
            // 
            this.splitterHor.BackColor = System.Drawing.Color.Black;
            this.splitterHor.Dock = System.Windows.Forms.DockStyle.Top;
            this.splitterHor.Location = new System.Drawing.Point(0, 290);
            this.splitterHor.Name = "splitterHor";
            this.splitterHor.Size = new System.Drawing.Size(417, 3);
            this.splitterHor.TabIndex = 2;
            this.splitterHor.TabStop = false;
            // 
            // panelDolni
            // 
            this.panelDolni.Controls.Add(this.uiNahled);
            this.panelDolni.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDolni.Location = new System.Drawing.Point(0, 293);
            this.panelDolni.Name = "panelDolni";
            this.panelDolni.Size = new System.Drawing.Size(417, 164);
            this.panelDolni.TabIndex = 3;
            // 
            // uiNahled
            // 
            this.uiNahled.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.uiNahled.AutoScroll = true;
            this.uiNahled.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.uiNahled.Location = new System.Drawing.Point(15, 15);
            this.uiNahled.Name = "uiNahled";
            this.uiNahled.Size = new System.Drawing.Size(387, 134);
            this.uiNahled.TabIndex = 0;
            // 
            // uiProjekt
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Controls.Add(this.panelDolni);
            this.Controls.Add(this.splitterHor);
            this.Controls.Add(this.panelHorni);
            this.Controls.Add(this.tsProjekt);
            this.Name = "uiProjekt";
            this.Size = new System.Drawing.Size(417, 457);
            this.tsProjekt.ResumeLayout(false);
            this.tsProjekt.PerformLayout();
            this.panelHorni.ResumeLayout(false);
            this.panelDolni.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
