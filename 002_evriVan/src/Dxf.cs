using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace evriVan
{
    /// <summary>
    /// Diese Klasse liest die DXF-Vorlage und Transformiert evtl. den Text ein
    /// </summary>
    public class Dxf
    {
        #region Variablen
        private long m_ID;

        //Ort und Name der DXF-Vorlage
        private string m_strCestaSablony;

        //Speicher für die Entitäten der DXF-Vorlage
        private string m_strObecneEntity;

        //Speicher für die Entitäten der zu erzeugenden DXF-Datei
        private string m_strTransformovaneEntity;

        //Liste der in der DXF-Datei enthaltenen Variablen
        private ArrayList m_listPromennych = new ArrayList();

        //Liste der in der DXF-Datei enthaltenen Funktügskurven
        private ArrayList m_listHladin = new ArrayList();

        //Kennzeichen "einfacher Text"
        private string m_strTextZnak;

        //Kennzeichen "variable"
        private string m_strVariableZnak;           // Kennzeichen "einfache Übernahme"

        private string m_strPrekladZnak;   // Kennzeichen "Übersetzen"
        private string m_strAjPrekladZnak; // Kennzeichen "Übersetzen aus Tschechisch"
        private string m_strCjPrekladZnak; // Kennzeichen "Übersetzen nach Tschechisch"
        private string m_strRjPrekladZnak; // Kennzeichen "Übersetzen nach Russisch"
        private string m_strNjPrekladZnak; // Kennzeichen "Übersetzen nach Deutsch"

        //Name der russischen Schriftart
        private string m_strRuskyFont;

        //Name der deutschen Schriftart
        private string m_strNemeckyFont;
        #endregion

        /// <summary>
        /// Only stores the path and ID; the template is read by OtevriDxf.
        /// </summary>
        public Dxf(string cestaSablony, long ID)
        {
            m_ID = ID;
            m_strCestaSablony = cestaSablony;
            // The parsing code compares markers through one-character Substring calls, so every
            // marker must stay a single character.
            m_strVariableZnak = "$";
            m_strPrekladZnak = "#";
            m_strTextZnak = "@";
            m_strAjPrekladZnak = "&";
            m_strCjPrekladZnak = ">";
            m_strNjPrekladZnak = "*";
            m_strRjPrekladZnak = "<";
            // These names are written unchanged as the style of TEXT entities that need Russian or
            // German text (see NahradPromenneApReklady).
            m_strRuskyFont = "Rusky";
            m_strNemeckyFont = "Nemecky";
        }

        //liefert die Kennnummer des Dialogfensters
        public long VratID()
        {
            return m_ID;
        }

        //liefert die Quelle für die ausgewählte DXF-Vorlage
        public string VratCestu()
        {
            return m_strCestaSablony;
        }

        /// <summary>  
        /// <para>Diese Prozedur öffnet die ausgewählte DXF-Datei und startet die Datenbearbeitung. </para>
        /// Parameter : out chyba Fehlertext Rückgabe <br/>
        /// Return : True, wenn alles richtig gelaufen ist <br />
        /// False, wenn Fehler aufgetreten sind, die Fehlerbeschreibung steht dann im Parameter out chyba <br />
        /// </summary>
        public bool OtevriDxf(out string chyba)
        {
            //Variablenliste leeren
            m_listPromennych.Clear();

            //Variable leeren
            m_strObecneEntity = "";

            //Rückgabe Dialog
            chyba = "";

            //DXF einlesen
            return NactiEntityDoStringu(ref m_strCestaSablony, ref chyba);
        }

        /// <summary>  
        /// <para>Diese Prozedur beschafft die Entitäten aus der DXF.</para>
        /// Parameter : ref csetaDxf Pfad und Name der DXF-Vorlage <br/>
        /// ref chyba Fehlertext Rückgabe <br/>
        /// Return : True, wenn alles richtig gelaufen ist <br />
        /// False, wenn Fehler aufgetreten sind, die Fehlerbeschreibung steht
        /// dann im Parameter out chyba <br />
        /// </summary>
        private bool NactiEntityDoStringu(ref string cestaDxf, ref string chyba)
        {
            try
            {
                // The file is decoded as code page 1250, whatever the DXF itself declares.
                Encoding kodovani = Encoding.GetEncoding(1250);
                using (StreamReader cteni = new StreamReader(cestaDxf, kodovani))
                {
                    string strSoubor = cteni.ReadToEnd();

                    // Only the ENTITIES section is kept. The markers here and in the later scans
                    // include CRLF, so a file with bare LF line ends is rejected with the syntax
                    // error below.
                    int start = PocatekSekceEntitDxf(ref strSoubor);

                    if (start == -1)
                    {
                        chyba = "Chyba v syntaxi. Ujistěte se, že soubor je ve formátu DXF.";
                        return false;
                    }

                    // The end is the '  0' line of the ENDSEC record. The kept text runs from just
                    // after the ENTITIES line up to, but not including, that line.
                    int konec = KonecSekceEntitDxf(ref strSoubor, start);

                    if (konec == -1)
                    {
                        chyba = "Chyba v syntaxi. Ujistěte se, že soubor je ve formátu DXF.";
                        return false;
                    }
                    //Entitäten zwischenspeichern
                    string strEntity = strSoubor.Substring(start, konec - start);

                    //Dient dazu, den Inhalt dann später zu Kopieren von einer Datei in die andere Datei
                    m_strObecneEntity += strEntity;

                    //Wenn Entities zu ende sind, dann prüfen, welche Variablen vorkommen
                    if (strEntity.Length > 0)
                    {
                        // Both scans read only this section, so text and layers used in blocks or
                        // tables are not listed.
                        NactiPromenneZeStringuDoMapy(ref strEntity);
                        NactiHladinyZeStringuDoMapy(strEntity);
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception while reading or scanning, such as a missing file, ends up as this
                // message and false, so OtevriDxf does not throw for these.
                chyba = "Nepodařilo se otevřít šablonu DXF '" + m_strCestaSablony + "': " + e.Message;
                return false;
            }

            return true;

        }

        /// <summary>  
        /// <para>Diese Prozedur sucht alle Funktionskurven in der Vorlage und speichert diese
        /// in die Variable m_listHladin. Dies ist ein einfaches ListArray.</para>
        /// Parameter : Input string strEntit Entitäten-String EIngang <br/>
        /// Interne Variablen  m_listHladin  entspricht einem ListArray <br/>
        /// </summary>
        private void NactiHladinyZeStringuDoMapy(string strEntit)
        {
            // Group code 8 precedes the layer name, and the line that follows is taken as the
            // name. Names from all entity types are listed in first-seen order without duplicates.
            string strHladina = "  8\r\n";
            string strZnacka = "\r\n";
            int start = 0;

            while (true)
            {
                start = strEntit.IndexOf(strHladina, start);

                if (start == -1)
                {
                    break;
                }

                start += strHladina.Length;

                int konec = strEntit.IndexOf(strZnacka, start);

                if (konec == -1)
                {
                    break;
                }

                string strEntitaHladiny = strEntit.Substring(start, konec - start);

                //Überprüfen, ob verwendete Kurve schon in ListArray vorhanden ist, nur bei einer nicht vorhandenen
                //Kurve in ListArray eintragen
                if (!JeHladinaVListu(strEntitaHladiny, m_listHladin))
                {
                    m_listHladin.Add(strEntitaHladiny);
                }
            }
        }

        /// <summary>
        /// <para>Diese Prozedur durchsucht die DXF-Vorlage nach Variablen.</para>
        /// Parameter : strEntity <br />
        /// Internen Variablen m_listPromennych : ArrayList <br/>
        /// </summary>
        private void NactiPromenneZeStringuDoMapy(ref string strEntit)
        {
            //tří místný string pro jakoukoliv proměnnou
            string strGlobalProm = "\r\nTEXT\r\n";
            // Lists the '$' names found in the group 1 value of every TEXT entity, each once, in
            // first-seen order. Names are stored without the '$' and without a language marker
            // after it. MTEXT and other entity types are not searched, because the search string
            // must match the whole 'TEXT' line.
            string strPromenna = "\r\n  1\r\n";
            string strZnacka = "\r\n";
            int start;
            int konec;
            // Each search starts one past the previous match, which moves the loop forward. A
            // match at index 0 is never needed, because each entity name is preceded by its '  0'
            // line.
            int tmpStart = 0;

            while (true)
            {
                //nalezi nove proměnne
                start = strEntit.IndexOf(strGlobalProm, tmpStart + 1);
                if (start == -1)
                {
                    break;
                }

                //přiřazení počátku nancházející proměnné pro vyhledávání další proměnné
                tmpStart = start;

                //najít počátek zadávané proměnné s posunem 4 znaků
                start = strEntit.IndexOf(strPromenna, start);
                start += strPromenna.Length;

                //konec proměnné
                konec = strEntit.IndexOf(strZnacka, start);

                //převzetí celé proměnné
                string strNactenaPromenna = strEntit.Substring(start, konec - start);

                //kontrola, zda proměnná nebyla prázdná
                while (strNactenaPromenna.Length != 0)
                {
                    //požití definovaných znaků pro poždání
                    string strParseRadku = ParseRadekTextu(ref strNactenaPromenna);
                    // ParseRadekTextu removes one token from the front of strNactenaPromenna per
                    // pass, so this loop ends once the text is used up.
                    string strPromennaZeVzorku;

                    //určení do které proměnné uložit - do jaké proměnné uložit promněnou
                    int nZnPromenna = strParseRadku.Substring(0, 1).CompareTo(m_strVariableZnak);

                    // Example: '$&NAME', '$<NAME' and '$NAME' all list as NAME. A lone '$' and
                    // tokens starting with other markers are skipped.
                    if (strParseRadku.Length > 1 && nZnPromenna == 0)
                    {
                        if (strParseRadku.Length > 1)
                        {
                            if (strParseRadku.Substring(1, 1).CompareTo(m_strAjPrekladZnak) == 0 ||
                                strParseRadku.Substring(1, 1).CompareTo(m_strCjPrekladZnak) == 0 ||
                                strParseRadku.Substring(1, 1).CompareTo(m_strNjPrekladZnak) == 0 ||
                                strParseRadku.Substring(1, 1).CompareTo(m_strRjPrekladZnak) == 0)
                            {
                                strPromennaZeVzorku = strParseRadku.Substring(2, strParseRadku.Length - 2);
                            }
                            else
                            {
                                strPromennaZeVzorku = strParseRadku.Substring(1, strParseRadku.Length - 1);
                            }
                        }
                        else
                        {
                            strPromennaZeVzorku = strParseRadku.Substring(1, strParseRadku.Length - 1);
                        }

                        //knihovna m_listPromennych nezáleží na počtu jazycích verzí u proměnných
                        //stačí aby jazykové verze znaků podle CAD ($ % = @) byli rozděleny

                        bool duplicitni = false;

                        // Names are compared with ordinal string equality, so names differing only
                        // in case are listed separately.
                        for (int i = 0; i < m_listPromennych.Count; i++)
                        {
                            if ((string)m_listPromennych[i] == strPromennaZeVzorku)
                            {
                                //Variable doppelt - dann nicht übernehmen
                                duplicitni = true;
                                break;
                            }
                        }

                        if (!duplicitni)
                        {
                            //uložit proměnnou zadanou do aplikace do knihovny
                            m_listPromennych.Add(strPromennaZeVzorku);
                        }
                    }
                }
            }
        }

        /// <summary>  
        /// <para> Diese Prozedur sucht den Einstiegspunkt für den DXF-String </para>
        /// Parameter : <br/>
        /// ref strSoubor DXF-String <br/>
        /// Return : -1 keine Graphik in der DXF-Datei <br />
        /// Sonst start im DXF-String <br />
        /// </summary>
        internal int PocatekSekceEntitDxf(ref string strSoubor)
        {
            string retezecEntit = "ENTITIES\r\n";
            int start = strSoubor.IndexOf(retezecEntit, 0);

            if (start == -1)
            {
                return -1;
            }

            start += retezecEntit.Length;

            return start;
        }

        /// <summary>  
        /// <para> Diese Prozedur sucht den Ausstiegspunkt ab der Startposition </para>
        /// Parameter: <br/>
        /// ref strSoubor DXF-Inhalt <br/>
        /// Return: -1 wenn kein Ausstieg gefunden wurde <br />
        /// Sonst letztes Zeichen des Ausstiegs <br />
        /// </summary>
        internal int KonecSekceEntitDxf(ref string strSoubor, int startSekce)
        {
            // Searched from the section start, so an ENDSEC before the ENTITIES section is not
            // found.
            string retezecKonecEntit = "  0\r\nENDSEC";
            return strSoubor.IndexOf(retezecKonecEntit, startSekce);
        }

        /// <summary>  
        /// <para> Diese Prozedur löst eine Zeile Text aus den Definierten Kennungen auf.
        /// Nimmt also die Prefixes weg</para>
        /// Parameter : ref odecitanyRadek - Zeile, die es aufzulösen gilt <br/>
        /// Return    : die aufgelöste Zeile (ohne prefix!) <br />
        /// </summary>
        private string ParseRadekTextu(ref string odecitanyRadek)
        {
            // Cuts the first token off odecitanyRadek and returns it. The argument keeps the rest
            // and becomes empty once the last token is taken, which is what ends the callers'
            // loops. A token runs from its own marker up to the next marker character or to the
            // end, so spaces do not end it. For example, 'Text $NAME more' gives 'Text ' and then
            // '$NAME more' as one token.
            string strTextovyRadek;
            int nEndTextBefore, nEndTextLater;
            int noZnak = 1;

            int patrnostPos = odecitanyRadek.IndexOf(m_strVariableZnak + m_strAjPrekladZnak, 0);
            int patrnostNeg = odecitanyRadek.IndexOf(m_strVariableZnak + m_strCjPrekladZnak, 0);
            int patrnostPos2 = odecitanyRadek.IndexOf(m_strVariableZnak + m_strNjPrekladZnak, 0);
            int patrnostNeg2 = odecitanyRadek.IndexOf(m_strVariableZnak + m_strRjPrekladZnak, 0);

            //Pokud řádek začíná prefixem variable s prefixem jazyka, hledá se až za oběma znaky
            if (patrnostPos == 0 || patrnostNeg == 0 || patrnostPos2 == 0 || patrnostNeg2 == 0)
            {
                // A line opening with '$' plus one of the four language markers is searched from
                // index 2, so its own second character is not taken as the end of the token.
                // Otherwise the search starts at 1, which skips only the leading marker.
                noZnak = 2;
            }

            int endA = odecitanyRadek.IndexOf(m_strPrekladZnak, noZnak);
            int endR = odecitanyRadek.IndexOf(m_strRjPrekladZnak, noZnak);
            int endN = odecitanyRadek.IndexOf(m_strNjPrekladZnak, noZnak);
            int endAJ = odecitanyRadek.IndexOf(m_strAjPrekladZnak, noZnak);
            int endCJ = odecitanyRadek.IndexOf(m_strCjPrekladZnak, noZnak);

            int patrnostPos3 = odecitanyRadek.IndexOf(m_strVariableZnak + m_strAjPrekladZnak, noZnak);
            int patrnostNeg3 = odecitanyRadek.IndexOf(m_strVariableZnak + m_strCjPrekladZnak, noZnak);
            int patrnostPos4 = odecitanyRadek.IndexOf(m_strVariableZnak + m_strNjPrekladZnak, noZnak);
            int patrnostNeg4 = odecitanyRadek.IndexOf(m_strVariableZnak + m_strRjPrekladZnak, noZnak);

            if (endA != -1)
            {
                nEndTextBefore = endA;
            }
            else
            {
                nEndTextBefore = -1;
            }

            if (endR != -1)
            {
                if (endR < nEndTextBefore || nEndTextBefore == -1)
                {
                    nEndTextBefore = endR;
                }
            }

            if (endN != -1)
            {
                if (endN < nEndTextBefore || nEndTextBefore == -1)
                {
                    nEndTextBefore = endN;
                }
            }

            if (endAJ != -1)
            {
                if (endAJ < nEndTextBefore || nEndTextBefore == -1)
                {
                    nEndTextBefore = endAJ;
                }
            }
            if (endCJ != -1)
            {
                if (endCJ < nEndTextBefore || nEndTextBefore == -1)
                {
                    nEndTextBefore = endCJ;
                }
            }

            int endPromenne = odecitanyRadek.IndexOf(m_strTextZnak, noZnak);

            // The nearest '$' is the later cut candidate.
            nEndTextLater = odecitanyRadek.IndexOf(m_strVariableZnak, noZnak);
            if (patrnostPos3 != -1)
            {
                if (patrnostPos3 <= nEndTextLater || nEndTextLater == -1)
                {
                    nEndTextLater = patrnostPos3;
                }
            }
            if (patrnostNeg3 != -1)
            {
                if (patrnostNeg3 <= nEndTextLater || nEndTextLater == -1)
                {
                    nEndTextLater = patrnostNeg3;
                }
            }
            if (patrnostPos4 != -1)
            {
                if (patrnostPos4 <= nEndTextLater || nEndTextLater == -1)
                {
                    nEndTextLater = patrnostPos4;
                }
            }
            if (patrnostNeg4 != -1)
            {
                if (patrnostNeg4 <= nEndTextLater || nEndTextLater == -1)
                {
                    nEndTextLater = patrnostNeg4;
                }
            }

            // endPromenne ends as the smallest index among '@', the translate markers and '$'. A
            // candidate of -1 means that marker is absent, and it never wins.
            if (nEndTextBefore != -1)
            {
                if (nEndTextBefore < endPromenne || endPromenne == -1)
                {
                    endPromenne = nEndTextBefore;
                }
            }

            if (nEndTextLater != -1)
            {
                if (nEndTextLater < endPromenne || endPromenne == -1)
                {
                    endPromenne = nEndTextLater;
                }
            }

            // With no further marker the whole remainder is the token, minus a trailing CRLF if it
            // has one.
            if (endPromenne == -1)
            {
                bool odstranitKonceRadku;
                odstranitKonceRadku = false;
                //nalezi to koncu řádku?
                if (odecitanyRadek.Length >= 2)
                {
                    if (odecitanyRadek.Substring(odecitanyRadek.Length - 2, 2).CompareTo("\r\n") == 0)
                    {
                        odstranitKonceRadku = true;
                    }
                }

                //opět zkopírovat řádek
                if (odstranitKonceRadku)
                {
                    strTextovyRadek = odecitanyRadek.Substring(0, odecitanyRadek.Length - 2);
                }
                else
                {
                    strTextovyRadek = odecitanyRadek;
                }

                odecitanyRadek = "";
                return strTextovyRadek;
            }

            //nacte textovou cast řádku
            strTextovyRadek = odecitanyRadek.Substring(0, endPromenne);

            // The remainder starts at the cut, so its first character is the marker of the next
            // token.
            odecitanyRadek = odecitanyRadek.Substring(endPromenne, odecitanyRadek.Length - endPromenne);

            return strTextovyRadek;
        }

        /// <summary>
        /// <para>Diese Prozedur entfernt die nicht benötigten Grafiken.</para>
        /// Parameter : <br />
        /// ArrayList poleVynechanychHodnot - Liste der Grafiken, die Entfernt warden sollen <br />
        /// </summary>
        private void VynechHladiny(ArrayList poleVynechanychHodnot)
        {
            // Hashtable.Add throws ArgumentException on a repeated name and ArgumentNullException
            // on null, so the list must hold distinct, non-null names. The stored value is not
            // read.
            Hashtable mapaVynechHlad = new Hashtable();

            for (int i = 0; i < poleVynechanychHodnot.Count; i++)
            {
                //náplň, která se nemusí zpracovat
                mapaVynechHlad.Add((string)poleVynechanychHodnot[i], "a");
            }

            string zacatekEntit = "  0\r\n";

            int start = 0;
            int konec = 0;

            StringBuilder sBuilder = new StringBuilder();

            string entita = "";
            bool CyklusKonecEntit = false;

            //Iterieren durch alle Einträge
            do
            {
                start = konec;

                if (start == -1)
                {
                    break;
                }

                // Cuts the text at each '  0' group code line. Searching from start + 1 skips the
                // code line the current piece begins with. Each piece, from one code 0 to the
                // next, is kept or dropped as a whole; the last piece runs to the end of the
                // string.
                konec = m_strTransformovaneEntity.IndexOf(zacatekEntit, start + 1);

                if (konec == -1)
                {
                    CyklusKonecEntit = true;
                    konec = m_strTransformovaneEntity.Length;
                }

                entita = m_strTransformovaneEntity.Substring(start, konec - start);

                //testovat, jestli se entita nenachází v seznamu vynechaných hladin
                //pokud ne, pak se zkopíruje dále
                if (!JeVSeznamuVynechanychHladin(entita, mapaVynechHlad))
                {
                    sBuilder.Append(entita);
                }
            }
            while (!CyklusKonecEntit);

            m_strTransformovaneEntity = sBuilder.ToString();
        }

        /// <summary>
        /// <para>Diese Prozedür überprüft, ob die aktuelle Kurve als zu löschend definiert wurde. </para>
        /// Parameter : <br/>
        /// string strEntita - aktuellen Grafikbefehl <br/>
        /// Hashtable mapaVynechHlad - HashTable in der die zu Löschenden Kurven definiert sind <br/>
        /// Return : true wenn die akutelle Kurve gelöscht werden soll, sonst false
        /// </summary>
        private bool JeVSeznamuVynechanychHladin(string strEntita, Hashtable mapaVynechHlad)
        {
            string strHladina = "  8\r\n";
            string strZnacka = "\r\n";
            int zacatek = 0;

            //Position suchen
            zacatek = strEntita.IndexOf(strHladina, zacatek);

            // A piece without a group 8 line has no layer and is always kept.
            if (zacatek == -1)
            {
                return false;
            }

            zacatek += strHladina.Length;

            // Only the first group 8 value in the piece is checked, and the match is exact and
            // case-sensitive.
            int konec = strEntita.IndexOf(strZnacka, zacatek);

            if (konec == -1)
            {
                return false;
            }

            //Name der aktuellen Kurve
            string strHladinaEntity = strEntita.Substring(zacatek, konec - zacatek);

            //Überprüfen, ob aktuelle Kurve sich in der HashTable befindet
            //Wenn ja, dann true, wenn nicht, dann false
            if (mapaVynechHlad.Contains(strHladinaEntity))
            {
                return true;
            }

            //Nicht vorhanden
            return false;
        }

        /// <summary>
        /// <para>Diese Prozedur transformiert die zu übertragenen Grafiken in die Zeichnung.</para>
        /// Parameter : <br />
        /// ArrayList poleVynechanychHladin - Liste der zu löschenden Funktionskurven <br />
        /// Hashtable mapaHodnotPromennych  - Liste mit den zu übertragenen Variablen und ihren Werten <br />
        /// Slovnik objektPrekladu  - Zugriff auf die Übersetzungstabelle <br />
        /// string jazyk  - Zielsprache, deutsch - tschechisch - englisch - russisch <br />
        /// </summary>
        internal void ZkonkretizujDxf(ArrayList poleVynechanychHladin, Hashtable mapaHodnotPromennych, Slovnik objektPrekladu, string jazyk)
        {
            // Builds m_strTransformovaneEntity from the template in one of three ways. A graph
            // line is drawn when GRAF_PRUBEH_CARY is given; a grid of copies is made when one axis
            // has both a count and a distance other than zero; otherwise a single copy is made.
            // Values are read by the fixed key names below and must be strings.
            double rX = 0;
            string nzevPosunutiX = "X_START";
            double rY = 0;
            string nzevPosunutiY = "Y_START";

            int pXKrok = 0;
            string nzevKrokuX = "X_COUNT_POLE";
            double rXKrok = 0;
            string nzevDistKrokuX = "X_DIST_POLE";

            int pYKrok = 0;
            string nzevKrokuY = "Y_COUNT_POLE";
            double rYKrok = 0;
            string nzevDistKrokuY = "Y_DIST_POLE";

            //Prüfung auf LegendenWerte, wenn vorhanden, dann true
            bool jeposunLegendaX = false;
            bool jeposunLegendaY = false;

            double rLegendaXStart = 0;
            string nzevLegendaXStart = "X_LEG_START";

            double rLegendaXKrok = 0;
            string nzevLegendaXKrok = "X_LEG_KROK";

            double rLegendaYStart = 0;
            string nzevLegendaYStart = "Y_LEG_START";

            double rLegendaYKrok = 0;
            string nzevLegendaYKrok = "Y_LEG_KROK";

            bool bylCara = false;
            string strCara = "";
            string nazevCara = "GRAF_PRUBEH_CARY";
            string hodnotaCary = "0";

            string nazevHladiny = "GRAF_PRUBEH_HLADINA";

            // The graph line replaces the whole output: no template entity, substitution, layer
            // removal or shift is applied. Its layer is GRAF_PRUBEH_HLADINA if given, otherwise
            // the layer named 0.
            if (mapaHodnotPromennych.Contains(nazevCara))
            {
                bylCara = true;

                try
                {
                    strCara = (string)mapaHodnotPromennych[nazevCara];
                }
                catch
                {
                    // A value that is not a string fails the cast and falls back to the normal
                    // path.
                    bylCara = false;
                }

                if (mapaHodnotPromennych.Contains(nazevHladiny))
                {
                    hodnotaCary = (string)mapaHodnotPromennych[nazevHladiny];
                }
            }

            //průběh čáry se transformuje vždy do jednoho elementu
            if (bylCara)
            {
                m_strTransformovaneEntity = PrubehCaryGrafu(strCara, hodnotaCary);
                return;
            }

            //načítání parametrů pro posun legendy při tisku načítaných grafů při načítání elementů

            //Eingangswerte werden geholt
            if (mapaHodnotPromennych.Contains(nzevLegendaXStart))
            {
                jeposunLegendaX = true;
                try
                {
                    // Parsed with the invariant culture: '.' is the decimal point and ',' is taken
                    // as a thousands separator, so '1,5' reads as 15. A value that does not parse
                    // is ignored and leaves 0, but the legend flag is still set.
                    rLegendaXStart = Convert.ToDouble((string)mapaHodnotPromennych[nzevLegendaXStart], CultureInfo.InvariantCulture);
                }
                catch { }
            }

            if (mapaHodnotPromennych.Contains(nzevLegendaXKrok))
            {
                jeposunLegendaX = true;
                try
                {
                    rLegendaXKrok = Convert.ToDouble((string)mapaHodnotPromennych[nzevLegendaXKrok], CultureInfo.InvariantCulture);
                }
                catch { }
            }

            if (mapaHodnotPromennych.Contains(nzevLegendaYStart))
            {
                jeposunLegendaY = true;
                try
                {
                    rLegendaYStart = Convert.ToDouble((string)mapaHodnotPromennych[nzevLegendaYStart], CultureInfo.InvariantCulture);
                }
                catch { }
            }

            if (mapaHodnotPromennych.Contains(nzevLegendaYKrok))
            {
                jeposunLegendaY = true;
                try
                {
                    rLegendaYKrok = Convert.ToDouble((string)mapaHodnotPromennych[nzevLegendaYKrok], CultureInfo.InvariantCulture);
                }
                catch { }
            }

            if (mapaHodnotPromennych.Contains(nzevPosunutiX))
            {
                try
                {
                    rX = Convert.ToDouble((string)mapaHodnotPromennych[nzevPosunutiX], CultureInfo.InvariantCulture);
                }
                catch { }
            }

            if (mapaHodnotPromennych.Contains(nzevPosunutiY))
            {
                try
                {
                    rY = Convert.ToDouble((string)mapaHodnotPromennych[nzevPosunutiY], CultureInfo.InvariantCulture);
                }
                catch { }
            }

            if (mapaHodnotPromennych.Contains(nzevKrokuX))
            {
                try
                {
                    // Counts go through Convert.ToInt32, so a value like '3.0' throws, is ignored,
                    // and the count stays 0.
                    pXKrok = Convert.ToInt32((string)mapaHodnotPromennych[nzevKrokuX], CultureInfo.InvariantCulture);
                }
                catch { }
            }

            if (mapaHodnotPromennych.Contains(nzevDistKrokuX))
            {
                try
                {
                    rXKrok = Convert.ToDouble((string)mapaHodnotPromennych[nzevDistKrokuX], CultureInfo.InvariantCulture);
                }
                catch { }
            }

            if (mapaHodnotPromennych.Contains(nzevKrokuY))
            {
                try
                {
                    pYKrok = Convert.ToInt32((string)mapaHodnotPromennych[nzevKrokuY], CultureInfo.InvariantCulture);
                }
                catch { }
            }

            if (mapaHodnotPromennych.Contains(nzevDistKrokuY))
            {
                try
                {
                    rYKrok = Convert.ToDouble((string)mapaHodnotPromennych[nzevDistKrokuY], CultureInfo.InvariantCulture);
                }
                catch { }
            }

            // The grid runs if at least one axis has both a count and a distance other than zero.
            // An axis without a positive count is then set to one cell at distance 0. An axis with
            // a positive count but zero distance keeps its count, so its copies lie on top of each
            // other.
            if ((pXKrok != 0 && rXKrok != 0) || (pYKrok != 0 && rYKrok != 0))
            {
                //either one of the set on zero

                if (pXKrok <= 0)
                {
                    pXKrok = 1;
                    rXKrok = 0;
                }

                if (pYKrok <= 0)
                {
                    pYKrok = 1;
                    rYKrok = 0;
                }

                StringBuilder sbDxfEntities = new StringBuilder();

                for (int i = 0; i < pXKrok; i++)
                {
                    // Example: X_START 10, X_COUNT_POLE 3 and X_DIST_POLE 5, with no Y keys, give
                    // three copies shifted by 10, 15 and 20 in X and none in Y. The legend value x
                    // depends only on X_LEG_START and X_LEG_KROK, not on the shift.
                    double x = rLegendaXStart + i * rLegendaXKrok;
                    for (int j = 0; j < pYKrok; j++)
                    {
                        double y = rLegendaYStart + j * rLegendaYKrok;
                        // NahradPromenneApReklady appends, and the layer removal and shifts act on
                        // m_strTransformovaneEntity. It is emptied here so each cell starts from a
                        // fresh copy of the template; the finished cell is collected in
                        // sbDxfEntities.
                        m_strTransformovaneEntity = "";

                        NahradPromenneApReklady(mapaHodnotPromennych, objektPrekladu, jazyk);

                        // Per cell the steps run in this order: substitute text, drop layers,
                        // shift, then fill legend text. Layers are therefore matched on
                        // substituted text, and dropped entities are never shifted.
                        if (poleVynechanychHladin != null && poleVynechanychHladin.Count > 0)
                        {
                            //napřed smazat hlavní zobrazovací hladinu, podle které byla proměnná nebo graf promítnut
                            VynechHladiny(poleVynechanychHladin);
                        }

                        // A zero offset skips the shift, which leaves the coordinate text exactly
                        // as in the template. A shift rewrites every coordinate value (see
                        // ProvedPosun).
                        if ((rX + (rXKrok * i)) != 0)
                        {
                            //posunout
                            PosunEntityX(rX + (rXKrok * i));
                        }

                        if ((rY + (rYKrok * j)) != 0)
                        {
                            //posunout
                            PosunEntityY(rY + (rYKrok * j));
                        }

                        // X_LEG_POPIS and Y_LEG_POPIS are replaced anywhere in the cell's text,
                        // not only in TEXT values. This happens only when a matching legend key
                        // was given.
                        if (jeposunLegendaY)
                        {
                            //posunutí legendy v ose Y
                            m_strTransformovaneEntity = m_strTransformovaneEntity.Replace("Y_LEG_POPIS", y.ToString());
                        }
                        if (jeposunLegendaX)
                        {
                            //posunutí legendy v ose X
                            m_strTransformovaneEntity = m_strTransformovaneEntity.Replace("X_LEG_POPIS", x.ToString());
                        }

                        //Anfügen
                        sbDxfEntities.Append(m_strTransformovaneEntity);
                    }
                }

                // The collected grid replaces the last single cell held in
                // m_strTransformovaneEntity.
                m_strTransformovaneEntity = sbDxfEntities.ToString();
            }
            else
            {
                //posun se nedá vyvolat

                m_strTransformovaneEntity = "";

                NahradPromenneApReklady(mapaHodnotPromennych, objektPrekladu, jazyk);

                if (poleVynechanychHladin != null && poleVynechanychHladin.Count > 0)
                {
                    //napřed smazat hlavní zobrazovací hladinu, podle které byla proměnná nebo graf promítnut
                    VynechHladiny(poleVynechanychHladin);
                }

                if (rX != 0)
                {
                    //posunout
                    PosunEntityX(rX);
                }

                if (rY != 0)
                {
                    //posunout
                    PosunEntityY(rY);
                }
            }
        }

        /// <summary>
        /// <para>Diese Prozedur wandelt eine Standardkurve in einen DXF-Datensatz um. </para>
        /// Parameter : <br />
        /// string definiceCaryGrafu - Kurven Definition als String <br />
        /// string hladina - Kürzel für die Zeichnungsebene, auf der die Kurve gezeichnet werden <br />
        /// Return : String des DXF-Datensatzes <br />
        /// </summary>
        private string PrubehCaryGrafu(string definiceCaryGrafu, string hladina)
        {
            // Example: '{0,0,10,5,20,3}' gives the points (0,0), (10,5) and (20,3), drawn as the
            // lines (0,0)-(10,5) and (10,5)-(20,3). n points give n-1 lines, and fewer than two
            // points give an empty string. An unpaired last value is ignored.
            ArrayList polePrubehu = new ArrayList();

            // Braces are removed anywhere in the text, not only at the ends.
            string strNove = definiceCaryGrafu.Replace("{", "");
            strNove = strNove.Replace("}", "");

            int konec = 0;
            int zacatek = 0;
            string oddeleny = ",";

            double hodnotaBodu = 0;

            do
            {
                konec = strNove.IndexOf(oddeleny, zacatek);

                if (konec == -1)
                {
                    konec = strNove.Length;
                }

                hodnotaBodu = Convert.ToDouble(strNove.Substring(zacatek, konec - zacatek), CultureInfo.InvariantCulture);
                polePrubehu.Add(hodnotaBodu.ToString(CultureInfo.InvariantCulture));

                // zacatek passes Length only after the last item has been read, which ends the
                // loop.
                zacatek = konec + 1;
            } while ((zacatek) <= strNove.Length);

            StringBuilder sbCaraGrafu = new StringBuilder();

            string x0, y0, x1, y1;

            // i steps by 2, so each segment starts at the previous segment's end point.
            for (int i = 3; i < polePrubehu.Count; i += 2)
            {
                //souřadnice x0, y0, x1, y1
                x0 = polePrubehu[i - 3].ToString();
                y0 = polePrubehu[i - 2].ToString();
                x1 = polePrubehu[i - 1].ToString();
                y1 = polePrubehu[i].ToString();

                // Each segment is written as a complete LINE entity on layer hladina, with Z 0.0
                // at both ends (groups 30 and 31).
                sbCaraGrafu.Append(string.Format("  0\r\nLINE\r\n  5\r\n2B\r\n330\r\n1F\r\n100\r\nAcDbEntity\r\n  8\r\n{4}\r\n100\r\nAcDbLine\r\n 10\r\n{0}\r\n 20\r\n{1}\r\n 30\r\n0.0\r\n 11\r\n{2}\r\n 21\r\n{3}\r\n 31\r\n0.0\r\n",
                              x0,
                              y0,
                              x1,
                              y1,
                              hladina

                    ));
            }

            return sbCaraGrafu.ToString();
        }

        /// <summary>
        /// <para>Diese Prozedur ersetzt einen Variablennamennamen durch seinen Wert.</para>
        /// Parameter : in / out ref string radekTextu Zeile <br />
        /// Hashtable mapaHodnotPromennych Meng von Parameter und Werte <br />
        /// Slovnik objektPrekladu Übersetzungstabelle <br />
        /// string jazyk Zielsprache <br />
        /// </summary>
        private void MakeTextSubstituci(ref string radekTextu, Hashtable mapaHodnotPromennych, Slovnik objektPrekladu, string jazyk)
        {
            if (radekTextu.Length == 0)
            {
                return;
            }

            //Zeichenkette zwischenspeichern
            string zalohaTextu = radekTextu;

            //Entitäten bereinigen
            radekTextu = "";

            string strParseRadku;
            string strVysl;
            bool jeVicejazycne = false;

            //Vergleich, handelt eine jedes Name von mehreren Texten
            //Zugriffszeiger an Anfang stellen
            if (mapaHodnotPromennych != null && mapaHodnotPromennych.Count > 0)
            {
                // Whether values are plain strings or teltariaCtyrJazycnaHodnota is judged from
                // the first entry the Hashtable enumerates, and that order is not defined. The map
                // must therefore hold one value type throughout; with mixed types the casts below
                // can throw InvalidCastException. An empty or null map counts as plain strings.
                IDictionaryEnumerator enumerate = mapaHodnotPromennych.GetEnumerator();
                enumerate.MoveNext();

                if (zalohaTextu.GetType() != enumerate.Value.GetType())
                {
                    //Mehrsprachige Werte
                    jeVicejazycne = true;
                }
            }

            //Textzeichen durchlaufen und gegenprüfen
            do
            {
                strVysl = "";

                //Parse
                strParseRadku = ParseRadekTextu(ref zalohaTextu);

                //Test auf Textkennung, falls vorhanden, dann durchgehen lassen
                int nZaTEXTZnak = strParseRadku.Substring(0, 1).CompareTo(m_strTextZnak);

                //Test auf Variable zum erstzen
                int nZaVariable = strParseRadku.Substring(0, 1).CompareTo(m_strVariableZnak);

                //Variable zum erstzen mit einsprachiger Variable
                int nZaPromennaX = strParseRadku.Substring(0, 1).CompareTo(m_strPrekladZnak);

                int nZnRjPreklad = strParseRadku.Substring(0, 1).CompareTo(m_strRjPrekladZnak);
                int nZnNjPreklad = strParseRadku.Substring(0, 1).CompareTo(m_strNjPrekladZnak);
                int nZnAjPreklad = strParseRadku.Substring(0, 1).CompareTo(m_strAjPrekladZnak);
                int nZnCjPreklad = strParseRadku.Substring(0, 1).CompareTo(m_strCjPrekladZnak);

                // '@' marks literal text: only the marker is removed, with no lookup and no
                // translation.
                if (nZaTEXTZnak == 0)
                {
                    //Kein SuBber
                    strVysl = strParseRadku.Substring(1, strParseRadku.Length - 1);
                }
                //suchen, nach Kennzeichung, da Variable folgen kann
                else if (strParseRadku.Length > 1 && nZaVariable == 0)
                {
                    //Variable im SuBtext gefunden, vergleichen mit der Variablenliste aus dem Block
                    string strPromennaZeVzorku = null;
                    // With plain-string values the name is everything after '$', a language marker
                    // included, so '$<NAME' looks up '<NAME'. An unknown name leaves the token as
                    // written, '$' included. mapaHodnotPromennych must not be null here, even when
                    // it is empty.
                    if (!jeVicejazycne)
                    {
                        //Test auf Promennou
                        strPromennaZeVzorku = strParseRadku.Substring(1, strParseRadku.Length - 1);

                        if (mapaHodnotPromennych.ContainsKey(strPromennaZeVzorku))
                        {
                            strVysl = (string)mapaHodnotPromennych[strPromennaZeVzorku];
                        }
                        else
                        {
                            strVysl = strParseRadku;
                        }
                    }
                    //mnohojazyčný text!
                    else if (strParseRadku.Length > 2)
                    {
                        // With multi-language values the second character selects the language and
                        // the name starts at index 2. For example, '$*NAME' yields NjValue of
                        // NAME, '$<' RjValue, '$&' AjValue and '$>' CjValue.
                        strPromennaZeVzorku = strParseRadku.Substring(2, strParseRadku.Length - 2);

                        string znRuzneJz = strParseRadku.Substring(1, 1);

                        int nZnRuzneJzR = znRuzneJz.CompareTo(m_strRjPrekladZnak);
                        int nZnRuzneJzN = znRuzneJz.CompareTo(m_strNjPrekladZnak);
                        int nZnRuzneJzA = znRuzneJz.CompareTo(m_strAjPrekladZnak);
                        int nZnRuzneJzC = znRuzneJz.CompareTo(m_strCjPrekladZnak);

                        if (nZnRuzneJzR == 0)
                        {
                            //Bild die Übersetzung
                            if (mapaHodnotPromennych.ContainsKey(strPromennaZeVzorku))
                            {
                                strVysl = ((teltariaCtyrJazycnaHodnota)mapaHodnotPromennych[strPromennaZeVzorku]).RjValue;
                            }
                            else
                            {
                                strVysl = strParseRadku;
                            }
                        }
                        else if (nZnRuzneJzN == 0)
                        {
                            //Bild die Übersetzung
                            if (mapaHodnotPromennych.ContainsKey(strPromennaZeVzorku))
                            {
                                strVysl = ((teltariaCtyrJazycnaHodnota)mapaHodnotPromennych[strPromennaZeVzorku]).NjValue;
                            }
                            else
                            {
                                strVysl = strParseRadku;
                            }
                        }
                        else if (nZnRuzneJzA == 0)
                        {
                            //BILD DIE ÜBERSETZUNG - Das Wort wird bereits umgewandelt, da sonst die die Kombinationsworte manchmal auseinander fallen.
                            if (mapaHodnotPromennych.ContainsKey(strPromennaZeVzorku))
                            {
                                strVysl = ((teltariaCtyrJazycnaHodnota)mapaHodnotPromennych[strPromennaZeVzorku]).AjValue;
                            }
                            else
                            {
                                strVysl = strParseRadku;
                            }
                        }
                        else if (nZnRuzneJzC == 0)
                        {
                            //BILD DIE ÜBERSETZUNG - Das Wort wird bereits umgewandelt, da sonst die die Kombinationsworte manchmal auseinander fallen.
                            if (mapaHodnotPromennych.ContainsKey(strPromennaZeVzorku))
                            {
                                strVysl = ((teltariaCtyrJazycnaHodnota)mapaHodnotPromennych[strPromennaZeVzorku]).CjValue;
                            }
                            else
                            {
                                strVysl = strParseRadku;
                            }
                        }
                        else
                        {
                            //$$ - Fall
                            strPromennaZeVzorku = strParseRadku.Substring(1, strParseRadku.Length - 1);
                            // Any other second character belongs to the name, which then starts at
                            // index 1, and the token gets CjValue. So '$NAME' reads CjValue of
                            // 'NAME'.
                            if (mapaHodnotPromennych.ContainsKey(strPromennaZeVzorku))
                            {
                                strVysl = ((teltariaCtyrJazycnaHodnota)mapaHodnotPromennych[strPromennaZeVzorku]).CjValue;
                            }
                            else
                            {
                                strVysl = strParseRadku;
                            }
                        }
                        // Every multi-language result goes through
                        // PrevedSlovoProRtfDoRuskehoFontu, whatever jazyk is, including a token
                        // left unresolved.
                        objektPrekladu.PrevedSlovoProRtfDoRuskehoFontu(ref strVysl);
                    }
                    //einsprachig
                    else
                    {
                        // Reached only for multi-language maps with a two-character token such as
                        // '$A'. The one-character name is looked up, its CjValue taken, and the
                        // result translated with code CJ.
                        strPromennaZeVzorku = strParseRadku.Substring(1, strParseRadku.Length - 1);

                        if (mapaHodnotPromennych.ContainsKey(strPromennaZeVzorku))
                        {
                            strVysl = ((teltariaCtyrJazycnaHodnota)mapaHodnotPromennych[strPromennaZeVzorku]).CjValue;
                        }
                        else
                        {
                            strVysl = strParseRadku;
                        }

                        //übersetzen, wenn im Wörterbuch vorhanden (sonst gleicher Wert)
                        if (!objektPrekladu.PrevedSlovoProDxf(ref strVysl, "CJ"))
                        {
                        }
                    }
                }
                //Übersetzt für die aktuelle Sprache
                else if (strParseRadku.Length > 1 && nZaPromennaX == 0)
                {
                    // '#' translates into the requested jazyk. The four language markers below
                    // force RJ, NJ, AJ or CJ regardless of jazyk.
                    strVysl = strParseRadku.Substring(1, strParseRadku.Length - 1);
                    //übersetzen, wenn im Wörterbuch vorhanden (sonst gleicher Wert)
                    if (!objektPrekladu.PrevedSlovoProDxf(ref strVysl, jazyk))
                    {
                    }
                }
                else if (strParseRadku.Length > 1 && nZnRjPreklad == 0)
                {
                    strVysl = strParseRadku.Substring(1, strParseRadku.Length - 1);
                    //übersetzen, wenn im Wörterbuch vorhanden (sonst gleicher Wert)
                    if (!objektPrekladu.PrevedSlovoProDxf(ref strVysl, "RJ"))
                    {
                    }
                }
                else if (strParseRadku.Length > 1 && nZnNjPreklad == 0)
                {
                    strVysl = strParseRadku.Substring(1, strParseRadku.Length - 1);
                    //übersetzen, wenn im Wörterbuch vorhanden (sonst gleicher Wert)
                    if (!objektPrekladu.PrevedSlovoProDxf(ref strVysl, "NJ"))
                    {
                    }
                }
                else if (strParseRadku.Length > 1 && nZnAjPreklad == 0)
                {
                    strVysl = strParseRadku.Substring(1, strParseRadku.Length - 1);
                    //übersetzen, wenn im Wörterbuch vorhanden (sonst gleicher Wert)
                    if (!objektPrekladu.PrevedSlovoProDxf(ref strVysl, "AJ"))
                    {
                    }
                }
                else if (strParseRadku.Length > 1 && nZnCjPreklad == 0)
                {
                    strVysl = strParseRadku.Substring(1, strParseRadku.Length - 1);
                    //übersetzen, wenn im Wörterbuch vorhanden (sonst gleicher Wert)
                    if (!objektPrekladu.PrevedSlovoProDxf(ref strVysl, "CJ"))
                    {
                    }
                }
                else
                {
                    // A token that is only '#', '$' or a language marker is kept as written; a
                    // lone '@' is emptied by the first branch instead.
                    strVysl = strParseRadku;
                }

                //kompletieren
                radekTextu = radekTextu + strVysl;
            } while (zalohaTextu.Length != 0);
        }

        /// <summary>
        /// <para>Diese Prozedur ersetzt die Variablen und Übersetzungen in den Texten der Vorlage.</para>
        /// Parameter : <br />
        /// Hashtable mapaHodnotPromennych Meng von Parameter und Werte <br />
        /// Slovnik objektPrekladu Übersetzungstabelle <br />
        /// string jazyk Zielsprache <br />
        /// </summary>
        private void NahradPromenneApReklady(Hashtable mapaHodnotPromennych, Slovnik objektPrekladu, string jazyk)
        {
            // Walks the TEXT entities of the template copy m_strObecneEntity. It rewrites only the
            // group 1 value (the text) and, where present, the group 7 value (the text style);
            // everything between them is copied unchanged. The result is appended to
            // m_strTransformovaneEntity, so the caller must empty it first, as ZkonkretizujDxf
            // does before each call.
            string zacatekEntity = "\r\nTEXT\r\n";
            string prvniZnacka = "\r\n  1\r\n";
            string druhaZnacka = "\r\n";
            string tretiZnacka = "\r\n  7\r\n";
            string ctvrtaZnacka = "\r\n";

            int zacatekEntity1;
            int zacatekEntity2;

            int startPovol = 0;
            int startHledani = 0;
            int startEscape;
            int startEscape2 = 0;
            int dalsiEntita;

            int konecPomRad;

            string vstupPomRad;
            string vystupPomRad;
            string Pomukazatel;
            string strFont;

            StringBuilder sbDxfEntities = new StringBuilder();

            while (true)
            {
                //prohledavani DXF navrhu
                zacatekEntity1 = m_strObecneEntity.IndexOf(zacatekEntity, startHledani + 1);

                // startHledani moves to each TEXT match, and the next search begins one past it.
                // startPovol separately marks how far the template has already been copied into
                // sbDxfEntities.
                startHledani = zacatekEntity1;

                // After the last TEXT entity, the rest of the template is copied as is.
                if (zacatekEntity1 == -1)
                {
                    //Der ganze Entity-Bereich wird übernommen, wenn keine Variablen oder Entitäten mehr gefunden wurden
                    Pomukazatel = m_strObecneEntity.Substring(startPovol, m_strObecneEntity.Length - startPovol);

                    //Escape, kopirujeme obsah stringu do vystupu
                    sbDxfEntities.Append(Pomukazatel);

                    //Oktroyieren !!!
                    m_strTransformovaneEntity += sbDxfEntities.ToString();
                    return;
                }

                //Fortschreiten zur Variablen
                zacatekEntity2 = m_strObecneEntity.IndexOf(prvniZnacka, zacatekEntity1);
                // zacatekEntity2 is the first character of the text value, and konecPomRad its
                // end, so the text never includes the CRLF.
                zacatekEntity2 += prvniZnacka.Length;

                //Vordere Endposition wird gesucht
                konecPomRad = m_strObecneEntity.IndexOf(druhaZnacka, zacatekEntity2);

                //Position des Textstils (Schriftart) suchen
                startEscape = m_strObecneEntity.IndexOf(tretiZnacka, zacatekEntity1);

                //pouze pokud byl styl textu nalezen
                if (startEscape != -1)
                {
                    // startEscape and startEscape2 then bracket the style name.
                    startEscape += tretiZnacka.Length;
                    startEscape2 = m_strObecneEntity.IndexOf(ctvrtaZnacka, startEscape);
                }

                // dalsiEntita is searched from the end of this text, so only a later TEXT entity
                // limits which group 7 line counts as this entity's style.
                dalsiEntita = m_strObecneEntity.IndexOf(zacatekEntity, konecPomRad);

                if (dalsiEntita != -1 && dalsiEntita < startEscape)
                {
                    //styl textu patří až k další entitě
                    startEscape = -1;
                }

                //bez stylu textu - zkopírovat obsah textu
                if (startEscape == -1)
                {
                    // Copying stops at the end of the text; the CRLF after it is left for the next
                    // piece.
                    Pomukazatel = m_strObecneEntity.Substring(startPovol, zacatekEntity2 - startPovol);
                    vstupPomRad = m_strObecneEntity.Substring(zacatekEntity2, konecPomRad - zacatekEntity2);

                    //pouzit slovnik pro zpracování textu
                    MakeTextSubstituci(ref vstupPomRad, mapaHodnotPromennych, objektPrekladu, jazyk);

                    sbDxfEntities.Append(Pomukazatel);
                    //... a kopiruje obsah variable
                    sbDxfEntities.Append(vstupPomRad);

                    startPovol = konecPomRad;
                }
                //styl textu za textem
                else if (startEscape > zacatekEntity2)
                {
                    //Textová oblast
                    Pomukazatel = m_strObecneEntity.Substring(startPovol, zacatekEntity2 - startPovol);

                    //Text
                    vstupPomRad = m_strObecneEntity.Substring(zacatekEntity2, konecPomRad - zacatekEntity2);

                    //Bereich zwischen Text und Schriftart
                    vystupPomRad = m_strObecneEntity.Substring(konecPomRad, startEscape - konecPomRad);

                    //Schriftart
                    strFont = m_strObecneEntity.Substring(startEscape, startEscape2 - startEscape);

                    // The font is chosen from the raw template text before substitution, so
                    // markers inside substituted values have no effect. Order matters: '#' with
                    // jazyk RJ, or any '<', gives m_strRuskyFont before '#' with NJ or any '*' is
                    // tried. A text holding both '<' and '*' therefore gets the Russian font. The
                    // test finds a marker anywhere, including inside a '$<' prefix or as a literal
                    // character in plain text. With none of these, the template's style is kept.
                    if (jazyk == "RJ" && vstupPomRad.IndexOf(m_strPrekladZnak, 0) != -1)
                    {
                        strFont = m_strRuskyFont;
                    }
                    else if (vstupPomRad.IndexOf(m_strRjPrekladZnak, 0) != -1)
                    {
                        strFont = m_strRuskyFont;
                    }
                    else if (jazyk == "NJ" && vstupPomRad.IndexOf(m_strPrekladZnak, 0) != -1)
                    {
                        strFont = m_strNemeckyFont;
                    }
                    else if (vstupPomRad.IndexOf(m_strNjPrekladZnak, 0) != -1)
                    {
                        strFont = m_strNemeckyFont;
                    }

                    //přeložit podle slovníku
                    MakeTextSubstituci(ref vstupPomRad, mapaHodnotPromennych, objektPrekladu, jazyk);

                    sbDxfEntities.Append(Pomukazatel);
                    sbDxfEntities.Append(vstupPomRad);
                    sbDxfEntities.Append(vystupPomRad);
                    sbDxfEntities.Append(strFont);

                    // The style value has been emitted, so copying resumes at the CRLF after the
                    // style name.
                    startPovol = startEscape2;
                }
                //styl textu před textem
                else if (startEscape < zacatekEntity2)
                {
                    //Bereich bis zur Schriftart
                    Pomukazatel = m_strObecneEntity.Substring(startPovol, startEscape - startPovol);

                    //Schriftart
                    strFont = m_strObecneEntity.Substring(startEscape, startEscape2 - startEscape);

                    //Bereich zwischen Schriftart und Text
                    vystupPomRad = m_strObecneEntity.Substring(startEscape2, zacatekEntity2 - startEscape2);

                    //Text
                    vstupPomRad = m_strObecneEntity.Substring(zacatekEntity2, konecPomRad - zacatekEntity2);

                    // Same font rule as above. Here the style precedes the text, so the pieces are
                    // emitted in template order: lead-in, style, gap, text.
                    if (jazyk == "RJ" && vstupPomRad.IndexOf(m_strPrekladZnak, 0) != -1)
                    {
                        strFont = m_strRuskyFont;
                    }
                    else if (vstupPomRad.IndexOf(m_strRjPrekladZnak, 0) != -1)
                    {
                        strFont = m_strRuskyFont;
                    }
                    else if (jazyk == "NJ" && vstupPomRad.IndexOf(m_strPrekladZnak, 0) != -1)
                    {
                        strFont = m_strNemeckyFont;
                    }
                    else if (vstupPomRad.IndexOf(m_strNjPrekladZnak, 0) != -1)
                    {
                        strFont = m_strNemeckyFont;
                    }

                    //přeložit podle slovníku
                    MakeTextSubstituci(ref vstupPomRad, mapaHodnotPromennych, objektPrekladu, jazyk);

                    sbDxfEntities.Append(Pomukazatel);
                    sbDxfEntities.Append(strFont);
                    sbDxfEntities.Append(vystupPomRad);
                    sbDxfEntities.Append(vstupPomRad);

                    // Resumes after the text, since the style before it has already been written.
                    startPovol = konecPomRad;
                }
            }
        }

        /// <summary>
        /// Diese Prozedur liefert die im DXF enthaltenen Variablen <br />
        /// Paramter : ref ArrayList listPromennych - Variablenliste <br />
        /// </summary>
        public void VratSeznamPromennych(ref ArrayList listPromennych)
        {
            // Hands out the instance's own list, not a copy. Changes made by the caller affect
            // this object, and OtevriDxf or Zavri empties the list the caller holds.
            listPromennych = m_listPromennych;
        }

        /// <summary>
        /// Diese Prozedur liefert die im DXF enthaltenen Kurven <br />
        /// Paramter : ref ArrayList listHladin - Liste der Kurven <br />
        /// </summary>
        public void VratSeznamHladin(ref ArrayList listHladin)
        {
            // Also the instance's own list, not a copy.
            listHladin = m_listHladin;
        }

        /// <summary>
        /// Diese Prozedur schließt die Verbindung zur DXF-Datei.
        /// </summary>
        public void Zavri()
        {
            m_listPromennych.Clear();
            m_strObecneEntity = "";
            m_strTransformovaneEntity = "";
        }

        /// <summary>
        /// Diese Prozedur liefert den transformierten Inhalt <br />
        /// Return : Der transformierte Inhalt <br />
        /// </summary>
        public string VratTransformovaneEntity()
        {
            // Holds the result of the last ZkonkretizujDxf call; null before the first call and
            // empty after Zavri.
            return m_strTransformovaneEntity;
        }

        /// <summary>
        /// Diese Prozedur liefert den nicht-transformierten Inhalt <br />
        /// Return: nicht-transformierte Inhalt
        /// </summary>
        public string VratObecneEntity()
        {
            return m_strObecneEntity;
        }

        /// <summary>
        /// Diese Prozedur transformiert aus der DXF-Vorlage den Inhalt in die endgültige Zeichnung<br />
        /// Parameter : <br />
        /// ArrayList poleVynechanychHladin - Liste der zu löschenden Funktionskurven
        /// 
        /// </summary>
        internal void ZkonkretizujDxfSpecial(ArrayList poleVynechanychHladin, double xPosun, double yPosun, double rotace, Hashtable mapaHodnotPromennych, Slovnik objektPrekladu, string jazyk)
        {
            //Základné úpravy
            ZkonkretizujDxf(poleVynechanychHladin, mapaHodnotPromennych, objektPrekladu, jazyk);

            //posunout
            PosunEntityX(xPosun);

            //posunout
            PosunEntityY(yPosun);
        }

        /// <summary>
        /// <para>Diese Prozedur transferiert Positionsinformationen von Funktionskurven in X-Richtung</para>
        /// </summary>
        private void PosunEntityX(double xPosun)
        {
            // Group 10 holds the X of the first point and 11 that of the second point. Both are
            // moved, so the geometry is shifted, not stretched.
            string strId = "\r\n 10\r\n";

            PosunEntity(xPosun, strId);

            strId = "\r\n 11\r\n";

            PosunEntity(xPosun, strId);
        }

        /// <summary>
        /// <para>Diese Prozedur  transferiert Positionsinformationen von Funktionskurven in Y-Richtung</para>
        /// </summary>
        private void PosunEntityY(double yPosun)
        {
            string strId = "\r\n 20\r\n";

            PosunEntity(yPosun, strId);

            strId = "\r\n 21\r\n";

            PosunEntity(yPosun, strId);
        }

        /// <summary>
        /// <para>Diese Prozedur transferiert Positionsinformationen von Funktionskurven.</para>
        /// Parameter : <br />
        /// double posun - Wert, um den das Objekt verschoben werden muss <br />
        /// string strId - Beginn der Prozedur <br />
        /// </summary>
        private void PosunEntity(double posun, string strId)
        {
            // Adds posun to the value line after every occurrence of strId, whatever the entity
            // type. Every such value must be a number in invariant format. Otherwise ProvedPosun
            // throws FormatException and m_strTransformovaneEntity is left as it was.
            StringBuilder sbDxfEntities = new StringBuilder();
            string strSentByEntity;

            int zacatekOblasti = 0;
            int start, konec;

            string prvniZnacka = strId;
            string druhaZnacka = "\r\n";
            string posunutaEntita = null;

            //posledny index  (directly after the point)
            int i = m_strTransformovaneEntity.Length;

            while (true)
            {
                //prohledavat DXF soubor
                start = m_strTransformovaneEntity.IndexOf(prvniZnacka, zacatekOblasti);

                if (start == -1)
                {
                    //Der ganze Entity-Bereich wird übernommen, wenn keine Variablen oder Entitäten mehr gefunden wurden
                    sbDxfEntities.Append(m_strTransformovaneEntity.Substring(zacatekOblasti, i - zacatekOblasti));

                    //Oktroyieren !!!
                    m_strTransformovaneEntity = sbDxfEntities.ToString();
                    return;
                }

                //za značkou následuje řádek s hodnotou
                start += prvniZnacka.Length;

                // The value runs to the next CRLF. Copying restarts at that CRLF, so line breaks
                // are kept.
                konec = m_strTransformovaneEntity.IndexOf(druhaZnacka, start);

                strSentByEntity = m_strTransformovaneEntity.Substring(zacatekOblasti, start - zacatekOblasti);
                sbDxfEntities.Append(strSentByEntity);

                // sprostředkovat entita
                posunutaEntita = m_strTransformovaneEntity.Substring(start, konec - start);

                //ošetřit pro posunutí
                ProvedPosun(posun, ref posunutaEntita);

                //Dostat se zpět do entity
                sbDxfEntities.Append(posunutaEntita);

                //zkopíruj zbylou oblast - posun pozici!
                zacatekOblasti = konec;
            }
        }

        /// <summary>
        /// <para>Diese Prozedur verschiebt einen Datensatz.</para>
        /// Parameter : <br />
        /// double posun - Betrag der Verschiebung <br />
        /// ref string oldRadek - Datensatz, der verschoben werden soll <br />
        /// </summary>
        private void ProvedPosun(double posun, ref string oldRadek)
        {
            // Example: '10.000' shifted by 5 becomes '15'. The text is rebuilt by double.ToString,
            // so the template's number of decimals is not kept.
            double rDobrada = Convert.ToDouble(oldRadek, CultureInfo.InvariantCulture);
            rDobrada += posun;
            oldRadek = rDobrada.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// <para>Diese Prozedur stellt fest, ob die aktuelle Kurve in der Liste enthalten ist.</para>
        /// Parameter : <br />
        /// string strHladina - Aktuelle Kurve <br />
        /// ArrayList listHladin - Liste der Funktionskurven <br />
        /// </summary>
        private bool JeHladinaVListu(string strHladina, ArrayList listHladin)
        {
            // A null list counts as containing nothing. Names are compared ordinally and
            // case-sensitively.
            if (listHladin == null)
            {
                return false;
            }

            //Iterieren durch die Liste
            for (int i = 0; i < listHladin.Count; i++)
            {
                if ((string)listHladin[i] == strHladina)
                {
                    return true;
                }
            }

            return false;
        }

    } //Ende Class
} //Ende Namespace
