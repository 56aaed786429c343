
/*
 * Records an error on a SchemataRegion and one of its Parametr values, placed under
 * MistoAplikace.eKonfSchemataRegiony. Kopie clones every field, creation time included.
 */
namespace evriVan
{
    public class ChybaRegion : Chyba
    {
        private ChybaRegion() { }

        /// <summary>
        /// Unlike ChybaEntita, par has no default here and must be passed, even if as null.
        /// </summary>
        public ChybaRegion(RezimVystupu rezimVystupu,
            string popis, TypChyby typ, Uzel uzel,SchemataRegion region, Parametr par)
        {
            m_rezimVystupu = rezimVystupu;
            m_popis = popis;
            m_typ = typ;
            m_mistoVzniku = new MistoUdalosti(MistoAplikace.eKonfSchemataRegiony, uzel,region, par);          
        }

        /// <summary>
        /// Aby se daly chyby zkopírovat na jiný uzel.
        /// </summary>
        public override Chyba Kopie()
        {
            ChybaRegion chyba = new ChybaRegion();
            // Keeping the original creation time lets the copy sort with the original error.
            chyba.m_casVzniku = this.m_casVzniku;
            chyba.m_popis = this.m_popis;
            chyba.m_mistoVzniku = this.m_mistoVzniku;
            chyba.m_typ = this.m_typ;
            chyba.m_rezimVystupu = this.m_rezimVystupu;
            return chyba;
        }
    }
}
