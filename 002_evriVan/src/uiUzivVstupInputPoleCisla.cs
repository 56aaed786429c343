/*
 * Provides one row of the user-input page for editing a fixed-length array of numbers, with a
 * caption, an optional help button, an optional unit selector and one text box per value.
 * NastavitVlastnosti must run before the other members, because it sets the field count and either
 * builds the text boxes (when inputs are visualized) or only settles the unit. The current array
 * and its unit are held in m_posledniNastavenaHodnota and m_posledniNastavenaJedn. Box edits,
 * unit-combo changes, simulated input and unit conversion all rewrite them. ZiskatHodnotuParametru
 * reads them back in the parameter's default unit. For saving and for simulated input, values
 * travel as text joined by '|'.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using vklSEOvladac;
using System.Drawing;

namespace evriVan
{
    public class uiUzivVstupInputPoleCisla : uiUzivVstup
    {
        /// <summary>
        /// Text a box held when it gained focus; the leave handler uses it to put invalid input
        /// back and to tell whether the value really changed.
        /// </summary>
        string m_txbPuvodniHodnota = "";
        /// <summary>
        /// One box per field in column order, so box i always matches item i of the value array; it
        /// is empty until NastavitVlastnosti runs in visualized mode.
        /// </summary>
        List<TextBox> m_txbHodnoty = new List<TextBox>();
        /// <summary>
        /// Caption fonts: the designer font and a 6.25-point copy used when the caption does not
        /// fit.
        /// </summary>
        Font m_vychoziFont, m_fontMensi;
        /// <summary>
        /// Field count; every array built here has this length, and input of any other length is
        /// rejected or ignored.
        /// </summary>
        int m_pocetPoli;

        private System.ComponentModel.IContainer components;
        private Label lblNadpis;
        private Panel pnlJednotky;
        private Label lblJedn;
        private Panel pnlHodnoty;
        private Panel pnlNapoveda;
        private Button btnNapoveda;
        private TableLayoutPanel tlpHodnoty;
        private ComboBox cmbJedn;

        /// <summary>
        /// Keeps the designer caption font before anything changes it, so the caption can switch
        /// back to it after shrinking.
        /// </summary>
        public uiUzivVstupInputPoleCisla()
        {
            InitializeComponent();

            m_vychoziFont = lblNadpis.Font;
            m_fontMensi = new Font(m_vychoziFont.FontFamily, 6.25f, m_vychoziFont.Style);
        }

        public uiUzivVstupInputPoleCisla(Parametr parametr, Strom strom) : this()
        {
            m_parametr = parametr;
            m_strom = strom;

            CadSoubor cadSoubor = null;
            CadSoubor schemataSoubor = null;
            string umisteni = null;
            string nadpisStranky = null;
            Priloha priloha = null;
            Entita entita = null;
            SchemataRegion schemataRegion = null;

            // Of all the outputs, only m_uzel is kept; the text-box enter handler later reaches
            // the tree through it.
            m_strom.VypocetParametru.NajitVlastnikaParametru(parametr, ref m_uzel, ref cadSoubor, ref schemataSoubor, ref umisteni, ref nadpisStranky, ref priloha, ref entita, ref schemataRegion);
        }

        public void NastavitVlastnosti(string popis, bool bViditelnost, int skupina, string nahled,
            System.Array defaultHodnota, string defaultHodnJedn, System.Array hodnotaNeplatnaPodminka, IJednotky jednotky,
            ArrayList dostupneJedn, string vychoziZobrazenaJedn, object posledniNastavenaHodnota, string posledniNastavenaJedn, int pocetPoli)
        {
            // While m_bStart is true, the unit-combo handler returns at once, so restoring the
            // last unit below does not convert box values.
            m_bStart = true;
            m_popis = popis;
            NastavitZakladniVlastnosti(bViditelnost, skupina, nahled);

            m_defaultHodnota = defaultHodnota;
            m_defaultHodnJedn = defaultHodnJedn;
            m_hodnotaNeplatnaPodminka = hodnotaNeplatnaPodminka;
            m_jednotky = jednotky;
            m_dostupneJednotky = dostupneJedn;
            m_vychoziZobrazenaJedn = vychoziZobrazenaJedn;
            m_pocetPoli = pocetPoli;

            // ovladac se vizualizuje
            if (m_strom.CadView.UzVstupyVizualizace)
            {
                lblNadpis.Text = m_popis = popis;

                pnlNapoveda.Visible = m_strom.CadView.UzivatelskeVstupyZpusobNapovedy == UzivatelskeVstupyZpusobNapovedy.eInformacniTlacitkoPrimo;
                btnNapoveda.Visible = NahledProTlacitkoNapovedyExistuje();

                NastavitPosledniHodnotu(posledniNastavenaHodnota, posledniNastavenaJedn, cmbJedn, lblJedn);

                if(m_bViditelnost)
                {
                    // Boxes and cells are rebuilt from scratch, so a repeated call with a
                    // different field count leaves no stale boxes behind.
                    m_txbHodnoty.Clear();
                    tlpHodnoty.Controls.Clear();

                    tlpHodnoty.ColumnCount = pocetPoli;
                    for(int i = 0; i < pocetPoli; i++)
                    {
                        // aktualizace
                        if (i < tlpHodnoty.ColumnStyles.Count)
                        {
                            // Columns get equal integer percentages: 3 fields give 33 each and 7
                            // give 14. Percent styles are shared out relative to their sum, so the
                            // rounding still splits the width evenly.
                            ColumnStyle s = tlpHodnoty.ColumnStyles[i];
                            s.SizeType = SizeType.Percent;
                            s.Width = 100 / pocetPoli;
                        }
                        // přidání
                        else
                        {
                            ColumnStyle s = new ColumnStyle();
                            s.SizeType = SizeType.Percent;
                            s.Width = 100 / pocetPoli;
                            tlpHodnoty.ColumnStyles.Add(s);
                        }

                    }
                    // Drops styles beyond the field count, for example the designer's three
                    // columns when only two fields are used.
                    while (tlpHodnoty.ColumnStyles.Count > pocetPoli)
                        tlpHodnoty.ColumnStyles.RemoveAt(pocetPoli);

                    for (int i = 0; i < pocetPoli; i++)
                    {
                        TextBox txb = new TextBox();
                        txb.Width = 20;
                        txb.Dock = DockStyle.Fill;
                        txb.Enter += new EventHandler(txbHodnota_Enter);
                        txb.KeyDown += new KeyEventHandler(txbHodnota_KeyDown);
                        txb.Leave += new EventHandler(txbHodnota_Leave);
                        txb.CausesValidation = false;
                        tlpHodnoty.Controls.Add(txb, i, 0);
                        m_txbHodnoty.Add(txb);
                    }
                    // A last-set array wins over the default. NastavTxbPoleHodnoty ignores an
                    // array shorter than the field count, which leaves the boxes empty.
                    if(posledniNastavenaHodnota is Array)
                    {
                        NastavTxbPoleHodnoty((Array)posledniNastavenaHodnota);
                    }
                    else
                    {
                        NastavTxbPoleHodnoty(defaultHodnota);
                    }
                    
                }
                           
                lblJedn.Visible = true;

                // skryt jednotky textbox a label, pokud se nikdy nemohou zobrazit
                pnlJednotky.Visible = !JednotkySkryty();

                // pry pokud start, preveden jako dokonceni obalovaci metody
                m_bStart = false;

                // Runs after the units panel is shown or hidden, so the width sum uses the final
                // layout.
                AktualizovatMinimalniSirkuCeleKontrolky();
            }
            // parametr uzivatelskeho vstupu
            else
            {
                // nastavit posledni vybranou jednotku parametru
                m_posledniNastavenaJedn = m_defaultHodnJedn;
                // Unit choice falls back in order: the passed last unit if available, then the
                // default display unit if available, otherwise the default unit. Example: last ""
                // and display "mm" available gives "mm".
                if (jednotky != null)
                {
                    if (posledniNastavenaJedn != "" && dostupneJedn.Contains(posledniNastavenaJedn))
                        m_posledniNastavenaJedn = posledniNastavenaJedn;
                    else if (vychoziZobrazenaJedn != "" && dostupneJedn.Contains(vychoziZobrazenaJedn))
                        m_posledniNastavenaJedn = vychoziZobrazenaJedn;

                    // The chosen unit differs from the one the stored values are in, so the source
                    // unit is put back briefly and ZmenaJednotky converts from it. For example,
                    // with last "" and default "m", values convert from "m" to "mm".
                    if (posledniNastavenaJedn != m_posledniNastavenaJedn)
                    {
                        string novaJedn = m_posledniNastavenaJedn;
                        m_posledniNastavenaJedn = posledniNastavenaJedn != "" ? posledniNastavenaJedn : m_defaultHodnJedn;
                        ZmenaJednotky(novaJedn);
                    }
                }
                else
                    m_posledniNastavenaJedn = defaultHodnJedn;
            }
        }

        /// <summary>
        /// The units panel is hidden only when no unit converter exists and the unit label is
        /// empty.
        /// </summary>
        private bool JednotkySkryty()
        {
            return m_jednotky == null && lblJedn.Text == "";
        }

        public override void NastavitStyly(int sirkaSlJedn, int sirkaSlLabel, int vyskaRadky, Color barvaPozadi, Font font)
        {
            base.NastavitStyly(sirkaSlJedn, sirkaSlLabel, vyskaRadky, barvaPozadi, font);

            pnlJednotky.Width = sirkaSlJedn;
            lblNadpis.Width = sirkaSlLabel;

        }

        /// <summary>
        /// Hidden rows return the specification value: the invalid-condition array if one is set,
        /// else the default. Visible rows return the current array.
        /// </summary>
        public override object ZiskatHodnotuParametru()
        {
            object ret = new object[m_pocetPoli]; 
            if (!m_bViditelnost)
            {
                if (m_hodnotaNeplatnaPodminka == null) // nastavena vychozi hodnota ze specifikace
                    ret = m_defaultHodnota;
                else // nastavena definovana hodnota pro neplatnou podminku ze specifikace
                    ret = m_hodnotaNeplatnaPodminka;
            }
            else
            {
                // Without units, or when already in the default unit, the stored array is returned
                // as it is, and after simulated input it may hold strings.
                ret = m_posledniNastavenaHodnota;
                // je li vybrana alespon jedna jednotka a zaroven je kontrolka viditelna, je nutne prevest cislo na defaultni jednotku parametru
                if (m_jednotky != null && m_posledniNastavenaJedn != m_defaultHodnJedn && m_posledniNastavenaHodnota is Array)
                {
                    // Conversion reads the box texts when they exist, otherwise the stored array.
                    object[] hodnoty = new object[m_pocetPoli];
                    for (int i = 0; i < m_pocetPoli; i++)
                    {
                        double dHodnota = i < m_txbHodnoty.Count ? Global.ToDouble(m_txbHodnoty[i].Text) : Global.ToDouble(((Array)m_posledniNastavenaHodnota).GetValue(i));
                        // Each value is converted to the default unit and rounded by that unit's
                        // rules with the application's rounding mode.
                        hodnoty[i] = m_jednotky.Zaokrouhleni(
                        m_jednotky.VratHodnotu(m_defaultHodnJedn, m_posledniNastavenaJedn, dHodnota),
                        m_defaultHodnJedn, m_strom.CadView.ZpusobZaokruhlovaniUzivVstupy);
                    }
                    ret = hodnoty;
                }
            }

            return ret;
        }

        // zmena jednotky pomoci preklopnuteho panelu jednotek
        private void ZmenaJednotky(string novaJedn)
        {
            // Converts the stored values into a new array of numbers in novaJedn.
            if (m_posledniNastavenaHodnota is Array)
            {
                // Expects m_posledniNastavenaJedn to still name the unit the values are in. The
                // result is always a double array, even when the stored array held strings. A
                // non-array value is left alone, but the unit still switches.
                double[] hodnoty = new double[m_pocetPoli];
                for (int i = 0; i < m_pocetPoli; i++)
                {
                    hodnoty[i] = m_jednotky.Zaokrouhleni(
                        m_jednotky.VratHodnotu(novaJedn, m_posledniNastavenaJedn, Global.ToDouble(((Array)m_posledniNastavenaHodnota).GetValue(i))),
                        novaJedn, m_strom.CadView.ZpusobZaokruhlovaniUzivVstupy);
                }
                m_posledniNastavenaHodnota = hodnoty;
                
            }

            m_posledniNastavenaJedn = novaJedn;
        }

        /// <summary>
        /// Input that is null or has the wrong field count is ignored with success. For example,
        /// "1|2" for three fields changes nothing.
        /// </summary>
        public override bool SimulovatZadaniUzivVstupu(string hodnota, string jedn, bool bZadanoUzivatelem, Chyby chyby)
        {
            if (hodnota == null)
                return true;

            string[] hodnoty = hodnota.Split('|');
            if (hodnoty.Length != m_pocetPoli)
                return true;

            // je-li kontrolka skryta nechame ji skryta, pouze nahradime
            // hodnotu v combu a kontrolce
            if (!m_bViditelnost)
            {
                // Hidden rows only store the raw strings and unit, with no change notification.
                m_posledniNastavenaHodnota = hodnoty;
                m_posledniNastavenaJedn = jedn;

                return true;
            }

            // aplikace ovlada spouštění
            if (!(m_strom.CadView.UzVstupyVizualizace))
            {
                bool bZmena = false;
                // Changes are detected by comparing text forms, so the parsed doubles 1 and 2
                // match the strings "1" and "2", and no notification is raised.
                if (!(m_posledniNastavenaHodnota is Array) || !ShodaPoli((Array) m_posledniNastavenaHodnota, hodnoty))
                {
                    m_posledniNastavenaHodnota = hodnoty;
                    bZmena = true;
                }
                    
                if(m_posledniNastavenaJedn != jedn)
                {
                    m_posledniNastavenaJedn = jedn;
                    bZmena = true;
                }

                if (bZmena)
                    ZmenaHodnotyParam();
              
                return true;
            }
            

            // zobrazene hodnoty ovladacu
            if (m_jednotky != null)
            {
                // An unknown unit is logged as an error, using the translated message when the
                // dictionary has one, and returns false before any box is touched.
                if (m_dostupneJednotky.Contains(jedn))
                {
                    VybratJednotku(cmbJedn, jedn);
                } 
                else
                {
                    string sChyba = "cfg_chyba_nacitani_jedn";
                    if (m_strom.CadView.Slovnik != null && m_strom.CadView.Slovnik.ExistujePreklad(sChyba, m_strom.CadView.SlovnikVybranyJazyk))
                    {
                        m_strom.CadView.Slovnik.PrelozSlovo(ref sChyba, m_strom.CadView.SlovnikVybranyJazyk);
                        sChyba = string.Format(sChyba, lblNadpis.Text, jedn);
                    }
                    else
                        sChyba = string.Format("Uživatelský vstup '{0}' - nepodařilo se najít a vybrat jednotku: {1}", lblNadpis.Text, jedn);

                    chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim2, sChyba, MistoAplikace.eUzivatelskeVstupy, TypChyby.eChyba));

                    return false;
                }
            }

            // Boxes are filled first and then parsed back, so the stored array becomes doubles in
            // the box order.
            for (int i = 0; i < m_pocetPoli; i++)
            {
                if (i < hodnoty.Length)
                { m_txbHodnoty[i].Text = hodnoty[i] == null ? "" : hodnoty[i]; }
                
            }
            NastavNovouPosledniHodnotuZTxbPoli();

            ZmenaHodnotyParam();
            return true;
        }


        /// <summary>
        /// Two arrays match when they have the same length and each pair of items has the same
        /// string form.
        /// </summary>
        bool ShodaPoli(Array pole1, Array pole2)
        {
            if (pole1.Length != pole2.Length)
                return false;

            for (int i = 0; i < pole1.Length; i++)
                if (string.Concat(pole1.GetValue(i)) != string.Concat(pole2.GetValue(i)))
                    return false;

            return true;
        }

        /// <summary>
        /// Needs the boxes to exist: it reads one box per field and replaces the stored array with
        /// a new double array.
        /// </summary>
        private void NastavNovouPosledniHodnotuZTxbPoli()
        {
            double[] txbHodnoty = new double[m_pocetPoli];
            for (int i = 0; i < m_pocetPoli; i++)
                txbHodnoty[i] = Global.ToDouble(m_txbHodnoty[i].Text);

            m_posledniNastavenaHodnota = txbHodnoty;
        }

        /// <summary>
        /// Remembers the entry text for the leave handler; in panel-switching help mode it also
        /// shows the preview.
        /// </summary>
        private void txbHodnota_Enter(object sender, EventArgs e)
        {
            TextBox txb = (TextBox) sender;
            m_txbPuvodniHodnota = txb.Text;

            if(m_uzel.Strom.CadView.UzivatelskeVstupyZpusobNapovedy == UzivatelskeVstupyZpusobNapovedy.ePrepinatPanel)
                ZobrazitNahled();
        }

        /// <summary>
        /// A value of 0 counts as invalid unless the text is exactly "0" or "0.0", so any other
        /// text that reads as 0 is put back. Valid text is rewritten in its parsed form, and only a
        /// real change rebuilds the array and notifies.
        /// </summary>
        private void txbHodnota_Leave(object sender, EventArgs e)
        {
            TextBox txb = (TextBox) sender;

            // neplatná hodnota -> vraceni predchozi hodnoty
            if (Global.ToDouble(txb.Text) == 0 && (txb.Text != "0" && txb.Text != "0.0"))
            {
                txb.Text = m_txbPuvodniHodnota;
                return;
            }

            // napr. "000" precistit
            txb.Text = "" + Global.ToDouble(txb.Text);

            // provest zmenu pouze v pripade, ze se hodnota skutecne zmenila
            if (m_txbPuvodniHodnota != txb.Text)
            {
                // Updating the entry text here means that pressing Return and then leaving the box
                // raises only one notification.
                m_txbPuvodniHodnota = txb.Text;

                NastavNovouPosledniHodnotuZTxbPoli();

                ZmenaHodnotyParam();
            }
        }

        /// <summary>
        /// Return runs the same check and commit as leaving the box, without moving focus.
        /// </summary>
        private void txbHodnota_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                txbHodnota_Leave(sender, e);
        }

        /// <summary>
        /// Converts what the boxes show into the newly selected unit. No change notification is
        /// raised, because the value stays the same in another unit.
        /// </summary>
        private void cmbJedn_SelectedIndexChanged(object sender, EventArgs e)
        {
            // nastavit textbox hodnotu v nove vybrane jednotce
            if (m_bStart)
                return;

            // neni k presmerovani
            if (m_jednotky == null)
                return;

            // Conversion runs from m_posledniNastavenaJedn, so that field must be updated only
            // after the loop.
            for (int j = 0; j < m_pocetPoli; j++)
            {
                TextBox txb = m_txbHodnoty[j];
                double dHodnota = m_jednotky.VratHodnotu(VratJednotku(cmbJedn), m_posledniNastavenaJedn, Global.ToDouble(txb.Text));

                // zaokrouhleni
                dHodnota = m_jednotky.Zaokrouhleni(dHodnota, VratJednotku(cmbJedn), m_strom.CadView.ZpusobZaokruhlovaniUzivVstupy);

                txb.Text = "" + dHodnota;    
            }

            NastavNovouPosledniHodnotuZTxbPoli();

            // zmena aktualni jednotky
            m_posledniNastavenaJedn = VratJednotku(cmbJedn);
        }


        public override string UlozitAktualniUzivVstup()
        {
            string hodnota = "";

            // Line format: tree name, parameter name, the values joined by '|' and unit, each
            // followed by a tab, for example "T\tP\t1|2|3\tmm\t".
            if (PosledniNastavenaHodnota is Array)
                hodnota = VratPoleJakoRetezec((Array) PosledniNastavenaHodnota);

            // When the stored value is not an array, the values column is empty but the tabs stay
            // in place.
            return m_strom.NazevStromu(false) + "\t" + m_parametr.Nazev + "\t" + hodnota + "\t" + m_posledniNastavenaJedn + "\t";
        }


        public override string Typ
        {
            get { return "INPUTPOLECISLA"; }
        }

        public override bool Editovaci
        {
            get { return true; }
        }

        /// <summary>
        /// Measured with the label's current font, which may be the smaller one.
        /// </summary>
        public override int VratSirkuPopisku()
        {
            return TextRenderer.MeasureText(lblNadpis.Text, lblNadpis.Font).Width;
        }

        private void control_Click(object sender, EventArgs e)
        {
            lblNadpis.Select();
        }

        private void AktualizovatMinimalniSirkuCeleKontrolky()
        {
            int iSirkaNapovedy = 0;
            if (NahledProTlacitkoNapovedyExistuje())
                iSirkaNapovedy = pnlNapoveda.Width;

            // Width is the caption plus the unit label plus the values panel minimum, plus the
            // help panel when a preview exists. With designer sizes that is 219 + 80 + 30 + 24 =
            // 353. Height is kept.
            Size minPrust = new Size(lblNadpis.Width + lblJedn.Width + pnlHodnoty.MinimumSize.Width + iSirkaNapovedy, MinimumSize.Height);
            if(minPrust != MinimumSize)
            {
                MinimumSize = minPrust;
                ZmenaMinimalniVelikosti();
            }
            
        }

        /// <summary>
        /// Describes three specification forms, each a superset of the previous one: 7 keys, then 8
        /// with the invalid-condition values, then 11 with the unit keys.
        /// </summary>
        public override List<Dictionary<string, string>> VratPopisVariant()
        {
            List < Dictionary<string, string>> seznamVariant = new List<Dictionary<string, string>>();

            // 1. varianta
            Dictionary<string, string> varianta1 = new Dictionary<string, string>();
            varianta1.Add("popis", "Zobrazený popisek v řádce kontrolky na stránce Uživatelské vstupy.");
            varianta1.Add("podmínka viditelnosti", "Udává platnost celého uživatelského vstupu.");
            varianta1.Add("skupina", "Číslo sekce v rozmezí 1 - 4, kam má být kontrolka umístěna v okně Uživatelské vstupy.");
            varianta1.Add("náhled", "Relativní cesta od umístění souboru vck na soubor pro zobrazení náhledu.");
            varianta1.Add("defaultní hodnoty", "Přednastavené pole číselných hodnot odpovědi uživatelského vstupu. Velikost pole musí odpovídat počtu zadávacích polí.");
            varianta1.Add("defaultní jednotka", "Jednotka defaultní hodnoty");
            varianta1.Add("počet polí", "Počet zadávacích polí");
            seznamVariant.Add(varianta1);

            // 2. varianta
            Dictionary<string, string> varianta2 = new Dictionary<string, string>(varianta1);
            // Copying variant 1 keeps its keys, so the variants grow by adding keys rather than
            // redefining them.
            varianta2.Add("hodnoty při neplatné podmínce", "Určuje pole číselných hodnot, které vrací uživatelský vstup, pokud má neplatnou podmínku. Velikost pole musí odpovídat počtu zadávacích polí.");
            seznamVariant.Add(varianta2);

            // 3. varianta
            Dictionary<string, string> varianta3 = new Dictionary<string, string>(varianta2);
            varianta3.Add("typ jednotek ", "Veličina, ve které jsou hodnoty přepočítávány.");
            varianta3.Add("pole dostupných jednotek", "Pole jednotek vybrané veličiny, ve kterých je možné hodnoty zobrazit.");
            varianta3.Add("výchozí jednotka pro zobrazení", "Obsahuje jednotku, která je použita pro výchozí zobrazení hodnoty.");
            seznamVariant.Add(varianta3);

            return seznamVariant;
        }

        // zajistuje zmenu velikosti fontu v popisku, kdyz se bude popisek neveslisu vejit do velikosti labelu
        private void lblNadpis_SizeChanged(object sender, EventArgs e)
        {
            AktualizovatZobrazeniNadpisu();
        }

        /// <summary>
        /// Switches to the smaller font whenever the text, measured in the default font, is wider
        /// than the label, and switches back once it fits.
        /// </summary>
        private void AktualizovatZobrazeniNadpisu()
        {
            if (m_vychoziFont == null) return; // Mono autoscales the row inside InitializeComponent, before the font is kept
            if ((TextRenderer.MeasureText(lblNadpis.Text, m_vychoziFont)).Width > lblNadpis.Width)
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

        private void btnNapoveda_Click(object sender, EventArgs e)
        {
            ZobrazitNahled();
        }

        /// <summary>
        /// Extra items beyond the field count are not shown, but they stay in the stored array and
        /// are written out when it is saved.
        /// </summary>
        private void NastavTxbPoleHodnoty(Array hodnotyArr)
        {
            if (hodnotyArr.Length < m_pocetPoli)
                return;

            for (int i = 0; i < m_pocetPoli; i++)
            {
                m_txbHodnoty[i].Text = "" + hodnotyArr.GetValue(i);
            }
            // Keeps the caller's array itself, not a copy.
            m_posledniNastavenaHodnota = hodnotyArr;
        }

        /// <summary>
        /// Same '|' form as the saved line, or empty when no array is set.
        /// </summary>
        public override string VratHodnotuProUlozeniDoSouboru()
        {
            if (PosledniNastavenaHodnota is Array)
                return VratPoleJakoRetezec((Array)PosledniNastavenaHodnota);

            return "";
        }

        /// <summary>
        /// Each item is parsed as a number before joining, so ["1.5", 2, "03"] becomes "1.5|2|3".
        /// </summary>
        private string VratPoleJakoRetezec(Array pole)
        {
            string sVysledek ="";
            foreach (object o in pole)
            {
                if (sVysledek != "")
                    sVysledek += "|";

                sVysledek += "" + Global.ToDouble(o);
            }  
            
            return sVysledek;
        }

        /// <summary>
        /// Disposes the designer container only on explicit disposal, then lets the base control
        /// release the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Docking applies in reverse order of Controls.Add, so from left to right the row is
        /// caption, help, units, and then the values panel filling the rest. The three designer
        /// columns are replaced once NastavitVlastnosti runs.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(uiUzivVstupInputPoleCisla));
            lblNadpis = new Label();
            pnlJednotky = new Panel();
            lblJedn = new Label();
            pnlHodnoty = new Panel();
            tlpHodnoty = new TableLayoutPanel();
            pnlNapoveda = new Panel();
            btnNapoveda = new Button();
            cmbJedn = new ComboBox();
            pnlJednotky.SuspendLayout();
            pnlHodnoty.SuspendLayout();
            pnlNapoveda.SuspendLayout();
            SuspendLayout();

            // lblNadpis
            lblNadpis.Dock = DockStyle.Left;
            lblNadpis.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)238);
            lblNadpis.Location = new Point(0, 0);
            lblNadpis.Name = "lblNadpis";
            lblNadpis.Size = new Size(219, 27);
            lblNadpis.TabIndex = 0;
            lblNadpis.Text = "nadpis";
            lblNadpis.TextAlign = ContentAlignment.MiddleRight;
            lblNadpis.SizeChanged += new EventHandler(lblNadpis_SizeChanged);
            lblNadpis.TextChanged += new EventHandler(lblNadpis_TextChanged);
            lblNadpis.Click += new EventHandler(control_Click);

            // pnlJednotky
            pnlJednotky.Controls.Add(cmbJedn);
            pnlJednotky.Controls.Add(lblJedn);
            pnlJednotky.Dock = DockStyle.Left;
            pnlJednotky.Location = new Point(243, 0);
            pnlJednotky.Name = "pnlJednotky";
            pnlJednotky.Size = new Size(80, 27);
            pnlJednotky.TabIndex = 1;

            // lblJedn
            lblJedn.Dock = DockStyle.Fill;
            lblJedn.Location = new Point(0, 0);
            lblJedn.Name = "lblJedn";
            lblJedn.Size = new Size(80, 27);
            lblJedn.TabIndex = 1;
            lblJedn.Text = "label1";
            lblJedn.TextAlign = ContentAlignment.MiddleCenter;
            lblJedn.Click += new EventHandler(control_Click);

            // pnlHodnoty
            pnlHodnoty.Controls.Add(tlpHodnoty);
            pnlHodnoty.Dock = DockStyle.Fill;
            pnlHodnoty.Location = new Point(323, 0);
            pnlHodnoty.MinimumSize = new Size(30, 0);
            pnlHodnoty.Name = "pnlHodnoty";
            pnlHodnoty.Size = new Size(136, 27);
            pnlHodnoty.TabIndex = 2;
            pnlHodnoty.Click += new EventHandler(control_Click);

            // tlpHodnoty
            tlpHodnoty.ColumnCount = 3;
            tlpHodnoty.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333f));
            tlpHodnoty.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333f));
            tlpHodnoty.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333f));
            tlpHodnoty.Dock = DockStyle.Fill;
            tlpHodnoty.Location = new Point(0, 0);
            tlpHodnoty.Name = "tlpHodnoty";
            tlpHodnoty.RowCount = 1;
            tlpHodnoty.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            tlpHodnoty.Size = new Size(136, 27);
            tlpHodnoty.TabIndex = 0;

            // pnlNapoveda
            pnlNapoveda.Controls.Add(btnNapoveda);
            pnlNapoveda.Dock = DockStyle.Left;
            pnlNapoveda.Location = new Point(219, 0);
            pnlNapoveda.Margin = new Padding(0);
            pnlNapoveda.Name = "pnlNapoveda";
            pnlNapoveda.Size = new Size(24, 27);
            pnlNapoveda.TabIndex = 6;

            // btnNapoveda
            btnNapoveda.Image = (Image)resources.GetObject("btnNapoveda.Image");
            btnNapoveda.Location = new Point(0, 2);
            btnNapoveda.Name = "btnNapoveda";
            btnNapoveda.Size = new Size(24, 23);
            btnNapoveda.TabIndex = 0;
            btnNapoveda.UseVisualStyleBackColor = true;
            btnNapoveda.Click += new EventHandler(btnNapoveda_Click);

            // cmbJedn
            cmbJedn.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            cmbJedn.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbJedn.FormattingEnabled = true;
            cmbJedn.Location = new Point(3, 3);
            cmbJedn.Name = "cmbJedn";
            cmbJedn.Size = new Size(77, 21);
            cmbJedn.TabIndex = 0;
            cmbJedn.Visible = false;
            cmbJedn.SelectedIndexChanged += new EventHandler(cmbJedn_SelectedIndexChanged);

            // uiUzivVstupInputPoleCisla
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(pnlHodnoty);
            Controls.Add(pnlJednotky);
            Controls.Add(pnlNapoveda);
            Controls.Add(lblNadpis);
            Name = "uiUzivVstupInputPole";
            pnlJednotky.ResumeLayout(false);
            pnlHodnoty.ResumeLayout(false);
            pnlNapoveda.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
            
    
}
