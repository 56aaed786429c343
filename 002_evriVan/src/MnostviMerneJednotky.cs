/*
 * Keeps an ordered list of units of measure and tracks which unit is the default for assemblies
 * and which for parts. PridatJednotku adds units and updates the defaults. NajitMernouJednotku
 * finds a unit by name, ignoring case. The static ValidovatHodnotu checks a value against a unit's
 * data type.
 */
using System;
using System.Collections;

namespace evriVan
{
    /// <summary>
    /// Reprezentuje množnu měrných jednotek, včetně jejich typů a dalších vlastností
    /// </summary>
    public class MnostviMerneJednotky
    {
        /// <summary>
        /// Both defaults stay null until the first unit is added.
        /// </summary>
        private MernaJednotka m_defaultniJednotkaSestava;
        private MernaJednotka m_defaultniJednotkaDil;
        private ArrayList m_merneJednotky = new ArrayList();

        public MnostviMerneJednotky()
        {

        }

        /// <summary>
        /// Přidá další měrnou jednotku
        /// </summary>
        public void PridatJednotku( string nazev, DatovyTypHodnoty datovyTyp, bool bDostupnostVSestave, bool bDostupnostVDilu, bool bHlavniVSestave, bool bHlavniVDilu)
        {
            MernaJednotka mj = new MernaJednotka(nazev, datovyTyp, bDostupnostVSestave, bDostupnostVDilu);
            //Výchozí implicitně nastavíme na první jednotku
            if (m_merneJednotky.Count == 0)
            {
                m_defaultniJednotkaSestava = mj;
                m_defaultniJednotkaDil = mj;
            }
            // A later unit flagged as main replaces the current default, so when several are
            // flagged, the last one added wins. Example: A is added with no flags, then B is added
            // as main in assembly; the assembly default becomes B and the part default stays A.
            if (bHlavniVSestave) m_defaultniJednotkaSestava = mj;
            if (bHlavniVDilu) m_defaultniJednotkaDil = mj;
            m_merneJednotky.Add(mj);
        }

        /// <summary>
        /// Najde a vrátí podle textového názvu měrnou jednotku
        /// </summary>
        public MernaJednotka NajitMernouJednotku(string nazev)
        {
            // nazev must not be null. The argument is trimmed and upper-cased, but stored names
            // are only upper-cased, so a stored name with surrounding spaces does not match. The
            // first match in insertion order is returned, or null when none matches.
            nazev = nazev.ToUpper().Trim();
            foreach (MernaJednotka mj in m_merneJednotky)
            {
                if (mj.Nazev.ToUpper() == nazev) return mj;
            }
            return null;
        }

        #region Public Get metody

        /// <summary>
        /// Returns the internal list itself, not a copy. Items added through it do not update the
        /// default units.
        /// </summary>
        public ArrayList MerneJednotky
        {
            get
            {
                return m_merneJednotky;
            }
        }

        public MernaJednotka VychoziJednotkaSestava
        {
            get
            {
                return m_defaultniJednotkaSestava;
            }
        }

        public MernaJednotka VychoziJednotkaDil
        {
            get
            {
                return m_defaultniJednotkaDil;
            }
        }
        #endregion

        #region Statické funkce

        /// <summary>
        /// Validuje hodnotu vzhledem k zadané měrné jednotce
        /// </summary>
        public static bool ValidovatHodnotu(MernaJednotka mj, object val)
        {
            // mj must not be null. Only positive values of the unit's number type pass:
            // whole-number units need a whole-number string above zero, and decimal units any
            // number above zero. Null and any other data type fail. For example, "0" fails for
            // either type.
            if (val == null) return false;
            if (mj.DatovyTypHodnoty == DatovyTypHodnoty.eCeleCislo)
            {
                if (!Global.JeCislo(val.ToString(), false)) return false;
                if (Global.ToInt(val) <= 0) return false;
            }
            else if (mj.DatovyTypHodnoty == DatovyTypHodnoty.eDesetinneCislo)
            {
                if (!Global.JeCislo(val.ToString(), true)) return false;
                if (Global.ToDouble(val) <= 0) return false;
            }
            else
            {
                return false;
            }
            return true;
        }
        #endregion
    }
}
