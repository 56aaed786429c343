/*
 * A display-only user-input row that shows a colour. It has a heading label, an optional help
 * button panel, a units panel, and a swatch whose background comes from an "R,G,B" string. A
 * magnifier image on the swatch opens a modal detail dialog with the colour and its description.
 * The parameter constructor locates the owning node; NastavitVlastnosti then fills the controls,
 * but only when the view's visualisation flag is on. Width logic keeps the control's minimum width
 * equal to heading plus units plus value panel, and swaps the heading to a smaller font when its
 * text overflows.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace evriVan
{
    public class uiUzivVstupInfoBarva : uiUzivVstup
    {
        #region Designer

        public uiUzivVstupInfoBarva()
        {
            InitializeComponent();

            m_vychoziFont = this.lblNadpis.Font;
            // A 6.25 pt font of the same family and style, used when the heading does not fit.
            m_fontMensi = new Font(m_vychoziFont.FontFamily, 6.25F, m_vychoziFont.Style);
        }

        /// <summary>
        /// this() runs InitializeComponent first. Of the owner lookup's outputs, only m_uzel is
        /// kept, and txbHodnota_Enter reads it.
        /// </summary>
        public uiUzivVstupInfoBarva(Parametr parametr, Strom strom)
            : this()
        {
            this.m_parametr = parametr;
            this.m_strom = strom;

            CadSoubor docA = null;
            CadSoubor docB = null;
            string strKkz = null;
            string strOkz = null;
            Priloha attach = null;
            Entita ent = null;
            
            SchemataRegion reg = null;

            m_strom.VypocetParametru.NajitVlastnikaParametru(parametr, ref this.m_uzel, ref docA, ref docB,
                                                                        ref strKkz, ref strOkz,
                                                                        ref attach, ref ent, ref reg);
        }



        /// <summary>
        /// Nastaví vlastnosti prvku pro GUI
        /// </summary>
        public void NastavitVlastnosti(string popis, bool bViditelnost, int skupina, string nahled, string barva, string popisBarvy)
        {
            // m_bStart is cleared again only in the visual branch below.
            this.m_bStart = true;

            this.m_popis = popis;
            this.m_popisBarvy = popisBarvy;
            
            this.NastavitZakladniVlastnosti(bViditelnost, skupina, nahled);

            // The raw RGB string is kept as the default value.
            this.m_defaultHodnota = barva;

            if (m_strom.CadView.UzVstupyVizualizace)
            {
                this.lblNadpis.Text = m_popis;

                // The help panel shows only in mode eInformacniTlacitkoPrimo, and its button only
                // when a preview exists.
                this.pnlNapoveda.Visible = m_strom.CadView.UzivatelskeVstupyZpusobNapovedy == UzivatelskeVstupyZpusobNapovedy.eInformacniTlacitkoPrimo;
                this.btnNapoveda.Visible = NahledProTlacitkoNapovedyExistuje();

                this.pnlBarva.BackColor = SestavitBarvu(barva);
                this.pnlJednotky.Visible = !this.JednotkySkryty();

                this.m_bStart = false;

                // Recomputed after the units panel visibility is known, because the units width
                // enters the minimum.
                this.AktualizovatMinimalniSirkuCeleKontrolky();
            }
        }

        /// <summary>
        /// For example, "240,26,55" gives that RGB colour. Fewer than three comma parts give
        /// SystemColors.Control, and parts after the third are ignored. An exception from
        /// Color.FromArgb also falls back to SystemColors.Control.
        /// </summary>
        private Color SestavitBarvu(string hodnotaRGB)
        {
            string[] hlp = hodnotaRGB.Split(',');

            if (hlp.Length < 3)
                return SystemColors.Control;

            byte r = Global.ToByte(hlp[0]);
            byte g = Global.ToByte(hlp[1]);
            byte b = Global.ToByte(hlp[2]);

            try
            {
                return Color.FromArgb(r, g, b);
            }
            catch
            {
            }

            return SystemColors.Control;
        }

        /// <summary>
        /// Applies the shared column widths so the units and heading columns line up across rows.
        /// </summary>
        public override void NastavitStyly(int sirkaSlJedn, int sirkaSlLabel, int vyskaRadky, Color barvaPozadi, Font font)
        {
            base.NastavitStyly(sirkaSlJedn, sirkaSlLabel, vyskaRadky, barvaPozadi, font);
            this.pnlJednotky.Width = sirkaSlJedn;
            this.lblNadpis.Width = sirkaSlLabel;
        }

        /// <summary>
        /// The preview is shown on entering only in mode eNahledNaVstupu.
        /// </summary>
        private void txbHodnota_Enter(object sender, EventArgs e)
        {
            if (m_uzel.Strom.CadView.UzivatelskeVstupyZpusobNapovedy == UzivatelskeVstupyZpusobNapovedy.eNahledNaVstupu)
                this.ZobrazitNahled();
        }
        #endregion

        #region IUzivVstup Members

        public override string Typ
        {
            get { return "INFOBARVA"; }
        }

        /// <summary>
        /// Display only: the row offers no editing.
        /// </summary>
        public override bool Editovaci
        {
            get { return false; }
        }


        /// <summary>
        /// Measured with the default font even when the heading currently uses the smaller one, so
        /// this reports the full-size width.
        /// </summary>
        public override int VratSirkuPopisku()
        {
            return TextRenderer.MeasureText(this.lblNadpis.Text, m_vychoziFont).Width;
        }


        /// <summary>
        /// Returns the swatch width, minus the units panel width when units are hidden.
        /// </summary>
        public override int VratSirkuHodnotyPozadovanou()
        {
            return this.pnlBarva.Width - (this.JednotkySkryty() ? this.pnlJednotky.Width : 0);
        }


        /// <summary>
        /// Stores the recommended width, then refreshes the minimum width and the heading font.
        /// </summary>
        public override void NastavitSirkuHodnoty(int sirka)
        {
            this.m_sirkaDoporucena = sirka;
            this.AktualizovatSirkuTxbHodnoty();
            this.AktualizovatZobrazeniNadpisu();
        }


        #endregion

        #region Private

        private void txbHodnota_TextChanged(object sender, EventArgs e)
        {
            this.AktualizovatSirkuTxbHodnoty();
        }


        private void lblPopisVpravo_TextChanged(object sender, EventArgs e)
        {
            this.AktualizovatSirkuTxbHodnoty();
        }


        private void AktualizovatSirkuTxbHodnoty()
        {
            this.AktualizovatMinimalniSirkuCeleKontrolky();
        }


        private void control_Click(object sender, EventArgs e)
        {
            this.lblNadpis.Select();
        }


        /// <summary>
        /// For example, a heading of 222, visible units of 80 and a value panel minimum of 40 give
        /// a minimum width of 342. The height is kept. ZmenaMinimalniVelikosti fires only on an
        /// actual change.
        /// </summary>
        private void AktualizovatMinimalniSirkuCeleKontrolky()
        {
            if (!m_strom.CadView.UzVstupyVizualizace)
                return;

            int sirkaTlacitkaNapov = 0;

            if (this.NahledProTlacitkoNapovedyExistuje())
                sirkaTlacitkaNapov = this.pnlNapoveda.Width;

            Size minSize = new Size(
                this.lblNadpis.Width + (this.pnlJednotky.Visible ? this.pnlJednotky.Width : 0) + this.pnlHodnoty.MinimumSize.Width ,
                (this.MinimumSize.Height));

            if (minSize != this.MinimumSize)
            {
                this.MinimumSize = minSize;
                this.ZmenaMinimalniVelikosti();
            }
        }


        /// <summary>
        /// Units count as hidden only when there is no units object and the units label is empty.
        /// </summary>
        private bool JednotkySkryty()
        {
            return this.m_jednotky == null && this.lblJedn.Text == "";
        }


        private void AktualizovatZobrazeniNadpisu()
        {
            if (m_vychoziFont == null) return; // Mono autoscales the row inside InitializeComponent, before the font is kept
            // For example, a heading measuring 250 in the default font inside a 222-wide label
            // switches to the smaller font.
            if (TextRenderer.MeasureText(this.lblNadpis.Text, m_vychoziFont).Width > this.lblNadpis.Width)
                lblNadpis.Font = m_fontMensi;
            else
                lblNadpis.Font = m_vychoziFont;
        }

        #endregion

        private void lblNadpis_TextChanged(object sender, EventArgs e)
        {
            this.AktualizovatZobrazeniNadpisu();
        }

        private void pbDetail_MouseLeave(object sender, EventArgs e)
        {
            this.pbDetail.BorderStyle = BorderStyle.None;
            this.pbDetail.BackColor = Color.Transparent;
        }

        /// <summary>
        /// Highlights the magnifier while hovered; MouseLeave restores it.
        /// </summary>
        private void pbDetail_MouseEnter(object sender, EventArgs e)
        {
            this.pbDetail.BorderStyle = BorderStyle.FixedSingle;
            this.pbDetail.BackColor = SystemColors.ActiveCaption;
        }

        private void pbDetail_Click(object sender, EventArgs e)
        {
            // The modal dialog gets the swatch's current colour and description, takes m_popis as
            // its title, and opens at a screen point derived from the magnifier.
            frmUzivVstupBarvaDetail form = new frmUzivVstupBarvaDetail(pnlBarva.BackColor, m_popisBarvy);

            form.Text = m_popis;
            form.StartPosition = FormStartPosition.Manual;
            form.SetDesktopLocation(this.pbDetail.PointToScreen(this.pbDetail.Location).X, this.pbDetail.PointToScreen(this.pbDetail.Location).Y);

            form.ShowDialog();   
        }

        /// <summary>
        /// Shown below the colour in the detail dialog; empty until NastavitVlastnosti sets it.
        /// </summary>
        private string m_popisBarvy = "";

        /// <summary>
        /// Vrací popis parametrů prvku.
        /// Klíč ve slovníku je název parametru, hodnota pak jeho popis.
        /// </summary>
        public override List<Dictionary<string, string>> VratPopisVariant()
        {
            // A single variant whose keys follow the order of NastavitVlastnosti arguments:
            // description, visibility, group, preview, RGB code and colour description.
            List<Dictionary<string, string>> list = new List<Dictionary<string, string>>();

            Dictionary<string, string> dict = new Dictionary<string, string>();

            dict.Add("popis", "Zobrazený popisek v řádce kontrolky na stránce Uživatelské vstupy.");
            dict.Add("podmínka viditelnosti", "Udává platnost celého uživatelského vstupu.");
            dict.Add("skupina", "Číslo sekce v rozmezí 1 - 4, kam má být kontrolka umístěna v okně Uživatelské vstupy.");
            dict.Add("náhled", "Relativní cesta od umístění souboru vck na soubor pro zobrazení náhledu.");
            dict.Add("RGB kód", "Řetězec obsahující RGB složky barvy oddělené čárkou. Například: „240,26,55“.");
            dict.Add("popis barvy", "Popis barvy, který se zobrazí pod barvou v okně detailu po kliknutí na tlačítko lupy na konci řádku.");

            list.Add(dict);

            return list;
        }

        private void lblNadpis_SizeChanged(object sender, EventArgs e)
        {
            this.AktualizovatZobrazeniNadpisu();
        }

        private void btnNapoveda_Click(object sender, EventArgs e)
        {
            this.ZobrazitNahled();
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uiUzivVstupInfoBarva));
            this.lblNadpis = new System.Windows.Forms.Label();
            this.pnlJednotky = new System.Windows.Forms.Panel();
            this.lblJedn = new System.Windows.Forms.Label();
            this.pnlHodnoty = new System.Windows.Forms.Panel();
            this.pnlBarva = new System.Windows.Forms.Panel();
            this.pbDetail = new System.Windows.Forms.PictureBox();
            this.lblPopisVpravo = new System.Windows.Forms.Label();
            this.pnlNapoveda = new System.Windows.Forms.Panel();
            this.btnNapoveda = new System.Windows.Forms.Button();
            this.pnlJednotky.SuspendLayout();
            this.pnlHodnoty.SuspendLayout();
            this.pnlBarva.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbDetail)).BeginInit();
            this.pnlNapoveda.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblNadpis
            // 
            this.lblNadpis.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblNadpis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblNadpis.Location = new System.Drawing.Point(0, 0);
            this.lblNadpis.Name = "lblNadpis";
            this.lblNadpis.Size = new System.Drawing.Size(222, 27);
            this.lblNadpis.TabIndex = 0;
            this.lblNadpis.Text = "nadpis\r\n testjg";
            this.lblNadpis.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.lblNadpis.SizeChanged += new System.EventHandler(this.lblNadpis_SizeChanged);
            this.lblNadpis.TextChanged += new System.EventHandler(this.lblNadpis_TextChanged);
            this.lblNadpis.Click += new System.EventHandler(this.control_Click);
            // 
            // pnlJednotky
            // 
            this.pnlJednotky.Controls.Add(this.lblJedn);
            this.pnlJednotky.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlJednotky.Location = new System.Drawing.Point(246, 0);
            this.pnlJednotky.Name = "pnlJednotky";
            this.pnlJednotky.Size = new System.Drawing.Size(80, 27);
            this.pnlJednotky.TabIndex = 1;
            // 
            // lblJedn
            // 
            this.lblJedn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblJedn.Location = new System.Drawing.Point(0, 0);
            this.lblJedn.Name = "lblJedn";
            this.lblJedn.Size = new System.Drawing.Size(80, 27);
            this.lblJedn.TabIndex = 1;
            this.lblJedn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblJedn.Click += new System.EventHandler(this.control_Click);
            // 
            // pnlHodnoty
            // 
            this.pnlHodnoty.Controls.Add(this.pnlBarva);
            this.pnlHodnoty.Controls.Add(this.lblPopisVpravo);
            this.pnlHodnoty.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlHodnoty.Location = new System.Drawing.Point(326, 0);
            this.pnlHodnoty.MinimumSize = new System.Drawing.Size(40, 0);
            this.pnlHodnoty.Name = "pnlHodnoty";
            this.pnlHodnoty.Size = new System.Drawing.Size(133, 27);
            this.pnlHodnoty.TabIndex = 2;
            this.pnlHodnoty.Click += new System.EventHandler(this.control_Click);
            // 
            // pnlBarva
            // 
            this.pnlBarva.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlBarva.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlBarva.Controls.Add(this.pbDetail);
            this.pnlBarva.Location = new System.Drawing.Point(3, 2);
            this.pnlBarva.Name = "pnlBarva";
            this.pnlBarva.Size = new System.Drawing.Size(127, 22);
            this.pnlBarva.TabIndex = 4;
            // 
            // pbDetail
            // 
            this.pbDetail.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pbDetail.Image = ((System.Drawing.Image)(resources.GetObject("pbDetail.Image")));
            this.pbDetail.Location = new System.Drawing.Point(108, 2);
            this.pbDetail.Name = "pbDetail";
            this.pbDetail.Size = new System.Drawing.Size(16, 16);
            this.pbDetail.TabIndex = 3;
            this.pbDetail.TabStop = false;
            this.pbDetail.Click += new System.EventHandler(this.pbDetail_Click);
            this.pbDetail.MouseEnter += new System.EventHandler(this.pbDetail_MouseEnter);
            this.pbDetail.MouseLeave += new System.EventHandler(this.pbDetail_MouseLeave);
            // 
            // lblPopisVpravo
            // 
            this.lblPopisVpravo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblPopisVpravo.Location = new System.Drawing.Point(157, 0);
            this.lblPopisVpravo.Margin = new System.Windows.Forms.Padding(0);
            this.lblPopisVpravo.Name = "lblPopisVpravo";
            this.lblPopisVpravo.Size = new System.Drawing.Size(0, 27);
            this.lblPopisVpravo.TabIndex = 3;
            this.lblPopisVpravo.Text = "label1";
            this.lblPopisVpravo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPopisVpravo.TextChanged += new System.EventHandler(this.lblPopisVpravo_TextChanged);
            // 
            // pnlNapoveda
            // 
            this.pnlNapoveda.Controls.Add(this.btnNapoveda);
            this.pnlNapoveda.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlNapoveda.Location = new System.Drawing.Point(222, 0);
            this.pnlNapoveda.Margin = new System.Windows.Forms.Padding(0);
            this.pnlNapoveda.Name = "pnlNapoveda";
            this.pnlNapoveda.Size = new System.Drawing.Size(24, 27);
            this.pnlNapoveda.TabIndex = 7;
            // 
            // btnNapoveda
            // 
            this.btnNapoveda.Image = ((System.Drawing.Image)(resources.GetObject("btnNapoveda.Image")));
            this.btnNapoveda.Location = new System.Drawing.Point(0, 2);
            this.btnNapoveda.Name = "btnNapoveda";
            this.btnNapoveda.Size = new System.Drawing.Size(24, 23);
            this.btnNapoveda.TabIndex = 0;
            this.btnNapoveda.UseVisualStyleBackColor = true;
            this.btnNapoveda.Click += new System.EventHandler(this.btnNapoveda_Click);
            // 
            // uiUzivVstupInfoBarva
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlHodnoty);
            this.Controls.Add(this.pnlJednotky);
            this.Controls.Add(this.pnlNapoveda);
            this.Controls.Add(this.lblNadpis);
            this.Name = "uiUzivVstupInfoBarva";
            this.pnlJednotky.ResumeLayout(false);
            this.pnlHodnoty.ResumeLayout(false);
            this.pnlBarva.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbDetail)).EndInit();
            this.pnlNapoveda.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private Label lblNadpis;
        private Panel pnlJednotky;
        private Label lblJedn;
        private Panel pnlHodnoty;
        private System.Windows.Forms.Label lblPopisVpravo;
        private PictureBox pbDetail;
        private Panel pnlBarva;
        private Panel pnlNapoveda;
        private Button btnNapoveda;
        private Font m_vychoziFont;
        private Font m_fontMensi;
        /// <summary>
        /// -1 until NastavitSirkuHodnoty stores a recommended width.
        /// </summary>
        private int m_sirkaDoporucena = -1;
    }
}
