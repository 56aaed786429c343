/*
 * Loads a tab-separated table from a UTF-16 text file into memory and answers lookups by column
 * name and by the value in the first column, which acts as the row selector. OtevriTabulku must
 * succeed before the lookup methods are used. It can decrypt each line through Sifrovani and drops
 * lines that start with the "**" marker. The first remaining line gives the column names, the
 * second the descriptions, and the rest the data rows, all stored in the lists and maps every
 * lookup reads. A lookup either picks one row by selector (exact, nearest lower or higher,
 * strictly lower or higher), interpolates linearly between the two rows around a numeric selector,
 * or filters rows by name/operator/value restrictions. ZavriTabulku empties that state so the file
 * can be read again, and VratKompletniObsahTabulky rereads the file on its own without touching
 * it.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Globalization;
using System.Windows.Forms;
using System.Text.RegularExpressions;


  using evriVan;






 
namespace evriVan
{
    public class Tabulka
    {
        /// <summary>
        /// Prefix that marks a comment line; OtevriTabulku drops such lines entirely, while
        /// VratKompletniObsahTabulky keeps those after the header as one-element entries.
        /// </summary>
        public const string ZNAK_POZNAMKA = "**";
        
        /// <summary>
        /// Set by the constructor from ZNAK_POZNAMKA; both file readers compare the start of each
        /// line against it.
        /// </summary>
        private string m_znakPoznamky;
        /// <summary>
        /// Path of the table file; OtevriTabulku and VratKompletniObsahTabulky both open it afresh
        /// on every read.
        /// </summary>
        private string m_AbsolutniCesta = "";
        
        //Pole promìnných, které v tabulce jsou
        private System.Collections.ArrayList m_ListPromennych = new System.Collections.ArrayList(1);

        /// <summary>
        /// Maps each column name to its zero-based column index, e.g. the name line
        /// "P01\tP02\tNcelk" gives P01→0, P02→1, Ncelk→2; a repeated name makes the open fail.
        /// </summary>
        private System.Collections.Hashtable m_mapaPromennych = new System.Collections.Hashtable();

        //Pole popisu promennych v naètené tabulce
        private System.Collections.ArrayList m_ListPopisuPromennych = new System.Collections.ArrayList(1);


        //Pole selektorù v naètené tabulce
        private System.Collections.ArrayList m_ListSelectoru = new System.Collections.ArrayList(1);

        /// <summary>
        /// Maps a selector to the index of its line among the non-comment lines, so the first data
        /// row is stored as 2; only the first row with a given selector is kept.
        /// </summary>
        private System.Collections.Hashtable m_mapaSelektoru = new Hashtable();

        //Všechna data z tabulky bez hlavièek
        private System.Collections.ArrayList m_ListData = new System.Collections.ArrayList(1);

        //Všechna data z tabulky bez hlavièek
        private System.Collections.ArrayList m_ListDataPole = new System.Collections.ArrayList();

        /// <summary>
        /// Identifier handed in by the constructor and only returned by VratID.
        /// </summary>
        long m_ID = 0;

        /// <summary>
        /// Hands back the internal selector list itself, not a copy, so changes made through it
        /// alter this table, and ZavriTabulku empties it for the caller too.
        /// </summary>
        public void VratPoleSelectoru(ref ArrayList pole)
        {
            pole = m_ListSelectoru;
        }

       /// <summary>
       /// Only stores settings; nothing is read from disk until OtevriTabulku is called.
       /// </summary>
       public Tabulka(long ID, string absolutniCesta)
        {
            m_AbsolutniCesta = absolutniCesta;
            m_ID = ID;
            m_znakPoznamky = Tabulka.ZNAK_POZNAMKA;
        }

        /// <summary>
        /// When set, every line read from the file goes through Sifrovani.RozsifrujRetezec before
        /// parsing; it stays set for later reads, VratKompletniObsahTabulky included.
        /// </summary>
        bool m_bSifrovanaTabulka = false;

        /// <summary>
        /// An already open table returns true without rereading, so a changed flag only takes
        /// effect after ZavriTabulku.
        /// </summary>
        public bool OtevriTabulkuSeSifrou(bool bSifrovanaTabulka, out string chyba)
        {
            m_bSifrovanaTabulka = bSifrovanaTabulka;
            return OtevriTabulku(out chyba);
        }
        
         /// <summary>
         /// Shows any error text in a message box; a file with too few valid lines fails with an
         /// empty error text, so that case returns false with no message.
         /// </summary>
         public bool OtevriTabulku()
        {
            string chyb = "";
            bool b = OtevriTabulku(out chyb);
            if (chyb != "")
            {
                MessageBox.Show(chyb);
            }
            return b;
        }

        /// <summary>
        /// Set only at the end of a fully successful parse; while true, OtevriTabulku returns at
        /// once without touching the file.
        /// </summary>
        bool m_bOtevrena = false;

        //21.4.2011 formát tabulky v textovém souboru:
        //1. á¹™ï¿½dek názvy promìnných oddìlené tabulátorem
        //2. á¹™ï¿½dek popis sloupcù 
        //OD 3. á¹™ï¿½dku TABULKA HODNOT
        /* napø:
P01	P02	Ncelk
Popis P01	Popis P02	Popis N
0.21	0.35	471185025
etc...*/
        public bool OtevriTabulku(out string chyba)
        {
            chyba = "";
            if (m_bOtevrena)
            {
                return true;
            }
            // Clears leftovers before parsing again, including lists partly filled by an earlier
            // failed open.
            ZavriTabulku();
            try
            {
                //  Create an instance of StreamReader to read from a file.
                // The using statement also closes the StreamReader.
                Encoding enc = System.Text.Encoding.Unicode;
                // The reader starts as UTF-16 little-endian but switches when the file begins with
                // a byte order mark of another encoding.
                using (StreamReader sr = new StreamReader(m_AbsolutniCesta, enc))
                {
                    string dReadedLine2;
                    string line;
					int iCount = 0; //Poèet platných ¹ádku (poznámky pøeskoèeny)
                    ArrayList listNactenych = new ArrayList(1);
                    while ((line = sr.ReadLine()) != null)
                    {
                        if (m_bSifrovanaTabulka)
						{
						    dReadedLine2 = Sifrovani.RozsifrujRetezec(line);
						}
                        else
                        {
                            dReadedLine2 = line;
                        }

						//21.4.2011 radek, ktery zacina znakem pro poznamku, se preskakuje
						if (dReadedLine2.Length < m_znakPoznamky.Length || (!dReadedLine2.Substring(0, m_znakPoznamky.Length).Equals(m_znakPoznamky)))
						{
							iCount++;
	                        listNactenych.Add(dReadedLine2);  

						}
                    }
					//Pokud tabulka nema alespon 3 platne radky, je prazdna => neotevrena
					if (iCount <= 2)
					{
						// At least the name line, the description line and one data row are
						// needed; fewer valid lines fail with chyba left empty.
						return false;
					}

                    //Jmena promennych

                    string celyRadek = (string)listNactenych[0];
                    int pocetZnaku = celyRadek.Length;
                    char[] vodorovnychTabulatoru_chars = { '\t' };
                    string hodnota;

                    // The loop walks the name line tab by tab: indexZacatku holds the previous tab
                    // (−1 before the first field), and each field is the text up to the next tab,
                    // with the last one running to the end of the line. With "A\tB" the tab at 1
                    // yields "A" and the line end yields "B".
                    int posledniIndex = 0;
                    int indexZacatku = -1;
                    int PoradiPromenne = 0;
                    
                    for (; ; )
                    {
                        posledniIndex = celyRadek.IndexOf("\t", posledniIndex + 1);
                        if (posledniIndex == -1)
                        {
                            hodnota = celyRadek.Substring(indexZacatku + 1, pocetZnaku - indexZacatku - 1);
                            m_ListPromennych.Add(hodnota);
                            // The name has already been added to m_ListPromennych when this check
                            // fails, so that partial state stays until ZavriTabulku or the next
                            // open clears it.
                            if (m_mapaPromennych.ContainsKey(hodnota))
                            {
                                chyba = "V tabulce je použit pro sloupce vícekrát stejný název " + hodnota + ".";
                                return false;
                            }
                            // The last field gets the current count as its index, so the column
                            // count equals the number of fields on the name line.
                            m_mapaPromennych.Add(hodnota, PoradiPromenne);
                            break;
                        }
                        else
                        {
                            hodnota = celyRadek.Substring(indexZacatku + 1, posledniIndex - indexZacatku - 1);
                            indexZacatku = posledniIndex;
                            m_ListPromennych.Add(hodnota);
                            if (m_mapaPromennych.ContainsKey(hodnota))
                            {
                                chyba = "V tabulce je použit pro sloupce vícekrát stejný název " + hodnota + ".";
                                return false;
                            }
                            m_mapaPromennych.Add(hodnota, PoradiPromenne);

                            PoradiPromenne++;
                        }
                    }


                    //Popisy promnìnných


                    celyRadek = (string)listNactenych[1];
                     pocetZnaku = celyRadek.Length;
                    
                     // Descriptions are split the same way but are not checked against the number
                     // of names; description i belongs to column i only by position.
                     posledniIndex = 0;
                     indexZacatku = -1;
                    for (; ;)
                    {
                        posledniIndex = celyRadek.IndexOf("\t", posledniIndex + 1);
                        if (posledniIndex == -1)
                        {
                            hodnota = celyRadek.Substring(indexZacatku + 1, pocetZnaku - indexZacatku - 1);
                            m_ListPopisuPromennych.Add(hodnota);
                            break;
                        }
                        else
                        {
                            hodnota = celyRadek.Substring(indexZacatku + 1, posledniIndex - indexZacatku - 1);
                            indexZacatku = posledniIndex;
                            m_ListPopisuPromennych.Add(hodnota);
                        }
                    }
                    
                    //Selektory v tabulce

                    int poc = listNactenych.Count;
                    int t;
                    int pocetPromennych = m_ListPromennych.Count;
                    // Valid line i becomes data row i − 2. m_ListData, m_ListSelectoru and
                    // m_ListDataPole grow in step, so one index addresses the same row in all
                    // three.
                    for (int i = 2; i < poc; i++)
                    {
                        celyRadek = (string)listNactenych[i];
                        m_ListData.Add(celyRadek);
                        pocetZnaku = celyRadek.Length;

                        posledniIndex = 0;
                        t = 0;
                        
                        indexZacatku = -1;

                        // Counts fields as one more than the tabs found, because t grows once per
                        // search including the final failing one; "a\tb\tc" gives t = 3.
                        do
                        {
                            posledniIndex = celyRadek.IndexOf("\t", posledniIndex + 1);
                            t++;
                        }
                        while (posledniIndex != -1);

                        // Every data row must have exactly as many fields as there are column
                        // names; the first mismatch ends the open with the row text in chyba.
                        if (t != pocetPromennych)
                        {
                            chyba = string.Format("Tabulka: {0}. Chybný počet sloupců na řádce: {1}", m_AbsolutniCesta, celyRadek);
                            return false;
                        }

                       

                        // The selector is the first field: the text before the first tab, or the
                        // whole line when it has none.
                        posledniIndex = celyRadek.IndexOf("\t", 0);
                        if (posledniIndex == -1)
                        {
                            hodnota = celyRadek.Substring(0, pocetZnaku);
                            m_ListSelectoru.Add(hodnota);
                            // Repeated selectors stay in m_ListSelectoru in file order, but the
                            // map keeps the line index of the first one only.
                            if (!m_mapaSelektoru.ContainsKey(hodnota))
                            {
                                m_mapaSelektoru.Add(hodnota, i);
                            }
                        }
                        else
                        {
                            hodnota = celyRadek.Substring(0, posledniIndex);
                            m_ListSelectoru.Add(hodnota);
                            if (!m_mapaSelektoru.ContainsKey(hodnota))
                            {
                                m_mapaSelektoru.Add(hodnota, i);
                            }
                        }

                        // VratHodnoty and VratHodnotuPromenneSelektorRetezec read this split copy,
                        // while the other lookups re-split the raw line from m_ListData.
                        m_ListDataPole.Add(celyRadek.Split(vodorovnychTabulatoru_chars));

                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception while opening or reading ends the open with its message in chyba,
                // and m_bOtevrena stays false.
                chyba = ex.Message;
                Console.WriteLine("The file could not be read:");
                Console.WriteLine(ex.Message);
                return false;
            }
            m_bOtevrena = true;
            return true;
        }

        
        
        public long VratID()
        {
            return m_ID;
        }
        //19.11.2009
        public int PocetRadku
        {
            // Number of data rows, header lines excluded; zero before a successful open.
            get
            {
                int pocet = 0;
                if (m_ListSelectoru != null)
                {
                    pocet = m_ListSelectoru.Count;
                }
                return pocet;

            }
        }

        
        //27.2.2010
        public int PocetSloupcu
        {
            get
            {
                // Number of column names taken from the first valid line.
                int pocet = 0;
                if (m_ListPromennych != null)
                {
                    pocet = m_ListPromennych.Count;
                }
                return pocet;
            }
        }



        #region VratHodnotuPromenne

       

        /// <summary>
        /// Exact selector lookup that returns "" for an unknown column. When no row matches the
        /// selector it returns the value from the first data row, because the inner call's false
        /// result is dropped here.
        /// </summary>
        public string VratHodnotuPromenne(string jmenoPromenne, string hodnotaSelectoru)
        {
            string hodnotaPromenne = "";
            VratHodnotuPromenne(jmenoPromenne, hodnotaSelectoru, ref hodnotaPromenne, TypVyberuVtabulce.ePresneRovno);

            return hodnotaPromenne;
        }


        /// <summary>
        /// Filters the rows by every restriction in poleSelectoru, each a string[] of column name,
        /// operator and value, and returns the requested column of the remaining rows in file
        /// order. All restrictions are validated before any filtering starts, so one bad entry
        /// fails the call with nothing returned. No remaining rows still gives true with an empty
        /// array.
        /// </summary>
        public bool VratHodnoty(string jmenoPromenne, ArrayList poleSelectoru, out string[] hodnoty, ref string chyba)
        {
            hodnoty = null;
            int indexVracenePromenne = VratIndexPromenne(ref jmenoPromenne);
            if (indexVracenePromenne == -1)
            {
                chyba = "Nepodařilo se najít sloupec '" + jmenoPromenne + "'.";
                return false;
            }

            Regex regex = new Regex(@"^(0+|0+\.0*|0+,0*)$");

            foreach(string[] poleRestrikcnichProm in poleSelectoru)
            {
                string nazevPromenne = poleRestrikcnichProm[0].Trim();
                string operace = poleRestrikcnichProm[1].Trim();
                string hodnota = poleRestrikcnichProm[2].Trim();

               
               
               
                if(VratIndexPromenne(ref nazevPromenne) == -1)
                {
                    chyba = "Nepodařilo se najít sloupec '" + nazevPromenne + "'.";
                    return false;
                }

                // The accepted operators are == (text equality), <= and >= (numeric), << (nearest
                // strictly lower) and >> (nearest strictly higher).
                if(operace != "==" && operace != "<=" && operace != ">=" && operace != "<<" && operace != ">>")
                {
                    chyba = "Neznámá operace '" + operace + "'.";
                    return false;
                }

                if(operace == "<=" || operace == ">=" || operace == "<<" || operace == ">>")
                {
                    if(Global.ToDouble(hodnota) == 0 && !regex.IsMatch(hodnota))
                    {
                        chyba = "Hodnota selektoru '" + hodnota + "' pro operátor '" + operace + "' není číslem.";
                        return false;
                    }
                }
                    
            }

            // Working set of split rows, narrowed by each restriction in the given order; filling
            // a new list leaves m_ListDataPole itself unchanged.
            ArrayList listVybranychIndexu = new ArrayList(m_ListDataPole);

            foreach (string[] poleRestrikcnichProm in poleSelectoru)
            {
                string nazevPromenne = poleRestrikcnichProm[0].Trim();
                string operace = poleRestrikcnichProm[1].Trim();
                string hodnota = poleRestrikcnichProm[2].Trim();

                int indexPromenne = VratIndexPromenne(ref nazevPromenne);

                if(operace == "==")
                {
                    ArrayList nova = new ArrayList();
                    foreach(string[] pole in listVybranychIndexu)
                    {
                        string buneka = pole[indexPromenne];
                        string bunekaTrim = buneka.Trim();
                        // Both sides are trimmed and compared as text, so "1.0" does not match
                        // "1".
                        if (bunekaTrim == hodnota)
                        {
                            nova.Add(pole);
                        }
                    }

                    listVybranychIndexu = nova;
                }
                else if(operace == "<=" || operace == ">=")
                {
                    double hodnotaDouble = Global.ToDouble(hodnota); ;

                    ArrayList nova = new ArrayList();
                    foreach (string[] pole in listVybranychIndexu)
                    {
                        string buneka = pole[indexPromenne];
                        string bunekaTrim = buneka.Trim();
                        double bunekaDouble = Global.ToDouble(bunekaTrim);

                        // Only rows still in the working set are checked, but a single non-numeric
                        // cell among them fails the whole call.
                        if(bunekaDouble == 0 && !regex.IsMatch(bunekaTrim))
                        {
                            chyba = "Hodnota '" + bunekaTrim + "' ve sloupci  " + nazevPromenne + " není číslem.";
                            return false;
                        }

                        if (operace == "<=")
                        {
                            if(bunekaDouble <= hodnotaDouble)
                            {
                                nova.Add(pole);
                            }
                        }
                        else if (operace == ">=")
                        {
                            if(bunekaDouble >= hodnotaDouble)
                            {
                                nova.Add(pole);
                            }
                        }
                    }
                    listVybranychIndexu = nova;
                }
                else if(operace == "<<" || operace == ">>")
                {
                    double hodnotaDouble = Global.ToDouble(hodnota);
                    // Starting at the far end of the double range makes the first cell on the
                    // correct side always become the best candidate.
                    double nejhPriblizeni = operace == "<<" ? Double.MinValue : Double.MaxValue;

                    foreach (string[] pole in listVybranychIndexu)
                    {
                        string buneka = pole[indexPromenne];
                        string bunekaTrim = buneka.Trim();
                        double bunekaDouble = Global.ToDouble(bunekaTrim);

                        if (bunekaDouble == 0 && !regex.IsMatch(bunekaTrim))
                        {
                            chyba = "Hodnota '" + bunekaTrim + "' ve sloupci  " + nazevPromenne + " není číslem.";
                            return false;
                        }

                        if (operace == "<<") //nejbližší nižší
                        {
                            // Keeps the largest cell strictly below the target; cells 10, 20, 30
                            // with << 25 give 20, and a cell equal to the target never counts.
                            if(bunekaDouble < hodnotaDouble && bunekaDouble > nejhPriblizeni)
                            {
                                nejhPriblizeni = bunekaDouble;
                            }
                        }
                        else //nejbližší vyšší
                        {
                            if (bunekaDouble > hodnotaDouble && bunekaDouble < nejhPriblizeni)
                            {
                                nejhPriblizeni = bunekaDouble;
                            }
                        }
                    }

                    // This second pass keeps every row whose cell equals the chosen value, so tied
                    // rows survive together. If no cell was on the correct side, the candidate
                    // stays at MinValue or MaxValue and normally no row remains.
                    ArrayList nova = new ArrayList();

                    foreach (string[] pole in listVybranychIndexu)
                    {
                        string buneka = pole[indexPromenne];
                        string bunekaTrim = buneka.Trim();
                        double bunekaDouble = Global.ToDouble(bunekaTrim);
                        if (bunekaDouble == nejhPriblizeni)
                        {
                            nova.Add(pole);
                        }
                    }

                    listVybranychIndexu = nova;
                }

                // Once no rows remain, later restrictions cannot add any back, so the loop stops
                // early.
                if (listVybranychIndexu.Count == 0)
                {
                    break;
                }
            }

            hodnoty = new string[listVybranychIndexu.Count];
            for(int i = 0; i < listVybranychIndexu.Count; i++)
            {
                hodnoty[i] = ((string[])listVybranychIndexu[i])[indexVracenePromenne];
            }

            return true;
        }


        //8.6.2013
        private double VratHodnotuPromenneKopec(string hodnotaSelectoru, ref string hodnotaPromenne, double hledanaHodnotaVkopci)
        {
            // Finds where the row's value at hodnotaSelectoru crosses hledanaHodnotaVkopci across
            // the columns from index 1 on, then interpolates between the numeric names of the two
            // columns on either side of that crossing. Column values come through
            // VratHodnotuPromenneInter, so a selector that falls between rows is interpolated
            // first. Any failure or exception yields 0 and an empty hodnotaPromenne.
            try
            {
                //Poznámka pro budoucí programátory:
                //(MATHCAD) Kopec se dá vytvèoit uvnitø tabulky! mám provést následující:
                //1. Vyhledat v tabulce prvni výskyt svislého kopepcce (do prvních 3 sloupù + 1.selektor)
                //2. Provést dvoulinerání pro 1 promìnnou, která je mimo ty první 3 stloupce + 1. selektor
                //Vstupní parametry:
                //        * Jménoi promìnné v tabulce MathCADu, ze kter øc dostat vrchní mez kopce
                //        * Vstupní selektor

                //*****************************************************************************
                //Od takové je urèen limitový stav, který mi nesmí pøekroèit svislý kopeec v tabulce.

                //Funkcionalita bude taková, že zjistit na jakém prvním sloupci s promìnnými je superman a s vrchní mezi kopce
                //a potom provést dvoulineární interpolaci.
                 
                //Protože ale nevím, jak je v rámci této metody náronezá, (je to MATCH) tak pudu jednodušší cestou: pudu do
                //do druhého sloupce promenných a vezmu supreamna z tabule.

               

                if (PocetRadku < 2 || PocetSloupcu < 3)
                {
                    // With fewer than two data rows or three columns there is no pair of rows or
                    // columns to work with.
                    hodnotaPromenne = "";
                    return 0;
                }


                string hodnotaPromneneKopec = "";
                bool bSupermanJeVtab = false;
                double hodnotaPromenneDouble = 0;

                // Column 1 sets the starting side: bSupermanJeVtab becomes true when its value is
                // at or above the target.
                if (!VratHodnotuPromenneInter(1, hodnotaSelectoru, ref hodnotaPromneneKopec))
                {
                    hodnotaPromenne = "";
                    return 0;
                }
                hodnotaPromenneDouble = Convert.ToDouble(hodnotaPromneneKopec, System.Globalization.CultureInfo.InvariantCulture);

                if (hodnotaPromenneDouble < hledanaHodnotaVkopci)
                {
                    bSupermanJeVtab = false;
                }
                else
                {
                    bSupermanJeVtab = true;
                }
                int indexSuperman = -1;

                

                //Najdu sloupec, kde mám iterpolaci 
                for (int iPromenna = 2; iPromenna < this.PocetSloupcu; iPromenna++)
                {
                    // Scans from column 2 for the first column on the other side of the target
                    // than column 1; columns on the same side are skipped.
                    if (!VratHodnotuPromenneInter(iPromenna, hodnotaSelectoru, ref hodnotaPromneneKopec))
	                {
		                 hodnotaPromenne = "";
                        return 0;
	                }
                    hodnotaPromenneDouble = Convert.ToDouble(hodnotaPromneneKopec, System.Globalization.CultureInfo.InvariantCulture);
                    if (hodnotaPromenneDouble < hledanaHodnotaVkopci)
                    {
                        if (!bSupermanJeVtab)
                        {
                            continue;
                        }
                        else
                        {
                            indexSuperman = iPromenna;
                            break;
                        }
                    }
                    else
                    {
                        if (!bSupermanJeVtab)
                        {
                            indexSuperman = iPromenna;
                            break;
                        }
                    }
                }

                // No column changes side, so there is nothing to interpolate.
                if (indexSuperman == -1)
                {
                    hodnotaPromenne = "";
                    return 0;
                }
                // hodnotaPromenneDouble still holds the value of the crossing column, because the
                // loop broke right after reading it.
                double supermanDouble = hodnotaPromenneDouble;

                string doprava = "";
                VratHodnotuPromenneInter(indexSuperman - 1, hodnotaSelectoru, ref doprava);

                double doupravaDouble = Convert.ToDouble(doprava, System.Globalization.CultureInfo.InvariantCulture);

                // The names of the two bracketing columns must themselves be invariant-culture
                // numbers; they serve as the x axis of the interpolation.
                double sX_Promenna = Convert.ToDouble((string)m_ListPromennych[indexSuperman - 1], System.Globalization.CultureInfo.InvariantCulture);
                double dX_Promenna = Convert.ToDouble((string)m_ListPromennych[indexSuperman], System.Globalization.CultureInfo.InvariantCulture);

                // Solves for the x at which the line through (sX, doprava) and (dX, superman)
                // reaches the target. Columns named 1 and 2 with values 10 and 20 and a target of
                // 15 give 1 + (15 − 10) × (2 − 1) / (20 − 10) = 1.5.
                double hodnota = (sX_Promenna +
                                  (hledanaHodnotaVkopci - doupravaDouble)
                                  * (dX_Promenna - sX_Promenna)
                                  / (supermanDouble - doupravaDouble)
                                );

                // ToString uses the current culture, so a decimal comma is turned into a dot,
                // keeping the text readable by the invariant-culture conversions used elsewhere
                // here.
                hodnotaPromenne = hodnota.ToString().Replace(",", ".");


                return hodnota;


            }
            catch
            {
                hodnotaPromenne = "";
                return 0;
            }
           
        }

        /// <summary>
        /// Returns the cell of column indexPromenne for the row whose selector equals
        /// hodnotaSelectoru. When no row matches, it returns a value interpolated between the
        /// nearest lower and nearest higher rows. Both rows' selectors and cells must then be
        /// invariant-culture numbers, and any conversion failure gives false with an empty result.
        /// </summary>
        private bool VratHodnotuPromenneInter(int indexPromenne, string hodnotaSelectoru, ref string hodnotaPromenne)
        {
            //(MATHCAD) 11.2.2012: nebudu ji pouívat jako interpolaci, ale jako metdoda, která provede interpolaci pokud je potøeba.
            //***********************************************************************************************************
            try
            {
                // Needs two rows, so a one-row table fails even when its selector would match
                // exactly.
                if (this.PocetRadku < 2)
                {
                    hodnotaPromenne = "";
                    return false;
                }
                double interpolovanaHodnota; // PRVEK
                // An exact text or numeric match returns the raw cell text without conversion.
                int nejblizsiNizsi = VratRadekSelectoru(ref hodnotaSelectoru, TypVyberuVtabulce.ePresneRovno);
                if (nejblizsiNizsi != -1)
                {
                    hodnotaPromenne = VratHodnotuPromennePrimo(indexPromenne, nejblizsiNizsi);
                    return true;

                }

                nejblizsiNizsi = VratRadekSelectoru(ref hodnotaSelectoru, TypVyberuVtabulce.eNejblizsiNizsi);
                int nejblizsiVyssi = VratRadekSelectoru(ref hodnotaSelectoru, TypVyberuVtabulce.eNejblizsiVyssi);

                // A non-numeric selector throws here and ends in the catch block.
                double hodnotaSelectoruDouble = Convert.ToDouble(hodnotaSelectoru, System.Globalization.CultureInfo.InvariantCulture);
                // Exact matches were already returned, so normally the two neighbours lie on
                // opposite sides of the selector and the divisor is not zero.
                if (nejblizsiNizsi != -1 && nejblizsiVyssi != -1)
                {
                    double selektorNizsi = Convert.ToDouble(VratHodnotuPromennePrimo(0, nejblizsiNizsi), System.Globalization.CultureInfo.InvariantCulture);

                    double selektorVyssi = Convert.ToDouble(VratHodnotuPromennePrimo(0, nejblizsiVyssi), System.Globalization.CultureInfo.InvariantCulture);

                    double hodnotaNizsi = Convert.ToDouble(VratHodnotuPromennePrimo(indexPromenne, nejblizsiNizsi), System.Globalization.CultureInfo.InvariantCulture);

                    double hodnotaVyssi = Convert.ToDouble(VratHodnotuPromennePrimo(indexPromenne, nejblizsiVyssi), System.Globalization.CultureInfo.InvariantCulture);



                    #region Interpolace
                    // Linear interpolation between the lower row and the higher row. With selectors
                    // 10 and 20, values 100 and 200 and a selector of 12, the result is (12 - 10) /
                    // (20 - 10) * (200 - 100) + 100 = 120.
                    interpolovanaHodnota = (hodnotaSelectoruDouble - selektorNizsi) / (selektorVyssi - selektorNizsi) * (hodnotaVyssi - hodnotaNizsi) + hodnotaNizsi; //PRVEK
                    #endregion
                    hodnotaPromenne = interpolovanaHodnota.ToString().Replace(",", ".");
                    return true;

                }
                else if (nejblizsiNizsi == -1)
                {
                    // A selector below the smallest or above the largest row selector has no pair
                    // around it; these paths return false without changing hodnotaPromenne.
                    return false;
                }
                else if (nejblizsiVyssi == -1)
                {
                    return false;
                }
            }
            catch
            {
                hodnotaPromenne = "";
                return false;
            }
            hodnotaPromenne = "";
            return false;
           
        }

        #endregion


        #region IndexPromenne

        /// <summary>
        /// Column index for a name, or −1 when it is not one of the column names; the match is
        /// exact, letter case included.
        /// </summary>
        private int VratIndexPromenne(ref string jmenoPromenne)
        {
            if (m_mapaPromennych.ContainsKey(jmenoPromenne))
            {
                return (int)m_mapaPromennych[jmenoPromenne];
            }
            return -1;
        }

        /// <summary>
        /// Returns null for an index outside 0..PocetSloupcu−1, and also when no table is loaded.
        /// </summary>
        public string VratJmenoPromenne(int idx)
        {
            if (m_ListPromennych == null || (idx < 0 || idx >= m_ListPromennych.Count))
            {
                return null;
            }
            return (string)m_ListPromennych[idx];
        }

        /// <summary>
        /// Returns the description from the second line for a known column, but a readable error
        /// text rather than null for an unknown one, so the result alone does not tell the two
        /// cases apart.
        /// </summary>
        public string VratPopisPromenne(string jmenoPromenne)
        {
            string sPopisPromenne = null;
            int iPromenna = VratIndexPromenne(ref jmenoPromenne);
            if (iPromenna == -1)
            {
                sPopisPromenne = "Proměnná " + jmenoPromenne + " neexistuje.";
                return sPopisPromenne;
            }
            if (m_ListPopisuPromennych != null)
            {
                sPopisPromenne = (string)m_ListPopisuPromennych[iPromenna];
            }
            return sPopisPromenne;
        }


        private bool IsDouble(string hodnota)
        {
            double dummy = 0;
            // True only when the text parses as an invariant-culture floating-point number.
            return double.TryParse(hodnota, System.Globalization.NumberStyles.Float, NumberFormatInfo.InvariantInfo, out dummy);
        }
        /// <summary>
        /// Returns the zero-based data row that typVyberu picks for hodnotaSelectoru, or −1 when no
        /// row qualifies or the mode is not handled here. The nearest and strict modes need every
        /// selector in the table to be an invariant-culture number, and a single non-numeric
        /// selector makes them return −1. Ties keep the earliest row.
        /// </summary>
        private int VratRadekSelectoru(ref string hodnotaSelectoru, TypVyberuVtabulce typVyberu)
        {
            int pocet = m_ListSelectoru.Count;

            string selektor;

            double dHodnota = 0;

            int i;
            if (typVyberu == TypVyberuVtabulce.ePresneRovno)
            {
                NumberStyles nStyle = NumberStyles.Float;
                CultureInfo cInfo = CultureInfo.InvariantCulture;

                // When the wanted value is numeric, a row can also match by number, so "1.50"
                // finds a row labelled "1.5".
                bool lzePretypovat = double.TryParse(hodnotaSelectoru, nStyle, cInfo, out dHodnota );

                double dHodnotaSelektoru = 0;

                for (i = 0; i < pocet; i++)
                {
                    selektor = (string)m_ListSelectoru[i];
                    if (selektor == hodnotaSelectoru)
                    {
                        return i;
                    }
                    else if (lzePretypovat)
                    {
                        if (double.TryParse(selektor, nStyle, cInfo, out dHodnotaSelektoru))
                        {
                            if (dHodnotaSelektoru == dHodnota)
                            {
                                return i;
                            }
                        }
                    }
                }
            }
            else if (typVyberu == TypVyberuVtabulce.eNejblizsiNizsi)
            {
                try
                {
                    dHodnota = Convert.ToDouble(hodnotaSelectoru, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch
                {
                    return -1;
                }

                // ixIlimit is the best distance so far, with −1 meaning none yet; real distances
                // here are never negative, so they cannot clash with it.
                double ixIlimit = -1;
                int ixIcil = -1;
                double sel;
                for (i = 0; i < pocet; i++)
                {
                    selektor = (string)m_ListSelectoru[i];
                    try
                    {
                        sel = Convert.ToDouble(selektor, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    catch
                    {
                        return -1;
                    }

                    // Nearest lower includes equality: with selectors 10, 20, 30, a value of 25
                    // gives row 1 (20), and so does a value of 20.
                    if (sel <= dHodnota)
                    {
                        if (ixIlimit == -1 || ixIlimit > dHodnota - sel)
                        {
                            ixIcil = i;
                            ixIlimit = dHodnota - sel;
                        }
                    }
                }
                return ixIcil;
            }
            else if (typVyberu == TypVyberuVtabulce.eNejblizsiVyssi)
            {
                try
                {
                    dHodnota = Convert.ToDouble(hodnotaSelectoru, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch
                {
                    return -1;
                }
                double ixIlimit = -1;
                int ixIcil = -1;
                for (i = 0; i < pocet; i++)
                {
                    selektor = (string)m_ListSelectoru[i];
                    double dHodnotaNaPozici;
                    try
                    {
                        dHodnotaNaPozici = Convert.ToDouble(selektor, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    catch
                    {
                        return -1;
                    }
                    // Nearest higher also includes equality; with selectors 10, 20, 30 and a value
                    // of 25 it returns row 2 (30).
                    if (dHodnotaNaPozici >= dHodnota)
                    {
                        if (ixIlimit == -1 || ixIlimit > dHodnotaNaPozici - dHodnota)
                        {
                            ixIcil = i;
                            ixIlimit = dHodnotaNaPozici - dHodnota;
                        }
                    }
                }
                return ixIcil;
            }
            else if (typVyberu == TypVyberuVtabulce.eNizsi)
            {

                try
                {
                    dHodnota = Convert.ToDouble(hodnotaSelectoru, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch
                {
                    return -1;
                }

                double ixIlimit = -1;
                int ixIcil = -1;
                for (i = 0; i < pocet; i++)
                {
                    selektor = (string)m_ListSelectoru[i];
                    double dHodnotaNaPozici;
                    try
                    {
                        dHodnotaNaPozici = Convert.ToDouble(selektor, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    catch
                    {
                        return -1;
                    }
                    // eNizsi and eVyssi are the strict forms: a value of 20 skips the row labelled
                    // 20 and gives the row with 10 or 30.
                    if (dHodnotaNaPozici < dHodnota)
                    {
                        if (ixIlimit == -1 || ixIlimit > dHodnota - dHodnotaNaPozici)
                        {
                            ixIcil = i;
                            ixIlimit = dHodnota - dHodnotaNaPozici;
                        }
                    }
                }
                return ixIcil;
            }
            else if (typVyberu == TypVyberuVtabulce.eVyssi)
            {
                try
                {
                    dHodnota = Convert.ToDouble(hodnotaSelectoru, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch
                {
                    return -1;
                }

                double ixIlimit = -1;
                int ixIcil = -1;
                for (i = 0; i < pocet; i++)
                {
                    selektor = (string)m_ListSelectoru[i];
                    double dHodnotaNaPozici;
                    try
                    {
                        dHodnotaNaPozici = Convert.ToDouble(selektor, System.Globalization.CultureInfo.InvariantCulture);
                    }
                    catch
                    {
                        return -1;
                    }
                    if (dHodnotaNaPozici > dHodnota)
                    {
                        if (ixIlimit == -1 || ixIlimit > dHodnotaNaPozici - dHodnota)
                        {
                            ixIcil = i;
                            ixIlimit = dHodnotaNaPozici - dHodnota;
                        }
                    }
                }
                return ixIcil;
            }
            // eInter and the restriction-only modes reach this point and get −1.
            return -1;
        }

        #endregion


        /// <summary>
        /// eInter goes to interpolation, and every other mode picks a single row. When no row
        /// qualifies, hodnotaPromenne still receives the first data row's value while the result is
        /// false, so callers must check the return value.
        /// </summary>
        public bool VratHodnotuPromenne(string jmenoPromenne, string hodnotaSelectoru, ref string hodnotaPromenne, TypVyberuVtabulce typVyberu)
        {
            int indexPromenne = VratIndexPromenne(ref jmenoPromenne);

            if (indexPromenne == -1)
            {
                hodnotaPromenne = "";
                return false;
            }

            if (typVyberu == TypVyberuVtabulce.eInter)
            {
                return VratHodnotuPromenneInter(indexPromenne, hodnotaSelectoru, ref hodnotaPromenne);
            }


            int iRadek = VratRadekSelectoru(ref hodnotaSelectoru, typVyberu);

            if (iRadek == -1)
            {
                // Row 0 exists after any successful open, because the open requires at least one
                // data row; before an open m_ListData is empty and this index throws.
                hodnotaPromenne = VratHodnotuPromennePrimo(indexPromenne, 0);
                return false;
            }

            hodnotaPromenne = VratHodnotuPromennePrimo(indexPromenne, iRadek);
            return true;
        }

        /// <summary>
        /// Re-splits the raw line of data row indexSelectoru on every call and returns field
        /// indexPromenne, or null when the row has fewer fields. The row index is not
        /// range-checked, so it must lie in 0..PocetRadku−1.
        /// </summary>
        public string VratHodnotuPromennePrimo(int indexPromenne, int indexSelectoru)
        {
            string hodnota;
            string celyRadek = (string)m_ListData[indexSelectoru];
            int pocetZnaku = celyRadek.Length;
            int posledmiIndex = 0;
            int indexZacatku = -1;
            int ixPromenne = 0;
            for (; ; )
            {
                posledmiIndex = celyRadek.IndexOf("\t", posledmiIndex + 1);
                if (posledmiIndex == -1)
                {
                    hodnota = celyRadek.Substring(indexZacatku + 1, pocetZnaku - indexZacatku - 1);
                }
                else
                {
                    hodnota = celyRadek.Substring(indexZacatku + 1, posledmiIndex - indexZacatku - 1);
                    indexZacatku = posledmiIndex;

                }
                

                // Checked before the end-of-line break so that the last field can still be
                // returned.
                if (ixPromenne == indexPromenne)
                {
                    return hodnota;
                }
                if (posledmiIndex == -1)
                {
                    break;
                }
                ixPromenne++;
            }
            return null;
        }
        //25.11.2009
        //naplni mapu hodnotami promennych z nalezeneho radku selektoru; pokud radek nenajde, pouzije prvni radek a vrati false
        public bool VratMapuPromennych(ref Hashtable mapaPromennych, ref string hodnotaSelectoru, TypVyberuVtabulce typVyberu)
        {
            int iRadek = VratRadekSelectoru(ref hodnotaSelectoru, typVyberu);

            int radek = iRadek;

            if (iRadek == -1)
            {
                radek = 0;
            }

            string prom;
            
            for (int j = 0; j < m_ListPromennych.Count; j++)
            {
                string s = (string)m_ListPromennych[j];
                prom = VratHodnotuPromennePrimo(j, radek);
                // Hashtable.Add throws on an existing key, so the map passed in must not already
                // contain any of the column names.
                mapaPromennych.Add(s, prom);
            }
            if (iRadek == -1)
            {
                return false;
            }
            return true;
        }


        /// <summary>
        /// Empties every list and map and marks the table closed. The path, ID and encryption flag
        /// are kept, so OtevriTabulku can load the same file again.
        /// </summary>
        public bool ZavriTabulku()
        {
            m_ListData.Clear();
            m_ListPopisuPromennych.Clear();
            m_ListPromennych.Clear();
            m_ListSelectoru.Clear();
            m_ListDataPole.Clear();
            m_mapaPromennych.Clear();
            m_mapaSelektoru.Clear();
            m_bOtevrena = false;
            return true;
        }

        /// <summary>
        /// Splits the flat array poleVyber into three parallel lists, reading it in triples of
        /// column name, operator and value, so its length must be a multiple of three. The name and
        /// operator must be strings, while the value can be any object and is taken through
        /// ToString. &gt;= and &lt;= become the all-rows modes and &lt;&lt; and &gt;&gt; the
        /// nearest modes; any other operator stops with false.
        /// </summary>
        private bool PripravPoleProRestrikciTabulek(Array poleVyber, out ArrayList seznamPoradi, out ArrayList listHodnot, out ArrayList listTypuRestrikci)
        {
             seznamPoradi = new ArrayList();
             listHodnot = new ArrayList();
             listTypuRestrikci = new ArrayList();

            string sporadi;
            string shodnota;
            string sTypVyberu;
            for (int i = 0; i < poleVyber.Length; i += 3)
            {
                shodnota = poleVyber.GetValue(i + 2).ToString();

                sporadi = (string)poleVyber.GetValue(i);
                sTypVyberu = (string)poleVyber.GetValue(i + 1);
                seznamPoradi.Add(sporadi);
                listHodnot.Add(shodnota);
                if (sTypVyberu == ">>")
                {
                    listTypuRestrikci.Add(TypVyberuVtabulce.eNejblizsiVyssi);
                }
                else if (sTypVyberu == "<<")
                {
                    listTypuRestrikci.Add(TypVyberuVtabulce.eNejblizsiNizsi);
                }
                else if (sTypVyberu == "==")
                {
                    listTypuRestrikci.Add(TypVyberuVtabulce.ePresneRovno);
                }
                else if (sTypVyberu == ">=")
                {
                    listTypuRestrikci.Add(TypVyberuVtabulce.eVsechnyVyssiNeboRovno);
                }
                else if (sTypVyberu == "<=")
                {
                    listTypuRestrikci.Add(TypVyberuVtabulce.eVsechnyMensiNeboRovno);
                }
                else
                {
                    return false;
                }

            }
            return true;
        }



        /// <summary>
        /// All cells of one column in file order, or false with a null list for an unknown name.
        /// </summary>
        public bool VratHodnotySloupce(string jmenoPromenne, out ArrayList poleHodnot)
        {
            poleHodnot = null;

            int indexPromenne = VratIndexPromenne(ref jmenoPromenne);

            if (indexPromenne == -1)
            {
                return false;
            }

            int poc = PocetRadku;

            poleHodnot = new ArrayList(poc);

            for (int iRadek = 0; iRadek < poc; iRadek++)
            {
                poleHodnot.Add(VratHodnotuPromennePrimo(indexPromenne, iRadek));
            }
            return true;
        }


        /// <summary>
        /// Appends to poleHodnot the column jmenoPromenne of every row that passes all restrictions
        /// in poleVyber, applied in order. poleHodnot must not be null, and it is not cleared on
        /// success, so earlier contents stay in front of the new values. Most failure paths clear
        /// it and return false.
        /// </summary>
        public bool VratHodnotuPromenneRestrikce(Array poleVyber, string jmenoPromenne, ref ArrayList poleHodnot)
        {
            //Array
            //1.hodnota je promenna, typu
            //2hodnota je typ výbìru - pøesnì >> 
            //3. hodnota je je výsledek comoba boxu
            //***************************

            ArrayList listPromennych = new ArrayList();
            
            ArrayList listTypuRestrikci = new ArrayList();

            ArrayList listHodnotRestrikce = new ArrayList();

            if (!PripravPoleProRestrikciTabulek(poleVyber, out listPromennych, out listHodnotRestrikce, out listTypuRestrikci))
            {
                return false;
            }

            int idxPromenne = VratIndexPromenne(ref jmenoPromenne);

            if (idxPromenne == -1)
            {
                poleHodnot.Clear();
                return false;
            }

            if (listHodnotRestrikce.Count != listTypuRestrikci.Count || listPromennych.Count != listTypuRestrikci.Count)
            {
                poleHodnot.Clear();
                return false;
            }
            
            string promenna = "";
            string hodnota = "";
            TypVyberuVtabulce typPredami = TypVyberuVtabulce.ePresneRovno;

            int idxPromennePredami;

            string predaniHodnoty = "";
            string predaniHodnotyPrevednuty = "";

            double hl = 0;
            double h = 0;

            if (m_ListData == null || m_ListData.Count == 0)
            {
                poleHodnot.Clear();
                return false;
            }

            // Copy of the raw-row list in which excluded rows are set to null; indexes stay
            // aligned with m_ListData, so VratHodnotuPromennePrimo can still be called with j.
            ArrayList nalezene = (ArrayList)m_ListData.Clone();

            try
            {
                for (int iNalezena = 0; iNalezena < listPromennych.Count; iNalezena++)
                {
                    promenna = (string)listPromennych[iNalezena];
                    hodnota = (string)listHodnotRestrikce[iNalezena];
                    typPredami = (TypVyberuVtabulce)listTypuRestrikci[iNalezena];

                    idxPromennePredami = VratIndexPromenne(ref promenna);

                    // Every operator except == needs a numeric target value.
                    if (typPredami != TypVyberuVtabulce.ePresneRovno)
                    {
                        //Musím pøeevest celkovou pozadovanou hodnotu promnne na případně husté
                        try
                        {
                            hl = Convert.ToDouble(hodnota, System.Globalization.CultureInfo.InvariantCulture);
                        }
                        catch
                        {
                            poleHodnot.Clear();
                            return false;
                        }
                    }

                    if (idxPromennePredami == -1)
                    {
                        poleHodnot.Clear();
                        return false;
                    }

                    // Best distance so far for the nearest modes; a row farther away than this
                    // starting value is never chosen.
                    double nejhPriblizeni = 99999999.0;


                    for (int j = 0; j < m_ListData.Count; j++)
                    {
                        if (nalezene[j] != null)
                        {
                            predaniHodnoty = VratHodnotuPromennePrimo(idxPromennePredami, j);
                            predaniHodnotyPrevednuty = predaniHodnoty;

                            if (typPredami != TypVyberuVtabulce.ePresneRovno)
                            {
                                //Musím pøeevest celkovou pozadovanou hodnotu promnne na případně husté
                                try
                                {

                                    h = Convert.ToDouble(predaniHodnotyPrevednuty, System.Globalization.CultureInfo.InvariantCulture);
                                }

                                catch
                                {
                                    poleHodnot.Clear();
                                    return false;
                                }

                            }


                            switch (typPredami)
                            {
                                case TypVyberuVtabulce.ePresneRovno:
                                    {
                                        // == compares untrimmed text here, unlike VratHodnoty,
                                        // which trims both sides.
                                        if (predaniHodnoty != hodnota)
                                        {
                                            nalezene[j] = null;
                                        }
                                    } break;
                                case TypVyberuVtabulce.eVsechnyVyssiNeboRovno:
                                    {
                                        if (h < hl)
                                        {
                                            nalezene[j] = null;
                                        }
                                    } break;
                                case TypVyberuVtabulce.eVsechnyMensiNeboRovno:
                                    {
                                        if (h > hl)
                                        {
                                            nalezene[j] = null;
                                        }
                                    } break;
                                // Nearest lower keeps equality: rows above the target are dropped,
                                // and the smallest remaining distance hl − h is recorded.
                                case TypVyberuVtabulce.eNejblizsiNizsi:
                                    {
                                        //Kontroluju samotnou hodnotu
                                        if (h > hl)
                                        {
					                        nalezene[j] = null;
					                        continue;
                                        }
                                            
                                        if (nejhPriblizeni > hl - h)
                                        {
                                            nejhPriblizeni = hl - h;
                                        }
                                    } break;

                                case TypVyberuVtabulce.eNejblizsiVyssi:
                                    {
                                        
                                        if (h < hl)
                                        {
                                            nalezene[j] = null;
                                        }

                                        else
                                        {
                                            if (nejhPriblizeni > h - hl)
                                            {
                                                nejhPriblizeni = h - hl;
                                            }
                                        }
                                    } break;
                            }
                        }
                    }
                    // This second pass drops every row whose distance differs from the best one,
                    // so tied rows all stay; cells 10, 20, 20, 30 with >> 15 keep both rows
                    // holding 20.
                    if ((typPredami == TypVyberuVtabulce.eNejblizsiVyssi) || (typPredami == TypVyberuVtabulce.eNejblizsiNizsi))
                    {
                        for (int j = 0; j < m_ListData.Count; j++)
                        {
                            if (nalezene[j] != null)
                            {
                                predaniHodnoty = VratHodnotuPromennePrimo(idxPromennePredami, j);

                                h = Convert.ToDouble(predaniHodnoty, System.Globalization.CultureInfo.InvariantCulture);

                                double vzdal;
                                if (typPredami == TypVyberuVtabulce.eNejblizsiVyssi)
                                {
                                    vzdal = h - hl;
                                }
                                else
                                {
                                    vzdal = hl - h;
                                }

                                if (nejhPriblizeni != vzdal)
                                {
					                nalezene[j] = null;
                                }
                            }
                        }
                    }
                }
                // Rows that survived every restriction give their value of the requested column,
                // in file order.
                for (int j = 0; j < m_ListData.Count; j++)
                {
                    if (nalezene[j] != null)
                    {
                        poleHodnot.Add(VratHodnotuPromennePrimo(idxPromenne, j));
                    }
                }
            }

            catch
            {
                poleHodnot.Clear();
                return false;
            }

            return true;
        }

        public bool ObsahujeHodnotuVpoliSelektoru(string hledanaHodnota)
        {
            // Exact text comparison against each selector, duplicates included; there is no
            // numeric matching here.
            for (int i = 0; i < m_ListSelectoru.Count; i++)
            {
                if (m_ListSelectoru[i].ToString() == hledanaHodnota)
                {
                    return true;
                }
            }
            return false;
        }

        //6.7.2012
        //Vraci kompletni obsah tabulky, bez sifrovani
        public ArrayList VratKompletniObsahTabulky(out string chyba)
        {
            // Rereads the file regardless of whether the table is open, decrypting when the flag
            // is set. It returns a list of lists: the trimmed column names, then the descriptions,
            // then one entry per later line. Comment lines after the header keep their raw text as
            // a one-element list, and every other line must split into as many fields as there are
            // names. A format problem or read error gives null with the reason in chyba.
            chyba = "";

            ArrayList ret = new ArrayList();
                            
                try
                {
						  Encoding enc = System.Text.Encoding.Unicode;
						  using (StreamReader sr = new StreamReader(m_AbsolutniCesta, enc))
						  {
								string line;
                                string sLine;
								int iCount = 0; //1.4.2011
                                ArrayList listNactenych = new ArrayList(1);
								
								while ((line = sr.ReadLine()) != null)
								{
                                    if (m_bSifrovanaTabulka)
                                    {
                                        sLine = Sifrovani.RozsifrujRetezec(line);
                                        listNactenych.Add(sLine);
                                    }
                                    else
                                    {
                                        sLine = line;
                                        listNactenych.Add(sLine);
                                    }


								    iCount++;
								    
									}

                                // Here every line counts, comment lines included, and the first
                                // two lines are taken as names and descriptions even when they
                                // start with the marker.
                                if (iCount <= 2)
                                {
                                    chyba = string.Format("Tabulka: {0}. Tabulka nemá správný formát, neobsahuje řádek s názvy sloupcu a řádek s popisy sloupců.", m_AbsolutniCesta);
                                    return null;
                                }
									//Jmena promennych

                                int poc = listNactenych.Count;

                                char[] vodorovnychTabulatoru_chars = { '\t' };

                                string[] pole;
                                ArrayList hlavickaTabulky = new ArrayList();
                                ret.Add(hlavickaTabulky);
                                pole = ((string)listNactenych[0]).Split(vodorovnychTabulatoru_chars);
                                foreach (string s in pole)
                                {
                                    // Blank or whitespace-only column names are rejected here,
                                    // although OtevriTabulku accepts them.
                                    if (s.Trim() == "")
                                    {
                                        chyba = string.Format("Tabulka: {0}. V hlavičce tabulky se nachází prázdné názvy sloupců.", m_AbsolutniCesta);
                                        return null;
                                    }
                                    hlavickaTabulky.Add(s.Trim());
                                }

                                int poc2 = hlavickaTabulky.Count;
                                
                                //Popisy promnìnných

                                pole = ((string)listNactenych[1]).Split(vodorovnychTabulatoru_chars);
                                if (pole.Length != poc2)
                                {
                                    chyba = string.Format("Tabulka: {0}. Nesouhlasí počet sloupců v 2. řádce, která obsahuje popisy sloupců.", m_AbsolutniCesta);
                                    return null;
                                }

                                // Descriptions and the data fields below are stored untrimmed,
                                // unlike the column names.
                                ret.Add(new ArrayList(pole));
                                
                                

                                for (int i = 2; i < poc; i++)
                                {
                                    string s = (string)listNactenych[i];
                                    if (s.StartsWith(m_znakPoznamky))
                                    {
                                        ArrayList listRadkuSinformaci = new ArrayList();
                                        listRadkuSinformaci.Add(s);
                                        ret.Add(listRadkuSinformaci);
                                    }
                                    else
                                    {
                                        pole = ((string)listNactenych[i]).Split(vodorovnychTabulatoru_chars);
                                        if (pole.Length != poc2)
                                        {
                                            chyba = string.Format("Tabulka: {0}. Chybný počet sloupců na řádce: {1}", m_AbsolutniCesta, (string)listNactenych[i]);
                                            return null;
                                        }

                                        ret.Add(new ArrayList(pole));
                                    }
                                }
                            }
                        }
                        catch (Exception exp)
                        {
                            chyba = string.Format("Tabulka: {0}. Při pokusu o načtení došlo ke kritické chybě: {1}", m_AbsolutniCesta, exp.Message);
                            return null;
                        }

                    return ret;
        }


        
        /// <summary>
        /// Finds the row by exact selector text through m_mapaSelektoru, so only the first row with
        /// that selector is seen and no numeric matching applies. Returns "" for an unknown column
        /// or selector.
        /// </summary>
        public string VratHodnotuPromenneSelektorRetezec(string jmenoPromenne, string hodnotaSelectoru)
        {
            int indexPromenne = VratIndexPromenne(ref jmenoPromenne);

            if (indexPromenne == -1)
            {
                return "";
            }

            if (!m_mapaSelektoru.Contains(hodnotaSelectoru))
            {
                return "";
            }

            int ixRadku = (int)m_mapaSelektoru[hodnotaSelectoru];

            if(ixRadku == -1)
            {
                return VratHodnotuPromennePrimo(indexPromenne, 0);
            }
                
            // The stored line index is two more than the data row index; the first data row is
            // stored as 2 and read from m_ListDataPole[0].
            if(ixRadku - 2 >= m_ListDataPole.Count)
            {
                throw new Exception("Hodnota indexu selektoru neodpovídá počtu řádek v tabulce.");
            }

            return ((string[])m_ListDataPole[ixRadku - 2])[indexPromenne];
        }
    }
}
