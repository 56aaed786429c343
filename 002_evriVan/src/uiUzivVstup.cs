using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace evriVan
{
    /// <summary>
    /// Základ řádků uživatelských vstupů (uiUzivVstupInput, MMInput, Seznam, ...). Drží společný stav
    /// řádku, jednotky, události pro uiUzivVstupPanel a výchozí chování, které potomci nepřepisují.
    /// Sama o sobě slouží jako zástupce, kterého vytvoří Parametr při načtení projektu: nese uloženou
    /// hodnotu a jednotku, dokud řešitel nepostaví skutečný řádek.
    /// </summary>
    public class uiUzivVstup : UserControl
    {
        #region promenne
        protected Strom m_strom = null;
        protected Uzel m_uzel = null;                           // předává se ref do NajitVlastnikaParametru
        protected Parametr m_parametr = null;
        protected int m_skupina = 0;                            // sekce 1 - 4 v okně uživatelských vstupů
        protected string m_nahled = "";                         // relativní cesta náhledu od souboru vck
        protected string m_popis = "";

        protected IJednotky m_jednotky = null;
        protected ArrayList m_dostupneJednotky = new ArrayList();
        protected object m_defaultHodnota = null;
        protected string m_defaultHodnJedn = "";
        protected object m_posledniNastavenaHodnota = null;     // string, double, decimal, bool nebo Array
        protected string m_posledniNastavenaJedn = "";
        protected string m_vychoziZobrazenaJedn = "";
        protected object m_hodnotaNeplatnaPodminka = null;      // hodnota při neplatné podmínce viditelnosti

        protected bool m_bStart = false;                        // potlačí obsluhu změn během nastavování
        protected bool m_bViditelnost = true;
        protected bool m_bOmezeniHodnoty = false;
        protected bool m_bChyba = false;
        protected Color m_barvaPozadi = SystemColors.ControlLightLight;
        #endregion

        #region udalosti
        public event ZobrazitNahled ZobrazitNahledEvent;
        public event ChybyPrepocet ZobrazitChyby;
        public event ZmenaHodnoty ZmenaHodnotyEvent;
        public event MinimumSizeChanged MinimumSizeChangedEvent;
        public event ViditelnostZmena ViditelnostZmenaEvent;
        public event VyberHodnoty VyberHodnotyEvent;
        #endregion

        #region konstruktory
        public uiUzivVstup()
        {
        }

        /// <summary>
        /// Zástupce z načteného projektu: hodnota a jednotka zůstanou jako poslední nastavené.
        /// </summary>
        public uiUzivVstup(string hodnota, string jednotka) : this()
        {
            m_posledniNastavenaHodnota = hodnota;
            m_posledniNastavenaJedn = jednotka;
        }
        #endregion

        #region vlastnosti
        public bool bViditelnost { get { return m_bViditelnost; } }

        /// <summary>
        /// Panel zobrazuje a počítá do velikosti jen řádky s platnou podmínkou viditelnosti.
        /// </summary>
        public bool bZobrazit { get { return m_bViditelnost; } }

        public Parametr Parametr
        {
            get { return m_parametr; }
            set { m_parametr = value; }
        }

        public Strom Strom { get { return m_strom; } }
        public int Skupina { get { return m_skupina; } }
        public object DefaultHodnota { get { return m_defaultHodnota; } }
        public string DefaultHodnJedn { get { return m_defaultHodnJedn; } }
        public object PosledniNastavenaHodnota { get { return m_posledniNastavenaHodnota; } }
        public string PosledniNastavenaJednotka { get { return m_posledniNastavenaJedn; } }
        #endregion

        #region virtualni clenove
        public virtual string Typ { get { return ""; } }

        public virtual bool Editovaci { get { return false; } }

        public virtual bool Chyba
        {
            get { return m_bChyba; }
            set
            {
                m_bChyba = value;
                NastavitPozadi();
            }
        }

        public virtual void NastavitStyly(int sirkaSlJedn, int sirkaSlLabel, int vyskaRadky, Color barvaPozadi, Font font)
        {
            m_barvaPozadi = barvaPozadi;
            NastavitPozadi();
            this.Font = font;
        }

        public virtual int VratSirkuPopisku()
        {
            return 0;
        }

        public virtual int VratSirkuHodnotyPozadovanou()
        {
            return 0;
        }

        public virtual void NastavitSirkuHodnoty(int sirka)
        {
        }

        public virtual List<Dictionary<string, string>> VratPopisVariant()
        {
            return new List<Dictionary<string, string>>();
        }

        public virtual bool SimulovatZadaniUzivVstupu(string hodnota, string jedn, bool bZadanoUzivatelem, Chyby chyby)
        {
            m_posledniNastavenaHodnota = hodnota;
            m_posledniNastavenaJedn = jedn;
            return true;
        }

        /// <summary>
        /// Hodnota pro vzorec. Řádky bez vlastní hodnoty (INFO, INFOBARVA, DESCR, DESCRPOLE) vrací výchozí.
        /// </summary>
        public virtual object ZiskatHodnotuParametru()
        {
            return m_defaultHodnota;
        }

        public virtual object ZiskatAktualniHodnotuProUlozeni()
        {
            return m_posledniNastavenaHodnota;
        }

        /// <summary>
        /// Řádek ve tvaru, který čte evriVanView.UzivVstupNacistHodnotyZRetezce:
        /// název stromu TAB název parametru TAB hodnota TAB jednotka.
        /// </summary>
        public virtual string UlozitAktualniUzivVstup()
        {
            return m_strom.NazevStromu(false) + "\t" + m_parametr.Nazev + "\t" + ZiskatAktualniHodnotuProUlozeni() + "\t" + ZiskatAktualniJednProUlozeni();
        }

        /// <summary>
        /// Hodnota jako text pro UV_HODNOTA v souboru projektu.
        /// </summary>
        public virtual string VratHodnotuProUlozeniDoSouboru()
        {
            return "" + ZiskatAktualniHodnotuProUlozeni();
        }
        #endregion

        #region metody pro potomky
        protected void NastavitZakladniVlastnosti(bool bViditelnost, int skupina, string nahled)
        {
            bool bZmena = m_bViditelnost != bViditelnost;

            m_bViditelnost = bViditelnost;
            m_skupina = skupina;
            m_nahled = nahled;

            if (bZmena && ViditelnostZmenaEvent != null)
                ViditelnostZmenaEvent();
        }

        /// <summary>
        /// Nastaví poslední hodnotu a jednotku: uloženou hodnotu, jinak výchozí. Jednotka se volí
        /// uložená -> výchozí zobrazená -> výchozí, a hodnota se do ní převede. Při vizualizaci naplní
        /// cmbJedn přeloženými jednotkami, bez převodníku ukáže v lblJedn "[jednotka]" nebo "".
        /// </summary>
        protected void NastavitPosledniHodnotu(object posledniNastavenaHodnota, string posledniNastavenaJedn, ComboBox cmbJedn, Label lblJedn)
        {
            if (posledniNastavenaHodnota != null)
            {
                m_posledniNastavenaHodnota = posledniNastavenaHodnota;
                // Without a saved unit the value is taken as given in the default unit.
                m_posledniNastavenaJedn = string.IsNullOrEmpty(posledniNastavenaJedn) ? m_defaultHodnJedn : posledniNastavenaJedn;
            }
            else
            {
                m_posledniNastavenaHodnota = m_defaultHodnota;
                m_posledniNastavenaJedn = m_defaultHodnJedn;
            }

            if (m_jednotky != null)
            {
                // An empty list of available units means every unit of the quantity.
                if (m_dostupneJednotky == null || m_dostupneJednotky.Count == 0)
                    m_dostupneJednotky = Global.VytvoritPoleJednotek(m_jednotky.NazvyJednotek.ToArray());

                string jedn = m_defaultHodnJedn;
                if (!string.IsNullOrEmpty(posledniNastavenaJedn) && m_dostupneJednotky.Contains(posledniNastavenaJedn))
                    jedn = posledniNastavenaJedn;
                else if (!string.IsNullOrEmpty(m_vychoziZobrazenaJedn) && m_dostupneJednotky.Contains(m_vychoziZobrazenaJedn))
                    jedn = m_vychoziZobrazenaJedn;

                // Arrays are converted by their rows themselves.
                if (jedn != m_posledniNastavenaJedn && m_posledniNastavenaHodnota != null && !(m_posledniNastavenaHodnota is Array))
                {
                    m_posledniNastavenaHodnota = m_jednotky.Zaokrouhleni(
                        m_jednotky.VratHodnotu(jedn, m_posledniNastavenaJedn, Global.ToDouble(m_posledniNastavenaHodnota)),
                        jedn,
                        m_strom.CadView.ZpusobZaokruhlovaniUzivVstupy);
                }
                m_posledniNastavenaJedn = jedn;
            }

            if (!m_strom.CadView.UzVstupyVizualizace)
                return;

            if (m_jednotky != null)
            {
                cmbJedn.Items.Clear();
                foreach (string jedn in m_dostupneJednotky)
                    cmbJedn.Items.Add(VratJednotkuVcPrekladu(jedn));
                VybratJednotku(cmbJedn, m_posledniNastavenaJedn);

                cmbJedn.Visible = true;
                lblJedn.Visible = false;
                lblJedn.Text = "";
            }
            else
            {
                cmbJedn.Visible = false;
                lblJedn.Visible = true;
                lblJedn.Text = string.IsNullOrEmpty(m_defaultHodnJedn) ? "" : "[" + m_defaultHodnJedn + "]";
            }
        }

        /// <summary>
        /// Klíč jednotky vybrané v cmb (položky jsou přeložené názvy).
        /// </summary>
        protected string VratJednotku(ComboBox cmb)
        {
            string vybrana = "" + cmb.SelectedItem;
            foreach (string jedn in m_dostupneJednotky)
            {
                if (VratJednotkuVcPrekladu(jedn) == vybrana)
                    return jedn;
            }
            return vybrana;
        }

        protected void VybratJednotku(ComboBox cmb, string jedn)
        {
            int index = cmb.Items.IndexOf(VratJednotkuVcPrekladu(jedn));
            if (index >= 0)
                cmb.SelectedIndex = index;
        }

        /// <summary>
        /// Zobrazovaný název jednotky, přeložený slovníkem projektu, pokud překlad má.
        /// </summary>
        protected string VratJednotkuVcPrekladu(string jedn)
        {
            string preklad = jedn;
            if (m_strom.CadView.Slovnik != null && m_strom.CadView.SlovnikVybranyJazyk != null)
                m_strom.CadView.Slovnik.PrelozSlovo(ref preklad, m_strom.CadView.SlovnikVybranyJazyk);
            return preklad;
        }

        protected string ZiskatAktualniJednProUlozeni()
        {
            return m_posledniNastavenaJedn;
        }

        protected bool NahledProTlacitkoNapovedyExistuje()
        {
            if (string.IsNullOrEmpty(m_nahled))
                return false;
            try
            {
                return File.Exists(Path.Combine(SystemovaCesta(m_strom.AbsCesta), SystemovaCesta(m_nahled)));
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        protected void ZobrazitNahled()
        {
            if (ZobrazitNahledEvent != null)
                ZobrazitNahledEvent(SystemovaCesta(m_strom.AbsCesta), SystemovaCesta(m_nahled));
        }

        /// <summary>
        /// Cesty projektu se zapisují s '\'; převede je na oddělovač systému.
        /// </summary>
        private static string SystemovaCesta(string cesta)
        {
            return ("" + cesta).Replace('\\', Path.DirectorySeparatorChar);
        }

        protected void ZmenaMinimalniVelikosti()
        {
            if (MinimumSizeChangedEvent != null)
                MinimumSizeChangedEvent();
        }

        protected void NastavitPozadi()
        {
            this.BackColor = m_bChyba ? Color.MistyRose : m_barvaPozadi;
        }
        #endregion

        #region verejne metody
        /// <summary>
        /// Hodnota řádku se změnila: přepočítá projekt od hlavního stromu (změněný parametr se
        /// vyřeší znovu a s ním vše, co na něm závisí) a ohlásí změnu s chybami přepočtu.
        /// </summary>
        public void ZmenaHodnotyParam()
        {
            Chyby chyby = new Chyby();
            m_strom.NajdiHlavniStrom().VypocetParametru.ZahajitNovyPrepocetNaZakladeZmenyPar(
                new Dictionary<string, Prirazeni>(), m_strom, m_parametr, chyby);

            if (ZmenaHodnotyEvent != null)
                ZmenaHodnotyEvent(this, chyby);
        }

        public void VyberHodnoty()
        {
            if (VyberHodnotyEvent != null)
                VyberHodnotyEvent();
        }

        /// <summary>
        /// Uvolní okno řádku odebraného z panelu.
        /// </summary>
        public void DestroyWindowHandler()
        {
            if (IsHandleCreated)
                DestroyHandle();
        }
        #endregion
    }
}
