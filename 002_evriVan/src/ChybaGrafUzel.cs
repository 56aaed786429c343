using solderoSEOvladac;

namespace evriVan
{
    public class ChybaGrafUzel : Chyba
    {
        /// <summary>
        /// Kept private so that only Kopie can create an empty instance before filling in its
        /// fields.
        /// </summary>
        private ChybaGrafUzel()
            : base() { }

        /// <summary>
        /// Konstruktor chyby grafu
        /// </summary>
        /// <param name="rezimVystupu">Zpusob vystupu chybove hlasky</param>
        /// <param name="popis">Textovy popis chyby</param>
        /// <param name="typ">Typ chyby</param>
        /// <param name="uzel">Uzel grafu</param>
        /// <param name="graf">Graf</param>
        public ChybaGrafUzel(RezimVystupu rezimVystupu, string popis, TypChyby typ, Uzel uzel, Graf graf)
        {
            m_rezimVystupu = rezimVystupu;
            m_popis = popis;
            m_typ = typ;

            // The place of origin is always the graphs area of the application, tied to the given
            // node and graph.
            m_mistoVzniku = new MistoUdalostiGraf(MistoAplikace.eGrafy, uzel, graf);
        }

        /// <summary>
        /// Vrati kopii aktualni chyby
        /// </summary>
        /// <returns></returns>
        public override Chyba Kopie()
        {
            // The copy keeps the original creation time and place of origin rather than taking new
            // ones.
            return new ChybaGrafUzel()
            {
                m_casVzniku = this.m_casVzniku,
                m_popis = this.m_popis,
                m_mistoVzniku = this.m_mistoVzniku,
                m_typ = this.m_typ,
                m_rezimVystupu = this.m_rezimVystupu
            };
        }
    }

}
