using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;


namespace evriVan
{
    /// <summary>
    /// llabel uivstup
    /// </summary>
    public partial class uiUzivVstupDescr : uiUzivVstup
    {
        /// <summary>
        /// Heading size code. Defaults to "1", the smallest black heading.
        /// </summary>
        string m_cisloNadpisu = "1";

        public uiUzivVstupDescr()
        {
            InitializeComponent();
        }

        public uiUzivVstupDescr(Parametr parametr, Strom strom) :
            this()
        {
            m_parametr = parametr;
            m_strom = strom;

            // zjisti vlastnika criteria parametru
            CadSoubor cadSoub = null;
            CadSoubor prototolSoub = null;
            string nazevSchematu = null;
            string barva = null;
            Priloha priloha = null;
            Entita entita = null;
            SchemataRegion regionSchematu = null;
            
            // Only m_uzel is kept from the owner lookup. The click handler reads m_uzel.Strom,
            // which is assigned here and not by the parameterless constructor.
            m_strom.VypocetParametru.NajitVlastnikaParametru(parametr, ref m_uzel, ref cadSoub, ref prototolSoub, ref nazevSchematu, ref barva, ref priloha, ref entita, ref regionSchematu);      
        }

        /// <summary>  
        /// nastavi kontrolku  
        /// </summary>
        public void NastavitVlastnosti(string popis, bool bViditelnost, string cisloNadpisu, int skupina, string nahled)
        {
            m_popis = popis;
            m_cisloNadpisu = cisloNadpisu;
            m_nahled = nahled;
            // Styling is applied only when visualisation of user inputs is on. Visibility and
            // section are stored either way.
            if (m_strom.CadView.UzVstupyVizualizace)
            {
                lblNadpis.Text = m_popis;
                pnlNapoveda.Visible = (NahledProTlacitkoNapovedyExistuje());
                btnNapoveda.Visible = (NahledProTlacitkoNapovedyExistuje());
                // The hidden labels serve only as style templates. "-1" takes the red style, "2"
                // and "3" take 11.25 pt and 14.25 pt, and any other value, including "1", falls
                // back to 8.25 pt.
                if (cisloNadpisu == "-1") { lblNadpis.Font = lblChyba1.Font; lblNadpis.ForeColor = lblChyba1.ForeColor; }
                else if (cisloNadpisu == "2") { lblNadpis.Font = lblNadpis2.Font; lblNadpis.ForeColor = lblNadpis2.ForeColor; }
                else if (cisloNadpisu == "3") { lblNadpis.Font = lblNadpis3.Font; lblNadpis.ForeColor = lblNadpis3.ForeColor; }
                else { lblNadpis.Font = lblNadpis1.Font; lblNadpis.ForeColor = lblNadpis1.ForeColor; }
            }
            m_bViditelnost = bViditelnost;
            m_skupina = skupina;
        }

        /// <summary>
        /// Nastavi vzhled prvku v hlidacim okne. 
        /// </summary>
        /// <param name="sirkaSlJedn">Sirka sloupce s jednotkami</param>
        /// <param name="sirkaSlLabel">Sirka sloupce s popisky</param>
        /// <param name="vyskaRadky">Vyska radky kontrolky</param>
        /// <param name="barvaPozadi">Barva pozadi kontrolky</param>
        /// <param name="font">Font kontrolky</param>
        public override void NastavitStyly(int sirkaSlJedn, int sirkaSlLabel, int vyskaRadky, Color barvaPozadi, Font font)
        {
            base.NastavitStyly(sirkaSlJedn, sirkaSlLabel, vyskaRadky, barvaPozadi, font);
            // The row height overrides the designer height.
            this.Height = vyskaRadky; 
        }

        private void lblNadpis_Click(object sender, EventArgs e)
        {
            // A click on the heading shows the preview only in InternetExplorer help mode, while
            // the help button always shows it.
            if (m_uzel.Strom.CadView.UzivatelskeVstupyZpusobNapovedy == UzivatelskeVstupyZpusobNapovedy.InternetExplorer)
                this.ZobrazitNahled();

            lblNadpis.Select();

        }

        public override string Typ { get { return "DESCR"; } }

        public string CisloNadpisu { get { return m_cisloNadpisu; } }

        /// <summary>
        ///  Vrati vsechny varianty napsani uzivatelskeho vstu. Vetsinou je to jedna varianta, 
        /// ale treba pouze u vystupu metody GRAF mohou byt 2 a bude treba rozlisit zda je pouzit graf v textu nebo v tabulce. 
        /// Obsahem by mela byt jedna dvojice: popis promene - popis pouziti. Ale muze to byt cokoliv jineho.        
        /// </summary>
        public override List<Dictionary<string, string>> VratPopisVariant()
        {
            // This control has a single variant. The keys are the property names shown to the
            // user.
            List<Dictionary<string, string>> odp = new List<Dictionary<string, string>>();

            Dictionary<string, string> pomocny = new Dictionary<string, string>();
            pomocny.Add("popis", "Zobrazený popisek v řádce kontrolky na stránce Uživatelské vstupy.");
            pomocny.Add("podmínka viditelnosti", "Udává platnost celého uživatelského vstupu.");
            pomocny.Add("skupina", "Číslo sekce v rozmezí 1 - 4, kam má být kontrolka umístěna v okně Uživatelské vstupy.");
            pomocny.Add("náhled", "Relativní cesta od umístění souboru vck na soubor pro zobrazení náhledu.");
            pomocny.Add("velikost nadpisu", "Určuje předdefinovanou velikost nadpisu. Hodnota 1(nejmenší) až 3(největší) pro černý nadpis. Hodnota -1 pro červenou hlášku.");

            odp.Add(pomocny);

            return odp;
        }

        private void btnNapoveda_Click(object sender, EventArgs e)
        {
            this.ZobrazitNahled();

        }

    }

}
