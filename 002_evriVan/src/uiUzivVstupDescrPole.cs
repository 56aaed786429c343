/*
 * Shows a read-only row of values side by side: a bold title label, a help button panel, a units
 * panel and a table with one centered bold label per value. The parameter constructor finds the
 * owning node through the tree's parameter computation. NastavitVlastnosti then builds the columns
 * and labels from the default values, but only when the view shows user inputs visually; otherwise
 * it just records the defaults as the last set value. Width queries measure the title and value
 * labels, and NastavitSirkuHodnoty refreshes the minimum size and shrinks the title font when the
 * text overflows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace evriVan
{
    /// <summary>
    /// Uživatelský vstup DESCRPOLE. Slouží pro zobrazení pole hodnot ve sloupcích vedle sebe.
    /// </summary>
    public partial class uiUzivVstupDescrPole : uiUzivVstup
    {
        /// <summary>
        /// Font the designer gives the title; m_fontMensi keeps its family and style at 6.25 points
        /// and is used when the title text is wider than the label.
        /// </summary>
        private Font m_vychoziFont;
        private Font m_fontMensi;

        /// <summary>
        /// One label per displayed value, in column order. It is filled only in the visual branch
        /// of NastavitVlastnosti, and VratSirkuHodnotyPozadovanou reads its first m_pocetPoli
        /// entries.
        /// </summary>
        private List<Label> m_polePopisu = new List<Label>();
        /// <summary>
        /// When false, JednotkySkryty is true, so the units panel is hidden and its width is left
        /// out of the minimum width.
        /// </summary>
        private bool m_bRezervaJednotky = true;
        private int m_pocetPoli;
        /// <summary>
        /// Width last passed to NastavitSirkuHodnoty; -1 until that call.
        /// </summary>
        private int m_sirkaDoporucena = -1;

        public uiUzivVstupDescrPole()
        {
            // The designer controls must exist before the title font can be read.
            InitializeComponent();

            m_vychoziFont = lblNadpis.Font;
            m_fontMensi = new Font(m_vychoziFont.FontFamily, 6.25f, m_vychoziFont.Style);
        }

        public uiUzivVstupDescrPole(Parametr parametr, Strom strom)
            : this()
        {
            // These fields must be set before the owner lookup; only m_uzel is kept from the ref
            // results, the other owner values stay local.
            m_parametr = parametr;
            m_strom = strom;

            CadSoubor vlastnikIdCelku = null, vlastnikModul = null;
            string vlastnikSablona = null;
            string vlastnikRegionSablona = null;
            Priloha vlastnikPriloha = null;
            Entita vlastnikEntita = null;
            SchemataRegion vlastnikSchemataRegion = null;

            m_strom.VypocetParametru.NajitVlastnikaParametru(parametr, ref m_uzel, ref vlastnikIdCelku, ref vlastnikModul, ref vlastnikSablona,
                ref vlastnikRegionSablona, ref vlastnikPriloha, ref vlastnikEntita, ref vlastnikSchemataRegion);
        }

        /// <summary>
        /// Reads m_strom.CadView, so it needs the parameter constructor first; defaultHodnota is
        /// indexed up to pocetPoli, so it must have at least that many items.
        /// </summary>
        public void NastavitVlastnosti(string popis, bool bViditelnost, int skupina, string nahled, object[] defaultHodnota, bool bRezervaJednotky, int pocetPoli)
        {
            m_bStart = true;
            m_popis = popis;
            m_pocetPoli = pocetPoli;

            NastavitZakladniVlastnosti(bViditelnost, skupina, nahled);
            m_defaultHodnota = defaultHodnota;
            m_bRezervaJednotky = bRezervaJednotky;

            // pokud mase zapnuto jen vyhodnoceni vlastni se uiUzivVstup, bez obrazovky uzivatelskych vstupu
            // tak nepotrebujeme vytvaret uz ani tyto prvky
            if (m_strom.CadView.UzVstupyVizualizace)
            {
                lblNadpis.Text = m_popis;
                pnlNapoveda.Visible = m_strom.CadView.UzivatelskeVstupyZpusobNapovedy
                    == UzivatelskeVstupyZpusobNapovedy.eInformacniTlacitkoPrimo;
                btnNapoveda.Visible = NahledProTlacitkoNapovedyExistuje();
               
                m_polePopisu.Clear();
                tlpHodnoty.Controls.Clear();
                // Every column gets an equal share by integer division: 3 fields give 100/3 = 33
                // percent each, 7 fields give 14 percent each.
                tlpHodnoty.ColumnCount = pocetPoli;
                for (int i = 0; i < pocetPoli; i++)
                {
                    if (i < tlpHodnoty.ColumnStyles.Count)
                    {
                        ColumnStyle colStyle = tlpHodnoty.ColumnStyles[i];
                        colStyle.SizeType = SizeType.Percent;
                        colStyle.Width = 100 / pocetPoli;
                    }
                    else
                        tlpHodnoty.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100 / pocetPoli));
                }
                // Drops surplus styles left by the designer, e.g. its three styles become two when
                // pocetPoli is 2.
                while (tlpHodnoty.ColumnStyles.Count > pocetPoli)
                    tlpHodnoty.ColumnStyles.RemoveAt(pocetPoli);

                for (int i = 0; i < pocetPoli; i++)
                {
                    Label lblPopis = new Label();
                    lblPopis.Dock = DockStyle.Fill;
                    lblPopis.TextAlign = ContentAlignment.MiddleCenter;
                    lblPopis.Font = new Font(lblPopis.Font, FontStyle.Bold);
                    // Concatenating with an empty string turns a null default into empty text
                    // instead of throwing.
                    lblPopis.Text = "" + defaultHodnota[i];
                    tlpHodnoty.Controls.Add(lblPopis, i, 0);
                    m_polePopisu.Add(lblPopis);
                }

                lblJedn.Visible = true;

                // pokud bylo false, tak jednotky nejsou zobrazovany a nevyhrazuje se pro ně místo
                pnlJednotky.Visible = !JednotkySkryty();

                m_bStart = false;
                // Runs after m_bStart is cleared, once all value labels and panel visibility are
                // in place.
                AktualizovatMinimalniSirkuCeleKontrolky();                
            }
            else
            {
                // No controls are built in this mode; the defaults still serve as the current
                // value.
                m_posledniNastavenaHodnota = m_defaultHodnota;
            }
        }

        public override void NastavitStyly(int sirkaSlJedn, int sirkaSlLabel, int vyskaRadky, Color barvaPozadi, Font font)
        {
            base.NastavitStyly(sirkaSlJedn, sirkaSlLabel, vyskaRadky, barvaPozadi, font);

            this.pnlJednotky.Width = sirkaSlJedn;
            lblNadpis.Width = sirkaSlLabel;
        }

        /// <summary>
        /// A hidden input only records the unit. In non-visual mode a changed unit triggers
        /// ZmenaHodnotyParam once and the same unit does nothing; the value string is never checked
        /// and the result is always true.
        /// </summary>
        public override bool SimulovatZadaniUzivVstupu(string hodnota, string jedn, bool bZadanoUzivatelem, Chyby chyby)
        {
            if (!m_bViditelnost)
            {
                m_posledniNastavenaJedn = jedn;
                return true;
            }

            if (m_strom.CadView.UzVstupyVizualizace)
            { } // tady neni co kontrolovat, uiUzivVstup na to sam nastavuje zobrazeni ciselnych hodnot/textu
            else
            {
                if (m_posledniNastavenaJedn != jedn)
                {
                    m_posledniNastavenaJedn = jedn;                    
                    ZmenaHodnotyParam();
                }
                return true;
                
            }

            // tady neni co kontrolovat, uiUzivVstup na to sam nastavuje zobrazeni ciselnych hodnot/textu
            return true;
        }
        
        /// <summary>
        /// Keyword that identifies this input type.
        /// </summary>
        public override string Typ { get { return "DESCRPOLE"; } }
        
        /// <summary>
        /// Values are only displayed, never typed in.
        /// </summary>
        public override bool Editovaci
        {
            get { return false; }
        }
                       
        public override int VratSirkuPopisku()
        {
            return TextRenderer.MeasureText(lblNadpis.Text, m_vychoziFont).Width;
        }

        public override int VratSirkuHodnotyPozadovanou()
        {
            int sirka = 0;
            for (int i = 0; i < m_pocetPoli; i++)
                sirka += TextRenderer.MeasureText(m_polePopisu[i].Text, m_polePopisu[i].Font).Width;
            
            // Sum of measured label widths plus 5 pixels, minus the units width when units are
            // hidden: labels 30 and 40 with an 80-wide hidden units panel give 30 + 40 + 5 - 80 =
            // -5.
            return sirka + 5 - (JednotkySkryty() ? pnlJednotky.Width : 0);
        }

        public override void NastavitSirkuHodnoty(int sirka)
        {        
            // The width is stored, then the minimum size and the title font are recomputed.
            m_sirkaDoporucena = sirka;
            AktualizovatSirkuTxbHodnoty();
            AktualizovatZobrazeniNadpisu();            
        }

        private void AktualizovatSirkuTxbHodnoty()
        {           
            AktualizovatMinimalniSirkuCeleKontrolky();
        }

        /// <summary>
        /// Clicks on the title, units or value area move focus to the title label.
        /// </summary>
        private void control_Click(object sender, EventArgs e)
        {
            lblNadpis.Select();
        }

       
        /// <summary>
        /// Minimum width is title + reserved units + value panel minimum + help panel when a
        /// preview exists, e.g. 222 + 80 + 40 + 24 = 366 with designer sizes; the height is kept.
        /// </summary>
        private void AktualizovatMinimalniSirkuCeleKontrolky()
        {
            // jen pokud generuju visualni vystup s uzivInterface
            if (!m_strom.CadView.UzVstupyVizualizace)
            {
                return;
            }

            int sirkaTlacitkaNapovedy = 0;
            if (NahledProTlacitkoNapovedyExistuje())
            {
                sirkaTlacitkaNapovedy += pnlNapoveda.Width;
            }

            Size minVelikost = new Size(lblNadpis.Width +
                (!JednotkySkryty() ? pnlJednotky.Width : 0) + pnlHodnoty.MinimumSize.Width + sirkaTlacitkaNapovedy,
                MinimumSize.Height);
            // Notifies through ZmenaMinimalniVelikosti only on an actual change, so repeated calls
            // with the same layout raise nothing.
            if (minVelikost != MinimumSize)
            {
                MinimumSize = minVelikost;
                ZmenaMinimalniVelikosti();
            }
        }
        
        private bool JednotkySkryty()
        {
            return !m_bRezervaJednotky;
        }

        private void AktualizovatZobrazeniNadpisu()
        {
            // Measures with the default font even while the smaller one is shown, so the title
            // returns to normal size once the label gets wide enough.
            if (TextRenderer.MeasureText(lblNadpis.Text, m_vychoziFont).Width > lblNadpis.Width)
                lblNadpis.Font = m_fontMensi;
            else
                lblNadpis.Font = m_vychoziFont;
        }

        private void lblNadpis_TextChanged(object sender, EventArgs e)
        {
            // New title text may fit differently, so the font choice is redone.
            AktualizovatZobrazeniNadpisu();
        }

        /// <summary>
        /// One variant whose keys describe, in order, the arguments of NastavitVlastnosti: title,
        /// visibility, group, preview, default values, units reservation and value count.
        /// </summary>
        public override List<Dictionary<string, string>> VratPopisVariant()
        {
            List<Dictionary<string, string>> popisVariant = new List<Dictionary<string, string>>();

            Dictionary<string, string> v1 = new Dictionary<string, string>();
            v1.Add("popis", "Zobrazený popisek v řádce kontrolky na stránce Uživatelské vstupy.");
            v1.Add("podmínka viditelnosti", "Udává platnost celého uživatelského vstupu.");
            v1.Add("skupina", "Číslo sekce v rozmezí 1 - 4, kam má být kontrolka umístěna v okně Uživatelské vstupy.");
            v1.Add("náhled", "Relativní cesta od umístění souboru vck na soubor pro zobrazení náhledu.");
            v1.Add("defaultní pole hodnot", "Přednastavené pole hodnot uživatelského vstupu.");
            v1.Add("rezervovat místo pro jednotky", "Pravdivostní hodnota. Určuje, jestli má být v kontrolce rezervováno za nadpisem místo pro jednotky kvůli správnému zarovnání polí hodnot například se vstupem INPUTPOLE.");
            v1.Add("počet zobrazovaných hodnot", "Počet zobrazovaných hodnot");

            popisVariant.Add(v1);

            return popisVariant;
        }

        private void btnNapoveda_Click(object sender, EventArgs e)
        {
            // The help button opens the preview provided by the base input.
            this.ZobrazitNahled();
        }
    }    
}
