/*
 * Locates an error within a Graf of a node. The constructors fill the inherited application place
 * and node plus the Graf, and optionally a graph object and a Parametr. The overrides turn this
 * into a fixed place name and a detailed location listing structure, element, Graf and parameter.
 */
namespace evriVan
{
    /// <summary>
    /// Místo události pro Chyby
    /// </summary>
    public class MistoUdalostiGraf : MistoUdalosti
    {       
        private Graf m_graf;
        /// <summary>
        /// Pokud v seznamu grafových objektů chceme specifikovat i která vybraná entita ve struktuře selhala
        /// </summary>
        private object m_grafObjekt;

        #region Konstruktor
        /// <summary>
        /// The four constructors differ only in which of the graph object and the parameter they
        /// set; an unset one stays null.
        /// </summary>
        public MistoUdalostiGraf(MistoAplikace mistoApp, Uzel uz, Graf graf)
        {
            m_mistoAplikace = mistoApp; m_uzel = uz;
            m_graf = graf;
        }

        public MistoUdalostiGraf(MistoAplikace mistoApp, Uzel uz, Graf graf, object go)
        {
            m_mistoAplikace = mistoApp; m_uzel = uz;
            m_graf = graf;
            m_grafObjekt = go;
        }

        public MistoUdalostiGraf(MistoAplikace mistoApp, Uzel uz, Graf graf, Parametr par)
        {
            m_mistoAplikace = mistoApp; m_uzel = uz;
            m_graf = graf;
            m_parametr = par;
        }

        public MistoUdalostiGraf(MistoAplikace mistoApp, Uzel uz, Graf graf, object go, Parametr par)
        {
            m_mistoAplikace = mistoApp; m_uzel = uz;
            m_graf = graf;
            m_parametr = par;
            m_grafObjekt = go;
        }

        #endregion

        #region Vlastnosti
        /// <summary>
        /// Místo konfigurace, kde k chybě došlo: v Entitách/Regionech/...
        /// </summary>
        /// <returns>Název místa.</returns>
        public override string VratPopisMistaVzniku()
        {
            return "Grafy";
        }
        /// <summary>
        /// Místo konfigurace, kde k chybě došlo.
        /// </summary>
        public override string VratBlizsiUmisteni()
        {
            // Gives e.g. "Struktura: A, Prvek: B, Graf: C", with the parameter's type and name
            // appended only when one was given; m_uzel and m_graf are dereferenced and must not be
            // null.
            string popis = "Struktura: "+m_uzel.Strom.NazevStromu(false);           
            popis += ", Prvek: "+m_uzel.VratitBlizsiNazevUzlu();
            popis += ", Graf: " + m_graf.Nazev;
            if (m_parametr != null)
            {
                popis += ", " + evriVan.Parametr.VratPopisTypParametru(m_parametr.TypParam) + ": " + m_parametr.Nazev;
            }

            return popis;
        }
        public Graf Graf
        {
            get { return m_graf; }
        }

        public object GrafObjekt
        {
            // Null unless one of the constructors taking go was used.
            get { return m_grafObjekt; }
        }

        #endregion
    }
}
