/*
 * Loads translations of keys into several languages from a tab-separated file and answers lookups
 * for them. It also rewrites letters of a word into replacement sequences for RTF output. The
 * constructor builds the fixed letter-replacement map once; `OtevriSlovnik` then fills one
 * key-to-word map per language, which the `PrelozSlovo` overloads and `ExistujePreklad` read.
 * `PrevedSlovoProDxf` combines both steps for the language "RJ": translate first, then replace
 * letters.
 */
using System;
using System.Text;
using vklSEOvladac;
using System.Collections;
using vklExterniFunkce;

namespace evriVan
    {
    public class Slovnik
        {
        /// <summary>
        /// Path of the last opened file; it is set even when loading fails.
        /// </summary>
        private string m_CestaNaSlovnik;
        /// <summary>
        /// Data lines beginning with this prefix are skipped; the two header lines are not checked
        /// for it.
        /// </summary>
        private string m_znakPoznamky;
        //jazyk,mapaslov
        private Hashtable m_mapyJazyku;
        //tato mapa prevadi normalni cesky znak na jeho muj vicebytovy definovani podle ruske mahjoniky
        private Hashtable m_znakUnicodeMapa;

        /// <summary>
        /// The letter map is built here and never changes; the language maps stay empty until
        /// `OtevriSlovnik` succeeds.
        /// </summary>
        public Slovnik()
            {
            m_mapyJazyku = new Hashtable();
            m_znakPoznamky = "**";
            NactiMapuUnicode();
            }
        /// <summary>
        /// metoda prelozi slovo z ceskeho jazyka do docasneho jazyka pokud je ve slovniku,vraci zda slovo bylo nebo nebylo do vrecovsky jazyka prelozeno
        /// </summary>
        /// <param name="slovo"></param>
        /// <returns></returns>
        public bool PrelozSlovo(ref string slovo, string jazyk)
            {
            // `slovo` is changed only on success; an unknown language or key leaves it as it was
            // and returns false.
            if (!m_mapyJazyku.ContainsKey(jazyk)) return false;
            Hashtable map = (Hashtable)m_mapyJazyku[jazyk];
            if (!map.ContainsKey(slovo)) return false;
            slovo = map[slovo] + "";
            return true;
            }
        /// <summary>
        /// metoda vrati jazyky ktere jsou dostupne
        /// </summary>
        /// <returns></returns>
        public ArrayList DostupneJazyky()
            {
            // Returns a new list of the language names; `Hashtable` gives no defined order for
            // them.
            ArrayList clist = new ArrayList(m_mapyJazyku.Keys);
            return clist;
            }


        /// <summary>
        /// Unlike the `ref` overload, this falls back to returning the input word when the language
        /// or key is missing.
        /// </summary>
        public string PrelozSlovo(string slovoProPreklad, string jazyk)
            {
            if (!m_mapyJazyku.ContainsKey(jazyk)) 
                return slovoProPreklad;
            Hashtable map = (Hashtable)m_mapyJazyku[jazyk];
            if (!map.ContainsKey(slovoProPreklad)) 
                return slovoProPreklad;
            return map[slovoProPreklad] + "";
            }

        /// <summary>
        /// metoda vraci zda existuje preklad, slouzi k nalezei pripadnych nepreplozenych slov
        /// </summary>
        /// <param name="klic"></param>
        /// <param name="jazyk"></param>
        /// <returns></returns>
        public bool ExistujePreklad(string klic, string jazyk)
            {
            // False both for an unknown language and for a key missing in a known language.
            if (!m_mapyJazyku.ContainsKey(jazyk)) return false;
            if (!((Hashtable)m_mapyJazyku[jazyk]).ContainsKey(klic)) return false;
            return true;
            }
        /// <summary>
        /// metoda otevre soubor se slovnikem, kde na prvnim radku je pocet jazyku, na druhem nazvy jazyku a v dalsich radcich je v prvnim sloupci klic a v dalsich sloupcich preklady.
        /// </summary>
        public bool OtevriSlovnik(string cesta,out ArrayList chyby)
            {
            m_CestaNaSlovnik = cesta;
            chyby = new ArrayList();
            // Earlier languages are dropped first, so opening another file replaces them instead
            // of merging.
            m_mapyJazyku.Clear();
            // `Encoding.Unicode` is UTF-16 little-endian.
            Encoding kodovani = Encoding.Unicode;
            try
                {
                using (System.IO.StreamReader sr = new System.IO.StreamReader(m_CestaNaSlovnik,kodovani))
                    {
                    // An empty file fails here with a message, before any count is parsed.
                    if (sr.EndOfStream)
                        {
                        chyby.Add("Ve slovníku musí být na prvním řádku uveden počet jazyků."); return false;
                        }
                    int pocetJazyku = Global.ToInt(sr.ReadLine().Trim());
                    if (sr.EndOfStream)
                        {
                        chyby.Add("Ve slovníku musí být na druhém řádku uveden výčet jazyků pro jednotlivé sloupce v následujících řádcích."); return false;
                        }
                    string[] nazvyJazyku = sr.ReadLine().Split('\t');
                    // The count must be nonzero and no larger than the header columns minus the
                    // key column. Example: a header with 3 columns allows at most 2.
                    if (pocetJazyku == 0 || pocetJazyku > nazvyJazyku.Length - 1)
                        {
                        chyby.Add("Slovník obsahuje nulový počet jazyků nebo pro daný počet nebyl nalezen dostatečný počet sloupců v následujících řádcích."); 
                        return false;
                        }
                    //tvorba struktury dat pro ukladani
                    for (int iJ = 1; iJ < nazvyJazyku.Length; iJ++)
                        {
                        // Every header column after the first becomes a language, even past the
                        // declared count; the count only sets the least number of translations a
                        // row must have.
                        string jazyk = nazvyJazyku[iJ];
                        // A repeated language name aborts loading with false.
                        if (m_mapyJazyku.ContainsKey(jazyk))
                            {
                            chyby.Add("Slovník obsahuje duplicitně jazyk " + jazyk +".");
                            return false;
                            }
                        m_mapyJazyku.Add(jazyk, new Hashtable());
                        }
                    //zpracvani dat
                    int iRadky = 2;
                    while (!sr.EndOfStream)
                        {
                        // The counter includes comment and skipped lines and starts after the two
                        // header lines, so messages give the real line number in the file.
                        iRadky++;
                        string radek = sr.ReadLine();
                        if (radek.StartsWith(m_znakPoznamky)) continue;//nezpracuje danou radku
                        string[] casti = radek.Split('\t');
                        // Rows with fewer translations than the declared count are reported and
                        // skipped entirely. Rows that have enough but are shorter than the header
                        // fill only the languages present.
                        if (pocetJazyku > casti.Length - 1)
                            {
                            chyby.Add("Řádka č." + iRadky + ": nemá požadovaný počet částí.");
                            continue;
                            }
                        // Only the key is trimmed; translations are kept exactly as they appear
                        // between the tabs.
                        string klic = (casti[0] + "").Trim();
                        for (int iJ = 1; iJ < nazvyJazyku.Length && iJ < casti.Length; iJ++)
                            {
                            string jazyk = nazvyJazyku[iJ];
                            string slovo = casti[iJ];
                            Hashtable mapaSlov = (Hashtable)m_mapyJazyku[jazyk];
                            // For a repeated key the first translation is kept; the report is
                            // written once per language column, so a duplicate row in two
                            // languages gives two messages.
                            if (mapaSlov.ContainsKey(klic))
                                {
                                chyby.Add("Řádka č." + iRadky + ": klíč '" + klic + "' je již používán.");
                                continue;
                                }
                            mapaSlov.Add(klic, slovo);
                            }
                        }
                    }
                }
            catch (Exception ex)
                {
                // Any exception while opening or reading, such as a missing file, is reported with
                // its message and loading returns false.
                chyby.Add("Nepodařilo se zpracovat slovník " + m_CestaNaSlovnik + ". " + ex.Message);
                return false;
                }
                    
            return true;
            }
        /// <summary>
        /// metoda plni mapu se zakodovanymi ceskymi znaky do formatu rtf picu s ruskou staroslovansko bulharskeho mahjonikou
        /// </summary>
        private void NactiMapuUnicode()
            {
            // `Hashtable.Add` throws on a repeated key, so each letter may appear only once in
            // this list.
            m_znakUnicodeMapa = new Hashtable();
            m_znakUnicodeMapa.Add("й", "\\U+0439");
            m_znakUnicodeMapa.Add("ц", "\\U+0446");
            m_znakUnicodeMapa.Add("у", "\\U+0443");
            m_znakUnicodeMapa.Add("к", "{\\rtlch\\fcs1 \\af49\\afs20 \\ltrch\\fcs0 \\f49\\fs20\\insrsid9117822\\charrsid16254543 \\'ea}");
            m_znakUnicodeMapa.Add("е", "\\U+0435");
            m_znakUnicodeMapa.Add("н", "\\U+043D");
            m_znakUnicodeMapa.Add("г", "{\\rtlch\\fcs1 \\af49\\afs20 \\ltrch\\fcs0 \\f49\\fs20\\insrsid6055011\\charrsid6055011 \\'e3}");
            m_znakUnicodeMapa.Add("ш", "\\U+0448");
            m_znakUnicodeMapa.Add("щ", "\\U+0449");
            m_znakUnicodeMapa.Add("з", "\\U+0437");
            m_znakUnicodeMapa.Add("х", "\\U+0445");
            m_znakUnicodeMapa.Add("ъ", "\\U+044A");
            m_znakUnicodeMapa.Add("ф", "\\U+0444");
            m_znakUnicodeMapa.Add("ы", "\\U+044B");
            m_znakUnicodeMapa.Add("в", "\\U+0432");
            m_znakUnicodeMapa.Add("а", "\\U+0430");
            m_znakUnicodeMapa.Add("п", "\\U+043F");
            m_znakUnicodeMapa.Add("р", "\\U+0440");
            m_znakUnicodeMapa.Add("о", "\\U+043E");
            m_znakUnicodeMapa.Add("л", "\\U+043B");
            m_znakUnicodeMapa.Add("д", "\\U+0434");
            m_znakUnicodeMapa.Add("ж", "\\U+0436");
            m_znakUnicodeMapa.Add("э", "\\U+044D");
            m_znakUnicodeMapa.Add("я", "\\U+044F");
            m_znakUnicodeMapa.Add("ч", "\\U+0447");
            m_znakUnicodeMapa.Add("с", "{\\rtlch\\fcs1 \\af49\\afs20 \\ltrch\\fcs0 \\f49\\fs20\\insrsid7948771\\charrsid7671263 \\'f1}");
            m_znakUnicodeMapa.Add("м", "\\U+043C");
            m_znakUnicodeMapa.Add("и", "\\U+0438");
            m_znakUnicodeMapa.Add("т", "\\U+0442");
            m_znakUnicodeMapa.Add("ь", "\\U+044C");
            m_znakUnicodeMapa.Add("б", "\\U+0431");
            m_znakUnicodeMapa.Add("ю", "\\U+044E");
            m_znakUnicodeMapa.Add("ё", "\\U+00EB");

            m_znakUnicodeMapa.Add("Ё", "\\U+00CB");
            m_znakUnicodeMapa.Add("Й", "\\U+0419");
            m_znakUnicodeMapa.Add("Ц", "\\U+0426");
            m_znakUnicodeMapa.Add("У", "\\U+0423");
            m_znakUnicodeMapa.Add("К", "\\U+041A");
            m_znakUnicodeMapa.Add("Е", "\\U+0415");
            m_znakUnicodeMapa.Add("Н", "\\U+041D");
            m_znakUnicodeMapa.Add("Г", "\\U+0413");
            m_znakUnicodeMapa.Add("Ш", "\\U+0428");
            m_znakUnicodeMapa.Add("Щ", "\\U+0429");
            m_znakUnicodeMapa.Add("З", "\\U+0417");
            m_znakUnicodeMapa.Add("Х", "\\U+0425");
            m_znakUnicodeMapa.Add("Ъ", "\\U+042A");
            m_znakUnicodeMapa.Add("Ф", "\\U+0424");
            m_znakUnicodeMapa.Add("Ы", "\\U+042B");
            m_znakUnicodeMapa.Add("В", "\\U+0412");
            m_znakUnicodeMapa.Add("А", "\\U+0410");
            m_znakUnicodeMapa.Add("П", "\\U+041F");
            m_znakUnicodeMapa.Add("Р", "\\U+0420");
            m_znakUnicodeMapa.Add("О", "\\U+041E");
            m_znakUnicodeMapa.Add("Л", "\\U+041B");
            m_znakUnicodeMapa.Add("Д", "\\U+0414");
            m_znakUnicodeMapa.Add("Ж", "\\U+0416");
            m_znakUnicodeMapa.Add("Э", "\\U+042D");
            m_znakUnicodeMapa.Add("Я", "\\U+042F");
            m_znakUnicodeMapa.Add("Ч", "\\U+0427");
            m_znakUnicodeMapa.Add("С", "\\U+0421");
            m_znakUnicodeMapa.Add("М", "\\U+041C");
            m_znakUnicodeMapa.Add("И", "\\U+0418");
            m_znakUnicodeMapa.Add("Т", "\\U+0422");
            m_znakUnicodeMapa.Add("Ь", "\\U+042C");
            m_znakUnicodeMapa.Add("Б", "\\U+0411");
            m_znakUnicodeMapa.Add("Ю", "\\U+042E");
            }
        /// <summary>
        /// metoda prevadi slovo, ktere je uz do ceskyho jazyka prevedeno , do ruskeho jazyka predstavovaneho staroslovansko bulharskou mahjonikou
        /// </summary>
        /// <param name="slovo"></param>
        /// <returns></returns>
        public bool PrevedSlovoProRtfDoRuskehoFontu(ref string slovo)
            {
            //tabulka preklad hexa znaku
            Hashtable hPrekTab = null;
            // Goes through the word one UTF-16 unit at a time, appending the mapped sequence for
            // known letters and the letter itself otherwise. The result always replaces `slovo`,
            // and the method returns true.
            hPrekTab = m_znakUnicodeMapa;
            string slovoNaKonec = slovo;
            int delkaSlova = slovoNaKonec.Length;
            string slovoNaKonecPomoc;
            string prevadeneZnak = null;
            for (int i = 0; i < delkaSlova; i++)
                {
                slovoNaKonecPomoc = slovoNaKonec.Substring(i, 1);
                if (hPrekTab.Contains(slovoNaKonecPomoc))
                    {
                    prevadeneZnak += hPrekTab[slovoNaKonecPomoc];
                    }
                else
                    {
                    prevadeneZnak += slovoNaKonecPomoc;
                    }
                }
            slovo = prevadeneZnak;
            return true;
            }
        /// <summary>
        /// Metoda, která si sama rozpozná jak má text překládat pokud bude jazyk RJ tak ho uz muze prevaest do jazyka
        /// </summary>
        /// <param name="slovo"></param>
        /// <param name="jazyk"></param>
        /// <returns></returns>
        public bool PrevedSlovoProDxf(ref string slovo, string jazyk)
            {
            // Only "RJ" gets letter replacement after translation; any other language is only
            // translated.
            if (jazyk == "RJ")
                {
                string radek = slovo;
                // Works on a copy, so `slovo` stays unchanged when no translation exists.
                if (PrelozSlovo(ref radek, jazyk))
                    {
                    PrevedSlovoProRtfDoRuskehoFontu(ref radek);
                    slovo = radek;
                    }
                else return false;
                }
            else
                {
                return PrelozSlovo(ref slovo, jazyk);
                }
            return true;
            
            }
        /// <summary>
        /// metoda pro zavreni slovniku
        /// </summary>
        public void ZavriSlovnik()
            {
            // Only the language maps are cleared; the letter map and the path stay, and
            // `ExistujePreklad` returns false until a file is opened again.
            m_mapyJazyku.Clear();
            }


        #region gettery a settery
        /// <summary>
        /// Setting the path loads nothing; only `OtevriSlovnik` reads a file.
        /// </summary>
        public string CestaSouboruSlovniku
            {
            set
                {
                m_CestaNaSlovnik = value;
                }
            get
                {
                return m_CestaNaSlovnik;
                }
            }
        #endregion
        }
    }
