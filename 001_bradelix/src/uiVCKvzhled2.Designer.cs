namespace bradelix
{
    partial class uiVCKvzhled2
    {
        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.lblVstupy = new System.Windows.Forms.Label();
            this.lblNahled = new System.Windows.Forms.Label();
            this.spcHlavni.Panel1.SuspendLayout();
            this.spcHlavni.Panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblVstupy
            // 
            this.lblVstupy.BackColor = System.Drawing.Color.YellowGreen;
            this.lblVstupy.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblVstupy.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblVstupy.Location = new System.Drawing.Point(0, 0);
            this.lblVstupy.Name = "lblVstupy";
            this.lblVstupy.Size = new System.Drawing.Size(410, 22);
            this.lblVstupy.TabIndex = 1;
            this.lblVstupy.Text = "Parametry";
            this.lblVstupy.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblNahled
            // 
            this.lblNahled.BackColor = System.Drawing.Color.YellowGreen;
            this.lblNahled.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblNahled.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblNahled.Location = new System.Drawing.Point(0, 0);
            this.lblNahled.Name = "lblNahled";
            this.lblNahled.Size = new System.Drawing.Size(406, 22);
            this.lblNahled.TabIndex = 1;
            this.lblNahled.Text = "Náhled";
            this.lblNahled.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // uiVCKvzhled2
            // 
            this.spcHlavni.Panel1.Controls.Add(this.lblVstupy);
            this.spcHlavni.Panel2.Controls.Add(this.lblNahled);
            this.Name = "uiVCKvzhled2";
            this.spcHlavni.Panel1.ResumeLayout(false);
            this.spcHlavni.Panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblVstupy;
        private System.Windows.Forms.Label lblNahled;
    }
}
