/*
 * Shows a parameter's array of numbers as a row of read-only text boxes beside a heading, a unit
 * label or unit combobox and an optional help button. The constructor finds the parameter's owner
 * node. NastavitVlastnosti then either builds one text box per field and picks the starting unit,
 * when the view visualizes user inputs, or only tracks values and unit in fields.
 * m_posledniNastavenaHodnota and m_posledniNastavenaJedn hold the values in the unit last chosen.
 * They are converted whenever the unit changes through the combobox, a replay or setup, and
 * ZiskatHodnotuParametru converts them back to the default unit. SimulovatZadaniUzivVstupu replays
 * saved '|'-separated values, and UlozitAktualniUzivVstup and VratHodnotuProUlozeniDoSouboru write
 * them out.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace evriVan
{
    public partial class uiUzivVstupPoleInfo : evriVan.uiUzivVstup
    {
        /// <summary>
        /// m_vychoziFont stays null until after InitializeComponent; the heading-fit handlers it
        /// wires can run earlier and rely on that null to do nothing.
        /// </summary>
        public uiUzivVstupPoleInfo()
        {
            InitializeComponent();
            m_vychoziFont = lblNadpis.Font;
            // A 6.25-point font of the same family and style, used when the heading text does not
            // fit the label.
            m_fontMensi = new Font(m_vychoziFont.FontFamily, 6.25f, m_vychoziFont.Style);
        }
        /// <summary>
        /// Chains to the parameterless constructor, so the controls and fonts exist before any
        /// other setup.
        /// </summary>
        public uiUzivVstupPoleInfo(Parametr parametr, Strom strom) : this()
        {
            m_parametr = parametr;
            m_strom = strom;

            CadSoubor maticovySoubor = null;
            CadSoubor schemoVariantySoubor = null;
            string schemoVarianta = null;
            string ciziciKomplet = null;
            Priloha priloha = null;
            Entita entita = null;
            SchemataRegion schemaReg = null;

            // Only m_uzel is kept from this lookup; the other outputs are locals and are dropped.
            // txbHodnota_Enter later reads m_uzel.Strom.
            m_strom.VypocetParametru.NajitVlastnikaParametru(parametr, ref m_uzel, ref maticovySoubor, ref schemoVariantySoubor, ref schemoVarianta, ref ciziciKomplet, ref priloha, ref entita, ref schemaReg);
        }

        /// <summary>
        /// While m_bStart is true, cmbJedn_SelectedIndexChanged returns at once, so refilling the
        /// combobox items converts nothing.
        /// </summary>
        public void NastavitVlastnosti(string popis, bool bViditelnost, int skupina, string nahled, System.Array defaultHodnota, string defaultHodnJedn, IJednotky jednotky, System.Collections.ArrayList dostupneJedn, string vychoziZobrazenaJedn, string posledniNastavenaJedn, int pocetPoli)
        {
            m_bStart = true;

            m_popis = popis;
            NastavitZakladniVlastnosti(bViditelnost, skupina, nahled);
            m_defaultHodnota = defaultHodnota;
            m_defaultHodnJedn = defaultHodnJedn;

            m_jednotky = jednotky;
            m_dostupneJednotky = dostupneJedn;
            m_vychoziZobrazenaJedn = vychoziZobrazenaJedn;
            m_posledniNastavenaJedn = posledniNastavenaJedn;

            m_pocetPoli = pocetPoli;
            // With visualization the controls are rebuilt; without it, only
            // m_posledniNastavenaJedn is worked out and the stored values are converted to it.
            if (m_strom.CadView.UzVstupyVizualizace)
            {
                lblNadpis.Text = m_popis = popis;
                //nahled
                pnlNapoveda.Visible = m_strom.CadView.UzivatelskeVstupyZpusobNapovedy == UzivatelskeVstupyZpusobNapovedy.eInformacniTlacitkoPrimo;
                btnNapoveda.Visible = this.NahledProTlacitkoNapovedyExistuje();

                //hodnoty
                if (m_bViditelnost)
                {
                    // Clearing the list and the table first keeps repeated calls from piling up
                    // text boxes from an earlier setup.
                    this.m_txbHodnoty.Clear();
                    this.tlpHodnoty.Controls.Clear();
                    // Existing column styles are reused and missing ones are added.
                    this.tlpHodnoty.ColumnCount = pocetPoli;
                    for (int i = 0; i < pocetPoli; i++)
                    {
                        if (i<tlpHodnoty.ColumnStyles.Count)
                        {
                            ColumnStyle style = tlpHodnoty.ColumnStyles[i];
                            style.SizeType = SizeType.Percent;
                            // This is integer division done before the cast, so 3 fields give 33
                            // each. Equal percentages still make the columns equal width.
                            style.Width = (float)(100 / pocetPoli);
                        }
                        else
                        { 
                            ColumnStyle style = new ColumnStyle();
                            style.SizeType = SizeType.Percent;
                            style.Width = (float)(100 / pocetPoli);
                            this.tlpHodnoty.ColumnStyles.Add(style);
                        }
                    }

                    // Drops leftover styles from a wider earlier layout. For example, the
                    // designer's 3 columns with pocetPoli 2 lose index 2.
                    while (this.tlpHodnoty.ColumnStyles.Count>pocetPoli)
                    { this.tlpHodnoty.ColumnStyles.RemoveAt(pocetPoli); }

                    for (int i = 0; i < pocetPoli; i++)
                    {
                        // Each box is read-only and docked to fill its cell. It is added to both
                        // the table column i and m_txbHodnoty, so list index and column match.
                        TextBox txbHodnota = new TextBox();
                        txbHodnota.Width = 20;
                        txbHodnota.Dock = DockStyle.Fill;
                        txbHodnota.ReadOnly = true;
                        txbHodnota.BackColor = SystemColors.Info;
                        txbHodnota.Enter += new System.EventHandler(txbHodnota_Enter);
                        txbHodnota.CausesValidation = false;
                        this.tlpHodnoty.Controls.Add(txbHodnota, i, 0);
                        this.m_txbHodnoty.Add(txbHodnota);
                    }

                    //nastav puvodni hodnotu
                    this.NastavTxbPoleHodnoty(defaultHodnota);
                }
                //Jednotky
                if (jednotky == null)
                {
                    cmbJedn.Visible = false;
                    lblJedn.Visible = true;
                    if (defaultHodnJedn!="")
                    { lblJedn.Text="[" + defaultHodnJedn + "]"; }
                    else
                    { lblJedn.Text=""; }
                }
                else
                {
                    cmbJedn.Visible = true;
                    lblJedn.Visible = false;
                    cmbJedn.Items.Clear();
                    // Combobox items follow the order of dostupneJedn, passed through
                    // VratJednotkuVcPrekladu.
                    foreach (string s in dostupneJedn)
                    { cmbJedn.Items.Add(VratJednotkuVcPrekladu(s)); }
                }
                this.pnlJednotky.Visible = !JednotkySkryty();

 
                // Both lines must come before the selection below. The combobox handler converts
                // from m_posledniNastavenaJedn, which here is the default unit the boxes were
                // filled in, and it would return early while m_bStart is true.
                m_posledniNastavenaJedn = m_defaultHodnJedn;
                m_bStart = false;

 
                //posledni vybrana jednotka
                if ((posledniNastavenaJedn ?? "") != "" && dostupneJedn.Contains(posledniNastavenaJedn))
                { this.VybratJednotku(cmbJedn, posledniNastavenaJedn); }
                else if ((vychoziZobrazenaJedn ?? "") != "" && dostupneJedn.Contains(vychoziZobrazenaJedn))
                { this.VybratJednotku(cmbJedn, vychoziZobrazenaJedn); }

                // Run last, once the help button and unit visibility are final, since both feed
                // the width.
                this.AktualizovatMinimalniSirkuCeleKontrolky();
            }
            else
            {
                // Without visualization the same preference order picks the unit. The stored
                // values are then converted only if that unit differs from the one passed in.
                m_posledniNastavenaJedn = m_defaultHodnJedn;
                if (jednotky != null)
                {
                    if (posledniNastavenaJedn != "" && dostupneJedn.Contains(posledniNastavenaJedn))
                    { m_posledniNastavenaJedn = posledniNastavenaJedn; }
                    else if (vychoziZobrazenaJedn != "" && dostupneJedn.Contains(vychoziZobrazenaJedn))
                    { m_posledniNastavenaJedn = vychoziZobrazenaJedn; }

                    if (posledniNastavenaJedn != m_posledniNastavenaJedn)
                    {
                        string novaJedn = m_posledniNastavenaJedn;
                        // The source unit for the conversion is the passed last unit, or the
                        // default unit when that is empty. For example, default "mm", last "" and
                        // display "cm" (available) convert the values from mm to cm.
                        m_posledniNastavenaJedn = posledniNastavenaJedn != "" ? posledniNastavenaJedn : m_defaultHodnJedn;
                        this.ZmenaJednotky(novaJedn);
                    }
                }
                else
                { m_posledniNastavenaJedn = defaultHodnJedn; }
            }

        }
        /// <summary>
        /// Hidden only when there is no unit system and the static label is empty.
        /// </summary>
        private bool JednotkySkryty()
        {
            return m_jednotky == null && lblJedn.Text == "";
        }

        /// <summary>
        /// Applies the shared column widths to the unit panel and the heading after the base
        /// styling.
        /// </summary>
        public override void NastavitStyly(int sirkaSlJedn, int sirkaSlLabel, int vyskaRadky, Color barvaPozadi, Font font)
        {
            base.NastavitStyly(sirkaSlJedn, sirkaSlLabel, vyskaRadky, barvaPozadi, font);
            this.pnlJednotky.Width = sirkaSlJedn;
            this.lblNadpis.Width = sirkaSlLabel;
        }

        public override object ZiskatHodnotuParametru()
        {
            object hodnota = new object[m_pocetPoli];
            // A hidden input returns the default value, or m_hodnotaNeplatnaPodminka when that is
            // set, with no unit conversion.
            if (!m_bViditelnost)
            {
                if (m_hodnotaNeplatnaPodminka == null)
                { hodnota = m_defaultHodnota; }
                else
                { hodnota = m_hodnotaNeplatnaPodminka; }
            }
            else
            {
                // The result can be a string array from a replay, the default array or parsed
                // doubles. Conversion applies only to arrays when a unit system exists and the
                // units differ.
                hodnota = m_posledniNastavenaHodnota;

                //zmenit hodnotu podle jednotky
                if (m_jednotky != null && m_posledniNastavenaJedn != m_defaultHodnJedn && m_posledniNastavenaHodnota is System.Array)
                {
                    object[] arrHodnota = new object[m_pocetPoli];
                    System.Array arrPosledni = (System.Array)m_posledniNastavenaHodnota;
                    for (int i = 0; i < m_pocetPoli; i++)
                    {
                        // Stored values are in the chosen unit, so each one is converted back to
                        // the default unit and rounded in it. When the two units match, the stored
                        // value is returned as it is.
                        arrHodnota[i] = m_jednotky.Zaokrouhleni(m_jednotky.VratHodnotu(m_defaultHodnJedn, m_posledniNastavenaJedn, Global.ToDouble(arrPosledni.GetValue(i))), m_defaultHodnJedn, m_strom.CadView.ZpusobZaokruhlovaniUzivVstupy);
                    }
                    hodnota = arrHodnota;
                }
            }
            return hodnota;
        }
        /// <summary>
        /// Converts m_posledniNastavenaHodnota from m_posledniNastavenaJedn to novaJedn, item by
        /// item, rounding in the new unit. It reads the first m_pocetPoli items and stores a new
        /// double[]. A non-array value is left alone and only the unit changes. Both callers check
        /// that m_jednotky is not null first.
        /// </summary>
        private void ZmenaJednotky(string novaJedn)
        {
            if (m_posledniNastavenaHodnota is System.Array)
            {
                double[] arrNove = new double[m_pocetPoli];
                for (int i = 0; i < m_pocetPoli; i++)
                {
                    arrNove[i] = m_jednotky.Zaokrouhleni(m_jednotky.VratHodnotu(novaJedn, m_posledniNastavenaJedn, Global.ToDouble(((System.Array)m_posledniNastavenaHodnota).GetValue(i))), novaJedn, m_strom.CadView.ZpusobZaokruhlovaniUzivVstupy);
                }
                m_posledniNastavenaHodnota = arrNove;
            }
            m_posledniNastavenaJedn = novaJedn;

        }
        /// <summary>
        /// Replays a saved input such as "1|2.5" with a unit. A null value or the wrong number of
        /// fields is ignored but still reports success.
        /// </summary>
        public override bool SimulovatZadaniUzivVstupu(string hodnota, string jedn, bool bZadanoUzivatelem, Chyby chyby)
        {
            if (hodnota == null)
            {
                return true;
            }

            string[] arrValues = hodnota.Split('|');
            if (arrValues.Length != this.m_pocetPoli) {return true;}
            if (!m_bViditelnost)
            {
                // For a hidden input, the strings and the unit are stored as given, without
                // conversion or notification.
                this.m_posledniNastavenaHodnota = arrValues;
                this.m_posledniNastavenaJedn = jedn;
            }
            else
            {
                if (!this.m_strom.CadView.UzVstupyVizualizace)
                {
                    bool zmenaHodnot = false;
                    // New values are stored with the new unit, so after that the unit check below
                    // finds no difference. Conversion therefore happens only when the values match
                    // and just the unit differs.
                    if (!(m_posledniNastavenaHodnota is System.Array) || !ShodaPoli((System.Array)m_posledniNastavenaHodnota, arrValues))
                    {
                        this.m_posledniNastavenaHodnota = arrValues;
                        this.m_posledniNastavenaJedn = jedn;
                        zmenaHodnot = true;
                    }
                    if (m_jednotky != null && this.m_posledniNastavenaJedn != jedn)
                    {
                        this.ZmenaJednotky(jedn);
                        zmenaHodnot = true;
                    }
                    if (zmenaHodnot)
                    {
                        this.ZmenaHodnotyParam();
                    }
                    return true; 
                }
                else
                {
                    // The unit must be available, or the error is logged and false is returned.
                    // The message is translated when the dictionary has it, and is filled with the
                    // heading and the unit.
                    if (m_jednotky != null)
                    {

                        if (m_dostupneJednotky.Contains(jedn))
                        { this.VybratJednotku(this.cmbJedn, jedn); }
                        else
                        {
                            string strChyba1 = "cfg_chyba_nacitani_jedn";
                            if (this.m_strom.CadView.Slovnik != null && this.m_strom.CadView.Slovnik.ExistujePreklad(strChyba1, this.m_strom.CadView.SlovnikVybranyJazyk))
                            {
                                this.m_strom.CadView.Slovnik.PrelozSlovo(ref strChyba1, this.m_strom.CadView.SlovnikVybranyJazyk);
                                strChyba1 = string.Format(strChyba1, this.lblNadpis.Text, jedn);
                            }
                            else
                            { strChyba1 = string.Format("Uživatelský vstup '{0}' - nepodařilo se najít a vybrat jednotku: {1}", this.lblNadpis.Text, jedn); }
                            chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim2, strChyba1, MistoAplikace.eUzivatelskeVstupy, TypChyby.eChyba));
                            return false;
                        }
                    }
                    // The unit is selected before the texts are overwritten. Any conversion the
                    // combobox handler does therefore acts on the old texts, and the replayed
                    // values are then taken as they are, in the chosen unit.
                    for (int i = 0; i < this.m_pocetPoli; i++)
                    {
                        if (i < arrValues.Length)
                        {
                            m_txbHodnoty[i].Text = arrValues[i] == null ? "" : arrValues[i];
                        }
                    }
                    this.NastavNovouPosledniHodnotuZTxbPoli();
                    this.ZmenaHodnotyParam();
                }
            
            }
            return true;
        }
        /// <summary>
        /// Items are compared by their string.Concat text. A null equals "", and double 1.0 equals
        /// the string "1" because both render as "1".
        /// </summary>
        private bool ShodaPoli(System.Array pole1, System.Array pole2)
        {
            if (pole1.Length != pole2.Length) { return false; }
            for (int i = 0; i < pole1.Length; i++)
            {
                if (string.Concat(pole1.GetValue(i)) != string.Concat(pole2.GetValue(i)))
                { return false; }
            }
            return true;
        }

        private void NastavNovouPosledniHodnotuZTxbPoli()
        {
            double[] arrHodnoty = new double[m_pocetPoli];
            for (int i = 0; i < m_pocetPoli; i++)
            {
                arrHodnoty[i] = Global.ToDouble(m_txbHodnoty[i].Text);
            }
            this.m_posledniNastavenaHodnota = arrHodnoty;
        }
        /// <summary>
        /// Keeps the text the box had on entry. The preview opens on focus only in the
        /// browse-preview help mode; otherwise it is opened by the help button.
        /// </summary>
        private void txbHodnota_Enter(object sender, EventArgs e)
        {
            TextBox txbHodnota = (TextBox)sender;
            m_txbPuvodniHodnota = txbHodnota.Text;
            if (m_uzel.Strom.CadView.UzivatelskeVstupyZpusobNapovedy == UzivatelskeVstupyZpusobNapovedy.eProhlizetNahled)
            {
                this.ZobrazitNahled();
            }
        }

        /// <summary>
        /// Ignored during setup and when there is no unit system. If the boxes were never built,
        /// only the new unit is recorded.
        /// </summary>
        private void cmbJedn_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_bStart)
            { return; }
            if (m_jednotky == null)
            { return; }
            if (m_txbHodnoty.Count < this.m_pocetPoli)
            { this.m_posledniNastavenaJedn = this.VratJednotku(cmbJedn); return; }
            for (int i = 0; i < this.m_pocetPoli; i++)
            {
                TextBox txbHodnota = m_txbHodnoty[i];
                // Each box is converted from the previous unit to the newly selected one and
                // rounded in it. The result is written back with double.ToString and parsed again
                // below.
                double nHodnota = this.m_jednotky.Zaokrouhleni(this.m_jednotky.VratHodnotu(this.VratJednotku(cmbJedn), m_posledniNastavenaJedn, Global.ToDouble(txbHodnota.Text)), this.VratJednotku(cmbJedn), m_strom.CadView.ZpusobZaokruhlovaniUzivVstupy);
                txbHodnota.Text = nHodnota.ToString();
            }
            this.NastavNovouPosledniHodnotuZTxbPoli();

            // The unit must be recorded last, since the conversion above reads the previous unit
            // from m_posledniNastavenaJedn.
            this.m_posledniNastavenaJedn = this.VratJednotku(cmbJedn);
        }

        public override string UlozitAktualniUzivVstup()
        {
            string hodnota = "";
            // A non-array value leaves the values field empty.
            if (PosledniNastavenaHodnota is System.Array)
            { hodnota = this.VratPoleJakoRetezec((System.Array)PosledniNastavenaHodnota); }
            // Tab-separated fields are tree name, parameter, the '|'-joined values, unit, and an
            // empty last field, e.g. "T\tP\t1|2.5\tmm\t".
            return string.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}", this.m_strom.NazevStromu(false), "\t", this.m_parametr.Nazev, "\t", hodnota, "\t", this.m_posledniNastavenaJedn, "\t", "");
        }

        #region "Vlastnosti"

        public override string Typ
        {
            get { return "INFOPOLE"; }
        }

        public override bool Editovaci
        {
            get { return true; }
        }

        public override int VratSirkuPopisku()
        {
           // Measured in the label's current font, which may be the smaller one.
           return TextRenderer.MeasureText(lblNadpis.Text, this.lblNadpis.Font).Width;
        }
        #endregion

        #region "Události"
        private void control_Click(object sender, EventArgs e)
        {
            // Clicking the heading, unit label or value panel moves focus to the heading label.
            this.lblNadpis.Select();
        }
        #endregion

        /// <summary>
        /// The minimum width sums the heading, the unit label, the value panel's minimum and the
        /// help panel when a preview exists. For example, 219 + 80 + 30 + 24 = 353. The height is
        /// kept, and ZmenaMinimalniVelikosti runs only when the size actually changes.
        /// </summary>
        private void AktualizovatMinimalniSirkuCeleKontrolky()
        {
            int sirkaNapoveda = 0;
            if (NahledProTlacitkoNapovedyExistuje())
            { sirkaNapoveda += pnlNapoveda.Width; }
            Size vel = new Size(lblNadpis.Width + lblJedn.Width + (pnlHodnoty.MinimumSize.Width) + sirkaNapoveda, this.MinimumSize.Height);
            if (vel != this.MinimumSize)
            {
                this.MinimumSize = vel;
                this.ZmenaMinimalniVelikosti();
            }
        }
        /// <summary>
        /// Gives two description rows. The second copies the first and adds the three unit entries,
        /// so adding to it leaves the first row unchanged.
        /// </summary>
        public override List<Dictionary<string, string>> VratPopisVariant()
        {
            List<Dictionary<string, string>> arrRadky = new List<Dictionary<string, string>>();
            Dictionary<string, string> radek1 = new Dictionary<string, string>();
            radek1.Add("popis", "Zobrazený popisek v řádce kontrolky na stránce Uživatelské vstupy.");
            radek1.Add("podmínka viditelnosti", "Udává platnost celého uživatelského vstupu.");
            radek1.Add("skupina", "Číslo sekce v rozmezí 1 - 4, kam má být kontrolka umístěna v okně Uživatelské vstupy.");
            radek1.Add("náhled", "Relativní cesta od umístění souboru vck na soubor pro zobrazení náhledu.");
            radek1.Add("defaultní hodnoty", "Přednastavené pole číselných hodnot odpovědi uživatelského vstupu. Velikost pole musí odpovídat počtu zadávacích polí.");
            radek1.Add("defaultní jednotka", "Jednotka defaultní hodnoty");
            radek1.Add("počet polí", "Počet zadávacích polí");

            arrRadky.Add(radek1);

            Dictionary<string, string> radek2 = new Dictionary<string, string>(radek1);
            radek2.Add("typ jednotek ", "Veličina, ve které jsou hodnoty přepočítávány.");
            radek2.Add("pole dostupných jednotek", "Pole jednotek vybrané veličiny, ve kterých je možné hodnoty zobrazit.");
            radek2.Add("výchozí jednotka pro zobrazení", "Obsahuje jednotku, která je použita pro výchozí zobrazení hodnoty.");
            arrRadky.Add(radek2);

            return arrRadky;
        }

        private void lblNadpis_SizeChanged(object sender, EventArgs e)
        {
            AktualizovatZobrazeniNadpisu();
        }
        /// <summary>
        /// Measures with the default font rather than the current one, so the label returns to the
        /// default font once the text fits again.
        /// </summary>
        private void AktualizovatZobrazeniNadpisu()
        {
            if (m_vychoziFont == null) return; // Mono autoscales the row inside InitializeComponent, before the font is kept
            if(TextRenderer.MeasureText(this.lblNadpis.Text, this.m_vychoziFont).Width > lblNadpis.Width)
            {
                lblNadpis.Font = m_fontMensi;
            }
            else
            { this.lblNadpis.Font = this.m_vychoziFont; }
        }

        private void lblNadpis_TextChanged(object sender, EventArgs e)
        {
            AktualizovatZobrazeniNadpisu();
        }

        private void btnNapoveda_Click(object sender, EventArgs e)
        {
            this.ZobrazitNahled();
        }

        /// <summary>
        /// Stores the given array itself as the last value, not parsed doubles, so it may stay a
        /// string or object array. If it is shorter than m_pocetPoli, nothing changes.
        /// </summary>
        private void NastavTxbPoleHodnoty(System.Array hodnotyArr)
        {
            if (hodnotyArr.Length < this.m_pocetPoli)
            { return; }
            for (int i = 0; i < this.m_pocetPoli; i++)
            {
                this.m_txbHodnoty[i].Text = string.Concat(hodnotyArr.GetValue(i));
            }
            this.m_posledniNastavenaHodnota = hodnotyArr;
        }

        private Font m_vychoziFont;
        private Font m_fontMensi;
        private string m_txbPuvodniHodnota = "";
        /// <summary>
        /// The number of value fields, which sizes every value array and the text box list.
        /// </summary>
        private int m_pocetPoli;

        /// <summary>
        /// One box per field in column order. It is filled only on the visualized path and stays
        /// empty otherwise.
        /// </summary>
        private List<System.Windows.Forms.TextBox> m_txbHodnoty = new List<System.Windows.Forms.TextBox>();

        /// <summary>
        /// Writes the '|'-joined values, or "" when the stored value is not an array.
        /// </summary>
        public override string VratHodnotuProUlozeniDoSouboru()
        {
            if (PosledniNastavenaHodnota is System.Array)
            { return VratPoleJakoRetezec((System.Array)PosledniNastavenaHodnota); }
            return "";
        }
        private string VratPoleJakoRetezec(System.Array pole)
        {
            string str = "";
            foreach (object o in pole)
            {
                if (str != "")
                { str += "|"; }
                str += Global.ToDouble(o).ToString();
            }
            return str;
        }
    }
}
