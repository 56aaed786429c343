/*
 * Describes one function that can be offered in formulas: its name, a description, how many
 * parameters it takes, a description of those parameters, and flags for what it may be used on.
 * All values are set once by the internal constructor and only read afterwards. ToString returns
 * the name, so a list that shows the object shows the function name.
 */
using System;
using Microsoft.Office.Interop.Excel;


namespace evriVan
{
    public class Funkce
    {
        [Flags]
        internal enum UcelFunkce
        {
            Promenne = 0x1,
            Atributy = 0x2,
            /// <summary>
            /// Univerzalni and Entity both set both flags, so they have the same numeric value and
            /// both JeProPromenne and JeProAtributy return true for either.
            /// </summary>
            Univerzalni = Promenne | Atributy,
            Entity = Promenne | Atributy
        }

        private String m_sJmeno;
        private String m_sPopis;
        private Byte m_nPocetParametru;
        private String m_sPopisParametru;
        private UcelFunkce m_eUcel;

        internal Funkce(String jmeno, String popis, Byte pocetParametru, String popisParametru, UcelFunkce ucel)
        {
            m_sJmeno = jmeno;
            m_sPopis = popis;
            m_nPocetParametru = pocetParametru;
            m_sPopisParametru = popisParametru;
            m_eUcel = ucel;
        }

        public String Jmeno
        {
            get { return m_sJmeno; }
        }

        public String Popis
        {
            get { return m_sPopis; }
        }

        public Byte PocetParametru
        {
            get { return m_nPocetParametru; }
        }

        public String PopisParametru
        {
            get { return m_sPopisParametru; }
        }

        public Boolean JeProPromenne
        {
            // Tests a single bit, so a combined purpose answers true here and in JeProAtributy at
            // the same time.
            get { return (m_eUcel & UcelFunkce.Promenne) == UcelFunkce.Promenne; }
        }

        public Boolean JeProAtributy
        {
            get { return (m_eUcel & UcelFunkce.Atributy) == UcelFunkce.Atributy; }
        }

        public override string ToString()
        {
            return m_sJmeno;
        }
    }
}
