/*
 * Shows a caption, an optional help button, a unit label and a row of text boxes, one per field,
 * whose texts form a string array answer for one parameter. NastavitVlastnosti must run first: it
 * stores the default and invalid-condition arrays and the field count, and, when visualisation and
 * visibility are on, rebuilds the table of text boxes and fills them. Values arrive from the user
 * (Enter, Leave, Return) or from SimulovatZadaniUzivVstupu as a '|'-separated string. Each path
 * copies the box texts into m_posledniNastavenaHodnota and reports through ZmenaHodnotyParam.
 * Saving joins that array back with '|'.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace evriVan
{
    public partial class uiUzivVstupInputPoleTexty : uiUzivVstup
    {
        /// <summary>
        /// Text boxes in column order; index i holds element i of the value array.
        /// NastavitVlastnosti clears and refills the list, so it only has boxes after a visualised,
        /// visible setup.
        /// </summary>
        private List<TextBox> m_txbHodnoty;
        private Font m_vychoziFont;            //původní font textu v labelu
        private Font m_fontMensi;            //zmenšený font textu v labelu 
        /// <summary>
        /// One field serves every box: Enter of a box overwrites it, so Leave always compares
        /// against the box entered last.
        /// </summary>
        private string m_txbPuvodniHodnota = "";        //Hodnota textboxu před vstupem do něj (používá se na rozpoznání změny)
        /// <summary>
        /// Number of fields, stored even when nothing is drawn, because ZiskatHodnotuParametru
        /// sizes its arrays from it.
        /// </summary>
        private int m_pocetPoli;

        public uiUzivVstupInputPoleTexty()
        {
            InitializeComponent();

            m_txbHodnoty = new List<TextBox>();

            m_vychoziFont = lblNadpis.Font;
            // Same family and style at 6.25 pt; AktualizovatZobrazeniNadpisu switches to it when
            // the caption does not fit.
            m_fontMensi = new Font(m_vychoziFont.FontFamily, 6.25F, m_vychoziFont.Style);
        }
               
        /// <summary>
        /// Chains to the parameterless constructor, so the designer controls and both fonts exist
        /// before the parameter and tree are stored.
        /// </summary>
        public uiUzivVstupInputPoleTexty(Parametr parametr, Strom strom):this()
        {
            m_parametr = parametr;
            m_strom = strom;

            // These locals only receive outputs of the owner lookup below and are then dropped; of
            // its results only m_uzel is kept, and txbHodnota_Enter later reaches the tree through
            // it.
            CadSoubor cadSoubor = null;
            CadSoubor cadSouborPriloha = null;
            string cadSouborProhlizecAdresaCely = null;
            string popisZdrojeParametru = null;
            Priloha priloha = null;
            Entita entita = null;
            SchemataRegion schemata = null;

            //cestu k vlastniku parametru
            m_strom.VypocetParametru.NajitVlastnikaParametru(parametr, ref m_uzel, ref cadSoubor, ref cadSouborPriloha,
                                        ref cadSouborProhlizecAdresaCely, ref popisZdrojeParametru, ref priloha, ref entita,
                                        ref schemata);
        }

        /// <summary>
        /// Must be called before the control is used; the visual steps run only when the tree's
        /// view has user-input visualisation on, while the stored values are set in every case.
        /// </summary>
        public void NastavitVlastnosti(string popis, bool bViditelnost, int skupina , string nahled,
                                       Array defaultHodnota, Array hodnotaNeplatnaPodminka, object posledniNastavenaHodnota,
                                        int pocetPoli)
        {
            // Set for the duration of setup; it is cleared only near the end of the visual branch
            // below.
            m_bStart = true;

            m_popis = popis;
            NastavitZakladniVlastnosti( bViditelnost, skupina, nahled);

            // Kept for ZiskatHodnotuParametru and used to fill the boxes when no earlier array is
            // passed in.
            m_defaultHodnota = defaultHodnota; 
            // An empty default unit; ZiskatHodnotuParametru compares the last unit against it.
            m_defaultHodnJedn = "";
            m_hodnotaNeplatnaPodminka = hodnotaNeplatnaPodminka;

            m_pocetPoli = pocetPoli;
            
            //Aktualizace zobrazeni kontrolky nemusi probehnou v pripade, pokud se jedna o kontrolku,
            //ktera se nemuje zobrazit (UzVstupyVizualizace = false).
            //Ale je nutne dokoncit kod, jinak se aplikace zastavi (velikost jednotlivych prvku je 
            //urcena uz v Designeru). Proto if, nikoliv return.
            if (m_strom.CadView.UzVstupyVizualizace)
            { 
                lblNadpis.Text = m_popis = popis;

                // The help panel appears only in the direct-button help mode, and the button
                // inside it only when a preview exists.
                pnlNapoveda.Visible = m_strom.CadView.UzivatelskeVstupyZpusobNapovedy == UzivatelskeVstupyZpusobNapovedy.eInformacniTlacitkoPrimo;
                btnNapoveda.Visible = NahledProTlacitkoNapovedyExistuje();

                // A new ComboBox is passed that is never added to this control.
                NastavitPosledniHodnotu(posledniNastavenaHodnota, "", new ComboBox(), lblJedn);

                if (m_bViditelnost)
                {
                    // Both list and table are cleared so a repeated call does not stack a second
                    // row of boxes.
                    m_txbHodnoty.Clear();
                    tlpHodnoty.Controls.Clear();

                    tlpHodnoty.ColumnCount = pocetPoli;
                    for (int i = 0; i < pocetPoli; i++)
                    {
                        if (i < tlpHodnoty.ColumnStyles.Count)
                        {
                            tlpHodnoty.ColumnStyles[i].SizeType = System.Windows.Forms.SizeType.Percent;
                            // Integer division: 3 fields give 100 / 3 = 33 per column, 7 give 14;
                            // the equal percentages still give equal widths. The body only runs
                            // when pocetPoli is at least 1, so the divisor is never zero.
                            tlpHodnoty.ColumnStyles[i].Width = 100 / pocetPoli;
                        }
                        else
                        {
                            // The designer supplies three styles; columns beyond them get a new
                            // style.
                            ColumnStyle columnStyle = new System.Windows.Forms.ColumnStyle();
                            columnStyle.SizeType = System.Windows.Forms.SizeType.Percent;
                            columnStyle.Width = 100 / pocetPoli;
                            tlpHodnoty.ColumnStyles.Add(columnStyle);

                        }
                    }
                    //odstran nadbytecne styly
                    while (tlpHodnoty.ColumnStyles.Count > pocetPoli)
                    {
                        // With 2 fields the third designer style at index 2 is removed, so style
                        // count matches ColumnCount.
                        tlpHodnoty.ColumnStyles.RemoveAt(pocetPoli);
                    }

                    //pridani textboxu pro hodnoty
                    for (int i = 0; i < pocetPoli; i++)
                    {
                        TextBox quickieEditTxbHodnota = new TextBox();
                        quickieEditTxbHodnota.Width = 20;
                        // Fill docking sizes the box to its cell, so the width of 20 does not hold
                        // once it is placed.
                        quickieEditTxbHodnota.Dock = DockStyle.Fill;

                        quickieEditTxbHodnota.Enter += new System.EventHandler(txbHodnota_Enter);
                        quickieEditTxbHodnota.KeyDown += new System.Windows.Forms.KeyEventHandler(txbHodnota_KeyDown);
                        quickieEditTxbHodnota.Leave += new System.EventHandler(txbHodnota_Leave);

                        quickieEditTxbHodnota.CausesValidation = false;

                        // Column i, row 0 keeps box order equal to array order.
                        tlpHodnoty.Controls.Add(quickieEditTxbHodnota, i, 0);

                        m_txbHodnoty.Add(quickieEditTxbHodnota);

                    }

                    //nastavit hodnoty
                    if (posledniNastavenaHodnota is Array)
                    {
                        //nastavit polozky z pole hodnot
                        NastavTxbPoleHodnoty((Array)posledniNastavenaHodnota);
                    }
                    else
                    {
                        // NastavTxbPoleHodnoty leaves the boxes empty when this array has fewer
                        // elements than fields.
                        NastavTxbPoleHodnoty(defaultHodnota);
                    }
                    
                }

                lblJedn.Visible = true;

                // The unit column is hidden only when there are no units and the unit label text
                // is empty.
                pnlJednotky.Visible = !JednotkySkryty();

                m_bStart = false;

                // Runs after the boxes and panels are set, as it reads their current widths.
                AktualizovatMinimalniSirkuCeleKontrolky();
            }
            
        }

        #region Jednotky
        private bool JednotkySkryty()
        {
            return m_jednotky == null && lblJedn.Text == "";
        }
        #endregion
        
        /// <summary>
        /// The base receives the shared column widths; the caption and unit widths are applied here
        /// so columns line up across rows.
        /// </summary>
        public override void NastavitStyly(int sirkaSlJedn, int sirkaSlLabel, int vyskaRadky, Color barvaPozadi, Font font)
        {
            base.NastavitStyly(sirkaSlJedn, sirkaSlLabel, vyskaRadky, barvaPozadi, font);

           //jednotky, hodnoty a nahled
            pnlJednotky.Width = sirkaSlJedn;

            //nadpis
            lblNadpis.Width = sirkaSlLabel;            
        }

        /// <summary>
        /// Hidden: returns the invalid-condition array, or the default when that is null. Visible:
        /// returns the last stored array, except when units exist and the last unit differs from
        /// the empty default, in which case a new array is read straight from the boxes.
        /// </summary>
        public override object ZiskatHodnotuParametru()
        {
            object odpoved = new string[m_pocetPoli];

            //pokud je podminka viditelnosti neplatna, vrat hodnotu neplatne podminky. 
            //Pokud je nulova, vrat defaultni.
            if (!m_bViditelnost)
            {
                if (m_hodnotaNeplatnaPodminka == null)
                {
                    odpoved = m_defaultHodnota;
                }
                else
                {
                    odpoved = m_hodnotaNeplatnaPodminka;
                }
                return odpoved;
            }

            odpoved = m_posledniNastavenaHodnota;

            //Pokud je aktivni jednotka.
            if (m_jednotky != null && m_posledniNastavenaJedn != m_defaultHodnJedn)
            {
                string[] s = new string[m_pocetPoli];
                for (int i = 0; i < m_pocetPoli; i++)
                {
                    s[i] = m_txbHodnoty[i].Text;
                }
                odpoved = s;
            }

            return odpoved;

        }

        /// <summary>
        /// Always returns true. A null value changes nothing. Otherwise the string is split on '|':
        /// "1|2|3" gives three elements and "" gives one empty element. Hidden input only stores
        /// values and unit; non-visual runs store and report only on a real change; visual runs
        /// write into the boxes, then rebuild and report.
        /// </summary>
        public override Boolean SimulovatZadaniUzivVstupu(string hodnota, string jedn, bool bZadanoUzivatelem, Chyby chyby)
        {
            //pokud se jedna o nezadanou odpoved, odejit
            if (hodnota == null) return true;

            string[] hodnoty = hodnota.Split('|');

            //pokud je podminka viditelnosti neplatna, vrat hodnotu neplatne podminky. 
            //Pokud je nulova, vrat defaultni.
            if (!m_bViditelnost)
            {
                m_posledniNastavenaHodnota = hodnoty;
                m_posledniNastavenaJedn = jedn;
                return true;
            }

            //pri nevizualizacni analyze jen ulozit hodnotu do cadView, zadnou zmenu nehlasit
            if (!m_strom.CadView.UzVstupyVizualizace)
            {
                bool bZmena = false;
                // A stored value that is not an array counts as a change, as does any element that
                // differs.
                if ((!(m_posledniNastavenaHodnota is Array)) || !ShodaPoli((Array)m_posledniNastavenaHodnota, hodnoty))
                {
                    m_posledniNastavenaHodnota = hodnoty;
                    bZmena = true;
                }
                if (bZmena) ZmenaHodnotyParam();

                return true;
            }

            //naplnit hodnoty textboxu
            for (int i = 0; i < m_pocetPoli; i++)
            {
                // Extra input elements are ignored and boxes beyond the input keep their current
                // text; with 3 fields and "a|b" the third box is left as it was.
                if (i < hodnoty.Length)
                {
                    m_txbHodnoty[i].Text = hodnoty[i] == null ? "" : hodnoty[i];
                }
            }

            //Aktualizuje posledniNastavenouhodnotu a kontroluje change podminek.
            NastavNovouPosledniHodnotuZTxbPoli();

            ZmenaHodnotyParam();

            return true;
        }


        /// <summary>
        /// Elements are compared as text: null + "" is "", so null equals "", and the number 5
        /// equals the string "5".
        /// </summary>
        private bool ShodaPoli(System.Array pole1, System.Array pole2)
        {
            if (pole1.Length != pole2.Length) return false;
                    
            for (int i = 0; i < pole1.Length; i++)
            {
                if (pole1.GetValue(i) + "" != pole2.GetValue(i) + "")
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Always builds a new array from the box texts, so the stored value never shares an array
        /// with the caller.
        /// </summary>
        private void NastavNovouPosledniHodnotuZTxbPoli()
        {
            string[] hodnoty = new string[m_pocetPoli]; 
            for (int i=0; i<m_pocetPoli; i++)
            {
                hodnoty[i] = m_txbHodnoty[i].Text;
            }
            m_posledniNastavenaHodnota = hodnoty;
        }

        /// <summary>
        /// Remembers the text on entry so Leave can tell whether it changed; in the read-preview
        /// mode it also shows the preview.
        /// </summary>
        private void txbHodnota_Enter(object sender, EventArgs e)
        {
            TextBox txbHodnota = (TextBox)sender;
            //zapamatovat si puvodni hodnotu
            m_txbPuvodniHodnota = txbHodnota.Text;

            if (this.m_uzel.Strom.CadView.UzivatelskeVstupyZpusobNapovedy == UzivatelskeVstupyZpusobNapovedy.eNahledPriPrecteni) ZobrazitNahled();
        }
        

        /// <summary>
        /// Pri zmene hodnoty v nektere textu z pole aktualizuje PosledniNastavenaHodnota a kontroluje change.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txbHodnota_Leave(object sender, EventArgs e)
        {            
            // Called by Leave and by Return. Updating the remembered text after a change means
            // that after Return commits, the real Leave finds equal text and does not report
            // again.
            TextBox txbHodnota = (TextBox)sender;

            //pokud se nezmenil text, tak odejit (nechceme aktualizovat stejnou hodnotu opakovane)
            if (m_txbPuvodniHodnota == txbHodnota.Text) { return; }

            //zapamatovat si hodnotu pro dalsi porovnani
            m_txbPuvodniHodnota = txbHodnota.Text;

            //Aktualizuje posledniNastavenouhodnotu a kontroluje change podminek.
            NastavNovouPosledniHodnotuZTxbPoli();

            ZmenaHodnotyParam();
                       
        }

        /// <summary>
        /// Return commits the box without moving focus.
        /// </summary>
        void txbHodnota_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                txbHodnota_Leave(sender, e);
            }
        }

        /// <summary>
        /// When the last value is not an array the values field is empty. Example: tree "T",
        /// parameter "P", values ["1","2"], unit "" give "T\tP\t1|2\t\t".
        /// </summary>
        public override string UlozitAktualniUzivVstup()
        {
            string param = "";

            if (PosledniNastavenaHodnota is Array)
            {
                param = VratPoleJakoRetezec((Array)PosledniNastavenaHodnota);
            }

            // A tab-separated record of tree name, parameter name, pipe-joined values and unit,
            // with a trailing tab.
            string s = m_strom.NazevStromu(false) + "\t" + m_parametr.Nazev + "\t" + param + "\t" + m_posledniNastavenaJedn + "\t";

            return s;
        }

        public override string Typ
        {
            // Fixed type name returned for this kind of input.
            get { return "INPUTPOLETEXTY"; }
        }

        public override bool Editovaci
        {
            get { return true; }
        }

        public override int VratSirkuPopisku()
        {
            // Measured in the label's current font, which may be the smaller one chosen by
            // AktualizovatZobrazeniNadpisu.
            return TextRenderer.MeasureText(lblNadpis.Text, lblNadpis.Font).Width;
        }

        /// <summary>
        /// Handler for clicks on the caption, the unit label and the value panel.
        /// </summary>
        private void control_Click(object sender, EventArgs e)
        {
            //deselect textbox
            lblNadpis.Select();
        }

        #region nahled

        private void btnNapoveda_Click(object sender, EventArgs e)
        {
            ZobrazitNahled();
        }
        #endregion

        #region pomocne funkce
        /// <summary>
        /// Minimum width is caption + unit label + value panel minimum + help panel when a preview
        /// exists, e.g. 219 + 80 + 30 + 24 = 353. MinimumSize is assigned and
        /// ZmenaMinimalniVelikosti called only when the size differs.
        /// </summary>
        private void AktualizovatMinimalniSirkuCeleKontrolky()
        {
            int napovedaPanelSirka = 0;
            if (NahledProTlacitkoNapovedyExistuje())
            {
                napovedaPanelSirka = pnlNapoveda.Width;
            }
            Size novaVelikost = new Size(lblNadpis.Width + lblJedn.Width + pnlHodnoty.MinimumSize.Width+napovedaPanelSirka, MinimumSize.Height);
            if (novaVelikost != MinimumSize)
            {
                MinimumSize = novaVelikost;
                ZmenaMinimalniVelikosti();
            }
        }
        #endregion        

        #region popis variant
        /// <summary>
        /// Returns two variants: the common keys, and a copy of them with the invalid-condition key
        /// added. The copy constructor keeps the first dictionary unchanged.
        /// </summary>
        public override List<Dictionary<string, string>> VratPopisVariant()
        {
            List<Dictionary<string, string>> popisVariant = new List<Dictionary<string, string>>();

            Dictionary<string, string> spolecnaCast = new Dictionary<string, string>();
            spolecnaCast.Add("popis", "Zobrazený popisek v řádce kontrolky na stránce Uživatelské vstupy.");
            spolecnaCast.Add("podmínka viditelnosti", "Udává platnost celého uživatelského vstupu.");
            spolecnaCast.Add("skupina", "Číslo sekce v rozmezí 1 - 4, kam má být kontrolka umístěna v okně Uživatelské vstupy.");
            spolecnaCast.Add("náhled","Relativní cesta od umístění souboru vck na soubor pro zobrazení náhledu.");
            spolecnaCast.Add("defaultní hodnoty", "Přednastavené pole hodnot odpovědi uživatelského vstupu. Velikost pole musí odpovídat počtu zadávacích polí.");
            spolecnaCast.Add("počet polí", "Počet zadávacích polí");

            popisVariant.Add(spolecnaCast);

            Dictionary<string, string> parametryMistoVychozi = new Dictionary<string, string>(spolecnaCast);
            parametryMistoVychozi.Add("hodnoty při neplatné podmínce", "Určuje pole hodnot, které vrací uživatelský vstup, pokud má neplatnou podmínku. Velikost pole musí odpovídat počtu zadávacích polí.");

            popisVariant.Add(parametryMistoVychozi);

            return popisVariant;
        }
        #endregion

        #region zobrazeni nadpisu
        private void lblNadpis_SizeChanged(object sender, EventArgs e)
        {
            AktualizovatZobrazeniNadpisu();

        }

        /// <summary>
        /// Measures against the default font, not the current one, so a caption that fits again
        /// returns to full size. A caption needing 250 px in a 219 px label gets the small font.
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
        #endregion

        /// <summary>
        /// An array shorter than the field count changes nothing. A longer one fills the boxes from
        /// its first elements, while the whole array, extra elements included, is stored as the
        /// last value. A null element shows as "".
        /// </summary>
        private void NastavTxbPoleHodnoty(System.Array hodnotyArr)
        {
            //pravidlem je, ze pocet textboxu, kam se vyplnuji hodnoty v poli, musi odpovidat
            //pocetu na zacatku procedury osetreno, if uz nevadi
            if (hodnotyArr.Length < m_pocetPoli) { return; }

            for (int i = 0; i < m_pocetPoli; i++)
            {
                m_txbHodnoty[i].Text = hodnotyArr.GetValue(i) + "";
            }
            m_posledniNastavenaHodnota = hodnotyArr;
        }

        /// <summary>
        /// The '|'-joined last array, or "" when no array is stored.
        /// </summary>
        public override string VratHodnotuProUlozeniDoSouboru()
        {
            if (PosledniNastavenaHodnota is Array)
            {
                return VratPoleJakoRetezec((Array)PosledniNastavenaHodnota);
            }

            return "";
        }

        /// <summary>
        /// ["a", null, "c"] gives "a||c" and an empty array gives "". Splitting on '|' restores the
        /// elements unless a value itself contains '|', which then comes back as more elements.
        /// </summary>
        private string VratPoleJakoRetezec(Array pole)
        { 
            string retezecPole = "";
            bool prvni = true;
            foreach (object s in pole)
            {
                if (!prvni) retezecPole += "|";
                prvni = false;

                retezecPole += s;
            }
            return retezecPole;
        }

    }
}
