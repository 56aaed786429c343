namespace evriVan {
    partial class frmNahledObrazku {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox pbNahled;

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
        private void InitializeComponent()
        {
            this.pbNahled = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pbNahled)).BeginInit();
            this.SuspendLayout();
            // 
            // pbNahled
            // 
            this.pbNahled.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.pbNahled.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbNahled.Location = new System.Drawing.Point(20, 20);
            this.pbNahled.Name = "pbNahled";
            this.pbNahled.Size = new System.Drawing.Size(706, 456);
            this.pbNahled.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbNahled.TabIndex = 3;
            this.pbNahled.TabStop = false;
            // 
            // frmNahledObrazku
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(746, 496);
            this.Controls.Add(this.pbNahled);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(200, 200);
            this.Name = "frmNahledObrazku";
            this.Padding = new System.Windows.Forms.Padding(20);
            this.ShowIcon = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmNahledObrazku_FormClosing);
            this.Load += new System.EventHandler(this.frmNahledObrazku_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pbNahled)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
