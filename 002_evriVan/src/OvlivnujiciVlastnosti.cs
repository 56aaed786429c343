/*
 * Sorts influencing properties into three lists as they are added: missing (no parameter), present
 * with an empty formula, and filled. It can hand them back as one list ordered filled first, then
 * empty, then missing.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace evriVan
{
    /// <summary>
    /// Datová struktura uchovávající soupis ovlivňujících vlastností
    /// </summary>
    public class OvlivnujiciVlastnosti
    {
        //Vlastnost vyplněná
        private ArrayList m_vlastnostiVyplnene = new ArrayList();
        //Vlastnost nevyplněná
        private ArrayList m_vlastnostiNevyplnene = new ArrayList();
        //Chybějící možná vlastnost
        private ArrayList m_vlastnostiChybejiciMozne = new ArrayList();

        /// <summary>
        /// Vytvoří instanci
        /// </summary>
        public OvlivnujiciVlastnosti()
        {

        }

        /// <summary>
        /// Přidá jednu ovlivňující vlastnost
        /// </summary>
        public void PridatOvlivnujiciVlastnost(OvlivnujiciVlastnost ov)
        {
            // Each item is sorted once, when it is added. A later change to its parameter's
            // formula does not move it to another list.
            if (ov.Vlastnost == null)
            {
                m_vlastnostiChybejiciMozne.Add(ov);
            }
            else if(ov.Vlastnost.Vzorec.Trim()=="")
            {
                m_vlastnostiNevyplnene.Add(ov);
            }
            else
            {
                m_vlastnostiVyplnene.Add(ov);
            }
        }

        /// <summary>
        /// Vrací kompletní soupis ovlivňujících vlastností
        /// </summary>
        public ArrayList VratitSeznamVsechOvlivnujicichVlastnosti()
        {
            // A new list is built on each call, so the caller can change it without touching the
            // stored lists, though the items themselves are shared. Within each group, insertion
            // order is kept.
            ArrayList ret = new ArrayList();
            ret.AddRange(m_vlastnostiVyplnene);
            ret.AddRange(m_vlastnostiNevyplnene);
            ret.AddRange(m_vlastnostiChybejiciMozne);
            return ret;
        }

        #region Get metody

        /// <summary>
        /// Only the filled group is exposed directly, as the internal list rather than a copy.
        /// </summary>
        public ArrayList VyplneneVlastnosti
        {
            get
            {
                return m_vlastnostiVyplnene;
            }
        }
        #endregion
    }
}
