/*
 * A user-input row for the model that shows a titled grid of values, some of them section
 * headings, and turns the row the user picks into the code stored for a parameter.
 * NastavitKontrolku must run first: it builds m_dataTabulka from the parallel code, row-type and
 * column lists and picks the starting row from the last set value or else the default. When the
 * view visualizes inputs, it also rebuilds the grid's columns and rows, keeping each record in its
 * row's Tag. Cell clicks and SimulovatZadaniUzivVstupu read those records, store the chosen code
 * in m_posledniNastavenaHodnota and report it through ZmenaHodnotyParam, while painting highlights
 * the row holding that code. ZiskatHodnotuParametru and ZiskatAktualniHodnotuProUlozeni hand the
 * value back, with fixed fallbacks when the input is not visible, and the size methods derive a
 * minimum size from the grid's columns and rows.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;
using System.Drawing;

namespace evriVan
{
    /// <summary>
    /// Třída pro uživatelský vstup do modelu
    /// Výběr z seznamu rozbalovacího - datagrid verze
    /// </summary>
    public class uiUzivVstupRozbSeznam : uiUzivVstup
    {
        /// <summary>
        /// Title font as set by the designer, captured in the constructor;
        /// AktualizovatZobrazeniNadpisu measures the title with it and restores it when the text
        /// fits.
        /// </summary>
        private Font m_vychoziFont;
        /// <summary>
        /// Same family and style as m_vychoziFont at 6.25 points, used for the title when its text
        /// is wider than the label.
        /// </summary>
        private Font m_fontMensi;

        /// <summary>
        /// Also the grid row index, because rows are added in the order of m_dataTabulka; -1 means
        /// no row is chosen.
        /// </summary>
        private int m_indexSel = -1;      // index aktuálně vybrané hodnoty

        // Grid data
        List<ZaznamTabulka> m_dataTabulka = new List<ZaznamTabulka>();

        // seznamy
        ArrayList m_seznamKodu;
        /// <summary>
        /// Parallel to m_seznamKodu: an entry whose text is "1" marks a selectable value, any other
        /// text a section heading.
        /// </summary>
        ArrayList m_seznamTypuRadku;
        /// <summary>
        /// One ArrayList per displayed column, each indexed like m_seznamKodu, so element [c][i] is
        /// the text of column c in row i.
        /// </summary>
        ArrayList m_seznamPoliSloupcuZobrazeni;
        /// <summary>
        /// How many leading arrays of m_seznamPoliSloupcuZobrazeni are read, and how many data
        /// columns the grid gets.
        /// </summary>
        int m_pocetSloupcuZobrazeni;

        public uiUzivVstupRozbSeznam()
            : base()
        {
            // Runs before the font fields are set, since lblNadpis exists only after it.
            InitializeComponent();
            m_vychoziFont = lblNadpis.Font;
            m_fontMensi = new Font(m_vychoziFont.FontFamily, 6.25f, m_vychoziFont.Style);
        }

        public uiUzivVstupRozbSeznam(Parametr parametr, Strom strom)
            : this()
        {
            m_parametr = parametr;
            m_strom = strom;

            // Zjistit vlastníka parametru
            CadSoubor cadSoubor = null;
            CadSoubor cadSouborVzor = null;
            string sNazevPostupuOpakovani = null;
            string sHodnotaIndexPostupuOpakovani = null;
            Priloha priloha = null;
            Entita entita = null;
            SchemataRegion schemataRegion = null;

            // Of the owner lookup only m_uzel is kept; the click and focus handlers reach the
            // view's help mode through it, while the other out values are dropped.
            m_strom.VypocetParametru.NajitVlastnikaParametru(parametr, ref m_uzel, ref cadSoubor, ref cadSouborVzor, ref sNazevPostupuOpakovani, ref sHodnotaIndexPostupuOpakovani, ref priloha, ref entita, ref schemataRegion);

        }

        /// <summary>
        /// Nastaví grafickou reprezentaci
        /// </summary>
        /// <param name="popis"></param>
        /// <param name="bViditelnost"></param>
        /// <param name="skupina"></param>
        /// <param name="nahled"></param>
        /// <param name="defaultHodnota"></param>
        /// <param name="seznamKodu"></param>
        /// <param name="seznamTypuRadku"></param>
        /// <param name="pocetSloupcuZobrazeni"></param>
        /// <param name="seznamPoliSloupcuZobrazeni"></param>
        /// <param name="hodnotaNeplatnaPodminka"></param>
        /// <param name="posledniNastavenaHodnota"></param>
        public void NastavitKontrolku(string popis, bool bViditelnost, int skupina, string nahled,
                             string defaultHodnota, ArrayList seznamKodu, ArrayList seznamTypuRadku,
                             int pocetSloupcuZobrazeni, ArrayList seznamPoliSloupcuZobrazeni, string hodnotaNeplatnaPodminka,
                             object posledniNastavenaHodnota)
        {
            // Příznak startu (Neukládat změnu hodnoty při nastavování)
            m_bStart = true;
            // Cleared here and set again below only when neither the last nor the default value is
            // among the codes.
            m_bOmezeniHodnoty = false;

            // Popis parametru
            m_popis = popis;

            // Zobrazitelnost, Sekce
            NastavitZakladniVlastnosti(bViditelnost, skupina, nahled);

            // Defaultní hodnota
            m_defaultHodnota = defaultHodnota;

            // Returned by ZiskatHodnotuParametru in place of the default when the input is not
            // visible, if it is not null.
            m_hodnotaNeplatnaPodminka = hodnotaNeplatnaPodminka;

            // Vložit počáteční hodnoty (nemění se v rámci 1 výpočtu).
            NastavitPosledniHodnotu(posledniNastavenaHodnota, "", new ComboBox(), new Label());

            // Help panel and button are set only when inputs are visualized: the panel is visible
            // only in the eInformacniTlacitkoPrimo help mode, and the button only when
            // NahledProTlacitkoNapovedyExistuje finds a preview.
            if (m_strom.CadView.UzVstupyVizualizace)
            {
                // Zobrazit poslještěnou malou sekci?
                if (m_strom.CadView.UzivatelskeVstupyZpusobNapovedy != UzivatelskeVstupyZpusobNapovedy.eInformacniTlacitkoPrimo)
                    pnlNapoveda.Visible = false;
                else
                    pnlNapoveda.Visible = true;

                // Existuje pro některou reprezentaci tohoto uživatelského vstupu nápověda?
                if (!NahledProTlacitkoNapovedyExistuje())
                    btnNapoveda.Visible = false;
                else
                    btnNapoveda.Visible = true;

                lblNadpis.Text = popis;
            }                
            //  Příprava seznamů
            // Seznam kódů hodnot
            m_seznamKodu = seznamKodu;
                        
            // Seznamy typů hodnot (0 - název sekce, 1 - hodnota výběru)
            m_seznamTypuRadku = seznamTypuRadku;

            // Pole s počtem sloupců k zobrazení
            m_pocetSloupcuZobrazeni = pocetSloupcuZobrazeni;

            // Pole s jednotlivými sloupci, které se mají zobrazit
            m_seznamPoliSloupcuZobrazeni = seznamPoliSloupcuZobrazeni;

            // Naplnit připravená struktura.
            m_dataTabulka.Clear();
            // Every column array and m_seznamTypuRadku must have at least as many entries as
            // m_seznamKodu, since each is indexed by iHodnota.
            for (int iHodnota = 0; iHodnota < m_seznamKodu.Count; iHodnota++)
            {
                List<string> slDoplnujiciHodnoty = new List<string>();
                for (int iSloupec = 0; iSloupec < pocetSloupcuZobrazeni; iSloupec++)
                {
                    // Example: with column 0 holding ["A","B"], iHodnota 1 yields "B" as the first
                    // cell of the second row.
                    string sPreklad = Convert.ToString(((ArrayList)(m_seznamPoliSloupcuZobrazeni[iSloupec]))[iHodnota]);
                    string sPrelozeno = sPreklad;
                    // Cell text is translated only when the dictionary has an entry for it in the
                    // chosen language; otherwise the raw text is shown.
                    if ((m_strom.CadView.Slovnik != null) && (m_strom.CadView.Slovnik.ExistujePreklad(sPreklad, m_strom.CadView.SlovnikVybranyJazyk)))
                    {
                        m_strom.CadView.Slovnik.PrelozSlovo(ref sPrelozeno, m_strom.CadView.SlovnikVybranyJazyk);
                    }
                    slDoplnujiciHodnoty.Add(sPrelozeno);
                }
                // Example: types ["0","1","1"] make row 0 a section heading and rows 1 and 2
                // selectable; the code is stored as text for the string comparisons below.
                ZaznamTabulka zaznam = new ZaznamTabulka(Convert.ToString(m_seznamTypuRadku[iHodnota]) != "1", slDoplnujiciHodnoty, Convert.ToString(m_seznamKodu[iHodnota]));
                m_dataTabulka.Add(zaznam);
            }

            // When the input is not visible nothing is selected and the grid keeps its previous
            // rows.
            if (m_bViditelnost)
            {
                m_indexSel = -1;
                int iIndexPosledni = -1;    // index poslední nastavené hodnoty
                int iIndexDefaultni = -1;   // index default hodnoty, pokud není hodnota z minulého výpočtu ve výběru

                // Najdi aktivovanou hodnotu nebo pouze default hodnotu (pokud neexistuje aktivovaná)
                for (int i = 0; i < m_dataTabulka.Count; i++)
                {
                    // Both searches run over every row, so with duplicate codes the last match
                    // wins: codes ["X","Y","X"] and last value "X" give iIndexPosledni 2.
                    ZaznamTabulka data = m_dataTabulka[i];
                    if (Convert.ToString(m_defaultHodnota) == data.HodnotaKod)
                    {
                        iIndexDefaultni = i;
                    }

                    if (data.HodnotaKod == Convert.ToString(m_posledniNastavenaHodnota))
                    {
                        iIndexPosledni = i;
                    }
                }

                // Najdi nejlepší důvod pro změnu výběru
                if (iIndexPosledni == -1)
                {
                    // The last set value takes precedence over the default. Example: last "Q"
                    // absent and default "Y" at index 1 give m_indexSel 1; if "Y" is absent too,
                    // m_indexSel stays -1 and m_bOmezeniHodnoty is set.
                    if (iIndexDefaultni == -1)
                    {
                        // Nebyla nalezena hodnota ani z posledního výpočtu, ani defaultní hodnota.
                        m_bOmezeniHodnoty = true;
                    }
                    else
                    {
                        // Existuje předchozí hodnota, ale není vybrána v seznamu.
                        m_indexSel = iIndexDefaultni;
                    }
                }
                else
                {
                    if (iIndexPosledni < m_dataTabulka.Count)
                    {
                        m_indexSel = iIndexPosledni;    // Seznam obsahuje aktivovanou hodnotu, která je platná.
                    }
                }

                // VIZUALIZACE

                if (m_strom.CadView.UzVstupyVizualizace)
                {
                    // Tooltips are cleared together with the rows, so none from the earlier
                    // content remain.
                    dgvData.Rows.Clear();
                    tt.RemoveAll();

                    // Pročistit sloupce a vložit nové pro každý parametr slovník
                    while (dgvData.Columns.Count-1 > m_pocetSloupcuZobrazeni)
                    {
                        // Column count minus one is the number of data columns, because
                        // clMezeraKonec is always present; removing and inserting at index 0 keeps
                        // that fill column last.
                        dgvData.Columns.RemoveAt(0);
                    }

                    while (dgvData.Columns.Count-1 < m_pocetSloupcuZobrazeni)
                    {
                        DataGridViewTextBoxColumn gcl = new DataGridViewTextBoxColumn();
                        // Names come from the count before insertion: with only the fill column
                        // present, the first added column is "cl2" and the next "cl3", which goes
                        // in front of it.
                        gcl.Name = gcl.HeaderText = "cl" + (dgvData.Columns.Count + 1);
                        // Data columns size to their content, so their widths feed
                        // MinimalniPozadovanaSirka.
                        gcl.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                        dgvData.Columns.Insert(0, gcl);
                    }

                    // Přidat řádky s daty
                    foreach (ZaznamTabulka data in m_dataTabulka)
                    {
                        // Row i of the grid is record i of m_dataTabulka, which keeps m_indexSel
                        // valid for both.
                        int iRow = dgvData.Rows.Add();
                        DataGridViewRow radek = dgvData.Rows[iRow];
                        for (int iSloupec = 0; iSloupec < m_pocetSloupcuZobrazeni; iSloupec++)
                        {
                            // Only the first m_pocetSloupcuZobrazeni cells are filled; the fill
                            // column stays empty.
                            radek.Cells[iSloupec].Value = data.HodnotySloupce[iSloupec];
                        }

                        // ULOŽIT DATA ŘÁDKU
                        radek.Tag = data;
                    }
                    // The rebuilt grid selects the row of the value, as a click on it does: its
                    // cell is made current, so a grid shown later keeps that row.
                    if (m_indexSel >= 0)
                        dgvData.CurrentCell = dgvData.Rows[m_indexSel].Cells[0];
                } // konec vizualizace
            }

            // Příznak konce startu (Ukládat změnu hodnoty při nastavování)
            m_bStart = false;

            // Runs after the grid is rebuilt, since the minimum size depends on its column widths
            // and row heights.
            AktualizovatMinimalniSirkuCeleKontrolky();
        }

        // Mono's grid makes its first cell current whenever its binding context changes, as when
        // the row is placed in the panel, so the row of the value is selected again.
        protected override void OnBindingContextChanged(EventArgs e)
        {
            base.OnBindingContextChanged(e);
            // m_indexSel indexes m_dataTabulka, and the grid is refilled only when inputs are
            // visualized, so it is checked against the grid's row count first.
            if (m_indexSel >= 0 && m_indexSel < dgvData.Rows.Count)
                dgvData.CurrentCell = dgvData.Rows[m_indexSel].Cells[0];
        }

        // Nastavení stylů
        public override void NastavitStyly(int sirkaSlJedn, int sirkaSlLabel, int vyskaRadky,
            Color barvaPozadi, Font font)
        {
            base.NastavitStyly(sirkaSlJedn, sirkaSlLabel, vyskaRadky, barvaPozadi, font);

            // Only the title label takes the label column width; the grid is sized by its own
            // columns.
            lblNadpis.Width = sirkaSlLabel;
        }
        
        // Získat hodnotu pro zápis do parametru
        public override object ZiskatHodnotuParametru()
        {
            string sHodnota = "";

            // When the input is not visible, the value for an invalid condition is used instead of
            // the default whenever it is not null; otherwise the last value set by the user or the
            // model is returned.
            if (!m_bViditelnost)
            {
                if (m_hodnotaNeplatnaPodminka == null)
                {
                    sHodnota = Convert.ToString(m_defaultHodnota);
                }
                else
                {
                    sHodnota = Convert.ToString(m_hodnotaNeplatnaPodminka);
                }
            }
            else
            {
                sHodnota = Convert.ToString(m_posledniNastavenaHodnota);
            }

            return sHodnota;
        }

        /// <summary>
        /// Zpracovat zadání uživatelského vstupu bez zadání uživatelem.
        /// </summary>
        /// <param name="hodnota"></param>
        /// <param name="jedn"></param>
        /// <param name="bZadanoUzivatelem">Jelikož není volána metoda ZadanyUzivVstup, tak se parametr stejně nezmění.</param>
        /// <param name="chyby">Jelikož není volána metoda ZadanyUzivVstup, tak se nevrací chyby chyby.</param>
        /// <returns>Úspěšně zadáno</returns>
        public override bool SimulovatZadaniUzivVstupu(string hodnota, string jedn, bool bZadanoUzivatelem, Chyby chyby)
        {
            // Without visibility the value and unit are stored as given, with no change
            // notification and no check against the codes.
            if (!m_bViditelnost)
            {
                // Neaktivní uživatelský vstup (hodnotu nebo jednotku neřešíme)
                m_posledniNastavenaHodnota = hodnota;
                m_posledniNastavenaJedn = jedn;
                return true;
            }

            // Without visualization a changed value or unit is stored and reported without
            // consulting the grid; an unchanged one goes on to the grid search below.
            if(!m_strom.CadView.UzVstupyVizualizace)
            {
                if (Convert.ToString(m_posledniNastavenaHodnota) != hodnota || m_posledniNastavenaJedn != jedn)
                {
                    m_posledniNastavenaHodnota = hodnota;
                    m_posledniNastavenaJedn = jedn;
                    ZmenaHodnotyParam();
                    return true;
                }
            }

            // A match selects the row, moves m_indexSel and reports the change; on this path the
            // unit is left as it was.
            foreach (DataGridViewRow radek in dgvData.Rows)
            {
                // A null value matches a row whose code is "". The row is taken as a click on it
                // takes it.
                if (((ZaznamTabulka)radek.Tag).HodnotaKod == (hodnota ?? ""))
                {
                    radek.Selected = true;
                    m_indexSel = radek.Index;
                    m_posledniNastavenaHodnota = ((ZaznamTabulka)radek.Tag).HodnotaKod;
                    ZmenaHodnotyParam();
                    return true;
                }
            }

            // The error text comes from the dictionary key when a translation exists, with {0} the
            // title and {1} the requested value; otherwise from the built-in Czech text.
            string sPreklad = @"cfg_chyba_nacitani_hodn";
            if ((m_strom.CadView.Slovnik != null) && (m_strom.CadView.Slovnik.ExistujePreklad(sPreklad, m_strom.CadView.SlovnikVybranyJazyk)))
            {
                m_strom.CadView.Slovnik.PrelozSlovo(ref sPreklad, m_strom.CadView.SlovnikVybranyJazyk);
                sPreklad = String.Format(sPreklad, lblNadpis.Text, hodnota);
            }
            else
            {
                sPreklad = String.Format(@"Uživatelský vstup '{0}' - není dostupná hodnota '{1}'", lblNadpis.Text, hodnota);
            }

            // The error goes to chyby and false is returned, leaving the stored value unchanged.
            chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim2, sPreklad, MistoAplikace.eUzivatelskeVstupy, TypChyby.eChyba));
            return false;
        }

        // Navrací název instance uživatelského vstupu
        public override string Typ
        {
            get { return "ROZBSEZNAM"; }
        }
        
        // Navrací příznak, že je uživatelský vstup editovací
        public override bool Editovaci
        {
            // Reported as an editing input, since the user chooses its value.
            get { return true; }
        }

        // Nastavení aktuálního kódu uživatelského vstupu v uzlu stromu
        private void dgvData_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // The preview is shown before the row checks, so in the eRoletkaVstupu help mode even
            // a click on a section heading shows it.
            if (m_uzel.Strom.CadView.UzivatelskeVstupyZpusobNapovedy == UzivatelskeVstupyZpusobNapovedy.eRoletkaVstupu)
                ZobrazitNahled();

            // Clicks on the header give a negative row index.
            if (e.RowIndex < 0)
                return;
            
            // With full-row selection and no multi-select, the clicked row is the selected one, so
            // SelectedRows[0] holds its record.
            ZaznamTabulka vybrano = (ZaznamTabulka)dgvData.SelectedRows[0].Tag;

            // Section headings can be clicked but change nothing: the value, m_indexSel and the
            // notification are left as they were.
            if (vybrano.bNazevSekce)
                return;
            m_indexSel = e.RowIndex;
            m_posledniNastavenaHodnota = vybrano.HodnotaKod;
            ZmenaHodnotyParam();
        }

        // Změna hodnoty v datagridu
        private void dgvData_SelectionChanged(object sender, EventArgs e)
        {
        }

        // Navrátit aktuální mezivýpočtový kód, nebo hodnotu pro uložení
        public override object ZiskatAktualniHodnotuProUlozeni()
        {
            // Each fallback returns m_posledniNastavenaHodnota: the input is not visible, no row
            // is selected, or the row's Tag holds no record; otherwise the selected row's code is
            // returned, with null turned into "".
            if (!m_bViditelnost)
            {
                // Uživatelský vstup je neaktivní, vrátit stejnou hodnotu
                return m_posledniNastavenaHodnota;
            }

            if (dgvData.SelectedRows.Count == 0)
            {
                // Výběr v datagridu není dostupný.
                return m_posledniNastavenaHodnota;
            }

            ZaznamTabulka vybrano = dgvData.SelectedRows[0].Tag as ZaznamTabulka;
            if (vybrano == null)
            {
                return m_posledniNastavenaHodnota;
            }

            return vybrano.HodnotaKod ?? "";
        }

        // Náhled
        private void cmbHodnoty_Enter(object sender, EventArgs e)
        {
            // Entering the control shows the preview only in the eRoletkaVstupu help mode, as a
            // cell click does.
            if (m_uzel.Strom.CadView.UzivatelskeVstupyZpusobNapovedy == UzivatelskeVstupyZpusobNapovedy.eRoletkaVstupu)
                ZobrazitNahled();
        }

        // Velikost datagridu
        private void AktualizovatMinimalniSirkuCeleKontrolky()
        {
            // Nothing is sized when inputs are not visualized, because the grid is then not
            // filled.
            if(!m_strom.CadView.UzVstupyVizualizace)
                return;

            Size novaMinimalniVelikostCeleKontrolky = new Size(MinimalniPozadovanaSirka(), MinimalniPozadovanaVyska());
            // MinimumSize and ZmenaMinimalniVelikosti are touched only when the size changes, so
            // repeated calls with the same content raise no notification.
            if (novaMinimalniVelikostCeleKontrolky != MinimumSize)
            {
                MinimumSize = novaMinimalniVelikostCeleKontrolky;
                ZmenaMinimalniVelikosti();
            }
        }

        // klik na control, nikoliv jen na kontrolku
        private void control_Click(object sender, EventArgs e)
        {
            // A click anywhere on the row moves focus to the title label.
            lblNadpis.Select();
        }

        /// <summary>
        /// Vraci dictionary s popisem parametru.
        /// </summary>
        /// <returns></returns>
        public override List<Dictionary<string, string>> VratPopisVariant()
        {
            // Two variants are returned: the first holds nine parameter descriptions, and the
            // second copies them and adds the value for an invalid condition; the keys follow
            // NastavitKontrolku's parameter order.
            List<Dictionary<string, string>> vratList = new List<Dictionary<string, string>>();
            Dictionary<string, string> dictKratke = new Dictionary<string, string>();
            dictKratke.Add("popis", "Zobrazený popisek v řádce kontrolky na stránce Uživatelské vstupy.");
            dictKratke.Add("podmínka viditelnosti", "Udává platnost celého uživatelského vstupu.");
            dictKratke.Add("skupina", "Číslo sekce v rozmezí 1 - 4, kam má být kontrolka umístěna v okně Uživatelské vstupy.");
            dictKratke.Add("náhled", "Relativní cesta od umístění souboru vck na soubor pro zobrazení náhledu.");
            dictKratke.Add("defaultní hodnota", "Přednastavená hodnota odpovědi uživatelského vstupu.");
            dictKratke.Add("seznam kódů hodnot", "Parametr typu pole s hodnotami pro vrácení.");
            dictKratke.Add("seznam typů hodnot", "Parametr typu pole s typy hodnot (0 = nadpis sekce, 1 = hodnota pro výběr). " +
                    "Velikost seznamu musí odpovídat seznamu kódů hodnot.");            
            dictKratke.Add("počet sloupců pro zobrazení", "Parametr s počtem sloupců pro zobrazení");
            dictKratke.Add("seznam polí s jednotlivými sloupci pro zobrazení", "Parametr typu pole, kde prvky jsou pole s hodnotami pro i-tý sloupec. "
                    + "Počet prvků musí odpovídat počtu sloupců pro zobrazení. "
                    + "Velikost polí pro jednotlivé sloupce musí odpovídat seznamu kódů hodnot.");
            vratList.Add(dictKratke);

            // The copy constructor keeps dictKratke unchanged when the extra entry is added.
            Dictionary<string, string> dictNove = new Dictionary<string, string>(dictKratke);        // Rozšíření o nové parametry
            dictNove.Add("hodnota při neplatné podmínce", "Určuje hodnotu, kterou vrací uživatelský vstup, pokud má neplatnou podmínku.");
            vratList.Add(dictNove);
            return vratList;
        }

        /// <summary>
        /// Událost je volaná při změně šířky nebo výšky labelu s nadpisem. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblNadpis_SizeChanged(object sender, EventArgs e)
        {
            AktualizovatZobrazeniNadpisu();
        }

        private void AktualizovatZobrazeniNadpisu()
        {
            // Measured with the default font even while the smaller one is set, so the title
            // returns to full size once it fits. Example: text 180 pixels wide in a 157 pixel
            // label switches to the 6.25 point font.
            float sirkaTextu = TextRenderer.MeasureText(lblNadpis.Text, m_vychoziFont).Width;
            if (sirkaTextu > lblNadpis.Width)
            {
                lblNadpis.Font = m_fontMensi;
            }
            else
            {
                lblNadpis.Font = m_vychoziFont;
            }
        }

        /// <summary>
        /// Událost je volaná při změně textu v labelu s nadpisem. 
        /// </summary>
        private void lblNadpis_TextChanged(object sender, EventArgs e)
        {
            AktualizovatZobrazeniNadpisu();
        }

        /// <summary>
        /// Událost je volaná při kliknítní na tlačítko nápovědy. 
        /// </summary>
        private void btnNapoveda_Click(object sender, EventArgs e)
        {
            // The help button shows the preview in every help mode.
            ZobrazitNahled();
        }

        /// <summary>
        /// Událost je volaná při malování buňky v tabulce. 
        /// </summary>
        private void dgvData_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // A negative row index is the header, which is left to default painting.
            if(e.RowIndex < 0)
                return;
            
            ZaznamTabulka vybrano = (ZaznamTabulka)dgvData.Rows[e.RowIndex].Tag;

            // Section headings get a light grey background.
            if (vybrano.bNazevSekce)
            {
                e.Graphics.FillRectangle(Brushes.LightGray, e.CellBounds);
                e.PaintContent(e.CellBounds);
                // Handled stops the grid from painting over the custom background.
                e.Handled = true;
            }
            else
            {
                // The highlighted row is the one matching the stored value, not the grid's
                // selection, whose colours the default cell style sets to the normal window
                // colours; with duplicate codes every matching row is highlighted.
                if (Convert.ToString(m_posledniNastavenaHodnota) == vybrano.HodnotaKod)
                {
                    e.Graphics.FillRectangle(  new SolidBrush(SystemColors.Highlight)  , e.CellBounds);
                }
                else
                {
                    e.Graphics.FillRectangle(Brushes.White, e.CellBounds);
                }
                e.PaintContent(e.CellBounds);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Spočítá minimální požadovanou šířku datagridu. 
        /// </summary>
        public int MinimalniPozadovanaSirka()
        {
            // Sum of the data column widths without the fill column. Example: columns of 60 and 45
            // pixels give 105.
            int sirka = 0;
            foreach (DataGridViewColumn sloupec in dgvData.Columns)
            {
                if(sloupec != clMezeraKonec)
                    sirka += sloupec.Width;
            }
            return sirka;
        }

        /// <summary>
        /// Spočítá minimální požadovanou výšku datagridu. 
        /// </summary>
        public int MinimalniPozadovanaVyska()
        {
            
            // Title panel height plus 5 pixels plus each row's height: a 23 pixel title and three
            // 22 pixel rows give 94.
            int vyska = pnlNadpis.Height + 5;
            foreach (DataGridViewRow radka in dgvData.Rows)
            {
                vyska += radka.Height;
            }
            return vyska;
        }

        #region Kód generovaný pomocí Microsoft Designer 
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit dispose, then the base class
            // releases the rest.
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
            this.components = new System.ComponentModel.Container();
            DataGridViewCellStyle dataGridViewCellStyle71 = new DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uiUzivVstupRozbSeznam));
            this.tt = new System.Windows.Forms.ToolTip(this.components);
            this.dgvData = new System.Windows.Forms.DataGridView();
            this.pnlNadpis = new System.Windows.Forms.Panel();
            this.pnlNapoveda = new System.Windows.Forms.Panel();
            this.btnNapoveda = new System.Windows.Forms.Button();
            this.lblNadpis = new System.Windows.Forms.Label();
            this.clMezeraKonec = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvData)).BeginInit();
            this.pnlNadpis.SuspendLayout();
            this.pnlNapoveda.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvData
            // 
            this.dgvData.AllowUserToAddRows = false;
            this.dgvData.AllowUserToDeleteRows = false;
            this.dgvData.AllowUserToResizeColumns = false;
            this.dgvData.AllowUserToResizeRows = false;
            this.dgvData.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
            this.dgvData.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvData.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            this.dgvData.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvData.ColumnHeadersVisible = false;
            this.dgvData.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clMezeraKonec});
            dataGridViewCellStyle71.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle71.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle71.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            dataGridViewCellStyle71.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle71.Padding = new System.Windows.Forms.Padding(0, 0, 10, 0);
            dataGridViewCellStyle71.SelectionBackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle71.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle71.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvData.DefaultCellStyle = dataGridViewCellStyle71;
            this.dgvData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvData.Location = new System.Drawing.Point(0, 23);
            this.dgvData.MultiSelect = false;
            this.dgvData.Name = "dgvData";
            this.dgvData.ReadOnly = true;
            this.dgvData.RowHeadersVisible = false;
            this.dgvData.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvData.Size = new System.Drawing.Size(157, 239);
            this.dgvData.TabIndex = 0;
            this.dgvData.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvData_CellClick);
            this.dgvData.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvData_CellPainting);
            this.dgvData.SelectionChanged += new System.EventHandler(this.dgvData_SelectionChanged);
            // 
            // pnlNadpis
            // 
            this.pnlNadpis.Controls.Add(this.pnlNapoveda);
            this.pnlNadpis.Controls.Add(this.lblNadpis);
            this.pnlNadpis.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlNadpis.Location = new System.Drawing.Point(0, 0);
            this.pnlNadpis.MinimumSize = new System.Drawing.Size(0, 23);
            this.pnlNadpis.Name = "pnlNadpis";
            this.pnlNadpis.Size = new System.Drawing.Size(157, 23);
            this.pnlNadpis.TabIndex = 2;
            // 
            // pnlNapoveda
            // 
            this.pnlNapoveda.Controls.Add(this.btnNapoveda);
            this.pnlNapoveda.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlNapoveda.Location = new System.Drawing.Point(131, 0);
            this.pnlNapoveda.Margin = new System.Windows.Forms.Padding(0);
            this.pnlNapoveda.Name = "pnlNapoveda";
            this.pnlNapoveda.Size = new System.Drawing.Size(26, 23);
            this.pnlNapoveda.TabIndex = 5;
            // 
            // btnNapoveda
            // 
            this.btnNapoveda.Image = ((System.Drawing.Image)(resources.GetObject("btnNapoveda.Image")));
            this.btnNapoveda.Location = new System.Drawing.Point(0, 0);
            this.btnNapoveda.Name = "btnNapoveda";
            this.btnNapoveda.Size = new System.Drawing.Size(24, 23);
            this.btnNapoveda.TabIndex = 0;
            this.btnNapoveda.UseVisualStyleBackColor = true;
            this.btnNapoveda.Click += new System.EventHandler(this.btnNapoveda_Click);
            // 
            // lblNadpis
            // 
            this.lblNadpis.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblNadpis.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.lblNadpis.Location = new System.Drawing.Point(0, 0);
            this.lblNadpis.Name = "lblNadpis";
            this.lblNadpis.Size = new System.Drawing.Size(157, 23);
            this.lblNadpis.TabIndex = 2;
            this.lblNadpis.Text = "nadpis";
            this.lblNadpis.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // clMezeraKonec
            // 
            this.clMezeraKonec.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.clMezeraKonec.HeaderText = "";
            this.clMezeraKonec.Name = "clMezeraKonec";
            this.clMezeraKonec.ReadOnly = true;
            // 
            // uiUzivVstupRozbSeznam
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dgvData);
            this.Controls.Add(this.pnlNadpis);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.Name = "uiUzivVstupRozbSeznam";
            this.Size = new System.Drawing.Size(157, 262);
            ((System.ComponentModel.ISupportInitialize)(this.dgvData)).EndInit();
            this.pnlNadpis.ResumeLayout(false);
            this.pnlNapoveda.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Holds the grid's tooltips; all of them are removed whenever the grid is rebuilt.
        /// </summary>
        private ToolTip tt;
        /// <summary>
        /// Data columns are inserted in front of clMezeraKonec, and each row's Tag holds its
        /// ZaznamTabulka.
        /// </summary>
        private DataGridView dgvData;
        private Panel pnlNadpis;
        private Panel pnlNapoveda;
        private Button btnNapoveda;
        private Label lblNadpis;
        /// <summary>
        /// Fill column that takes the leftover width; it stays last, is not counted among the data
        /// columns and is left out of the minimum width.
        /// </summary>
        private DataGridViewTextBoxColumn clMezeraKonec;
        #endregion
    }

    /// <summary>
    /// Zaznam do tabulky na obrazovce uzivatelskych vstupu ve verzi s datagridem
    /// </summary>
    public class ZaznamTabulka
    {
        /// <summary>
        /// Set when the row type text is not "1"; such rows are painted grey and ignore clicks.
        /// </summary>
        public bool bNazevSekce;         // TRUE = název sekce // FALSE = může se provést výběr klíče
        /// <summary>
        /// One text per displayed column, in column order, already translated when a translation
        /// existed.
        /// </summary>
        public List<string> HodnotySloupce; // hodnoty jednotlivých zobrazených sloupců
        /// <summary>
        /// Compared as text with the default and last set values, and returned as the parameter
        /// value.
        /// </summary>
        public string HodnotaKod;       // Kód, který je vrácen programu

        /// <summary>
        /// The list is stored by reference as given.
        /// </summary>
        public ZaznamTabulka(bool bNazevSekce, List<string> hodnotySloupce, string hodnotaKod)
        {
            this.bNazevSekce = bNazevSekce;
            this.HodnotySloupce = hodnotySloupce;
            this.HodnotaKod = hodnotaKod;
        }
    }
}
