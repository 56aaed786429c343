/*
 * Stores a fixed description of one kind of value: a name, a description, a code, ten flags and a
 * default value string. The fields are set only in the internal constructor, so instances can be
 * built only inside this assembly. The public getters let other code read the values but not
 * change them, and converting an instance to text yields its description.
 */
namespace evriVan
{
    public class TypVlastnosti
    {
        /// <summary>
        /// Name, description and code are stored exactly as given, with no checking, so null or
        /// empty values pass straight through to the getters.
        /// </summary>
        string m_nazev;
        string m_popis;
        string m_kod;
        /// <summary>
        /// Four pairs of flags, one pair each for Sestava, Dil, VnorenyScislem and VnorenyBezCisla;
        /// in each pair the first flag is for CisloVykresu and the second for CisloModelu.
        /// </summary>
        bool m_bSestavaOvlivnujeCisloVykresu;
        bool m_bSestavaOvlivnujeCisloModelu;
        bool m_bDilOvlivnujeCisloVykresu;
        bool m_bDilOvlivnujeCisloModelu;
        bool m_bVnorenyScislemOvlivnujeCisloVykresu;
        bool m_bVnorenyScislemOvlivnujeCisloModelu;
        bool m_bVnorenyBezCislaOvlivnujeCisloVykresu;
        bool m_bVnorenyBezCislaOvlivnujeCisloModelu;
        /// <summary>
        /// The constructor sets UmistitDoSestavy and UmistitDoDilu independently, so both, either
        /// or neither may be true.
        /// </summary>
        bool m_bUmistitDoSestavy;
        bool m_bUmistitDoDilu;
        string m_defaultniHodnota;

        /// <summary>
        /// The parameter order matches the field order, with ten bool parameters in a row. A call
        /// that swaps two of them still compiles but sets the wrong flags, so check each argument
        /// against its name when adding or reordering parameters.
        /// </summary>
        internal TypVlastnosti(
            string nazev, 
            string popis,
            string kod,
            bool bSestavaOvlivnujeCisloVykresu, 
            bool bSestavaOvlivnujeCisloModelu,
            bool bDilOvlivnujeCisloVykresu, 
            bool bDilOvlivnujeCisloModelu, 
            bool bVnorenyScislemOvlivnujeCisloVykresu,
            bool bVnorenyScislemOvlivnujeCisloModelu, 
            bool bVnorenyBezCislaOvlivnujeCisloVykresu, 
            bool bVnorenyBezCislaOvlivnujeCisloModelu,
            bool bUmistitDoSestavy,
            bool bUmistitDoDilu,
            string defaultniHodnota)
        {
            m_nazev = nazev;
            m_popis = popis;
            m_kod = kod;
            m_bSestavaOvlivnujeCisloVykresu = bSestavaOvlivnujeCisloVykresu;
            m_bSestavaOvlivnujeCisloModelu = bSestavaOvlivnujeCisloModelu;
            m_bDilOvlivnujeCisloVykresu = bDilOvlivnujeCisloVykresu;
            m_bDilOvlivnujeCisloModelu = bDilOvlivnujeCisloModelu;
            m_bVnorenyScislemOvlivnujeCisloVykresu = bVnorenyScislemOvlivnujeCisloVykresu;
            m_bVnorenyScislemOvlivnujeCisloModelu = bVnorenyScislemOvlivnujeCisloModelu;
            m_bVnorenyBezCislaOvlivnujeCisloVykresu = bVnorenyBezCislaOvlivnujeCisloVykresu;
            m_bVnorenyBezCislaOvlivnujeCisloModelu = bVnorenyBezCislaOvlivnujeCisloModelu;
            m_bUmistitDoSestavy = bUmistitDoSestavy;
            m_bUmistitDoDilu = bUmistitDoDilu;
            m_defaultniHodnota = defaultniHodnota;
        }

        public string Nazev
        {
            get { return m_nazev; }
        }

        public string Popis
        {
            get { return m_popis; }
        }

        public string Kod
        {
            get { return m_kod; }
        }

        public bool SestavaOvlivnujeCisloVykresu
        {
            get { return m_bSestavaOvlivnujeCisloVykresu; }
        }

        public bool SestavaOvlivnujeCisloModelu
        {
            get { return m_bSestavaOvlivnujeCisloModelu; }
        }

        public bool DilOvlivnujeCisloVykresu
        {
            get { return m_bDilOvlivnujeCisloVykresu; }
        }

        public bool DilOvlivnujeCisloModelu
        {
            get { return m_bDilOvlivnujeCisloModelu; }
        }

        public bool VnorenyScislemOvlivnujeCisloVykresu
        {
            get { return m_bVnorenyScislemOvlivnujeCisloVykresu; }
        }

        public bool VnorenyScislemOvlivnujeCisloModelu
        {
            get { return m_bVnorenyScislemOvlivnujeCisloModelu; }
        }

        public bool VnorenyBezCislaOvlivnujeCisloVykresu
        {
            get { return m_bVnorenyBezCislaOvlivnujeCisloVykresu; }
        }

        public bool VnorenyBezCislaOvlivnujeCisloModelu
        {
            get { return m_bVnorenyBezCislaOvlivnujeCisloModelu; }
        }

        public bool UmistitDoSestavy
        {
            get { return m_bUmistitDoSestavy; }
        }
        
        public bool UmistitDoDilu
        {
            get { return m_bUmistitDoDilu; }
        }
        
        public string DefaultniHodnota
        {
            get { return m_defaultniHodnota; }
        }

        /// <summary>
        /// Returns Popis rather than Nazev or Kod, so anything that shows the object through its
        /// text form, such as string concatenation, displays the description; a null Popis gives
        /// null here.
        /// </summary>
        public override string ToString()
        {
            return m_popis;
        }
    }
}
