using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Excel;

namespace evriVan
{
    /// <summary>
    /// Třída pro bunku která se má aktualizovat
    /// </summary>
    public class jsBunka
    {
        /// <summary>
        /// Shared by all cells. "." writes numbers with a dot, and any other value writes a comma.
        /// It has to match the decimal separator Excel expects in FormulaLocal, which is read in
        /// the user's locale.
        /// </summary>
        public static string DESETINNY_ODDELOVAC_EXCEL = ",";

        private Microsoft.Office.Interop.Excel.Worksheet m_list;
        private System.Collections.ArrayList m_parametryVBunce;

        private int m_sloupec = 1;
        private int m_radka = 1;
        private string m_nazev = "";
        private string m_popis = "";

        /// <summary>
        /// Konstruktor třídy.
        /// </summary>
        /// <param name="list">Objekt listu.</param>
        /// <param name="parametryVBunce">Parametry vyplněné v bunce.</param>
        /// <param name="radka">Daný řádek v listu.</param>
        /// <param name="sloupec">Daný sloupec v listu.</param>
        public jsBunka(Microsoft.Office.Interop.Excel.Worksheet list, 
            System.Collections.ArrayList parametryVBunce, int radka, int sloupec)
        {            
            m_list = list;
            m_parametryVBunce = parametryVBunce;
            m_sloupec = sloupec;
            m_radka = radka;
        }

        /// <summary>
        /// Konstruktor třídy.
        /// </summary>
        /// <param name="bunka">Objekt bunky.</param>
        public jsBunka(Microsoft.Office.Interop.Excel.Range bunka, string nazevBunky)
        {                                    
            m_list = bunka.Worksheet;
            m_parametryVBunce = new ArrayList();

            m_sloupec = bunka.Column;
            m_radka = bunka.Row;

            m_nazev = nazevBunky;
            // The cell comment becomes the description; a cell without a comment gives "".
            m_popis = bunka.Comment != null ? bunka.Comment.Text(Type.Missing, Type.Missing, Type.Missing) : "";

            // A non-null cell value becomes the single variable parameter, converted with the
            // current culture.
            string text = bunka.get_Value(Type.Missing) != null
                              ? bunka.get_Value(Type.Missing).ToString()
                              : "";
            m_parametryVBunce.Add(new jsParametrVBunce(TypParametruVBunce.ePromenna, text));

        }

