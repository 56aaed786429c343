namespace evriVan {
    partial class frmUzivVstupBarvaDetail {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel pnlBarva;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Label lblPopisBarvy;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
			this.pnlBarva = new System.Windows.Forms.Panel();
			this.btnOK = new System.Windows.Forms.Button();
			this.lblPopisBarvy = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// pnlBarva
			// 
			this.pnlBarva.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pnlBarva.Location = new System.Drawing.Point(13, 13);
			this.pnlBarva.Name = "pnlBarva";
			this.pnlBarva.Size = new System.Drawing.Size(259, 100);
			this.pnlBarva.TabIndex = 0;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnOK.Location = new System.Drawing.Point(197, 147);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// lblPopisBarvy
			// 
			this.lblPopisBarvy.AutoSize = true;
			this.lblPopisBarvy.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.lblPopisBarvy.Location = new System.Drawing.Point(12, 127);
			this.lblPopisBarvy.Name = "lblPopisBarvy";
			this.lblPopisBarvy.Size = new System.Drawing.Size(41, 13);
			this.lblPopisBarvy.TabIndex = 2;
			this.lblPopisBarvy.Text = "label1";
			// 
			// frmUzivVstupBarvaDetail
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnOK;
			this.ClientSize = new System.Drawing.Size(284, 182);
			this.Controls.Add(this.lblPopisBarvy);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.pnlBarva);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmUzivVstupBarvaDetail";
			this.ShowIcon = false;
			this.Text = "Detail barvy";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frm_FormClosing);
			this.Load += new System.EventHandler(this.frm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

        }

        #endregion
    }
}
