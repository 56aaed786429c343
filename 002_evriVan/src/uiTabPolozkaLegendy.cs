/*
 * A legend entry: a bordered colour swatch docked left inside panel2, and a label filling the
 * rest. Nastavit sets the colour and text, then sizes the control to the measured text.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace evriVan
{
    public class uiTabPolozkaLegendy : UserControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public uiTabPolozkaLegendy()
        {
            InitializeComponent();
        }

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

        /// <summary>
        /// The new width is panel2 width (30 from the designer) plus the measured text width plus
        /// 10, clamped to 60–350. Text 100 wide gives 140, and text 400 wide gives 350. The text is
        /// measured within the label's current size, so it may wrap.
        /// </summary>
        public void Nastavit(Color barva, string popis)
        {
            this.pnlBarva.BackColor = barva;
            this.lblPopis.Text = popis;

            // The Graphics from CreateGraphics is disposed by the using block.
            using (Graphics graphics = this.CreateGraphics())
            {
                SizeF sF = graphics.MeasureString(popis, this.lblPopis.Font, this.lblPopis.Size, StringFormat.GenericDefault);

                int pPop = this.panel2.Width;

                int novaSirka = pPop + (int) sF.Width + 10;
                
                const int sirkaMin = 60;
                const int sirkaMax = 350;

                if (novaSirka < sirkaMin)
                    novaSirka = sirkaMin;
                if (novaSirka > sirkaMax)
                    novaSirka = sirkaMax;

                this.Width = novaSirka;
            }
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlBarva = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.lblPopis = new System.Windows.Forms.Label();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlBarva
            // 
            this.pnlBarva.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlBarva.Location = new System.Drawing.Point(3, 2);
            this.pnlBarva.Name = "pnlBarva";
            this.pnlBarva.Size = new System.Drawing.Size(24, 21);
            this.pnlBarva.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.pnlBarva);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(30, 26);
            this.panel2.TabIndex = 1;
            // 
            // lblPopis
            // 
            this.lblPopis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPopis.Location = new System.Drawing.Point(30, 0);
            this.lblPopis.Name = "lblPopis";
            this.lblPopis.Size = new System.Drawing.Size(275, 26);
            this.lblPopis.TabIndex = 2;
            this.lblPopis.Text = "lab\r\nel1";
            this.lblPopis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // uiTabPolozkaLegendy
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.Controls.Add(this.lblPopis);
            this.Controls.Add(this.panel2);
            this.Name = "uiTabPolozkaLegendy";
            this.Size = new System.Drawing.Size(305, 26);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private Panel pnlBarva;
        private Panel panel2;
        private System.Windows.Forms.Label lblPopis;
    }
}
