/*
 * Collects drawing entities for the pages of a DXF drawing, either from ready entity objects or by
 * parsing raw DXF entity text, and writes the collected text out as DXF files. PridejDxf and
 * NacistDXFEntityZRetezce both find each LINE, ARC, CIRCLE and TEXT block in a string. They then
 * hand each block to a reader for its type, and the readers pull group-code values through
 * NajdiEntityValue. PridejDxf and PridatObjektyDoDxf add to the shared lists m_poleEntit and
 * m_mapaPoliTextovychEntit, UlozDxfSoubor reads both to write one file per page, and Clear empties
 * them for reuse.
 */
namespace evriVan
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;
    using System.Drawing.Imaging;

    /// <summary>
    /// Summary description for Obrazek.
    /// </summary>
    public class jsDxfObrazek
    {
        //pole textovy DXF entit
        public ArrayList m_poleEntit;
        /// <summary>
        /// Maps a page number, stored as a string key such as "1", to an ArrayList of the raw DXF
        /// entity strings that PridejDxf received for that page; UlozDxfSoubor writes one file per
        /// key.
        /// </summary>
        public Hashtable m_mapaPoliTextovychEntit;
        /// <summary>
        /// Drawing format per page, keyed by the page number as a string, set by the constructor
        /// and not touched by Clear.
        /// </summary>
        public Hashtable m_MapaFormatu = new Hashtable();
        /// <summary>
        /// Last template path given to PridejDxf or NacistDXFEntityZRetezce; each of those calls
        /// overwrites it.
        /// </summary>
        public string m_cestaVzor = "";

        /// <summary>
        /// Records the drawing format for the given page and creates empty entity storage, so the
        /// object is ready for PridejDxf or PridatObjektyDoDxf.
        /// </summary>
        public jsDxfObrazek(int cisloStrany, FormatVykresu format)
        {
            // The page number is stored as its decimal string, so page 3 becomes key "3", the same
            // key form used by m_mapaPoliTextovychEntit.
            if (m_MapaFormatu.Contains(cisloStrany.ToString()) == false)
            {
                m_MapaFormatu.Add(cisloStrany.ToString(), format);
            }
            else
            {
                m_MapaFormatu[cisloStrany.ToString()] = format;
            }
            m_poleEntit = new ArrayList();
            m_mapaPoliTextovychEntit = new Hashtable();
        }

        /// <summary>
        /// Empties the parsed entities and the stored raw text for every page, but keeps the format
        /// map and the template path.
        /// </summary>
        public void Clear()
        {
            m_poleEntit.Clear();
            m_mapaPoliTextovychEntit.Clear();
        }


        /// <summary>
        /// Appends already built entity objects for one page to m_poleEntit, changing the objects
        /// themselves: each accepted one gets the page number, and its layer may be replaced.
        /// Objects of any type other than line, circle, text, arc or region are skipped.
        /// </summary>
        public void PridatObjektyDoDxf(List<jsEntBase> objekty, int cisloStrany, Hashtable mapaHladin /* obsahuje klíče na hladiny entity */, Hashtable hladinyKresleniVyber, bool bRegionyKreslit, Chyby chyby)
        {
            // A null layer selection is turned into an empty table, and an empty table means every
            // layer passes the filter below.
            if (hladinyKresleniVyber == null) hladinyKresleniVyber = new Hashtable();

            foreach (Object o in objekty)
            {
                if (o is jsEntLine)
                {
                    jsEntLine e = (jsEntLine)o;
                    // With a non-empty selection, a line on a layer not in it is skipped, e.g.
                    // selection {"A"} drops a line on layer "B"; this filter runs before the layer
                    // could be changed to "0".
                    if ((hladinyKresleniVyber.Count > 0) && (hladinyKresleniVyber.ContainsKey(e.m_Layer) == false)) continue;
                    e.m_cisloStrany = cisloStrany;
                    // A layer unknown to mapaHladin is changed to "0", so every kept entity names
                    // a layer that exists in the output.
                    if (mapaHladin.ContainsKey(e.m_Layer) == false)
                    {
                        e.m_Layer = "0";
                    }
                    m_poleEntit.Add(e);
                }
                else if (o is jsEntCircle)
                {
                    jsEntCircle e = (jsEntCircle)o;
                    if ((hladinyKresleniVyber.Count > 0) && (hladinyKresleniVyber.ContainsKey(e.m_Layer) == false)) continue;
                    e.m_cisloStrany = cisloStrany;
                    if (mapaHladin.ContainsKey(e.m_Layer) == false)
                    {
                        e.m_Layer = "0";
                    }
                    m_poleEntit.Add(e);
                }
                else if (o is jsEntText)
                {
                    jsEntText e = (jsEntText)o;
                    if ((hladinyKresleniVyber.Count > 0) && (hladinyKresleniVyber.ContainsKey(e.m_Layer) == false)) continue;
                    e.m_cisloStrany = cisloStrany;
                    if (mapaHladin.ContainsKey(e.m_Layer) == false)
                    {
                        e.m_Layer = "0";
                    }
                    m_poleEntit.Add(e);
                }
                else if (o is jsEntArc)
                {
                    jsEntArc e = (jsEntArc)o;
                    if ((hladinyKresleniVyber.Count > 0) && (hladinyKresleniVyber.ContainsKey(e.m_Layer) == false)) continue;
                    e.m_cisloStrany = cisloStrany;
                    if (mapaHladin.ContainsKey(e.m_Layer) == false)
                    {
                        e.m_Layer = "0";
                    }
                    m_poleEntit.Add(e);
                }
                else if (o is jsEntRegion)
                {
                    // Regions skip both the layer filter and the layer reset; only the
                    // bRegionyKreslit flag decides whether they are kept.
                    if (bRegionyKreslit)
                    {
                        jsEntRegion e = (jsEntRegion)o;
                        e.m_cisloStrany = cisloStrany;
                        m_poleEntit.Add(e);
                    }
                }
            }
        }

        /// <summary>
        /// Stores the raw DXF text under its page for later saving, then parses the same text into
        /// entity objects appended to m_poleEntit. Repeated calls for one page add one more string
        /// to that page's list.
        /// </summary>
        public void PridejDxf(int cisloStrany, string obsahDxfEntit, Hashtable mapaHladin, bool bPrekrytPozadi, string cestaVzor)
        {
            m_cestaVzor = cestaVzor;
            // The first string for a page creates its list; later strings are appended, so
            // UlozDxfSoubor gets every string given for that page.
            if (m_mapaPoliTextovychEntit.Contains(cisloStrany.ToString()))
            {
                ((ArrayList)(m_mapaPoliTextovychEntit[cisloStrany.ToString()])).Add(obsahDxfEntit);
            }
            else
            {
                ArrayList list = new ArrayList();
                list.Add(obsahDxfEntit);
                m_mapaPoliTextovychEntit.Add(cisloStrany.ToString(), list);
            }



            //kazda entita ma svoje oznaceni => postupne zjistim kde ne jednotlive entity zacinaji
            //a to je na indexech ulozeno v "pozice"
            ArrayList pozice = new ArrayList();
            // Each entity block starts at its type name framed by CRLF pairs, so "\r\nLINE\r\n"
            // marks where a LINE block begins; the text must use CRLF line ends for anything to be
            // found.
            ArrayList dlePoleString = new ArrayList();
            dlePoleString.Add("\r\nARC\r\n");
            dlePoleString.Add("\r\nLINE\r\n");
            dlePoleString.Add("\r\nCIRCLE\r\n");

            dlePoleString.Add("\r\nTEXT\r\n");
            int lenDS = dlePoleString.Count;
            //jdu postupne podle vsech dle stringu a zjistuju kde co je
            for (int s = 0; s < lenDS; s++)
            {
                string str1 = (string)dlePoleString[s];
                int index = -1;
                //zjistim postupne jednotlivy indexy pro jednotlive typy entit

                while (true)
                {
                    // Searching from index + 1 finds every occurrence in turn; once IndexOf
                    // returns -1 the scan moves to the next marker.
                    index = obsahDxfEntit.IndexOf(str1, index + 1);
                    if (index >= 0)
                    {
                        //zjistim kolik uz je tam pozic
                        int dp = pozice.Count;
                        //pokud je to prazdny, tak to nemusim resit a muzu rovnou vlozit
                        //jinak musim dohledat vhodne misto(poradi indexu je vzestupny)
                        int nIn = 0;

                        // Insertion sort: the new index goes before the first stored index larger
                        // than it, so pozice stays ascending across all four marker types.
                        // Example: LINE at 0 and 80 are stored first, then ARC at 40 is inserted
                        // between them, giving [0, 40, 80].
                        for (; nIn < dp; nIn++)
                        {
                            // pokud jsem nasel index, ktery je vetsi nez temp index, tak je pozice vhodna
                            if ((int)pozice[nIn] > index)
                            {
                                break;
                            }
                        }
                        pozice.Insert(nIn, index);
                    }
                    else break;
                }
            }

            //pridam aby se mi lepe vypocitaly jednotlive casti
            pozice.Add(obsahDxfEntit.Length);

            //ted vim kde jsou indexy..(pozice)
            int lenPozice = pozice.Count;

            // After the string length is appended, pozice[0] is the first block start, and each
            // pair of neighbours bounds one block; text before the first marker is never parsed.
            // With no markers pozice holds only the length, and the loop below does not run.
            int pozicePrvku = (int)pozice[0];
            int p1 = pozicePrvku;
            string temp;
            //postupne beru musim sem dat tolik pozic kolik je prvku v pozici
            for (int pole = 1; pole < lenPozice; pole++)
            {
                // Example: with pozice [0, 40, 80, 120] the blocks are 0..40, 40..80 and 80..120,
                // the last one ending at the string length.
                pozicePrvku = (int)pozice[pole];
                temp = obsahDxfEntit.Substring(p1, pozicePrvku - p1);
                jsEntBase ent = null;

                //nakonec zkontroluju co to je...
                if (temp.IndexOf("\r\nLINE\r\n") >= 0)
                {
                    // Each block begins with its own marker, and the next marker starts the next
                    // block, so only one of these four tests matches for a block.
                    ent = ReadDxfLine(cisloStrany, temp);
                }
                if (temp.IndexOf("\r\nTEXT\r\n") >= 0)
                {
                    ent = ReadDxfText(cisloStrany, temp, mapaHladin, bPrekrytPozadi);
                }
                if (temp.IndexOf("\r\nCIRCLE\r\n") >= 0)
                {
                    ent = ReadDxfCircle(cisloStrany, temp);
                }
                if (temp.IndexOf("\r\nARC\r\n") >= 0)
                {
                    ent = ReadDxfArc(cisloStrany, temp);
                }
                //nakonec pridam do pole polozek
                m_poleEntit.Add(ent);
                // The end of this block becomes the start of the next.
                p1 = pozicePrvku;
            }
        }

        /// <summary>
        /// Parses the same way as PridejDxf but returns a new list and leaves m_poleEntit and the
        /// stored per-page text untouched. Each entity gets the given bBezPrepoctu flag, and an
        /// optional layer selection filters the result.
        /// </summary>
        public ArrayList NacistDXFEntityZRetezce(int cisloStrany, string obsahDxfEntit, Hashtable mapaHladin, bool bPrekrytPozadi, string cestaVzor, bool bBezPrepoctu, Hashtable mapaHladinVyber)
        {
            // Fresh list per call, so the caller owns the result.
            ArrayList poleEnt = new ArrayList();
            m_cestaVzor = cestaVzor;
            //kazda entita ma svoje oznaceni => postupne zjistim kde ne jednotlive entity zacinaji
            //a to je na indexech ulozeno v "pozice"
            ArrayList pozice = new ArrayList();
            // The same four CRLF-framed type markers as in PridejDxf mark where each entity block
            // begins.
            ArrayList dleStringArray = new ArrayList();
            dleStringArray.Add("\r\nARC\r\n");
            dleStringArray.Add("\r\nLINE\r\n");
            dleStringArray.Add("\r\nCIRCLE\r\n");
            dleStringArray.Add("\r\nTEXT\r\n");
            int dS = dleStringArray.Count;
            //jdu postupne podle vsech dle stringu a zjistuju kde co je
            for (int s = 0; s < dS; s++)
            {
                string dleStr = (string)dleStringArray[s];
                int index = -1;
                //zjistim postupne jednotlivy indexy pro jednotlive typy entit

                while (true)
                {
                    // Every occurrence of the current marker is found by restarting the search one
                    // character after the previous hit.
                    index = obsahDxfEntit.IndexOf(dleStr, index + 1);
                    if (index >= 0)
                    {
                        //zjistim kolik uz je tam pozic
                        int p = pozice.Count;
                        //pokud je to prazdny, tak to nemusim resit a muzu rovnou vlozit
                        //jinak musim dohledat vhodne misto(poradi indexu je vzestupny)
                        int i = 0;

                        for (; i < p; i++)
                        {
                            // pokud jsem nasel index, ktery je vetsi nez temp index, tak je pozice vhodna
                            if ((int)pozice[i] > index)
                            {
                                break;
                            }
                        }
                        // Inserting before the first larger index keeps pozice ascending, so the
                        // blocks below come out in text order.
                        pozice.Insert(i, index);
                    }
                    else break;
                }
            }

            //pridam aby se mi lepe vypocitaly jednotlive casti
            pozice.Add(obsahDxfEntit.Length);

            //ted vim kde jsou indexy..(pozice)
            int delkaPozice = pozice.Count;

            // The string length appended above closes the last block; text before the first marker
            // is ignored.
            int pozicePrvku = (int)pozice[0];
            int p1 = pozicePrvku;
            string temp;
            //postupne beru musim sem dat tolik pozic kolik je prvku v pozici
            for (int pole = 1; pole < delkaPozice; pole++)
            {
                pozicePrvku = (int)pozice[pole];
                // One block runs from its own marker up to the next marker or the end of the
                // string.
                temp = obsahDxfEntit.Substring(p1, pozicePrvku - p1);
                jsEntBase ent = null;

                //nakonec zkontroluju co to je...
                if (temp.IndexOf("\r\nLINE\r\n") >= 0)
                {
                    ent = ReadDxfLine(cisloStrany, temp);
                }
                if (temp.IndexOf("\r\nTEXT\r\n") >= 0)
                {
                    ent = ReadDxfText(cisloStrany, temp, mapaHladin, bPrekrytPozadi);
                }
                if (temp.IndexOf("\r\nCIRCLE\r\n") >= 0)
                {
                    ent = ReadDxfCircle(cisloStrany, temp);
                }
                if (temp.IndexOf("\r\nARC\r\n") >= 0)
                {
                    ent = ReadDxfArc(cisloStrany, temp);
                }

                // A null selection keeps every entity; otherwise only entities whose parsed layer
                // is a key of mapaHladinVyber are returned. The layer is not reset to "0" here,
                // unlike in PridatObjektyDoDxf.
                if ((mapaHladinVyber == null) || (mapaHladinVyber.ContainsKey(ent.m_Layer)))
                {
                    ent.m_bEntitaBezPrepoctu = bBezPrepoctu;
                    poleEnt.Add(ent);
                }

                p1 = pozicePrvku;
            }

            // Entities appear in the order their blocks occur in the input string.
            return poleEnt;
        }

        // ==========================================================================================================================================
        // ==========================================================================================================================================
        // ==========================================================================================================================================
        private jsEntLine ReadDxfLine(int cisloStrany, string entita)
        {
            // Reads a LINE block from group codes 8 (layer), 10/20 (start point) and 11/21 (end
            // point). A missing layer becomes "0" and a missing coordinate becomes 0.
            double dX1;
            double dY1;
            double dX2;
            double dY2;

            string layer = "";
            string x1 = "";
            string y1 = "";
            string x2 = "";
            string y2 = "";


            // Codes are matched as text with a leading space and a trailing CRLF, so " 8\r\n" also
            // matches a right-aligned "  8\r\n" line in the block.
            string dl_layer = " 8\r\n";
            string dl_x1 = " 10\r\n";
            string dl_y1 = " 20\r\n";
            string dl_x2 = " 11\r\n";
            string dl_y2 = " 21\r\n";

            NajdiEntityValue(ref layer, dl_layer, entita);
            if (layer.Length == 0) layer = "0";
            NajdiEntityValue(ref x1, dl_x1, entita);
            NajdiEntityValue(ref y1, dl_y1, entita);
            NajdiEntityValue(ref x2, dl_x2, entita);
            NajdiEntityValue(ref y2, dl_y2, entita);

            if (x1.Length == 0)
            {
                dX1 = 0;
            }
            else
            {
                // Invariant culture makes "1.5" parse as one and a half whatever the system's
                // decimal separator is.
                dX1 = Convert.ToDouble(x1, System.Globalization.CultureInfo.InvariantCulture);
            }

            if (y1.Length == 0)
            {
                dY1 = 0;
            }
            else
            {
                dY1 = Convert.ToDouble(y1, System.Globalization.CultureInfo.InvariantCulture);
            }

            if (x2.Length == 0)
            {
                dX2 = 0;
            }
            else
            {
                dX2 = Convert.ToDouble(x2, System.Globalization.CultureInfo.InvariantCulture);
            }

            if (y2.Length == 0)
            {
                dY2 = 0;
            }
            else
            {
                dY2 = Convert.ToDouble(y2, System.Globalization.CultureInfo.InvariantCulture);
            }

            return new jsEntLine(cisloStrany, dX1, dY1, dX2, dY2, layer);
        }

        // ==========================================================================================================================================
        // ==========================================================================================================================================
        // ==========================================================================================================================================
        private jsEntText ReadDxfText(int cisloStrany, string entita, Hashtable mapaHladin, bool bPrekrytPozadi)
        {
            // Reads a TEXT block: alignment from code 72, the anchor point from 10/20 or 11/21
            // depending on alignment, layer 8, height 40 (default 1), rotation 50 (default 0) and
            // the string from code 1.
            double dXpos;
            double dYpos;
            double dXposTisk;
            double dYposTisk;
            double dVyska;
            double dRotace;

            // Width stays 1 unless the text is of the eMezi kind, where it is computed from the
            // two points below.
            double dSirka = 1;
            string text = "";
            string layer = "";
            string xpos = "";
            string ypos = "";
            string xposTisk = "";
            string yposTisk = "";
            string halign = "";
            string height = "";
            string rotace = "";
            string xposKonec = "";
            string yposKonec = "";

            PosicePocatkuTextu posXtext;

            string dl_layer = " 8\r\n";
            string dl_xpos = " 10\r\n";
            string dl_ypos = " 20\r\n";
            string dl_xpos_2 = " 11\r\n";
            string dl_ypos_2 = " 21\r\n";

            string dl_halign = " 72\r\n";
            string dl_height = " 40\r\n";
            string dl_rotace = " 50\r\n";
            string dl_text = " 1\r\n";
            string xposTisk2 = " 11\r\n";
            string yposTisk2 = " 21\r\n";


            // Alignment value "1" gives eCenter, "2" eRight, "5" eMezi; anything else, including a
            // missing code, gives eLeft.
            NajdiEntityValue(ref halign, dl_halign, entita);

            if (halign == "1")
            {
                posXtext = PosicePocatkuTextu.eCenter;
            }
            else if (halign == "2")
            {
                posXtext = PosicePocatkuTextu.eRight;
            }
            else if (halign == "5")
            {
                posXtext = PosicePocatkuTextu.eMezi;
            }
            else
            {
                posXtext = PosicePocatkuTextu.eLeft;
            }

            NajdiEntityValue(ref xpos, dl_xpos, entita);
            if (xpos.Length == 0)
            {
                dXpos = 0;
            }
            else
            {
                dXpos = Convert.ToDouble(xpos, System.Globalization.CultureInfo.InvariantCulture);
            }

            NajdiEntityValue(ref ypos, dl_ypos, entita);
            if (ypos.Length == 0)
            {
                dYpos = 0;
            }
            else
            {
                dYpos = Convert.ToDouble(ypos, System.Globalization.CultureInfo.InvariantCulture);
            }
            // Left and eMezi texts are placed at the 10/20 point; centre and right texts take
            // their print position from 11/21 instead.
            if (posXtext == PosicePocatkuTextu.eLeft || posXtext == PosicePocatkuTextu.eMezi)
            {
                dXposTisk = dXpos;
                dYposTisk = dYpos;
            }
            else
            {
                NajdiEntityValue(ref xposTisk, dl_xpos_2, entita);
                dXposTisk = Convert.ToDouble(xposTisk, System.Globalization.CultureInfo.InvariantCulture);
                NajdiEntityValue(ref yposTisk, dl_ypos_2, entita);
                dYposTisk = Convert.ToDouble(yposTisk, System.Globalization.CultureInfo.InvariantCulture);
            }
            NajdiEntityValue(ref layer, dl_layer, entita);
            if (layer.Length == 0) layer = "0";

            NajdiEntityValue(ref height, dl_height, entita);
            if (height.Length == 0)
            {
                dVyska = 1;
            }
            else
            {
                dVyska = Convert.ToDouble(height, System.Globalization.CultureInfo.InvariantCulture);
            }

            NajdiEntityValue(ref rotace, dl_rotace, entita);
            if (rotace == null || rotace.Length == 0)
            {
                dRotace = 0;
            }
            else
            {
                dRotace = Convert.ToDouble(rotace, System.Globalization.CultureInfo.InvariantCulture);
            }

            // Code " 1\r\n" is searched from the start of the block, and its first occurrence
            // supplies the text.
            NajdiEntityValue(ref text, dl_text, entita);

            // For eMezi the width is the distance between the 10/20 point and the 11/21 point;
            // e.g. (0,0) and (3,4) give width 5.
            if (posXtext == PosicePocatkuTextu.eMezi)
            {
                NajdiEntityValue(ref xposKonec, xposTisk2, entita);
                NajdiEntityValue(ref yposKonec, yposTisk2, entita);
                double Px1, Py1;
                Px1 = Convert.ToDouble(xposKonec, System.Globalization.CultureInfo.InvariantCulture);
                Py1 = Convert.ToDouble(yposKonec, System.Globalization.CultureInfo.InvariantCulture);
                double PxRozdil = Math.Abs(Px1 - dXpos);
                double PyRozdil = Math.Abs(Py1 - dYpos);
                dSirka = Math.Sqrt(PxRozdil * PxRozdil + PyRozdil * PyRozdil);
                // Two equal points give zero width, and the text then falls back to left
                // alignment.
                if (dSirka == 0)
                {
                    posXtext = PosicePocatkuTextu.eLeft;
                }
            }

            // The print position, not the raw 10/20 point, is what the text entity receives.
            return new jsEntText(cisloStrany, dSirka, dXposTisk, dYposTisk, dVyska, dRotace, posXtext, text, layer, bPrekrytPozadi, false, false);
        }

        // ==========================================================================================================================================
        // ==========================================================================================================================================
        // ==========================================================================================================================================
        private jsEntCircle ReadDxfCircle(int cisloStrany, string entita)
        {
            // Reads a CIRCLE block: layer 8 (default "0"), centre 10/20 and radius 40.
            double dXpos;
            double dYpos;
            double dPolomer;
            string layer = "";
            string xpos = "";
            string ypos = "";
            string polomer = "";

            string dl_layer = " 8\r\n";
            string dl_xpos = " 10\r\n";
            string dl_ypos = " 20\r\n";
            string dl_polomer = " 40\r\n";

            NajdiEntityValue(ref layer, dl_layer, entita);
            if (layer.Length == 0) layer = "0";

            NajdiEntityValue(ref xpos, dl_xpos, entita);
            dXpos = Convert.ToDouble(xpos, System.Globalization.CultureInfo.InvariantCulture);

            NajdiEntityValue(ref ypos, dl_ypos, entita);
            dYpos = Convert.ToDouble(ypos, System.Globalization.CultureInfo.InvariantCulture);

            NajdiEntityValue(ref polomer, dl_polomer, entita);
            dPolomer = Convert.ToDouble(polomer, System.Globalization.CultureInfo.InvariantCulture);

            return new jsEntCircle(cisloStrany, dXpos, dYpos, dPolomer, layer);
        }

        // ==========================================================================================================================================
        // ==========================================================================================================================================
        // ==========================================================================================================================================
        private jsEntArc ReadDxfArc(int cisloStrany, string entita)
        {
            // Reads an ARC block: layer 8 (default "0"), centre 10/20, radius 40 and the start and
            // end angles 50 and 51.
            double dl_Xpos;
            double dl_Ypos;
            double dl_Polomer;
            double dl_UhelOd;
            double dl_UhelDo;

            string layer = "";
            string xpos = "";
            string ypos = "";
            string polomer = "";
            string uhelOd = "";
            string uhelDo = "";

            string dl_layer = " 8\r\n";
            string dl_xpos = " 10\r\n";
            string dl_ypos = " 20\r\n";
            string dl_polomer = " 40\r\n";
            string dl_uhelOd = " 50\r\n";
            string dl_uhelDo = " 51\r\n";

            NajdiEntityValue(ref layer, dl_layer, entita);
            if (layer.Length == 0) layer = "0";
            NajdiEntityValue(ref xpos, dl_xpos, entita);
            dl_Xpos = Convert.ToDouble(xpos, System.Globalization.CultureInfo.InvariantCulture);

            NajdiEntityValue(ref ypos, dl_ypos, entita);
            dl_Ypos = Convert.ToDouble(ypos, System.Globalization.CultureInfo.InvariantCulture);

            NajdiEntityValue(ref polomer, dl_polomer, entita);
            dl_Polomer = Convert.ToDouble(polomer, System.Globalization.CultureInfo.InvariantCulture);

            NajdiEntityValue(ref uhelOd, dl_uhelOd, entita);
            // Angles are passed on as read from the text, with no conversion of units.
            dl_UhelOd = Convert.ToDouble(uhelOd, System.Globalization.CultureInfo.InvariantCulture);

            NajdiEntityValue(ref uhelDo, dl_uhelDo, entita);
            dl_UhelDo = Convert.ToDouble(uhelDo, System.Globalization.CultureInfo.InvariantCulture);

            return new jsEntArc(cisloStrany, dl_Xpos, dl_Ypos, dl_Polomer, dl_UhelOd, dl_UhelDo, layer);
        }

        // ==========================================================================================================================================
        // ==========================================================================================================================================
        // ==========================================================================================================================================
        private void NajdiEntityValue(ref string hodnota, string typ, string entita)
        {
            // Puts into hodnota the text of the line after the first line matching the group code
            // typ, with leading spaces removed. Example: in "\r\nLINE\r\n  8\r\nWalls\r\n", the
            // code " 8\r\n" gives "Walls".
            int xx = entita.IndexOf(typ, 0);
            if (xx < 0)
            {
                // A group code that is absent yields an empty string, which the readers turn into
                // a default or a parse error.
                hodnota = "";
                return;
            }
            int xx2 = xx + typ.Length;
            // The value ends at the next CRLF; a value with no CRLF after it counts as missing.
            int xx3 = entita.IndexOf("\r\n", xx2);
            if (xx3 < 0)
            {
                hodnota = "";
                return;
            }
            hodnota = entita.Substring(xx2, xx3 - xx2);

            string konecnyString;
            // Only leading spaces are stripped, one character per pass; trailing spaces stay in
            // the value, so "  2.5" becomes "2.5".
            while (hodnota.Length > 0)
            {
                if (hodnota.Substring(0, 1) == " ")
                {
                    konecnyString = hodnota.Remove(0, 1);
                    hodnota = konecnyString.ToString();
                }
                else
                {
                    //dokud tam je tak orezavam prvni znaky, dokud to neni znak ktery chci
                    break;
                }

            }
        }

        /// <summary>
        /// Asks the user for a target path through a save dialog, then writes one DXF file per
        /// stored page through DxfSablony built from the template and layer map. Cancelling the
        /// dialog writes nothing.
        /// </summary>
        public void UlozDxfSoubor(string cestaVzor, System.Collections.Hashtable mapaHladin)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.FileName = Nastaveni.m_cestaDxfObrazku;
            dlg.Filter = "Výkresy (*.dxf)|*.dxf";
            dlg.DefaultExt = "*.dxf";

            if (DialogResult.OK != dlg.ShowDialog())
            {
                return;
            }
            String sCesta = dlg.FileName;
            // The chosen path is kept so the next dialog opens with it.
            Nastaveni.m_cestaDxfObrazku = sCesta;

            DxfSablony sablony = new DxfSablony(cestaVzor, mapaHladin);

            string cislo = "";
            // With no stored text, page "1" gets a single empty string so the save still produces
            // one file.
            if (m_mapaPoliTextovychEntit.Count == 0)
            {
                ArrayList prazdny = new ArrayList();
                prazdny.Add("");
                m_mapaPoliTextovychEntit.Add("1", prazdny);
            }
            IDictionaryEnumerator oEnumerator = m_mapaPoliTextovychEntit.GetEnumerator();
            string sCestaK = "";
            ArrayList ent;
            while (oEnumerator.MoveNext())
            {
                //v poli je ulozen text na konci jsou znaky - cislo strany
                ent = (ArrayList)(oEnumerator.Value);
                cislo = "_" + oEnumerator.Key.ToString();
                // Several pages get the key as a suffix, e.g. page 2 of "plan.dxf" is written to
                // "plan_2.dxf" in the same folder; a single page uses the chosen name unchanged.
                // Hashtable order decides which page is written first.
                if (m_mapaPoliTextovychEntit.Count > 1)
                {
                    sCestaK = Path.Combine(Path.GetDirectoryName(sCesta), Path.GetFileNameWithoutExtension(sCesta) + cislo + Path.GetExtension(sCesta));
                }
                else //pokud neni strankovaci text, tak nebudu endfile pridavat cislo  
                {
                    sCestaK = sCesta;
                }

                // Only entities flagged m_bVCDEntita are passed along, and the same entities are
                // collected again for every page's file.
                ArrayList entitySchematu = new ArrayList();
                foreach (jsEntBase entBase in m_poleEntit)
                {
                    if (entBase.m_bVCDEntita == true)
                    {
                        entitySchematu.Add(entBase);
                    }
                }

                sablony.Uloz(true, ent, entitySchematu, sCestaK);
            }

        }

        /// <summary>
        /// Builds a new dictionary on each call, mapping 11 format names to their FormatVykresu
        /// values, so callers may change it freely.
        /// </summary>
        public static Dictionary<string, FormatVykresu> VratMapuFormatuVykresu()
        {
            return new Dictionary<string, FormatVykresu>() { { "A0", FormatVykresu.A0 }, { "A1", FormatVykresu.A1 }, { "A2", FormatVykresu.A2 }, { "A3", FormatVykresu.A3 }, { "A4", FormatVykresu.A4 }, { "A4L", FormatVykresu.A4L }, { "A4x3", FormatVykresu.A4x3 }, { "A4x4", FormatVykresu.A4x4 }, { "A4x5", FormatVykresu.A4x5 }, { "DALVATRO_F1", FormatVykresu.DALVATRO_F1 },{ "DALVATRO_F2", FormatVykresu.DALVATRO_F2 } };
        }
    }
}
