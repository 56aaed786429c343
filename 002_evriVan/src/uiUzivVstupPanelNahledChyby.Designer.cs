namespace evriVan
{
    partial class uiUzivVstupPanelNahledChyby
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
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnNahled = new System.Windows.Forms.Button();
            this.pbNahled = new System.Windows.Forms.PictureBox();
            this.lvChyby = new System.Windows.Forms.ListView();
            this.clPopis = new System.Windows.Forms.ColumnHeader();
            this.clVznik = new System.Windows.Forms.ColumnHeader();
            this.clPrvek = new System.Windows.Forms.ColumnHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.pnlUpdate = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.spcHlavni)).BeginInit();
            this.spcHlavni.Panel1.SuspendLayout();
            this.spcHlavni.Panel2.SuspendLayout();
            this.spcHlavni.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbNahled)).BeginInit();
            this.SuspendLayout();
            // 
            // spcHlavni
            // 
            this.spcHlavni.BackColor = System.Drawing.Color.Navy;
            this.spcHlavni.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spcHlavni.Location = new System.Drawing.Point(0, 0);
            this.spcHlavni.Name = "spcHlavni";
            this.spcHlavni.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // spcHlavni.Panel1
            // 
            this.spcHlavni.Panel1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.spcHlavni.Panel1.Controls.Add(this.panel2);
            // 
            // spcHlavni.Panel2
            // 
            this.spcHlavni.Panel2.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.spcHlavni.Panel2.Controls.Add(this.lvChyby);
            this.spcHlavni.Panel2.Controls.Add(this.label1);
            this.spcHlavni.Panel2Collapsed = true;
            this.spcHlavni.Size = new System.Drawing.Size(599, 307);
            this.spcHlavni.SplitterDistance = 195;
            this.spcHlavni.TabIndex = 3;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.pnlUpdate);
            this.panel2.Controls.Add(this.btnNahled);
            this.panel2.Controls.Add(this.pbNahled);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Padding = new System.Windows.Forms.Padding(5);
            this.panel2.Size = new System.Drawing.Size(599, 307);
            this.panel2.TabIndex = 4;
            // 
            // btnNahled
            // 
            this.btnNahled.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNahled.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.btnNahled.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNahled.Image = global::evriVan.Properties.Resources.Zoom;
            this.btnNahled.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnNahled.Location = new System.Drawing.Point(569, 277);
            this.btnNahled.Name = "btnNahled";
            this.btnNahled.Size = new System.Drawing.Size(24, 24);
            this.btnNahled.TabIndex = 3;
            this.btnNahled.UseVisualStyleBackColor = false;
            this.btnNahled.Click += new System.EventHandler(this.tsbZobrazitNahled_Click);
            // 
            // pbNahled
            // 
            this.pbNahled.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbNahled.Location = new System.Drawing.Point(5, 5);
            this.pbNahled.Name = "pbNahled";
            this.pbNahled.Size = new System.Drawing.Size(589, 297);
            this.pbNahled.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbNahled.TabIndex = 2;
            this.pbNahled.TabStop = false;
            // 
            // lvChyby
            // 
            this.lvChyby.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.clPopis,
            this.clVznik,
            this.clPrvek});
            this.lvChyby.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvChyby.FullRowSelect = true;
            this.lvChyby.GridLines = true;
            this.lvChyby.HideSelection = false;
            this.lvChyby.Location = new System.Drawing.Point(0, 20);
            this.lvChyby.MultiSelect = false;
            this.lvChyby.Name = "lvChyby";
            this.lvChyby.ShowGroups = false;
            this.lvChyby.Size = new System.Drawing.Size(150, 26);
            this.lvChyby.TabIndex = 15;
            this.lvChyby.UseCompatibleStateImageBehavior = false;
            this.lvChyby.View = System.Windows.Forms.View.Details;
            // 
            // clPopis
            // 
            this.clPopis.Text = "Popis";
            this.clPopis.Width = 210;
            // 
            // clVznik
            // 
            this.clVznik.Text = "Místo vzniku";
            this.clVznik.Width = 74;
            // 
            // clPrvek
            // 
            this.clPrvek.Text = "Bližší umístění";
            this.clPrvek.Width = 228;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.SystemColors.Control;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(150, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "Chyby a varování";
            // 
            // pnlUpdate
            // 
            this.pnlUpdate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlUpdate.Location = new System.Drawing.Point(5, 5);
            this.pnlUpdate.Name = "pnlUpdate";
            this.pnlUpdate.Size = new System.Drawing.Size(589, 297);
            this.pnlUpdate.TabIndex = 4;
            this.pnlUpdate.Visible = false;
            // 
            // uiUzivVstupPanelNahledChyby
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Controls.Add(this.spcHlavni);
            this.Name = "uiUzivVstupPanelNahledChyby";
            this.Size = new System.Drawing.Size(599, 307);
            this.spcHlavni.Panel1.ResumeLayout(false);
            this.spcHlavni.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.spcHlavni)).EndInit();
            this.spcHlavni.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbNahled)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer spcHlavni;
        private System.Windows.Forms.PictureBox pbNahled;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListView lvChyby;
        private System.Windows.Forms.ColumnHeader clPopis;
        private System.Windows.Forms.ColumnHeader clVznik;
        private System.Windows.Forms.ColumnHeader clPrvek;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btnNahled;
        private System.Windows.Forms.Panel pnlUpdate;
    }
}
