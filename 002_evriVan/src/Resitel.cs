/*
 * Evaluates parameter formulas. A tokenizer turns formula text into tokens, a recursive-descent
 * parser builds a tree of VyrazPrvek nodes, and an evaluator walks that tree against the current
 * results in the shared parameter map. Parsed trees, or the text of a syntax error, are cached by
 * formula text so that the same text is parsed once and then reused. VyresParametr stores the
 * result and status flags on the parameter. The tolerant tokenizer also drives dependency analysis
 * and the renaming of references. Per-evaluation state lives in instance fields, and a nested
 * solve saves and restores it around its own work.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace evriVan
{
    /// <summary>
    /// Řešitel vzorců parametrů. Vzorec se rozloží na tokeny, sestaví se z nich strom výrazu
    /// a ten se vyhodnotí nad aktuálními výsledky použitých parametrů (bez rekurze - pořadí
    /// řešení určuje fronta ve VypocetParametruStromu).
    /// Syntaxe: čísla s desetinnou tečkou (i exponent), řetězce v uvozovkách ("" uvnitř = "),
    /// pole {a, b, c}, operátory + - * / == != &lt; &lt;= &gt; &gt;= &amp;&amp; || ! a závorky, volání funkcí nazev(a, b).
    /// </summary>
    internal partial class Resitel
    {
        #region STATICKE MAPY

        /// <summary>
        /// Maps callable names to Funkce descriptions, including one entry per user-input
        /// definition. Keys use ordinary case-sensitive string equality.
        /// </summary>
        public static Hashtable MapaZnamychFunkci = new Hashtable();
        /// <summary>
        /// HodnotaNazvu resolves these names before the parameter map, so a parameter with one of
        /// these names can never be read. The reference analysis also skips them.
        /// </summary>
        public static Hashtable MapaZnamychKonstant = new Hashtable();
        /// <summary>
        /// Holds operator descriptions keyed by operator text, with arity 1 for ! and 2 for every
        /// other operator.
        /// </summary>
        public static Hashtable MapaZnamychOperatoru = new Hashtable();

        /// <summary>
        /// Runs once before first use. Hashtable.Add throws on a duplicate key, so if a user-input
        /// type shares its name with a built-in function, the type initialiser fails.
        /// </summary>
        static Resitel()
        {
            MapaZnamychKonstant.Add("true", new Konstanta("true", "Logická hodnota pravda.", true));
            MapaZnamychKonstant.Add("false", new Konstanta("false", "Logická hodnota nepravda.", false));
            // The table-mode constants are stored as doubles, so they flow through comparisons and
            // arguments like any other number.
            MapaZnamychKonstant.Add("major", new Konstanta("major", "Režim výběru z tabulky: nejbližší vyšší hodnota selektoru.", (double)Konstanta.major));
            MapaZnamychKonstant.Add("less", new Konstanta("less", "Režim výběru z tabulky: nejbližší nižší hodnota selektoru.", (double)Konstanta.less));
            MapaZnamychKonstant.Add("inter", new Konstanta("inter", "Režim výběru z tabulky: lineární interpolace mezi řádky.", (double)Konstanta.inter));

            // Each row holds a name, a description and the arity as text. The arity string is
            // parsed to a byte and also selects the operand description.
            string[,] operatory = {
                { "+", "Sčítání čísel, jinak spojení textů.", "2" }, { "-", "Odčítání, unárně změna znaménka.", "2" },
                { "*", "Násobení.", "2" }, { "/", "Dělení (dělení nulou je chyba).", "2" },
                { "==", "Rovná se.", "2" }, { "!=", "Nerovná se.", "2" }, { "<", "Menší než.", "2" }, { "<=", "Menší nebo rovno.", "2" },
                { ">", "Větší než.", "2" }, { ">=", "Větší nebo rovno.", "2" },
                { "&&", "Logický součin (pravý operand se vyhodnotí jen je-li třeba).", "2" },
                { "||", "Logický součet (pravý operand se vyhodnotí jen je-li třeba).", "2" }, { "!", "Logická negace.", "1" } };
            for (int i = 0; i < operatory.GetLength(0); i++)
            {
                MapaZnamychOperatoru.Add(operatory[i, 0], new Funkce(operatory[i, 0], operatory[i, 1], Byte.Parse(operatory[i, 2]),
                    operatory[i, 2] == "1" ? "operand" : "levý operand, pravý operand", Funkce.UcelFunkce.Univerzalni));
            }

            PridatFunkci("err", "Ukončí výpočet parametru chybou se zadanou zprávou.", 1, "zpráva");
            PridatFunkci("konst", "Vrací hodnotu vydělenou měřítkem přepočtu (velikost stálá na výkrese schématu).", 1, "hodnota");
            PridatFunkci("rotace", "Vrací globální rotaci komponenty schématu ve stupních.", 0, "");
            PridatFunkci("if", "Podle podmínky vrací druhý nebo třetí argument (vyhodnotí se jen vybraný).", 3, "podmínka, hodnota při splnění, hodnota při nesplnění");
            PridatFunkci("tab", "Vrací hodnotu sloupce z řádku tabulky určeného selektorem. Režim: major, less nebo inter (bez režimu přesná shoda).", 4,
                "tabulka (T_...), název sloupce, hodnota selektoru, [režim]");
            PridatFunkci("tabvyber", "Vrací pole hodnot sloupce z řádků tabulky, které splňují všechny trojice {sloupec, \"op\", hodnota}; op je ==, <<, >>, >= nebo <=.", 3,
                "tabulka (T_...), název sloupce, pole trojic výběru");
            PridatFunkci("GRAF", "Odečte hodnotu z matice se dvěma osami (operace LI, EQ, LE, LT, GE, GT; výchozí LI).", 7,
                "pole osa X, pole osa Y, matice hodnot (řádky podle osy Y), x, y, [operace X, operace Y]");

            foreach (DefiniceUzivVstupu d in DefiniceUzivVstupu.Vsechny)
            {
                // The arity registered is the last entry of Varianty, so that array must not be
                // empty. The argument names are joined with ", " for display.
                PridatFunkci(d.Typ, d.Popis, d.Varianty[d.Varianty.Length - 1], string.Join(", ", d.Argumenty), Funkce.UcelFunkce.Promenne);
            }
        }

        /// <summary>
        /// pocet is cast to Byte without a check, so it must stay within 0–255.
        /// </summary>
        private static void PridatFunkci(string nazev, string popis, int pocet, string popisParametru, Funkce.UcelFunkce ucel = Funkce.UcelFunkce.Univerzalni)
        {
            MapaZnamychFunkci.Add(nazev, new Funkce(nazev, popis, (Byte)pocet, popisParametru, ucel));
        }

        #endregion

        #region ATRIBUTY

        /// <summary>
        /// Holds a reference to the caller's dictionary. Reads see the caller's later changes, and
        /// this class adjusts PocetReferenci on its entries in place.
        /// </summary>
        private Dictionary<string, Parametr> m_mapa;
        private bool m_bDostupnostTabulky;
        private Strom m_strom;
        private ChybyBlok m_chyby = new ChybyBlok();
        private double m_meritkoProPrepocet = 1;
        private double m_rotaceGlobalni = 0;

        /// <summary>Rozložené vzorce (strom výrazu), nebo text syntaktické chyby.</summary>
        private Hashtable m_cacheVzorcu = new Hashtable();

        // stav jednoho vyhodnocení
        private Parametr m_par;
        /// <summary>
        /// True only when a constant is evaluated through VratHodnotuKonstantyBezZmenyVParametru.
        /// It is reset at the start of every evaluation.
        /// </summary>
        private bool m_bBezVedlejsichUcinku;
        /// <summary>
        /// Reset to false at the start of each evaluation. If it is still false afterwards, Vyresit
        /// clears the parameter's user-input control.
        /// </summary>
        private bool m_bUzivVstupPouzit;
        /// <summary>
        /// Reset per evaluation. When it is set and evaluation then fails, the error message
        /// becomes the parameter's result instead of null.
        /// </summary>
        private bool m_bErrDosazeno;
        /// <summary>
        /// Created fresh for each evaluation and dropped in its finally block, so nothing stored in
        /// it outlives one formula.
        /// </summary>
        private Hashtable m_tabulky;

        #endregion

        /// <summary>
        /// Ukládá pouze odkazy (strom ještě nemusí mít nastaven pohled ani kořen).
        /// Mapa je sdílená a živá - VypocetParametruStromu ji plní a mění na místě.
        /// </summary>
        public Resitel(Dictionary<string, Parametr> mapaPouzitelnychParametru, bool bDostupnostTabulky, Strom strom)
        {
            // Only the reference is stored, so every evaluation sees the caller's current entries.
            m_mapa = mapaPouzitelnychParametru;
            m_bDostupnostTabulky = bDostupnostTabulky;
            m_strom = strom;
        }

        /// <summary>
        /// Vyresit and VratHodnotuKonstantyBezZmenyVParametru clear this block at their start, so
        /// after such a call it holds that call's messages.
        /// </summary>
        public ChybyBlok Chyby { get { return m_chyby; } }

        public double MeritkoProPrepocet
        {
            get { return m_meritkoProPrepocet; }
            set { m_meritkoProPrepocet = value; }
        }

        public double RotaceGlobalni
        {
            get { return m_rotaceGlobalni; }
            set { m_rotaceGlobalni = value; }
        }

        #region VEREJNE METODY

        /// <summary>
        /// Parametry, jejichž "vzorec" je jen popis (skupina tabulek, graf, podstrom, návratový parametr).
        /// </summary>
        private static bool JeBezVzorce(Parametr par)
        {
            // These parameter kinds keep descriptive text in Vzorec. The analysis, rename and
            // solve paths check this first so that text is never tokenised as an expression.
            return par is ParametrReseniSkupinyTab || par is ParametrReseniGrafu || par is ParametrReseniPodstromu
                || par.TypParam == TypParametru.eNavratovyParametr;
        }

        /// <summary>
        /// Bez řešení zjistí použité parametry (název -> počet výskytů) a příznaky funkcí err a konst/rotace.
        /// Odkazem je identifikátor, za kterým nenásleduje závorka a který není konstantou.
        /// </summary>
        public void AnalyzovatPouzitePromenneParam(Parametr par)
        {
            // Results are rebuilt from scratch on each call, so names from an older formula do not
            // survive.
            par.NazvyPouzitychParametru.Clear();
            par.bObsahujeFunkciErr = false;
            par.bObsahujeFunkciKonstRotace = false;
            if (JeBezVzorce(par) || par.Vzorec == null) return;

            // Runs in tolerant mode: unknown characters and an unterminated string are skipped
            // rather than thrown, so even a broken formula can be analysed.
            ArrayList tokeny = Rozlozit(par.Vzorec, true);
            for (int i = 0; i < tokeny.Count; i++)
            {
                Token t = (Token)tokeny[i];
                if (t.Typ != TypTokenu.eIdentifikator) continue;
                // Reading i + 1 is always in range because the list ends with eKonec, which is
                // never an identifier. Of the called names, only err, konst and rotace raise
                // flags, and no call name is counted as a reference.
                if (((Token)tokeny[i + 1]).Typ == TypTokenu.eZavorkaL)
                {
                    if (t.Text == "err") par.bObsahujeFunkciErr = true;
                    if (t.Text == "konst" || t.Text == "rotace") par.bObsahujeFunkciKonstRotace = true;
                }
                else if (!MapaZnamychKonstant.ContainsKey(t.Text))
                {
                    // Counts repeats, so "a + a * b" gives a → 2 and b → 1. TryGetValue leaves
                    // pocet at 0 for a first occurrence.
                    int pocet;
                    par.NazvyPouzitychParametru.TryGetValue(t.Text, out pocet);
                    par.NazvyPouzitychParametru[t.Text] = pocet + 1;
                }
            }
        }

        /// <summary>
        /// Vyřeší parametr z aktuálních výsledků použitých parametrů, nastaví Vysledek a příznaky.
        /// Chyby obsahují jen chyby tohoto volání. Nikdy nevyhazuje výjimku.
        /// </summary>
        public bool VyresParametr(Parametr par, bool bAktualizovatProjektPriZmeneVzorce)
        {
            // Kontrolka nebo externí výpočet může spustit přepočet, který tento řešitel použije
            // uprostřed jiného vzorce - stav rozpracovaného vzorce se proto obnoví.
            Parametr parPuvodni = m_par;
            // All five per-evaluation fields are saved here, and the finally block puts them back.
            // An outer formula interrupted by this solve then continues with its own parameter,
            // flags and table map.
            bool bBezUcinkuPuvodni = m_bBezVedlejsichUcinku, bUzivVstupPuvodni = m_bUzivVstupPouzit, bErrPuvodni = m_bErrDosazeno;
            Hashtable tabulkyPuvodni = m_tabulky;
            try
            {
                return Vyresit(par);
            }
            finally
            {
                m_par = parPuvodni;
                m_bBezVedlejsichUcinku = bBezUcinkuPuvodni;
                m_bUzivVstupPouzit = bUzivVstupPuvodni;
                m_bErrDosazeno = bErrPuvodni;
                m_tabulky = tabulkyPuvodni;
            }
        }

        private bool Vyresit(Parametr par)
        {
            m_chyby.SmazatChyby();
            // A parameter without a formula is reported as an error, and its Vysledek and status
            // flags are left untouched.
            if (JeBezVzorce(par))
            {
                m_chyby.ZapisChybu("Parametr '" + par.Nazev + "' nemá vzorec, který by bylo možné řešit.", TypChyby.eChyba);
                return false;
            }
            try
            {
                // Passing false makes this a full solve, in which functions may have side effects.
                object vysledek = Vyhodnotit(par, false);
                // A validity condition must yield a bool. Any other value, including the "" of an
                // empty formula, goes through the throw below into the general catch.
                if (par.TypParam == TypParametru.ePodminkaPlatnosti || par is ParametrPodminkaUzlu)
                {
                    if (!(vysledek is bool))
                        throw new ResitelStopException("Podmínka platnosti musí vracet logickou hodnotu (vzorec '" + par.Vzorec + "').", par);
                    ParametrPodminkaUzlu podminkaUzlu = par as ParametrPodminkaUzlu;
                    // A node condition is ANDed with the validity of the parent node, or for a
                    // node without a parent with the validity of the tree's connecting node. For
                    // example, a true condition under an invalid parent gives false. If neither
                    // exists, the condition's own value stands.
                    if (podminkaUzlu != null && podminkaUzlu.UzelDefinice != null)
                    {
                        Uzel uzel = podminkaUzlu.UzelDefinice;
                        if (uzel.Parent != null)
                            vysledek = (bool)vysledek && uzel.Parent.JePlatny;
                        else if (uzel.Strom != null && uzel.Strom.PropojovaciUzel != null)
                            vysledek = (bool)vysledek && uzel.Strom.PropojovaciUzel.JePlatny;
                    }
                }
                // Any control left from an earlier formula is removed unless something set the
                // flag during this evaluation.
                if (!m_bUzivVstupPouzit)
                    par.KontrolkaUzivatelskyVstup = null;
                par.Vysledek = vysledek;
                NastavitStav(par, false, false, false);
                return true;
            }
            catch (PouzityParametrException e)
            {
                // If a used parameter has no result yet, Vysledek keeps its old value and only the
                // not-computed flag is set. If a used parameter failed, Vysledek is cleared and
                // this parameter is marked as not computable. Neither case writes a message to
                // Chyby.
                if (e.bNespocten)
                {
                    NastavitStav(par, true, false, false);
                }
                else
                {
                    par.Vysledek = null;
                    NastavitStav(par, false, false, true);
                }
                return false;
            }
            catch (Exception e)
            {
                string zprava = e.Message;
                // For other exceptions the inner exception's message is appended.
                // ResitelStopException messages are complete and are used as they are.
                if (!(e is ResitelStopException) && e.InnerException != null)
                    zprava += " " + e.InnerException.Message;
                // If the err flag was set during evaluation, the message itself becomes the
                // result; otherwise the result is null.
                par.Vysledek = m_bErrDosazeno ? zprava : null;
                m_chyby.ZapisChybu(zprava, TypChyby.eChyba);
                NastavitStav(par, false, true, false);
                return false;
            }
        }

        /// <summary>
        /// Every call site writes all three flags together with at most one of them true, so after
        /// any solve at most one flag is set.
        /// </summary>
        private static void NastavitStav(Parametr par, bool bNespocten, bool bChyba, bool bNelzeSpocitat)
        {
            par.Nespocten = bNespocten;
            par.NespoctenChyba = bChyba;
            par.NelzeSpocitatChybaVPouzitemPar = bNelzeSpocitat;
        }

        /// <summary>
        /// Vyhodnotí vzorec konstanty bez změny parametru (ani jeho kontrolky). Při chybě vrací null.
        /// </summary>
        public object VratHodnotuKonstantyBezZmenyVParametru(Parametr konstanta)
        {
            // Evaluates with side effects disabled and writes nothing to the parameter; its result
            // and status flags stay as they were.
            m_chyby.SmazatChyby();
            try
            {
                return Vyhodnotit(konstanta, true);
            }
            catch (Exception e)
            {
                // A used parameter that is not computed or has failed makes this method return
                // null without adding a message.
                if (!(e is PouzityParametrException))
                    m_chyby.ZapisChybu(e.Message, TypChyby.eChyba);
                return null;
            }
        }

        /// <summary>
        /// Vrací vzorec s korektním zápisem konstanty: literál zůstává, číselný text se převede
        /// na číslo s tečkou, True/False na true/false, jiný text se uzavře do uvozovek.
        /// Opakované použití výsledek nemění.
        /// </summary>
        public string ValidovatRetezecKonstanty(string vzorec)
        {
            // A null input is treated as empty text. Empty text is not a literal and is not a
            // number, so it ends up as the quoted empty string "".
            string text = vzorec == null ? "" : vzorec.Trim();
            try
            {
                // In strict mode, a formula that is already a literal, such as 2.5, "abc" or {1,
                // -2}, comes back trimmed and unchanged, which is why a second pass changes
                // nothing. If tokenising throws on an unknown character or an unterminated string,
                // the steps below handle the text instead.
                if (text != "" && JeLiteral(Rozlozit(text, false)))
                    return text;
            }
            catch (ResitelStopException)
            {
            }
            if (text == "True" || text == "False")
                return text.ToLower();
            double cislo;
            // Numeric text with either separator is rewritten with a dot. For example, "1,5"
            // tokenises as 1 , 5, which is not a single literal; it then parses as 1.5 and returns
            // as "1.5".
            if (ZkusitCislo(text, out cislo))
                return TextHodnoty(cislo);
            // Anything else becomes a string literal built from the untrimmed input with each
            // quote doubled: abc becomes "abc", and a"b becomes "a""b".
            return "\"" + (vzorec ?? "").Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Nahradí ve vzorci odkazy na staryNazev názvem novyNazev (řetězce a funkce zůstanou)
        /// a převede počet výskytů. Není-li to jen přejmenování, převede i počty referencí.
        /// </summary>
        public void NahraditParametrVeVzorci(Parametr par, string staryNazev, string novyNazev, bool bPouzePrejmenovani)
        {
            if (JeBezVzorce(par) || par.Vzorec == null) return;
            ArrayList tokeny = Rozlozit(par.Vzorec, true);
            StringBuilder sb = new StringBuilder(par.Vzorec);
            int pocet = 0;
            // Walks backwards from the token before eKonec, so each replacement only changes text
            // after the positions still to be visited. Renaming a to bb in "a+a" edits position 2
            // first ("a+bb") and then position 0 ("bb+bb"); going forwards, the longer name would
            // shift later Pozice values.
            for (int i = tokeny.Count - 2; i >= 0; i--)
            {
                Token t = (Token)tokeny[i];
                // As in the analysis, only identifiers not followed by "(" are references. String
                // literals are eRetezec tokens, so their contents are never touched.
                if (t.Typ == TypTokenu.eIdentifikator && t.Text == staryNazev && ((Token)tokeny[i + 1]).Typ != TypTokenu.eZavorkaL)
                {
                    sb.Remove(t.Pozice, t.Text.Length).Insert(t.Pozice, novyNazev);
                    pocet++;
                }
            }
            // When nothing matched, the formula and all counts stay unchanged.
            if (pocet == 0) return;
            par.Vzorec = sb.ToString();
            // The old name's occurrence count moves to the new name and is added to any count that
            // name already had.
            par.NazvyPouzitychParametru.Remove(staryNazev);
            int puvodni;
            par.NazvyPouzitychParametru.TryGetValue(novyNazev, out puvodni);
            par.NazvyPouzitychParametru[novyNazev] = puvodni + pocet;
            if (!bPouzePrejmenovani)
            {
                Parametr p;
                // PocetReferenci on the parameters moves by the number of replaced occurrences.
                // The decrement is capped at the current count, so it stops at zero.
                if (m_mapa.TryGetValue(staryNazev, out p))
                    p.PocetReferenci -= Math.Min(pocet, p.PocetReferenci);
                if (m_mapa.TryGetValue(novyNazev, out p))
                    p.PocetReferenci += pocet;
            }
        }

        #endregion

        #region VYHODNOCENI

        /// <summary>
        /// Vyhodnotí vzorec parametru. Prázdný vzorec dává "".
        /// </summary>
        private object Vyhodnotit(Parametr par, bool bBezVedlejsichUcinku)
        {
            // Every evaluation starts with cleared flags and a new table map. The recursive tree
            // walk below reads these fields.
            m_par = par;
            m_bBezVedlejsichUcinku = bBezVedlejsichUcinku;
            m_bUzivVstupPouzit = false;
            m_bErrDosazeno = false;
            m_tabulky = new Hashtable();
            try
            {
                string vzorec = par.Vzorec ?? "";
                // A blank formula yields "" without being parsed or cached.
                if (vzorec.Trim() == "") return "";
                // The cache key is the exact formula text, so formulas that differ only in spacing
                // are parsed and cached separately.
                object rozlozeny = m_cacheVzorcu[vzorec];
                if (rozlozeny == null)
                {
                    try
                    {
                        // Tokenising and parsing run in strict mode. A syntax error is cached as
                        // its message with the formula appended, so the same broken text fails on
                        // later calls without being parsed again.
                        rozlozeny = new Parser(Rozlozit(vzorec, false)).Rozebrat();
                    }
                    catch (ResitelStopException e)
                    {
                        rozlozeny = e.Message + " (vzorec '" + vzorec + "')";
                    }
                    m_cacheVzorcu[vzorec] = rozlozeny;
                }
                // A cached error is rethrown bound to the current parameter, because the parser
                // raised it with no parameter.
                if (rozlozeny is string)
                    throw new ResitelStopException((string)rozlozeny, par);
                // The result is normalised: numbers become finite doubles and collections become
                // object[].
                return Normalizovat(Vyhodnotit((VyrazPrvek)rozlozeny));
            }
            finally
            {
                // The table map is dropped on both success and failure.
                m_tabulky = null;
            }
        }

        private object Vyhodnotit(VyrazPrvek v)
        {
            // Literals return the double or unescaped string taken from the token. Names resolve
            // through constants and then parameters. Call nodes fall to the default branch.
            switch (v.Druh)
            {
                case DruhPrvku.eLiteral:
                    return v.Hodnota;
                case DruhPrvku.eNazev:
                    return HodnotaNazvu(v.Nazev);
                // Elements are evaluated left to right into a new object[], which may hold mixed
                // types.
                case DruhPrvku.ePole:
                    object[] pole = new object[v.Argumenty.Count];
                    for (int i = 0; i < pole.Length; i++)
                        pole[i] = Vyhodnotit((VyrazPrvek)v.Argumenty[i]);
                    return pole;
                case DruhPrvku.eUnarni:
                    object o = Vyhodnotit((VyrazPrvek)v.Argumenty[0]);
                    // Unary ! requires a real bool. Unary - requires a number but also accepts
                    // numeric text, so -"2,5" gives -2.5.
                    if (v.Nazev == "!") return !Logicka(o, v.Nazev);
                    return -Cislo(o, v.Nazev);
                case DruhPrvku.eBinarni:
                    return VyhodnotitBinarni(v);
                default:
                    return VolatFunkci(v.Nazev, v.Argumenty);
            }
        }

        private object HodnotaNazvu(string nazev)
        {
            // Constants are checked before parameters, so true, false, major, less and inter
            // always mean the built-in values.
            Konstanta k = (Konstanta)MapaZnamychKonstant[nazev];
            if (k != null) return k.Hodnota;
            Parametr p;
            // A name that is neither a constant nor in the map is a hard error for this formula.
            if (!m_mapa.TryGetValue(nazev, out p))
                throw new ResitelStopException("Parametr '" + nazev + "' není dostupný nebo se jedná o neznámý symbol ve vzorci '" + m_par.Vzorec + "'.", m_par);
            // A parameter without a result and a failed parameter throw with different flags, so
            // that Vyresit can set different states.
            if (p.Nespocten)
                throw new PouzityParametrException(true);
            if (p.NespoctenChyba || p.NelzeSpocitatChybaVPouzitemPar)
                throw new PouzityParametrException(false);
            // The stored result is returned as it is; it may be null, a string, an array or any
            // other object placed there.
            return p.Vysledek;
        }

        private object VyhodnotitBinarni(VyrazPrvek v)
        {
            string op = v.Nazev;
            object a = Vyhodnotit((VyrazPrvek)v.Argumenty[0]);
            // For &&, a false left side is returned without evaluating the right side; for ||, a
            // true left side is returned the same way. Otherwise the right side decides and must
            // itself be a bool. For example, false && 1/0 > 0 gives false with no division error.
            if (op == "&&" || op == "||")
            {
                bool la = Logicka(a, op);
                if (op == "&&" ? !la : la) return la;
                return Logicka(Vyhodnotit((VyrazPrvek)v.Argumenty[1]), op);
            }
            object b = Vyhodnotit((VyrazPrvek)v.Argumenty[1]);
            double da, db;
            // The single & runs both parses, so da and db are always assigned. Numeric text counts
            // as a number, so "2" + 3 gives 5.
            bool bCisla = ZkusitCislo(a, out da) & ZkusitCislo(b, out db);
            switch (op)
            {
                // When either operand is not a number, + joins the display texts: "a" + 1 gives
                // "a1", and 1.5 + "x" gives "1.5x".
                case "+":
                    if (bCisla) return Konecne(da + db);
                    return TextHodnoty(a) + TextHodnoty(b);
                // Cislo jen ohlásí chybu operandu, který není číslo; hodnoty už jsou v da a db.
                case "-":
                    // Each arithmetic result passes through Konecne, so overflow to infinity
                    // becomes an error rather than a value.
                    if (!bCisla) { Cislo(a, op); Cislo(b, op); }
                    return Konecne(da - db);
                case "*":
                    if (!bCisla) { Cislo(a, op); Cislo(b, op); }
                    return Konecne(da * db);
                case "/":
                    // The checks run in a fixed order: a non-numeric divisor is reported first,
                    // then a zero divisor, and only then a non-numeric dividend. So "x" / 0
                    // reports division by zero.
                    if (!bCisla) Cislo(b, op);
                    if (db == 0) throw new ResitelStopException("Dělení nulou ve vzorci '" + m_par.Vzorec + "'.", m_par);
                    if (!bCisla) Cislo(a, op);
                    return Konecne(da / db);
                case "==":
                case "!=":
                    bool bRovno;
                    // Numbers compare by value, so "1.0" == 1 is true. null equals only null.
                    // Anything else compares by display text, so true == "True" is true.
                    if (bCisla) bRovno = da == db;
                    else if (a == null || b == null) bRovno = a == b;
                    else bRovno = TextHodnoty(a) == TextHodnoty(b);
                    return op == "==" ? bRovno : !bRovno;
                default:
                    int porovnani;
                    // Ordering works on two numbers, or on two strings compared ordinally by
                    // character code. Bools, arrays, nulls, or non-numeric text against a number
                    // are errors.
                    if (bCisla) porovnani = da.CompareTo(db);
                    else if (a is string && b is string) porovnani = string.CompareOrdinal((string)a, (string)b);
                    else throw new ResitelStopException("Operátor '" + op + "' nelze použít na hodnoty '" + TextHodnoty(a) + "' a '" + TextHodnoty(b) + "'.", m_par);
                    if (op == "<") return porovnani < 0;
                    if (op == "<=") return porovnani <= 0;
                    if (op == ">") return porovnani > 0;
                    return porovnani >= 0;
            }
        }

        #endregion

        #region PREVODY HODNOT

        /// <summary>
        /// Číslo je double, nebo text, který se celý dá přečíst jako číslo (s tečkou i čárkou).
        /// </summary>
        private static bool ZkusitCislo(object o, out double d)
        {
            d = 0;
            if (o is double) { d = (double)o; return true; }
            string s = o as string;
            // Blank text is not a number, and neither are bools, arrays or other objects.
            if (s == null || s.Trim() == "") return false;
            // Every comma becomes a dot before invariant parsing, so "2,5" reads as 2.5. Text that
            // parses to NaN or infinity is rejected.
            return double.TryParse(s.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out d)
                && !double.IsNaN(d) && !double.IsInfinity(d);
        }

        /// <summary>
        /// Returns the number or throws a message naming the operation (kde) and the formula.
        /// </summary>
        private double Cislo(object o, string kde)
        {
            double d;
            if (!ZkusitCislo(o, out d))
                throw new ResitelStopException("Hodnota '" + TextHodnoty(o) + "' není číslo (" + kde + ", vzorec '" + m_par.Vzorec + "').", m_par);
            return d;
        }

        /// <summary>
        /// Only a real bool passes; the text "true" is not converted.
        /// </summary>
        private bool Logicka(object o, string kde)
        {
            if (!(o is bool))
                throw new ResitelStopException("Hodnota '" + TextHodnoty(o) + "' není logická hodnota (" + kde + ", vzorec '" + m_par.Vzorec + "').", m_par);
            return (bool)o;
        }

        /// <summary>
        /// Every arithmetic result and every normalised number passes through this check.
        /// </summary>
        private object Konecne(double d)
        {
            if (double.IsNaN(d) || double.IsInfinity(d))
                throw new ResitelStopException("Výsledek ve vzorci '" + m_par.Vzorec + "' není konečné číslo.", m_par);
            return d;
        }

        /// <summary>
        /// Text hodnoty tak, jak ho ukazuje Parametr.VratitVysledekJakoRetezec (číslo vždy s tečkou).
        /// </summary>
        private static string TextHodnoty(object o)
        {
            if (o == null) return "";
            // double.ToString follows the current culture, and replacing the comma keeps a dot
            // separator: 2.5 under a comma culture gives "2,5" and then "2.5". Bools print as True
            // or False.
            if (o is double) return o.ToString().Replace(",", ".");
            if (o is Array) return Parametr.VratPoleVRetezci(o);
            return o.ToString();
        }

        /// <summary>
        /// Čísla na double, kolekce a pole na object[] (i vnořené).
        /// </summary>
        private object Normalizovat(object o)
        {
            // Values already in the evaluator's own types pass through, and Matice is checked
            // before the collection branch so it is kept whole.
            if (o == null || o is string || o is bool || o is Matice) return o;
            if (o is double) return Konecne((double)o);
            // Other numeric types become double, so later comparisons only ever see one number
            // type.
            if (o is int || o is long || o is short || o is float || o is decimal || o is byte || o is uint || o is ulong || o is ushort || o is sbyte)
                return Konecne(Convert.ToDouble(o, CultureInfo.InvariantCulture));
            // Any ICollection, including object[] itself, is copied into a new object[] with each
            // element normalised recursively, so nested lists become nested object[].
            if (o is ICollection)
            {
                ICollection c = (ICollection)o;
                object[] pole = new object[c.Count];
                int i = 0;
                foreach (object prvek in c) pole[i++] = Normalizovat(prvek);
                return pole;
            }
            // Objects of any other type are returned unchanged.
            return o;
        }

        /// <summary>Je celý vzorec literál (číslo, -číslo, řetězec, true/false, pole literálů)?</summary>
        private static bool JeLiteral(ArrayList tokeny)
        {
            // The literal must use the whole token list. "1 + 2" starts with a literal but fails,
            // because the next token is + rather than eKonec.
            int i = 0;
            return JeLiteral(tokeny, ref i) && ((Token)tokeny[i]).Typ == TypTokenu.eKonec;
        }

        private static bool JeLiteral(ArrayList tokeny, ref int i)
        {
            // Accepts a number, a minus followed by a number, a string, true or false, or a brace
            // list of such literals separated by commas; {} is allowed. i ends just past
            // everything consumed.
            Token t = (Token)tokeny[i++];
            // Only one minus directly before a number counts, so -5 is a literal while --5 and -x
            // are not.
            if (t.Typ == TypTokenu.eOperator && t.Text == "-") return ((Token)tokeny[i++]).Typ == TypTokenu.eCislo;
            if (t.Typ == TypTokenu.eCislo || t.Typ == TypTokenu.eRetezec || (t.Typ == TypTokenu.eIdentifikator && (t.Text == "true" || t.Text == "false"))) return true;
            if (t.Typ != TypTokenu.eSlozenaL) return false;
            if (((Token)tokeny[i]).Typ == TypTokenu.eSlozenaP) { i++; return true; }
            while (true)
            {
                if (!JeLiteral(tokeny, ref i)) return false;
                t = (Token)tokeny[i++];
                if (t.Typ == TypTokenu.eSlozenaP) return true;
                if (t.Typ != TypTokenu.eCarka) return false;
            }
        }

        #endregion

        #region LEXER A PARSER

        /// <summary>
        /// Every list returned by Rozlozit ends with exactly one eKonec.
        /// </summary>
        internal enum TypTokenu { eCislo, eRetezec, eIdentifikator, eOperator, eZavorkaL, eZavorkaP, eCarka, eSlozenaL, eSlozenaP, eKonec }

        internal class Token
        {
            public TypTokenu Typ;
            /// <summary>
            /// Raw source slice, including the quotes of a string and any doubled quotes inside it.
            /// </summary>
            public string Text;
            /// <summary>
            /// Start index of the token in the formula text, used for in-place renaming and for
            /// error positions.
            /// </summary>
            public int Pozice;
            /// <summary>
            /// The parsed double for numbers and the unescaped text for strings; null for every
            /// other kind.
            /// </summary>
            public object Hodnota;
        }

        private static bool JeCislice(char c) { return c >= '0' && c <= '9'; }
        /// <summary>
        /// Only ASCII letters and underscore are allowed in identifiers, so accented letters count
        /// as unknown characters.
        /// </summary>
        private static bool JePismeno(char c) { return (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || c == '_'; }

        /// <summary>
        /// Rozloží vzorec na tokeny (poslední je eKonec). Tolerantně (pro analýzu a přejmenování)
        /// přeskočí neznámé znaky a neukončený řetězec, jinak vyhodí ResitelStopException.
        /// </summary>
        internal static ArrayList Rozlozit(string vzorec, bool bTolerantne)
        {
            ArrayList tokeny = new ArrayList();
            int i = 0, n = vzorec.Length;
            while (i < n)
            {
                char c = vzorec[i];
                int zacatek = i;
                Token t = new Token();
                t.Pozice = i;
                // Whitespace separates tokens and is dropped; the Token created above is
                // discarded.
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (JeCislice(c))
                {
                    while (i < n && JeCislice(vzorec[i])) i++;
                    // A fraction needs a digit after the dot. "1." therefore stops before the dot,
                    // which then counts as an unknown character.
                    if (i + 1 < n && vzorec[i] == '.' && JeCislice(vzorec[i + 1]))
                    {
                        i++;
                        while (i < n && JeCislice(vzorec[i])) i++;
                    }
                    // An exponent is taken only when digits follow the optional sign: "2.5e-3" is
                    // one number, while in "2e" the e starts an identifier. Numbers never carry a
                    // leading sign, so "-3" is an operator followed by a number.
                    if (i < n && (vzorec[i] == 'e' || vzorec[i] == 'E'))
                    {
                        int j = i + 1;
                        if (j < n && (vzorec[j] == '+' || vzorec[j] == '-')) j++;
                        if (j < n && JeCislice(vzorec[j]))
                        {
                            i = j;
                            while (i < n && JeCislice(vzorec[i])) i++;
                        }
                    }
                    t.Typ = TypTokenu.eCislo;
                    t.Text = vzorec.Substring(zacatek, i - zacatek);
                    double d;
                    // In strict mode, text that fails to parse or parses to infinity is an error.
                    // In tolerant mode the token is kept with whatever TryParse produced.
                    if ((!double.TryParse(t.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out d) || double.IsInfinity(d)) && !bTolerantne)
                        throw new ResitelStopException("Číslo '" + t.Text + "' je mimo rozsah.", null);
                    t.Hodnota = d;
                }
                else if (c == '"')
                {
                    StringBuilder sb = new StringBuilder();
                    bool bUkoncen = false;
                    for (i++; i < n; i++)
                    {
                        if (vzorec[i] == '"')
                        {
                            // Two quotes inside a string stand for one, so the source "a""b" gives
                            // the value a"b.
                            if (i + 1 < n && vzorec[i + 1] == '"') { sb.Append('"'); i++; continue; }
                            i++;
                            bUkoncen = true;
                            break;
                        }
                        sb.Append(vzorec[i]);
                    }
                    // In tolerant mode an unterminated string runs to the end of the formula and
                    // is still added as a token.
                    if (!bUkoncen && !bTolerantne)
                        throw new ResitelStopException("Neukončený řetězec ve vzorci.", null);
                    t.Typ = TypTokenu.eRetezec;
                    t.Text = vzorec.Substring(zacatek, i - zacatek);
                    t.Hodnota = sb.ToString();
                }
                else if (JePismeno(c))
                {
                    while (i < n && (JePismeno(vzorec[i]) || JeCislice(vzorec[i]))) i++;
                    t.Typ = TypTokenu.eIdentifikator;
                    t.Text = vzorec.Substring(zacatek, i - zacatek);
                }
                else
                {
                    // Two-character operators are tried first, so "<=" is not split into < and =.
                    // A lone =, & or | is not an operator and counts as an unknown character.
                    string dva = i + 1 < n ? vzorec.Substring(i, 2) : "";
                    if (dva == "==" || dva == "!=" || dva == "<=" || dva == ">=" || dva == "&&" || dva == "||")
                    {
                        t.Typ = TypTokenu.eOperator;
                        i += 2;
                    }
                    else
                    {
                        i++;
                        // In tolerant mode an unknown character is skipped without adding a token;
                        // in strict mode it throws.
                        if ("+-*/<>!".IndexOf(c) >= 0) t.Typ = TypTokenu.eOperator;
                        else if (c == '(') t.Typ = TypTokenu.eZavorkaL;
                        else if (c == ')') t.Typ = TypTokenu.eZavorkaP;
                        else if (c == ',') t.Typ = TypTokenu.eCarka;
                        else if (c == '{') t.Typ = TypTokenu.eSlozenaL;
                        else if (c == '}') t.Typ = TypTokenu.eSlozenaP;
                        else if (bTolerantne) continue;
                        else throw new ResitelStopException("Neznámý znak '" + c + "' ve vzorci.", null);
                    }
                    t.Text = vzorec.Substring(zacatek, i - zacatek);
                }
                tokeny.Add(t);
            }
            // The end token sits at position n, one past the last character.
            Token konec = new Token();
            konec.Typ = TypTokenu.eKonec;
            konec.Text = "";
            konec.Pozice = n;
            tokeny.Add(konec);
            return tokeny;
        }

        internal enum DruhPrvku { eLiteral, eNazev, eVolani, eUnarni, eBinarni, ePole }

        /// <summary>
        /// Prvek stromu výrazu. Nazev je název parametru, funkce nebo operátor.
        /// </summary>
        internal class VyrazPrvek
        {
            public DruhPrvku Druh;
            public object Hodnota;
            public string Nazev;
            /// <summary>
            /// Operands in order: two for binary nodes, one for unary, the elements for arrays and
            /// the arguments for calls. The list is empty for literals and names.
            /// </summary>
            public ArrayList Argumenty = new ArrayList();

            public VyrazPrvek(DruhPrvku druh, string nazev, object hodnota)
            {
                Druh = druh;
                Nazev = nazev;
                Hodnota = hodnota;
            }
        }

        /// <summary>
        /// Rekurzivní sestup podle priorit: || , &amp;&amp; , == != , &lt; &lt;= &gt; &gt;= , + - , * / , unární - !
        /// </summary>
        private class Parser
        {
            /// <summary>
            /// Index 0 binds loosest and the last level binds tightest. Unary - and ! bind tighter
            /// than every level here.
            /// </summary>
            private static string[][] s_urovne = {
                new string[] { "||" }, new string[] { "&&" }, new string[] { "==", "!=" },
                new string[] { "<", "<=", ">", ">=" }, new string[] { "+", "-" }, new string[] { "*", "/" } };

            private ArrayList m_tokeny;
            private int m_index;

            public Parser(ArrayList tokeny) { m_tokeny = tokeny; }

            /// <summary>
            /// m_index never moves past the final eKonec: no rule consumes it, and Primarni steps
            /// back before reporting.
            /// </summary>
            private Token Aktualni { get { return (Token)m_tokeny[m_index]; } }

            public VyrazPrvek Rozebrat()
            {
                // The whole input must be consumed, so "1 2" parses 1 and then fails at the
                // leftover 2.
                VyrazPrvek v = Binarni(0);
                if (Aktualni.Typ != TypTokenu.eKonec) Chyba();
                return v;
            }

            private void Chyba()
            {
                if (Aktualni.Typ == TypTokenu.eKonec)
                    throw new ResitelStopException("Neočekávaný konec vzorce.", null);
                // Positions in messages are 1-based.
                throw new ResitelStopException("Syntaktická chyba u '" + Aktualni.Text + "' (znak " + (Aktualni.Pozice + 1) + ").", null);
            }

            private void Ocekavat(TypTokenu typ)
            {
                if (Aktualni.Typ != typ) Chyba();
                m_index++;
            }

            /// <summary>
            /// Each level parses its operands at the next tighter level and loops, which makes
            /// operators left-associative: "8-3-2" becomes (8-3)-2 = 3. In "1+2*3", the right side
            /// of + is parsed at the * level as 2*3.
            /// </summary>
            private VyrazPrvek Binarni(int uroven)
            {
                if (uroven == s_urovne.Length) return Unarni();
                VyrazPrvek levy = Binarni(uroven + 1);
                while (Aktualni.Typ == TypTokenu.eOperator && Array.IndexOf(s_urovne[uroven], Aktualni.Text) >= 0)
                {
                    VyrazPrvek v = new VyrazPrvek(DruhPrvku.eBinarni, Aktualni.Text, null);
                    m_index++;
                    v.Argumenty.Add(levy);
                    v.Argumenty.Add(Binarni(uroven + 1));
                    levy = v;
                }
                return levy;
            }

            private VyrazPrvek Unarni()
            {
                // Unary operators recurse into themselves, so "--x" and "!!b" nest. "-2*3" parses
                // as (-2)*3 because unary sits below every binary level.
                if (Aktualni.Typ == TypTokenu.eOperator && (Aktualni.Text == "-" || Aktualni.Text == "!"))
                {
                    VyrazPrvek v = new VyrazPrvek(DruhPrvku.eUnarni, Aktualni.Text, null);
                    m_index++;
                    v.Argumenty.Add(Unarni());
                    return v;
                }
                return Primarni();
            }

            private VyrazPrvek Primarni()
            {
                Token t = Aktualni;
                m_index++;
                switch (t.Typ)
                {
                    case TypTokenu.eCislo:
                    case TypTokenu.eRetezec:
                        // Builds a literal node. true and false arrive as identifiers instead and
                        // become names resolved through the constant map.
                        return new VyrazPrvek(DruhPrvku.eLiteral, null, t.Hodnota);
                    case TypTokenu.eZavorkaL:
                        // Parentheses restart at the loosest level and add no node of their own.
                        VyrazPrvek v = Binarni(0);
                        Ocekavat(TypTokenu.eZavorkaP);
                        return v;
                    case TypTokenu.eSlozenaL:
                        VyrazPrvek pole = new VyrazPrvek(DruhPrvku.ePole, null, null);
                        Seznam(pole, TypTokenu.eSlozenaP);
                        return pole;
                    case TypTokenu.eIdentifikator:
                        // An identifier is a call only when the next token is "(", with spaces
                        // allowed in between; otherwise it becomes a name.
                        if (Aktualni.Typ != TypTokenu.eZavorkaL)
                            return new VyrazPrvek(DruhPrvku.eNazev, t.Text, null);
                        m_index++;
                        VyrazPrvek volani = new VyrazPrvek(DruhPrvku.eVolani, t.Text, null);
                        Seznam(volani, TypTokenu.eZavorkaP);
                        return volani;
                }
                // Steps back so the error message points at the unexpected token rather than the
                // one after it.
                m_index--;
                Chyba();
                return null;
            }

            /// <summary>Argumenty oddělené čárkou až po uzavírací token.</summary>
            private void Seznam(VyrazPrvek v, TypTokenu konec)
            {
                // Empty lists such as {} and f() are allowed. A trailing comma fails because a new
                // expression is then required.
                if (Aktualni.Typ == konec) { m_index++; return; }
                while (true)
                {
                    v.Argumenty.Add(Binarni(0));
                    if (Aktualni.Typ == konec) { m_index++; return; }
                    Ocekavat(TypTokenu.eCarka);
                }
            }
        }

        /// <summary>
        /// Použitý parametr ještě není spočten (bNespocten) nebo obsahuje chybu.
        /// </summary>
        private class PouzityParametrException : Exception
        {
            /// <summary>
            /// True means the used parameter has no result yet. False means it failed, or it could
            /// not be computed because of a failed parameter it uses.
            /// </summary>
            public bool bNespocten;
            public PouzityParametrException(bool nespocten) { bNespocten = nespocten; }
        }

        #endregion
    }
}
