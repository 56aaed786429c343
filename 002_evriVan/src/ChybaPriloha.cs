
/*
 * Records an error tied to a Priloha of a node, placed under MistoAplikace.eKonfPrilohy. Kopie
 * gives a new ChybaPriloha with the same description, type, output mode, place and creation time.
 */
namespace evriVan
{
    /// <summary>
    /// Chyba vztahující se k Příloze.
    /// </summary>
    public class ChybaPriloha : Chyba
    {
        /// <summary>
        /// Private, so outside code can only build this error with a place of origin; Kopie is its
        /// one user here.
        /// </summary>
        private ChybaPriloha() { }

        public ChybaPriloha(RezimVystupu rezimVystupu,
            string popis, TypChyby typ, Uzel uzel, Priloha priloha)
        {
            m_rezimVystupu = rezimVystupu;
            m_popis = popis;
            m_typ = typ;
            m_mistoVzniku = new MistoUdalosti(MistoAplikace.eKonfPrilohy, uzel, priloha);          
        }

        /// <summary>
        /// Aby se daly chyby zkopírovat na jiný uzel.
        /// </summary>
        public override Chyba Kopie()
        {
            ChybaPriloha chyba = new ChybaPriloha();
            chyba.m_casVzniku = this.m_casVzniku;
            chyba.m_popis = this.m_popis;
            chyba.m_mistoVzniku = this.m_mistoVzniku;
            chyba.m_typ = this.m_typ;
            chyba.m_rezimVystupu = this.m_rezimVystupu;
            return chyba;
        }
    }
}
