/*
 * Loads a tab-separated multilingual word list into one key-to-word table per language, answers
 * lookups against it, and separately rewrites Cyrillic letters as RTF text. OtevriSlovnik must run
 * before any lookup: it clears m_mapyJazyku, reads the language count and the header, then fills
 * each language's table row by row. The PrelozSlovo overloads, ExistujePreklad and DostupneJazyky
 * only read those tables, and ZavriSlovnik empties them again. The Cyrillic map is built once in
 * the constructor and serves every PrevedSlovoProRtfDoRuskehoFontu call, whether or not a
 * dictionary is loaded.
 */
using System;
#pragma warning disable 1591

namespace SetupBradelix
{
    public class Slovnik
    {
        /// <summary>
        /// Rows whose text starts with this marker are skipped as comment lines when a dictionary
        /// is loaded.
        /// </summary>
        private string m_znakPoznamky;
        /// <summary>
        /// Maps each language name from the header row to a Hashtable of trimmed key to translated
        /// word; key matching is exact and case-sensitive.
        /// </summary>
        private System.Collections.Hashtable m_mapyJazyku;

        private System.Collections.Hashtable m_znakUnicodeMapa;

        /// <summary>
        /// Slovník jazyků.
        /// </summary>
        public Slovnik()
        {
            m_mapyJazyku = new System.Collections.Hashtable();

            m_znakPoznamky = "**";
            
            //hodnoty pro převod diakritiky do RTF dokumentu.
            NactiMapuUnicode();
        }

        /// <summary>
        /// Přelož Slovo
        /// </summary>
        /// <param name="slovo">Slovo k přeložení</param>
        /// <param name="jazyk">Jazyk</param>
        public bool PrelozSlovo(ref string slovo, string jazyk)
        {
            // Returns false and leaves slovo untouched when either the language or the key is
            // unknown, so the caller can tell a missing translation from one that equals the key.
            if (!m_mapyJazyku.ContainsKey(jazyk))
                return false;

            System.Collections.Hashtable mapa = (System.Collections.Hashtable)m_mapyJazyku[jazyk];
            if (!mapa.ContainsKey(slovo))
                return false;

            slovo = (string)mapa[slovo];
            return true;
        }

        /// <summary>
        /// Dostupné jazyky.
        /// </summary>
        public System.Collections.ArrayList DostupneJazyky()
        {
            // A fresh list of the language names, so changing it leaves the tables alone.
            // Hashtable keys have no set order, so the header order is not kept.
            System.Collections.ArrayList array = new System.Collections.ArrayList(m_mapyJazyku.Keys);

            return array;
        }

        /// <summary>
        /// Fallback form: an unknown language or key returns the input itself, so "Ok" with no
        /// entry comes back as "Ok".
        /// </summary>
        public string PrelozSlovo(string slovoProPreklad, string jazyk)
        {
            if (!m_mapyJazyku.ContainsKey(jazyk))
                return slovoProPreklad;

            System.Collections.Hashtable mapa = (System.Collections.Hashtable)m_mapyJazyku[jazyk];

            if (!mapa.ContainsKey(slovoProPreklad))
                return slovoProPreklad;

            return (string)mapa[slovoProPreklad];
        }

        public bool ExistujePreklad(string klic, string jazyk)
        {
            if (!m_mapyJazyku.ContainsKey(jazyk))
                return false;

            System.Collections.Hashtable mapa = (System.Collections.Hashtable)m_mapyJazyku[jazyk];

            if (!mapa.ContainsKey(klic))
                return false;

            return true;
        }


