/*
 * Holds the settings of one chart object of a GrafTypObjektu kind. Its name, X and Y coordinates,
 * validity condition and label position are Parametr formulas, and its look is a colour, a
 * ZedGraph point symbol, sizes and flags. A second set of m_zeSouboru fields holds a literal name,
 * coordinate arrays and numeric label coordinates for objects that come from a curve file. Two
 * writer/reader pairs turn an object into tab-separated KEY/value lines between [GRAFOBJEKT] and
 * [KONEC_GRAFOBJEKT] and back. VratInfoProUlozeni and Nacitani work on the formula fields, and the
 * writer passes every line through Sifrovani.ZasifrujRetezec; VratInfoProUlozeniDoSouboruKrivek
 * and NacitaniZeSouboruKrivek work on the m_zeSouboru fields in plain text. Point symbols are
 * shown to the user as Czech descriptions through the single map built by
 * VratMapuSymboluDlePopisu.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.Drawing;
using System.Windows.Forms;
using ZedGraph;

namespace evriVan
{
    public class GrafObjekt
    {
        /// <summary>
        /// Marker lines around one object's record. VratInfoProUlozeni writes them through
        /// Sifrovani.ZasifrujRetezec, and VratInfoProUlozeniDoSouboruKrivek writes the same text as
        /// literals.
        /// </summary>
        public const string UKLADANI_START = "[GRAFOBJEKT]";
        public const string UKLADANI_KONEC = "[KONEC_GRAFOBJEKT]";

        #region Promenne

        /// <summary>
        /// Identifier saved and loaded under the ID key. It stays empty until it is set or loaded,
        /// and the curve-file writer never writes it.
        /// </summary>
        string m_ID = "";
        /// <summary>
        /// The Nazev labels of the name, X, Y and condition parameters start empty, and the type
        /// constructor fills them per object kind. Only the Vzorec text of each parameter is saved
        /// and loaded.
        /// </summary>
        Parametr m_parNazev = new Parametr(TypParametru.eParametr, "", "", "", false, false);
        Color m_barva = Color.Blue;
        Color m_znackaBoduBarva = Color.Black;
        Parametr m_parSouradniceX = new Parametr(TypParametru.eParametr, "", "", "", false, false);
        Parametr m_parSouradniceY = new Parametr(TypParametru.eParametr, "", "", "", false, false);
        /// <summary>
        /// ZedGraph point symbol. It is saved by its enum name and shown to the user through the
        /// description map, where SymbolType.None appears as an empty string.
        /// </summary>
        SymbolType m_znackaBodu;
        bool m_bOsaY2;
        /// <summary>
        /// Line thickness starts at 4 and symbol size at 8. Both are saved with a dot as the
        /// decimal separator and read back through Global.ToFloat.
        /// </summary>
        float m_tloustkaCary = 4;
        /// <summary>
        /// The condition formula starts as the text true. It keeps that value when a loaded record
        /// has no PODMINKAPLATNOST line, and records written by VratInfoProUlozeniDoSouboruKrivek
        /// never have one.
        /// </summary>
        Parametr m_podminka = new Parametr(TypParametru.eParametr, "", "true", "", false, false);
        /// <summary>
        /// Object kind chosen at construction. There is no setter, so only the two readers change
        /// it afterwards, from a TYPOBJEKTU line.
        /// </summary>
        GrafTypObjektu m_typObjektu;
        float m_znackaBoduVelikost = 8;
        /// <summary>
        /// Both flags start true. They are saved as 1 or 0, and on loading any text other than 1
        /// turns them false.
        /// </summary>
        bool m_bKrivkaAproximace = true;
        bool m_bSeraditBodyPredKreslenim = true;
        /// <summary>
        /// Label coordinate formulas. Unlike the other Parametr fields, their Nazev texts are set
        /// here and the constructor does not change them.
        /// </summary>
        Parametr m_parPopisekSouradniceX = new Parametr(TypParametru.eParametr, "Popisek v grafu - X", "", "", false, false);
        Parametr m_parPopisekSouradniceY = new Parametr(TypParametru.eParametr, "Popisek v grafu - Y", "", "", false, false);
        PopisekVGrafu m_popisekVGrafuZpusob;

        /// <summary>
        /// The curve-file pair uses these values instead of the formula fields. The arrays start
        /// empty rather than null, and the copy constructor clones them and string.Join reads them
        /// without a null check.
        /// </summary>
        string m_zeSouboruNazev = "";
        double[] m_zeSouboruSouradniceX = new double[0];
        double[] m_zeSouboruSouradniceY = new double[0];
        double m_zeSouboruPopisekSouradniceX = 0;
        double m_zeSouboruPopisekSouradniceY = 0;
        #endregion

        #region Konstruktory

        /// <summary>
        /// Sets the Nazev labels of the name, X, Y and condition parameters to texts that match
        /// grafTypObjektu. For example, GrafTypObjektu.eBod gives the name label Název bodu. A kind
        /// other than the four tested here leaves those labels empty.
        /// </summary>
        public GrafObjekt(GrafTypObjektu grafTypObjektu)
        {
            m_typObjektu = grafTypObjektu;
            if (m_typObjektu == GrafTypObjektu.eKrivka)
            {
                m_parNazev.Nazev = "Název křivky";
                m_parSouradniceX.Nazev = "Souřadnice X křivky";
                m_parSouradniceY.Nazev = "Souřadnice Y křivky";
                m_podminka.Nazev = "Podmínka křivky";
            }
            else if (m_typObjektu == GrafTypObjektu.eBod)
            {
                m_parNazev.Nazev = "Název bodu";
                m_parSouradniceX.Nazev = "Souřadnice X bodu";
                m_parSouradniceY.Nazev = "Souřadnice Y bodu";
                m_podminka.Nazev = "Podmínka bodu";
            }
            else if (m_typObjektu == GrafTypObjektu.eHorizontala)
            {
                m_parNazev.Nazev = "Název horizontály";
                m_parSouradniceX.Nazev = "Souřadnice X horizontály";
                m_parSouradniceY.Nazev = "Souřadnice Y horizontály";
                m_podminka.Nazev = "Podmínka horizontály";
            }
            else if (m_typObjektu == GrafTypObjektu.eVertikala)
            {
                m_parNazev.Nazev = "Název vertikály";
                m_parSouradniceX.Nazev = "Souřadnice X vertikály";
                m_parSouradniceY.Nazev = "Souřadnice Y vertikály";
                m_podminka.Nazev = "Podmínka vertikály";
            }
        }

        /// <summary>
        /// Every Parametr is rebuilt with new Parametr(...) and both coordinate arrays are cloned,
        /// so the copy holds its own instances and editing them does not reach go. Colours, enums,
        /// numbers and strings are assigned directly.
        /// </summary>
        public GrafObjekt(GrafObjekt go)
        {
            m_ID = go.m_ID;
            m_typObjektu = go.m_typObjektu;
            m_parNazev = new Parametr(go.m_parNazev);
            m_barva = go.Barva;
            m_znackaBoduBarva = go.m_znackaBoduBarva;
            m_parSouradniceX = new Parametr(go.m_parSouradniceX);
            m_parSouradniceY = new Parametr(go.m_parSouradniceY);
            m_znackaBodu = go.m_znackaBodu;
            m_bOsaY2 = go.m_bOsaY2;
            m_tloustkaCary = go.m_tloustkaCary;
            m_podminka = new Parametr(go.m_podminka);
            m_znackaBoduVelikost = go.m_znackaBoduVelikost;
            m_bSeraditBodyPredKreslenim = go.m_bSeraditBodyPredKreslenim;
            m_bKrivkaAproximace = go.m_bKrivkaAproximace;
            m_parPopisekSouradniceX = new Parametr(go.m_parPopisekSouradniceX);
            m_parPopisekSouradniceY = new Parametr(go.m_parPopisekSouradniceY);
            m_popisekVGrafuZpusob = go.m_popisekVGrafuZpusob;
            m_zeSouboruNazev = go.m_zeSouboruNazev;
            m_zeSouboruSouradniceX = (double[])go.m_zeSouboruSouradniceX.Clone();
            m_zeSouboruSouradniceY = (double[])go.m_zeSouboruSouradniceY.Clone();
            m_zeSouboruPopisekSouradniceX = go.m_zeSouboruPopisekSouradniceX;
            m_zeSouboruPopisekSouradniceY = go.m_zeSouboruPopisekSouradniceY;
        }
        #endregion

        #region Gettery a settery
        public string ID
        {
            get
            {
                return m_ID;
            }
            set
            {
                m_ID = value;
            }
        }

        /// <summary>
        /// The Parametr setters store the caller's instance itself. Later changes made through
        /// either reference are therefore visible on both sides.
        /// </summary>
        public Parametr ParNazev
        {
            get
            {
                return m_parNazev;
            }
            set
            {
                m_parNazev = value;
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

        public Parametr ParSouradniceX
        {
            get
            {
                return m_parSouradniceX;
            }
            set
            {
                m_parSouradniceX = value;
            }
        }

        public Parametr ParSouradniceY
        {
            get
            {
                return m_parSouradniceY;
            }
            set
            {
                m_parSouradniceY = value;
            }
        }

        public SymbolType ZnackaBodu
        {
            get
            {
                return m_znackaBodu;
            }
            set
            {
                m_znackaBodu = value;
            }
        }
        /// <summary>
        /// Znaci znacky bodu. Pokud je ulozena s None, tak vraci "".
        /// </summary>
        public string ZnackaBoduPopis
        {
            get
            {
                // SymbolType.None has no entry in the map, so it is answered before the search.
                if (m_znackaBodu == SymbolType.None)
                {
                    return "";
                }
                // Reverse search through a map that is rebuilt on every call. SymbolType.Circle
                // returns Kruh. A symbol with no description, such as one loaded from a file by
                // name, falls through to the empty string.
                Dictionary<string, SymbolType> mapaSymbolu = VratMapuSymboluDlePopisu();
                foreach (string klic in mapaSymbolu.Keys)
                {
                    if (mapaSymbolu[klic] == m_znackaBodu)
                    {
                        return klic;
                    }
                }
                return "";
            }
        }

        public Color ZnackaBoduBarva
        {
            get
            {
                return m_znackaBoduBarva;
            }
            set
            {
                m_znackaBoduBarva = value;
            }
        }

        public float ZnackaBoduVelikost
        {
            get
            {
                return m_znackaBoduVelikost;
            }
            set
            {
                m_znackaBoduVelikost = value;
            }
        }

        public bool OsaY2
        {
            get
            {
                return m_bOsaY2;
            }
            set
            {
                m_bOsaY2 = value;
            }
        }

        public float TloustkaCary
        {
            get
            {
                return m_tloustkaCary;
            }
            set
            {
                m_tloustkaCary = value;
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

        /// <summary>
        /// There is no setter, so the value set by the constructor changes only when Nacitani or
        /// NacitaniZeSouboruKrivek reads a TYPOBJEKTU line.
        /// </summary>
        public GrafTypObjektu TypObjektu
        {
            get
            {
                return m_typObjektu;
            }
        }

        public bool bKrivkaAproximace
        {
            get
            {
                return m_bKrivkaAproximace;
            }
            set
            {
                m_bKrivkaAproximace = value;
            }
        }

        public PopisekVGrafu PopisekVGrafuZpusob
        {
            get
            {
                return m_popisekVGrafuZpusob;
            }
            set
            {
                m_popisekVGrafuZpusob = value;
            }
        }

        public string PopisekVGrafuZpusobStr
        {
            get
            {
                // Text form of the label mode from VratPopisekVGrafuZpusob. Any mode other than
                // eLegenda and eGraf gives an empty string.
                return VratPopisekVGrafuZpusob(m_popisekVGrafuZpusob);
            }
        }
        /// <summary>
        /// Vraci popisek - zpusob pro GRAF/LEGENDA
        /// </summary>
        public static string VratPopisekVGrafuZpusob(PopisekVGrafu popisek)
        {
            // These two texts are the only ones NastavitPopisekVGrafu maps back to a mode, so a
            // round trip keeps eGraf and eLegenda and turns every other mode into eZadny.
            if (popisek == PopisekVGrafu.eLegenda)
            {
                return "Legenda";
            }
            else if (popisek == PopisekVGrafu.eGraf)
            {
                return "Graf";
            }
            else
            {
                return "";
            }
        }

        public Parametr ParPopisekSouradniceX
        {
            get
            {
                return m_parPopisekSouradniceX;
            }
            set
            {
                m_parPopisekSouradniceX = value;
            }
        }

        public Parametr ParPopisekSouradniceY
        {
            get
            {
                return m_parPopisekSouradniceY;
            }
            set
            {
                m_parPopisekSouradniceY = value;
            }
        }

        public bool bSeraditBodyPredKreslenim
        {
            get
            {
                return m_bSeraditBodyPredKreslenim;
            }
            set
            {
                m_bSeraditBodyPredKreslenim = value;
            }
        }
        #endregion

        #region Funkce
        /// <summary>
        /// Podle zadaného symbolu najde mapovaný typ značky a nastaví
        /// </summary>
        public void NastavitZnakuBodu(string symbolPopis)
        {
            // The lookup is an exact, case-sensitive key match on a freshly built map. Hvězda
            // gives SymbolType.Star, but hvězda or a spelling without diacritics finds no key.
            Dictionary<string, SymbolType> mapaSymbolu = VratMapuSymboluDlePopisu();
            if (mapaSymbolu.ContainsKey(symbolPopis))
            {
                m_znackaBodu = mapaSymbolu[symbolPopis];
            }
            else
            {
                /// Pokud není nalezen nastavíme žádný
                m_znackaBodu = SymbolType.None;
            }
        }

        public static List<string> VratSeznamSymboluPopisy()
        {
            // Copies the map's keys: the eight texts that NastavitZnakuBodu accepts and
            // ZnackaBoduPopis can return.
            List<string> seznam = new List<string>(VratMapuSymboluDlePopisu().Keys);
            return seznam;
        }
        /// <summary>
        /// Nastavi popisek v grafu, podle typu
        /// LEGENDA, GRAF
        /// </summary>
        public void NastavitPopisekVGrafu(string popisekGraf)
        {
            // Compares against the texts from VratPopisekVGrafuZpusob, so both methods use the
            // same strings. Only exact Graf and Legenda match; any other input, empty included,
            // sets eZadny.
            if (popisekGraf == VratPopisekVGrafuZpusob(PopisekVGrafu.eGraf))
            {
                m_popisekVGrafuZpusob = PopisekVGrafu.eGraf;
            }
            else if (popisekGraf == VratPopisekVGrafuZpusob(PopisekVGrafu.eLegenda))
            {
                m_popisekVGrafuZpusob = PopisekVGrafu.eLegenda;
            }
            else
            {
                m_popisekVGrafuZpusob = PopisekVGrafu.eZadny;
            }
        }
        /// <summary>
        /// Mapuje symboly popis z prace se soubonrem na ZedGraph SymboTypes
        /// </summary>
        public static Dictionary<string, SymbolType> VratMapuSymboluDlePopisu()
        {
            // Builds a new dictionary on each call, so a caller may change the result without
            // affecting later calls. Each of the eight descriptions maps to a different
            // SymbolType, so the reverse search in ZnackaBoduPopis finds at most one key.
            Dictionary<string, SymbolType> mapaSymbolu = new Dictionary<string, SymbolType>();
            mapaSymbolu["Kruh"] = SymbolType.Circle;
            mapaSymbolu["Diamant"] = SymbolType.Diamond;
            mapaSymbolu["Plus"] = SymbolType.Plus;
            mapaSymbolu["Čtverec"] = SymbolType.Square;
            mapaSymbolu["Trojúhelník"] = SymbolType.Triangle;
            mapaSymbolu["Kříž"] = SymbolType.XCross;
            mapaSymbolu["Hvězda"] = SymbolType.Star;
            mapaSymbolu["Trojúhelník obrácený"] = SymbolType.TriangleDown;
            return mapaSymbolu;
        }
        #endregion

        #region Pro zpusob ze souboru krivek

        /// <summary>
        /// Nazev objektu ze souboru krivek
        /// </summary>
        public string ZeSouboruNazev
        {
            get
            {
                return m_zeSouboruNazev;
            }
            set
            {
                m_zeSouboruNazev = value;
            }
        }

        /// <summary>
        /// Seznam hodnot ze souboru krivek pro osu X
        /// </summary>
        public double[] ZeSouboruSouradniceX
        {
            get
            {
                return m_zeSouboruSouradniceX;
            }
            set
            {
                m_zeSouboruSouradniceX = value;
            }
        }

        /// <summary>
        /// Seznam hodnot ze souboru krivek pro osu Y
        /// </summary>
        public double[] ZeSouboruSouradniceY
        {
            get
            {
                return m_zeSouboruSouradniceY;
            }
            set
            {
                m_zeSouboruSouradniceY = value;
            }
        }
        /// <summary>
        /// Popisek vstup X
        /// </summary>
        public double ZeSouboruPopisekSouradniceX
        {
            get
            {
                return m_zeSouboruPopisekSouradniceX;
            }
            set
            {
                m_zeSouboruPopisekSouradniceX = value;
            }
        }

        /// <summary>
        /// Popisek vstup Y
        /// </summary>
        public double ZeSouboruPopisekSouradniceY
        {
            get
            {
                return m_zeSouboruPopisekSouradniceY;
            }
            set
            {
                m_zeSouboruPopisekSouradniceY = value;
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
            // Every line, markers included, goes through Sifrovani.ZasifrujRetezec on its own, and
            // \r\n is appended outside that call. Line breaks therefore separate the transformed
            // lines.
            sb.Append(Sifrovani.ZasifrujRetezec(UKLADANI_START) + "\r\n");
            // Each record line is the key, one tab, then the value. Nacitani splits on that single
            // tab.
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "ID", '\t', m_ID)));
            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "TYPOBJEKTU", '\t', m_typObjektu)));
            sb.Append("\r\n");
            // Only the Vzorec of each Parametr is saved. Its Nazev comes back from the type
            // constructor when the record is loaded.
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "NAZEVVZOREC", '\t', m_parNazev.Vzorec)));
            sb.Append("\r\n");
            // Colours go through Global.BarvaToStr, and Nacitani turns them back with
            // Global.BarvaParsovat.
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "BARVA", '\t', Global.BarvaToStr(m_barva))));
            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "SOURADNICEXVZOREC", '\t', m_parSouradniceX.Vzorec)));
            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "SOURADNICEYVZOREC", '\t', m_parSouradniceY.Vzorec)));
            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "OSAY2", '\t', m_bOsaY2 ? "1" : "0")));
            sb.Append("\r\n");
            // Enums are written by their ToString name and parsed back with Enum.TryParse.
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "ZNACKABODU", '\t', m_znackaBodu.ToString())));
            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "ZNACKABODUBARVA", '\t', Global.BarvaToStr(m_znackaBoduBarva))));
            sb.Append("\r\n");
            // Floats are formatted with the current culture and any comma becomes a dot. For
            // example, 2,5 under a Czech culture is written as 2.5.
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "ZNACKABODUVEL", '\t', m_znackaBoduVelikost.ToString().Replace(",", "."))));
            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "TLOUSTKACARY", '\t', m_tloustkaCary.ToString().Replace(",", "."))));
            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "KRIVKA_APROXIMACE", '\t', m_bKrivkaAproximace ? "1" : "0")));
            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "PODMINKAPLATNOST", '\t', m_podminka.Vzorec)));
            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "SERADITBODY", '\t', m_bSeraditBodyPredKreslenim ? "1" : "0")));
            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "POPISEK_SOURADNICEX", '\t', m_parPopisekSouradniceX.Vzorec)));
            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "POPISEK_SOURADNICEY", '\t', m_parPopisekSouradniceY.Vzorec)));
            sb.Append("\r\n");
            // The readers match each line by its key, so the order of these lines does not matter
            // when loading.
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "POPISEKVGRAFU", '\t', m_popisekVGrafuZpusob.ToString())));
            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(UKLADANI_KONEC) + "\r\n");
            return sb.ToString();
        }

        internal string VratInfoProUlozeniDoSouboruKrivek()
        {
            StringBuilder sb = new StringBuilder(); /// pro zvyseni vykonu (+- 0.1ms)
            // Plain-text variant: nothing goes through Sifrovani, and the marker literals equal
            // UKLADANI_START and UKLADANI_KONEC.
            sb.Append("[GRAFOBJEKT]\r\n");
            // No ID or PODMINKAPLATNOST line is written. NacitaniZeSouboruKrivek therefore leaves
            // the ID empty and the condition at true.
            sb.Append(string.Format("{0}{1}{2}", "TYPOBJEKTU", '\t', m_typObjektu));
            sb.Append("\r\n");
            // The NAZEVVZOREC key carries the literal m_zeSouboruNazev instead of the name
            // formula.
            sb.Append(string.Format("{0}{1}{2}", "NAZEVVZOREC", '\t', m_zeSouboruNazev));
            sb.Append("\r\n");
            sb.Append(string.Format("{0}{1}{2}", "BARVA", '\t', Global.BarvaToStr(m_barva)));
            sb.Append("\r\n");
            // Coordinates are joined with a pipe in array order, so {1, 2.5, 4} gives 1|2.5|4
            // under a dot culture. The reader splits them back into an array of the same length
            // and turns any comma into a dot.
            string souradniceX = string.Join("|", m_zeSouboruSouradniceX);
            sb.Append(string.Format("{0}{1}{2}", "SOURADNICEXVZOREC", '\t', souradniceX));
            sb.Append("\r\n");
            string souradniceY = string.Join("|", m_zeSouboruSouradniceY);
            sb.Append(string.Format("{0}{1}{2}", "SOURADNICEYVZOREC", '\t', souradniceY));
            sb.Append("\r\n");
            sb.Append(string.Format("{0}{1}{2}", "OSAY2", '\t', m_bOsaY2 ? "1" : "0"));
            sb.Append("\r\n");
            sb.Append(string.Format("{0}{1}{2}", "ZNACKABODU", '\t', m_znackaBodu.ToString()));
            sb.Append("\r\n");
            sb.Append(string.Format("{0}{1}{2}", "ZNACKABODUBARVA", '\t', Global.BarvaToStr(m_znackaBoduBarva)));
            sb.Append("\r\n");
            sb.Append(string.Format("{0}{1}{2}", "ZNACKABODUVEL", '\t', m_znackaBoduVelikost.ToString().Replace(",", ".")));
            sb.Append("\r\n");
            sb.Append(string.Format("{0}{1}{2}", "TLOUSTKACARY", '\t', m_tloustkaCary.ToString().Replace(",", ".")));
            sb.Append("\r\n");
            sb.Append(string.Format("{0}{1}{2}", "KRIVKA_APROXIMACE", '\t', m_bKrivkaAproximace ? "1" : "0"));
            sb.Append("\r\n");
            sb.Append(string.Format("{0}{1}{2}", "SERADITBODY", '\t', m_bSeraditBodyPredKreslenim ? "1" : "0"));
            sb.Append("\r\n");
            // Here the label coordinates are plain numbers, written with a dot separator like the
            // float fields.
            sb.Append(string.Format("{0}{1}{2}", "POPISEK_SOURADNICEX", '\t', m_zeSouboruPopisekSouradniceX.ToString().Replace(",", ".")));
            sb.Append("\r\n");
            sb.Append(string.Format("{0}{1}{2}", "POPISEK_SOURADNICEY", '\t', m_zeSouboruPopisekSouradniceY.ToString().Replace(",", ".")));
            sb.Append("\r\n");
            sb.Append(string.Format("{0}{1}{2}", "POPISEKVGRAFU", '\t', m_popisekVGrafuZpusob.ToString()));
            sb.Append("\r\n");
            sb.Append("[KONEC_GRAFOBJEKT]\r\n");
            return sb.ToString();
        }
        /// <summary>
        /// Nacita graf ze souboru
        /// </summary>
        internal static GrafObjekt Nacitani(System.Collections.ArrayList radky, GrafTypObjektu typObjektu)
        {
            // Starts from the type constructor, so the parameter labels and every value without a
            // matching line in radky keep their defaults.
            GrafObjekt objektGraf = new GrafObjekt(typObjektu);
            for (int i = 0; i < radky.Count; i++)
            {
                // string.Concat turns each ArrayList item into text, and a null item becomes
                // empty. A line must split into exactly two parts, so marker lines, blank lines
                // and lines whose value contains another tab are skipped.
                string[] dvojice = string.Concat(radky[i]).Split(new string[] { "\t" }, StringSplitOptions.None);
                if (dvojice.Length == 2)
                {
                    // Only the key is trimmed; the value is used exactly as it stands. Keys are
                    // compared as plain text, so radky must already hold untransformed KEY\tvalue
                    // lines. Unknown keys are ignored, and a repeated key overwrites the earlier
                    // value.
                    string klic = dvojice[0].Trim();
                    if (klic == "ID")
                    {
                        objektGraf.m_ID = dvojice[1];
                    }
                    else if (klic == "NAZEVVZOREC")
                    {
                        objektGraf.m_parNazev.Vzorec = dvojice[1];
                    }
                    else if (klic == "TYPOBJEKTU")
                    {
                        // Overwrites the kind given to the constructor. The parameter labels
                        // already set from that argument stay unchanged.
                        GrafTypObjektu typObjektu1 = GrafTypObjektu.eKrivka;
                        Enum.TryParse<GrafTypObjektu>(dvojice[1], out typObjektu1);
                        objektGraf.m_typObjektu = typObjektu1;
                    }
                    else if (klic == "BARVA")
                    {
                        objektGraf.m_barva = Global.BarvaParsovat(dvojice[1]);
                    }
                    else if (klic == "SOURADNICEXVZOREC")
                    {
                        objektGraf.m_parSouradniceX.Vzorec = dvojice[1];
                    }
                    else if (klic == "SOURADNICEYVZOREC")
                    {
                        objektGraf.m_parSouradniceY.Vzorec = dvojice[1];
                    }
                    else if (klic == "OSAY2")
                    {
                        // Only the exact text 1 gives true; 0, an empty value or anything else
                        // gives false.
                        objektGraf.m_bOsaY2 = dvojice[1] == "1" ? true : false;
                    }
                    else if (klic == "ZNACKABODU")
                    {
                        SymbolType symbol = SymbolType.Square;
                        Enum.TryParse<SymbolType>(dvojice[1], out symbol);
                        objektGraf.ZnackaBodu = symbol;
                    }
                    else if (klic == "ZNACKABODUBARVA")
                    {
                        objektGraf.m_znackaBoduBarva = Global.BarvaParsovat(dvojice[1]);
                    }
                    else if (klic == "ZNACKABODUVEL")
                    {
                        // Global.ToFloat reads back the dot-separated numbers that
                        // VratInfoProUlozeni writes.
                        objektGraf.m_znackaBoduVelikost = Global.ToFloat(dvojice[1]);
                    }
                    else if (klic == "TLOUSTKACARY")
                    {
                        objektGraf.m_tloustkaCary = Global.ToFloat(dvojice[1]);
                    }
                    else if (klic == "PODMINKAPLATNOST")
                    {
                        objektGraf.m_podminka.Vzorec = dvojice[1];
                    }
                    else if (klic == "KRIVKA_APROXIMACE")
                    {
                        objektGraf.m_bKrivkaAproximace = dvojice[1] == "1" ? true : false;
                    }
                    else if (klic == "SERADITBODY")
                    {
                        objektGraf.m_bSeraditBodyPredKreslenim = dvojice[1] == "1" ? true : false;
                    }
                    else if (klic == "POPISEK_SOURADNICEX")
                    {
                        objektGraf.m_parPopisekSouradniceX.Vzorec = dvojice[1];
                    }
                    else if (klic == "POPISEK_SOURADNICEY")
                    {
                        objektGraf.m_parPopisekSouradniceY.Vzorec = dvojice[1];
                    }
                    else if (klic == "POPISEKVGRAFU")
                    {
                        PopisekVGrafu popisekGraf = PopisekVGrafu.eLegenda;
                        Enum.TryParse<PopisekVGrafu>(dvojice[1], out popisekGraf);
                        objektGraf.m_popisekVGrafuZpusob = popisekGraf;
                    }
                }
            }
            return objektGraf;
        }

        /// <summary>
        /// Nacita graf ze souboru krivek
        /// </summary>
        internal static GrafObjekt NacitaniZeSouboruKrivek(System.Collections.ArrayList radky, GrafTypObjektu typObjektu)
        {
            // Follows Nacitani key by key but fills the curve-file fields. NAZEVVZOREC goes to
            // m_zeSouboruNazev, the coordinate keys become double arrays, and the label keys
            // become numbers instead of formulas.
            GrafObjekt objektGraf = new GrafObjekt(typObjektu);
            for (int i = 0; i < radky.Count; i++)
            {
                string[] dvojice = string.Concat(radky[i]).Split(new string[] { "\t" }, StringSplitOptions.None);
                if (dvojice.Length == 2)
                {
                    string klic = dvojice[0].Trim();
                    if (klic == "ID")
                    {
                        objektGraf.m_ID = dvojice[1];
                    }
                    else if (klic == "NAZEVVZOREC")
                    {
                        objektGraf.m_zeSouboruNazev = dvojice[1];
                    }
                    else if (klic == "TYPOBJEKTU")
                    {
                        GrafTypObjektu typObjektu1 = GrafTypObjektu.eKrivka;
                        Enum.TryParse<GrafTypObjektu>(dvojice[1], out typObjektu1);
                        objektGraf.m_typObjektu = typObjektu1;
                    }
                    else if (klic == "BARVA")
                    {
                        objektGraf.m_barva = Global.BarvaParsovat(dvojice[1]);
                    }
                    else if (klic == "SOURADNICEXVZOREC")
                    {
                        // Splits the value on the pipe and converts each piece after replacing
                        // commas with dots. For example, 1|2,5|4 gives {1, 2.5, 4}, and the array
                        // length equals the number of pieces.
                        string[] dvojiceSouradnice = dvojice[1].Split(new char[] { '|' });
                        double[] hodnoty = new double[dvojiceSouradnice.Length];
                        for (int j = 0; j < dvojiceSouradnice.Length; j++)
                        {
                            hodnoty[j] = Global.ToDouble(dvojiceSouradnice[j].Replace(",", "."));
                        }
                        objektGraf.ZeSouboruSouradniceX = hodnoty;
                    }
                    else if (klic == "SOURADNICEYVZOREC")
                    {
                        // The Y list is converted the same way. The X and Y arrays are stored
                        // separately and their lengths are not compared.
                        string[] dvojiceSouradnice = dvojice[1].Split(new char[] { '|' });
                        double[] hodnoty = new double[dvojiceSouradnice.Length];
                        for (int j = 0; j < dvojiceSouradnice.Length; j++)
                        {
                            hodnoty[j] = Global.ToDouble(dvojiceSouradnice[j].Replace(",", "."));
                        }
                        objektGraf.ZeSouboruSouradniceY = hodnoty;
                    }
                    else if (klic == "OSAY2")
                    {
                        objektGraf.m_bOsaY2 = dvojice[1] == "1" ? true : false;
                    }
                    else if (klic == "ZNACKABODU")
                    {
                        SymbolType symbol = SymbolType.Square;
                        Enum.TryParse<SymbolType>(dvojice[1], out symbol);
                        objektGraf.ZnackaBodu = symbol;
                    }
                    else if (klic == "ZNACKABODUBARVA")
                    {
                        objektGraf.m_znackaBoduBarva = Global.BarvaParsovat(dvojice[1]);
                    }
                    else if (klic == "ZNACKABODUVEL")
                    {
                        objektGraf.m_znackaBoduVelikost = Global.ToFloat(dvojice[1]);
                    }
                    else if (klic == "TLOUSTKACARY")
                    {
                        objektGraf.m_tloustkaCary = Global.ToFloat(dvojice[1]);
                    }
                    else if (klic == "PODMINKAPLATNOST")
                    {
                        objektGraf.m_podminka.Vzorec = dvojice[1];
                    }
                    else if (klic == "KRIVKA_APROXIMACE")
                    {
                        objektGraf.m_bKrivkaAproximace = dvojice[1] == "1" ? true : false;
                    }
                    else if (klic == "SERADITBODY")
                    {
                        objektGraf.m_bSeraditBodyPredKreslenim = dvojice[1] == "1" ? true : false;
                    }
                    else if (klic == "POPISEK_SOURADNICEX")
                    {
                        objektGraf.m_zeSouboruPopisekSouradniceX = Global.ToDouble(dvojice[1]);
                    }
                    else if (klic == "POPISEK_SOURADNICEY")
                    {
                        objektGraf.m_zeSouboruPopisekSouradniceY = Global.ToDouble(dvojice[1]);
                    }
                    else if (klic == "POPISEKVGRAFU")
                    {
                        // The mode is read by enum name, as both writers save it.
                        PopisekVGrafu popisekGraf = PopisekVGrafu.eLegenda;
                        Enum.TryParse<PopisekVGrafu>(dvojice[1], out popisekGraf);
                        objektGraf.m_popisekVGrafuZpusob = popisekGraf;
                    }
                }
            }
            return objektGraf;
        }
        #endregion
    }
}
