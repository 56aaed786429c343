using System;
using System.IO;
using System.Windows.Forms;
using evriVan;

namespace bradelix
{
    /// <summary>
    /// Pohled konfigurace produktu s MASKA 1: vlevo uživatelské vstupy načtené konfigurace
    /// (evriVan uiUzivVstupPanel), vpravo obrázek, náhled a seznam chyb (uiUzivVstupPanelNahledChyby).
    /// </summary>
    public partial class uiVCKvzhled1 : UserControl
    {
        protected frmAplikace aplikace;

        public event OdpovedZmenena OdpovedZmenaHodnoty;
        public event PridatDoProjektu VybranaHodnotaVtabulce;
        public event ZobrazitCAD ZobrazeniCADu;

        public uiVCKvzhled1()
        {
            InitializeComponent();

            // Chyby a náhledy řádků jdou z panelu vstupů rovnou do panelu náhledu.
            uiVstupy.NastavitPanelNahledChyby(uiNahled);
            uiVstupy.ZmenaHodnotyParametru += new ZmenaHodnoty(uiVstupy_ZmenaHodnotyParametru);
            uiVstupy.VyberHodnoty += new VyberHodnoty(uiVstupy_VyberHodnoty);
            uiNahled.ZobrazitDetailNahleduEvent += new ZobrazitDetailNahledu(uiNahled_ZobrazitDetailNahleduEvent);
        }

        public void NastavHlavniObjekty(frmAplikace app)
        {
            aplikace = app;
        }

        /// <summary>
        /// S bOtevrit otevře konfiguraci (cesta ze sloupce VCK, relativně ke složce exe) do
        /// aplikace.m_vklEditor, předá jí jednotky programu jako veřejné vstupy a přepočte ji.
        /// Bez bOtevrit (po UzivVstupReset) jen znovu vykreslí vstupy editoru.
        /// </summary>
        public void NastavVck(string cestaVck, bool bOtevrit)
        {
            Chyby chyby = new Chyby();
            if (bOtevrit == true)
            {
                string cesta = Path.Combine(aplikace.CestaExeSouboru, cestaVck);
                aplikace.m_cestaOtevrenehoVck = cesta;
                if (aplikace.m_vklEditor.OtevritSouborVck(cesta, ref chyby) == true)
                {
                    aplikace.m_vklEditor.Aktualizovat(Nastaveni.VratJednotky(), chyby);
                }
            }
            uiVstupy.NastavitKontrolky(aplikace.m_vklEditor.UzivVstupZiskatEditovaci());
            RozvrhnoutVstupy();
            uiNahled.NastavitChyby(chyby);
        }

        /// <summary>
        /// Popisky řádků dostanou šířku nejdelšího z nich, hodnoty řádků stejného typu šířku nejširší z nich.
        /// Nejmenší šířku, kterou pak řádky potřebují, přepočte UpdateRezimKonec (PrekreslitPanel).
        /// </summary>
        void RozvrhnoutVstupy()
        {
            uiVstupy.NastavitSirkyCastiVstupu(uiVstupy.MaximalniSirkaPopisu() + 10, uiVstupy.SirkaSlJedn, uiVstupy.SirkaSlHodnoty);
            foreach (uiUzivVstup uv in uiVstupy.VratAktualniSeznamVstupu())
            {
                int sirka = uiVstupy.MaximalniSirkaHodnotyKontrolkyTypu(uv.Typ);
                if (sirka > 0) uiVstupy.NastavitSirkuHodnotyKontrolkyTypu(uv.Typ, sirka);
            }
        }

        public void NastavObrazek(string cesta)
        {
            uiNahled.NastavitNahled(cesta);
        }

        public void UpdateRezimStart()
        {
            uiVstupy.UpdateRezimStart();
            uiNahled.UpdateRezimStart();
        }

        public void UpdateRezimKonec()
        {
            uiVstupy.UpdateRezimKonec();
            // Načtené nebo přepočtené hodnoty mohly změnit viditelnost řádků.
            uiVstupy.PrekreslitPanel();
            uiNahled.UpdateRezimKonec();
        }

        /// <summary>
        /// Vstupy dostanou polovinu šířky středního panelu, aspoň však šířku, kterou potřebují jejich řádky
        /// (se svislým posuvníkem), pokud náhledu zbude jeho nejmenší šířka; náhled dostane zbytek.
        /// </summary>
        public void ZakladniVzhledOkna(int vyskaOkna, int sirkaOkna)
        {
            int poz = Math.Max(Global.ToInt(Math.Round(0.5 * sirkaOkna)), uiVstupy.MinimalniRozmery.Width + SystemInformation.VerticalScrollBarWidth);
            int max = spcHlavni.Width - spcHlavni.Panel2MinSize - spcHlavni.SplitterWidth;
            if (poz > max) poz = max;
            if (poz < spcHlavni.Panel1MinSize) return;
            spcHlavni.SplitterDistance = poz;
        }

        void uiVstupy_ZmenaHodnotyParametru(uiUzivVstup uv, Chyby chyby)
        {
            // Řádek už projekt přepočetl, zbývá ukázat změněnou viditelnost řádků a ohlásit změnu.
            uiVstupy.PrekreslitPanel();
            if (OdpovedZmenaHodnoty != null) OdpovedZmenaHodnoty(this, EventArgs.Empty);
        }

        void uiVstupy_VyberHodnoty()
        {
            if (VybranaHodnotaVtabulce != null) VybranaHodnotaVtabulce(this, EventArgs.Empty);
        }

        void uiNahled_ZobrazitDetailNahleduEvent(string cesta)
        {
            if (ZobrazeniCADu != null) ZobrazeniCADu(this, EventArgs.Empty);
        }
    }
}
