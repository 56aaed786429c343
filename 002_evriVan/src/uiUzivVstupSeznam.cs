/*
 * Drives one row of a user-input page where a value is picked from a fixed list. The row shows a
 * drop-down, with an optional unit selector, help button and title label. NastavitKontrolku takes
 * the raw list and either builds a map from raw items to translated display text (only when no
 * units are given) or converts each numeric item into the displayed unit, then fills the values
 * combo and chooses the starting entry. Picks in either combo, and SimulovatZadaniUzivVstupu, feed
 * back into m_posledniNastavenaHodnota and m_posledniNastavenaJedn, while ZiskatHodnotuParametru
 * maps the shown choice back to the raw item or to the default unit. The m_bStart flag is raised
 * while the combos are filled, so their change handlers do not report a value change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace evriVan
{
    public partial class uiUzivVstupSeznam : uiUzivVstup
    {
        #region promenne

        /// <summary>
        /// Raw items as passed in; each is turned into text with "" + item, so a null item becomes
        /// the empty string.
        /// </summary>
        private System.Collections.ArrayList m_seznam;
        /// <summary>
        /// One CmbItem per raw item, holding the raw item and the value shown in cmbHodnoty, in the
        /// same order, so an index into this list is also an index into the combo's items.
        /// </summary>
        private List<CmbItem> m_seznamZobrazeny = new List<CmbItem>();
        /// <summary>
        /// Raw item text to translated display text; it stays empty when units are given, and of
        /// several equal raw items only the first is kept.
        /// </summary>
        private Dictionary<String, String> m_mapaProZobrazeni;
        /// <summary>
        /// Index of the chosen entry in m_seznamZobrazeny and cmbHodnoty; -1 means nothing is
        /// selected.
        /// </summary>
        private int m_indexSel = -1;

        /// <summary>
        /// Title font as set by the designer, restored whenever the title fits its label again.
        /// </summary>
        private Font m_vychoziFont;
        /// <summary>
        /// Same family and style at 6.25 points, used when the title does not fit its label.
        /// </summary>
        private Font m_fontMensi;

        #endregion promenne

        public uiUzivVstupSeznam()
        {
            InitializeComponent();
            // Taken after InitializeComponent, since the label's font exists only then; until it
            // is set, AktualizovatZobrazeniNadpisu does nothing.
            m_vychoziFont = lblNadpis.Font;
            m_fontMensi = new Font(m_vychoziFont.FontFamily, 6.25f, m_vychoziFont.Style);
        }

        /// <summary>
        /// Runs the parameterless constructor first, so the child controls and fonts exist before
        /// the tree is stored.
        /// </summary>
        public uiUzivVstupSeznam(Parametr parametr, Strom strom) : this()
        {
            m_parametr = parametr;
            m_strom = strom;

            CadSoubor cadSoubor = null;
            CadSoubor blok = null;
            string odkud = null;
            string idLok = null;
            Priloha priloha = null;
            Entita entita = null;
            SchemataRegion schemataRegion = null;
            // Looks up where the parameter belongs; of all the ref outputs only m_uzel is kept,
            // and cmbHodnoty_Enter later reads the tree through it.
            m_strom.VypocetParametru.NajitVlastnikaParametru(parametr,
                ref m_uzel,
                ref cadSoubor, ref blok, ref odkud, ref idLok, ref priloha, ref entita, ref schemataRegion);
        }

        /// <summary>
        /// Sets up the row for one parameter; it reads m_strom.CadView throughout, so the tree must
        /// already be stored, and it ends with m_bStart lowered and the minimum width refreshed.
        /// </summary>
        public void NastavitKontrolku(
                 String popis, bool bViditelnost, int skupina, String nahled, 
                 String defaultHodnota, String defaultHodnJedn,
                 ArrayList seznam,
                 String hodnotaNeplatnaPodminka,
                 IJednotky jednotky, ArrayList dostupneJedn, String vychoziZobrazenaJedn,
                 Object posledniNastavenaHodnota, String posledniNastavenaJedn, bool bZmenitNaNovyDefault)
        {
            // Raised so that selecting entries below does not make the combo handlers report a
            // value change; m_bOmezeniHodnoty is raised again only if no entry can be chosen.
            m_bStart = true;
            m_bOmezeniHodnoty = false;

            m_popis = popis;
            NastavitZakladniVlastnosti(bViditelnost, skupina, nahled);
            m_defaultHodnota = defaultHodnota;
            m_defaultHodnJedn = defaultHodnJedn;
            m_hodnotaNeplatnaPodminka = hodnotaNeplatnaPodminka;

            // jednotky
            m_jednotky = jednotky;
            m_dostupneJednotky = dostupneJedn;
            m_vychoziZobrazenaJedn = vychoziZobrazenaJedn;
            // It receives cmbJedn and lblJedn, and the unit panel visibility test below reads
            // lblJedn.Text, so this call comes first.
            NastavitPosledniHodnotu(posledniNastavenaHodnota, posledniNastavenaJedn, cmbJedn, lblJedn);

            // styly a lokalizace
            if (m_strom.CadView.UzVstupyVizualizace)
            {
                // The help panel shows only in the mode with the button placed directly in the
                // row, and within it the button shows only when a preview exists.
                pnlNapoveda.Visible = m_strom.CadView.UzivatelskeVstupyZpusobNapovedy == UzivatelskeVstupyZpusobNapovedy.eInformacniTlacitkoPrimo;
                btnNapoveda.Visible = NahledProTlacitkoNapovedyExistuje();
                pnlJednotky.Visible = (jednotky != null) || (lblJedn.Text != "");
                // Setting the text raises TextChanged, which picks the full or the smaller title
                // font.
                lblNadpis.Text = popis;
            }

            // seznam
            m_seznam = seznam;
            // A fresh map on each call, so entries from an earlier setup do not linger.
            m_mapaProZobrazeni = new Dictionary<string, string>();

            // pokud jsou zobrazeny jednotky (to se muze prohodit) - mapa pro zobrazeni je zbytecna
            if (jednotky == null)
            {
                for (int i = 0; i < m_seznam.Count; i++)
                {
                    // A null item becomes ""; without a dictionary entry for the selected language
                    // the display text equals the raw text.
                    String seznamPuv = "" + m_seznam[i];
                    String seznamZobrazovana = seznamPuv;
                    if (m_strom.CadView.Slovnik != null && m_strom.CadView.Slovnik.ExistujePreklad(seznamPuv, m_strom.CadView.SlovnikVybranyJazyk))
                    {
                        m_strom.CadView.Slovnik.PrelozSlovo(ref seznamZobrazovana, m_strom.CadView.SlovnikVybranyJazyk);
                    }
                    // Only the first of several equal raw items is added, since Add would throw on
                    // a duplicate key.
                    if (!m_mapaProZobrazeni.ContainsKey(seznamPuv))
                        m_mapaProZobrazeni.Add(seznamPuv, seznamZobrazovana);
                }
            }

            // When the visibility condition fails, the combo is left untouched and the input
            // answers from the defaults in ZiskatHodnotuParametru.
            if (m_bViditelnost)
            {
                // pokud je definovano zobrazeni jednotek - vyberu jednotku pro zobrazeni
                if (m_jednotky != null)
                {
                    // Picks the displayed unit in cmbJedn; m_bStart is still raised, so its change
                    // handler returns at once.
                    VybratJednotku(cmbJedn, m_posledniNastavenaJedn);
                }

                m_seznamZobrazeny = new List<CmbItem>();
                m_indexSel = -1;
                int indexSelJiny = -1;
                int indexSelDef = -1;
                foreach (String polozka in m_seznam)
                {
                    // zobrazeny prevod jednotek
                    if ((m_jednotky != null) && ((m_posledniNastavenaJedn != m_defaultHodnJedn)))
                    {
                        // Items are converted from the default unit into the last set unit and
                        // rounded in that unit; the converted number is what the combo shows.
                        double hodnota = Global.ToDouble(polozka);
                        hodnota = m_jednotky.Zaokrouhleni(m_jednotky.VratHodnotu(m_posledniNastavenaJedn, m_defaultHodnJedn, hodnota), m_posledniNastavenaJedn, m_strom.CadView.ZpusobZaokruhlovaniUzivVstupy);

                        // polozka pro vlozeni do kombocka
                        m_seznamZobrazeny.Add(new CmbItem(polozka, hodnota));

                        // The default is matched against the raw item, not against the converted
                        // number.
                        if ("" + m_defaultHodnota == polozka)
                        {
                            indexSelDef = m_seznamZobrazeny.Count - 1;
                        }

                        // je pridano do kombocka - pokud jsou hodnoty stejne, vyberu
                        if (hodnota == Global.ToDouble(m_posledniNastavenaHodnota))
                        {
                            // The last set value is matched as a number in the displayed unit; if
                            // several items match, the later index wins, and the same holds for
                            // the default.
                            indexSelJiny = m_seznamZobrazeny.Count - 1;
                        }
                    }
                    else
                    {
                        // Also taken when units exist but the last unit equals the default one;
                        // the map is then empty and the raw text is shown.
                        String hodnota = polozka;
                        if (m_mapaProZobrazeni.ContainsKey(hodnota))
                        {
                            hodnota = m_mapaProZobrazeni[hodnota];
                        }
                        
                        // polozka pro vlozeni do kombocka
                        m_seznamZobrazeny.Add(new CmbItem(polozka, hodnota));
                        
                        if ("" + m_defaultHodnota == polozka)
                        {
                            indexSelDef = m_seznamZobrazeny.Count - 1;
                        }

                        // je pridano do kombocka - pokud jsou hodnoty stejne, vyberu
                        if (polozka == ("" + m_posledniNastavenaHodnota))
                        {
                            indexSelJiny = m_seznamZobrazeny.Count - 1;
                        }
                    }
                } // foreach		



                // The last set value wins over the default. Example: list a, b, c with default b
                // and last value c gives index 2; with last value x it gives 1; if neither is
                // listed, nothing is selected and m_bOmezeniHodnoty is raised.
                if (indexSelJiny == -1)
                {
                    // pokud jsem nic nenasel a ani defaultni hodnota neni v seznamu povolenych hodnot
                    if (indexSelDef == -1)
                    {
                        m_bOmezeniHodnoty = true;
                    }
                    else
                    {
                        m_indexSel = indexSelDef;
                    }
                }
                else
                {
                    if (indexSelJiny < m_seznamZobrazeny.Count) // na zacatku neni nic v combu co by se mel vybrat - index je -1
                    {
                        m_indexSel = indexSelJiny;
                    }
                }

                // pokud jsou vizualizacni vstupy nastaveny
                if (m_strom.CadView.UzVstupyVizualizace)
                {
                    // Refilled from scratch so a repeated setup does not append to old items; the
                    // tooltip is cleared along with them.
                    cmbHodnoty.Items.Clear();
                    tt.RemoveAll();
                    foreach (CmbItem cmbItem in m_seznamZobrazeny)
                    {
                        cmbHodnoty.Items.Add(cmbItem.HodnotaZobrazena);
                    }

                    if (m_indexSel >= 0)
                    {
                        // This raises SelectedIndexChanged, which with m_bStart raised only
                        // refreshes the tooltip.
                        cmbHodnoty.SelectedIndex = m_indexSel;
                    }
                }
            } // m_bViditelnost   

            m_bStart = false;
            // Runs after m_bStart is lowered; it does nothing when the inputs are not shown.
            AktualizovatMinimalniSirkuCeleKontrolky();
        }

        public override void NastavitStyly(int sirkaSlJedn, int sirkaSlLabel, int vyskaRadky, Color barvaPozadi, Font font)
        {
            // Base styles first, then the unit column and title widths; the title width change
            // raises SizeChanged, which may switch the title font.
            base.NastavitStyly(sirkaSlJedn, sirkaSlLabel, vyskaRadky, barvaPozadi, font);

            // sirky
            pnlJednotky.Width = sirkaSlJedn;
            lblNadpis.Width = sirkaSlLabel;
        }


        // preklada zobrazenou jednotku do defaultni, ktera by mela byt 
        // v seznamu (dictionary) v miste, kde je tato funkce volana
        public override Object ZiskatHodnotuParametru()
        {
            // Always yields a string, chosen by three cases in turn: invalid input, inputs not
            // shown, inputs shown.
            string hodnotaStr = "";

            // pokud je uzivatelsky vstup neplatny - hned ho korektne jen vyreagujem
            if (!m_bViditelnost)
            {
                // A null invalid-condition value falls back to the default value.
                if (m_hodnotaNeplatnaPodminka == null)
                {
                    hodnotaStr = "" + m_defaultHodnota;
                }
                else
                {
                    hodnotaStr = "" + m_hodnotaNeplatnaPodminka;
                }
            }
            // uzivatel nema vizualizacni vstupy - do parametru se zapise jen prepsana hodnota v poslednim zadavacim poli (a p. m_bJednotkyProZadaniUzivVystupy ignoruju)
            else
            if (!m_strom.CadView.UzVstupyVizualizace)
            {
                // pokud mam jednotky, tak je ulozim v defaultni jednotce uzivatelskeho vstupu
                if (m_jednotky != null)
                {
                    // Converts the last value from its unit back to the default unit, with the two
                    // unit arguments swapped compared with the display conversion, and rounds in
                    // the default unit.
                    hodnotaStr = "" + m_jednotky.Zaokrouhleni(m_jednotky.VratHodnotu(m_defaultHodnJedn, m_posledniNastavenaJedn, Global.ToDouble(m_posledniNastavenaHodnota)), m_defaultHodnJedn, m_strom.CadView.ZpusobZaokruhlovaniUzivVstupy);
                }
                else
                {
                    hodnotaStr = "" + m_posledniNastavenaHodnota;
                }
            }
            // uzivatel ma vizualizacni vstupy
            else
            {
                // With nothing selected this is the empty string.
                hodnotaStr = "" + cmbHodnoty.SelectedItem;

                // pokud mam jednotky, tak je ulozim v defaultni jednotce uzivatelskeho vstupu
                if (m_jednotky != null)
                {
                    // The selected text is a number in the displayed unit and is converted back to
                    // the default unit as in the case above.
                    hodnotaStr = "" + m_jednotky.Zaokrouhleni(m_jednotky.VratHodnotu(m_defaultHodnJedn, m_posledniNastavenaJedn, Global.ToDouble(hodnotaStr)), m_defaultHodnJedn, m_strom.CadView.ZpusobZaokruhlovaniUzivVstupy);
                }
                else
                {
                    // Reverse lookup from display text to raw item; the first matching key ends
                    // the search, and text with no match is returned unchanged.
                    foreach (String klic in m_mapaProZobrazeni.Keys)
                    {
                        if (m_mapaProZobrazeni[klic] == hodnotaStr)
                        {
                            hodnotaStr = klic;
                            break;
                        }
                    }
                }
            }

            return hodnotaStr;
        }



        /// <summary>
        /// Applies a value as if the user had entered it; returns false and writes an error to
        /// chyby when the unit or the value is not available.
        /// </summary>
        public override bool SimulovatZadaniUzivVstupu(String hodnota, String jedn, bool bZadanoUzivatelem, Chyby chyby)
        {
            // For an invalid input the value and unit are only stored, with no change
            // notification.
            if (!m_bViditelnost)
            {
                // neplatna podminka - hodnotu ignoruju
                m_posledniNastavenaHodnota = hodnota;
                m_posledniNastavenaJedn = jedn;
                return true;
            }

            if (!m_strom.CadView.UzVstupyVizualizace)
            {
                // Notifies only when value or unit actually differ; unchanged input still returns
                // true.
                if ("" + m_posledniNastavenaHodnota != hodnota || m_posledniNastavenaJedn != jedn)
                {
                    m_posledniNastavenaHodnota = hodnota;
                    m_posledniNastavenaJedn = jedn;
                    ZmenaHodnotyParam();
                    return true;
                }
                return true;
            }

            // vyberu jednotku 
            // vyberu odpoved
            if (m_jednotky != null)
            {
                if (m_dostupneJednotky.Contains(jedn))
                {
                    // If this changes the selection in cmbJedn, its handler rebuilds the combo
                    // items in that unit before the value is looked up below.
                    VybratJednotku(cmbJedn, jedn);
                }
                else
                {
                    // A dictionary key; when a translation exists it serves as the format string
                    // with the title as {0} and the unit as {1}, otherwise a fixed message is
                    // formatted.
                    String text = "cfg_chyba_nacitani_jedn";
                    if (m_strom.CadView.Slovnik != null && m_strom.CadView.Slovnik.ExistujePreklad(text, m_strom.CadView.SlovnikVybranyJazyk))
                    {
                        m_strom.CadView.Slovnik.PrelozSlovo(ref text, m_strom.CadView.SlovnikVybranyJazyk);
                        text = String.Format(text, lblNadpis.Text, jedn);
                    }
                    else
                    {
                        text = String.Format("Uživatelský vstup '{0}' - nepodařilo se najít a vybrat jednotku: {1}", lblNadpis.Text, jedn);
                    }
                    chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim2, text, MistoAplikace.eUzivatelskeVstupy, TypChyby.eChyba));
                    return false;
                }
            }

            // Raw value to display text: null becomes "", and a translated item is looked up by
            // its translation. With units the map is empty, so the value must match the number
            // text as shown in the current unit.
            String hodnotaZobrazena = (hodnota == null ? "" : hodnota);
            // pokud jsem jednotky nezobrazoval, musim hodnotu vzit ze slovniku pro preklad
            if (m_mapaProZobrazeni.ContainsKey(hodnotaZobrazena))
            {
                hodnotaZobrazena = m_mapaProZobrazeni[hodnotaZobrazena];
            }
            // vyberu hodnotu
            foreach (Object hod in cmbHodnoty.Items)
            {
                // Setting SelectedItem raises cmbHodnoty_SelectedIndexChanged, which stores the
                // raw value and reports the change.
                if (hod.ToString() == hodnotaZobrazena)
                {
                    cmbHodnoty.SelectedItem = hod;
                    return true;
                }
            }

            // pokud jsem neco nenasel
            String text2 = "cfg_chyba_nacitani_hodn";
            // Same localization pattern as the unit error, with the value that was not found as
            // {1}.
            if (m_strom.CadView.Slovnik != null && m_strom.CadView.Slovnik.ExistujePreklad(text2, m_strom.CadView.SlovnikVybranyJazyk))
            {
                m_strom.CadView.Slovnik.PrelozSlovo(ref text2, m_strom.CadView.SlovnikVybranyJazyk);
                text2 = String.Format(text2, lblNadpis.Text, hodnota);
            }
            else
            {
                text2 = String.Format("Uživatelský vstup '{0}' - není dostupná hodnota '{1}'", lblNadpis.Text, hodnota);
            }
            chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim2, text2, MistoAplikace.eUzivatelskeVstupy, TypChyby.eChyba));
            return false;
        }



        #region vlastnosti

        public override String Typ
        {
            // Fixed type name for this list input.
            get { return "SEZNAM"; }
        }

        public override bool Editovaci
        {
            get { return true; }
        }
        #endregion vlastnosti

        #region udalosti
        private void cmbJedn_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores selections made while the row is being filled or rebuilt.
            if (m_bStart)
            {
                return;
            }

            // Kept raised while the values combo is refilled, so its handler does not report a
            // change for the rebuilt selection.
            m_bStart = true;
            String jedn = VratJednotku(cmbJedn);
            ZmenaJednotky(jedn);

            cmbHodnoty.Items.Clear();
            tt.RemoveAll();
            foreach (CmbItem cmbItem in m_seznamZobrazeny)
            {
                cmbHodnoty.Items.Add(cmbItem.HodnotaZobrazena);
            }
            // Restores the earlier position, now showing the number in the new unit; with -1 the
            // combo shows no selection.
            cmbHodnoty.SelectedIndex = m_indexSel;
            m_bStart = false;
        }

        // zmena jednotky, prepocita hodnoty a zmeni prvky v cmbHodnoty
        private void ZmenaJednotky(String novaJedn)
        {
            // Rebuilt in place from the raw items, each converted from the default unit to the new
            // unit and rounded in it; it expects m_jednotky to be set, and its only caller is the
            // unit combo handler.
            m_seznamZobrazeny.Clear();
            foreach (String polozka in m_seznam)
            {
                double hod = Global.ToDouble(polozka);
                hod = m_jednotky.Zaokrouhleni(m_jednotky.VratHodnotu(novaJedn, m_defaultHodnJedn, Global.ToDouble(polozka)), novaJedn, m_strom.CadView.ZpusobZaokruhlovaniUzivVstupy);
                m_seznamZobrazeny.Add(new CmbItem(polozka, hod));
            }
            // The number shown in the new unit is stored, as a pick in the combo stores it. The
            // comma is replaced so the stored number always uses a dot as decimal separator,
            // whatever the culture produced; "2,5" becomes "2.5".
            if (m_indexSel >= 0)
                m_posledniNastavenaHodnota = ("" + m_seznamZobrazeny[m_indexSel].HodnotaZobrazena).Replace(",", "."); // desetinny oddelovac
            // The unit is stored even when nothing is selected, so later conversions start from
            // it.
            m_posledniNastavenaJedn = novaJedn;
        }

        private void cmbHodnoty_SelectedIndexChanged(object sender, EventArgs e)            
        {
            // napoveda - zmena pri vyberu ze seznamu (u jeho vysouvani by byl problem, protoze jsem mimo control)
            cmbHodnoty_Resize(sender, e);

            // The tooltip refresh above runs before this guard, so it also happens during setup.
            if (m_bStart)
            {
                return;
            }

            // zjistim vybranou hodnotu
            if (cmbHodnoty.SelectedItem != null)
            {
                // Display text back to raw item; the loop runs over every key without stopping,
                // and text with no match, as with units, is stored unchanged.
                String zvolenaHod = "" + cmbHodnoty.SelectedItem;
                foreach (String klic in m_mapaProZobrazeni.Keys)
                {
                    if (m_mapaProZobrazeni[klic] == zvolenaHod)
                    {
                        zvolenaHod = klic;
                    }
                }
                m_posledniNastavenaHodnota = zvolenaHod;
            }
            // Updated even when the selection was cleared, in which case it becomes -1.
            m_indexSel = cmbHodnoty.SelectedIndex;
            ZmenaHodnotyParam();
        }

        public override Object ZiskatAktualniHodnotuProUlozeni()
        {
            // Returns the last set value when the input is invalid or nothing is picked.
            if(!m_bViditelnost || cmbHodnoty.SelectedItem == null)
            {
                return m_posledniNastavenaHodnota;
            }

            // zjistim vybranou hodnotu
            String zvolenaHod = "" + cmbHodnoty.SelectedItem;
            // Unlike ZiskatHodnotuParametru, a number shown in another unit is returned as shown,
            // without conversion to the default unit.
            foreach (String klic in m_mapaProZobrazeni.Keys)
            {
                if (m_mapaProZobrazeni[klic] == zvolenaHod)
                {
                    zvolenaHod = klic;
                }
            }
            return zvolenaHod;
        }


        private void cmbHodnoty_Enter(object sender, EventArgs e)
        {
            // Shows the preview on focus only in the mode where help lives in the preview; m_uzel
            // is filled by the owner lookup in the parameterised constructor.
            if (m_uzel.Strom.CadView.UzivatelskeVstupyZpusobNapovedy == UzivatelskeVstupyZpusobNapovedy.eInformacniTlacitkoVNahledu)
            {
                ZobrazitNahled();
            }
        }

        // napoveda
        private void cmbHodnoty_Resize(object sender, EventArgs e)
        {
            // pokud hodnoty nemisti do komba - ukazu tooltip
            int sirka = TextRenderer.MeasureText("" + cmbHodnoty.SelectedItem, cmbHodnoty.Font).Width;
            // 20 pixels are set aside for the drop-down button. Example: with the designer width
            // of 146, a selected text 130 pixels wide exceeds 126 and gets a tooltip with the full
            // text; one 120 wide clears the tooltip.
            if (sirka > cmbHodnoty.Width - 20) // odebrani rozbalovaciho tlacitka
            {
                tt.SetToolTip(cmbHodnoty, "" + cmbHodnoty.SelectedItem);
            }
            else
            {
                tt.SetToolTip(cmbHodnoty, "");
            }
        }

        // aktualizuje minimalni sirku popisku (nadpisu)
        public override int VratSirkuPopisku()
        {
            int sirkaVykricnikIkony = 0;
            // The help panel's width counts only when a preview exists; with the designer size
            // that adds 24 pixels to the measured title width.
            if (NahledProTlacitkoNapovedyExistuje())
            {
                sirkaVykricnikIkony += pnlNapoveda.Width;
            }
            return TextRenderer.MeasureText(lblNadpis.Text, lblNadpis.Font).Width + sirkaVykricnikIkony;
        }

        // minimalni sirka: panel s nadpisem, panel s jednotkami a panel s hodnotami (zde je ComboBox, ktery ma definovane minimum, protoze se s nim nikam nemusi vejit pri resize)
        private void AktualizovatMinimalniSirkuCeleKontrolky()
        {
            // Nothing to size when the inputs are not shown.
            if (!m_strom.CadView.UzVstupyVizualizace) // uzivatelske vstupy nejsou zobrazeny
            {
                return;
            }

            int sirkaVykricnikIkony = 0;
            if (NahledProTlacitkoNapovedyExistuje())
            {
                sirkaVykricnikIkony += pnlNapoveda.Width;
            }

            // Sum of the title label, help panel, unit label and the values panel's minimum,
            // keeping the height; with the designer sizes, 210 + 24 + 80 + 0 gives 314 when a
            // preview exists.
            Size minimalniSirka = new Size(lblNadpis.Width + sirkaVykricnikIkony + lblJedn.Width + pnlHodnoty.MinimumSize.Width, MinimumSize.Height);
            // Only a real change updates MinimumSize and raises ZmenaMinimalniVelikosti, so
            // repeated setups with equal widths do not trigger it.
            if (minimalniSirka != MinimumSize)
            {
                MinimumSize = minimalniSirka;
                ZmenaMinimalniVelikosti();
            }
        }


        // pri kliku na nejakou casast, deaktivujeme curr. control
        private void control_Click(object sender, EventArgs e)
        {
            // Wired to the title, the unit label and the values panel, so a click there moves the
            // selection to the title label.
            lblNadpis.Select();
        }

        private void cmbHodnoty_DropDown(object sender, EventArgs e)
        {
            int nejvetsiSirka = 0;
            int aktSirka = 0;
            // A temporary label measures each item's preferred width in the combo's font and is
            // disposed after the loop.
            Label lbl = new Label();
            lbl.Font = cmbHodnoty.Font;
            foreach (object o in cmbHodnoty.Items)
            {
                lbl.Text = o.ToString();
                aktSirka = lbl.PreferredWidth;
                if (aktSirka > nejvetsiSirka)
                {
                    nejvetsiSirka = aktSirka;
                }
            }
            lbl.Dispose();

            // Only the drop-down list is widened, never the combo itself, and only when an item
            // would not fit.
            if (nejvetsiSirka > cmbHodnoty.Width)
            {
                cmbHodnoty.DropDownWidth = nejvetsiSirka;
            }
        }


        #endregion udalosti

        public List<CmbItem> SeznamZobrazeny
        {
            // Returns the field itself, not a copy: ZmenaJednotky refills that same instance,
            // while NastavitKontrolku swaps in a new one, so a caller holding it may see either.
            get { return m_seznamZobrazeny; }
        }

        #region EJMOXPROLOG


        /// <summary>
        ///  Vrátí popis seznamu variant atributů uživatelských vstupů v editoru variant atributů - obsahuje všechny varianty atributů pro daný typ uživ. vstupu
        /// </summary>
        /// <returns></returns>
        public override List<Dictionary<String, String>> VratPopisVariant()
        {
            // One dictionary per page, each a copy of the previous page plus new entries, so the
            // pages hold 7, 8, 11 and 12 descriptions.
            var ret = new List<Dictionary<String, String>>();

            // Stránka 1 - nastavení do skupiny
            var stranka1 = new Dictionary<String, String>();
            stranka1.Add("popis", "Zobrazený popisek v řádce kontrolky na stránce Uživatelské vstupy.");
            stranka1.Add("podmínka viditelnosti", "Udává platnost celého uživatelského vstupu.");
            stranka1.Add("skupina", "Číslo sekce v rozmezí 1 - 4, kam má být kontrolka umístěna v okně Uživatelské vstupy.");
            stranka1.Add("náhled", "Relativní cesta od umístění souboru vck na soubor pro zobrazení náhledu.");
            stranka1.Add("defaultní hodnota", "Přednastavená hodnota odpovědi uživatelského vstupu.");
            stranka1.Add("defaultní jednotka", "Jednotka defaultní hodnoty");
            stranka1.Add("seznam", "Parametr typu pole s možnými volbami");
            ret.Add(stranka1);
            var stranka2 = new Dictionary<String, String>(stranka1);
            stranka2.Add("hodnota při neplatné podmínce", "Určuje hodnotu, kterou vrací uživatelský vstup, pokud má neplatnou podmínku.");
            ret.Add(stranka2);
            var stranka3 = new Dictionary<String, String>(stranka2);
            stranka3.Add("typ jednotek", "Veličina, ve které jsou hodnoty přepočítávány.");
            stranka3.Add("pole dostupných jednotek", "Pole jednotek vybrané veličiny, ve kterých je možné hodnoty zobrazit.");
            stranka3.Add("výchozí jednotka pro zobrazení", "Obsahuje jednotku, která je použita pro výchozí zobrazení hodnoty.");
            ret.Add(stranka3);
            var stranka4 = new Dictionary<String, String>(stranka3);
            stranka4.Add("změnit na novou defaultní hodnotu", "Pokud je nastaven na true a pokud dojde ke změně defaultní hodnoty, je tato nová hodnota nastavena do uživatelského vstupu bez ohledu na aktuální vybranou hodnotu v uživatelském vstupu.");
            ret.Add(stranka4);

            return ret;
        }

        #endregion EJMOXPROLOG

        private void lblNadpis_SizeChanged(object sender, EventArgs e)
        {
            AktualizovatZobrazeniNadpisu();
        }

        private void AktualizovatZobrazeniNadpisu()
        {

            if (m_vychoziFont == null) return; // Mono autoscales the row inside InitializeComponent, before the font is kept
            // Always measured in the default font, so the title switches back once the label is
            // wide enough again.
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
            // Also raised when NastavitKontrolku sets the title text.
            AktualizovatZobrazeniNadpisu();
        }

        private void btnNapoveda_Click(object sender, EventArgs e)
        {
            // Shows the preview when the help button in the row is clicked.
            ZobrazitNahled();
        }
    }
}
