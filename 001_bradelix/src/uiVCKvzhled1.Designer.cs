namespace bradelix
{
    partial class uiVCKvzhled1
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
            this.spcHlavni = new System.Windows.Forms.SplitContainer();
            this.uiVstupy = new evriVan.uiUzivVstupPanel();
            this.uiNahled = new evriVan.uiUzivVstupPanelNahledChyby();
            this.spcHlavni.Panel1.SuspendLayout();
            this.spcHlavni.Panel2.SuspendLayout();
            this.spcHlavni.SuspendLayout();
            this.SuspendLayout();
            // 
            // spcHlavni
            // 
            this.spcHlavni.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spcHlavni.Location = new System.Drawing.Point(0, 0);
            this.spcHlavni.Name = "spcHlavni";
            // 
            // spcHlavni.Panel1
            // 
            this.spcHlavni.Panel1.Controls.Add(this.uiVstupy);
            this.spcHlavni.Panel1MinSize = 100;
            // 
            // spcHlavni.Panel2
            // 
            this.spcHlavni.Panel2.Controls.Add(this.uiNahled);
            this.spcHlavni.Panel2MinSize = 100;
            this.spcHlavni.Size = new System.Drawing.Size(820, 439);
            this.spcHlavni.SplitterDistance = 410;
            this.spcHlavni.TabIndex = 0;
            // 
            // uiVstupy
            // 
            this.uiVstupy.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.uiVstupy.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiVstupy.Location = new System.Drawing.Point(0, 0);
            this.uiVstupy.Name = "uiVstupy";
            this.uiVstupy.Size = new System.Drawing.Size(410, 439);
            this.uiVstupy.TabIndex = 0;
            // 
            // uiNahled
            // 
            this.uiNahled.Dock = System.Windows.Forms.DockStyle.Fill;
            this.uiNahled.Location = new System.Drawing.Point(0, 0);
            this.uiNahled.Name = "uiNahled";
            this.uiNahled.Size = new System.Drawing.Size(406, 439);
            this.uiNahled.TabIndex = 0;
            // 
            // uiVCKvzhled1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Controls.Add(this.spcHlavni);
            this.Name = "uiVCKvzhled1";
            this.Size = new System.Drawing.Size(820, 439);
            this.spcHlavni.Panel1.ResumeLayout(false);
            this.spcHlavni.Panel2.ResumeLayout(false);
            this.spcHlavni.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        protected System.Windows.Forms.SplitContainer spcHlavni;
        private evriVan.uiUzivVstupPanel uiVstupy;
        private evriVan.uiUzivVstupPanelNahledChyby uiNahled;
    }
}
