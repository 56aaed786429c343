/*
 * Holds a named constant with a description and an untyped value that never changes after
 * construction; ToString returns the name. The internal constants first, major, less and inter are
 * compile-time values visible within the assembly.
 */
using System;

namespace evriVan
{
    public class Konstanta
    {
        internal const bool first = true;
        internal const int major = 0;
        internal const int less = 1;
        internal const int inter = 2;

        private string m_sJmeno;
        private string m_sPopis;
        /// <summary>
        /// Typed as object, so the caller must know the stored type and cast Hodnota to it.
        /// </summary>
        private Object m_oHodnota;

        internal Konstanta(string jmeno, string popis, Object hodnota)
        {
            m_sJmeno = jmeno;
            m_sPopis = popis;
            m_oHodnota = hodnota;
        }

        public string Jmeno 
        {
            get { return m_sJmeno; }
        }

        public string Popis
        {
            get { return m_sPopis; }
        }

        public Object Hodnota
        {
            get { return m_oHodnota; }
        }

        public override string ToString()
        {
            return m_sJmeno;
        }
    }
}
