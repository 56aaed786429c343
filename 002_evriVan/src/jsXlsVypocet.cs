/*
 * Drives an Excel template through COM interop. Otevri opens the workbook at the path given to the
 * constructor and indexes its defined names. Names matching IN_ and OUT_ become jsBunka cells in
 * two maps keyed by the cell's Nazev, and the AUTOR and POPIS names supply the author and
 * description strings. DosaditVstup writes caller values into the input cells, and Zavri closes
 * the workbook without saving. Calls must follow that order, because DosaditVstup throws when no
 * workbook is open.
 */
using Microsoft.Office.Interop.Excel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace evriVan
{
    public class jsXlsVypocet
    {
        private const string AUTOR = "AUTOR";
        private const string POPIS = "POPIS";

        private Workbook m_workbook;
        private Hashtable m_mapaVstupnichBunek;
        private Hashtable m_mapaVystupnichBunek;

        private readonly Regex RGX_VSTUPNIPARAM = new Regex(@"^IN_.+$");
        private readonly Regex RGX_VYSTUPNIPARAM = new Regex(@"^OUT_.+$");

        private string m_cestaSablony = "";

        public jsXlsVypocet(string cestaSablony)
        {
            this.m_cestaSablony = cestaSablony;
        }

        public bool Otevri(Microsoft.Office.Interop.Excel.Application excAplikace)
        {
            // The separator goes into a static field of jsBunka, so every cell object uses the
            // value set by the latest Otevri call. ClearCachedData makes CurrentCulture reread the
            // regional settings, so the system separator read here is current.
            if (excAplikace.UseSystemSeparators)
            {
                System.Globalization.CultureInfo.CurrentCulture.ClearCachedData();
                jsBunka.DESETINNY_ODDELOVAC_EXCEL = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            }
            else
            {
                jsBunka.DESETINNY_ODDELOVAC_EXCEL = excAplikace.DecimalSeparator;
            }

            // Both maps are recreated on each call, so cells from an earlier open are dropped even
            // when this open fails.
            this.m_mapaVstupnichBunek = new Hashtable();
            this.m_mapaVystupnichBunek = new Hashtable();

            try
            {
                if (excAplikace == null)
                {
                    return false;
                }

                m_workbook = excAplikace.Workbooks.Open(this.m_cestaSablony,
                    Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
            }
            catch
            {
                // After a failed open Zavri leaves m_workbook null and the maps stay empty.
                this.Zavri();

                return false;
            }

            //vyhledani tagu v sablone...
            foreach (Name zdrojovySeznam in m_workbook.Names)
            {
                string nazevValue = zdrojovySeznam.Name;

                // AUTOR and POPIS are read once at open; a null cell value gives "". Without such
                // a name the field keeps its earlier value, which is "" on a fresh object.
                if (nazevValue == AUTOR)
                {
                    Microsoft.Office.Interop.Excel.Range hodnota = zdrojovySeznam.RefersToRange;
                    m_autor = hodnota.Value != null ? hodnota.Value.ToString() : "";
                }
                else if (nazevValue == POPIS)
                {
                    Microsoft.Office.Interop.Excel.Range hodnota = zdrojovySeznam.RefersToRange;
                    m_popisVypoctu = hodnota.Value != null ? hodnota.Value.ToString() : "";
                }

                // The patterns are case-sensitive and need at least one character after the
                // prefix, so "IN_" alone or "in_a" is skipped.
                if (RGX_VSTUPNIPARAM.IsMatch(nazevValue))
                {
                    jsBunka bunka = new jsBunka(zdrojovySeznam.RefersToRange, nazevValue);
                    // Hashtable.Add throws on a repeated Nazev. This runs outside the try, so the
                    // exception leaves Otevri with the workbook still open.
                    m_mapaVstupnichBunek.Add(bunka.Nazev, bunka);
                }
                else if (RGX_VYSTUPNIPARAM.IsMatch(nazevValue))
                {
                    jsBunka bunka = new jsBunka(zdrojovySeznam.RefersToRange, nazevValue);
                    m_mapaVystupnichBunek.Add(bunka.Nazev, bunka);
                }
            } //Konec iterace nasich jmennych odkazu ... (konec vyhledani tagu v sablone...)

            return true;
        }

        public bool DosaditVstup(Hashtable mapaHodnotPromennych, ref String chyby)
        {
            if (m_workbook == null)
            { //Sablona neni spravne otevrena nebo je uz uzavrena
                throw new Exception("Exception: metoda DosaditVstup() je volána před úspěšným otevřením XLS šablony nebo nad už uzavřenou šablonou.");
            }

            String hlaseniChyb = "";
            bool bylMagickySheet = false; // zda některá buňka hlásila magický znak,
            // pak se znovu načtou výstupní buňky

            foreach (string kodPromenne in mapaHodnotPromennych.Keys)
            {
                // Caller keys without a matching input cell are skipped silently; each value is
                // written as its ToString text.
                if (this.m_mapaVstupnichBunek.ContainsKey(kodPromenne))
                {
                    jsBunka bunka = (jsBunka)m_mapaVstupnichBunek[kodPromenne];
                    bool bylMagickyZnak = false;

                    if (!bunka.NastavitHodnotuBunkyVDokumentu(mapaHodnotPromennych[kodPromenne].ToString(),
                        out  bylMagickyZnak))
                    {
                        // Each failure adds an entry of the form sheet, column letters, row and
                        // value, e.g. "List1.B3='abc'; ". Entries build up over all variables
                        // before the result is decided.
                        hlaseniChyb += bunka.List.Name + "." +
                            jsXls.NalezeniSloupceXls(bunka.Sloupec) + bunka.Radka + "='" +
                            bunka.NovaHodnota + "'; ";
                    }
                    if (bylMagickyZnak)
                    {
                        bylMagickySheet = true;
                    }
                }
            }

            if (hlaseniChyb != "")
            {
                // Errors are appended to the caller's text rather than replacing it. Cells written
                // successfully before the failure keep their new values, and the outputs are not
                // reread.
                chyby += hlaseniChyb;

                return false;
            }

            // načtu znovu všechny výstupní hodnoty
            if (!bylMagickySheet)
                return true;
            else
            {
                // The output cells are reread only when some write reported bylMagickyZnak.
                foreach (string poradi in this.m_mapaVystupnichBunek.Keys)
                    ((jsBunka)m_mapaVystupnichBunek[poradi]).ZiskatHodnotuBunkyZDokumentu();
            }
            return true;
        }

        public void Zavri()
        {
            try
            {
                // Close(false) discards changes to the template. Exceptions are swallowed and the
                // field is cleared, so Zavri can be called again or after a failed open.
                if (m_workbook != null)
                    m_workbook.Close(false, Type.Missing, Type.Missing);
            }
            catch
            { 
               // chyba při zavírání se ignoruje
            }
            m_workbook = null;
        }

        public Workbook WorkBook
        {
            get
            {
                return this.m_workbook;
            }
        }

        public Hashtable VstupniBunky
        {
            get
            {
                // This returns the live map, which is replaced on the next Otevri call.
                return m_mapaVstupnichBunek;
            }
        }

        public Hashtable VystupniBunky
        {
            get
            {
                return m_mapaVystupnichBunek;
            }
        }

        private string m_autor = "";
        public string Autor
        {
            get
            {
                return m_autor;
            }
        }

        private string m_popisVypoctu = "";
        public string Popis
        {
            get
            {
                return m_popisVypoctu;
            }
        }
    }
}