        public bool OtevriSlovnik(string slovnik, out System.Collections.ArrayList chyby)
        {
            chyby = new System.Collections.ArrayList();
            // Cleared before parsing, so a failed load leaves no older dictionary behind. A
            // failure after some languages were added leaves those empty tables in place.
            m_mapyJazyku.Clear();
            try
            {
                // Lines split on CRLF only. Empty lines vanish here, so they neither count as rows
                // nor shift reported row numbers. Text using bare LF becomes a single line.
                string[] radky = slovnik.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                if (radky.Length < 1)
                {
                    chyby.Add("Ve slovníku musí být na prvním řádku uveden počet jazyků.");
                    return false;
                }

                // Count text that does not parse becomes 0 through Global.ToInt and is rejected by
                // the check below.
                int pocetJazyku = (Global.ToInt(radky[0].Trim()));
                if (radky.Length < 2)
                {
                    chyby.Add("Ve slovníku musí být na druhém řádku uveden výčet jazyků pro jednotlivé sloupce v následujících řádcích.");
                    return false;
                }

                string[] jazyky = radky[1].Split('\t');
                // Example: header "key\tcs\ten" has three cells, so a count of 1 or 2 passes,
                // while 0 or 3 fails.
                if (pocetJazyku == 0 || pocetJazyku > jazyky.Length - 1)
                {
                    chyby.Add("Slovník obsahuje nulový počet jazyků nebo pro daný počet nebyl nalezen dostatečný počet sloupců v následujících řádcích.");
                    return false;
                }

                // Every header cell after the first becomes a language, even beyond the declared
                // count.
                for (int i = 1; i < jazyky.Length; i++)
                {
                    string jazyk = jazyky[i];
                    // Header names are not trimmed, and a repeated name aborts the whole load.
                    if (m_mapyJazyku.ContainsKey(jazyk))
                    {
                        chyby.Add("Slovník obsahuje duplicitně jazyk " + jazyk + ".");
                        return false;
                    }
                    m_mapyJazyku.Add(jazyk, new System.Collections.Hashtable());
                }

                // radek is incremented before use, so the row at index i is reported as number i+1
                // among non-empty lines; the first data row is reported as "Řádka č.3".
                int radek = 2;
                for (int i = 2; i < radky.Length; i++)
                {
                    radek++;
                    string radkaText = radky[i];
                    if (radkaText.StartsWith(m_znakPoznamky))
                        continue;

                    string[] slovicka = radkaText.Split('\t');

                    // A row needs at least count+1 cells. A shorter row is reported and skipped,
                    // and loading goes on with the next row.
                    if (pocetJazyku > slovicka.Length - 1)
                    {
                        chyby.Add("Řádka č." + radek + ": nemá požadovaný počet částí.");
                        continue;
                    }

                    // The key is trimmed, but the words are stored exactly as split, surrounding
                    // spaces included.
                    string klic = (slovicka[0] ?? "").Trim();
                    // Every header language is read here, not only the first pocetJazyku. A row
                    // with at least pocetJazyku+1 cells but fewer than the header is read only
                    // up to its last cell.
                    for (int j = 1; j < jazyky.Length && j < slovicka.Length; j++)
                    {
                        string aktualniJazyk = jazyky[j];
                        string slovo = slovicka[j];

                        System.Collections.Hashtable mapa = (System.Collections.Hashtable)m_mapyJazyku[aktualniJazyk];
                        // The first row to use a key wins for that language. A later duplicate is
                        // reported and skipped for each language where it clashes.
                        if (mapa.ContainsKey(klic))
                        {
                            chyby.Add("Řádka č." + radek + ": klíč '" + klic + "' je již používán.");
                            continue;
                        }
                        else
                        {
                            mapa.Add(klic, slovo);
                        }
                    }
                }
            }
            catch
            {
                // Any exception ends the load with false and adds nothing to chyby.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Načtení znakové sady.
        /// </summary>
        private void NactiMapuUnicode()
        {
            // Lower- and uppercase letters are separate keys because lookup is exact. Add throws
            // on a repeated key, so each letter may appear only once. Most replacements are \U+
            // forms, and a few are whole RTF groups.
            m_znakUnicodeMapa = new System.Collections.Hashtable();

            m_znakUnicodeMapa.Add("й", "\\U+0439");
            m_znakUnicodeMapa.Add("ц", "\\U+0446");
            m_znakUnicodeMapa.Add("у", "\\U+0443");
            m_znakUnicodeMapa.Add("к", @"{\rtlch\fcs1 \af49\afs20 \ltrch\fcs0 \f49\fs20\insrsid9117822\charrsid16254543 \'ea}");
            m_znakUnicodeMapa.Add("е", "\\U+0435");
            m_znakUnicodeMapa.Add("н", "\\U+043D");
            m_znakUnicodeMapa.Add("г", @"{\rtlch\fcs1 \af49\afs20 \ltrch\fcs0 \f49\fs20\insrsid6055011\charrsid6055011 \'e3}");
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
        /// Převede slovo.
        /// </summary>
        /// <param name="slovo">Slovo pro převedení</param>
        public bool PrevedSlovoProRtfDoRuskehoFontu(ref string slovo)
        {
            // Builds the result one UTF-16 unit at a time: mapped letters are replaced and
            // everything else is copied. So "да" becomes \U+0434\U+0430, and "a1" stays "a1".
            // Always returns true.
            System.Collections.Hashtable znakUnicodeMapa = null;

            znakUnicodeMapa = m_znakUnicodeMapa;

            string znak = slovo;
            int delkaSlova = znak.Length;

            string znakProPreklad;

            // Starts as null and is only ever appended to, so an empty slovo comes back as null
            // rather than "".
            string retezec = null;

            for (int i = 0; i < delkaSlova; i++)
            {
                znakProPreklad = znak.Substring(i, 1);
                if (znakUnicodeMapa.Contains(znakProPreklad))
                    retezec = retezec + (string)(znakUnicodeMapa[znakProPreklad]);
                else
                    retezec = retezec + znakProPreklad;
            }
            slovo = retezec;
            return true;
        }

        /// <summary>
        /// Zavřit slovník.
        /// </summary>
        public void ZavriSlovnik()
        {
            // Only the translation tables are cleared. Lookups then fail or fall back to their
            // input until OtevriSlovnik loads again, while the Cyrillic map stays usable.
            m_mapyJazyku.Clear();
        }


    }
}
