/*
 * Holds the display settings of one named item: an integer thickness, a colour, a GDI+ DashStyle,
 * a visibility flag and a Rustina flag. All six are set together in the constructor and can be
 * changed later through plain get/set properties.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace evriVan
{
    public class jsHladina
    {
        public const string UKLADANI_START = "[HLADINA]";
        public const string UKLADANI_KONEC = "[KONEC_HLADINA]";

        #region Promenne

        private string m_jmeno;
        private int m_tloustka;
        private Color m_barva;
        private DashStyle m_styl;
        private bool m_bJeVidet;
        private bool m_bRustina;

        #endregion

        #region Konstruktory

        /// <summary>
        /// Stores all six arguments exactly as given; nothing is checked, converted or derived.
        /// </summary>
        public jsHladina(string jmeno, int tloustka, Color barva, DashStyle styl, bool bJeVidet, bool bRustina)
        {
            m_jmeno = jmeno;
            m_tloustka = tloustka;
            m_barva = barva;
            m_styl = styl;
            m_bJeVidet = bJeVidet;
            m_bRustina = bRustina;
        }


        #endregion

        #region Gettery a settery
        public string Jmeno
        {
            get
            {
                return m_jmeno;
            }
            set
            {
                m_jmeno = value;
            }
        }

        /// <summary>
        /// Thickness is an int here, not the float used for line thickness in GrafObjekt.
        /// </summary>
        public int Tloustka
        {
            get
            {
                return m_tloustka;
            }
            set
            {
                m_tloustka = value;
            }
        }

        public Color Barva
        {
            get
            {
                return m_barva;
            }
            set
            {
                m_barva = value;
            }
        }

        public DashStyle Styl
        {
            get
            {
                return m_styl;
            }
            set
            {
                m_styl = value;
            }
        }

        /// <summary>
        /// Visibility is exposed as Viditelnost but stored in m_bJeVidet.
        /// </summary>
        public bool Viditelnost
        {
            get
            {
                return m_bJeVidet;
            }
            set
            {
                m_bJeVidet = value;
            }
        }

        public bool Rustina
        {
            get
            {
                return m_bRustina;
            }
            set
            {
                m_bRustina = value;
            }
        }
        #endregion
    }
}
