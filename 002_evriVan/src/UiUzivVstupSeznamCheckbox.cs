using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace evriVan
{
    /// <summary>
    /// Vstupní checkbox s rozbalovacím seznamem - ovládací prvek
    /// </summary>
    public partial class uiUzivVstupSeznamCheckbox : uiUzivVstup
    {
        ///<summary>
        ///Hodnota, pokud checkbox není označen
        ///</summary>
        public const string UNCHECKED = "#null";

        #region Vlastnosti

        /// <summary>
        /// Seznam hodnot pro kombobox
        /// </summary>
        ArrayList m_seznam;

        /// <summary>
        /// Seznam prvků pro zobrazení
        /// </summary>
        List<CmbItem> m_seznamZobrazeny = new List<CmbItem>();

        /// <summary>
        /// Mapa pro vyhledání zobrazení hodnoty
        /// </summary>
        Dictionary<string, string> m_mapaProZobrazeni;

        /// <summary>
        /// Vychozi font popisku
        /// </summary>
        Font m_vychoziFont;

        /// <summary>
        /// Menší font popisku
        /// </summary>
        Font m_fontMensi;

        /// <summary>
        /// Index vybrané položky
        /// </summary>
        int m_indexSel = -1;

        /// <summary>
        /// Poslední vybraná hodnota před skrytím
        /// </summary>
        string m_posledniVybranaHodnotaPredSkrytim = "";

        #endregion

        #region Konstruktory

        /// <summary>
        /// Základní konstruktor
        /// </summary>
        public uiUzivVstupSeznamCheckbox()
        {
            InitializeComponent();
            m_vychoziFont = lblNadpis.Font;
            // Same family and style as the designer font, only at 6.25 pt; used when the label
            // text does not fit.
            m_fontMensi = new Font(m_vychoziFont.FontFamily, 6.25f, m_vychoziFont.Style);
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="parametr">Parametr uživatelského vstupu</param>
        /// <param name="strom">Strom, ke kterýmu komponenta náleží</param>
        public uiUzivVstupSeznamCheckbox(Parametr parametr, Strom strom)
            : this()
        {
            m_parametr = parametr;
            m_strom = strom;

            // Only m_uzel is kept, used later by cmbHodnoty_Enter; the other owner parts are
            // discarded.
            CadSoubor cadSoubor = null;
            CadSoubor cadKomponenta = null;
            string prvekNazev = null;
            string prvekTyp = null;
            Priloha priloha = null;
            Entita entita = null;
            SchemataRegion schemataRegion = null;
            // najit vlastnika parametru
            m_strom.VypocetParametru.NajitVlastnikaParametru(parametr, ref m_uzel, ref cadSoubor, ref cadKomponenta, ref prvekNazev, ref prvekTyp, ref priloha, ref entita, ref schemataRegion);
        }
        #endregion

        #region Metody

        /// <summary>
        /// Naplni komponentu daty
        /// </summary>
        /// <param name="popis">Popis kontrolky</param>
        /// <param name="bViditelnost">Je komponenta viditelná</param>
        /// <param name="skupina">Skupina vstupu</param>
        /// <param name="nahled">Název náhledového souboru</param>
        /// <param name="defaultHodnota">Defaultní hodnota vstupu</param>
        /// <param name="seznam">Seznam k rozbalování</param>
        /// <param name="hodnotaNeplatnaPodminka">Hodnota při neplatné podmínce</param>
        /// <param name="jednotky">Jednotky</param>
        /// <param name="posledniNastavenaHodnota">Poslední nastavená hodnota</param>
        /// <param name="posledniVybranaHodnotaPredSkrytim">Poslední vybraná hodnota</param>
        public void NastavitKontrolku(string popis, bool bViditelnost, int skupina, string nahled, string defaultHodnota, string defaultHodnJedn, ArrayList seznam, string hodnotaNeplatnaPodminka, 
                                      IJednotky jednotky, ArrayList dostupneJedn, string vychoziZobrazenaJedn, object posledniNastavenaHodnota, string posledniNastavenaJedn, string posledniVybranaHodnotaPredSkrytim)
        {
            // While m_bStart is true the value, unit and checkbox handlers return at once, so
            // filling the combos here neither writes back the last value nor signals a change; it
            // must be reset at the end.
            m_bStart = true;
            m_bOmezeniHodnoty = false;

            m_popis = popis;
            NastavitZakladniVlastnosti(bViditelnost, skupina, nahled);

            m_defaultHodnota = defaultHodnota;
            m_defaultHodnJedn = defaultHodnJedn;
            m_hodnotaNeplatnaPodminka = hodnotaNeplatnaPodminka;
            m_jednotky = jednotky;
            m_dostupneJednotky = dostupneJedn; //seznam dostupnych jednotek
            m_vychoziZobrazenaJedn = vychoziZobrazenaJedn;
            m_posledniVybranaHodnotaPredSkrytim = posledniVybranaHodnotaPredSkrytim;

            NastavitPosledniHodnotu(posledniNastavenaHodnota, posledniNastavenaJedn, cmbJedn, lblJedn);

            if (m_strom.CadView.UzVstupyVizualizace) //pouze pri vizualizaci vstupu
            {
                pnlJednotky.Visible = jednotky != null || lblJedn.Text != "";
                lblNadpis.Text = popis;

                pnlNapoveda.Visible = m_strom.CadView.UzivatelskeVstupyZpusobNapovedy == UzivatelskeVstupyZpusobNapovedy.eInformacniTlacitkoPrimo;
                btnNapoveda.Visible = NahledProTlacitkoNapovedyExistuje();

                // Set while m_bStart is true, so cbAktivni_CheckedChanged returns early and the
                // last value is not overwritten with UNCHECKED.
                cbAktivni.Checked = string.Concat(m_posledniNastavenaHodnota) != UNCHECKED;
            }

            m_seznam = seznam;
            // Filled only without units; with units it stays empty, which also disables the
            // fallback selection in NastavitHodnotuVyberu.
            m_mapaProZobrazeni = new Dictionary<string, string>();
            //pokud nejsou jednotky, nacist preklady pro nabizene polozky v comboboxu
            if (jednotky == null)
            {
                for (int i = 0; i < m_seznam.Count; i++)
                {
                    string hodnota = string.Concat(m_seznam[i]);
                    string hodnotaZobrazena = hodnota;
                    if ((m_strom.CadView.Slovnik != null) && m_strom.CadView.Slovnik.ExistujePreklad(hodnota, m_strom.CadView.SlovnikVybranyJazyk))
                        m_strom.CadView.Slovnik.PrelozSlovo(ref hodnotaZobrazena, m_strom.CadView.SlovnikVybranyJazyk);
                    // A duplicate list value keeps its first translation.
                    if(!m_mapaProZobrazeni.ContainsKey(hodnota))
                        m_mapaProZobrazeni.Add(hodnota, hodnotaZobrazena);
                }
            }
            // vybrat jednotku
            if (m_bViditelnost) //pouze viditelné vstupy
            {
                if (m_jednotky != null)
                    VybratJednotku(cmbJedn, m_posledniNastavenaJedn);
                NastavitHodnotuVyberu();
                if (m_strom.CadView.UzVstupyVizualizace) //zobrazeni v okně
                {
                    cmbHodnoty.Items.Clear();
                    // The tooltip is cleared because it may describe the previous selection;
                    // cmbHodnoty_Resize sets it again.
                    tt.RemoveAll();
                    //naplnit combobox daty
                    foreach (CmbItem item in m_seznamZobrazeny)
                    {
                        cmbHodnoty.Items.Add(item.HodnotaZobrazena);
                    }
                    //nastaveni hodnoty
                    if (m_indexSel >= 0)
                    {
                        // Raises cmbHodnoty_SelectedIndexChanged, which only updates the tooltip
                        // since m_bStart is still true.
                        cmbHodnoty.SelectedIndex = m_indexSel;
                    }

                    //viditelnost
                    if (cmbHodnoty.Items.Count == 1)
                    {
                        // With one entry the read-only text box stands in for the combo, which
                        // stays filled and still supplies the selection read by
                        // ZiskatHodnotuParametru.
                        txbHodnota.Text = string.Concat(cmbHodnoty.SelectedItem);
                        cmbHodnoty.Visible = false;
                        txbHodnota.Visible = lblJedn.Visible = cmbJedn.Visible = cbAktivni.Checked;
                    }
                    else
                    {
                        txbHodnota.Visible = false;
                        cmbHodnoty.Visible = lblJedn.Visible = cmbJedn.Visible = cbAktivni.Checked;
                    }
                }
            }

            m_bStart = false;
            AktualizovatMinimalniSirkuCeleKontrolky();
        }

        /// <summary>
        /// Rebuilds m_seznamZobrazeny and picks m_indexSel without touching any control, so callers
        /// fill the combo from the result.
        /// </summary>
        private void NastavitHodnotuVyberu()
        {
            m_seznamZobrazeny = new List<CmbItem>();
            m_indexSel = -1;
            int hodnotaProVyberIndex = -1;
            int defaultProVyberIndex = -1;
            // preorganizovani zobrazovaneho seznamu
            foreach (string hodnota in m_seznam)
            {
                // Converted numbers are shown only when units exist and the last set unit differs
                // from the unit of the list values; otherwise the entries show as text, translated
                // through the map. The argument order of VratHodnotu is the mirror of the one in
                // ZiskatHodnotuParametru, which converts back.
                if (m_jednotky != null && m_posledniNastavenaJedn != m_defaultHodnJedn)
                {
                    double hodnotaD = Global.ToDouble(hodnota);
                    double hodnotaJdn = m_jednotky.Zaokrouhleni(m_jednotky.VratHodnotu(m_posledniNastavenaJedn, m_defaultHodnJedn, hodnotaD), m_posledniNastavenaJedn, m_strom.CadView.ZpusobZaokruhlovaniUzivVstupy);
                    m_seznamZobrazeny.Add(new CmbItem(hodnota, hodnotaJdn));

                    if ((string.Concat(m_defaultHodnota) == hodnota))
                        defaultProVyberIndex = m_seznamZobrazeny.Count - 1;
                    // The match is made on the converted number, so the last set value must be in
                    // the last set unit for its entry to be found.
                    if (hodnotaJdn == Global.ToDouble(m_posledniNastavenaHodnota))
                        hodnotaProVyberIndex = m_seznamZobrazeny.Count - 1;
                }
                else
                {
                    string nazevProZobrazeni = hodnota;
                    if (m_mapaProZobrazeni.ContainsKey(nazevProZobrazeni))
                        nazevProZobrazeni = m_mapaProZobrazeni[nazevProZobrazeni];
                    m_seznamZobrazeny.Add(new CmbItem(hodnota, nazevProZobrazeni));

                    if ((string.Concat(m_defaultHodnota) == hodnota))
                        defaultProVyberIndex = m_seznamZobrazeny.Count - 1;
                    if (hodnota == string.Concat(m_posledniNastavenaHodnota))
                        hodnotaProVyberIndex = m_seznamZobrazeny.Count - 1;
                }
            }
            // Selection priority: the last set value, then the default value, then the text
            // remembered before hiding, then the first entry. The last two apply only when the
            // translation map has entries, which happens only without units; with units and no
            // match, m_indexSel stays -1.
            if (hodnotaProVyberIndex == -1)
            {
                if (defaultProVyberIndex == -1)
                {
                    //vybere se naposledy vybrana hodnota pred skrytim, jinak prvni polozka
                    if (m_mapaProZobrazeni.Count > 0)
                    {
                        // Compared against display text, which is what cbAktivni_CheckedChanged
                        // stores when the box is unchecked.
                        m_indexSel = m_seznamZobrazeny.FindIndex(polozka => (string.Concat(polozka.HodnotaZobrazena) == m_posledniVybranaHodnotaPredSkrytim));
                        if (m_indexSel < 0)
                        {
                            m_indexSel = 0;
                        }
                    }
                    //jinak se ponecha prazdny index pro vyber uzivatelem
                }
                else
                    m_indexSel = defaultProVyberIndex; //vybere se default pro tuto kontrolku
            }
            else
            {
                if (hodnotaProVyberIndex < m_seznamZobrazeny.Count)
                    m_indexSel = hodnotaProVyberIndex;
            }
        }

        /// <summary>
        /// Nastavit styly
        /// </summary>
        /// <param name="sirkaSlJedn">Sirka sloupce s jednotkami</param>
        /// <param name="sirkaSlLabel">Sirka sloupce s labelem</param>
        /// <param name="vyskaRadky">Vyska radky</param>
        /// <param name="barvaPozadi">Barva pozadi</param>
        /// <param name="font">Font</param>
        public override void NastavitStyly(int sirkaSlJedn, int sirkaSlLabel, int vyskaRadky, Color barvaPozadi, Font font)
        {
            base.NastavitStyly(sirkaSlJedn, sirkaSlLabel, vyskaRadky, barvaPozadi, font);

            // nastaveni sirek
            this.pnlJednotky.Width = sirkaSlJedn;
            this.lblNadpis.Width = sirkaSlLabel;
        }

        /// <summary>
        /// Získat hodnotu parametru
        /// </summary>
        /// <returns>Hodnota parametru</returns>
        public override object ZiskatHodnotuParametru()
        {
            string hodnota = "";
            if (!m_bViditelnost)
            {
                // For a hidden input the value for an invalid condition takes precedence; the
                // default is used only when that value is null.
                if (m_hodnotaNeplatnaPodminka == null)
                    hodnota = string.Concat(m_defaultHodnota);
                else
                    hodnota = m_hodnotaNeplatnaPodminka.ToString();
            }
            else if (!m_strom.CadView.UzVstupyVizualizace)
            {
                if (m_jednotky != null && string.Concat(m_posledniNastavenaHodnota) != UNCHECKED)
                {
                    // The last value is converted from the last set unit back into the
                    // default-value unit and rounded in that unit; the number goes out through
                    // ToString, so its decimal separator follows the current culture. The unchecked
                    // marker is returned as it is.
                    hodnota = m_jednotky.Zaokrouhleni(m_jednotky.VratHodnotu(m_defaultHodnJedn, m_posledniNastavenaJedn, Global.ToDouble(m_posledniNastavenaHodnota)), m_defaultHodnJedn, m_strom.CadView.ZpusobZaokruhlovaniUzivVstupy).ToString();
                }
                else
                {
                    hodnota = string.Concat(m_posledniNastavenaHodnota);
                }
            }
            else
            {
                // Starts as UNCHECKED and is replaced by the displayed text only when the box is
                // checked.
                hodnota = UNCHECKED;
                if (cbAktivni.Checked)
                    hodnota = string.Concat(cmbHodnoty.SelectedItem);

                //pokud jsou jednotky, musi se vratit primo hodnota
                if (m_jednotky != null && cbAktivni.Checked)
                    hodnota = m_jednotky.Zaokrouhleni(m_jednotky.VratHodnotu(m_defaultHodnJedn, m_posledniNastavenaJedn, Global.ToDouble(hodnota)), m_defaultHodnJedn, m_strom.CadView.ZpusobZaokruhlovaniUzivVstupy).ToString();
                else
                {
                    //jinak se musi najit klic odpovidajici zobrazene hodnote
                    foreach (string klic in m_mapaProZobrazeni.Keys)
                    {
                        // Reverse lookup from displayed text to list value; the first key whose
                        // translation equals the text wins. If none matches, including UNCHECKED,
                        // the text is returned as it stands.
                        if (m_mapaProZobrazeni[klic] == hodnota)
                        {
                            hodnota = klic;
                            break;
                        }
                    }
                }
            }
            return hodnota;
        }


        /// <summary>
        /// Nastaví uživatelský vstup na zadanou hodnotu
        /// </summary>
        /// <param name="hodnota">Ukládaná hodnota z VCD</param>
        /// <param name="jedn">Jednotka vstupu</param>
        /// <param name="bZadanoUzivatelem">Je požadavek na simulaci zadán uživatelem</param>
        /// <param name="chyby">Seznam chyb, do kterého se doplní chyba, pokud se nastavení nepodaří</param>
        /// <returns>Úspěšnost prohledávání - true - nalezena hodnota</returns>
        public override bool SimulovatZadaniUzivVstupu(string hodnota, string jedn, bool bZadanoUzivatelem, Chyby chyby)
        {
            // Hidden inputs only store the value and unit, with no change signalled and no check
            // that the value exists.
            if (!m_bViditelnost) //pokud je v neaktivni casti, ignoruje se nastavovani
            {
                m_posledniNastavenaHodnota = hodnota;
                m_posledniNastavenaJedn = jedn;
                return true;
            }
            if (!m_strom.CadView.UzVstupyVizualizace)
            {
                // Without visualisation the change is signalled only when the value or unit
                // actually differs; true is returned either way.
                if (string.Concat(m_posledniNastavenaHodnota) != hodnota || m_posledniNastavenaJedn != jedn)
                {
                    m_posledniNastavenaHodnota = hodnota;
                    m_posledniNastavenaJedn = jedn;
                    ZmenaHodnotyParam();
                    return true;
                }
                else
                    return true;
            }

            if (m_jednotky != null)
            {
                // An unknown unit is reported and ends the call before any value is touched.
                if (m_dostupneJednotky.Contains(jedn))
                    VybratJednotku(cmbJedn, jedn);
                else
                {
                    // chyba - neznama jednotka
                    string nazevChyby = "cfg_chyba_nacitani_jedn";
                    if (m_strom.CadView.Slovnik != null && m_strom.CadView.Slovnik.ExistujePreklad(nazevChyby, m_strom.CadView.SlovnikVybranyJazyk))
                    {
                        m_strom.CadView.Slovnik.PrelozSlovo(ref nazevChyby, m_strom.CadView.SlovnikVybranyJazyk);
                        // The translated message is a format string taking the label as {0} and
                        // the unit as {1}.
                        nazevChyby = String.Format(nazevChyby, lblNadpis.Text, jedn);
                    }
                    else
                        nazevChyby = String.Format("Uživatelský vstup '{0}' - nepodařilo se najít a vybrat jednotku: {1}", lblNadpis.Text, jedn);
                    chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim2, nazevChyby, MistoAplikace.eUzivatelskeVstupy, TypChyby.eChyba));
                    return false;
                }
            }
            // Tested after the unit check, so an unknown unit fails even for an unchecked value.
            // If the box was checked, unchecking runs cbAktivni_CheckedChanged, which stores
            // UNCHECKED and signals the change.
            if (hodnota == UNCHECKED)
            {
                cbAktivni.Checked = false;
                return true;
            }
            // nastaveni hodnoty vyberu hlavni casti
            string hodnotaMapy = hodnota ?? ""; //podpora null
            // List values are mapped to display text because the combo holds display texts. With
            // units the map is empty, so the value must equal the entry's text, and numeric
            // entries are doubles whose ToString follows the current culture, e.g. 2.5 shows as
            // "2,5" under a decimal-comma culture.
            if (m_mapaProZobrazeni.ContainsKey(hodnotaMapy))
                hodnotaMapy = m_mapaProZobrazeni[hodnotaMapy];
            foreach (object item in cmbHodnoty.Items)
            {
                if (item.ToString() == hodnotaMapy)
                {
                    // Checking the box first fires cbAktivni_CheckedChanged, which shows the combo
                    // and writes back its current selection; setting SelectedItem afterwards fires
                    // the selection handler again for the new entry.
                    cbAktivni.Checked = true;
                    cmbHodnoty.SelectedItem = item;
                    return true;
                }
            }
            string nazev = "cfg_chyba_nacitani_hodn";
            if (m_strom.CadView.Slovnik != null && m_strom.CadView.Slovnik.ExistujePreklad(nazev, m_strom.CadView.SlovnikVybranyJazyk))
            {
                m_strom.CadView.Slovnik.PrelozSlovo(ref nazev, m_strom.CadView.SlovnikVybranyJazyk);
                nazev = String.Format(nazev, lblNadpis.Text, hodnota);
            }
            else
                nazev = String.Format("Uživatelský vstup '{0}' - není dostupná hodnota '{1}'", lblNadpis.Text, hodnota);

            chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim2, nazev, MistoAplikace.eUzivatelskeVstupy, TypChyby.eChyba));
            return false;
        }

        #endregion

        #region Vlastnosti

        /// <summary>
        /// Vraci typ uzivatelskeho vstupu
        /// </summary>
        public override string Typ
        {
            get { return "SEZNAMCH"; }
        }

        /// <summary>
        /// Vrací true, je-li vstupní uživatelský vstup editovací
        /// </summary>
        public override bool Editovaci
        {
            get { return true; }
        }
        #endregion

        #region Udalosti

        /// <summary>
        /// Je volán, když se změní zvolená jednotka
        /// </summary>
        /// <param name="sender">Objekt posílající událost</param>
        /// <param name="e">Argumenty události</param>
        private void cmbJedn_SelectedIndexChanged(object sender, EventArgs e)
        {
            // pokud nastaveni hodnot v kontrolce
            if (m_bStart)
            {
                return;
            }

            m_bStart = true;
            //získej novou jednotku
            string novaJedn = VratJednotku(cmbJedn);
            // změna jednotky a přepočet hodnoty
            ZmenaJednotky(novaJedn);
            // přenastavit obsah comboboxu

            cmbHodnoty.Items.Clear();
            tt.RemoveAll();

            foreach (CmbItem item in m_seznamZobrazeny)
            {
                cmbHodnoty.Items.Add(item.HodnotaZobrazena);
            }
            // Positions match the previous list because it is rebuilt in m_seznam order; -1 leaves
            // the combo with no selection.
            cmbHodnoty.SelectedIndex = m_indexSel;
            m_bStart = false;
        }

        private void ZmenaJednotky(string novaJedn)
        {
            // Rebuilt from m_seznam with every entry converted to the new unit and rounded in it.
            m_seznamZobrazeny.Clear();
            foreach (string hodnText in this.m_seznam)
            {
                double hodnota = Global.ToDouble(hodnText);
                // prepocet jednotky
                hodnota = m_jednotky.Zaokrouhleni(m_jednotky.VratHodnotu(novaJedn, m_defaultHodnJedn, Global.ToDouble(hodnText)), novaJedn, m_strom.CadView.ZpusobZaokruhlovaniUzivVstupy);

                m_seznamZobrazeny.Add(new CmbItem(hodnText, hodnota));
            }
            // The stored value is the number shown in the new unit, as a pick in the combo stores
            // it, with a decimal comma turned into a dot, so "2,5" becomes "2.5".
            if (m_indexSel >= 0)
                m_posledniNastavenaHodnota = string.Concat(m_seznamZobrazeny[m_indexSel].HodnotaZobrazena).Replace(",", ".");
            m_posledniNastavenaJedn = novaJedn;
        }

        /// <summary>
        /// Udalost je volana, když se změní hodnota v kombu
        /// </summary>
        /// <param name="sender">Objekt posílající událost</param>
        /// <param name="e">Argumenty události</param>
        private void cmbHodnoty_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs before the m_bStart guard so the tooltip follows the selection even while the
            // control is being filled.
            cmbHodnoty_Resize(sender, e);
            if (m_bStart)
            {
                return;
            }
            if (cmbHodnoty.SelectedItem != null)
            {
                string hodn = cmbHodnoty.SelectedItem.ToString();
                // This loop has no break, so when several keys share the same translation the last
                // match is kept.
                foreach (string klic in m_mapaProZobrazeni.Keys)
                {
                    if (m_mapaProZobrazeni[klic] == hodn)
                        hodn = klic;
                }
                m_posledniNastavenaHodnota = hodn;
            }
            // Updated even when nothing is selected, in which case m_indexSel becomes -1 and the
            // last value is left unchanged.
            m_indexSel = cmbHodnoty.SelectedIndex;
            ZmenaHodnotyParam();
        }

        /// <summary>
        /// Získat aktuální hodnotu pro uložení
        /// </summary>
        /// <returns>Hodnota</returns>
        public override object ZiskatAktualniHodnotuProUlozeni()
        {
            if (m_bViditelnost)
            {
                if (cbAktivni.Checked)
                {
                    if (cmbHodnoty.SelectedItem != null)
                    {
                        string hodn = cmbHodnoty.SelectedItem.ToString();
                        foreach (string klic in m_mapaProZobrazeni.Keys)
                        {
                            if (m_mapaProZobrazeni[klic] == hodn)
                                hodn = klic;
                        }
                        return hodn;
                    }
                }
                else
                {
                    return UNCHECKED;
                }
            }
            // Reached for hidden inputs and also when the box is checked but nothing is selected;
            // both return the last set value.
            return m_posledniNastavenaHodnota;
        }

        ///<summary>
        ///Prevzit focus - pokud je nastaveno zobrazit automaticky okno s náhledem, pak zobraz okno s náhledem
        ///</summary>
        ///<param name="sender">Odesilatel</param>
        ///<param name="e">Event</param>
        private void cmbHodnoty_Enter(object sender, EventArgs e)
        {
            if (m_uzel.Strom.CadView.UzivatelskeVstupyZpusobNapovedy == UzivatelskeVstupyZpusobNapovedy.eAutomatickyPri)
            {
                ZobrazitNahled();
            }
        }

        ///<summary>
        ///Změnu šířky ve vybrané hodnotě
        ///</summary>
        ///<param name="sender">Odesilatel</param>
        ///<param name="e">Event</param>
        private void cmbHodnoty_Resize(object sender, EventArgs e)
        {
            //nastavit tooltip, pokud je aktuální hodnota širší než box
            if (TextRenderer.MeasureText(string.Concat(cmbHodnoty.SelectedItem), cmbHodnoty.Font).Width > cmbHodnoty.Width - 20)
            {
                // Tooltip only when the text is wider than the box less 20 px; with the designer
                // width of 116 px that is text over 96 px.
                tt.SetToolTip(cmbHodnoty, string.Concat(cmbHodnoty.SelectedItem));
            }
            //jinak resetovat tooltip
            else
            {
                tt.SetToolTip(cmbHodnoty, "");
            }
        }

        /// <summary>
        /// Vrátí šířku popisku parametru uživatelského vstupu
        /// </summary>
        /// <returns>Šířka popisu</returns>
        public override int VratSirkuPopisku()
        {
            return TextRenderer.MeasureText(lblNadpis.Text, lblNadpis.Font).Width;
        }

        /// <summary>
        /// Aktualizovat minimalní šířku a uložit ji do kontrolky, pokud je jiná
        /// </summary>
        private void AktualizovatMinimalniSirkuCeleKontrolky()
        {
            if(!m_strom.CadView.UzVstupyVizualizace)
                        return;

            int tlacitko = 0;
            if (NahledProTlacitkoNapovedyExistuje())
            {
                tlacitko = pnlNapoveda.Width;
            }
            // Sum of the label, unit label, values panel minimum and help panel widths, height
            // kept; e.g. 226 + 80 + 100 + 24 gives 430 px.
            Size sirka = new Size(lblNadpis.Width + lblJedn.Width + pnlHodnoty.MinimumSize.Width + tlacitko, this.MinimumSize.Height);
            // ZmenaMinimalniVelikosti is called only when the size really changed.
            if (sirka != MinimumSize)
            {
                MinimumSize = sirka;
                ZmenaMinimalniVelikosti();
            }
        }

        /// <summary>
        /// Kliknutí na popisek, label s jednotkami nebo panel s hodnotami - focus se přesune na popisek
        /// </summary>
        /// <param name="sender">Odesilatel</param>
        /// <param name="e">Argumenty</param>
        private void control_Click(object sender, EventArgs e)
        {
            lblNadpis.Select();
        }

        private void cmbHodnoty_DropDown(object sender, EventArgs e)
        {
            // Only ever widens the drop-down to the longest entry; e.g. a longest entry of 150 px
            // in a 116 px box gives a 150 px drop-down.
            int maxDelkaPixel = 0;
            int delkaPixel = 0;
            //vytvorit novy label pro zmerení nejdelší polozky
            Label merici = new Label();
            merici.Font = cmbHodnoty.Font;

            foreach (var item in cmbHodnoty.Items)
            {
                //nastavit text a zjistit sirku
                merici.Text = item.ToString();
                delkaPixel = merici.PreferredWidth;
                
                //pokud je nejvetsi nastaveno
                if (delkaPixel > maxDelkaPixel) 
                    maxDelkaPixel = delkaPixel;
            }
            //uvolnit label
            merici.Dispose();
            //nastavit hodnotu delky dropdownu, pokud je to vetsi
            if (maxDelkaPixel > cmbHodnoty.Width)
                cmbHodnoty.DropDownWidth = maxDelkaPixel;
        }

        /// <summary>
        /// Seznam zobrazených hodnot v kombu (naplněný v metodě NastavitKontrolku)
        /// </summary>
        public List<CmbItem> SeznamZobrazeny
        {
            get { return m_seznamZobrazeny; }
        }

        /// <summary>
        /// Vrací informace o uživatelském vstupu
        /// </summary>
        /// <returns>Informace o vstupu</returns>
        public override System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, string>> VratPopisVariant()
        {
            System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, string>> res = new System.Collections.Generic.List<System.Collections.Generic.Dictionary<string, string>>();

            System.Collections.Generic.Dictionary<string, string> d1 = new System.Collections.Generic.Dictionary<string, string>();
            d1.Add("popis", "Zobrazený popisek v řádce kontrolky na stránce Uživatelské vstupy.");
            d1.Add("podmínka viditelnosti", "Udává platnost celého uživatelského vstupu.");
            d1.Add("skupina", "Číslo sekce v rozmezí 1 - 4, kam má být kontrolka umístěna v okně Uživatelské vstupy.");
            d1.Add("náhled", "Relativní cesta od umístění souboru vck na soubor pro zobrazení náhledu.");
            d1.Add("defaultní hodnota", "Přednastavená hodnota odpovědi uživatelského vstupu.");
            d1.Add("defaultní jednotka", "Jednotka defaultní hodnoty");
            d1.Add("seznam", "Parametr typu pole s možnými volbami");
            d1.Add("hodnota po zatržení", "Přednastavená hodnota, která se zobrazí hned po zatržení, pokud je defaultní hodnota #null.");
            res.Add(d1);

            // Each variant copies the previous one before adding keys, so d1, d2 and d3 stay
            // separate dictionaries.
            System.Collections.Generic.Dictionary<string, string> d2 = new System.Collections.Generic.Dictionary<string, string>(d1);
            d2.Add("hodnota při neplatné podmínce", "Určuje hodnotu, kterou vrací uživatelský vstup, pokud má neplatnou podmínku.");
            res.Add(d2);

            System.Collections.Generic.Dictionary<string, string> d3 = new System.Collections.Generic.Dictionary<string, string>(d2);
            d3.Add("typ jednotek ", "Veličina, ve které jsou hodnoty přepočítávány.");
            d3.Add("pole dostupných jednotek", "Pole jednotek vybrané veličiny, ve kterých je možné hodnoty zobrazit.");
            d3.Add("výchozí jednotka pro zobrazení", "Obsahuje jednotku, která je použita pro výchozí zobrazení hodnoty.");
            res.Add(d3);

            return res;
        }

        private void cbAktivni_CheckedChanged(object sender, EventArgs e)
        {
            if (m_bStart)
                return;
            cmbJedn.Visible = lblJedn.Visible = cmbHodnoty.Visible = cbAktivni.Checked;
            if (cbAktivni.Checked)
            {
                // Replays the selection handler to store the still-selected value; it signals a
                // change itself, so checking signals it twice together with the call below.
                cmbHodnoty_SelectedIndexChanged(null, null);
            }
            else
            {
                // Remembered as display text, which NastavitHodnotuVyberu matches to restore the
                // selection.
                m_posledniVybranaHodnotaPredSkrytim = string.Concat(cmbHodnoty.SelectedItem);
                m_posledniNastavenaHodnota = UNCHECKED;
            }
            ZmenaHodnotyParam();
        }

        private void lblNadpis_SizeChanged(object sender, EventArgs e)
        {
            AktualizovatZobrazeniNadpisu();
        }

        /// <summary>
        /// Kontrola a aktualizace velikosti písma popisku.
        /// </summary>
        private void AktualizovatZobrazeniNadpisu()
        {
            // Measured with the default font every time so the label can switch back once it is
            // wide enough again.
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

        private void btnNapoveda_Click(object sender, EventArgs e)
        {
            ZobrazitNahled();
        }
        #endregion
    }

    /// <summary>
    /// Pairs a raw list value with what the combo shows: translated text, or a converted double
    /// when units are active.
    /// </summary>
    public class CmbItem
    {
        public string Hodnota;
        public object HodnotaZobrazena;

        public CmbItem(string hodn, object hodnZobr)
        {
            this.Hodnota = hodn;
            this.HodnotaZobrazena = hodnZobr;
        }

        public override string ToString()
        {
            return string.Concat(HodnotaZobrazena);
        }
    }
}
