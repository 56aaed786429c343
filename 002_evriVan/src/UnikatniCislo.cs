/*
 * Pairs a number, kept both as an int and as a full string, with the parameters it belongs to: a
 * TypUzlu value, the m_mapaVlastnichVlastnosti and m_mapaVlastnichSouboru maps, and two lists of
 * Hashtables. MaCisloShodneParametry decides whether a given set of parameters equals the stored
 * one. It compares string-to-string maps by key and by the text of their values, and it compares
 * lists of such maps as unordered collections in which duplicates count. Cislo, CeleCislo and
 * JeZapsaneVdb can change later and take no part in that comparison.
 */
using System;
using System.Collections;

namespace evriVan
{
    public class UnikatniCislo
    {
        /// <summary>
        /// These start empty, but the constructor replaces all four with the caller's references,
        /// so the objects are shared with the caller and with any code that writes these public
        /// fields.
        /// </summary>
        public Hashtable m_mapaVlastnichVlastnosti = new Hashtable();
        public Hashtable m_mapaVlastnichSouboru = new Hashtable();
        public ArrayList m_poleVnorenychDiluScislem = new ArrayList();
        public ArrayList m_poleVnorenychDiluBezCisla = new ArrayList();

        bool m_bJeZapsanoVdb;
        TypUzlu m_typUzlu;
        int m_cislo;
        string m_celeCislo;

        internal UnikatniCislo(bool bJeZapsanoVdb, TypUzlu typUzlu, int cislo, string celeCislo, Hashtable mapaVlastnichVlastnosti, Hashtable mapaVlastnichSouboru, ArrayList poleVnorenychDiluScislem, ArrayList poleVnorenychDiluBezCisla)
        {
            m_bJeZapsanoVdb = bJeZapsanoVdb;
            m_typUzlu = typUzlu;
            m_cislo = cislo;
            m_celeCislo = celeCislo;
            m_mapaVlastnichVlastnosti = mapaVlastnichVlastnosti;
            m_mapaVlastnichSouboru = mapaVlastnichSouboru;
            m_poleVnorenychDiluScislem = poleVnorenychDiluScislem;
            m_poleVnorenychDiluBezCisla = poleVnorenychDiluBezCisla;
        }

        /// <summary>
        /// Cheap checks come first: the node type, then the four element counts. Only after these
        /// are the elements compared, and the first mismatch returns false. The argument maps go
        /// first to the helpers, so the argument keys are looked up in the stored maps.
        /// </summary>
        internal bool MaCisloShodneParametry(TypUzlu typUzlu, Hashtable mapaVlastnichVlastnosti, Hashtable mapaVlastnichSouboru, ArrayList poleVnorenychDiluScislem, ArrayList poleVnorenychDiluBezCisla)
        {
            if (m_typUzlu != typUzlu)
                return false;
            if (m_mapaVlastnichVlastnosti.Count != mapaVlastnichVlastnosti.Count)
                return false;
            if (m_mapaVlastnichSouboru.Count != mapaVlastnichSouboru.Count)
                return false;
            if (m_poleVnorenychDiluScislem.Count != poleVnorenychDiluScislem.Count)
                return false;
            if (m_poleVnorenychDiluBezCisla.Count != poleVnorenychDiluBezCisla.Count)
                return false;
            if (!MajiMapyTypuStringStringStejnyObsah(mapaVlastnichVlastnosti, m_mapaVlastnichVlastnosti))
                return false;
            if (!MajiMapyTypuStringPoleStejnyObsah(mapaVlastnichSouboru, m_mapaVlastnichSouboru))
                return false;
            if (!MajiPoleTypuHashtableStejnyObsah(poleVnorenychDiluScislem, m_poleVnorenychDiluScislem))
                return false;
            if (!MajiPoleTypuHashtableStejnyObsah(poleVnorenychDiluBezCisla, m_poleVnorenychDiluBezCisla))
                return false;
            return true;
        }

        /// <summary>
        /// Equal when the counts match and every key of mapa1, as text, is in mapa2 with a value
        /// whose text matches; for example, a value of 1 and a value of "1" compare equal because
        /// both give "1".
        /// </summary>
        private bool MajiMapyTypuStringStringStejnyObsah(Hashtable mapa1, Hashtable mapa2)
        {
            if (mapa1.Count != mapa2.Count)
                return false;
            IDictionaryEnumerator it = mapa1.GetEnumerator();
            while (it.MoveNext())
            {
                if (!mapa2.Contains(it.Key.ToString()))
                    return false;
                if(mapa2[it.Key.ToString()].ToString() != it.Value.ToString())
                    return false;
            }
            return true;
        }

        private bool MajiMapyTypuStringHashtableStejnyObsah(Hashtable mapa1, Hashtable mapa2)
        {
            if (mapa1.Count != mapa2.Count)
                return false;
            IDictionaryEnumerator it = mapa1.GetEnumerator();
            while (it.MoveNext())
            {
                if (!mapa2.Contains(it.Key.ToString()))
                    return false;
                Hashtable b = (Hashtable)mapa2[it.Key.ToString()];
                if (!MajiMapyTypuStringStringStejnyObsah((Hashtable)it.Value, b))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Each value must be an ArrayList of Hashtables; the two lists under the same key are
        /// compared as unordered collections.
        /// </summary>
        private bool MajiMapyTypuStringPoleStejnyObsah(Hashtable mapa1, Hashtable mapa2)
        {
            if (mapa1.Count != mapa2.Count)
                return false;
            IDictionaryEnumerator it = mapa1.GetEnumerator();
            while (it.MoveNext())
            {
                if (!mapa2.Contains(it.Key.ToString()))
                    return false;
                ArrayList b = (ArrayList)mapa2[it.Key.ToString()];
                if (!MajiPoleTypuHashtableStejnyObsah((ArrayList)it.Value, b))
                    return false;
            }
            return true;
        }

        private bool MajiPoleTypuHashtableStejnyObsah(ArrayList pole1, ArrayList pole2)
        {
            if (pole1.Count != pole2.Count)
                return false;
            Hashtable a, b;
            bool nalezeno;
            // prohledane holds the indexes of pole2 that are already matched, so one element of
            // pole2 cannot stand for two elements of pole1. For example, pole1 [X, X] against
            // pole2 [X, Y] matches the first X to index 0; the second X skips index 0, fails on Y,
            // and the result is false.
            Hashtable prohledane = new Hashtable();

            for (int i = 0; i < pole1.Count; i++)
            {
                a = (Hashtable)pole1[i];
                nalezeno = false;
                for (int j = 0; j < pole2.Count; j++)
                {
                    if (!prohledane.Contains(j))                    
                    {
                        b = (Hashtable)pole2[j];
                        if (MajiMapyTypuStringStringStejnyObsah(a, b))
                        {
                            nalezeno = true;
                            prohledane.Add(j, j);
                            break;
                        }
                    }
                }
                // Because the counts are equal, matching every element of pole1 uses up every
                // element of pole2.
                if (!nalezeno)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Cislo and CeleCislo are set independently, so nothing here keeps the two in step.
        /// </summary>
        public int Cislo
        {
            get { return m_cislo; }
            set { m_cislo = value; }
        }

        public string CeleCislo
        {
            get { return m_celeCislo; }
            set { m_celeCislo = value; }
        }

        public TypUzlu TypPrvku
        {
            get { return m_typUzlu; }
        }

        public bool JeZapsaneVdb
        {
            get { return m_bJeZapsanoVdb; }
            set { m_bJeZapsanoVdb = value; }
        }	
    }
}
