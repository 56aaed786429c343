/*
 * Holds one curve-file reference: a file path plus three Parametr formulas. Their Nazev labels are
 * set here and their values start as true, 1 and 1. VratInfoProUlozeni writes these as
 * tab-separated KEY/value lines between [GRAFSOUBORKRIVEK] and [KONEC_GRAFSOUBORKRIVEK], passing
 * each line through Sifrovani.ZasifrujRetezec. Nacitani rebuilds an object from lines that are
 * already in plain KEY\tvalue form.
 */
using System;
using System.Linq;
using System.Text;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace evriVan
{
    public class GrafSouborKrivek
    {
        public const string UKLADANI_START = "[GRAFSOUBORKRIVEK]";
        public const string UKLADANI_KONEC = "[KONEC_GRAFSOUBORKRIVEK]";

        #region Promenne
        
        string m_cestaSoubor = "";
        Parametr m_podminka = new Parametr(TypParametru.eParametr, "Podmínka platnosti", "true","", false, false);
        Parametr m_parKoefX = new Parametr(TypParametru.eParametr, "Koeficient X", "1", "", false, false);
        Parametr m_parKoefY = new Parametr(TypParametru.eParametr, "Koeficient Y", "1", "", false, false);
        #endregion

        #region Konstruktory

        public GrafSouborKrivek()
        {
        }

        /// <summary>
        /// Stores the given Parametr instances themselves, so this object and the caller share
        /// them. The copy constructor below builds new instances instead.
        /// </summary>
        public GrafSouborKrivek(string cestaSoubor, Parametr podminka, Parametr parKoefX, Parametr parKoefY)
        {
            m_cestaSoubor = cestaSoubor;
            m_podminka = podminka;
            m_parKoefX = parKoefX;
            m_parKoefY = parKoefY;
        }

        /// <summary>
        /// Builds new Parametr instances from the source's ones, so changing the copy's formulas
        /// leaves go untouched. The path string is assigned directly.
        /// </summary>
        public GrafSouborKrivek(GrafSouborKrivek go)
        {
            m_cestaSoubor = go.m_cestaSoubor;
            m_podminka = new Parametr(go.m_podminka);
            m_parKoefX = new Parametr(go.m_parKoefX);
            m_parKoefY = new Parametr(go.m_parKoefY);
        }
        #endregion

        #region Gettery a settery
        
        public string CestaSoubor
        {
            get
            {
                return m_cestaSoubor;
            }
            set
            {
                m_cestaSoubor = value;
            }
        }

        public Parametr Podminka
        {
            get
            {
                return m_podminka;
            }
            set
            {
                m_podminka = value;
            }
        }

        public Parametr ParKoefX
        {
            get
            {
                return m_parKoefX;
            }
            set
            {
                m_parKoefX = value;
            }
        }

        public Parametr ParKoefY
        {
            get
            {
                return m_parKoefY;
            }
            set
            {
                m_parKoefY = value;
            }
        }
        #endregion

        #region Ukladani a nacitani
        /// <summary>
        /// Vraci retezec pro ulozeni grafu
        /// </summary>
        internal string VratInfoProUlozeni()
        {
            StringBuilder sb = new StringBuilder(); /// pro zvyseni vykonu (+- 0.1ms)
            // Each line, markers included, goes through Sifrovani.ZasifrujRetezec separately, with
            // \r\n appended after it. Only the Vzorec of each parameter is saved.
            sb.Append(Sifrovani.ZasifrujRetezec(UKLADANI_START) + "\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "CESTA", '\t', m_cestaSoubor)));
            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "PODMINKAPLATNOST", '\t', m_podminka.Vzorec)));
            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "PAR_KOEFX", '\t', m_parKoefX.Vzorec)));
            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "PAR_KOEFY", '\t', m_parKoefY.Vzorec)));
            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(UKLADANI_KONEC) + "\r\n");
            return sb.ToString();
        }
        /// <summary>
        /// Nacita graf ze souboru
        /// </summary>
        internal static GrafSouborKrivek Nacitani(System.Collections.ArrayList radky)
        {
            // Starts from the parameterless constructor, so a missing key keeps its default: an
            // empty path, condition true and both coefficients 1.
            GrafSouborKrivek objektGraf = new GrafSouborKrivek();
            for (int i = 0; i < radky.Count; i++)
            {
                // Lines that do not split into exactly two parts on a tab are skipped. The key is
                // trimmed but the value is not, unknown keys are ignored, and a repeated key
                // overwrites the earlier value.
                string[] dvojice = string.Concat(radky[i]).Split(new string[] { "\t" }, StringSplitOptions.None);
                if (dvojice.Length == 2)
                {
                    string klic = dvojice[0].Trim();
                    if (klic == "CESTA")
                    {
                        objektGraf.m_cestaSoubor = dvojice[1];
                    }
                    else if (klic == "PODMINKAPLATNOST")
                    {
                        objektGraf.m_podminka.Vzorec = dvojice[1];
                    }
                    else if (klic == "PAR_KOEFX")
                    {
                        objektGraf.m_parKoefX.Vzorec = dvojice[1];
                    }
                    else if (klic == "PAR_KOEFY")
                    {
                        objektGraf.m_parKoefY.Vzorec = dvojice[1];
                    }
                }
            }
            return objektGraf;
        }
        #endregion
    }
}
