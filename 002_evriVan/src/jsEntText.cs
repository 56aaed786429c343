/*
 * Holds one DXF text entity and carries it from parsed values to screen drawing and back to DXF
 * text. The constructor normalises the incoming string. It swaps %%-codes and one escape for
 * display symbols, turns \U+XXXX escapes into Cyrillic letters through lookup tables it builds for
 * each instance, and strips a leading underline code. Kresli draws the stored value with GDI+ by
 * translating, rotating and optionally stretching the Graphics transform, then restores the
 * transform afterwards. KonvertovatDoCile returns a scaled copy, and the two MakeDxf methods write
 * the entity back out as DXF group-code lines, either as stored or rescaled.
 */
using System;
using System.Text;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace evriVan
{
    /// <summary>
    /// Text entity derived from jsEntBase; m_Layer and m_bScalovat, used below but not declared
    /// here, come from the base class.
    /// </summary>
    public class jsEntText : jsEntBase
    {
        #region Members
        /// <summary>
        /// Maps each Cyrillic letter to one ASCII letter or punctuation character; it is filled
        /// together with its inverse by NactiMapuRustiny.
        /// </summary>
        private Hashtable m_znakRjMapa;
        private Hashtable m_znakRjMapaInverzni;
        /// <summary>
        /// Maps each Cyrillic letter to its seven-character \U+XXXX escape; the inverse table is
        /// the one the constructor uses to decode escapes found in the text.
        /// </summary>
        private Hashtable m_znakUnicodeMapa;
        private Hashtable m_znakUnicodeMapaInverzni;
        /// <summary>
        /// When true, Kresli fills a rectangle the size of the measured text with the background
        /// brush before drawing, so the text covers whatever lies beneath it.
        /// </summary>
        private bool m_bPrekrytPozadi;

        public int m_cisloStrany;
        /// <summary>
        /// Set from the constructor argument, or forced to true when the value starts with %%U or
        /// %%u.
        /// </summary>
        public bool m_bPodtrhnout;
        public bool m_bKurziva;

        /// <summary>
        /// Kresli uses this as the target width when the justification is eMezi and the text is
        /// stretched to fit.
        /// </summary>
        public double m_DelkaVdxf; // jak dlouhy je radek textu vdxf souboru

        /// <summary>
        /// Insertion point in drawing units with y pointing up; Kresli and the converters scale it,
        /// shift it and, where needed, flip it into target coordinates.
        /// </summary>
        public double m_xStart;
        public double m_yStart;
        public double m_height;
        /// <summary>
        /// Rotation in degrees, counterclockwise as stored in DXF; Kresli negates it for the screen
        /// transform.
        /// </summary>
        public double m_rotace;

        /// <summary>
        /// Justification; its integer value is written as DXF group 72, and Kresli uses it to
        /// choose the horizontal shift.
        /// </summary>
        public PosicePocatkuTextu m_posice;
        /// <summary>
        /// Display form of the text, after the constructor's replacements and escape decoding and
        /// without any %%U prefix.
        /// </summary>
        public string m_hodnota;
        /// <summary>
        /// The raw string exactly as passed to the constructor, before any replacement.
        /// </summary>
        public string m_PuvodniHodnota;

        public bool m_bSelected;
        #endregion

        #region Constructor

        /// <summary>
        /// The tables must be built before PrevedSlovoProDxfDoRuskehoFontu reads them, so the two
        /// Nacti calls come before any conversion of the value.
        /// </summary>
        public jsEntText(int cisloStrany, double delkaVdxf, double xS, double yS, double vyska, double rotace, PosicePocatkuTextu posice, string hodnota, string layer, bool bPrekrytPozadi, bool bPodtrhnout, bool bKurziva)
        {
            m_cisloStrany = cisloStrany;
            // Stored before any conversion so the untouched input stays available.
            m_PuvodniHodnota = hodnota;

            NactiMapuRustiny();
            NactiMapuUnicode();

            m_xStart = xS;
            m_yStart = yS;
            m_height = vyska;
            m_rotace = rotace;
            m_posice = posice;
            
            // Example: "%%c20" becomes "Ø20" here, and then each "\U+0430"-style escape in the
            // value is decoded to its Cyrillic letter.
            ZamenTextyProZobrazeni(ref hodnota);
            PrevedSlovoProDxfDoRuskehoFontu(ref hodnota, false);

            m_Layer = layer;
            m_DelkaVdxf = delkaVdxf;
            m_bPodtrhnout = bPodtrhnout;
            m_bKurziva = bKurziva;
            // Only strings longer than three characters are checked, so a value of exactly "%%U"
            // stays as it is and does not set underlining; for "%%UText" the prefix is removed and
            // m_bPodtrhnout becomes true.
            if (hodnota.Length > 3)
            {
                if (hodnota.Substring(0, 3) == "%%U" || hodnota.Substring(0, 3) == "%%u")
                {
                    hodnota = hodnota.Substring(3);
                    m_bPodtrhnout = true;
                }
            }

            m_hodnota = hodnota;
            m_bPrekrytPozadi = bPrekrytPozadi;
        }

        /// <summary>
        /// Builds both directions of the letter-to-escape table, 33 lowercase and 33 uppercase
        /// letters each. Hashtable.Add throws on a duplicate key, so each key may appear only once
        /// per table. The hex digits are uppercase and lookups are exact, which matters for
        /// decoding.
        /// </summary>
        void NactiMapuUnicode()
        {
            m_znakUnicodeMapa = new Hashtable();

            m_znakUnicodeMapa.Add("й", @"\U+0439");
            m_znakUnicodeMapa.Add("ц", @"\U+0446");
            m_znakUnicodeMapa.Add("у", @"\U+0443");
            m_znakUnicodeMapa.Add("к", @"\U+043A");
            m_znakUnicodeMapa.Add("е", @"\U+0435");
            m_znakUnicodeMapa.Add("н", @"\U+043D");
            m_znakUnicodeMapa.Add("г", @"\U+0433");
            m_znakUnicodeMapa.Add("ш", @"\U+0448");
            m_znakUnicodeMapa.Add("щ", @"\U+0449");
            m_znakUnicodeMapa.Add("з", @"\U+0437");
            m_znakUnicodeMapa.Add("х", @"\U+0445");
            m_znakUnicodeMapa.Add("ъ", @"\U+044A");
            m_znakUnicodeMapa.Add("ф", @"\U+0444");
            m_znakUnicodeMapa.Add("ы", @"\U+044B");
            m_znakUnicodeMapa.Add("в", @"\U+0432");
            m_znakUnicodeMapa.Add("а", @"\U+0430");
            m_znakUnicodeMapa.Add("п", @"\U+043F");
            m_znakUnicodeMapa.Add("р", @"\U+0440");
            m_znakUnicodeMapa.Add("о", @"\U+043E");
            m_znakUnicodeMapa.Add("л", @"\U+043B");
            m_znakUnicodeMapa.Add("д", @"\U+0434");
            m_znakUnicodeMapa.Add("ж", @"\U+0436");
            m_znakUnicodeMapa.Add("э", @"\U+044D");
            m_znakUnicodeMapa.Add("я", @"\U+044F");
            m_znakUnicodeMapa.Add("ч", @"\U+0447");
            m_znakUnicodeMapa.Add("с", @"\U+0441");
            m_znakUnicodeMapa.Add("м", @"\U+043C");
            m_znakUnicodeMapa.Add("и", @"\U+0438");
            m_znakUnicodeMapa.Add("т", @"\U+0442");
            m_znakUnicodeMapa.Add("ь", @"\U+044C");
            m_znakUnicodeMapa.Add("б", @"\U+0431");
            m_znakUnicodeMapa.Add("ю", @"\U+044E");
            m_znakUnicodeMapa.Add("ё", @"\U+00EB");


            m_znakUnicodeMapa.Add("Ё", @"\U+00CB");
            m_znakUnicodeMapa.Add("Й", @"\U+0419");
            m_znakUnicodeMapa.Add("Ц", @"\U+0426");
            m_znakUnicodeMapa.Add("У", @"\U+0423");
            m_znakUnicodeMapa.Add("К", @"\U+041A");
            m_znakUnicodeMapa.Add("Е", @"\U+0415");
            m_znakUnicodeMapa.Add("Н", @"\U+041D");
            m_znakUnicodeMapa.Add("Г", @"\U+0413");
            m_znakUnicodeMapa.Add("Ш", @"\U+0428");
            m_znakUnicodeMapa.Add("Щ", @"\U+0429");
            m_znakUnicodeMapa.Add("З", @"\U+0417");
            m_znakUnicodeMapa.Add("Х", @"\U+0425");
            m_znakUnicodeMapa.Add("Ъ", @"\U+042A");
            m_znakUnicodeMapa.Add("Ф", @"\U+0424");
            m_znakUnicodeMapa.Add("Ы", @"\U+042B");
            m_znakUnicodeMapa.Add("В", @"\U+0412");
            m_znakUnicodeMapa.Add("А", @"\U+0410");
            m_znakUnicodeMapa.Add("П", @"\U+041F");
            m_znakUnicodeMapa.Add("Р", @"\U+0420");
            m_znakUnicodeMapa.Add("О", @"\U+041E");
            m_znakUnicodeMapa.Add("Л", @"\U+041B");
            m_znakUnicodeMapa.Add("Д", @"\U+0414");
            m_znakUnicodeMapa.Add("Ж", @"\U+0416");
            m_znakUnicodeMapa.Add("Э", @"\U+042D");
            m_znakUnicodeMapa.Add("Я", @"\U+042F");
            m_znakUnicodeMapa.Add("Ч", @"\U+0427");
            m_znakUnicodeMapa.Add("С", @"\U+0421");
            m_znakUnicodeMapa.Add("М", @"\U+041C");
            m_znakUnicodeMapa.Add("И", @"\U+0418");
            m_znakUnicodeMapa.Add("Т", @"\U+0422");
            m_znakUnicodeMapa.Add("Ь", @"\U+042C");
            m_znakUnicodeMapa.Add("Б", @"\U+0411");
            m_znakUnicodeMapa.Add("Ю", @"\U+042E");

            m_znakUnicodeMapaInverzni = new Hashtable();

            m_znakUnicodeMapaInverzni.Add(@"\U+0439", "й");
            m_znakUnicodeMapaInverzni.Add(@"\U+0446", "ц");
            m_znakUnicodeMapaInverzni.Add(@"\U+0443", "у");
            m_znakUnicodeMapaInverzni.Add(@"\U+043A", "к");
            m_znakUnicodeMapaInverzni.Add(@"\U+0435", "е");
            m_znakUnicodeMapaInverzni.Add(@"\U+043D", "н");
            m_znakUnicodeMapaInverzni.Add(@"\U+0433", "г");
            m_znakUnicodeMapaInverzni.Add(@"\U+0448", "ш");
            m_znakUnicodeMapaInverzni.Add(@"\U+0449", "щ");
            m_znakUnicodeMapaInverzni.Add(@"\U+0437", "з");
            m_znakUnicodeMapaInverzni.Add(@"\U+0445", "х");
            m_znakUnicodeMapaInverzni.Add(@"\U+044A", "ъ");
            m_znakUnicodeMapaInverzni.Add(@"\U+0444", "ф");
            m_znakUnicodeMapaInverzni.Add(@"\U+044B", "ы");
            m_znakUnicodeMapaInverzni.Add(@"\U+0432", "в");
            m_znakUnicodeMapaInverzni.Add(@"\U+0430", "а");
            m_znakUnicodeMapaInverzni.Add(@"\U+043F", "п");
            m_znakUnicodeMapaInverzni.Add(@"\U+0440", "р");
            m_znakUnicodeMapaInverzni.Add(@"\U+043E", "о");
            m_znakUnicodeMapaInverzni.Add(@"\U+043B", "л");
            m_znakUnicodeMapaInverzni.Add(@"\U+0434", "д");
            m_znakUnicodeMapaInverzni.Add(@"\U+0436", "ж");
            m_znakUnicodeMapaInverzni.Add(@"\U+044D", "э");
            m_znakUnicodeMapaInverzni.Add(@"\U+044F", "я");
            m_znakUnicodeMapaInverzni.Add(@"\U+0447", "ч");
            m_znakUnicodeMapaInverzni.Add(@"\U+0441", "с");
            m_znakUnicodeMapaInverzni.Add(@"\U+043C", "м");
            m_znakUnicodeMapaInverzni.Add(@"\U+0438", "и");
            m_znakUnicodeMapaInverzni.Add(@"\U+0442", "т");
            m_znakUnicodeMapaInverzni.Add(@"\U+044C", "ь");
            m_znakUnicodeMapaInverzni.Add(@"\U+0431", "б");
            m_znakUnicodeMapaInverzni.Add(@"\U+044E", "ю");
            m_znakUnicodeMapaInverzni.Add(@"\U+00EB", "ё");
            
            

            m_znakUnicodeMapaInverzni.Add(@"\U+00CB", "Ё");
            m_znakUnicodeMapaInverzni.Add(@"\U+0419", "Й");
            m_znakUnicodeMapaInverzni.Add(@"\U+0426", "Ц");
            m_znakUnicodeMapaInverzni.Add(@"\U+0423", "У");
            m_znakUnicodeMapaInverzni.Add(@"\U+041A", "К");
            m_znakUnicodeMapaInverzni.Add(@"\U+0415", "Е");
            m_znakUnicodeMapaInverzni.Add(@"\U+041D", "Н");
            m_znakUnicodeMapaInverzni.Add(@"\U+0413", "Г");
            m_znakUnicodeMapaInverzni.Add(@"\U+0428", "Ш");
            m_znakUnicodeMapaInverzni.Add(@"\U+0429", "Щ");
            m_znakUnicodeMapaInverzni.Add(@"\U+0417", "З");
            m_znakUnicodeMapaInverzni.Add(@"\U+0425", "Х");
            m_znakUnicodeMapaInverzni.Add(@"\U+042A", "Ъ");
            m_znakUnicodeMapaInverzni.Add(@"\U+0424", "Ф");
            m_znakUnicodeMapaInverzni.Add(@"\U+042B", "Ы");
            m_znakUnicodeMapaInverzni.Add(@"\U+0412", "В");
            m_znakUnicodeMapaInverzni.Add(@"\U+0410", "А");
            m_znakUnicodeMapaInverzni.Add(@"\U+041F", "П");
            m_znakUnicodeMapaInverzni.Add(@"\U+0420", "Р");
            m_znakUnicodeMapaInverzni.Add(@"\U+041E", "О");
            m_znakUnicodeMapaInverzni.Add(@"\U+041B", "Л");
            m_znakUnicodeMapaInverzni.Add(@"\U+0414", "Д");
            m_znakUnicodeMapaInverzni.Add(@"\U+0416", "Ж");
            m_znakUnicodeMapaInverzni.Add(@"\U+042D", "Э");
            m_znakUnicodeMapaInverzni.Add(@"\U+042F", "Я");
            m_znakUnicodeMapaInverzni.Add(@"\U+0427", "Ч");
            m_znakUnicodeMapaInverzni.Add(@"\U+0421", "С");
            m_znakUnicodeMapaInverzni.Add(@"\U+041C", "М");
            m_znakUnicodeMapaInverzni.Add(@"\U+0418", "И");
            m_znakUnicodeMapaInverzni.Add(@"\U+0422", "Т");
            m_znakUnicodeMapaInverzni.Add(@"\U+042C", "Ь");
            m_znakUnicodeMapaInverzni.Add(@"\U+0411", "Б");
            m_znakUnicodeMapaInverzni.Add(@"\U+042E", "Ю");
            
        }

        /// <summary>
        /// Builds the Cyrillic-to-ASCII table and its inverse. Several letters share one character,
        /// for example е and ё both map to e. The inverse can hold only one letter per character,
        /// so a round trip turns ё into е.
        /// </summary>
        void NactiMapuRustiny()
        {
            m_znakRjMapa = new Hashtable();

            m_znakRjMapa.Add("й", "y");
            m_znakRjMapa.Add("ц", "q");
            m_znakRjMapa.Add("у", "u");
            m_znakRjMapa.Add("к", "k");
            m_znakRjMapa.Add("е", "e");
            m_znakRjMapa.Add("н", "n");
            m_znakRjMapa.Add("г", "g");
            m_znakRjMapa.Add("ш", "w");
            m_znakRjMapa.Add("щ", "j");
            m_znakRjMapa.Add("з", "z");
            m_znakRjMapa.Add("х", "h");
            m_znakRjMapa.Add("ъ", "}");
            m_znakRjMapa.Add("ф", "f");
            m_znakRjMapa.Add("ы", "|");
            m_znakRjMapa.Add("в", "v");
            m_znakRjMapa.Add("а", "a");
            m_znakRjMapa.Add("п", "p");
            m_znakRjMapa.Add("р", "r");
            m_znakRjMapa.Add("о", "o");
            m_znakRjMapa.Add("л", "l");
            m_znakRjMapa.Add("д", "d");
            m_znakRjMapa.Add("ж", "x");
            m_znakRjMapa.Add("э", "~");
            m_znakRjMapa.Add("я", ">");
            m_znakRjMapa.Add("ч", "c");
            m_znakRjMapa.Add("с", "s");
            m_znakRjMapa.Add("м", "m");
            m_znakRjMapa.Add("и", "i");
            m_znakRjMapa.Add("т", "t");
            m_znakRjMapa.Add("ь", "{");
            m_znakRjMapa.Add("б", "b");
            m_znakRjMapa.Add("ю", "<");
            m_znakRjMapa.Add("ё", "e");


            m_znakRjMapa.Add("Ё", "E");
            m_znakRjMapa.Add("Й", "Y");
            m_znakRjMapa.Add("Ц", "Q");
            m_znakRjMapa.Add("У", "U");
            m_znakRjMapa.Add("К", "K");
            m_znakRjMapa.Add("Е", "E");
            m_znakRjMapa.Add("Н", "N");
            m_znakRjMapa.Add("Г", "G");
            m_znakRjMapa.Add("Ш", "W");
            m_znakRjMapa.Add("Щ", "J");
            m_znakRjMapa.Add("З", "Z");
            m_znakRjMapa.Add("Х", "H");
            m_znakRjMapa.Add("Ъ", "]");
            m_znakRjMapa.Add("Ф", "F");
            m_znakRjMapa.Add("Ы", @"\");
            m_znakRjMapa.Add("В", "V");
            m_znakRjMapa.Add("А", "A");
            m_znakRjMapa.Add("П", "P");
            m_znakRjMapa.Add("Р", "R");
            m_znakRjMapa.Add("О", "O");
            m_znakRjMapa.Add("Л", "L");
            m_znakRjMapa.Add("Д", "D");
            m_znakRjMapa.Add("Ж", "X");
            m_znakRjMapa.Add("Э", "_");
            m_znakRjMapa.Add("Я", "`");
            m_znakRjMapa.Add("Ч", "C");
            m_znakRjMapa.Add("С", "S");
            m_znakRjMapa.Add("М", "M");
            m_znakRjMapa.Add("И", "I");
            m_znakRjMapa.Add("Т", "T");
            m_znakRjMapa.Add("Ь", "[");
            m_znakRjMapa.Add("Б", "B");
            m_znakRjMapa.Add("Ю", "<");
			
			m_znakRjMapaInverzni = new Hashtable();
           
            m_znakRjMapaInverzni.Add("y", "й" );
            m_znakRjMapaInverzni.Add("q", "ц" );
            m_znakRjMapaInverzni.Add("u", "у" );
            m_znakRjMapaInverzni.Add("k", "к" );
            m_znakRjMapaInverzni.Add("e", "е" );
            m_znakRjMapaInverzni.Add("n", "н" );
            m_znakRjMapaInverzni.Add("g", "г" );
            m_znakRjMapaInverzni.Add("w", "ш" );
            m_znakRjMapaInverzni.Add("j", "щ" );
            m_znakRjMapaInverzni.Add("z", "з" );
            m_znakRjMapaInverzni.Add("h", "х" );
            m_znakRjMapaInverzni.Add("}", "ъ" );
            m_znakRjMapaInverzni.Add("f", "ф" );
            m_znakRjMapaInverzni.Add("|", "ы" );
            m_znakRjMapaInverzni.Add("v", "в" );
            m_znakRjMapaInverzni.Add("a", "а" );
            m_znakRjMapaInverzni.Add("p", "п" );
            m_znakRjMapaInverzni.Add("r", "р" );
            m_znakRjMapaInverzni.Add("o", "о" );
            m_znakRjMapaInverzni.Add("l", "л" );
            m_znakRjMapaInverzni.Add("d", "д" );
            m_znakRjMapaInverzni.Add("x", "ж" );
            m_znakRjMapaInverzni.Add("~", "э" );
            m_znakRjMapaInverzni.Add(">", "я" );
            m_znakRjMapaInverzni.Add("c", "ч" );
            m_znakRjMapaInverzni.Add("s", "с" );
            m_znakRjMapaInverzni.Add("m", "м" );
            m_znakRjMapaInverzni.Add("i", "и" );
            m_znakRjMapaInverzni.Add("t", "т" );
            m_znakRjMapaInverzni.Add("{", "ь" );
            m_znakRjMapaInverzni.Add("b", "б" );
            m_znakRjMapaInverzni.Add("<", "ю" );
            m_znakRjMapaInverzni.Add("Y", "Й" );
            m_znakRjMapaInverzni.Add("Q", "Ц" );
            m_znakRjMapaInverzni.Add("U", "У" );
            m_znakRjMapaInverzni.Add("K", "К" );
            m_znakRjMapaInverzni.Add("E", "Е" );
            m_znakRjMapaInverzni.Add("N", "Н" );
            m_znakRjMapaInverzni.Add("G", "Г" );
            m_znakRjMapaInverzni.Add("W", "Ш" );
            m_znakRjMapaInverzni.Add("J", "Щ" );
            m_znakRjMapaInverzni.Add("Z", "З" );
            m_znakRjMapaInverzni.Add("H", "Х" );
            m_znakRjMapaInverzni.Add("]", "Ъ" );
            m_znakRjMapaInverzni.Add("F", "Ф" );
            m_znakRjMapaInverzni.Add(@"\", "Ы");
            m_znakRjMapaInverzni.Add("V", "В" );
            m_znakRjMapaInverzni.Add("A", "А" );
            m_znakRjMapaInverzni.Add("P", "П" );
            m_znakRjMapaInverzni.Add("R", "Р" );
            m_znakRjMapaInverzni.Add("O", "О" );
            m_znakRjMapaInverzni.Add("L", "Л" );
            m_znakRjMapaInverzni.Add("D", "Д" );
            m_znakRjMapaInverzni.Add("X", "Ж" );
            m_znakRjMapaInverzni.Add("_", "Э" );
            m_znakRjMapaInverzni.Add("`", "Я" );
            m_znakRjMapaInverzni.Add("C", "Ч" );
            m_znakRjMapaInverzni.Add("S", "С" );
            m_znakRjMapaInverzni.Add("M", "М" );
            m_znakRjMapaInverzni.Add("I", "И" );
            m_znakRjMapaInverzni.Add("T", "Т" );
            m_znakRjMapaInverzni.Add("[", "Ь" );
            m_znakRjMapaInverzni.Add("B", "Б" );
        }

        /// <summary>
        /// Rewrites slovo in place by scanning left to right. With doRJ true the window is one
        /// character, and each Cyrillic letter becomes its \U+XXXX escape. With doRJ false the
        /// window is seven characters, and each escape found becomes its letter. Unmatched
        /// positions copy one character and advance by one. The method always returns true.
        /// </summary>
        public bool PrevedSlovoProDxfDoRuskehoFontu(ref string slovo, bool doRJ)
        {
            Hashtable mapaS;
            int delkaN = 1;
            if (doRJ)
            {
                mapaS = m_znakUnicodeMapa;
            }
            else
            {
                delkaN = 7;
                mapaS = m_znakUnicodeMapaInverzni;
            }
            string str = slovo;
            int dalkaStr = str.Length;
            string s;
            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < dalkaStr; i++)
            {
                // Near the end the window shrinks to the remaining tail, so a trailing partial
                // escape such as "\U+04" fails the lookup and is copied one character at a time.
                if (i + delkaN < dalkaStr)
                {
                    s = str.Substring(i, delkaN);
                }
                else
                {
                    s = str.Substring(i);
                }
                if (mapaS.Contains(s))
                {
                    sb.Append((string)(mapaS[s]));
                    // Skips the rest of the matched window, and the loop's own i++ then starts the
                    // next scan right after it. Trace for decoding "\U+0430b": at i=0 the
                    // 7-character escape matches and а is appended, i becomes 6 and then 7, where
                    // the tail "b" is copied, giving "аb".
                    i = i + delkaN - 1;
                }
                else
                {
                    sb.Append(str.Substring(i, 1));
                }
            }
            slovo = sb.ToString();
            return true;
        }

        /// <summary>
        /// Replaces %%P or %%p with ±, and %%C, %%c and the \U+2205 escape with Ø. String.Replace
        /// is case-sensitive, hence the separate uppercase and lowercase passes.
        /// </summary>
        private void ZamenTextyProZobrazeni(ref string hodnota)
        {
            var hodN = hodnota.Replace(@"\U+2205", @"Ø");
            hodnota = hodN.Replace(@"%%P", "±");
            hodN = hodnota.Replace(@"%%C", "Ø");
            hodnota = hodN;
            hodnota = hodnota.Replace(@"%%p", "±");
            hodN = hodnota.Replace(@"%%c", "Ø");
            hodnota = hodN;    
        }

        /// <summary>
        /// Copies position, text, flags and layer. It does not build the four character tables, so
        /// they stay null in the copy, and m_bSelected and base-class fields other than m_Layer are
        /// not copied.
        /// </summary>
        public jsEntText(jsEntText entText)
        {
            m_cisloStrany = entText.m_cisloStrany;
            m_xStart = entText.m_xStart;
            m_yStart = entText.m_yStart;
            m_height = entText.m_height;
            m_rotace = entText.m_rotace;
            m_posice = entText.m_posice;
            m_hodnota = entText.m_hodnota;
            m_Layer = entText.m_Layer;
            m_DelkaVdxf = entText.m_DelkaVdxf;
            m_bPodtrhnout = entText.m_bPodtrhnout;
            m_bKurziva = entText.m_bKurziva;
            m_PuvodniHodnota = entText.m_PuvodniHodnota;
            m_bPrekrytPozadi = entText.m_bPrekrytPozadi;
        }

        /// <summary>
        /// Overwrites this instance with another one's values, using the same field set as the copy
        /// constructor; the character tables and m_bSelected keep their current values.
        /// </summary>
        public void Kopie(jsEntText entText)
        {
            m_cisloStrany = entText.m_cisloStrany;
            m_xStart = entText.m_xStart;
            m_yStart = entText.m_yStart;
            m_height = entText.m_height;
            m_rotace = entText.m_rotace;
            m_posice = entText.m_posice;
            m_hodnota = entText.m_hodnota;
            m_Layer = entText.m_Layer;
            m_DelkaVdxf = entText.m_DelkaVdxf;
            m_bPodtrhnout = entText.m_bPodtrhnout;
            m_bKurziva = entText.m_bKurziva;
            m_PuvodniHodnota = entText.m_PuvodniHodnota;
            m_bPrekrytPozadi = entText.m_bPrekrytPozadi;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Draws nothing for a layer listed in mapaSkrHladin or for an empty value. The point is
        /// scaled by maX and offset by startX and startY, with y negated because DXF y grows upward
        /// while screen y grows downward. The font is used as given, and the height only drives the
        /// offsets. The transform is cloned first and restored in finally, so the caller's Graphics
        /// ends unchanged even on an early return or an exception.
        /// </summary>
        public void Kresli(Font font, Hashtable mapaSkrHladin, Brush brush, Graphics dc, double startX, double startY, double maX, double maXTexty, Brush brushPozadi)
        {
            if (mapaSkrHladin.Contains(m_Layer))
            {
                return;
            }

            if (m_hodnota.Length == 0)
            {
                return;
            }

            Matrix matrixDcP = dc.Transform.Clone();
            try
            {
                float x = (float)m_xStart * (float)maX + (float)startX;
                float y = -1 * (float)m_yStart * (float)maX + (float)startY;

                // With m_bScalovat the height follows the drawing scale maX; otherwise it uses the
                // separate text scale maXTexty.
                float velikostH = m_bScalovat ? (float)m_height * (float)maX : (float)m_height * (float)maXTexty ;
                float xN = 0;
                float yN = 0;

                // get actual size of text -> used for text rotation
                SizeF rozmery = dc.MeasureString(m_hodnota, font);
                
                // calculation of shifting
                // size transition (1.25 string height in dxf files) 
                double velikostHDxf = 1.25 * velikostH;
                double velikostWDxf = 1.25 * velikostH;

                // Moves from the DXF baseline to the top-left corner that DrawString draws from,
                // rotated with the text. Example: height 10 at rotation 0 gives deltaXTemp 0 and
                // deltaYTemp 12.5, so the origin moves 12.5 units up.
                double deltaXTemp = velikostHDxf * Math.Sin(Math.PI / 180.0 * m_rotace);
                double deltaYTemp = velikostWDxf * Math.Cos(Math.PI / 180.0 * m_rotace);


                // justification shifting
                float posunPrumer = 0;
                // eVlevo keeps the point at the left end of the text, eRight shifts it back by the
                // full measured width, and eCenter by half the width. Any other value, eMezi
                // included, leaves both shifts at 0.
                float deltaXJust = 0;

                if (m_posice == PosicePocatkuTextu.eVlevo)
                {
                    posunPrumer = 0;
                    deltaXJust = 0;
                }
                else if (m_posice == PosicePocatkuTextu.eRight)
                {
                    posunPrumer = rozmery.Width; // width of text 
                    deltaXJust = rozmery.Width; // width of text
                }
                else if (m_posice == PosicePocatkuTextu.eCenter)
                {
                    posunPrumer = rozmery.Width / 2.0f; // width of text 
                    deltaXJust = rozmery.Width / 2.0f; // width of text
                }

                // Turns the justification shift along the text direction. Example: rotation 0,
                // eRight, width 40 and height 10 give xN = x − 40 and yN = y − 12.5.
                double deltaYJust = posunPrumer * Math.Cos(Math.PI / 180.0 * m_rotace);
                double deltaXJustRot = deltaXJust * Math.Sin(Math.PI / 180.0 * m_rotace);

                // focus point 

                xN = x - (float)deltaXTemp - (float)deltaYJust;
                yN = y - (float)deltaYTemp + (float)deltaXJustRot;


                // changing the support - translation, rotation, scaling
                Matrix m = dc.Transform; 

                // Graphics.Transform returns a copy, so these changes take effect only when the
                // matrix is assigned back. Translating before rotating makes the rotation pivot on
                // the shifted point. The angle is negated because DXF angles run counterclockwise,
                // while positive GDI+ angles run clockwise on screen.
                m.Translate(xN, yN);
                m.Rotate(-1 * (float)m_rotace);

                // pre TEXT MODE MEZI sa zmeni rozmer mierky - scaling.
                if (m_posice == PosicePocatkuTextu.eMezi)
                {
                    SizeF rozmeryM = dc.MeasureString(m_hodnota, font);

                    // The target width is m_DelkaVdxf scaled by maX when scaling and used as is
                    // otherwise, in both cases rounded to an integer by Convert.ToInt32.
                    int sirkaDxf = 0;

                    if (m_bScalovat)
                    {
                        sirkaDxf = Convert.ToInt32(m_DelkaVdxf * maX);
                    }
                    else
                    {
                        sirkaDxf = Convert.ToInt32(m_DelkaVdxf);
                    }

                    // Returning here still runs the finally block, so the saved transform is
                    // restored.
                    if (sirkaDxf == 0) // vytvari se testovaci text, to neni chyba, nevadi kdyz se nic nezobrazi
                    {
                        return; // nevykresluji nulovou  delku textu
                    }
                    // Horizontal stretch factor; for example, a target of 120 and a measured width
                    // of 80 give 1.5. It is applied only when m_bScalovat is set, so unscaled
                    // eMezi text keeps its natural width.
                    float poměurS = sirkaDxf / rozmeryM.Width;
                    if (m_bScalovat)
                    {
                        m.Scale(poměurS, 1);
                    }
                }

                dc.Transform = m;
                // The rectangle starts at the local origin like the text, so in the rotated and
                // stretched frame it lies exactly under the string drawn next.
                if (m_bPrekrytPozadi)
                {
                    SizeF rozmeryS = dc.MeasureString(m_hodnota, font);
                    dc.FillRectangle(brushPozadi, 0, 0, rozmeryS.Width, rozmeryS.Height);
                }
                dc.DrawString(m_hodnota, font, brush, 0, 0);
            }
            catch
            {
            }
            finally
            {
                // Puts back the clone taken before any change. The empty catch above swallows any
                // exception from measuring or drawing, so an entity that fails simply does not
                // appear.
                dc.Transform = matrixDcP;
            }
        }

        /// <summary>
        /// Returns a new text entity in target coordinates: x = m_xStart·maX + startX and y =
        /// −m_yStart·maX + startY, with height and m_DelkaVdxf multiplied by maX. Example: m_xStart
        /// 5, m_yStart 10, maX 2, startX 100 and startY 300 give (110, 280). The value passes
        /// through the main constructor again, so the copy's m_PuvodniHodnota is this object's
        /// converted text.
        /// </summary>
        public override jsEntBase KonvertovatDoCile (double startX, double startY, double maX)
        {
            float x = (float)m_xStart * (float)maX + (float)startX;
            float y = -1 * (float)m_yStart * (float)maX + (float)startY;

            float velikostH = (float)m_height * (float)maX;

            return new jsEntText(m_cisloStrany, m_DelkaVdxf * maX, x, y, velikostH, m_rotace, m_posice, m_hodnota, m_Layer, m_bPrekrytPozadi, m_bPodtrhnout, m_bKurziva);
        }

        /// <summary>
        /// Writes the entity as DXF group-code and value lines separated by CRLF, with coordinates
        /// as stored. The layer name is written only if mapaHladin contains it, otherwise layer 0
        /// is used. Only a known layer also adds its colour as group 62. The text written is
        /// m_hodnota, the converted display form; underline and italic are not written.
        /// </summary>
        public override string MakeDxfString(string nextHandle, Hashtable mapaHladin)
        {
            StringBuilder sb = new StringBuilder();

            // Text
            sb.Append("  0");
            sb.Append("\r\n");
            sb.Append("TEXT");
            sb.Append("\r\n");

            // Handle
            sb.Append("  5");
            sb.Append("\r\n");
            sb.Append(nextHandle);
            sb.Append("\r\n");

            // OwnerHandle
            sb.Append("330");
            sb.Append("\r\n");
            sb.Append("1F");

            sb.Append("\r\n");
            sb.Append("100");
            sb.Append("\r\n");
            sb.Append("AcDbEntity");

            // Layer
            sb.Append("\r\n");
            sb.Append("  8");
            sb.Append("\r\n");

            if (mapaHladin.ContainsKey(m_Layer) == false)
            {
                sb.Append("0");
            }
            else
            {
                sb.Append(m_Layer);
            }

            if (mapaHladin.ContainsKey(m_Layer))
            {
                jsHladina hladina = (jsHladina)mapaHladin[m_Layer];
                sb.Append("\r\n");
                sb.Append("  62");
                sb.Append("\r\n");

                sb.Append(Global.DXFBarvaFormat(hladina.Barva));

            }
            sb.Append("\r\n");
            sb.Append("100");
            sb.Append("\r\n");
            sb.Append("AcDbText");

            // PosX
            sb.Append("\r\n");
            sb.Append(" 10");
            sb.Append("\r\n");
            sb.Append(Global.DXFSouradniceFormat(m_xStart, 8));

            // PosY
            sb.Append("\r\n");
            sb.Append(" 20");
            sb.Append("\r\n");
            sb.Append(Global.DXFSouradniceFormat(m_yStart, 8));

            // PosZ
            sb.Append("\r\n");
            sb.Append(" 30");
            sb.Append("\r\n");
            sb.Append("0.0");

            // Thickness
            sb.Append("\r\n");
            sb.Append(" 39");
            sb.Append("\r\n");
            sb.Append("25");

            // Height
            sb.Append("\r\n");
            sb.Append(" 40");
            sb.Append("\r\n");
            sb.Append(Global.DXFSouradniceFormat(m_height, 2));

            // Value
            sb.Append("\r\n");
            sb.Append(" 1");
            sb.Append("\r\n");
            sb.Append(m_hodnota);

            // Rotation
            sb.Append("\r\n");
            sb.Append(" 50");
            sb.Append("\r\n");
            sb.Append(Global.DXFSouradniceFormat(m_rotace, 2));

            // Position
            sb.Append("\r\n");
            sb.Append(" 72");
            sb.Append("\r\n");
            sb.Append((int)m_posice);
            // For a justification other than 0, DXF also takes an alignment point in groups 11, 21
            // and 31; here it repeats the insertion point.
            if ((int)m_posice != 0)
            {
                sb.Append("\r\n");

                // PosX
                sb.Append(" 11");
                sb.Append("\r\n");
                sb.Append(Global.DXFSouradniceFormat(m_xStart , 8));

                // PosY
                sb.Append("\r\n");
                sb.Append(" 21");
                sb.Append("\r\n");
                sb.Append(Global.DXFSouradniceFormat(m_yStart, 8));

                // PosZ
                sb.Append("\r\n");
                sb.Append(" 31");
                sb.Append("\r\n");
                sb.Append("0.0");
            }
            sb.Append("\r\n");
            sb.Append(" 100");
            sb.Append("\r\n");
            sb.Append("AcDbText");
            sb.Append("\r\n");

            return sb.ToString();
        }


        /// <summary>
        /// Produces the same output as MakeDxfString but rescaled: x = m_xStart·maX + startX, y =
        /// m_yStart·maX − startY, and height times maX, with rotation unchanged. Unlike Kresli and
        /// KonvertovatDoCile, y is not negated; for example, m_yStart 10, maX 2 and startY 5 write
        /// 15. Thickness group 39 is not written here.
        /// </summary>
        public override string MakeDxfStringVMeritku(string nextHandle, Hashtable mapaHladin, double startX, double startY, double maX)
        {
            StringBuilder sb = new StringBuilder();

            // Text
            sb.Append("  0");
            sb.Append("\r\n");
            sb.Append("TEXT");
            sb.Append("\r\n");

            // Handle
            sb.Append("  5");
            sb.Append("\r\n");
            sb.Append(nextHandle);
            sb.Append("\r\n");

            // OwnerHandle
            sb.Append("330");
            sb.Append("\r\n");
            sb.Append("1F");

            sb.Append("\r\n");
            sb.Append("100");
            sb.Append("\r\n");
            sb.Append("AcDbEntity");

            // Layer
            sb.Append("\r\n");
            sb.Append("  8");
            sb.Append("\r\n");

            if (mapaHladin.ContainsKey(m_Layer) == false)
            {
                sb.Append("0");
            }
            else
            {
                sb.Append(m_Layer);
            }

            if (mapaHladin.ContainsKey(m_Layer))
            {
                jsHladina hladina = (jsHladina)mapaHladin[m_Layer];
                sb.Append("\r\n");
                sb.Append("  62");
                sb.Append("\r\n");

                sb.Append(Global.DXFBarvaFormat(hladina.Barva));
            }
            sb.Append("\r\n");
            sb.Append("100");
            sb.Append("\r\n");
            sb.Append("AcDbText");

            // PosX
            sb.Append("\r\n");
            sb.Append(" 10");
            sb.Append("\r\n");
            sb.Append(Global.DXFSouradniceFormat((m_xStart * maX + startX), 8));

            // PosY
            sb.Append("\r\n");
            sb.Append(" 20");
            sb.Append("\r\n");
            sb.Append(Global.DXFSouradniceFormat((m_yStart * maX - startY), 8));

            // PosZ
            sb.Append("\r\n");
            sb.Append(" 30");
            sb.Append("\r\n");
            sb.Append("0.0");

            // Height
            sb.Append("\r\n");
            sb.Append(" 40");
            sb.Append("\r\n");
            sb.Append(Global.DXFSouradniceFormat((m_height * maX), 2));

            // Value
            sb.Append("\r\n");
            sb.Append(" 1");
            sb.Append("\r\n");
            sb.Append(m_hodnota);

            // Rotation
            sb.Append("\r\n");
            sb.Append(" 50");
            sb.Append("\r\n");
            sb.Append(Global.DXFSouradniceFormat(m_rotace, 2));

            // Position
            sb.Append("\r\n");
            sb.Append(" 72");
            sb.Append("\r\n");
            sb.Append((int)m_posice);
            // The alignment point uses the same rescaled coordinates as the insertion point above.
            if ((int)m_posice != 0)
            {
                sb.Append("\r\n");

                // PosX
                sb.Append(" 11");
                sb.Append("\r\n");
                sb.Append(Global.DXFSouradniceFormat((m_xStart * maX + startX), 8));

                // PosY
                sb.Append("\r\n");
                sb.Append(" 21");
                sb.Append("\r\n");
                sb.Append(Global.DXFSouradniceFormat((m_yStart * maX - startY), 8));

                // PosZ
                sb.Append("\r\n");
                sb.Append(" 31");
                sb.Append("\r\n");
                sb.Append("0.0");
            }
            sb.Append("\r\n");
            sb.Append(" 100");
            sb.Append("\r\n");
            sb.Append("AcDbText");
            sb.Append("\r\n");

            return sb.ToString();
        }

        #endregion
    }
}
