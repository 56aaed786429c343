/*
 * Holds one unit of measure as a read-only record: its name, the data type of values it accepts,
 * and two flags saying whether it may be used in an assembly and in a part. MnostviMerneJednotky
 * creates these objects, and it checks values against the stored data type.
 */
namespace evriVan
{
    /// <summary>
    /// Reprezentuje jednu měrnou jednotku, včetně jejích vlastností
    /// </summary>
    public class MernaJednotka
    {
        private string m_nazev;
        private DatovyTypHodnoty m_datovyTyp;
        /// <summary>
        /// Both availability flags start false, but the only constructor overwrites them, so these
        /// initializers have no visible effect.
        /// </summary>
        private bool m_bDostupneVSestave = false;
        private bool m_bDostupneVDilu = false;

        /// <summary>
        /// Vytvoří nové instanci měrné jednotky
        /// </summary>
        public MernaJednotka(string nazev, DatovyTypHodnoty datovyTyp, bool bDostupnostVSestave, bool bDostupnostVDilu)
        {
            this.m_nazev = nazev;
            this.m_datovyTyp = datovyTyp;
            this.m_bDostupneVSestave = bDostupnostVSestave;
            this.m_bDostupneVDilu = bDostupnostVDilu;
        }

        #region Get metody

        public string Nazev
        {
            get
            {
                return m_nazev;
            }
        }

        public DatovyTypHodnoty DatovyTypHodnoty
        {
            get
            {
                return m_datovyTyp;
            }
        }

        public bool bDostupnostVSestave
        {
            get
            {
                return m_bDostupneVSestave;
            }
        }

        public bool bDostupnostVDilu
        {
            get
            {
                return m_bDostupneVDilu;
            }
        }

        /// <summary>
        /// Returns just the name, so the unit appears by name wherever the object is turned into
        /// text, for example in a string concatenation.
        /// </summary>
        public override string ToString()
        {
            return m_nazev;
        }
        #endregion
    }
}
