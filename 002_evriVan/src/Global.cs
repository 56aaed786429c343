using System;
using System.Globalization;
using System.Diagnostics;
using Microsoft.Office.Interop.Excel;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace evriVan
{
    /// <summary>
    /// Static helpers for the whole tool. The To* converters never throw: null, unparsable or
    /// out-of-range input gives 0 (or false), so a real zero and a failure look the same to the
    /// caller.
    /// </summary>
    public class Global
    {
        /// <summary>
        /// Zavrit excel
        /// </summary>
        /// <param name="excAplikace">Objekt excel.</param>
        public static void ZavriExcelExe(Microsoft.Office.Interop.Excel.Application excAplikace)
        {
            // Quit and release happen only when an application object is passed; the collections
            // below run either way.
            if (excAplikace != null)
            {
                excAplikace.Quit();
                if (Marshal.IsComObject(excAplikace))
                    Marshal.ReleaseComObject(excAplikace);
            }

            // Collect, wait for finalizers, then collect again. The first pass queues the
            // finalizers of COM wrappers (workbooks, sheets, ranges) that nothing references any
            // more. Waiting lets them drop their COM references, and the second pass frees what
            // they left. Without this the Excel process can stay alive after Quit.
            System.GC.Collect(2);
            System.GC.WaitForPendingFinalizers();
            System.GC.Collect(2);
        }

        /// <summary>
        /// Otevře soubor pomocí asociované aplikace.
        /// </summary>
        /// <param name="cesta">Cesta k souboru.</param>
        /// <returns>Zda se podařilo soubor otevřít.</returns>
        public static bool OtevriSoubor(string cesta)
        {
            bool bVysledek = true;

            try
            {
                // On .NET Framework a default ProcessStartInfo goes through the shell, so a
                // document opens in its associated application. Any failure, such as a missing
                // file or no association, is swallowed and reported only as false.
                Process proc = new Process();
                ProcessStartInfo procInfo = new ProcessStartInfo(cesta);

                proc.StartInfo = procInfo;
                proc.Start();
            }
            catch
            {
                // Mono 6 no longer hands a document or an address to the desktop's opener itself.
                try
                {
                    Process.Start("xdg-open", "\"" + cesta + "\"");
                }
                catch
                {
                    bVysledek = false;
                }
            }

            return bVysledek;
        }

        /// <summary>
        /// Stáhne soubor z webu. Při chybě vrací false a výjimku v chyba.
        /// </summary>
        public static bool DownloadSouborZWebu(string url, string cilovySoubor, ref Exception chyba)
        {
            try
            {
                using (System.Net.WebClient klient = new System.Net.WebClient())
                {
                    klient.DownloadFile(url, cilovySoubor);
                }
                return true;
            }
            catch (Exception ex)
            {
                chyba = ex;
                return false;
            }
        }

        /// <summary>
        /// Pokus se převést na desetinné číslo.
        /// </summary>
        /// <param name="obj">Text číslo.</param>
        /// <returns>Převedené číslo na desetinné.</returns>
        public static double ToDouble(object obj)
        {
            try
            {
                // A comma becomes a dot before parsing with the invariant culture, so "1,5" and
                // "1.5" both give 1.5. Text with both marks, such as "1,234.5", becomes "1.234.5"
                // and gives 0.
                return Convert.ToDouble(obj.ToString().Replace(",", "."), CultureInfo.InvariantCulture);
            }
            catch
            {
            }

            return 0;
        }

        /// <summary>
        /// Pokus se převést na desetinné číslo.
        /// </summary>
        /// <param name="obj">Text číslo.</param>
        /// <returns>Převedené číslo na desetinné.</returns>
        public static float ToFloat(object obj)
        {
            try
            {
                return Convert.ToSingle(obj.ToString().Replace(",", "."), CultureInfo.InvariantCulture);
            }
            catch
            {
            }

            return 0;
        }

        /// <summary>
        /// Pokus se převést na desetinné číslo.
        /// </summary>
        /// <param name="obj">Text číslo.</param>
        /// <returns>Převedené číslo na desetinné.</returns>
        public static decimal ToDecimal(object obj)
        {
            try
            {
                return Convert.ToDecimal(obj.ToString().Replace(",", "."), CultureInfo.InvariantCulture);
            }
            catch
            {
            }

            return 0;
        }

        /// <summary>
        /// Pokus se převést na celé číslo.
        /// </summary>
        /// <param name="obj">Text číslo.</param>
        /// <returns>Převedené číslo na celé číslo.</returns>
        public static int ToInt(object obj)
        {
            try
            {
                // Parsed with the current culture and no comma handling. Decimal text such as
                // "1.5" fails and gives 0, not 1, and so does a value beyond the Int32 range.
                return Convert.ToInt32(obj.ToString());
            }
            catch
            {
            }

            return 0;
        }

        /// <summary>
        /// Pokus se převést na celé číslo 1 byte.
        /// </summary>
        /// <param name="obj">Text číslo.</param>
        /// <returns>Převedené číslo na celé číslo 1 byte.</returns>
        public static byte ToByte(object obj)
        {
            try
            {
                // Only 0–255 parse; "256" or "-1" gives 0.
                return Convert.ToByte(obj.ToString());
            }
            catch
            {
            }

            return 0;
        }

        /// <summary>
        /// Pokus se převést na celé číslo 8 byte.
        /// </summary>
        /// <param name="obj">Text číslo.</param>
        /// <returns>Převedené číslo na celé číslo 8 byte.</returns>
        public static long ToLong(object obj)
        {
            try
            {
                // Same rules as ToInt, with a 64-bit range.
                return Convert.ToInt64(obj.ToString());
            }
            catch
            {
            }

            return 0;
        }

        /// <summary>
        /// Pokus se převést na celé číslo.
        /// </summary>
        /// <param name="obj">Text číslo.</param>
        /// <returns>Převedené číslo na celé číslo.</returns>
        public static uint ToUInt(object obj)
        {
            try
            {
                // Negative text such as "-1" fails and gives 0.
                return Convert.ToUInt32(obj.ToString());
            }
            catch
            {
            }

            return 0;
        }

        /// <summary>
        /// Pokus se převést na typ bool.
        /// </summary>
        /// <param name="obj">Text číslo.</param>
        /// <returns>Převedený typ bool.</returns>
        public static bool ToBool(object obj)
        {
            try
            {
                // Only "True" or "False" in any letter case is accepted, with surrounding spaces
                // allowed. "1" gives false.
                return Convert.ToBoolean(obj.ToString());
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Převést datum na interní formát s možným shodinami.
        /// </summary>
        /// <param name="datum"></param>
        /// <returns></returns>
        public static string PrevedDatumNaInterniFormatShodinami(DateTime datum)
        {
            // Produces yyyy-MM-dd HH:mm:ss with a 24-hour clock, e.g. 7 Aug 2000 9:05:03 gives
            // "2000-08-07 09:05:03". Milliseconds are dropped. The year is not padded, so a year
            // below 1000 gives fewer than 19 characters, which the parser below rejects.
            string strRok = datum.Year.ToString();
            int iIntMesic = datum.Month;
            string strMesic = iIntMesic.ToString();
            if (iIntMesic < 10)
                strMesic = "0" + iIntMesic.ToString();
            int iIntDen = datum.Day;
            string strDen = iIntDen.ToString();
            if (iIntDen < 10)
                strDen = "0" + iIntDen.ToString();
            int iIntHodina = datum.Hour;
            string strHodina = iIntHodina.ToString();
            if (iIntHodina < 10)
                strHodina = "0" + iIntHodina.ToString();
            int iIntMinuta = datum.Minute;
            string strMinuta = iIntMinuta.ToString();
            if (iIntMinuta < 10)
                strMinuta = "0" + iIntMinuta.ToString();
            int iIntSekunda = datum.Second;
            string strSekunda = iIntSekunda.ToString();
            if (iIntSekunda < 10)
                strSekunda = "0" + iIntSekunda.ToString();

            return strRok + "-" + strMesic + "-" + strDen + " " + strHodina + ":" + strMinuta + ":" + strSekunda;
        }

        /// <summary>
        /// Vytvoří datum ze zadaného textu v interním formátu.
        /// </summary>
        /// <param name="strDatum">Zadané datum v interním formátu.</param>
        /// <returns>Datum ze zadaného textu v interním formátu.</returns>
        public static DateTime VytvorDatumZinternihoFormatuShodinami(string strDatum)
        {
            int iDatRok, iDatMesic, iDatDen;
            int iDatHodina, iDatMinuta, iDatSekunda;
            // Only the 19-character form is accepted. Any other length returns the current time,
            // not an error, so a caller cannot tell bad input from "now".
            if (strDatum.Length != 19)
                return DateTime.Now;

            // Separator characters are not checked; only the six digit groups at fixed positions
            // are read.
            try
            {
                //min: 2000-08-07 00:00:00
                string strRok, strMesic, strDen;
                string strHodina, strMinuta, strSekunda;
                strRok = strDatum.Substring(0, 4);
                strMesic = strDatum.Substring(5, 2);
                strDen = strDatum.Substring(8, 2);
                strHodina = strDatum.Substring(11, 2);
                strMinuta = strDatum.Substring(14, 2);
                strSekunda = strDatum.Substring(17, 2);//max: 3000-06-05 23:59:59
                iDatRok = Convert.ToInt32(strRok, 10);
                iDatMesic = Convert.ToInt32(strMesic, 10);
                iDatDen = Convert.ToInt32(strDen, 10);
                iDatHodina = Convert.ToInt32(strHodina, 10);
                iDatMinuta = Convert.ToInt32(strMinuta, 10);
                iDatSekunda = Convert.ToInt32(strSekunda, 10);
            }
            catch
            {
                return DateTime.Now;
            }

            // Built outside the try. Digits that parse but form no valid date (month 13, 31 April)
            // throw ArgumentOutOfRangeException to the caller rather than returning the current
            // time.
            return new DateTime(iDatRok, iDatMesic, iDatDen, iDatHodina, iDatMinuta, iDatSekunda);
        }

        /// <summary>
        /// Vrátí danou hodnotu z MAPy pokud na zadaném klíči je, 
        /// jinak vrátí daný defaultní parametr. Pokud není daný defaltní parametr vrátí se NULL.
        /// </summary>
        /// <param name="mapaHodnot">Mapa s daty.</param>
        /// <param name="klic">Zadané klíč.</param>
        /// <param name="defaultValue">Defaultní hodnota.</param>
        /// <returns>Požadovaná hodnota hodnota z MAPy.</returns>
        public static Object VybratHodnotuZMapy(Hashtable mapaHodnot, string klic, Object defaultValue = null)
        {
            // Uses ContainsKey, so a key stored with a null value returns null, not defaultValue.
            // A null key makes Hashtable throw.
            if(mapaHodnot.ContainsKey(klic))
                return mapaHodnot[klic];
            
            return defaultValue;
        }

        #region Kontrola textu na zadaný identifikátor

        /// <summary>
        /// Vytvoří gloabální mapu pro povolené znaky.
        /// </summary>
        static void NaplnitMapuPovolenychZnaku()
        {
            // Allows only ASCII digits, letters and underscore, so letters with diacritics are
            // rejected. Filled on the first identifier check.
            PridatZnakDoMapyPovolenychZnaku("0");
            PridatZnakDoMapyPovolenychZnaku("1");
            PridatZnakDoMapyPovolenychZnaku("2");
            PridatZnakDoMapyPovolenychZnaku("3");
            PridatZnakDoMapyPovolenychZnaku("4");
            PridatZnakDoMapyPovolenychZnaku("5");
            PridatZnakDoMapyPovolenychZnaku("6");
            PridatZnakDoMapyPovolenychZnaku("7");
            PridatZnakDoMapyPovolenychZnaku("8");
            PridatZnakDoMapyPovolenychZnaku("9");

            PridatZnakDoMapyPovolenychZnaku("a");
            PridatZnakDoMapyPovolenychZnaku("b");
            PridatZnakDoMapyPovolenychZnaku("c");
            PridatZnakDoMapyPovolenychZnaku("d");
            PridatZnakDoMapyPovolenychZnaku("e");
            PridatZnakDoMapyPovolenychZnaku("f");
            PridatZnakDoMapyPovolenychZnaku("g");
            PridatZnakDoMapyPovolenychZnaku("h");
            PridatZnakDoMapyPovolenychZnaku("i");
            PridatZnakDoMapyPovolenychZnaku("j");
            PridatZnakDoMapyPovolenychZnaku("k");
            PridatZnakDoMapyPovolenychZnaku("l");
            PridatZnakDoMapyPovolenychZnaku("m");
            PridatZnakDoMapyPovolenychZnaku("n");
            PridatZnakDoMapyPovolenychZnaku("o");
            PridatZnakDoMapyPovolenychZnaku("p");
            PridatZnakDoMapyPovolenychZnaku("q");
            PridatZnakDoMapyPovolenychZnaku("r");
            PridatZnakDoMapyPovolenychZnaku("s");
            PridatZnakDoMapyPovolenychZnaku("t");
            PridatZnakDoMapyPovolenychZnaku("u");
            PridatZnakDoMapyPovolenychZnaku("v");
            PridatZnakDoMapyPovolenychZnaku("w");
            PridatZnakDoMapyPovolenychZnaku("x");
            PridatZnakDoMapyPovolenychZnaku("y");
            PridatZnakDoMapyPovolenychZnaku("z");

            PridatZnakDoMapyPovolenychZnaku("A");
            PridatZnakDoMapyPovolenychZnaku("B");
            PridatZnakDoMapyPovolenychZnaku("C");
            PridatZnakDoMapyPovolenychZnaku("D");
            PridatZnakDoMapyPovolenychZnaku("E");
            PridatZnakDoMapyPovolenychZnaku("F");
            PridatZnakDoMapyPovolenychZnaku("G");
            PridatZnakDoMapyPovolenychZnaku("H");
            PridatZnakDoMapyPovolenychZnaku("I");
            PridatZnakDoMapyPovolenychZnaku("J");
            PridatZnakDoMapyPovolenychZnaku("K");
            PridatZnakDoMapyPovolenychZnaku("L");
            PridatZnakDoMapyPovolenychZnaku("M");
            PridatZnakDoMapyPovolenychZnaku("N");
            PridatZnakDoMapyPovolenychZnaku("O");
            PridatZnakDoMapyPovolenychZnaku("P");
            PridatZnakDoMapyPovolenychZnaku("Q");
            PridatZnakDoMapyPovolenychZnaku("R");
            PridatZnakDoMapyPovolenychZnaku("S");
            PridatZnakDoMapyPovolenychZnaku("T");
            PridatZnakDoMapyPovolenychZnaku("U");
            PridatZnakDoMapyPovolenychZnaku("V");
            PridatZnakDoMapyPovolenychZnaku("W");
            PridatZnakDoMapyPovolenychZnaku("X");
            PridatZnakDoMapyPovolenychZnaku("Y");
            PridatZnakDoMapyPovolenychZnaku("Z");

            PridatZnakDoMapyPovolenychZnaku("_");
        }

        /// <summary>
        /// Shared by all callers and empty until NaplnitMapuPovolenychZnaku runs. Only the keys are
        /// looked up.
        /// </summary>
        static Hashtable m_mapaPovolenychZnaku = new Hashtable();

        static void PridatZnakDoMapyPovolenychZnaku(string strZnak)
        {
            // This check makes a repeated fill harmless.
            if (!m_mapaPovolenychZnaku.Contains(strZnak))
                m_mapaPovolenychZnaku.Add(strZnak, "");
        }

        /// <summary>
        /// Testuje zda náhodou není daný text číslo.
        /// </summary>
        /// <param name="objekt">Vstupní text.</param>
        /// <returns>True pokud je číslo.</returns>
        private static bool JeCislo(object objekt)
        {
            string strObjekt = objekt.ToString();           

            // A leading "0" followed by another digit (e.g. "05") is not taken as a number. "0",
            // "0.5" and "0,5" go on to the parse.
            if ((strObjekt.Length > 1) && (strObjekt.Substring(0, 1) == "0") && (strObjekt.Substring(1, 1) != ".") && (strObjekt.Substring(1, 1) != ","))
                return false;// na začátku nemůže být 0 pro znázornění desítek

            try
            {
                // Parsed with the current culture. JeVhodnyIdentifikator passes a single
                // character, so there only the digits 0–9 count as numbers.
                Convert.ToDouble(objekt);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Testuje identifikátor.
        /// </summary>
        /// <param name="jmenoIdentifikatoru">Zadaný text.</param>
        /// <returns>True pokud identifikátor je vyhovující.</returns>
        public static bool JeVhodnyIdentifikator(string jmenoIdentifikatoru)
        {
            //0-9 | a-z | A-Z | _
            //první znak musí být písmeno nebo _
            if (jmenoIdentifikatoru.Length == 0)
                return false;

            // The first character must not be a digit: "1abc" fails, while "_1" and "a1" pass.
            if (JeCislo(jmenoIdentifikatoru.Substring(0, 1)))
                return false;

            if (m_mapaPovolenychZnaku.Count == 0)
                NaplnitMapuPovolenychZnaku();

            string strZnak;
            // Every character, including the first, must be in the map. A space, dash or non-ASCII
            // letter rejects the whole name.
            for (int i = 0; i < jmenoIdentifikatoru.Length; i++)
            {
                strZnak = jmenoIdentifikatoru.Substring(i, 1);
                if (!m_mapaPovolenychZnaku.Contains(strZnak))
                    return false;
            }

            return true;
        }

        #endregion

        #region Operace nad stringem

        /// <summary>
        /// Test zda text obsahuje daný text. Lze rozlišovat velká a malá písmena. Lze rozhodnout zda jde o text.
        /// </summary>
        /// <param name="text">Vstupní text.</param>
        /// <param name="hledanyText">Hledaný text.</param>
        /// <param name="bRozlisovatVelkaMala">Rozlišovat malá a velká písmena?</param>
        /// <param name="bCelaSlova">Celá slova?</param>
        /// <returns>True pokud text obsahuje hledaný text.</returns>
        public static bool ObsahujeRetezec(string text, string hledanyText, bool bRozlisovatVelkaMala, bool bCelaSlova)
        {
            // Only text is lowercased, using the current culture; hledanyText is compared as
            // given. For case-insensitive matching the search text therefore has to be passed in
            // lower case.
            if (!bRozlisovatVelkaMala)
                text = text.ToLower();

            // "Whole words" means the entire text must be equal, not a word search: "a b" does not
            // match "a".
            if (bCelaSlova)
                return (hledanyText == text);

            return text.Contains(hledanyText);
        }

        /// <summary>
        /// Vrací adresář s lomítkem na konci.
        /// </summary>
        /// <param name="cesta"></param>
        /// <returns></returns>
        public static string ZiskatAdresarSLomitkemNaKonci(string cesta)
        {
            // cesta must contain a directory part. For a root or a bare file name GetDirectoryName
            // gives null or empty, and the indexing below throws.
            string strCesta = System.IO.Path.GetDirectoryName(cesta);
            // Only a root directory such as "C:\" already ends in a separator and is returned as
            // is. Any other directory gets one appended: "C:\a\b.txt" gives "C:\a\".
            if (strCesta[strCesta.Length - 1] == Path.DirectorySeparatorChar)
                return strCesta;

            return strCesta + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// Testuje zda je zadaný text číslo.
        /// </summary>
        /// <param name="str">Zadaný text.</param>
        /// <param name="bDesetinne">True/False pokud se jedná o desetinné číslo.</param>
        /// <returns></returns>
        public static bool JeCislo(string str, bool bDesetinne)
        {
            // Whitespace-only text is not a number, and spaces inside the text are rejected by the
            // loop. No sign is accepted, so "-5" fails.
            if (str.Trim().Length == 0)
                return false;

            bool bUzPouzitaDesetinnaMista = false;

            // Char.IsDigit also accepts non-ASCII Unicode digits.
            foreach (char c in str)
            {
                //test celého čísla
                if (Char.IsDigit(c) == false)
                {
                    if (c == '.' || c == ',')
                    {//možná desetinný oddělovač
                        // With bDesetinne, at most one '.' or ',' is allowed: "1,5" passes and
                        // "1.2.3" fails. No digit is required, so a lone "," also passes.
                        if ((bUzPouzitaDesetinnaMista == false) && bDesetinne)
                        {
                            bUzPouzitaDesetinnaMista = true;
                            continue;
                        }
                    }

                    return false;
                }
            }
            return true;
        }

        #endregion

        #region Funkce nad čísly

        /// <summary>
        /// Zaokrouhlení
        /// </summary>
        /// <param name="vstup">Zadané číslo.</param>
        /// <returns></returns>
        public static double Zaokrouhleni(double vstup)
        {
            // The number of decimals shrinks as the magnitude grows, keeping about six significant
            // digits: 1234.5678 gives 1234.57 and 0.012345678 gives 0.0123457. The thresholds are
            // strict, so exactly 100000 falls into the one-decimal band. Below 0.0001 iZaokr stays
            // -1 and no rounding is done.
            int iZaokr = -1;
            if (Math.Abs(vstup) > 100000)
                iZaokr = 0;
            else if (Math.Abs(vstup) > 10000)
                iZaokr = 1;
            else if (Math.Abs(vstup) > 1000)
                iZaokr = 2;
            else if (Math.Abs(vstup) > 100)
                iZaokr = 3;
            else if (Math.Abs(vstup) > 10)
                iZaokr = 4;
            else if (Math.Abs(vstup) > 1)
                iZaokr = 5;
            else if (Math.Abs(vstup) > 0.1)
                iZaokr = 6;
            else if (Math.Abs(vstup) > 0.01)
                iZaokr = 7;
            else if (Math.Abs(vstup) > 0.001)
                iZaokr = 8;
            else if (Math.Abs(vstup) > 0.0001)
                iZaokr = 9;

            // Magnitudes under 1E-18 become 0. Values between that and 0.0001 pass through
            // unchanged.
            if (Math.Abs(vstup) < 1E-18)
                return 0;

            double dVyst = vstup;
            // Math.Round rounds to even by default, so an exact half goes to the even digit.
            if (iZaokr >= 0)
                dVyst = Math.Round(vstup, iZaokr);

            return dVyst;
        }

        /// <summary>
        /// Vytvořit kolekci jednotek s ověřením neprázdného textu vstupního pole.
        /// </summary>
        /// <param name="pole">Vstupní pole.</param>
        /// <returns></returns>
        public static ArrayList VytvoritPoleJednotek(object[] pole)
        {
            ArrayList arDoplnene = new ArrayList();
            foreach (object o in pole)
            {
                // string.Concat turns a null element into "", so nulls and blank entries are
                // skipped. The rest are trimmed and kept in order, duplicates included.
                string strJednotka = string.Concat(o).Trim();
                if (strJednotka != "")
                    arDoplnene.Add(strJednotka);
            }
            return arDoplnene;
        }

        #endregion

        #region Pomocné funkce pro vypočty nad čísly

        /// <summary>
        /// Převod barvy na text (oddělovač hodnot je ";").
        /// </summary>
        /// <param name="c">Zadaná barva.</param>
        /// <returns>Převedená barva.</returns>
        public static string BarvaToStr(System.Drawing.Color c)
        {
            // Alpha is not stored: orange gives "255;128;0". The separator is ';', while
            // SestavitBarvu reads ','.
            return c.R + ";" + c.G + ";" + c.B;
        }

        /// <summary>
        /// Převod textu na barvu (oddělovač hodnot je ";").
        /// </summary>
        /// <param name="barva">Zadaná barva v textu.</param>
        /// <returns>Převedená barva.</returns>
        public static System.Drawing.Color BarvaParsovat(string barva)
        {
            string[] ar = barva.Split(';');

            // Fewer than three parts give White; extra parts are ignored.
            if (ar.Length < 3)
                return System.Drawing.Color.White;

            // Each part goes through ToInt, so text gives 0. A number outside 0–255 makes FromArgb
            // throw ArgumentException. The result is always opaque.
            return System.Drawing.Color.FromArgb(
            Global.ToInt(ar[0]),
            Global.ToInt(ar[1]),
            Global.ToInt(ar[2])
            );
        }

        /// <summary>
        /// Zaokrouhlení čísla s ponecháním určitého počtu platných cifer.
        /// </summary>
        /// <param name="cislo">Vstupní číslo.</param>
        /// <param name="pocetPlatnychCislic">Počet platný cifer.</param>
        /// <returns>Vrací zaokrouhlené číslo.</returns>
        public static double ZaokrouhleniPlatneCislice(double cislo, int pocetPlatnychCislic)
        {
            // A zero or negative digit count is treated as 1.
            if (pocetPlatnychCislic <= 0)
                pocetPlatnychCislic = 1;

            // A negative number is rounded by its magnitude and the sign is then put back.
            if (cislo < 0)
                return -ZaokrouhleniPlatneCislice(-cislo, pocetPlatnychCislic);

            // Formatted with the current culture, with no exponent and no grouping. The decimal
            // comma is then turned into '.' so the splits below work in any locale.
            string strCislo = cislo.ToString(DesetinneCisloFormat).Replace(",", ".");

            string[] ar = strCislo.Split(new string[] { "." }, StringSplitOptions.None);
            // Compares the whole text length, point included: 12.5 (four characters) with 4 digits
            // is returned as is.
            if (strCislo.Length <= pocetPlatnychCislic)
                return cislo;

            string strNuly;
            // Integer case, e.g. 123456 with 3 digits: the tail "0.456" rounds to 0, giving
            // 123000. For 123556 it rounds to 1, giving 123000 + 1000 = 124000. Rounding is to
            // even, so a tail of exactly half (123500) gives 123000.
            if (ar.Length == 1)
            {//bez desetin
                double dHodnota = (int)Math.Round(Global.ToDouble("0." + ar[0].Substring(pocetPlatnychCislic)));
                strNuly = "";
                while (pocetPlatnychCislic + strNuly.Length < ar[0].Length)
                    strNuly += "0";

                return Global.ToDouble(ar[0].Substring(0, pocetPlatnychCislic) + strNuly) +
                       Global.ToDouble(dHodnota + strNuly);
            }


            // The position is counted in the text, so '.' and a leading "0." are included: for
            // "0.0012" the index is 4.
            int iPlatnaCislice = 0;//index prvního platného čísla (1-9)
            for (int i = 0; i < strCislo.Length; i++)
            {
                if (strCislo[i] >= '1' && strCislo[i] <= '9')
                {
                    iPlatnaCislice = i;
                    break;
                }
            }

            // The whole kept range lies left of the point. For 12345.67 with 3 digits, the tail
            // "45" + "67" gives 0.4567, which rounds to 0, so the result is 12300.
            if (iPlatnaCislice + pocetPlatnychCislic <= ar[0].Length)
            {//desetiná čárka je za pozicí, která ukazuje na poslední platný cifry
                double dHodnota = (int)Math.Round(Global.ToDouble("0." + ar[0].Substring(iPlatnaCislice + pocetPlatnychCislic) + ar[1]));
                strNuly = "";
                while (pocetPlatnychCislic + strNuly.Length < ar[0].Length)
                    strNuly += "0";

                return Global.ToDouble(ar[0].Substring(0, pocetPlatnychCislic) + strNuly) +
                       Global.ToDouble(dHodnota + strNuly);
            }

            // There is nothing past the last significant digit. 0.012 with 3 digits is returned
            // unchanged.
            if (strCislo.Length <= iPlatnaCislice + pocetPlatnychCislic)
                return cislo;

            string strCastCisla = "";
            string strZbyvajiciCastCisla = "";
            // The kept range crosses the point, so the prefix takes one more character for the
            // '.'. For 123.456 with 4 digits it keeps "123.4", and the tail "56" rounds to 1.
            if (iPlatnaCislice < ar[0].Length)
            {//desetiná čárka je až za pozicí, která ukazuje na poslední platný cifry
                strCastCisla = strCislo.Substring(0, iPlatnaCislice + pocetPlatnychCislic + 1);
                strZbyvajiciCastCisla = strCislo.Substring(iPlatnaCislice + pocetPlatnychCislic + 1);
            }
            else
            {
                // The value starts after the point. For 0.0012545 with 2 digits it keeps "0.0012",
                // and the tail "545" rounds to 1.
                strCastCisla = strCislo.Substring(0, iPlatnaCislice + pocetPlatnychCislic);
                strZbyvajiciCastCisla = strCislo.Substring(iPlatnaCislice + pocetPlatnychCislic);
            }

            double dDesetinnaCastPozice = (int)Math.Round(Global.ToDouble("0." + strZbyvajiciCastCisla));
            // The carry is scaled by one tenth per kept decimal. "123.4" makes it 0.1, giving
            // 123.5; "0.0012" makes it 0.0001, giving 0.0013.
            for (int i = 0; i < strCastCisla.Length - strCastCisla.IndexOf(".") - 1; i++)
                dDesetinnaCastPozice = dDesetinnaCastPozice / 10;

            return Global.ToDouble(strCastCisla) + dDesetinnaCastPozice;
        }

        /// <summary>
        /// Vrací hladiny pro DXF soubory.
        /// DXF:
        /// 1. text identifikátoru
        /// 2. číslo
        /// 3. barva hladiny
        /// 4. DashStyle line
        /// 5. visible line hladiny - 0 nebo 1
        /// 6. visible plocha hladiny
        /// </summary>
        public static bool OtevriSouborHladinDxf(string cestaSouboru, ref ArrayList poleHladin)
        {
            // Returns false only for a missing file; a file with no usable line still gives true.
            // Read errors propagate. Layers are appended to poleHladin, which must already exist
            // and is not cleared.
            if (!File.Exists(cestaSouboru))
                return false;

            // Read as Windows code page 1250, not UTF-8.
            System.Text.Encoding encoding = System.Text.Encoding.GetEncoding(1250);

            using (StreamReader sr = new StreamReader(cestaSouboru, encoding))
            {
                string strRadek = "";
                string strOddelovac = "\t";
                string strId = "";
                string strCisloHladiny = "";
                string strBarva = "";
                string strLineStyle = "";
                string bLineVisible = "";
                string bPlochaVisible = "";
                int iPozice1 = 0;
                int iPozice2 = 0;
                int iPozice3 = 0;
                int iPozice4 = 0;
                int iPozice5 = 0;

                int iHladina = 0;
                Color cLine = Color.Black;
                System.Drawing.Drawing2D.DashStyle dsLineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                bool bLineVis = true;
                bool bPlochaVis = true;

                // Each line needs six tab-separated fields: id, layer number, colour as a signed
                // 32-bit ARGB integer, DashStyle name, line visible and fill visible. Lines with
                // fewer fields are skipped silently. Tabs after the fifth field become part of the
                // last one.
                while ((strRadek = sr.ReadLine()) != null)
                {
                    iPozice1 = strRadek.IndexOf(strOddelovac, 0);
                    if (iPozice1 != -1)
                    {
                        strId = strRadek.Substring(0, iPozice1);
                        iPozice2 = strRadek.IndexOf(strOddelovac, iPozice1 + 1);
                        if (iPozice2 != -1)
                        {
                            strCisloHladiny = strRadek.Substring(iPozice1 + 1, iPozice2 - iPozice1 - 1);
                            iPozice3 = strRadek.IndexOf(strOddelovac, iPozice2 + 1);
                            if (iPozice3 != -1)
                            {
                                strBarva = strRadek.Substring(iPozice2 + 1, iPozice3 - iPozice2 - 1);
                                iPozice4 = strRadek.IndexOf(strOddelovac, iPozice3 + 1);
                                if (iPozice4 != -1)
                                {
                                    strLineStyle = strRadek.Substring(iPozice3 + 1, iPozice4 - iPozice3 - 1);
                                    iPozice5 = strRadek.IndexOf(strOddelovac, iPozice4 + 1);
                                    if (iPozice5 != -1)
                                    {
                                        bLineVisible = strRadek.Substring(iPozice4 + 1, iPozice5 - iPozice4 - 1);
                                        bPlochaVisible = strRadek.Substring(iPozice5 + 1, strRadek.Length - iPozice5 - 1);
                                        // A layer number or colour that is not an integer skips
                                        // the whole line.
                                        try
                                        {
                                            iHladina = Convert.ToInt32(strCisloHladiny);
                                            // e.g. -16777216 is 0xFF000000, opaque black.
                                            cLine = Color.FromArgb(Convert.ToInt32(strBarva));

                                            // Reset for each line. Names are compared
                                            // case-sensitively with the enum names, so anything
                                            // else, including "Custom", gives Solid.
                                            dsLineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                                            if (strLineStyle == System.Drawing.Drawing2D.DashStyle.Dot.ToString())
                                                dsLineStyle = System.Drawing.Drawing2D.DashStyle.Dot;
                                            else if (strLineStyle == System.Drawing.Drawing2D.DashStyle.DashDotDot.ToString())
                                                dsLineStyle = System.Drawing.Drawing2D.DashStyle.DashDotDot;
                                            else if (strLineStyle == System.Drawing.Drawing2D.DashStyle.DashDot.ToString())
                                                dsLineStyle = System.Drawing.Drawing2D.DashStyle.DashDot;
                                            else if (strLineStyle == System.Drawing.Drawing2D.DashStyle.Dash.ToString())
                                                dsLineStyle = System.Drawing.Drawing2D.DashStyle.Dash;

                                            // Only the exact text "0" hides; empty text, "false"
                                            // or any other value means visible.
                                            if (bLineVisible == "0")
                                                bLineVis = false;
                                            else
                                                bLineVis = true;

                                            if (bPlochaVisible == "0")
                                                bPlochaVis = false;
                                            else
                                                bPlochaVis = true;
                                        }
                                        catch
                                        {
                                            continue;
                                        }

                                        jsHladina hladina = new jsHladina(strId, iHladina, cLine, dsLineStyle, bLineVis, bPlochaVis);
                                        poleHladin.Add(hladina);
                                    }
                                }
                            }
                        }
                    }
                }

                sr.Close();
            }

            return true;
        }

        /// <summary>
        /// Zaokrouhlení v zadaném formátu bez nepřesnosti.
        /// </summary>
        /// <param name="s">Zadané číslo.</param>
        /// <param name="pocetMist">Počet desetinných míst.</param>
        /// <returns>Zaokrouhlené číslo.</returns>
        public static string DXFSouradniceFormat(double s, int pocetMist = 8)
        {
            // Rounded to even, formatted with the current culture, then the decimal comma is
            // turned into '.': 1.234567891 gives "1.23456789". pocetMist must be 0–15 or
            // Math.Round throws. Very large magnitudes can come out in exponent form.
            return Math.Round(s, pocetMist).ToString().Replace(",", ".");
        }

        /// <summary>
        /// Speciální formátování hodnoty barvy v DXF.
        /// </summary>
        /// <param name="color">Hodnota barvy.</param>
        /// <returns>Převedená hodnota barvy na text.</returns>
        public static string DXFBarvaFormat(Color color)
        {
            return "256";
        }

        /// <summary>
        /// Sestavit barvu ze zadaného textu se 3 byte hodnotami RGB oddělené čárkou.
        /// </summary>
        /// <param name="hodnotaRGB">Zadaný text se 3 byte hodnotami: RGB.</param>
        /// <returns>Zadaná hodnota barvy.</returns>
        public static Color SestavitBarvu(string hodnotaRGB)
        {
            // Falls back to White when the text has fewer than three parts.
            return SestavitBarvu(hodnotaRGB, Color.White);
        }

        /// <summary>
        /// Sestavit barvu ze zadaného textu se 3 byte hodnotami RGB oddělené čárkou.
        /// </summary>
        /// <param name="hodnotaRGB">Zadaný text se 3 byte hodnotami: RGB.</param>
        /// <param name="colorDefault">Defaultní hodnota barvy, pokud při načítání barvy nastanou potíže.</param>
        /// <returns>Zadaná hodnota barvy.</returns>
        public static Color SestavitBarvu(string hodnotaRGB, Color colorDefault)
        {
            // Comma-separated, unlike the ';' that BarvaToStr writes. Fewer than three parts give
            // colorDefault; extra parts are ignored.
            string[] arHodnoty = hodnotaRGB.Split(new char[] { ',' });
            if (arHodnoty.Length < 3)
                return colorDefault;

            // Each part goes through ToByte, so "300" or text becomes 0, not colorDefault:
            // "300,10,10" gives (0,10,10). Spaces around the numbers are accepted.
            byte iCR = Global.ToByte(arHodnoty[0]);
            byte iCG = Global.ToByte(arHodnoty[1]);
            byte iCB = Global.ToByte(arHodnoty[2]);
            try
            {
                return Color.FromArgb(iCR, iCG, iCB);
            }
            catch { }

            return colorDefault;
        }

        /// <summary>
        /// Formát pro desetinné číslo.
        /// </summary>
        public static string DesetinneCisloFormat = "0.###########################################################################################";

        #endregion
    }
}