        /// <summary>
        /// Nastaví vypočtenou hodnotu do daného listu.
        /// </summary>
        /// <returns>Zda se podařilo změnu provést.</returns>
        public bool AktulizovatBunku()
        {
            // Joins all parameters. A result starting with '=' is never written, and the method
            // returns false.
            string strHodnota = NovaHodnota;

            if (strHodnota.Length > 0)
            {
                if (strHodnota[0] == '=')
                    return false;
            }

            try
            {
                Microsoft.Office.Interop.Excel.Range excbunka =
                    m_list.get_Range(NalezeniSloupceXls(m_sloupec) + m_radka, System.Type.Missing);

                // Spaces are removed only for the numeric test and the numeric write: "1 234.5"
                // with separator "," is written as "1234,5". NumberStyles.Any with the invariant
                // culture also accepts "1234,5" (comma read as grouping), so either mark counts as
                // numeric and is rewritten to DESETINNY_ODDELOVAC_EXCEL. Text that is not a number
                // is written as given, spaces kept.
                string strPom = strHodnota.Replace(" ", "");
                double dNum = 0;
                if (double.TryParse(strPom, System.Globalization.NumberStyles.Any, 
                    System.Globalization.CultureInfo.InvariantCulture, out dNum))
                {//je to číslo
                    if (DESETINNY_ODDELOVAC_EXCEL == ".")
                        excbunka.FormulaLocal = strPom.Replace(",", ".");
                    else
                        excbunka.FormulaLocal = strPom.Replace(".", ",");
                }
                else
                    excbunka.FormulaLocal = strHodnota;
            }
            catch
            {                
                // Any COM failure gives false.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Nastaví hodnotu bunky v listu v závislosti na typu parametrů v bunce.
        /// Pokud vstupní a výstupní parametr je prázdný, neprovede se žádná operace.
        /// </summary>
        /// <param name="novaHodnota">Hodnotu bunky.</param>
        /// <param name="bZmena">Zda byla provedena změna.</param>
        /// <returns>Zda se podařilo hodnotu uložit.</returns>
        public bool NastavitHodnotuBunkyVDokumentu(string novaHodnota, out bool bZmena)
        {            
            bZmena = false;
            // Compares only with the first parameter's stored value. An equal value gives true
            // with bZmena false and no Excel call. Unlike AktulizovatBunku, text starting with '='
            // is written and becomes a formula.
            if (((jsParametrVBunce)m_parametryVBunce[0]).NovaHodnota == novaHodnota)            
                return true; //nic se nemění 
            
            try
            {                
                Microsoft.Office.Interop.Excel.Range excbunka =
                    m_list.get_Range(NalezeniSloupceXls(m_sloupec) + m_radka, System.Type.Missing);

                string strPom = novaHodnota.Replace(" ", "");
                double dNum = 0;
                if (double.TryParse(strPom, System.Globalization.NumberStyles.Any,
                    System.Globalization.CultureInfo.InvariantCulture, out dNum))
                {//je to číslo
                    if (DESETINNY_ODDELOVAC_EXCEL == ".")
                        excbunka.FormulaLocal = strPom.Replace(",", ".");
                    else
                        excbunka.FormulaLocal = strPom.Replace(".", ",");
                }
                else
                    excbunka.FormulaLocal = novaHodnota;
            }
            catch
            {
                // Returns before the stored value is updated, so a later call with the same value
                // tries the write again.
                return false;
            }

            ((jsParametrVBunce)m_parametryVBunce[0]).NovaHodnota = novaHodnota;

            bZmena = true;

            return true;
        }

        /// <summary>
        /// Načítá načtené hodnoty z listu dané bunky.
        /// </summary>
        public void ZiskatHodnotuBunkyZDokumentu()
        {
            Microsoft.Office.Interop.Excel.Range excBunka = ((Microsoft.Office.Interop.Excel.Range)
                    m_list.Cells[m_radka, m_sloupec]);

            // An empty cell stores the marker "#HODNOTA" rather than "". Other values use ToString
            // in the current culture.
            object o = excBunka.get_Value(Type.Missing);
            if (o == null)
            {
                ((jsParametrVBunce)m_parametryVBunce[0]).NovaHodnota = "#HODNOTA";
                return;
            }

            ((jsParametrVBunce)m_parametryVBunce[0]).NovaHodnota = o.ToString();
        }

        /// <summary>
        /// Získat řádek.
        /// </summary>
        public int Radka
        {
            get
            {
                return m_radka;
            }
        }

        /// <summary>
        /// Získat sloupec.
        /// </summary>
        public int Sloupec
        {
            get
            {
                return m_sloupec;
            }
        }

        /// <summary>
        /// Získat list.
        /// </summary>
        public Microsoft.Office.Interop.Excel.Worksheet List
        {
            get
            {
                return m_list;
            }
        }

        /// <summary>
        /// Získat hodnotu bunky.
        /// </summary>
        public string NovaHodnota
        {
            get
            {
                // Parameter values are concatenated in list order.
                string strHodnota = "";
                foreach (jsParametrVBunce p in m_parametryVBunce)
                    strHodnota += p.VratitHodnotuParametru();

                return strHodnota;
            }
        }

        /// <summary>
        /// Základní název bunky
        /// </summary>
        public String Nazev
        {
            get { return m_nazev; }
        }

        /// <summary>
        /// Vrací popis zskáný z excel komentáře
        /// </summary>
        public String PopisBunky
        {
            get { return m_popis; }
        }

        /// <summary>
        /// Vypočítat označení sloupce excel listu.
        /// </summary>
        /// <param name="sloupec">Zadání sloupec bunky.</param>
        /// <returns>Výsledný sloupec.</returns>
        private static string NalezeniSloupceXls(int sloupec)
        {
            string sout = "";

            // Bijective base 26: 1 gives A, 26 gives Z, 27 gives AA, 28 gives AB and 703 gives
            // AAA. Leading letters come from the recursion on the quotient. sloupec must be at
            // least 1; 0 gives "@".
            int n = (sloupec - 1) / 26;
            if (n > 0)
                sout = sout + NalezeniSloupceXls(n);
            
            sout += ( (char) (((int) ((sloupec - 1) % 26)) + 65)).ToString();

            return sout;
        }
    }
}
