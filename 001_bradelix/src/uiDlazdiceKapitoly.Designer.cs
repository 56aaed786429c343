namespace bradelix
{
    partial class uiDlazdiceKapitoly
    {
        /// <summary> 
        /// Vyžaduje se proměnná návrháře.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Uvolněte všechny používané prostředky.
        /// </summary>
        /// <param name="disposing">true, když by se měl spravovaný prostředek odstranit; jinak false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Kód vygenerovaný pomocí Návrháře komponent

        /// <summary> 
        /// Metoda vyžadovaná pro Návrháře - neupravovat
        /// obsah této metody v editoru kódu.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblPopis = new System.Windows.Forms.Label();
            this.pbObrazek = new System.Windows.Forms.PictureBox();
            this.labelFontM = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pbObrazek)).BeginInit();
            this.SuspendLayout();
            // 
            // lblPopis
            // 
            this.lblPopis.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblPopis.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.0F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblPopis.Location = new System.Drawing.Point(4, 123);
            this.lblPopis.Margin = new System.Windows.Forms.Padding(3);
            this.lblPopis.Name = "lblPopis";
            this.lblPopis.Size = new System.Drawing.Size(192, 23);
            this.lblPopis.TabIndex = 1;
            this.lblPopis.Text = "label1";
            this.lblPopis.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblPopis.Click += new System.EventHandler(this.lblPopis_Click);
            // 
            // pbObrazek
            // 
            this.pbObrazek.Location = new System.Drawing.Point(3, 9);
            this.pbObrazek.Margin = new System.Windows.Forms.Padding(3, 20, 3, 3);
            this.pbObrazek.Name = "pbObrazek";
            this.pbObrazek.Padding = new System.Windows.Forms.Padding(3);
            this.pbObrazek.Size = new System.Drawing.Size(193, 111);
            this.pbObrazek.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbObrazek.TabIndex = 2;
            this.pbObrazek.TabStop = false;
            this.pbObrazek.Click += new System.EventHandler(this.pbObrazek_Click);
            // 
            // labelFontM
            // 
            this.labelFontM.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelFontM.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelFontM.Location = new System.Drawing.Point(3, 65);
            this.labelFontM.Margin = new System.Windows.Forms.Padding(3);
            this.labelFontM.Name = "labelFontM";
            this.labelFontM.Size = new System.Drawing.Size(192, 23);
            this.labelFontM.TabIndex = 3;
            this.labelFontM.Text = "label1";
            this.labelFontM.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.labelFontM.Visible = false;
            // 
            // uiDlazdiceKapitoly
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.labelFontM);
            this.Controls.Add(this.pbObrazek);
            this.Controls.Add(this.lblPopis);
            this.Name = "uiDlazdiceKapitoly";
            this.Size = new System.Drawing.Size(199, 153);
            ((System.ComponentModel.ISupportInitialize)(this.pbObrazek)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lblPopis;
        private System.Windows.Forms.PictureBox pbObrazek;
        private System.Windows.Forms.Label labelFontM;
    }
}
