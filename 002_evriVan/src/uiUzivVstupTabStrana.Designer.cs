namespace evriVan
{
    partial class uiUzivVstupTabStrana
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
            this.dgvData = new System.Windows.Forms.DataGridView();
            this.pnlHlavni = new System.Windows.Forms.Panel();
            this.flpLegenda = new System.Windows.Forms.FlowLayoutPanel();
            ((System.ComponentModel.ISupportInitialize)(this.dgvData)).BeginInit();
            this.pnlHlavni.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvData
            // 
            this.dgvData.AllowUserToAddRows = false;
            this.dgvData.AllowUserToDeleteRows = false;
            this.dgvData.AllowUserToResizeColumns = false;
            this.dgvData.AllowUserToResizeRows = false;
            this.dgvData.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.dgvData.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvData.Location = new System.Drawing.Point(0, 0);
            this.dgvData.MultiSelect = false;
            this.dgvData.Name = "dgvData";
            this.dgvData.RowHeadersVisible = false;
            this.dgvData.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvData.Size = new System.Drawing.Size(625, 425);
            this.dgvData.TabIndex = 0;
            this.dgvData.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvData_CellClick);
            this.dgvData.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvData_CellDoubleClick);
            this.dgvData.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvData_CellPainting);
            this.dgvData.CellStateChanged += new System.Windows.Forms.DataGridViewCellStateChangedEventHandler(this.dgv_CellStateChanged);
            this.dgvData.Scroll += new System.Windows.Forms.ScrollEventHandler(this.dgvData_Scroll);
            this.dgvData.SelectionChanged += new System.EventHandler(this.dgvData_SelectionChanged);
            this.dgvData.VisibleChanged += new System.EventHandler(this.dgvData_VisibleChanged);
            this.dgvData.Enter += new System.EventHandler(this.dgvData_Enter);
            // 
            // pnlHlavni
            // 
            this.pnlHlavni.Controls.Add(this.dgvData);
            this.pnlHlavni.Controls.Add(this.flpLegenda);
            this.pnlHlavni.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlHlavni.Location = new System.Drawing.Point(0, 0);
            this.pnlHlavni.Name = "pnlHlavni";
            this.pnlHlavni.Size = new System.Drawing.Size(625, 425);
            this.pnlHlavni.TabIndex = 1;
            // 
            // flpLegenda
            // 
            this.flpLegenda.AutoScroll = true;
            this.flpLegenda.AutoSize = true;
            this.flpLegenda.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flpLegenda.Location = new System.Drawing.Point(0, 425);
            this.flpLegenda.MaximumSize = new System.Drawing.Size(0, 95);
            this.flpLegenda.MinimumSize = new System.Drawing.Size(360, 0);
            this.flpLegenda.Name = "flpLegenda";
            this.flpLegenda.Size = new System.Drawing.Size(625, 0);
            this.flpLegenda.TabIndex = 0;
            this.flpLegenda.Visible = false;
            this.flpLegenda.Click += new System.EventHandler(this.flpLegenda_Click);
            // 
            // uiUzivVstupTabStrana
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Controls.Add(this.pnlHlavni);
            this.Name = "uiUzivVstupTabStrana";
            this.Size = new System.Drawing.Size(625, 425);
            ((System.ComponentModel.ISupportInitialize)(this.dgvData)).EndInit();
            this.pnlHlavni.ResumeLayout(false);
            this.pnlHlavni.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView dgvData;
        private System.Windows.Forms.Panel pnlHlavni;
        private System.Windows.Forms.FlowLayoutPanel flpLegenda;
    }
}
