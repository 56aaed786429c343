/*
 * Reads a line-based configuration file and feeds its sections into the caller's collections and
 * ref flags. OtevriINI first loads every line as UTF-16 text and passes each one through
 * Sifrovani.RozsifrujRetezec. Lines that then start with "**" are dropped, and the rest are kept
 * in memory. A second pass walks the kept lines with one boolean per section: start and end
 * markers switch a section on and off, and every other line is split on tabs and handled by the
 * branch of the first active section. Results go straight into the passed-in objects as each line
 * is parsed, so a failure part way through leaves earlier lines already applied.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;

namespace evriVan
{
    /// <summary>
    /// Třída pro konfigurační soubor
    /// </summary>
    public class Ini
    {
        /// <summary>
        /// This prefix is checked on the text returned by Sifrovani.RozsifrujRetezec, not on the
        /// raw line read from the file.
        /// </summary>
        private const string m_identifikatorRadkySpoznamkou = "**";
        /// <summary>
        /// Section markers come in start/end pairs and are matched with StartsWith, so any text
        /// after a marker on the same line is ignored; neither marker of a pair is a prefix of the
        /// other, so the else-if order cannot confuse them.
        /// </summary>
        private const string m_uklVlastnosti = "[VLASTNOSTI]";
        private const string m_uklVlastnostiKonec = "[KONEC_VLASTNOSTI]";
        private const string m_uklTypyVypoctuCisel = "[TYP_VYPOCTU]";
        private const string m_uklTypyVypoctuCiselKonec = "[KONEC_TYP_VYPOCTU]";
        private const string m_uklDostupnostNastroju = "[DOSTUPNOST_NASTROJU]";
        private const string m_uklDostupnostNastrojuKonec = "[KONEC_DOSTUPNOST_NASTROJU]";
        private const string m_uklProdukt = "[PRODUKT]";
        private const string m_uklProduktKonec = "[KONEC_PRODUKT]";
        private const string m_uklMnozstviJednotky = "[MNOZSTVI_JEDNOTKY]";
        private const string m_uklMnozstviJednotkyKonec = "[KONEC_MNOZSTVI_JEDNOTKY]";
        private const string m_uklZaokrouhlovani = "[ZAOKROUHLOVANI]";
        private const string m_uklZaokrouhlovaniKonec = "[KONEC_ZAOKROUHLOVANI]";

        /// <summary>
        /// Holds the path from the latest OtevriINI call, and is set even when the file then turns
        /// out to be missing.
        /// </summary>
        private string m_cesta;

        public Ini()
        {
        }

        /// <summary>
        /// Otevření konfiguračního souboru 
        /// </summary>
        /// <param name="cesta">cesta k souboru</param>
        /// <returns>false nepodařilo se otevřít, true v pořádku</returns>
        public bool OtevriINI(string cesta, ref string IDProdukt, ref string IDFirmaUkladani,
                              ref ArrayList cadTypy, ref string FirmaPopis,
                              ref SeznamTypuVlastnosti seznamTypuVlastnosti, ref SeznamTypuVypoctuCiselVdb typyVypoctuCiselVdb,
                              ref MnostviMerneJednotky seznamMernychJednotek,
                              ref bool dostupnostSlovnik,
                              ref bool dostupnostReporty, ref bool dostupnostCAD,
                              ref bool dostupnostDBUnikCisel, ref bool dostupnostTabulky,
                              ref bool dostupnostGenMapSouboru, ref bool dostupnostMakra,
                              ref bool dostupnostGrafy, ref bool dostupnostExtVypocty, ref bool dostupnostDXFSoubory, ref bool dostupnostPrilohy,
                              ref bool dostupnostSchemata, ref string ProduktPopis, ref ArrayList zaokrouhleniDostupne, out string chyba)
        {
            // Set to empty first, so a successful run hands back "" as the error text.
            chyba = "";

            m_cesta = cesta;

            // A missing file returns before any ref argument is touched.
            if (!File.Exists(cesta))
            {
                chyba = string.Format("INI soubor '{0}' nebyl nalezen.", cesta);
                return false;
            }

            ArrayList arRadky = new ArrayList();
            // otevření souboru
            System.Text.Encoding encoding = System.Text.Encoding.Unicode;
            // Only the reading sits inside the try. A read failure returns false with the
            // exception message appended, again before any ref argument has changed.
            try
            {
                using (StreamReader sr = new StreamReader(cesta, encoding))
                {
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        string strRozsifrovanyRadek = Sifrovani.RozsifrujRetezec(line);
                        if (!strRozsifrovanyRadek.StartsWith(m_identifikatorRadkySpoznamkou))
                            arRadky.Add(strRozsifrovanyRadek);
                    }
                }
            }
            catch (Exception ex)
            {
                chyba = "Nepodařilo se načíst INI soubor '" + cesta + "'. " + ex.Message;
                return false;
            }

            // The section flags are independent, so a start marker without its end marker leaves
            // that section on until the last line. If several flags are on at once, the else-if
            // order below decides which branch handles the line: properties, then calculation
            // types, tools, product, units, and rounding last.
            bool Vlastnosti = false;            
            bool TypyVypoctuCisel = false;
            bool DostupnostNastroju = false;
            bool Produkt = false;
            bool MnozstviJednotky = false;
            bool Zaokrouhlovani = false;
            for (int i = 0; i < arRadky.Count; i++)
            {
                string strRadek = (string)arRadky[i];

                if (strRadek.StartsWith(m_uklVlastnosti))
                {//vlastnosti
                    Vlastnosti = true;
                }
                else if (strRadek.StartsWith(m_uklVlastnostiKonec))
                {//konec vlastností
                    Vlastnosti = false;
                }               
                else if (strRadek.StartsWith(m_uklTypyVypoctuCisel))
                {//typy vypočtu                                        
                    TypyVypoctuCisel = true;
                }
                else if (strRadek.StartsWith(m_uklTypyVypoctuCiselKonec))
                {//konec typy vypočtu
                    TypyVypoctuCisel = false;
                }                
                else if (strRadek.StartsWith(m_uklDostupnostNastroju))
                {//Dostupnost nástrojů (pokud není tento řádek v souboru, jsou zde již defaultně dostupnost nástrojů)
                    DostupnostNastroju = true;
                }
                else if (strRadek.StartsWith(m_uklDostupnostNastrojuKonec))
                {//konec dostupnost nástrojů                    
                    DostupnostNastroju = false;
                }
                else if (strRadek.StartsWith(m_uklProdukt))
                {//Produkt
                    Produkt = true;
                }
                else if (strRadek.StartsWith(m_uklProduktKonec))
                {//konec Produkt                    
                    Produkt = false;
                }
                else if (strRadek.StartsWith(m_uklMnozstviJednotky))
                {//Jednotky množství
                    MnozstviJednotky = true;
                }
                else if (strRadek.StartsWith(m_uklMnozstviJednotkyKonec))
                {//konec jednotky množství                    
                    MnozstviJednotky = false;
                }
                else if (strRadek.StartsWith(m_uklZaokrouhlovani))
                {//Zaokrouhlování
                    Zaokrouhlovani = true;
                }
                else if (strRadek.StartsWith(m_uklZaokrouhlovaniKonec))
                {//konec jednotky zaokrouhlování                    
                    Zaokrouhlovani = false;
                }
                else if (Vlastnosti)
                {//nová vlastnost
                    string[] vl = strRadek.Split(new string[] { "\t" },
                        StringSplitOptions.None);

                    // A property line needs at least 14 tab fields. Fields 0-2 and 13 are passed
                    // as text, and fields 3-12 become true only when they are exactly "1". If
                    // NovaVlastnost refuses the line, its message is already in chyba and parsing
                    // stops with earlier lines applied.
                    if (!seznamTypuVlastnosti.NovaVlastnost(vl[0], vl[1], vl[2], vl[3] == "1"
                        , vl[4] == "1", vl[5] == "1", vl[6] == "1", vl[7] == "1", vl[8] == "1"
                        , vl[9] == "1", vl[10] == "1", vl[11] == "1", vl[12] == "1", vl[13], out chyba))
                    {                        
                        return false;
                    }
                }                
                else if (TypyVypoctuCisel)
                {//nový typ výpočtu                    
                    // Only the first tab field is used; any further fields on the line are
                    // ignored.
                    string[] vl = strRadek.Split(new string[] { "\t" },
                        StringSplitOptions.None);
                    
                    //išme do systému nového typu výpočtu hodnot
                    typyVypoctuCiselVdb.NovyVypocet(vl[0]);                    
                }
                else if (DostupnostNastroju)
                {//Dostupností nástrojů (pokud není tento řádek v souboru, jsou zde již defaultně dostupnost nastrojů)

                    string[] vl = strRadek.Split(new string[] { "\t" },
                        StringSplitOptions.None);
                    // A tool is switched on only by a line with exactly two fields and "1" as the
                    // second. Flags are only ever set to true, so "0", other values or unknown
                    // names keep whatever the caller passed in. For example, "Grafy\t1" becomes
                    // "grafy" and sets dostupnostGrafy.
                    if ((vl.Length == 2) && (vl[1].Trim() == "1"))
                    {
                        string strNastroj = vl[0].Trim().ToLower();

                        if (strNastroj == "dbunikatnichcisel")
                            dostupnostDBUnikCisel = true;
                        else if (strNastroj == "slovnik")
                            dostupnostSlovnik = true;
                        else if (strNastroj == "reporty")
                            dostupnostReporty = true;
                        else if (strNastroj == "cad")
                            dostupnostCAD = true;
                        else if (strNastroj == "makra")
                            dostupnostMakra = true;
                        else if (strNastroj == "tabulky")
                            dostupnostTabulky = true;
                        else if (strNastroj == "genmapsouboru")
                            dostupnostGenMapSouboru = true;
                        else if (strNastroj == "grafy")
                            dostupnostGrafy = true;
                        else if (strNastroj == "extvyp")
                            dostupnostExtVypocty = true;
                        else if (strNastroj == "dxf")
                            dostupnostDXFSoubory = true;
                        else if (strNastroj == "prilohy")
                            dostupnostPrilohy = true;
                        else if (strNastroj == "schemata")
                            dostupnostSchemata = true;
                    }
                }
                else if (Produkt)
                {//Produkt

                    string[] vl = strRadek.Split(new string[] { "\t" },
                        StringSplitOptions.None);
                    // Lines with other than two fields are skipped. The key is trimmed and
                    // compared case-insensitively, the value is trimmed, and an unknown key is
                    // ignored.
                    if (vl.Length == 2)
                    {
                        string popisek = vl[0].Trim();
                        if (popisek.ToLower() == "idprodukt")
                            IDProdukt = vl[1].Trim();
                        else if (popisek.ToLower() == "idfirmaukladani")
                            IDFirmaUkladani = vl[1].Trim();
                        else if (popisek.ToLower() == "cadtypy")
                        {
                            // Items are upper-cased but not trimmed, so "SE;NX" adds both types
                            // while "SE; NX" adds only e3D_SE. A repeated item is added again.
                            string[] cadt = vl[1].Trim().Split(new char[] { ';' });
                            foreach (string c in cadt)
                            {
                                if (c.ToUpper() == "SE")
                                    cadTypy.Add(CADTyp.e3D_SE);
                                if (c.ToUpper() == "NX")
                                    cadTypy.Add(CADTyp.e3D_NX);
                            }
                        }
                        else if (popisek.ToLower() == "firmapopis")
                            FirmaPopis = vl[1].Trim();
                        else if (popisek.ToLower() == "produktpopis")
                            ProduktPopis = vl[1].Trim();
                    }
                }
                else if (MnozstviJednotky)
                {//Jednotky množství

                    string[] vl = strRadek.Split(new string[] { "\t" },
                        StringSplitOptions.None);
                    // Unit lines need exactly four fields: name, type code and two numbers. Lines
                    // of any other length are skipped.
                    if (vl.Length == 4)
                    {                        
                        string popisekTypuHodnota = vl[1].ToUpper().Trim();
                        DatovyTypHodnoty dth = DatovyTypHodnoty.eCeleCislo;
                        // Only "D" (in any case) gives a decimal unit; any other code, including
                        // an empty one, leaves the whole-number type.
                        if (popisekTypuHodnota == "D")
                            dth = DatovyTypHodnoty.eDesetinneCislo;
                            
                        // Global.ToInt yields 0 for unparsable text. Each number maps to two
                        // flags: 0 gives false/false, 1 or 3 gives true/false, and 2 gives
                        // true/true. For example, "kg\tD\t2\t1" calls PridatJednotku("kg",
                        // eDesetinneCislo, true, true, true, false).
                        int minusAbsolute = Global.ToInt(vl[2].Trim());
                        int minusRelative = Global.ToInt(vl[3].Trim());

                        seznamMernychJednotek.PridatJednotku(vl[0].Trim(), dth,
                                minusAbsolute > 0, minusRelative > 0, minusAbsolute == 2, minusRelative == 2);
                    }
                }
                else if (Zaokrouhlovani)
                {//Zaokrouhlování
                    // The whole trimmed line is stored without splitting, so an empty line inside
                    // this section adds an empty entry.
                    zaokrouhleniDostupne.Add(strRadek.Trim());
                }                
            }

            // Reached only after every kept line has been processed, with each section's results
            // already written into the ref arguments.
            return true;
        }
    }
}
