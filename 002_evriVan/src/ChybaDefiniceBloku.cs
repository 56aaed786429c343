
/*
 * Records an error found in a block definition, placed under
 * MistoAplikace.eKonfSchemataDefiniceBloku with the node and CAD file it concerns. Kopie clones
 * all five fields, including the creation time.
 */
namespace evriVan
{
    public class ChybaDefiniceBloku : Chyba
    {
        /// <summary>
        /// Kept private so outside code cannot create an error without a place; Kopie needs it to
        /// build the empty clone.
        /// </summary>
        private ChybaDefiniceBloku() { }

        public ChybaDefiniceBloku(RezimVystupu rezimVystupu,
            string popis, TypChyby typ, Uzel uzel, CadSoubor dxfsoubor)
        {
            m_rezimVystupu = rezimVystupu;
            m_popis = popis;
            m_typ = typ;
            m_mistoVzniku = new MistoUdalosti(MistoAplikace.eKonfSchemataDefiniceBloku, uzel,dxfsoubor);          
        }

        /// <summary>
        /// Aby se daly chyby zkopírovat na jiný uzel.
        /// </summary>
        public override Chyba Kopie()
        {
            ChybaDefiniceBloku chyba = new ChybaDefiniceBloku();
            chyba.m_casVzniku = this.m_casVzniku;
            chyba.m_popis = this.m_popis;
            chyba.m_mistoVzniku = this.m_mistoVzniku;
            chyba.m_typ = this.m_typ;
            chyba.m_rezimVystupu = this.m_rezimVystupu;
            return chyba;
        }
    }
}
