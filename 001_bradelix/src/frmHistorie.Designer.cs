namespace bradelix
{
    partial class frmHistorie
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox txtHistorie;
        private System.Windows.Forms.Button btnOK;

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
            this.txtHistorie = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // txtHistorie
            // 
            this.txtHistorie.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtHistorie.Location = new System.Drawing.Point(12, 12);
            this.txtHistorie.Multiline = true;
            this.txtHistorie.Name = "txtHistorie";
            this.txtHistorie.ReadOnly = true;
            this.txtHistorie.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtHistorie.Size = new System.Drawing.Size(454, 180);
            this.txtHistorie.TabIndex = 1;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(391, 204);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // frmHistorie
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(478, 239);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.txtHistorie);
            this.MinimizeBox = false;
            this.Name = "frmHistorie";
            this.Text = "frmHistorie";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmHistorie_FormClosing);
            this.Load += new System.EventHandler(this.frmHistorie_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
