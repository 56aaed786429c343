
/*
 * Records an error raised in the DXF file configuration, tying it to a node and a CadSoubor under
 * MistoAplikace.eKonfDXF. Kopie builds a new instance and copies the fields one by one.
 */
namespace evriVan
{
    public class ChybaDXFSoubor : Chyba
    {
        /// <summary>
        /// Private so outside code must always supply a place of origin; Kopie uses it to fill the
        /// fields itself.
        /// </summary>
        private ChybaDXFSoubor() { }

        public ChybaDXFSoubor(RezimVystupu rezimVystupu,
            string popis, TypChyby typ, Uzel uzel, CadSoubor dxfsoubor)
        {
            m_rezimVystupu = rezimVystupu;
            m_popis = popis;
            m_typ = typ;
            m_mistoVzniku = new MistoUdalosti(MistoAplikace.eKonfDXF, uzel,dxfsoubor);          
        }        

        /// <summary>
        /// Aby se daly chyby zkopírovat na jiný uzel.
        /// </summary>
        public override Chyba Kopie()
        {
            ChybaDXFSoubor chyba = new ChybaDXFSoubor();
            // The creation time is carried over, so the copy reports when the error first arose.
            chyba.m_casVzniku = this.m_casVzniku;
            chyba.m_popis = this.m_popis;
            chyba.m_mistoVzniku = this.m_mistoVzniku;
            chyba.m_typ = this.m_typ;
            chyba.m_rezimVystupu = this.m_rezimVystupu;
            return chyba;
        }
    }
}
