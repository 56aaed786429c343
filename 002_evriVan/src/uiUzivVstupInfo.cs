/*
 * Shows one read-only row on the user-inputs page: a title, an optional help button, a units panel
 * and a value box with an optional text to its right. It also defines a noise-level unit converter
 * for dB and dB(A). NastavitVlastnosti fills the row and picks the displayed unit. A unit change
 * converts the default value through the IJednotky instance into the chosen unit. When the
 * user-inputs window is not visualised, no control is touched and only m_posledniNastavenaJedn and
 * m_posledniNastavenaHodnota are computed. Width changes flow from the value box to the value
 * panel's minimum size, then to the whole row's MinimumSize and ZmenaMinimalniVelikosti.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;

namespace evriVan
{
    #region Třída uiUzivVstupInfo

    /// <summary>
    /// Its shown value is always derived from m_defaultHodnota in m_defaultHodnJedn, and the text
    /// box is read-only, so the row only displays a value and lets the user pick a unit.
    /// </summary>
    public class uiUzivVstupInfo : uiUzivVstup
    {
        /// <summary>
        /// Title font captured after InitializeComponent. AktualizovatZobrazeniNadpisu also uses it
        /// as the measuring font, so it stays null until the constructor body runs.
        /// </summary>
        private Font m_vychoziFont = null;
        /// <summary>
        /// Same family and style as the title font at 6.25 pt. It is swapped onto the title when
        /// the title text does not fit the label width.
        /// </summary>
        private Font m_fontMensi = null;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblNadpis;
        private System.Windows.Forms.Panel pnlJednotky;
        private System.Windows.Forms.Label lblJedn;
        private System.Windows.Forms.ComboBox cmbJedn;
        private System.Windows.Forms.Panel pnlHodnoty;
        private System.Windows.Forms.TextBox txbHodnota;
        private System.Windows.Forms.Label lblPopisVpravo;
        private System.Windows.Forms.Panel pnlNapoveda;
        private System.Windows.Forms.Button btnNapoveda;

        /// <summary>
        /// Text shown right of the value. When it is empty, AktualizovatSirkuTxbHodnoty reserves no
        /// room for lblPopisVpravo.
        /// </summary>
        private string m_popisVpravo = "";
        /// <summary>
        /// Stays -1 until NastavitSirkuHodnoty is called. Any value of 0 or less makes the value
        /// box fill its panel instead of taking a fixed width.
        /// </summary>
        private int m_sirkaDoporucena = -1;

        public uiUzivVstupInfo()
        {
            InitializeComponent();

            m_vychoziFont = this.lblNadpis.Font;
            m_fontMensi = new Font(m_vychoziFont.FontFamily, 6.25f, m_vychoziFont.Style);
        }

        /// <summary>
        /// Of everything NajitVlastnikaParametru returns, only m_uzel is kept. txbHodnota_Enter
        /// later reaches the CadView through it.
        /// </summary>
        public uiUzivVstupInfo(Parametr parametr, Strom strom)
            : this()
        {
            m_parametr = parametr;
            m_strom = strom;

            CadSoubor csM = null;
            CadSoubor csU = null;
            string cesta = null;
            string popis = null;
            Priloha priloha = null;
            Entita entita = null;
            SchemataRegion regionSchemata = null;

            m_strom.VypocetParametru.NajitVlastnikaParametru(parametr, ref m_uzel, ref csM, ref csU, ref cesta, ref popis, ref priloha, ref entita, ref regionSchemata);
        }

        public void NastavitVlastnosti( string popis, bool bViditelnost, int skupina, string nahled,
                                        string defaultHodnota, string defaultHodnJedn, IJednotky jednotky,
                                        ArrayList dostupneJedn, string vychoziZobrazenaJedn, 
                                        string posledniNastavenaJedn, string popisVpravo)
        {
            // While m_bStart is true, cmbJedn_SelectedIndexChanged returns at once, so filling the
            // combo and selecting the default unit do not recompute the text. It is cleared only
            // in the visualised branch, before the preferred unit is selected, so that the
            // selection does convert.
            m_bStart = true;
            m_popis = popis;
            m_popisVpravo = popisVpravo;
            NastavitZakladniVlastnosti(bViditelnost, skupina, nahled);
            m_defaultHodnota = defaultHodnota;
            m_defaultHodnJedn = defaultHodnJedn;
            m_jednotky = jednotky;
            m_dostupneJednotky = dostupneJedn;
            m_vychoziZobrazenaJedn = vychoziZobrazenaJedn;
            m_posledniNastavenaJedn = posledniNastavenaJedn;

            if (this.m_strom.CadView.UzVstupyVizualizace)
            {
                this.lblNadpis.Text = m_popis;
                this.lblPopisVpravo.Text = m_popisVpravo;

                // The help panel depends on the help mode, but the button inside it depends on
                // whether a preview exists, so an empty panel can still take up space.
                this.pnlNapoveda.Visible = (m_strom.CadView.UzivatelskeVstupyZpusobNapovedy == UzivatelskeVstupyZpusobNapovedy.eInformacniTlacitkoPrimo);
                this.btnNapoveda.Visible = NahledProTlacitkoNapovedyExistuje();

                // Without a converter, the default text is shown as is, with the unit as a static
                // "[unit]" label. An empty unit leaves the label empty, which makes JednotkySkryty
                // true and hides the units panel.
                if (jednotky == null)
                {
                    this.txbHodnota.Text = defaultHodnota;
                    this.cmbJedn.Visible = false;
                    this.lblJedn.Visible = true;
                    if (defaultHodnJedn != "")
                    {
                        this.lblJedn.Text = "[" + defaultHodnJedn + "]";
                    }
                    else
                    {
                        this.lblJedn.Text = "";
                    }
                }
                else
                {
                    // Combo items are the translated names, added in the order of dostupneJedn.
                    // VybratJednotku then selects the default unit while m_bStart still blocks the
                    // handler.
                    this.txbHodnota.Text = Global.Zaokrouhleni(Global.ToDouble(defaultHodnota)).ToString();
                    this.cmbJedn.Visible = true;
                    this.lblJedn.Visible = false;

                    this.cmbJedn.Items.Clear();
                    foreach (string jedn in dostupneJedn)
                    {
                        this.cmbJedn.Items.Add(VratJednotkuVcPrekladu(jedn));
                    }

                    VybratJednotku(this.cmbJedn, defaultHodnJedn);
                }

                this.pnlJednotky.Visible = !JednotkySkryty();

                m_bStart = false;

                // Preference order: the last set unit, then the default display unit, each only if
                // it is listed in dostupneJedn; otherwise the default unit stays selected.
                // Selecting another item fires the handler, which converts the default value into
                // that unit.
                if (posledniNastavenaJedn != "" && dostupneJedn.Contains(posledniNastavenaJedn))
                {
                    VybratJednotku(cmbJedn, posledniNastavenaJedn);
                }
                else if (vychoziZobrazenaJedn != "" && dostupneJedn.Contains(vychoziZobrazenaJedn))
                {
                    VybratJednotku(cmbJedn, vychoziZobrazenaJedn);
                }

                AktualizovatMinimalniSirkuCeleKontrolky();
            }
            else
            {
                // No controls exist to update here, so the chosen unit follows the same preference
                // order as above. ZmenaJednotky then stores the converted value as text. Without a
                // converter, the default value is taken unchanged.
                m_posledniNastavenaJedn = defaultHodnJedn;

                if (jednotky != null)
                {
                    if (posledniNastavenaJedn != "" && dostupneJedn.Contains(posledniNastavenaJedn))
                    {
                        m_posledniNastavenaJedn = posledniNastavenaJedn;
                    }
                    else if (vychoziZobrazenaJedn != "" && dostupneJedn.Contains(vychoziZobrazenaJedn))
                    {
                        m_posledniNastavenaJedn = vychoziZobrazenaJedn;
                    }

                    ZmenaJednotky(m_posledniNastavenaJedn);
                }
                else
                {
                    m_posledniNastavenaHodnota = m_defaultHodnota;
                }
            }
        }

        /// <summary>
        /// The unit column and title column get the shared widths, so rows stacked on the page line
        /// up.
        /// </summary>
        public override void NastavitStyly(int sirkaSlJedn, int sirkaSlLabel, int vyskaRadky, Color barvaPozadi, Font font)
        {
            base.NastavitStyly(sirkaSlJedn, sirkaSlLabel, vyskaRadky, barvaPozadi, font);

            this.pnlJednotky.Width = sirkaSlJedn;
            this.lblNadpis.Width = sirkaSlLabel;
        }

        private void cmbJedn_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_bStart) { return; }

            // The conversion always starts from the default value and unit, not from the text now
            // shown, so switching units back and forth never piles up rounding. For example, a
            // default of 10 dB selected as dB(A) gives 10 through JednHlucnosti.
            txbHodnota.Text = m_jednotky.Zaokrouhleni(m_jednotky.VratHodnotu(VratJednotku(cmbJedn), m_defaultHodnJedn, Global.ToDouble(m_defaultHodnota)), VratJednotku(cmbJedn), m_strom.CadView.ZpusobZaokruhlovaniUzivVstupy).ToString();
            m_posledniNastavenaJedn = VratJednotku(cmbJedn);
        }

        /// <summary>
        /// Same conversion as the combo handler, but the result is stored as text with a comma
        /// turned into a period. So a culture that formats 12.5 as "12,5" still stores "12.5".
        /// </summary>
        private void ZmenaJednotky(string novaJedn)
        {
            // změna uživatelské jednotky v dropDown menu před zobrazením stránky uživatelských vstupů
            m_posledniNastavenaHodnota = m_jednotky.Zaokrouhleni(m_jednotky.VratHodnotu(novaJedn, m_defaultHodnJedn, Global.ToDouble(m_defaultHodnota)), novaJedn, m_strom.CadView.ZpusobZaokruhlovaniUzivVstupy).ToString().Replace(",", ".");
            m_posledniNastavenaJedn = novaJedn;
        }

        /// <summary>
        /// Only the unit argument affects this row. Returns false only when a visualised row with a
        /// converter gets a unit that is not in m_dostupneJednotky.
        /// </summary>
        public override bool SimulovatZadaniUzivVstupu(string hodnota, string jedn, bool bZadanoUzivatelem, Chyby chyby)
        {
            if (!m_bViditelnost)
            { // postup, když je kontrolka schovaná

                // A hidden row records the unit without converting, so m_posledniNastavenaHodnota
                // keeps its earlier value.
                m_posledniNastavenaJedn = jedn;

                return true;
            }

            if (this.m_strom.CadView.UzVstupyVizualizace == true)
            { // postup v zobrazeném okně

                if (m_jednotky != null)
                {
                    if (m_dostupneJednotky.Contains(jedn))
                    {
                        VybratJednotku(cmbJedn, jedn);
                    }
                    else
                    {
                        // The translated message is used as a format string with the title as {0}
                        // and the unit as {1}. Without a dictionary entry, a fixed Czech message
                        // is built instead.
                        string popis = "cfg_chyba_nacitani_jedn";
                        if (m_strom.CadView.Slovnik != null && m_strom.CadView.Slovnik.ExistujePreklad(popis, m_strom.CadView.SlovnikVybranyJazyk))
                        {
                            m_strom.CadView.Slovnik.PrelozSlovo(ref popis, m_strom.CadView.SlovnikVybranyJazyk);
                            popis = string.Format(popis, lblNadpis.Text, jedn);
                        }
                        else
                        {
                            popis = "Uživatelský vstup '" + lblNadpis.Text + "' - nepodařilo se najít a vybrat jednotku: " + jedn;
                        }
                        chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim2, popis, MistoAplikace.eUzivatelskeVstupy, TypChyby.eChyba));
                        return false;
                    }
                }

                return true;
            }
            else
            {
                // postup, když je okno skryté a pouze se načítají hodnoty do kontrolek
                if (m_jednotky != null && m_posledniNastavenaJedn != jedn)
                {
                    // Runs only when the unit really changes, so repeated calls with the same unit
                    // do not call ZmenaHodnotyParam again.
                    ZmenaJednotky(jedn);
                    ZmenaHodnotyParam();
                }
            }

            return true;
        }

        private void txbHodnota_Enter(object sender, EventArgs e)
        {
            // In dynamic help mode, focusing the value box shows the preview. In the other modes,
            // the preview comes from btnNapoveda.
            if (this.m_uzel.Strom.CadView.UzivatelskeVstupyZpusobNapovedy == UzivatelskeVstupyZpusobNapovedy.eDynamicka)
            {
                ZobrazitNahled();
            }
        }

        public override string Typ
        {
            get { return "INFO"; }
        }

        public override bool Editovaci
        {
            get { return true; }
        }

        public override int VratSirkuPopisku()
        {
            // Measured with the default font, not the label's current font, so the width does not
            // shrink after the smaller font has been swapped in.
            return TextRenderer.MeasureText(this.lblNadpis.Text, m_vychoziFont).Width;
        }

        public override int VratSirkuHodnotyPozadovanou()
        {
            // Five pixels of slack on top of the text width. When the units panel is hidden, its
            // width is subtracted because the value may use that space, so the result can be
            // negative: 60 px text and an 80 px hidden panel give -15.
            return TextRenderer.MeasureText(txbHodnota.Text, txbHodnota.Font).Width + 5 - (JednotkySkryty() ? pnlJednotky.Width : 0);
        }

        public override void NastavitSirkuHodnoty(int sirka)
        {
            // Storing the width first matters: AktualizovatSirkuTxbHodnoty reads it, and a wider
            // or narrower title column can change which font fits.
            m_sirkaDoporucena = sirka;
            AktualizovatSirkuTxbHodnoty();
            AktualizovatZobrazeniNadpisu();
        }

        private void txbHodnota_TextChanged(object sender, EventArgs e)
        {
            AktualizovatSirkuTxbHodnoty();
        }

        private void lblPopisVpravo_TextChanged(object sender, EventArgs e)
        {
            AktualizovatSirkuTxbHodnoty();
        }

        /// <summary>
        /// With a recommended width, the box gets that width plus the hidden units panel's width,
        /// unless the text is wider. In that case, and when no width is recommended, the box
        /// stretches across the panel. For example, a recommended width of 100 with a hidden 80 px
        /// units panel and the box at X = 3 gives a 180 px box and a panel minimum of 186.
        /// </summary>
        private void AktualizovatSirkuTxbHodnoty()
        {
            int sirkaText = TextRenderer.MeasureText(txbHodnota.Text, txbHodnota.Font).Width;
            int vyska = this.pnlHodnoty.Height;

            if (m_sirkaDoporucena > 0)
            {
                int skutSirka = m_sirkaDoporucena;
                if (JednotkySkryty()) { skutSirka += pnlJednotky.Width; }

                if (sirkaText > skutSirka)
                {
                    this.pnlHodnoty.MinimumSize = new Size(40, vyska);

                    // The right anchor is dropped while Width is set and then restored, so the box
                    // keeps the new right margin when the panel resizes later. A 133 px panel with
                    // X = 3 gives a box of 133 - 6 + 1 = 128.
                    this.txbHodnota.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                    this.txbHodnota.Width = this.pnlHodnoty.Width - this.txbHodnota.Location.X * 2 + 1;
                    this.txbHodnota.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                    if (sirkaText < this.txbHodnota.Width)
                    {
                        this.pnlHodnoty.MinimumSize = new Size(sirkaText + this.txbHodnota.Location.X * 2, 0);
                    }
                    else
                    {
                        this.pnlHodnoty.MinimumSize = new Size(this.txbHodnota.Width + this.txbHodnota.Location.X * 2 + 1, vyska);
                    }
                }
                else
                {
                    this.pnlHodnoty.MinimumSize = new Size(skutSirka + this.txbHodnota.Location.X * 2, vyska);
                    this.txbHodnota.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                    this.txbHodnota.Width = skutSirka;

                    // The right-hand text is measured, placed just after the box's margins and
                    // given 5 px of slack, and the panel minimum grows by its width.
                    if (m_popisVpravo != "")
                    {
                        int sirkaPopisVpravo = TextRenderer.MeasureText(m_popisVpravo, lblPopisVpravo.Font).Width;
                        this.pnlHodnoty.MinimumSize = new Size(skutSirka + this.txbHodnota.Location.X * 2 + sirkaPopisVpravo, vyska);
                        this.lblPopisVpravo.Location = new Point(skutSirka + this.txbHodnota.Location.X * 2, this.lblPopisVpravo.Location.Y);
                        this.lblPopisVpravo.Width = sirkaPopisVpravo + 5;
                    }
                }
            }
            else
            {
                this.pnlHodnoty.MinimumSize = new Size(40, vyska);

                this.txbHodnota.Anchor = AnchorStyles.Top | AnchorStyles.Left;
                this.txbHodnota.Width = this.pnlHodnoty.Width - this.txbHodnota.Location.X * 2 + 1;
                this.txbHodnota.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                if (sirkaText < this.txbHodnota.Width)
                {
                    this.pnlHodnoty.MinimumSize = new Size(sirkaText + this.txbHodnota.Location.X * 2, vyska);
                }
                else
                {
                    this.pnlHodnoty.MinimumSize = new Size(this.txbHodnota.Width + this.txbHodnota.Location.X * 2 + 1, vyska);
                }
            }

            // Every layout pass ends by passing the value panel's new minimum on to the row's
            // minimum.
            AktualizovatMinimalniSirkuCeleKontrolky();
        }

        /// <summary>
        /// Shared click handler of the title, the unit label and the value panel.
        /// </summary>
        private void control_Click(object sender, EventArgs e)
        {
            lblNadpis.Select();
        }

        /// <summary>
        /// The minimum width is the sum of the title width, the units panel width if shown, the
        /// value panel's minimum width and the help panel width if a preview exists, for example
        /// 222 + 80 + 40 + 24 = 366. The height is kept. ZmenaMinimalniVelikosti is called only
        /// when the size actually changes.
        /// </summary>
        private void AktualizovatMinimalniSirkuCeleKontrolky()
        {
            if (this.m_strom.CadView.UzVstupyVizualizace == false) { return; }

            int sirkaTlacitkoNapoveda = 0;
            if (NahledProTlacitkoNapovedyExistuje())
            {
                sirkaTlacitkoNapoveda += pnlNapoveda.Width;
            }

            Size newMinSize = new Size(lblNadpis.Width + (!JednotkySkryty() ? pnlJednotky.Width : 0) + pnlHodnoty.MinimumSize.Width + sirkaTlacitkoNapoveda, MinimumSize.Height);

            if (newMinSize != MinimumSize)
            {
                MinimumSize = newMinSize;
                ZmenaMinimalniVelikosti();
            }
        }

        /// <summary>
        /// Hidden only without a converter and with an empty unit label. The designer text "label1"
        /// keeps the panel counted as shown until NastavitVlastnosti sets the label.
        /// </summary>
        private bool JednotkySkryty()
        {
            return (m_jednotky == null && lblJedn.Text == "");
        }

        /// <summary>
        /// Measuring always with the default font lets a title that fits again return to the
        /// default font after a widening.
        /// </summary>
        private void AktualizovatZobrazeniNadpisu()
        {
            if (m_vychoziFont == null) return; // Mono autoscales the row inside InitializeComponent, before the font is kept
            if (TextRenderer.MeasureText(lblNadpis.Text, m_vychoziFont).Width > lblNadpis.Width)
            {
                lblNadpis.Font = m_fontMensi;
            }
            else
            {
                lblNadpis.Font = m_vychoziFont;
            }
        }

        private void lblNadpis_TextChanged(object sender, EventArgs e)
        {
            AktualizovatZobrazeniNadpisu();
        }

        /// <summary>
        /// Returns four rows of parameter descriptions: the base row, the base row with the
        /// right-hand text, the base row with units, and the units row with the right-hand text.
        /// Each row copies its predecessor's dictionary, so adding keys never changes an earlier
        /// row.
        /// </summary>
        public override List<Dictionary<string, string>> VratPopisVariant()
        {
            List<Dictionary<string, string>> pole = new List<Dictionary<string, string>>();

            Dictionary<string, string> rowDefault = new Dictionary<string, string>();
            rowDefault.Add("popis", "Zobrazený popisek v řádce kontrolky na stránce Uživatelské vstupy.");
            rowDefault.Add("podmínka viditelnosti", "Udává platnost celého uživatelského vstupu.");
            rowDefault.Add("skupina", "Číslo sekce v rozmezí 1 - 4, kam má být kontrolka umístěna v okně Uživatelské vstupy.");
            rowDefault.Add("náhled", "Relativní cesta od umístění souboru vck na soubor pro zobrazení náhledu.");
            rowDefault.Add("defaultní hodnota", "Přednastavená hodnota odpovědi uživatelského vstupu.");
            rowDefault.Add("defaultní jednotka", "Jednotka defaultní hodnoty");
            pole.Add(rowDefault);

            Dictionary<string, string> row1 = new Dictionary<string, string>(rowDefault);
            row1.Add("popis vpravo", "Zobrazený popisek v řádce kontrolky na stránce Uživatelské vstupy vpravo za hodnotou.");
            pole.Add(row1);

            Dictionary<string, string> rowJednot = new Dictionary<string, string>(rowDefault);
            rowJednot.Add("typ jednotek", "Veličina, ve které jsou hodnoty přepočítávány.");
            rowJednot.Add("pole dostupných jednotek", "Pole jednotek vybrané veličiny, ve kterých je možné hodnoty zobrazit.");
            rowJednot.Add("výchozí jednotka pro zobrazení", "Obsahuje jednotku, která je použita pro výchozí zobrazení hodnoty.");
            pole.Add(rowJednot);

            Dictionary<string, string> row3 = new Dictionary<string, string>(rowJednot);
            row3.Add("popis vpravo", "Zobrazený popisek v řádce kontrolky na stránce Uživatelské vstupy vpravo za hodnotou.");
            pole.Add(row3);

            return pole;
        }

        private void lblNadpis_SizeChanged(object sender, EventArgs e)
        {
            AktualizovatZobrazeniNadpisu();
        }

        /// <summary>
        /// A click on the button always shows the preview, whatever the help mode.
        /// </summary>
        private void btnNapoveda_Click(object sender, EventArgs e)
        {
            ZobrazitNahled();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The docked controls are added value panel first and title last. WinForms docks in
        /// reverse collection order, so from left to right the row is title, help panel, units
        /// panel, then the value panel filling the rest.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uiUzivVstupInfo));
            this.lblNadpis = new System.Windows.Forms.Label();
            this.pnlJednotky = new System.Windows.Forms.Panel();
            this.cmbJedn = new System.Windows.Forms.ComboBox();
            this.lblJedn = new System.Windows.Forms.Label();
            this.pnlHodnoty = new System.Windows.Forms.Panel();
            this.txbHodnota = new System.Windows.Forms.TextBox();
            this.lblPopisVpravo = new System.Windows.Forms.Label();
            this.pnlNapoveda = new System.Windows.Forms.Panel();
            this.btnNapoveda = new System.Windows.Forms.Button();
            this.pnlJednotky.SuspendLayout();
            this.pnlHodnoty.SuspendLayout();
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
            this.pnlJednotky.Controls.Add(this.cmbJedn);
            this.pnlJednotky.Controls.Add(this.lblJedn);
            this.pnlJednotky.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlJednotky.Location = new System.Drawing.Point(246, 0);
            this.pnlJednotky.Name = "pnlJednotky";
            this.pnlJednotky.Size = new System.Drawing.Size(80, 27);
            this.pnlJednotky.TabIndex = 1;
            // 
            // cmbJedn
            // 
            this.cmbJedn.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbJedn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbJedn.FormattingEnabled = true;
            this.cmbJedn.Location = new System.Drawing.Point(3, 3);
            this.cmbJedn.Name = "cmbJedn";
            this.cmbJedn.Size = new System.Drawing.Size(77, 21);
            this.cmbJedn.TabIndex = 0;
            this.cmbJedn.Visible = false;
            this.cmbJedn.SelectedIndexChanged += new System.EventHandler(this.cmbJedn_SelectedIndexChanged);
            // 
            // lblJedn
            // 
            this.lblJedn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblJedn.Location = new System.Drawing.Point(0, 0);
            this.lblJedn.Name = "lblJedn";
            this.lblJedn.Size = new System.Drawing.Size(80, 27);
            this.lblJedn.TabIndex = 1;
            this.lblJedn.Text = "label1";
            this.lblJedn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblJedn.Click += new System.EventHandler(this.control_Click);
            // 
            // pnlHodnoty
            // 
            this.pnlHodnoty.Controls.Add(this.txbHodnota);
            this.pnlHodnoty.Controls.Add(this.lblPopisVpravo);
            this.pnlHodnoty.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlHodnoty.Location = new System.Drawing.Point(326, 0);
            this.pnlHodnoty.MinimumSize = new System.Drawing.Size(40, 0);
            this.pnlHodnoty.Name = "pnlHodnoty";
            this.pnlHodnoty.Size = new System.Drawing.Size(133, 27);
            this.pnlHodnoty.TabIndex = 2;
            this.pnlHodnoty.Click += new System.EventHandler(this.control_Click);
            // 
            // txbHodnota
            // 
            this.txbHodnota.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txbHodnota.BackColor = System.Drawing.SystemColors.Info;
            this.txbHodnota.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txbHodnota.Location = new System.Drawing.Point(3, 3);
            this.txbHodnota.Name = "txbHodnota";
            this.txbHodnota.ReadOnly = true;
            this.txbHodnota.Size = new System.Drawing.Size(126, 20);
            this.txbHodnota.TabIndex = 0;
            this.txbHodnota.TextChanged += new System.EventHandler(this.txbHodnota_TextChanged);
            this.txbHodnota.Enter += new System.EventHandler(this.txbHodnota_Enter);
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
            this.pnlNapoveda.TabIndex = 5;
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
            // uiUzivVstupInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlHodnoty);
            this.Controls.Add(this.pnlJednotky);
            this.Controls.Add(this.pnlNapoveda);
            this.Controls.Add(this.lblNadpis);
            this.Name = "uiUzivVstupInfo";
            this.pnlJednotky.ResumeLayout(false);
            this.pnlHodnoty.ResumeLayout(false);
            this.pnlHodnoty.PerformLayout();
            this.pnlNapoveda.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }

    #endregion

    #region Třída jednHlucnosti

    /// <summary>
    /// IJednotky for noise levels, where a value in dB and in dB(A) is treated as the same number.
    /// </summary>
    public class JednHlucnosti : IJednotky 
    {
        /// <summary>
        /// Maps the display name to the internal symbol used in comparisons, for example "dB(A)" to
        /// "dBA".
        /// </summary>
        private Hashtable m_mapaJednotek = new Hashtable();
        /// <summary>
        /// Maps the display name to a description; both names map to "decibel".
        /// </summary>
        private Hashtable m_mapaPopisu = new Hashtable();

        public JednHlucnosti()
        {
            //                      <nazev jednotky widget>     <označení SI>
            m_mapaJednotek.Add("dB", "dB");
            m_mapaJednotek.Add("dB(A)", "dBA");

            //                      <nazev jednotky widget>     <popis jednotky widget>
            m_mapaPopisu.Add("dB", "decibel");
            m_mapaPopisu.Add("dB(A)", "decibel");
        }

        /// <summary>
        /// A known display name is first turned into its symbol; any other string is compared as
        /// given. "dB(A)" becomes "dBA" and gives 2, while an unknown name such as "Pa" gives the
        /// fallback of 8.
        /// </summary>
        public int VratPocetMistProZaokrouhleni(string jmenoJednotky)
        {
            if (m_mapaJednotek.Contains(jmenoJednotky))
            {
                jmenoJednotky = (string)m_mapaJednotek[jmenoJednotky];
            }

            int vysledek = 8;

            if ("dB" == jmenoJednotky)
            {
                vysledek = 2;
            }
            else if ("dBA" == jmenoJednotky)
            {
                vysledek = 2;
            }

            return vysledek;
        }

        public double VratHodnotu(string novaJednotka, string puvodniJednotka, double puvodniHodnota)
        {
            // This check comes before every other, so when jednotky.bO is false, even identical
            // units give 0.
            if (!jednotky.bO)
            {
                return 0;
            }

            // Equal names return the value untouched even when the name is not in the map.
            if (puvodniJednotka == novaJednotka)
            {
                return puvodniHodnota;
            }
            else
            {
                // -9999 marks an impossible conversion, and callers cannot tell it from a real
                // value of -9999. Keys are display names, so passing the symbol "dBA" also ends
                // here.
                if (!m_mapaJednotek.Contains(puvodniJednotka))
                {
                    return -9999;
                }

                if (!m_mapaJednotek.Contains(novaJednotka))
                {
                    return -9999; //prevod neni mozny pro zvolene jednotky
                }

                string novaJednSI = (string) m_mapaJednotek[novaJednotka];
                string puvJednSI = (string)m_mapaJednotek[puvodniJednotka];

                // Between dB and dB(A) the number is passed through unchanged, so 85 dB converted
                // to dB(A) gives 85.
                if (novaJednSI == "dB")
                {
                    if (puvJednSI == "dBA")
                    {
                        return puvodniHodnota;
                    }
                }
                else if (novaJednSI == "dBA")
                {
                    if (puvJednSI == "dB")
                    {
                        return puvodniHodnota;
                    }
                }

                return -9999; //prevod neni mozny pro zvolene jednotky
            }
        }

        /// <summary>
        /// Builds a new list of display names on each call. Hashtable enumeration order is not
        /// defined, so the order may differ from the insertion order.
        /// </summary>
        public System.Collections.ArrayList NazvyJednotek
        {
            get
            {
                System.Collections.IDictionaryEnumerator jedn = this.m_mapaJednotek.GetEnumerator();
                System.Collections.ArrayList nazvy = new System.Collections.ArrayList();

                while (jedn.MoveNext())
                {
                    nazvy.Add(jedn.Key.ToString());
                }

                return nazvy;
            }
        }

        /// <summary>
        /// Returns the internal table itself, so a caller that edits it changes this instance's
        /// descriptions.
        /// </summary>
        public Hashtable Popisy
        {
            get
            {
                return m_mapaPopisu;
            }
        }

        public string JmenoSIjednotky
        {
            get
            {
                return "dB";
            }
        }

        /// <summary>
        /// The unit and rounding mode are not used; the value is always rounded by
        /// Global.Zaokrouhleni.
        /// </summary>
        public double Zaokrouhleni(double hodnota, string jednotka, ZpusobZaokrouhlovaniUzivVstupy zpusob)
        {
            return Global.Zaokrouhleni(hodnota);
        }

        public string Typ
        {
            get { return "HLUCNOST"; }
        }
    }
    #endregion
}
