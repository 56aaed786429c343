/*
 * Holds the content of one page of the tabular input control: the page and tab captions, the X and
 * Y axis label lists, the value matrix, a matrix marking forbidden cells, a matrix of per-cell
 * flags, the error mode and the legend texts, all exposed through getters only. The static
 * ZmenaDat compares two matrices, which lets the page control skip rewriting grid values when
 * nothing has changed.
 */
using System;
using System.Linq;
using System.Collections;

namespace evriVan
{
    /// <summary>
    /// Drží data, která jsou načtena v jedné straně/tabu tabulkové kontrolky pro vstupní data.
    /// </summary>
    public class UzivVstupTabStranaData
    {
        private string m_popis; // popis přímo na stránce
        private string m_popisTab; // popis tabu
        private ArrayList m_osaX;
        private ArrayList m_osaY;
        private Matice m_data;
        private Matice m_dataZakazaneHodnoty;
        private Matice m_dataHlasky; // obsahuje přeznaky
        private int m_rezimChyb;
        private ArrayList m_poleLegendy = new ArrayList();

        public UzivVstupTabStranaData(string popis, string popisTab, ArrayList osaX, ArrayList osaY, Matice data, Matice dataZakazaneHodnoty, int rezimChyb, Matice dataHlasky, ArrayList poleLegendy)
        {
            m_popis = popis;
            m_popisTab = popisTab;
            m_osaX = osaX;
            m_osaY = osaY;
            m_data = data;
            m_dataZakazaneHodnoty = dataZakazaneHodnoty;
            m_dataHlasky = dataHlasky;
            m_rezimChyb = rezimChyb;
            m_poleLegendy = poleLegendy;
        }

        #region Vlastnosti
        public string Popis { get { return m_popis; } }
        public string PopisTab { get { return m_popisTab; } }
        public ArrayList OsaX { get { return m_osaX; } }
        public ArrayList OsaY { get { return m_osaY; } }
        public Matice Data { get { return m_data; } }
        public Matice DataZakazaneHodnoty { get { return m_dataZakazaneHodnoty; } }
        public Matice DataHlaskyPriznaky{ get { return m_dataHlasky; } }
        public int RezimChyb { get { return m_rezimChyb; } }
        public ArrayList PoleLegendy { get { return m_poleLegendy; } }
        #endregion Vlastnosti

        #region Statické metody
        /// <summary>
        /// Returns true when the two matrices differ in nullness, axis lengths, axis elements or
        /// any cell. Two nulls count as unchanged and a single null counts as changed. The elements
        /// are compared with the != operator.
        /// </summary>
        public static bool ZmenaDat(Matice data1, Matice data2)
        {
            if (data1 == null && data2 == null)
                return false;
            if (data1 == null || data2 == null)
                return true;

            if (data1.PoleX.Count != data2.PoleX.Count)
                return true;
            if (data1.PoleY.Count != data2.PoleY.Count)
                return true;

            // Axis elements are checked only after both counts match, so indexing data2 with
            // data1's counts stays in range.
            for (int j = 0; j < data1.PoleX.Count; j++)
            {
                if (data1.PoleX[j] != data2.PoleX[j])
                    return true;
            }
            for (int j = 0; j < data1.PoleY.Count; j++)
            {
                if (data1.PoleY[j] != data2.PoleY[j])
                    return true;
            }

            // Cells are indexed [X, Y]. Every dimension has already been shown equal, so iterating
            // over data2's sizes also covers data1.
            for (int iMatice = 0; iMatice < data2.PoleX.Count; iMatice++)
            {
                for (int jMatice = 0; jMatice < data2.PoleY.Count; jMatice++)
                {
                    if (data1.Data[iMatice, jMatice] != data2.Data[iMatice, jMatice])
                    {
                        return true;
                    }
                }
            }

            return false;
        }
        #endregion Statické metody
    }
}
