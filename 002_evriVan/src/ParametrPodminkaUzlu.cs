namespace evriVan
{
    /// <summary>
    /// Parametr podmínky pro uzel
    /// </summary>
    public class ParametrPodminkaUzlu : Parametr
    {
        //Uzel definice
        private Uzel m_uzelDefinice;

        /// <summary>
        /// Vytvoří nový parametr
        /// </summary>
        public ParametrPodminkaUzlu()
        {

        }

        /// <summary>
        /// Vytvoří kopii parametru, včetně nadřízeného uzlu
        /// </summary>
        public ParametrPodminkaUzlu(ParametrPodminkaUzlu kopie, Uzel uzelDef)
        {
            // Copies the base fields one by one; the owning node comes from uzelDef, not from
            // kopie.
            this.m_typParametru = kopie.m_typParametru;
            this.m_nazev = kopie.m_nazev;
            this.m_vzorec = kopie.m_vzorec;
            this.m_vysledek = kopie.m_vysledek;
            this.m_komentar = kopie.m_komentar;
            this.m_bJeKonstanta = kopie.m_bJeKonstanta;
            this.m_bJeVerejny = kopie.m_bJeVerejny;

            // Used-parameter entries are added key by key into this instance's map.
            foreach (string nazevParamZdroj in kopie.m_mapaPouzitychParametru.Keys)
            {
                this.m_mapaPouzitychParametru.Add(nazevParamZdroj, kopie.m_mapaPouzitychParametru[nazevParamZdroj]);
            }
            this.m_pocetReferenci = kopie.m_pocetReferenci;
            this.m_bNespocten = kopie.m_bNespocten;
            this.m_bNespoctenChyba = kopie.m_bNespoctenChyba;
            this.m_bNelzeSpocitat = kopie.m_bNelzeSpocitat;
            m_uzelDefinice = uzelDef;
        }

        /// <summary>
        /// Vytvoří podmínku platnosti s hodnotou true bez vazby na definici uzlu
        /// Tato podmínka je aplikovaná v případě výpočtů pokud není definována žádná a je třeba nějakou mít
        /// </summary>
        public static ParametrPodminkaUzlu VytvorPlatnouPodminkuPlatnosti(Uzel uzelDef)
        {
            // Fallback condition with a null name, formula "true" and result already set to true.
            // m_uzelDefinice is set directly in the initializer.
            return new ParametrPodminkaUzlu() { Nazev = null, TypParam = TypParametru.ePodminkaPlatnosti, Vzorec = "true", Vysledek = true, m_uzelDefinice = uzelDef };
        }

        #region Get/Set metody

        public Uzel UzelDefinice
        {
            get { return m_uzelDefinice; }
            set { m_uzelDefinice = value; }
        }
        #endregion
    }
}
