
/*
 * Records an error on a schema entity, placed under MistoAplikace.eKonfSchemataEntity with the
 * node, the Entita and an optional Parametr. Kopie copies the fields into a new instance.
 */
namespace evriVan
{
    public class ChybaEntita : Chyba
    {
        private ChybaEntita() { }

        /// <summary>
        /// par defaults to null when the error concerns the entity as a whole.
        /// </summary>
        public ChybaEntita(RezimVystupu rezimVystupu,
            string popis, TypChyby typ, Uzel uzel,Entita entita, Parametr par = null)
        {
            m_rezimVystupu = rezimVystupu;
            m_popis = popis;
            m_typ = typ;
            m_mistoVzniku = new MistoUdalosti(MistoAplikace.eKonfSchemataEntity, uzel, entita, par);          
        }

        /// <summary>
        /// Aby se daly chyby zkopírovat na jiný uzel.
        /// </summary>
        public override Chyba Kopie()
        {
            // The private constructor is used here, so the copy gets its fields only from the
            // lines below.
            ChybaEntita chyba = new ChybaEntita();
            chyba.m_casVzniku = this.m_casVzniku;
            chyba.m_popis = this.m_popis;
            chyba.m_mistoVzniku = this.m_mistoVzniku;
            chyba.m_typ = this.m_typ;
            chyba.m_rezimVystupu = this.m_rezimVystupu;
            return chyba;
        }
    }
}
