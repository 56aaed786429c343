using System;

namespace evriVan
{
    /// <summary>
    /// Datová struktura popisující jednu ovlivňující vlastnost, která je reprezentována nějakým parametrem nebo vlastností
    /// </summary>
    public class OvlivnujiciVlastnost
    {
        //Typ vlastnosti
        private TypVlastnosti m_typVlastnosti;
        //Vlastnost
        private Parametr m_vlastnost;
        //Uzel kde se nachází
        private Uzel m_uzel;

        /// <summary>
        /// Vytvoří instanci ovlivňující vlastnosti, která je specifikována podtypem
        /// </summary>
        public OvlivnujiciVlastnost(Uzel uzel, TypVlastnosti typVlastnosti, Parametr vlastnost)
        {
            m_typVlastnosti = typVlastnosti;
            m_vlastnost = vlastnost;
            m_uzel = uzel;
        }

        /// <summary>
        /// Vytvoří instanci ovlivňující vlastnosti, která je nespecifikována podtypem, tedy jakoby obecná
        /// </summary>
        public OvlivnujiciVlastnost(Uzel uzel, Parametr vlastnost)
        {
            // The type is read from the parameter, so vlastnost must not be null here, unlike with
            // the other constructor.
            m_typVlastnosti = vlastnost.VlastnostTyp;
            m_vlastnost = vlastnost;
            m_uzel = uzel;
        }        

        /// <summary>
        /// Vrací text popisující typ vlastnosti
        /// </summary>
        /// <returns></returns>
        public string VratitTypVlastnosti()
        {
            // Without a type the property is shown as a general one.
            if (m_typVlastnosti != null)
            {
                return m_typVlastnosti.Popis;
            }
            else
            {
                return "Obecná vlastnost";
            }
        }

        /// <summary>
        /// Vrací textový popis hodnoty
        /// </summary>
        /// <returns></returns>
        public string VratitHodnotu()
        {            
            // Three states: a missing parameter gives "-", a blank formula gives the empty-value
            // text, otherwise the computed result. Vzorec must not be null.
            if (m_vlastnost == null) return "-";            
            if (m_vlastnost.Vzorec.Trim() == "") return "PRÁZDNÁ HODNOTA";
            return m_vlastnost.VratitVysledekJakoRetezec();
        }

        /// <summary>
        /// Popis názvu vlastnosti
        /// </summary>
        public string VratitNazev()
        {
            // A missing parameter is shown as missing, not as an empty name.
            if (m_vlastnost == null) return "CHYBÍ";            
            return m_vlastnost.Nazev;
        }

        #region Get metody

        public Parametr Vlastnost
        {
            get
            {
                return m_vlastnost;
            }
        }
        
        public Uzel Uzel
        {
            get
            {
                return m_uzel;
            }
        }

        public TypVlastnosti TypVlastnosti
        {
            get
            {
                return m_typVlastnosti;
            }
        }
        #endregion
    }
}
