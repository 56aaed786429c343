/*
 * Holds the settings and contents of one chart that uses ZedGraph types. The settings cover
 * titles, axis, grid, background and legend styling, manual axis ranges, a note and a cursor. The
 * contents are five lists of items: curves, points, vertical lines, horizontal lines and curve
 * sets. Titles, ranges and the note are Parametr formulas, and the Vrat... accessors read back
 * their evaluated Vysledek. VratParametryVsechObjektu hands every formula of the chart and its
 * items to a caller as one list, and NajitVlastnikaParametru maps a formula back to its item.
 * VratInfoProUlozeni writes the chart as tab-separated key/value lines framed by bracketed section
 * markers, each line passed through Sifrovani.ZasifrujRetezec. Nacitani reads such lines back into
 * an existing Graf and delegates item blocks to GrafObjekt and GrafSouborKrivek through
 * VratDataPodsekce.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ZedGraph;
using System.Drawing;
using System.Windows.Forms;


namespace evriVan
{
    /// <summary>
    /// objekt jednoho grafu, ktery se zobrazi v grafickem okne
    /// </summary>
    public class Graf
    {
        /// <summary>
        /// Section markers bracket the chart block and each item list in the saved text. Nacitani
        /// recognises a section only when the trimmed first tab field of a line equals a START
        /// constant. VratDataPodsekce stops at the first line exactly equal to the matching KONEC
        /// constant.
        /// </summary>
        public const string UKLADANI_START = "[GRAF]";
        public const string UKLADANI_KONEC = "[KONEC_GRAF]";

        /// <summary>
        /// Curve section; item blocks found inside it are loaded as GrafTypObjektu.eKrivka.
        /// </summary>
        public const string UKLADANI_KRIVKY_START = "[GRAFKRIVKY]";
        public const string UKLADANI_KRIVKY_KONEC = "[KONEC_GRAFKRIVKY]";

        /// <summary>
        /// Point section; item blocks inside it are loaded as GrafTypObjektu.eBod.
        /// </summary>
        public const string UKLADANI_BODY_START = "[GRAFBODY]";
        public const string UKLADANI_BODY_KONEC = "[KONEC_GRAFBODY]";

        /// <summary>
        /// Vertical line section; item blocks inside it are loaded as GrafTypObjektu.eVertikala.
        /// </summary>
        public const string UKLADANI_VERTIKALY_START = "[GRAF_VERTIKALY]";
        public const string UKLADANI_VERTIKALY_KONEC = "[KONEC_VERTIKALY]";

        /// <summary>
        /// Horizontal line section; item blocks inside it are loaded as
        /// GrafTypObjektu.eHorizontala.
        /// </summary>
        public const string UKLADANI_HORIZONTALY_START = "[GRAF_HORIZONTALY]";
        public const string UKLADANI_HORIZONTALY_KONEC = "[KONEC_HORIZONTALY]";

        /// <summary>
        /// Curve set section; its blocks use [GRAFSOUBORKRIVEK] and [KONEC_GRAFSOUBORKRIVEK]
        /// instead of the [GRAFOBJEKT] pair used by the other four sections.
        /// </summary>
        public const string UKLADANI_SOUBORYKRIVEK_START = "[GRAF_SOUBORYKRIVEK]";
        public const string UKLADANI_SOUBORYKRIVEK_KONEC = "[KONEC_SOUBORYKRIVEK]";

        /// <summary>
        /// The name is saved as JMENO. VratInfoProUlozeni also uses it as the key for the
        /// PORADI_PARAM lookup in the owner's parameters.
        /// </summary>
        private string m_jmeno;
        private string m_komentar;

        /// <summary>
        /// Title formula; the default formula text is a quoted literal. Only Vzorec is written when
        /// saving, so a loaded chart carries formula text but no evaluated result.
        /// </summary>
        private Parametr m_parNazevGrafu = new Parametr(TypParametru.eParametr, "Název grafu", "\"Graf\"");

        private Parametr m_parOsaXNazev = new Parametr(TypParametru.eParametr, "Název osy X", "\"Osa X\"");
        /// <summary>
        /// X axis title colour and axis colour. They are written through Global.BarvaToStr and read
        /// back with Global.BarvaParsovat.
        /// </summary>
        private Color m_osaXBarvaNadpis = Color.Black;
        private Color m_osaXBarva = Color.Gray;

        /// <summary>
        /// The X grid is on by default, with a dash length and a gap length of 4 each. Both lengths
        /// are saved as floats and parsed with Global.ToFloat.
        /// </summary>
        private bool m_osaXMrizka = true;
        private Color m_osaXMrizkaBarva = Color.Gray;
        private float m_osaXMrizkaCarkaDelka = 4;
        private float m_osaXMrizkaMezeraDelka = 4;


        /// <summary>
        /// The Y axis title, colours and grid follow the same pattern and defaults as the X axis.
        /// </summary>
        private Parametr m_parOsaYNazev = new Parametr(TypParametru.eParametr, "Název osy Y", "\"Osa Y\"");
        private Color m_osaYBarvaNadpis = Color.Black;
        private Color m_osaYBarva = Color.Gray;

        private bool m_osaYMrizka = true;
        private Color m_osaYMrizkaBarva = Color.Gray;
        private float m_osaYMrizkaCarkaDelka = 4;
        private float m_osaYMrizkaMezeraDelka = 4;


        /// <summary>
        /// The secondary Y axis is off by default, and so is its grid. Its title, colours and range
        /// formulas are still saved and loaded while it is off.
        /// </summary>
        private bool m_osaY2 = false;

        private bool m_osaY2Mrizka = false;

        private Parametr m_parOsaY2Nazev = new Parametr(TypParametru.eParametr, "Název osy Y2", "\"Osa Y2\"");
        private Color m_osaY2BarvaNadpis = Color.Black;
        private Color m_osaY2Barva = Color.Gray;
        private Color m_osaY2MrizkaBarva = Color.Gray;
        private float m_osaY2MrizkaCarkaDelka = 4;
        private float m_osaY2MrizkaMezeraDelka = 4;



        /// <summary>
        /// Panel background uses two colours plus an integer gradient value, 45 by default. The
        /// plot area and legend background fields below follow the same three-part pattern.
        /// </summary>
        private Color m_pozadiPaneluBarva1 = Color.White;
        private Color m_pozadiPaneluBarva2 = Color.FromArgb(220, 220, 255);
        private int m_pozadiPaneluGradient = 45;

        private Color m_pozadiGrafuBarva1 = Color.White;
        private Color m_pozadiGrafuBarva2 = Color.LightGray;
        private int m_pozadiGrafuGradient = 45;


        /// <summary>
        /// The legend is shown by default at InsideTopRight. InsideTopRight is also the fallback
        /// NastavitPoziciLegendy uses for an unknown description.
        /// </summary>
        private bool m_legenda = true;
        private LegendPos m_legendaPozice = LegendPos.InsideTopRight;
        private Color m_legendaBarvaPozadi1 = Color.White;
        private Color m_legendaBarvaPozadi2 = Color.LightGray;
        private int m_legendaBarvaPozadiGradient = 45;
        private Color m_legendaBarvaText = Color.Black;



        /// <summary>
        /// Item lists, each owned by this chart. Saving writes curves, points, verticals,
        /// horizontals, then curve sets. Loading appends blocks in the order read, so the order
        /// inside each list survives a save and a load.
        /// </summary>
        private List<GrafObjekt> m_krivky = new List<GrafObjekt>();
        private List<GrafObjekt> m_body = new List<GrafObjekt>();
        private List<GrafObjekt> m_vertikaly = new List<GrafObjekt>();
        private List<GrafObjekt> m_horizontaly = new List<GrafObjekt>();
        private List<GrafSouborKrivek> m_souboryKrivek = new List<GrafSouborKrivek>();


        /// <summary>
        /// Mouse cursor. Only Cross, Arrow, Hand and PanNorth survive saving; any other cursor is
        /// written as cross.
        /// </summary>
        private Cursor m_cursor = Cursors.Cross;


        /// <summary>
        /// Manual range switch and bounds for each axis. Defaults are the formulas false and 0, and
        /// only their formula text is saved.
        /// </summary>
        private Parametr m_parOsaXRozsahManualne = new Parametr(TypParametru.eParametr, "Rozsah osy X manuálně", "false");
        private Parametr m_parOsaXRozsahManualneMin = new Parametr(TypParametru.eParametr, "Rozsah osy X manuálně - min", "0");
        private Parametr m_parOsaXRozsahManualneMax = new Parametr(TypParametru.eParametr, "Rozsah osy X manuálně - max", "0");

        private Parametr m_parOsaYRozsahManualne = new Parametr(TypParametru.eParametr, "Rozsah osy Y manuálně", "false");
        private Parametr m_parOsaYRozsahManualneMin = new Parametr(TypParametru.eParametr, "Rozsah osy Y manuálně - min", "0");
        private Parametr m_parOsaYRozsahManualneMax = new Parametr(TypParametru.eParametr, "Rozsah osy Y manuálně - max", "0");

        private Parametr m_parOsaY2RozsahManualne = new Parametr(TypParametru.eParametr, "Rozsah osy Y2 manuálně", "false");
        private Parametr m_parOsaY2RozsahManualneMin = new Parametr(TypParametru.eParametr, "Rozsah osy Y2 manuálně - min", "0");
        private Parametr m_parOsaY2RozsahManualneMax = new Parametr(TypParametru.eParametr, "Rozsah osy Y2 manuálně - max", "0");

        /// <summary>
        /// Note shown below the chart, with an empty formula by default.
        /// </summary>
        private Parametr m_parPoznamka = new Parametr(TypParametru.eParametr, "Poznámka pod grafem", "");


        /// <summary>
        /// Owning Grafy. When it is null, VratInfoProUlozeni skips the PORADI_PARAM line.
        /// </summary>
        private Grafy m_grafy;





        /// <summary>
        /// Creates a chart with every setting at its field default and empty item lists. Name and
        /// comment stay null until they are set or loaded.
        /// </summary>
        public Graf(Grafy grafy)
        {
            m_grafy = grafy;
        }


        /// <summary>
        /// Creates a named chart with a comment. Every other setting keeps its field default.
        /// </summary>
        public Graf(Grafy grafy, string jmeno, string komentar)
        {
            m_grafy = grafy;
            m_jmeno = jmeno;
            m_komentar = komentar;
        }


        /// <summary>
        /// konstruktor pro vytvoreni kopie
        /// </summary>
        /// <param name="kopie"></param>
        public Graf(Grafy grafy, Graf kopie)
        {
            // The owner comes from the argument and not from kopie, so a copy can be placed under
            // a different Grafy.
            m_grafy = grafy;

            m_jmeno = kopie.m_jmeno;
            
            // Each Parametr is duplicated through its copy constructor, so editing a formula on
            // the copy leaves kopie unchanged. Colours, numbers and flags are value types and are
            // assigned directly.
            m_parNazevGrafu = new Parametr(kopie.m_parNazevGrafu);

            m_komentar = kopie.m_komentar;

            m_parOsaXNazev = new Parametr(kopie.m_parOsaXNazev);
            m_osaXBarvaNadpis = kopie.m_osaXBarvaNadpis;
            m_osaXBarva = kopie.m_osaXBarva;

            m_parOsaYNazev = new Parametr(kopie.m_parOsaYNazev);
            m_osaYBarvaNadpis = kopie.m_osaYBarvaNadpis;
            m_osaYBarva = kopie.m_osaYBarva;

            m_osaY2 = kopie.m_osaY2;
            m_parOsaY2Nazev = new Parametr(kopie.m_parOsaY2Nazev);
            m_osaY2BarvaNadpis = kopie.m_osaY2BarvaNadpis;
            m_osaY2Barva = kopie.m_osaY2Barva;


            m_pozadiPaneluBarva1 = kopie.m_pozadiPaneluBarva1;
            m_pozadiPaneluBarva2 = kopie.m_pozadiPaneluBarva2;
            m_pozadiPaneluGradient = kopie.m_pozadiPaneluGradient;

            m_pozadiGrafuBarva1 = kopie.m_pozadiGrafuBarva1;
            m_pozadiGrafuBarva2 = kopie.m_pozadiGrafuBarva2;
            m_pozadiGrafuGradient = kopie.m_pozadiGrafuGradient;


            m_osaXMrizka = kopie.m_osaXMrizka;
            m_osaXMrizkaBarva = kopie.m_osaXMrizkaBarva;
            m_osaXMrizkaCarkaDelka = kopie.m_osaXMrizkaCarkaDelka;
            m_osaXMrizkaMezeraDelka = kopie.m_osaXMrizkaMezeraDelka;

            m_osaYMrizka = kopie.m_osaYMrizka;
            m_osaYMrizkaBarva = kopie.m_osaYMrizkaBarva;
            m_osaYMrizkaCarkaDelka = kopie.m_osaYMrizkaCarkaDelka;
            m_osaYMrizkaMezeraDelka = kopie.m_osaYMrizkaMezeraDelka;

            m_osaY2Mrizka = kopie.m_osaY2Mrizka;
            m_osaY2MrizkaBarva = kopie.m_osaY2MrizkaBarva;
            m_osaY2MrizkaCarkaDelka = kopie.m_osaY2MrizkaCarkaDelka;
            m_osaY2MrizkaMezeraDelka = kopie.m_osaY2MrizkaMezeraDelka;

            m_legenda = kopie.m_legenda;
            m_legendaPozice = kopie.m_legendaPozice;
            m_legendaBarvaPozadi1 = kopie.m_legendaBarvaPozadi1;
            m_legendaBarvaPozadi2 = kopie.m_legendaBarvaPozadi2;
            m_legendaBarvaPozadiGradient = kopie.m_legendaBarvaPozadiGradient;
            m_legendaBarvaText = kopie.m_legendaBarvaText;

            // The Cursor instance is shared with kopie rather than duplicated.
            m_cursor = kopie.m_cursor;

            // Items are duplicated one by one through the GrafObjekt and GrafSouborKrivek copy
            // constructors, in their original order. The target lists start empty from the field
            // initialisers, so nothing is doubled.
            foreach (GrafObjekt kr in kopie.Krivky)
            {
                m_krivky.Add(new GrafObjekt(kr));
            }
            foreach (GrafObjekt bod in kopie.Body)
            {
                m_body.Add(new GrafObjekt(bod));
            }
            foreach (GrafObjekt hor in kopie.Horizontaly)
            {
                m_horizontaly.Add(new GrafObjekt(hor));
            }
            foreach (GrafObjekt ver in kopie.Vertikaly)
            {
                m_vertikaly.Add(new GrafObjekt(ver));
            }
            foreach (GrafSouborKrivek souborKrivek in kopie.SouboryKrivek)
            {
                m_souboryKrivek.Add(new GrafSouborKrivek(souborKrivek));
            }


            // Range and note formulas are duplicated the same way as the titles, so the copy's
            // ranges can be edited independently.
            m_parOsaXRozsahManualne = new Parametr(kopie.m_parOsaXRozsahManualne);

            m_parOsaXRozsahManualneMin = new Parametr(kopie.m_parOsaXRozsahManualneMin);

            m_parOsaXRozsahManualneMax = new Parametr(kopie.m_parOsaXRozsahManualneMax);


            m_parOsaYRozsahManualne = new Parametr(kopie.m_parOsaYRozsahManualne);

            m_parOsaYRozsahManualneMin = new Parametr(kopie.m_parOsaYRozsahManualneMin);

            m_parOsaYRozsahManualneMax = new Parametr(kopie.m_parOsaYRozsahManualneMax);


            m_parOsaY2RozsahManualne = new Parametr(kopie.m_parOsaY2RozsahManualne);

            m_parOsaY2RozsahManualneMin = new Parametr(kopie.m_parOsaY2RozsahManualneMin);

            m_parOsaY2RozsahManualneMax = new Parametr(kopie.m_parOsaY2RozsahManualneMax);

            m_parPoznamka = new Parametr(kopie.m_parPoznamka);


        }


        /// <summary>
        /// Sets the legend position from one of the descriptions in VratMapuPozicLegendy. The
        /// lookup is exact and case-sensitive, so any other string falls back to InsideTopRight,
        /// including one with a trailing space. A null argument makes ContainsKey throw
        /// ArgumentNullException.
        /// </summary>
        public void NastavitPoziciLegendy(string legendaPozPopis)
        {
            Dictionary<string, LegendPos> pp = Graf.VratMapuPozicLegendy();

            if (pp.ContainsKey(legendaPozPopis))
            {
                m_legendaPozice = pp[legendaPozPopis];
                return;
            }

            m_legendaPozice = LegendPos.InsideTopRight;
        }


        /// <summary>
        /// Reverse lookup: scans the map for the description whose value equals the current
        /// position. For example, InsideTopRight yields the description mapped to it. If no entry
        /// matches, the first entry of VratSeznamPozicLegendy is returned instead.
        /// </summary>
        public string VratPoziciLegendyPopis()
        {
            Dictionary<string, LegendPos> pp = Graf.VratMapuPozicLegendy();

            foreach (string koment in pp.Keys)
            {
                if (m_legendaPozice == pp[koment])
                    return koment;
            }

            return Graf.VratSeznamPozicLegendy()[0];
        }



        /// <summary>
        /// Returns the descriptions in the map's key order, as a new list on each call, for use as
        /// the choices of a selection.
        /// </summary>
        public static List<string> VratSeznamPozicLegendy()
        {
            Dictionary<string, LegendPos> pp = Graf.VratMapuPozicLegendy();
            List<string> vrat = new List<string>(pp.Keys);
            return vrat;
        }


        /// <summary>
        /// Builds a new map on every call, so callers may change the returned dictionary freely.
        /// The map has 13 descriptions, each tied to a different LegendPos value, so the reverse
        /// lookup finds at most one key. Saving stores the enum name, not the description, so
        /// renaming a description here leaves saved charts readable.
        /// </summary>
        public static Dictionary<string, LegendPos> VratMapuPozicLegendy()
        {
            Dictionary<string, LegendPos> vrat = new Dictionary<string, LegendPos>();

            vrat["Vlevo"] = LegendPos.Left;
            vrat["Nahoře"] = LegendPos.Top;
            vrat["Nahoře ve středu"] = LegendPos.TopCenter;
            vrat["Nahoře úplně vlevo"] = LegendPos.TopFlushLeft;
            vrat["Vpravo"] = LegendPos.Right;
            vrat["Dole"] = LegendPos.Bottom;
            vrat["Dole ve středu"] = LegendPos.BottomCenter;
            vrat["Dole úplně vlevo"] = LegendPos.BottomFlushLeft;

            vrat["Uvnitř dole vlevo"] = LegendPos.InsideBotLeft;
            vrat["Uvnitř dole vpravo"] = LegendPos.InsideBotRight;
            vrat["Uvnitř nahoře vlevo"] = LegendPos.InsideTopLeft;
            vrat["Uvnitř nahoře vpravo"] = LegendPos.InsideTopRight;
            vrat["Úplně vlevo nahoře"] = LegendPos.Float;

            return vrat;
        }


        /// <summary>
        /// Writes the chart as CRLF-terminated lines. The order is: START marker, optional
        /// PORADI_PARAM, one KEY-tab-value line per setting, the five item sections, END marker.
        /// Every line, markers included, goes through Sifrovani.ZasifrujRetezec before its line
        /// break is appended, so the break stays outside that call. Nacitani accepts keys in any
        /// order, but a value containing a tab would split into more than two fields and be skipped
        /// there.
        /// </summary>
        internal string VratInfoProUlozeni()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append(Sifrovani.ZasifrujRetezec(UKLADANI_START) + "\r\n");

            if (m_grafy != null)
            {
                // Index of the parameter named like this chart in the owner's parameter list.
                // Nacitani hands this number back to its caller, or -1 when the line is absent.
                int poradi = m_grafy.Uzel.Parametry.VratitIndexParametru(m_jmeno);
                sb.Append(Sifrovani.ZasifrujRetezec("PORADI_PARAM\t" + poradi) + "\r\n");
            }

            // string.Format writes a null name or comment as an empty value, which loads back as
            // an empty string rather than null.
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "JMENO", "\t", m_jmeno)));
            sb.Append("\r\n");

            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "KOMENTAR", "\t", m_komentar)));
            sb.Append("\r\n");

            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "NAZEV_VZOREC", "\t", m_parNazevGrafu.Vzorec)));
            sb.Append("\r\n");



            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "OSAX_NAZEVVZOREC", "\t", m_parOsaXNazev.Vzorec)));
            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "OSAX_BARVANADPIS", "\t", Global.BarvaToStr(m_osaXBarvaNadpis))));
            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "OSAX_BARVA", "\t", Global.BarvaToStr(m_osaXBarva))));
            sb.Append("\r\n");

            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "OSAY_NAZEVVZOREC", "\t", m_parOsaYNazev.Vzorec)));
            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "OSAY_BARVANADPIS", "\t", Global.BarvaToStr(m_osaYBarvaNadpis))));
            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "OSAY_BARVA", "\t", Global.BarvaToStr(m_osaYBarva))));
            sb.Append("\r\n");

            // Flags are written as 1 or 0. The loader treats only the exact text 1 as true, so any
            // other value reads as false.
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "OSAY2", "\t", (m_osaY2 ? "1" : "0"))));
            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "OSAY2_NAZEVVZOREC", "\t", m_parOsaY2Nazev.Vzorec)));
            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "OSAY2_BARVANADPIS", "\t", Global.BarvaToStr(m_osaY2BarvaNadpis))));
            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "OSAY2_BARVA", "\t", Global.BarvaToStr(m_osaY2Barva))));
            sb.Append("\r\n");



            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "BARVAPOZADI_BARVA1", "\t", Global.BarvaToStr(m_pozadiPaneluBarva1))));
            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "BARVAPOZADI_BARVA2", "\t", Global.BarvaToStr(m_pozadiPaneluBarva2))));
            sb.Append("\r\n");
            // Gradient integers use default formatting and are read back with Global.ToInt.
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "BARVAPOZADI_GRADIENT", "\t", m_pozadiPaneluGradient)));
            sb.Append("\r\n");

            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "BARVAGRAFU_BARVA1", "\t", Global.BarvaToStr(m_pozadiGrafuBarva1))));
            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "BARVAGRAFU_BARVA2", "\t", Global.BarvaToStr(m_pozadiGrafuBarva2))));
            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "BARVAGRAFU_GRADIENT", "\t", m_pozadiGrafuGradient)));
            sb.Append("\r\n");



            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "OSAX_MRIZKA", "\t", (m_osaXMrizka ? "1" : "0"))));
            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "OSAX_MRIZKABRAVKA", "\t", Global.BarvaToStr(m_osaXMrizkaBarva))));
            sb.Append("\r\n");
            // Floats pass through string.Format with the current culture, so a length of 4.5 may
            // be written with a decimal comma under some cultures. Global.ToFloat receives
            // whatever form was written.
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "OSAX_MRIZKACARKA", "\t", m_osaXMrizkaCarkaDelka)));
            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "OSAX_MRIZKAMEZERA", "\t", m_osaXMrizkaMezeraDelka)));
            sb.Append("\r\n");

            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "OSAY_MRIZKA", "\t", (m_osaYMrizka ? "1" : "0"))));
            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "OSAY_MRIZKABRAVKA", "\t", Global.BarvaToStr(m_osaYMrizkaBarva))));
            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "OSAY_MRIZKACARKA", "\t", m_osaYMrizkaCarkaDelka)));
            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "OSAY_MRIZKAMEZERA", "\t", m_osaYMrizkaMezeraDelka)));
            sb.Append("\r\n");

            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "OSAY2_MRIZKA", "\t", (m_osaY2Mrizka ? "1" : "0"))));
            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "OSAY2_MRIZKABRAVKA", "\t", Global.BarvaToStr(m_osaY2MrizkaBarva))));
            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "OSAY2_MRIZKACARKA", "\t", m_osaY2MrizkaCarkaDelka)));
            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "OSAY2_MRIZKAMEZERA", "\t", m_osaY2MrizkaMezeraDelka)));
            sb.Append("\r\n");

            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "LEGENDA", "\t", (m_legenda ? "1" : "0"))));
            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "LEGENDA_BARVAPOZADI1", "\t", Global.BarvaToStr(m_legendaBarvaPozadi1))));
            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "LEGENDA_BARVAPOZADI2", "\t", Global.BarvaToStr(m_legendaBarvaPozadi2))));
            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "LEGENDA_GRADIENT", "\t", m_legendaBarvaPozadiGradient)));
            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "LEGENDA_BARVATEXT", "\t", Global.BarvaToStr(m_legendaBarvaText))));
            sb.Append("\r\n");
            // The enum is written by member name, for example InsideTopRight, not by its
            // description. Nacitani parses it back with Enum.TryParse.
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "LEGENDA_POZICE", "\t", m_legendaPozice)));
            sb.Append("\r\n");



            // Range switches, bounds and the note are saved as formula text only, in the same
            // KEY-tab-value form.
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "OSAX_ROZSAH_VZOREC", "\t", m_parOsaXRozsahManualne.Vzorec)));
            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "OSAX_ROZSAHMIN_VZOREC", "\t", m_parOsaXRozsahManualneMin.Vzorec)));
            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "OSAX_ROZSAHMAX_VZOREC", "\t", m_parOsaXRozsahManualneMax.Vzorec)));
            sb.Append("\r\n");

            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "OSAY_ROZSAH_VZOREC", "\t", m_parOsaYRozsahManualne.Vzorec)));
            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "OSAY_ROZSAHMIN_VZOREC", "\t", m_parOsaYRozsahManualneMin.Vzorec)));
            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "OSAY_ROZSAHMAX_VZOREC", "\t", m_parOsaYRozsahManualneMax.Vzorec)));
            sb.Append("\r\n");

            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "OSAY2_ROZSAH_VZOREC", "\t", m_parOsaY2RozsahManualne.Vzorec)));
            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "OSAY2_ROZSAHMIN_VZOREC", "\t", m_parOsaY2RozsahManualneMin.Vzorec)));
            sb.Append("\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "OSAY2_ROZSAHMAX_VZOREC", "\t", m_parOsaY2RozsahManualneMax.Vzorec)));
            sb.Append("\r\n");

            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "POZNAMKA_VZOREC", "\t", m_parPoznamka.Vzorec)));
            sb.Append("\r\n");


            // Cursors are compared against the Cursors static properties. Anything not matched
            // keeps the cross value, and the loader maps cross and unknown names to Cursors.Cross.
            string curs = "cross";
            if (m_cursor == Cursors.Arrow)
                curs = "arrow";
            else if (m_cursor == Cursors.Hand)
                curs = "hand";
            else if (m_cursor == Cursors.PanNorth)
                curs = "pannorth";
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "CURSOR", "\t", curs)));
            sb.Append("\r\n");

            // Each section writes its start marker, then every item's own saved text in list
            // order, then its end marker. An empty list still writes both markers.
            sb.Append(Sifrovani.ZasifrujRetezec(UKLADANI_KRIVKY_START) + "\r\n");
            foreach (GrafObjekt gf in m_krivky)
            {
                sb.Append(gf.VratInfoProUlozeni());
            }
            sb.Append(Sifrovani.ZasifrujRetezec(UKLADANI_KRIVKY_KONEC) + "\r\n");


            sb.Append(Sifrovani.ZasifrujRetezec(UKLADANI_BODY_START) + "\r\n");
            foreach (GrafObjekt gf in m_body)
            {
                sb.Append(gf.VratInfoProUlozeni());
            }
            sb.Append(Sifrovani.ZasifrujRetezec(UKLADANI_BODY_KONEC) + "\r\n");

            sb.Append(Sifrovani.ZasifrujRetezec(UKLADANI_VERTIKALY_START) + "\r\n");
            foreach (GrafObjekt gf in m_vertikaly)
            {
                sb.Append(gf.VratInfoProUlozeni());
            }
            sb.Append(Sifrovani.ZasifrujRetezec(UKLADANI_VERTIKALY_KONEC) + "\r\n");

            sb.Append(Sifrovani.ZasifrujRetezec(UKLADANI_HORIZONTALY_START) + "\r\n");
            foreach (GrafObjekt gf in m_horizontaly)
            {
                sb.Append(gf.VratInfoProUlozeni());
            }
            sb.Append(Sifrovani.ZasifrujRetezec(UKLADANI_HORIZONTALY_KONEC) + "\r\n");

            sb.Append(Sifrovani.ZasifrujRetezec(UKLADANI_SOUBORYKRIVEK_START) + "\r\n");
            foreach (GrafSouborKrivek gsk in m_souboryKrivek)
            {
                sb.Append(gsk.VratInfoProUlozeni());
            }
            sb.Append(Sifrovani.ZasifrujRetezec(UKLADANI_SOUBORYKRIVEK_KONEC) + "\r\n");







            // The closing marker ends the chart block.
            sb.Append(Sifrovani.ZasifrujRetezec(UKLADANI_KONEC) + "\r\n");
            return sb.ToString();
        }


        /// <summary>
        /// Reads the lines of one chart block into grafCil and returns the PORADI_PARAM value, or
        /// -1 if that line is absent. Each line is split on tabs and its first field trimmed. A
        /// START line makes VratDataPodsekce collect lines up to the matching KONEC marker and
        /// leave iR on it, so the loop's own increment steps past the section. Other lines apply
        /// only when they split into exactly two fields. Unknown keys and markers such as [GRAF]
        /// are ignored. Items are appended, so existing items in grafCil are kept.
        /// </summary>
        internal static int Nacitani(Graf grafCil, System.Collections.ArrayList radky)
        {
            int poradiParametru = -1;

            for (int iR = 0; iR < radky.Count; iR++)
            {
                string[] parametry = string.Concat(radky[iR]).Split('\t');
                string prikaz = parametry[0].Trim();

                // Example: the lines are [GRAFKRIVKY], [GRAFOBJEKT], a, [KONEC_GRAFOBJEKT],
                // [KONEC_GRAFKRIVKY], JMENO-tab-x, and iR is 0. The section holds indices 0 to 4
                // and iR ends at 4. Inside it, [GRAFOBJEKT] is found at i1 = 1, indices 1 to 3 go
                // to GrafObjekt.Nacitani, and i1 is left at 3. The outer loop then moves iR to 5
                // and reads JMENO.
                if (prikaz == Graf.UKLADANI_KRIVKY_START)
                {
                    // vyjmuti podsekce objektu v grafu
                    System.Collections.ArrayList podsekceObjektu = Graf.VratDataPodsekce(radky, Graf.UKLADANI_KRIVKY_KONEC, ref iR);
                    for (int i1 = 0; i1 < podsekceObjektu.Count; i1++)
                    {
                        // Inner block markers are compared against the whole untrimmed line. A
                        // null result from GrafObjekt.Nacitani means the item is skipped.
                        if (string.Concat(podsekceObjektu[i1]) == "[GRAFOBJEKT]")
                        {
                            // nalezen radek vypisujici nastavovany objekt
                            GrafObjekt graf = GrafObjekt.Nacitani(VratDataPodsekce(podsekceObjektu, "[KONEC_GRAFOBJEKT]", ref i1), GrafTypObjektu.eKrivka);
                            if (graf != null)
                                grafCil.m_krivky.Add(graf);
                        }
                    }
                }
                else if (prikaz == Graf.UKLADANI_BODY_START)
                {
                    // vyjmuti podsekce objektu v grafu
                    System.Collections.ArrayList podsekceObjektu = Graf.VratDataPodsekce(radky, Graf.UKLADANI_BODY_KONEC, ref iR);
                    for (int i1 = 0; i1 < podsekceObjektu.Count; i1++)
                    {
                        if (string.Concat(podsekceObjektu[i1]) == "[GRAFOBJEKT]")
                        {
                            // nalezen radek vypisujici nastavovany objekt
                            GrafObjekt graf = GrafObjekt.Nacitani(VratDataPodsekce(podsekceObjektu, "[KONEC_GRAFOBJEKT]", ref i1), GrafTypObjektu.eBod);
                            if (graf != null)
                                grafCil.m_body.Add(graf);
                        }
                    }
                }
                else if (prikaz == Graf.UKLADANI_VERTIKALY_START)
                {
                    // vyjmuti podsekce objektu v grafu
                    System.Collections.ArrayList podsekceObjektu = Graf.VratDataPodsekce(radky, Graf.UKLADANI_VERTIKALY_KONEC, ref iR);
                    for (int i1 = 0; i1 < podsekceObjektu.Count; i1++)
                    {
                        if (string.Concat(podsekceObjektu[i1]) == "[GRAFOBJEKT]")
                        {
                            // nalezen radek vypisujici nastavovany objekt
                            GrafObjekt graf = GrafObjekt.Nacitani(VratDataPodsekce(podsekceObjektu, "[KONEC_GRAFOBJEKT]", ref i1), GrafTypObjektu.eVertikala);
                            if (graf != null)
                                grafCil.m_vertikaly.Add(graf);
                        }
                    }
                }
                else if (prikaz == Graf.UKLADANI_HORIZONTALY_START)
                {
                    // vyjmuti podsekce objektu v grafu
                    System.Collections.ArrayList podsekceObjektu = Graf.VratDataPodsekce(radky, Graf.UKLADANI_HORIZONTALY_KONEC, ref iR);
                    for (int i1 = 0; i1 < podsekceObjektu.Count; i1++)
                    {
                        if (string.Concat(podsekceObjektu[i1]) == "[GRAFOBJEKT]")
                        {
                            // nalezen radek vypisujici nastavovany objekt
                            GrafObjekt graf = GrafObjekt.Nacitani(VratDataPodsekce(podsekceObjektu, "[KONEC_GRAFOBJEKT]", ref i1), GrafTypObjektu.eHorizontala);
                            if (graf != null)
                                grafCil.m_horizontaly.Add(graf);
                        }
                    }
                }
                else if (prikaz == Graf.UKLADANI_SOUBORYKRIVEK_START)
                {
                    // vyjmuti podsekce objektu v grafu
                    System.Collections.ArrayList podsekceObjektu = Graf.VratDataPodsekce(radky, Graf.UKLADANI_SOUBORYKRIVEK_KONEC, ref iR);
                    for (int i1 = 0; i1 < podsekceObjektu.Count; i1++)
                    {
                        // Curve set blocks use their own marker pair, and
                        // GrafSouborKrivek.Nacitani builds each entry. A null result is skipped.
                        if (string.Concat(podsekceObjektu[i1]) == "[GRAFSOUBORKRIVEK]")
                        {
                            // nalezen radek vypisujici nastavovany objekt
                            GrafSouborKrivek gsk = GrafSouborKrivek.Nacitani(VratDataPodsekce(podsekceObjektu, "[KONEC_GRAFSOUBORKRIVEK]", ref i1));
                            if (gsk != null)
                                grafCil.m_souboryKrivek.Add(gsk);
                        }
                    }
                }
                else if (parametry.Length == 2)
                {
                    if (prikaz == "JMENO")
                        grafCil.m_jmeno = parametry[1];
                    else if (prikaz == "PORADI_PARAM")
                        poradiParametru = Global.ToInt(parametry[1]);
                    else if (prikaz == "KOMENTAR")
                        grafCil.m_komentar = parametry[1];

                    else if (prikaz == "NAZEV_VZOREC")
                        grafCil.m_parNazevGrafu.Vzorec = parametry[1];

                    else if (prikaz == "OSAX_NAZEVVZOREC")
                        grafCil.m_parOsaXNazev.Vzorec = parametry[1];
                    else if (prikaz == "OSAX_BARVANADPIS")
                        grafCil.m_osaXBarvaNadpis = Global.BarvaParsovat(parametry[1]);
                    else if (prikaz == "OSAX_BARVA")
                        grafCil.m_osaXBarva = Global.BarvaParsovat(parametry[1]);

                    else if (prikaz == "OSAY_NAZEVVZOREC")
                        grafCil.m_parOsaYNazev.Vzorec = parametry[1];
                    else if (prikaz == "OSAY_BARVANADPIS")
                        grafCil.m_osaYBarvaNadpis = Global.BarvaParsovat(parametry[1]);
                    else if (prikaz == "OSAY_BARVA")
                        grafCil.m_osaYBarva = Global.BarvaParsovat(parametry[1]);

                    else if (prikaz == "OSAY2")
                        grafCil.m_osaY2 = (parametry[1] == "1");
                    else if (prikaz == "OSAY2_NAZEVVZOREC")
                        grafCil.m_parOsaY2Nazev.Vzorec = parametry[1];
                    else if (prikaz == "OSAY2_BARVANADPIS")
                        grafCil.m_osaY2BarvaNadpis = Global.BarvaParsovat(parametry[1]);
                    else if (prikaz == "OSAY2_BARVA")
                        grafCil.m_osaY2Barva = Global.BarvaParsovat(parametry[1]);

                    else if (prikaz == "BARVAPOZADI_BARVA1")
                        grafCil.m_pozadiPaneluBarva1 = Global.BarvaParsovat(parametry[1]);
                    else if (prikaz == "BARVAPOZADI_BARVA2")
                        grafCil.m_pozadiPaneluBarva2 = Global.BarvaParsovat(parametry[1]);
                    else if (prikaz == "BARVAPOZADI_GRADIENT")
                        grafCil.m_pozadiPaneluGradient = Global.ToInt(parametry[1]);

                    else if (prikaz == "BARVAGRAFU_BARVA1")
                        grafCil.m_pozadiGrafuBarva1 = Global.BarvaParsovat(parametry[1]);
                    else if (prikaz == "BARVAGRAFU_BARVA2")
                        grafCil.m_pozadiGrafuBarva2 = Global.BarvaParsovat(parametry[1]);
                    else if (prikaz == "BARVAGRAFU_GRADIENT")
                        grafCil.m_pozadiGrafuGradient = Global.ToInt(parametry[1]);

                    else if (prikaz == "OSAX_MRIZKA")
                        grafCil.m_osaXMrizka = (parametry[1] == "1");
                    else if (prikaz == "OSAX_MRIZKABRAVKA")
                        grafCil.m_osaXMrizkaBarva = Global.BarvaParsovat(parametry[1]);
                    else if (prikaz == "OSAX_MRIZKACARKA")
                        grafCil.m_osaXMrizkaCarkaDelka = Global.ToFloat(parametry[1]);
                    else if (prikaz == "OSAX_MRIZKAMEZERA")
                        grafCil.m_osaXMrizkaMezeraDelka = Global.ToFloat(parametry[1]);

                    else if (prikaz == "OSAY_MRIZKA")
                        grafCil.m_osaYMrizka = (parametry[1] == "1");
                    else if (prikaz == "OSAY_MRIZKABRAVKA")
                        grafCil.m_osaYMrizkaBarva = Global.BarvaParsovat(parametry[1]);
                    else if (prikaz == "OSAY_MRIZKACARKA")
                        grafCil.m_osaYMrizkaCarkaDelka = Global.ToFloat(parametry[1]);
                    else if (prikaz == "OSAY_MRIZKAMEZERA")
                        grafCil.m_osaYMrizkaMezeraDelka = Global.ToFloat(parametry[1]);

                    else if (prikaz == "OSAY2_MRIZKA")
                        grafCil.m_osaY2Mrizka = (parametry[1] == "1");
                    else if (prikaz == "OSAY2_MRIZKABRAVKA")
                        grafCil.m_osaY2MrizkaBarva = Global.BarvaParsovat(parametry[1]);
                    else if (prikaz == "OSAY2_MRIZKACARKA")
                        grafCil.m_osaY2MrizkaCarkaDelka = Global.ToFloat(parametry[1]);
                    else if (prikaz == "OSAY2_MRIZKAMEZERA")
                        grafCil.m_osaY2MrizkaMezeraDelka = Global.ToFloat(parametry[1]);


                    else if (prikaz == "OSAX_ROZSAH_VZOREC")
                        grafCil.m_parOsaXRozsahManualne.Vzorec = parametry[1];
                    else if (prikaz == "OSAX_ROZSAHMIN_VZOREC")
                        grafCil.m_parOsaXRozsahManualneMin.Vzorec = parametry[1];
                    else if (prikaz == "OSAX_ROZSAHMAX_VZOREC")
                        grafCil.m_parOsaXRozsahManualneMax.Vzorec = parametry[1];

                    else if (prikaz == "OSAY_ROZSAH_VZOREC")
                        grafCil.m_parOsaYRozsahManualne.Vzorec = parametry[1];
                    else if (prikaz == "OSAY_ROZSAHMIN_VZOREC")
                        grafCil.m_parOsaYRozsahManualneMin.Vzorec = parametry[1];
                    else if (prikaz == "OSAY_ROZSAHMAX_VZOREC")
                        grafCil.m_parOsaYRozsahManualneMax.Vzorec = parametry[1];

                    else if (prikaz == "OSAY2_ROZSAH_VZOREC")
                        grafCil.m_parOsaY2RozsahManualne.Vzorec = parametry[1];
                    else if (prikaz == "OSAY2_ROZSAHMIN_VZOREC")
                        grafCil.m_parOsaY2RozsahManualneMin.Vzorec = parametry[1];
                    else if (prikaz == "OSAY2_ROZSAHMAX_VZOREC")
                        grafCil.m_parOsaY2RozsahManualneMax.Vzorec = parametry[1];

                    else if (prikaz == "POZNAMKA_VZOREC")
                        grafCil.m_parPoznamka.Vzorec = parametry[1];


                    else if (prikaz == "LEGENDA")
                        grafCil.m_legenda = (parametry[1] == "1");
                    else if (prikaz == "LEGENDA_BARVAPOZADI1")
                        grafCil.m_legendaBarvaPozadi1 = Global.BarvaParsovat(parametry[1]);
                    else if (prikaz == "LEGENDA_BARVAPOZADI2")
                        grafCil.m_legendaBarvaPozadi2 = Global.BarvaParsovat(parametry[1]);
                    else if (prikaz == "LEGENDA_GRADIENT")
                        grafCil.m_legendaBarvaPozadiGradient = Global.ToInt(parametry[1]);
                    else if (prikaz == "LEGENDA_BARVATEXT")
                        grafCil.m_legendaBarvaText = Global.BarvaParsovat(parametry[1]);
                    else if (prikaz == "LEGENDA_POZICE")
                    {
                        // Parses the enum member name that VratInfoProUlozeni wrote for
                        // LEGENDA_POZICE.
                        LegendPos lp = LegendPos.InsideTopRight;
                        System.Enum.TryParse(parametry[1], out lp);
                        grafCil.m_legendaPozice = lp;
                    }

                    else if (prikaz == "CURSOR")
                    {
                        // Only the three names written by the saver map to other cursors. cross
                        // and any unknown text give Cursors.Cross.
                        Cursor cs = Cursors.Cross;
                        if (parametry[1] == "arrow")
                            cs = Cursors.Arrow;
                        else if (parametry[1] == "hand")
                            cs = Cursors.Hand;
                        else if (parametry[1] == "pannorth")
                            cs = Cursors.PanNorth;
                        grafCil.m_cursor = cs;
                    }

                }
            }

            return poradiParametru;
        }



        /// <summary>
        /// Reads a list of curve blocks that does not belong to a chart section. Each [GRAFOBJEKT]
        /// to [KONEC_GRAFOBJEKT] block becomes a curve through GrafObjekt.NacitaniZeSouboruKrivek,
        /// and blocks that yield null are dropped. Lines outside blocks are ignored. Here the start
        /// marker is matched on the trimmed first tab field, and the end marker on the exact whole
        /// line.
        /// </summary>
        public static List<GrafObjekt> NacitaniSouboruKrivek(System.Collections.ArrayList radky)
        {
            List<GrafObjekt> vrat = new List<GrafObjekt>();

            for (int iR = 0; iR < radky.Count; iR++)
            {
                string[] parametry = string.Concat(radky[iR]).Split('\t');
                string prikaz = parametry[0].Trim();

                if (prikaz == "[GRAFOBJEKT]")
                {
                    // nalezen radek vypisujici nastavovany objekt
                    GrafObjekt graf = GrafObjekt.NacitaniZeSouboruKrivek(VratDataPodsekce(radky, "[KONEC_GRAFOBJEKT]", ref iR), GrafTypObjektu.eKrivka);
                    if (graf != null)
                        vrat.Add(graf);
                }
            }

            return vrat;
        }


        /// <summary>
        /// Writer counterpart: concatenates each curve's VratInfoProUlozeniDoSouboruKrivek text in
        /// list order, adding nothing between or around the pieces. NacitaniSouboruKrivek finds
        /// curves only where that text has [GRAFOBJEKT] lines. An empty list gives an empty string.
        /// </summary>
        public static string VratInfoProUlozeniSouborKrivek(List<GrafObjekt> krivky)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            foreach (GrafObjekt go in krivky)
                sb.Append(go.VratInfoProUlozeniDoSouboruKrivek());

            return sb.ToString();
        }


        /// <summary>
        /// Collects lines from index iR up to and including the first line exactly equal to
        /// znackaKonecSekce, and leaves iR on that line. The starting line is included. If the
        /// marker never appears, all remaining lines are returned and iR ends at radky.Count, which
        /// also ends the caller's loop. Example: for [A], x, [END] with iR = 0, all three lines are
        /// returned and iR becomes 2.
        /// </summary>
        private static System.Collections.ArrayList VratDataPodsekce(System.Collections.ArrayList radky, string znackaKonecSekce, ref int iR)
        {
            System.Collections.ArrayList vrat = new System.Collections.ArrayList();

            while (iR < radky.Count)
            {
                // string.Concat turns a null element into an empty string, so null entries are
                // collected as empty lines instead of throwing.
                string radek = string.Concat(radky[iR]);
                vrat.Add(radek);
                if (znackaKonecSekce == radek)
                    break;
                iR++;
            }

            return vrat;
        }



        /// <summary>
        /// Name of the chart, also used as the key for the PORADI_PARAM lookup when saving.
        /// </summary>
        public string Nazev
        {
            get { return this.m_jmeno; }
            set { m_jmeno = value; }
        }

        public string Komentar
        {
            get { return this.m_komentar; }
            set { m_komentar = value; }
        }

        /// <summary>
        /// Setting any Parametr property replaces the instance. A list taken earlier from
        /// VratParametryVsechObjektu still points at the old formula.
        /// </summary>
        public Parametr ParNazevGrafu
        {
            get { return this.m_parNazevGrafu; }
            set { m_parNazevGrafu = value; }
        }

        public Parametr ParOsaXNazev
        {
            get { return this.m_parOsaXNazev; }
            set { m_parOsaXNazev = value; }
        }

        public Color OsaXBarva
        {
            get { return this.m_osaXBarva; }
            set { m_osaXBarva = value; }
        }

        public Color OsaXBarvaNadpis
        {
            get { return this.m_osaXBarvaNadpis; }
            set { m_osaXBarvaNadpis = value; }
        }


        public Parametr ParOsaYNazev
        {
            get { return this.m_parOsaYNazev; }
            set { m_parOsaYNazev = value; }
        }

        public Color OsaYBarva
        {
            get { return this.m_osaYBarva; }
            set { m_osaYBarva = value; }
        }

        public Color OsaYBarvaNadpis
        {
            get { return this.m_osaYBarvaNadpis; }
            set { m_osaYBarvaNadpis = value; }
        }






        /// <summary>
        /// Switch for the secondary Y axis. Its title, colours, grid and range fields are kept and
        /// saved whether it is on or off.
        /// </summary>
        public bool OsaY2
        {
            get { return this.m_osaY2; }
            set { m_osaY2 = value; }
        }

        public Parametr ParOsaY2Nazev
        {
            get { return this.m_parOsaY2Nazev; }
            set { m_parOsaY2Nazev = value; }
        }

        public Color OsaY2Barva
        {
            get { return this.m_osaY2Barva; }
            set { m_osaY2Barva = value; }
        }

        public Color OsaY2BarvaNadpis
        {
            get { return this.m_osaY2BarvaNadpis; }
            set { m_osaY2BarvaNadpis = value; }
        }




        /// <summary>
        /// PozadiBarva1, PozadiBarva2 and PozadiGradient map to the panel background fields. The
        /// PozadiGrafu properties below map to the plot area fields.
        /// </summary>
        public Color PozadiBarva1
        {
            get { return this.m_pozadiPaneluBarva1; }
            set { m_pozadiPaneluBarva1 = value; }
        }

        public Color PozadiBarva2
        {
            get { return this.m_pozadiPaneluBarva2; }
            set { m_pozadiPaneluBarva2 = value; }
        }

        public int PozadiGradient
        {
            get { return this.m_pozadiPaneluGradient; }
            set { m_pozadiPaneluGradient = value; }
        }

        public Color PozadiGrafuBarva1
        {
            get { return this.m_pozadiGrafuBarva1; }
            set { m_pozadiGrafuBarva1 = value; }
        }

        public Color PozadiGrafuBarva2
        {
            get { return this.m_pozadiGrafuBarva2; }
            set { m_pozadiGrafuBarva2 = value; }
        }

        public int PozadiGrafuGradient
        {
            get { return this.m_pozadiGrafuGradient; }
            set { m_pozadiGrafuGradient = value; }
        }


        /// <summary>
        /// The grid properties for X, Y and Y2 pass straight through to their fields without range
        /// checks. Whatever dash or gap length is set is saved as it stands.
        /// </summary>
        public bool OsaXMrizka
        {
            get { return this.m_osaXMrizka; }
            set { m_osaXMrizka = value; }
        }

        public Color OsaXMrizkaBarva
        {
            get { return this.m_osaXMrizkaBarva; }
            set { m_osaXMrizkaBarva = value; }
        }

        public float OsaXMrizkaCarkaDelka
        {
            get { return this.m_osaXMrizkaCarkaDelka; }
            set { m_osaXMrizkaCarkaDelka = value; }
        }

        public float OsaXMrizkaMezeraDelka
        {
            get { return this.m_osaXMrizkaMezeraDelka; }
            set { m_osaXMrizkaMezeraDelka = value; }
        }


        public bool OsaYMrizka
        {
            get { return this.m_osaYMrizka; }
            set { m_osaYMrizka = value; }
        }

        public Color OsaYMrizkaBarva
        {
            get { return this.m_osaYMrizkaBarva; }
            set { m_osaYMrizkaBarva = value; }
        }

        public float OsaYMrizkaCarkaDelka
        {
            get { return this.m_osaYMrizkaCarkaDelka; }
            set { m_osaYMrizkaCarkaDelka = value; }
        }

        public float OsaYMrizkaMezeraDelka
        {
            get { return this.m_osaYMrizkaMezeraDelka; }
            set { m_osaYMrizkaMezeraDelka = value; }
        }



        public bool OsaY2Mrizka
        {
            get { return this.m_osaY2Mrizka; }
            set { m_osaY2Mrizka = value; }
        }

        public Color OsaY2MrizkaBarva
        {
            get { return this.m_osaY2MrizkaBarva; }
            set { m_osaY2MrizkaBarva = value; }
        }

        public float OsaY2MrizkaCarkaDelka
        {
            get { return this.m_osaY2MrizkaCarkaDelka; }
            set { m_osaY2MrizkaCarkaDelka = value; }
        }

        public float OsaY2MrizkaMezeraDelka
        {
            get { return this.m_osaY2MrizkaMezeraDelka; }
            set { m_osaY2MrizkaMezeraDelka = value; }
        }


        /// <summary>
        /// Legend visibility and styling; the values set here are the ones VratInfoProUlozeni
        /// writes under the LEGENDA keys.
        /// </summary>
        public bool Legenda
        {
            get { return this.m_legenda; }
            set { m_legenda = value; }
        }

        public Color LegendaBarvaPozadi1
        {
            get { return this.m_legendaBarvaPozadi1; }
            set { m_legendaBarvaPozadi1 = value; }
        }

        public Color LegendaBarvaPozadi2
        {
            get { return this.m_legendaBarvaPozadi2; }
            set { m_legendaBarvaPozadi2 = value; }
        }

        public int LegendaGradient
        {
            get { return this.m_legendaBarvaPozadiGradient; }
            set { m_legendaBarvaPozadiGradient = value; }
        }

        public Color LegendaBarvaText
        {
            get { return this.m_legendaBarvaText; }
            set { m_legendaBarvaText = value; }
        }

        /// <summary>
        /// Accepts any LegendPos, including values with no description in the map. In that case
        /// VratPoziciLegendyPopis returns the first description.
        /// </summary>
        public LegendPos LegendaPozice
        {
            get { return this.m_legendaPozice; }
            set { m_legendaPozice = value; }
        }


        /// <summary>
        /// Manual range formulas per axis, saved as formula text under the ROZSAH keys.
        /// </summary>
        public Parametr ParOsaXRozsahManualne
        {
            get { return this.m_parOsaXRozsahManualne; }
            set { m_parOsaXRozsahManualne = value; }
        }

        public Parametr ParOsaXRozsahManualneMin
        {
            get { return this.m_parOsaXRozsahManualneMin; }
            set { m_parOsaXRozsahManualneMin = value; }
        }

        public Parametr ParOsaXRozsahManualneMax
        {
            get { return this.m_parOsaXRozsahManualneMax; }
            set { m_parOsaXRozsahManualneMax = value; }
        }

        public Parametr ParOsaYRozsahManualne
        {
            get { return this.m_parOsaYRozsahManualne; }
            set { m_parOsaYRozsahManualne = value; }
        }

        public Parametr ParOsaYRozsahManualneMin
        {
            get { return this.m_parOsaYRozsahManualneMin; }
            set { m_parOsaYRozsahManualneMin = value; }
        }

        public Parametr ParOsaYRozsahManualneMax
        {
            get { return this.m_parOsaYRozsahManualneMax; }
            set { m_parOsaYRozsahManualneMax = value; }
        }

        public Parametr ParOsaY2RozsahManualne
        {
            get { return this.m_parOsaY2RozsahManualne; }
            set { m_parOsaY2RozsahManualne = value; }
        }

        public Parametr ParOsaY2RozsahManualneMin
        {
            get { return this.m_parOsaY2RozsahManualneMin; }
            set { m_parOsaY2RozsahManualneMin = value; }
        }

        public Parametr ParOsaY2RozsahManualneMax
        {
            get { return this.m_parOsaY2RozsahManualneMax; }
            set { m_parOsaY2RozsahManualneMax = value; }
        }

        public Parametr ParPoznamka
        {
            get { return this.m_parPoznamka; }
            set { m_parPoznamka = value; }
        }

        /// <summary>
        /// Any cursor can be set here, but only four kinds come back unchanged after a save and
        /// load.
        /// </summary>
        public Cursor Cursor
        {
            get { return this.m_cursor; }
            set { m_cursor = value; }
        }




        /// <summary>
        /// Live lists with no setters: callers add and remove items directly. List order is the
        /// order used for saving and for VratParametryVsechObjektu.
        /// </summary>
        public List<GrafObjekt> Krivky
        {
            get { return this.m_krivky; }
        }
        public List<GrafObjekt> Body
        {
            get { return this.m_body; }
        }
        public List<GrafObjekt> Horizontaly
        {
            get { return this.m_horizontaly; }
        }
        public List<GrafObjekt> Vertikaly
        {
            get { return this.m_vertikaly; }
        }
        public List<GrafSouborKrivek> SouboryKrivek
        {
            get { return this.m_souboryKrivek; }
        }



        /// <summary>
        /// Returns the evaluated X result when it is an array of any element type. Otherwise, for
        /// example when there is no result yet or the formula gave a single number, it returns
        /// null.
        /// </summary>
        public Array VratPoleXObjektu(GrafObjekt gf, ChybyBlok chybyBlok)
        {
            if (gf.ParSouradniceX.Vysledek is Array)
                return (Array)gf.ParSouradniceX.Vysledek;
            else
                return null;
        }

        /// <summary>
        /// Same as VratPoleXObjektu, but reads the Y formula's result.
        /// </summary>
        public Array VratPoleYObj(GrafObjekt gf, ChybyBlok chybyBlok)
        {
            if (gf.ParSouradniceY.Vysledek is Array)
                return (Array)gf.ParSouradniceY.Vysledek;
            else
                return null;
        }

        /// <summary>
        /// Single-value counterpart: returns the X result only when it is a boxed double. A boxed
        /// int such as 5, an array, or null all give 0, which looks the same as a real 0.
        /// </summary>
        public double VratSouradniceXObjektu(GrafObjekt gf, ChybyBlok chybyBlok)
        {
            if (gf.ParSouradniceX.Vysledek is double)
                return (double)gf.ParSouradniceX.Vysledek;
            else
                return 0;
        }

        /// <summary>
        /// Same as VratSouradniceXObjektu for Y, with the same fallback to 0.
        /// </summary>
        public double VratSouradniceYObjektu(GrafObjekt gf, ChybyBlok chybyBlok)
        {
            if (gf.ParSouradniceY.Vysledek is double)
                return (double)gf.ParSouradniceY.Vysledek;
            else
                return 0;
        }

        /// <summary>
        /// Returns the item's name formula result as text through VratitVysledekJakoRetezec.
        /// </summary>
        public string VratNazevObj(GrafObjekt gf, ChybyBlok chybyBlok)
        {
            return gf.ParNazev.VratitVysledekJakoRetezec();
        }

        /// <summary>
        /// True only when the condition result is a boxed bool equal to true. Null, a number or
        /// text all count as false.
        /// </summary>
        public bool VratPodminkuPlatnosti(GrafObjekt gf, ChybyBlok chybyBlok)
        {
            return (gf.Podminka.Vysledek is bool && (bool)gf.Podminka.Vysledek);
        }



        /// <summary>
        /// Axis title texts come from the evaluated title formulas, not from the formula text.
        /// </summary>
        public string VratNazevOsyX(ChybyBlok chybyBlok)
        {
            return m_parOsaXNazev.VratitVysledekJakoRetezec();
        }

        public string VratNazevOsyY(ChybyBlok chybyBlok)
        {
            return m_parOsaYNazev.VratitVysledekJakoRetezec();
        }

        public string VratNazevOsyY2(ChybyBlok chybyBlok)
        {
            return m_parOsaY2Nazev.VratitVysledekJakoRetezec();
        }

        /// <summary>
        /// Chart title text from the evaluated title formula.
        /// </summary>
        public string VratNazevGrafu(ChybyBlok chybyBlok)
        {
            return m_parNazevGrafu.VratitVysledekJakoRetezec();
        }



        /// <summary>
        /// Collects the chart's formulas in a fixed order. First the four chart and axis titles.
        /// Then each curve and point adds six, each horizontal five (no X) and each vertical five
        /// (no Y), and each curve set adds three. Last come the nine range formulas and the note.
        /// Example: 2 curves, 1 horizontal and 1 curve set give 4 + 12 + 5 + 3 + 9 + 1 = 34
        /// entries. The list holds the chart's own instances.
        /// </summary>
        public List<Parametr> VratParametryVsechObjektu()
        {
            List<Parametr> pars = new List<Parametr>();

            pars.Add(m_parNazevGrafu);
            pars.Add(this.m_parOsaXNazev);
            pars.Add(this.m_parOsaYNazev);
            pars.Add(this.m_parOsaY2Nazev);

            foreach (GrafObjekt objekt in m_krivky)
            {
                pars.Add(objekt.ParNazev);
                pars.Add(objekt.ParSouradniceX);
                pars.Add(objekt.ParSouradniceY);
                pars.Add(objekt.Podminka);
                pars.Add(objekt.ParPopisekSouradniceX);
                pars.Add(objekt.ParPopisekSouradniceY);
            }
            foreach (GrafObjekt objekt in m_body)
            {
                pars.Add(objekt.ParNazev);
                pars.Add(objekt.ParSouradniceX);
                pars.Add(objekt.ParSouradniceY);
                pars.Add(objekt.Podminka);
                pars.Add(objekt.ParPopisekSouradniceX);
                pars.Add(objekt.ParPopisekSouradniceY);
            }
            foreach (GrafObjekt objekt in m_horizontaly)
            {
                pars.Add(objekt.ParNazev);
                pars.Add(objekt.ParSouradniceY);
                pars.Add(objekt.Podminka);
                pars.Add(objekt.ParPopisekSouradniceX);
                pars.Add(objekt.ParPopisekSouradniceY);
            }
            foreach (GrafObjekt objekt in m_vertikaly)
            {
                pars.Add(objekt.ParNazev);
                pars.Add(objekt.ParSouradniceX);
                pars.Add(objekt.Podminka);
                pars.Add(objekt.ParPopisekSouradniceX);
                pars.Add(objekt.ParPopisekSouradniceY);
            }

            // Curve sets add only their condition and the two coefficient formulas.
            foreach (GrafSouborKrivek objekt in m_souboryKrivek)
            {
                pars.Add(objekt.Podminka);
                pars.Add(objekt.ParKoefX);
                pars.Add(objekt.ParKoefY);
            }

            pars.Add(m_parOsaXRozsahManualne);
            pars.Add(m_parOsaXRozsahManualneMin);
            pars.Add(m_parOsaXRozsahManualneMax);

            pars.Add(m_parOsaYRozsahManualne);
            pars.Add(m_parOsaYRozsahManualneMin);
            pars.Add(m_parOsaYRozsahManualneMax);

            pars.Add(m_parOsaY2RozsahManualne);
            pars.Add(m_parOsaY2RozsahManualneMin);
            pars.Add(m_parOsaY2RozsahManualneMax);

            pars.Add(m_parPoznamka);

            return pars;
        }


        /// <summary>
        /// Finds the object a parameter belongs to, by reference identity. Returns the first match.
        /// Returns null for chart-level parameters (titles, ranges, note) and for unknown ones. Any
        /// object parameter added to VratParametryVsechObjektu needs a matching check here.
        /// </summary>
        public object NajitVlastnikaParametru(Parametr par)
        {
            // The search order matches VratParametryVsechObjektu: curves, points, horizontals,
            // verticals, then curve sets. Curves and points check six parameters each, while
            // horizontals and verticals check five.
            foreach (GrafObjekt objekt in m_krivky)
            {
                if (objekt.ParNazev == par
                    || objekt.ParSouradniceX == par
                    || objekt.ParSouradniceY == par
                    || objekt.Podminka == par
                    || objekt.ParPopisekSouradniceX == par
                    || objekt.ParPopisekSouradniceY == par
                    )
                {
                    return objekt;
                }
            }
            foreach (GrafObjekt objekt in m_body)
            {
                if (objekt.ParNazev == par
                    || objekt.ParSouradniceX == par
                    || objekt.ParSouradniceY == par
                    || objekt.Podminka == par
                    || objekt.ParPopisekSouradniceX == par
                    || objekt.ParPopisekSouradniceY == par
                    )
                {
                    return objekt;
                }
            }
            foreach (GrafObjekt objekt in m_horizontaly)
            {
                if (objekt.ParNazev == par
                    || objekt.ParSouradniceY == par
                    || objekt.Podminka == par
                    || objekt.ParPopisekSouradniceX == par
                    || objekt.ParPopisekSouradniceY == par
                    )
                {
                    return objekt;
                }
            }
            foreach (GrafObjekt objekt in m_vertikaly)
            {
                if (objekt.ParNazev == par
                    || objekt.ParSouradniceX == par
                    || objekt.Podminka == par
                    || objekt.ParPopisekSouradniceX == par
                    || objekt.ParPopisekSouradniceY == par
                    )
                {
                    return objekt;
                }
            }

            // A curve set is returned as GrafSouborKrivek and a line, point or curve as
            // GrafObjekt. Callers tell them apart by runtime type.
            foreach (GrafSouborKrivek objekt in m_souboryKrivek)
            {
                if (objekt.Podminka == par
                    || objekt.ParKoefX == par
                    || objekt.ParKoefY == par
                    )
                {
                    return objekt;
                }
            }

            return null;
        }


        /// <summary>
        /// Owner passed to the constructor. It is read-only here and may be null.
        /// </summary>
        public Grafy Grafy
        {
            get { return this.m_grafy; }
        }
    }
}
