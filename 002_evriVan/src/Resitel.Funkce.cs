/*
 * Evaluates function calls inside formulas for the solver. if, err, konst and rotace handle their
 * unevaluated arguments themselves, so if evaluates only the chosen branch. Every other function
 * first gets all arguments evaluated, then is dispatched in a fixed order: table and graph
 * functions, then the fourteen user-input types from DefiniceUzivVstupu, and finally external
 * calculations looked up by name. A user-input call attaches to m_par a row control of matching
 * type, reusing it when possible, and returns its value or a default taken from the arguments.
 * State shared across calls includes the table cache m_tabulky and the flags m_bUzivVstupPouzit
 * and m_bErrDosazeno. Every failure is raised as ResitelStopException tied to m_par.
 */
using System;
using System.Collections;

namespace evriVan
{
    /// <summary>
    /// Vestavěné funkce řešitele: err, konst, rotace, if, tab, tabvyber, GRAF, 14 funkcí
    /// uživatelských vstupů (podle Typ kontrolky) a externí výpočty volané jejich názvem.
    /// </summary>
    internal partial class Resitel
    {
        private object VolatFunkci(string nazev, ArrayList argumenty)
        {
            switch (nazev)
            {
                // The condition goes through Logicka and only the selected branch is evaluated.
                // Errors or user-input calls in the other branch never run.
                case "if":
                    PocetArgumentu(nazev, argumenty.Count, 3);
                    bool podminka = Logicka(Vyhodnotit((VyrazPrvek)argumenty[0]), "if");
                    return Vyhodnotit((VyrazPrvek)argumenty[podminka ? 1 : 2]);
                case "err":
                    PocetArgumentu(nazev, argumenty.Count, 1);
                    string zprava = TextHodnoty(Vyhodnotit((VyrazPrvek)argumenty[0]));
                    // The flag is set before the throw. The exception carries the evaluated
                    // message text.
                    m_bErrDosazeno = true;
                    throw new ResitelStopException(zprava, m_par);
                case "konst":
                    PocetArgumentu(nazev, argumenty.Count, 1);
                    // A zero scale is rejected before dividing. Otherwise konst(50) with scale 2
                    // yields 25, passed through Konecne.
                    if (m_meritkoProPrepocet == 0)
                        throw new ResitelStopException("Měřítko pro přepočet funkce konst je nulové.", m_par);
                    return Konecne(Cislo(Vyhodnotit((VyrazPrvek)argumenty[0]), nazev) / m_meritkoProPrepocet);
                case "rotace":
                    PocetArgumentu(nazev, argumenty.Count, 0);
                    // Takes no arguments and returns the stored global rotation as is.
                    return m_rotaceGlobalni;
            }

            // From here on, every argument is evaluated eagerly, left to right, before the name is
            // matched. An error in any argument stops the call.
            ArrayList a = new ArrayList();
            foreach (VyrazPrvek v in argumenty)
                a.Add(Vyhodnotit(v));

            switch (nazev)
            {
                case "tab":
                    return HodnotaZTabulky(a);
                case "tabvyber":
                    return VyberZTabulky(a);
                case "GRAF":
                    return HodnotaGrafu(a);
            }
            // User-input names are checked before external calculations. An external calculation
            // named like a user-input type (for example INPUT) is never reached.
            DefiniceUzivVstupu d = DefiniceUzivVstupu.Najit(nazev);
            if (d != null)
                return UzivatelskyVstup(d, a);

            // With no tree or no external-calculation list, any name not matched above ends in the
            // unknown-function error.
            ExterniVypocet externi = m_strom != null && m_strom.ExterniVypocty != null ? m_strom.ExterniVypocty.VratExterniVypocet(nazev) : null;
            if (externi == null)
                throw new ResitelStopException("Neznámá funkce '" + nazev + "' ve vzorci '" + m_par.Vzorec + "'.", m_par);
            // The evaluated arguments go to the external call as an object[] together with the
            // tree's CadView, and the result is normalised.
            return Normalizovat(externi.SpustitFunkci(m_strom.CadView, a.ToArray()));
        }

        private void PocetArgumentu(string nazev, int pocet, params int[] povolene)
        {
            // povolene lists the accepted counts. For example, tab with 2 arguments fails with
            // "Funkce tab očekává 3, 4 argumentů, zadáno je 2."
            if (Array.IndexOf(povolene, pocet) < 0)
            {
                string[] texty = Array.ConvertAll(povolene, p => p.ToString());
                throw new ResitelStopException("Funkce " + nazev + " očekává " + string.Join(", ", texty) + " argumentů, zadáno je " + pocet + ".", m_par);
            }
        }

        #region TABULKY A GRAF

        private Tabulka OtevritTabulku(object cesta)
        {
            // When tables are unavailable, every table function (tab, tabvyber) stops here.
            if (!m_bDostupnostTabulky)
                throw new ResitelStopException("Tabulky nejsou dostupné.", m_par);
            string sCesta = TextHodnoty(cesta).Trim();
            // The cache key is the trimmed path text, so " T_1 " and "T_1" share one entry.
            Tabulka tabulka = (Tabulka)m_tabulky[sCesta];
            if (tabulka == null)
            {
                tabulka = new Tabulka(0, sCesta);
                string chyba = "";
                // An empty path fails without an open attempt. The error text from OtevriTabulku
                // is appended to the message.
                if (sCesta == "" || !tabulka.OtevriTabulku(out chyba))
                    throw new ResitelStopException("Tabulku '" + sCesta + "' nelze otevřít. " + chyba, m_par);
                // A table is cached only after it opens successfully, so a failed path is retried
                // on the next call.
                m_tabulky[sCesta] = tabulka;
            }
            return tabulka;
        }

        /// <summary>tab(T_x, "sloupec", selektor [, major | less | inter])</summary>
        private object HodnotaZTabulky(ArrayList a)
        {
            PocetArgumentu("tab", a.Count, 3, 4);
            Tabulka tabulka = OtevritTabulku(a[0]);
            // With three arguments the lookup is an exact match.
            TypVyberuVtabulce typ = TypVyberuVtabulce.ePresneRovno;
            if (a.Count == 4)
            {
                double rezim = Cislo(a[3], "tab");
                // The mode argument is numeric and compared with the Konstanta values. Any other
                // number stops evaluation rather than falling back to exact match.
                if (rezim == Konstanta.major) typ = TypVyberuVtabulce.eNejblizsiVyssi;
                else if (rezim == Konstanta.less) typ = TypVyberuVtabulce.eNejblizsiNizsi;
                else if (rezim == Konstanta.inter) typ = TypVyberuVtabulce.eInter;
                else throw new ResitelStopException("Neznámý režim výběru z tabulky '" + TextHodnoty(a[3]) + "' (major, less nebo inter).", m_par);
            }
            string sloupec = TextHodnoty(a[1]);
            string selektor = TextHodnoty(a[2]);
            string hodnota = "";
            if (!tabulka.VratHodnotuPromenne(sloupec, selektor, ref hodnota, typ))
                throw new ResitelStopException("V tabulce '" + TextHodnoty(a[0]) + "' nebyla nalezena hodnota sloupce '" + sloupec + "' pro selektor '" + selektor + "'.", m_par);
            // The cell value is returned as the table's text, not converted to a number.
            return hodnota;
        }

        /// <summary>tabvyber(T_x, "sloupec", {sloupec, "op", hodnota, ...})</summary>
        private object VyberZTabulky(ArrayList a)
        {
            PocetArgumentu("tabvyber", a.Count, 3);
            Tabulka tabulka = OtevritTabulku(a[0]);
            object[] vyber = a[2] as object[];
            // The third argument must be a flat array whose length is a multiple of 3. Six items
            // (two conditions) pass, while four or zero fail.
            if (vyber == null || vyber.Length == 0 || vyber.Length % 3 != 0)
                throw new ResitelStopException("Funkce tabvyber očekává pole trojic {sloupec, \"op\", hodnota}.", m_par);
            // Column names, operators and values are all passed to the table as text.
            string[] texty = Array.ConvertAll(vyber, o => TextHodnoty(o));
            ArrayList vysledek = new ArrayList();
            if (!tabulka.VratHodnotuPromenneRestrikce(texty, TextHodnoty(a[1]), ref vysledek))
                throw new ResitelStopException("Výběr ze sloupce '" + TextHodnoty(a[1]) + "' tabulky '" + TextHodnoty(a[0]) + "' se nezdařil.", m_par);
            // The list of matching values is normalised before being returned.
            return Normalizovat(vysledek);
        }

        /// <summary>GRAF(osaX, osaY, matice, x, y [, opX, opY])</summary>
        private object HodnotaGrafu(ArrayList a)
        {
            PocetArgumentu("GRAF", a.Count, 5, 7);
            // The axis values keep their evaluated types (bText false), unlike the user-input
            // table, which converts them to text.
            ArrayList osaX = Seznam(a, 0, "GRAF", false);
            ArrayList osaY = Seznam(a, 1, "GRAF", false);
            FunkceGraf graf = new FunkceGraf(VytvoritMatici(a[2], osaX, osaY), osaX, osaY);
            double vysledek = 0;
            // Without the two optional arguments, both axes use "LI".
            string opX = a.Count == 7 ? TextHodnoty(a[5]) : "LI";
            string opY = a.Count == 7 ? TextHodnoty(a[6]) : "LI";
            // A false result from the graph means the point lies outside it, and the solver stops
            // with both coordinates in the message.
            if (!graf.VratHodnotuGrafu(Cislo(a[3], "GRAF"), Cislo(a[4], "GRAF"), opX, opY, ref vysledek))
                throw new ResitelStopException("Bod [" + TextHodnoty(a[3]) + ", " + TextHodnoty(a[4]) + "] leží mimo graf (" + opX + ", " + opY + ").", m_par);
            return Konecne(vysledek);
        }

        /// <summary>
        /// Matice z pole řádků: i-tý řádek patří i-té hodnotě osy Y, j-tý prvek j-té hodnotě osy X.
        /// </summary>
        private Matice VytvoritMatici(object hodnota, ArrayList osaX, ArrayList osaY)
        {
            object[] radky = hodnota as object[];
            // A non-array value or a wrong row count stops evaluation with the expected count from
            // the Y axis.
            if (radky == null || radky.Length != osaY.Count)
                throw new ResitelStopException("Matice musí být pole " + osaY.Count + " řádků (podle osy Y).", m_par);
            Matice m = new Matice(osaX, osaY);
            for (int y = 0; y < radky.Length; y++)
            {
                object[] radek = radky[y] as object[];
                // Each row is checked separately, so a ragged matrix fails at the first short or
                // long row.
                if (radek == null || radek.Length != osaX.Count)
                    throw new ResitelStopException("Řádek matice musí mít " + osaX.Count + " prvků (podle osy X).", m_par);
                for (int x = 0; x < radek.Length; x++)
                    m.Data[x, y] = radek[x];
            }
            return m;
        }

        #endregion

        #region UZIVATELSKE VSTUPY

        /// <summary>
        /// Popis funkce uživatelského vstupu: argumenty nejdelší varianty a povolené počty argumentů.
        /// Druh hodnoty: t = text, c = číslo, b = logická, p = pole, n = žádná, d = popis.
        /// </summary>
        internal class DefiniceUzivVstupu
        {
            /// <summary>
            /// Typ is the function name as written in the formula. Matching in Najit is exact and
            /// case-sensitive.
            /// </summary>
            public string Typ;
            public string Popis;
            /// <summary>
            /// Accepted argument counts. Argumenty holds the names of the longest variant, so its
            /// length equals the largest count (INPUT: 4 + 3 + 3 = 10).
            /// </summary>
            public int[] Varianty;
            public string[] Argumenty;
            /// <summary>
            /// Chooses how Vychozi builds a value without a control.
            /// </summary>
            public char DruhHodnoty;

            private static readonly string[] s_zaklad = { "popis", "podmínka viditelnosti", "skupina", "náhled" };
            private static readonly string[] s_jednotky = { "typ jednotek", "pole dostupných jednotek", "výchozí jednotka pro zobrazení" };

            private DefiniceUzivVstupu(string typ, string popis, char druh, int[] varianty, params object[] argumenty)
            {
                Typ = typ;
                Popis = popis;
                DruhHodnoty = druh;
                Varianty = varianty;
                ArrayList seznam = new ArrayList(s_zaklad);
                foreach (object o in argumenty)
                {
                    // A string[] such as s_jednotky is spliced in place. Any other item must be a
                    // string, or ToArray(typeof(string)) throws InvalidCastException.
                    if (o is string[]) seznam.AddRange((string[])o);
                    else seznam.Add(o);
                }
                Argumenty = (string[])seznam.ToArray(typeof(string));
            }

            /// <summary>
            /// The Typ values here are distinct, so Najit's first match is the only match.
            /// VytvoritKontrolku must have a case for each of them.
            /// </summary>
            public static readonly DefiniceUzivVstupu[] Vsechny = {
                new DefiniceUzivVstupu("INPUT", "Uživatelský vstup - zadání hodnoty do textového pole.", 't', new int[] { 6, 7, 10 },
                    "defaultní hodnota", "defaultní jednotka", "hodnota při neplatné podmínce", s_jednotky),
                new DefiniceUzivVstupu("MMINPUT", "Uživatelský vstup - číselná hodnota s mezemi a krokem.", 'c', new int[] { 9, 10, 13, 14, 15, 16 },
                    "defaultní hodnota", "defaultní jednotka", "minimální hodnota", "maximální hodnota", "velikost kroku", "hodnota při neplatné podmínce",
                    s_jednotky, "skrýt meze", "zobrazení jednotek", "aktualizace parametrů při změně jednotky"),
                new DefiniceUzivVstupu("CHECKBOX", "Uživatelský vstup - zaškrtávací pole (logická hodnota).", 'b', new int[] { 5, 6 },
                    "defaultní hodnota", "hodnota při neplatné podmínce"),
                new DefiniceUzivVstupu("SEZNAM", "Uživatelský vstup - výběr hodnoty ze seznamu.", 't', new int[] { 7, 8, 11, 12 },
                    "defaultní hodnota", "defaultní jednotka", "seznam", "hodnota při neplatné podmínce", s_jednotky, "změnit na novou defaultní hodnotu"),
                new DefiniceUzivVstupu("SEZNAMCH", "Uživatelský vstup - výběr ze seznamu povolený zaškrtnutím.", 't', new int[] { 8, 9, 12 },
                    "defaultní hodnota", "defaultní jednotka", "seznam", "hodnota po zatržení", "hodnota při neplatné podmínce", s_jednotky),
                new DefiniceUzivVstupu("ROZBSEZNAM", "Uživatelský vstup - rozbalovací seznam s oddíly a sloupci.", 't', new int[] { 9, 10 },
                    "defaultní hodnota", "seznam kódů hodnot", "seznam typů hodnot", "počet sloupců pro zobrazení", "seznam polí sloupců pro zobrazení",
                    "hodnota při neplatné podmínce"),
                new DefiniceUzivVstupu("TABULKA", "Uživatelský vstup - výběr buňky z tabulek; vrací pole {sloupec, řádek}.", 'n', new int[] { 10, 11, 12 },
                    "číslo nadpisu", "pole osa X", "pole osa Y", "matice N/A hodnot", "režim chyb",
                    "pole definic tabulek {popis, popis tabulky, matice dat, matice hlášek, legenda}", "pouze pro info", "formáty sloupců"),
                new DefiniceUzivVstupu("INFO", "Informační řádek s hodnotou (s jednotkami).", 't', new int[] { 6, 7, 9, 10 },
                    "defaultní hodnota", "defaultní jednotka", s_jednotky, "popis vpravo"),
                new DefiniceUzivVstupu("INFOBARVA", "Informační řádek s barvou.", 't', new int[] { 6 },
                    "RGB kód barvy", "popis barvy"),
                new DefiniceUzivVstupu("INFOPOLE", "Informační řádek s polem hodnot.", 'p', new int[] { 7, 10 },
                    "defaultní hodnoty", "defaultní jednotka", "počet polí", s_jednotky),
                new DefiniceUzivVstupu("INPUTPOLECISLA", "Uživatelský vstup - pole čísel.", 'p', new int[] { 7, 8, 11 },
                    "defaultní hodnoty", "defaultní jednotka", "počet polí", "hodnoty při neplatné podmínce", s_jednotky),
                new DefiniceUzivVstupu("INPUTPOLETEXTY", "Uživatelský vstup - pole textů.", 'p', new int[] { 6, 7 },
                    "defaultní hodnoty", "počet polí", "hodnoty při neplatné podmínce"),
                new DefiniceUzivVstupu("DESCR", "Nadpis nebo zpráva na stránce uživatelských vstupů.", 'd', new int[] { 5 },
                    "velikost nadpisu"),
                new DefiniceUzivVstupu("DESCRPOLE", "Řádek s popisem a polem hodnot.", 'p', new int[] { 7 },
                    "defaultní pole hodnot", "rezervovat místo pro jednotky", "počet zobrazovaných hodnot")
            };

            public static DefiniceUzivVstupu Najit(string typ)
            {
                // A linear search over the fourteen definitions returns null for any other name,
                // which lets VolatFunkci go on to external calculations.
                foreach (DefiniceUzivVstupu d in Vsechny)
                    if (d.Typ == typ) return d;
                return null;
            }

            public int Index(string nazevArgumentu)
            {
                // Returns -1 when the type has no argument of that name. Vychozi relies on this.
                return Array.IndexOf(Argumenty, nazevArgumentu);
            }
        }

        /// <summary>
        /// Řádky se vytváří jen pro parametry ve frontě řešení: ty jsou v mapě pod svým názvem
        /// a název je identifikátor (kopie pro validaci ani parametry grafů tam nejsou).
        /// </summary>
        private bool JeVeFronte(Parametr par)
        {
            // Besides having a valid identifier name, par must be the very object stored in m_mapa
            // under that name; reference equality rules out copies with the same name.
            Parametr p;
            return m_strom != null && !string.IsNullOrEmpty(par.Nazev) && Global.JeVhodnyIdentifikator(par.Nazev)
                && m_mapa.TryGetValue(par.Nazev, out p) && p == par;
        }

        private object UzivatelskyVstup(DefiniceUzivVstupu d, ArrayList a)
        {
            // The count is checked against this type's variants before anything else.
            PocetArgumentu(d.Typ, a.Count, d.Varianty);
            // The first user-input call in the evaluation sets the flag. A second call in the same
            // formula stops evaluation.
            if (m_bUzivVstupPouzit)
                throw new ResitelStopException("Vzorec smí obsahovat nejvýše jednu funkci uživatelského vstupu.", m_par);
            m_bUzivVstupPouzit = true;

            uiUzivVstup k = m_par.KontrolkaUzivatelskyVstup;
            // An existing control is reused only if it is a derived row type with the same Typ. A
            // bare uiUzivVstup or a row of another type is never reused.
            bool bStejna = k != null && k.GetType() != typeof(uiUzivVstup) && k.Typ == d.Typ;
            // With side effects off, or for a parameter outside the queue, no control is created
            // or changed. The value comes from a matching control or, failing that, from the
            // arguments.
            if (m_bBezVedlejsichUcinku || !JeVeFronte(m_par))
            {
                object h = bStejna ? Normalizovat(k.ZiskatHodnotuParametru()) : null;
                return h ?? Vychozi(d, a);
            }

            object posledni = null;
            string posledniJedn = "";
            // The last set value and unit are carried over from a matching control or from a bare
            // uiUzivVstup. A row of a different type contributes nothing, so posledni stays null.
            if (k != null && (bStejna || k.GetType() == typeof(uiUzivVstup)))
            {
                posledni = k.PosledniNastavenaHodnota;
                posledniJedn = k.PosledniNastavenaJednotka ?? "";
            }
            if (!bStejna)
            {
                // The new control replaces whatever was on the parameter before the arguments are
                // applied to it.
                k = VytvoritKontrolku(d.Typ);
                m_par.KontrolkaUzivatelskyVstup = k;
            }
            Nastavit(d, k, a, bStejna, posledni, posledniJedn);
            // If the control yields no value after normalisation, the default from the arguments
            // is used.
            return Normalizovat(k.ZiskatHodnotuParametru()) ?? Vychozi(d, a);
        }

        private uiUzivVstup VytvoritKontrolku(string typ)
        {
            switch (typ)
            {
                case "INPUT": return new uiUzivVstupInput(m_par, m_strom);
                case "MMINPUT": return new uiUzivVstupMMInput(m_par, m_strom);
                case "CHECKBOX": return new uiUzivVstupCheckbox(m_par, m_strom);
                case "SEZNAM": return new uiUzivVstupSeznam(m_par, m_strom);
                case "SEZNAMCH": return new uiUzivVstupSeznamCheckbox(m_par, m_strom);
                case "ROZBSEZNAM": return new uiUzivVstupRozbSeznam(m_par, m_strom);
                case "TABULKA": return new uiUzivVstupTab(m_par, m_strom);
                case "INFO": return new uiUzivVstupInfo(m_par, m_strom);
                case "INFOBARVA": return new uiUzivVstupInfoBarva(m_par, m_strom);
                case "INFOPOLE": return new uiUzivVstupPoleInfo(m_par, m_strom);
                case "INPUTPOLECISLA": return new uiUzivVstupInputPoleCisla(m_par, m_strom);
                case "INPUTPOLETEXTY": return new uiUzivVstupInputPoleTexty(m_par, m_strom);
                case "DESCR": return new uiUzivVstupDescr(m_par, m_strom);
                // Any name not listed falls to DESCRPOLE. Callers pass only Typ values from
                // Vsechny.
                default: return new uiUzivVstupDescrPole(m_par, m_strom);
            }
        }

        /// <summary>
        /// Hodnota bez kontrolky: při neplatné podmínce "hodnota při neplatné podmínce", jinak defaultní hodnota.
        /// </summary>
        private object Vychozi(DefiniceUzivVstupu d, ArrayList a)
        {
            // Only one of the two names exists in a given definition, so Math.Max picks the index
            // that exists or gives -1.
            int iNeplatna = Math.Max(d.Index("hodnota při neplatné podmínce"), d.Index("hodnoty při neplatné podmínce"));
            // CHECKBOX(popis, false, 1, "", true, false): the condition is false and index 5 < 6,
            // so i = 5 and the result is false. With only five arguments, i stays 4 (defaultní
            // hodnota).
            int i = (!Logicka(a, 1, true) && iNeplatna >= 0 && iNeplatna < a.Count) ? iNeplatna : 4;
            switch (d.DruhHodnoty)
            {
                case 'c': return Cislo(a[i], d.Typ);
                case 'b': return Logicka(a, i, false);
                case 'p': return Normalizovat(Pole(a, i, d.Typ));
                // A description row returns its text (argument 0), whatever the condition.
                case 'd': return Text(a, 0, "");
                // TABULKA returns null here, so the caller's fallback also gives null.
                case 'n': return null;
                default: return Text(a, i, "");
            }
        }

        /// <summary>
        /// Předá argumenty (podle názvů z variant) metodě NastavitVlastnosti / NastavitKontrolku řádku.
        /// </summary>
        private void Nastavit(DefiniceUzivVstupu d, uiUzivVstup k, ArrayList a, bool bStejna, object posledni, string posledniJedn)
        {
            // Positions 0–3 are common to all types. Every later index below follows the order of
            // that type's Argumenty list.
            string popis = Text(a, 0, "");
            bool bViditelnost = Logicka(a, 1, true);
            int skupina = CeleCislo(a, 2, 1);
            string nahled = Text(a, 3, "");
            string t = d.Typ;
            switch (t)
            {
                case "INPUT":
                    ((uiUzivVstupInput)k).NastavitVlastnosti(popis, bViditelnost, skupina, nahled, Text(a, 4, ""), Text(a, 5, ""), Text(a, 6, null),
                        Jednotky(a, 7), PoleJednotek(a, 8), Text(a, 9, ""), posledni, posledniJedn);
                    break;
                case "MMINPUT":
                    IJednotky jednMM = Jednotky(a, 10);
                    ((uiUzivVstupMMInput)k).NastavitVlastnosti(popis, bViditelnost, skupina, nahled, Cislo(a[4], t), Text(a, 5, ""),
                        Cislo(a[6], t), Cislo(a[7], t), Cislo(a[8], t), a.Count > 9 ? a[9] : null, jednMM, PoleJednotek(a, 11), Text(a, 12, ""),
                        posledni, posledniJedn, Logicka(a, 13, false), CeleCislo(a, 14, jednMM != null ? 2 : 0), Logicka(a, 15, false));
                    break;
                case "CHECKBOX":
                    bool bDefault = Logicka(a, 4, false);
                    ((uiUzivVstupCheckbox)k).NastavitVlastnosti(popis, bViditelnost, skupina, nahled, bDefault, Logicka(a, 5, bDefault), posledni);
                    break;
                case "SEZNAM":
                    string sDefault = Text(a, 4, "");
                    // When the reused row's flag (argument 11) is on and the formula's default
                    // changed, for example from "A" to "B", posledni becomes "B" so the row
                    // switches to the new default.
                    if (bStejna && Logicka(a, 11, false) && Text(k.DefaultHodnota) != sDefault)
                        posledni = sDefault;
                    ((uiUzivVstupSeznam)k).NastavitKontrolku(popis, bViditelnost, skupina, nahled, sDefault, Text(a, 5, ""), Seznam(a, 6, t, true),
                        Text(a, 7, null), Jednotky(a, 8), PoleJednotek(a, 9), Text(a, 10, ""), posledni, posledniJedn, Logicka(a, 11, false));
                    break;
                case "SEZNAMCH":
                    ((uiUzivVstupSeznamCheckbox)k).NastavitKontrolku(popis, bViditelnost, skupina, nahled, Text(a, 4, ""), Text(a, 5, ""), Seznam(a, 6, t, true),
                        Text(a, 8, null), Jednotky(a, 9), PoleJednotek(a, 10), Text(a, 11, ""), posledni, posledniJedn, Text(a, 7, ""));
                    break;
                case "ROZBSEZNAM":
                    ArrayList sloupce = new ArrayList();
                    // An array column spec becomes a list of its items, and a single value becomes
                    // a one-item list.
                    foreach (object sloupec in Seznam(a, 8, t, false))
                        sloupce.Add(new ArrayList(sloupec as object[] ?? new object[] { sloupec }));
                    ((uiUzivVstupRozbSeznam)k).NastavitKontrolku(popis, bViditelnost, skupina, nahled, Text(a, 4, ""), Seznam(a, 5, t, true),
                        Seznam(a, 6, t, true), CeleCislo(a, 7, 1), sloupce, Text(a, 9, null), posledni);
                    break;
                case "TABULKA":
                    ArrayList osaX = Seznam(a, 5, t, true);
                    ArrayList osaY = Seznam(a, 6, t, true);
                    // The forbidden-cell matrix is built once and shared by every table page.
                    Matice zakazane = VytvoritMatici(a[7], osaX, osaY);
                    int rezimChyb = CeleCislo(a, 8, 0);
                    ArrayList tabulky = new ArrayList();
                    foreach (object o in Seznam(a, 9, t, false))
                    {
                        object[] n = o as object[];
                        // Each page needs at least popis, table caption and data matrix. The
                        // message matrix and legend are optional, and a null message matrix is
                        // skipped.
                        if (n == null || n.Length < 3)
                            throw new ResitelStopException("Definice tabulky funkce TABULKA je pole {popis, popis tabulky, matice dat[, matice hlášek, legenda]}.", m_par);
                        ArrayList nTice = new ArrayList(n);
                        tabulky.Add(new UzivVstupTabStranaData(Text(nTice, 0, ""), Text(nTice, 1, ""), osaX, osaY, VytvoritMatici(n[2], osaX, osaY), zakazane, rezimChyb,
                            n.Length > 3 && n[3] != null ? VytvoritMatici(n[3], osaX, osaY) : null, n.Length > 4 ? Seznam(nTice, 4, t, true) : new ArrayList()));
                    }
                    if (tabulky.Count == 0)
                        throw new ResitelStopException("Funkce TABULKA musí definovat alespoň jednu tabulku.", m_par);
                    ((uiUzivVstupTab)k).NastavitVlastnosti(popis, bViditelnost, skupina, nahled, Text(a, 4, ""), tabulky, posledni == null ? null : Text(posledni),
                        Logicka(a, 10, false), a.Count > 11 ? Seznam(a, 11, t, true) : null);
                    break;
                case "INFO":
                    // The unit arguments are present only in the 9- and 10-argument variants. With
                    // 6 or 7 arguments, the right-hand description sits at index 6 instead of 9.
                    bool bJednotky = a.Count >= 9;
                    ((uiUzivVstupInfo)k).NastavitVlastnosti(popis, bViditelnost, skupina, nahled, Text(a, 4, ""), Text(a, 5, ""),
                        bJednotky ? Jednotky(a, 6) : null, bJednotky ? PoleJednotek(a, 7) : new ArrayList(), bJednotky ? Text(a, 8, "") : "",
                        posledniJedn, Text(a, bJednotky ? 9 : 6, ""));
                    break;
                case "INFOBARVA":
                    ((uiUzivVstupInfoBarva)k).NastavitVlastnosti(popis, bViditelnost, skupina, nahled, Text(a, 4, ""), Text(a, 5, ""));
                    break;
                case "INFOPOLE":
                    ((uiUzivVstupPoleInfo)k).NastavitVlastnosti(popis, bViditelnost, skupina, nahled, Pole(a, 4, t), Text(a, 5, ""),
                        Jednotky(a, 7), PoleJednotek(a, 8), Text(a, 9, ""), posledniJedn, CeleCislo(a, 6, 1));
                    break;
                case "INPUTPOLECISLA":
                    ((uiUzivVstupInputPoleCisla)k).NastavitVlastnosti(popis, bViditelnost, skupina, nahled, Pole(a, 4, t), Text(a, 5, ""), Pole(a, 7, t),
                        Jednotky(a, 8), PoleJednotek(a, 9), Text(a, 10, ""), RozdelitPole(posledni), posledniJedn, CeleCislo(a, 6, 1));
                    break;
                case "INPUTPOLETEXTY":
                    ((uiUzivVstupInputPoleTexty)k).NastavitVlastnosti(popis, bViditelnost, skupina, nahled, Pole(a, 4, t), Pole(a, 6, t),
                        RozdelitPole(posledni), CeleCislo(a, 5, 1));
                    break;
                case "DESCR":
                    ((uiUzivVstupDescr)k).NastavitVlastnosti(popis, bViditelnost, CeleCislo(a, 4, 1).ToString(), skupina, nahled);
                    break;
                default:
                    ((uiUzivVstupDescrPole)k).NastavitVlastnosti(popis, bViditelnost, skupina, nahled, Pole(a, 4, t), Logicka(a, 5, false), CeleCislo(a, 6, 1));
                    break;
            }
        }

        /// <summary>Uložená hodnota pole řádku je text "a|b|c" - řádky přijímají jen pole.</summary>
        private static object RozdelitPole(object posledni)
        {
            // A stored "1|2|3" becomes {"1","2","3"}. Anything that is not a string, including
            // null, passes through unchanged.
            string s = posledni as string;
            return s != null ? s.Split('|') : posledni;
        }

        #endregion

        #region ARGUMENTY

        private static string Text(object o)
        {
            return TextHodnoty(o);
        }

        /// <summary>Text i-tého argumentu; chybí-li, vrací vychozi.</summary>
        private static string Text(ArrayList a, int i, string vychozi)
        {
            // Missing arguments yield vychozi, which callers sometimes set to null to tell "not
            // given" from an empty text.
            return i < a.Count ? TextHodnoty(a[i]) : vychozi;
        }

        /// <summary>Logická hodnota argumentu; přijímá i 0/1 a text True/False.</summary>
        private bool Logicka(ArrayList a, int i, bool vychozi)
        {
            if (i >= a.Count) return vychozi;
            object o = a[i];
            double d;
            // The order of tests matters: a bool first, then any number (0 is false, 0.5 is true),
            // then trimmed case-insensitive "true"/"false". Anything else goes to the single-value
            // overload with a 1-based label.
            if (o is bool) return (bool)o;
            if (ZkusitCislo(o, out d)) return d != 0;
            string s = TextHodnoty(o).Trim().ToLower();
            if (s == "true") return true;
            if (s == "false") return false;
            return Logicka(o, "argument " + (i + 1));
        }

        private int CeleCislo(ArrayList a, int i, int vychozi)
        {
            // Math.Round uses midpoint-to-even, so 2.5 gives 2 and 3.5 gives 4 before the cast to
            // int.
            return i < a.Count ? (int)Math.Round(Cislo(a[i], "argument " + (i + 1))) : vychozi;
        }

        /// <summary>Pole argumentu (object[]); chybí-li nebo je null, vrací null.</summary>
        private object[] Pole(ArrayList a, int i, string funkce)
        {
            // A null argument counts as missing, not as a type error.
            if (i >= a.Count || a[i] == null) return null;
            object[] pole = a[i] as object[];
            if (pole == null)
                throw new ResitelStopException("Argument " + (i + 1) + " funkce " + funkce + " musí být pole.", m_par);
            return pole;
        }

        /// <summary>Pole argumentu jako ArrayList, volitelně s prvky převedenými na text.</summary>
        private ArrayList Seznam(ArrayList a, int i, string funkce, bool bText)
        {
            ArrayList seznam = new ArrayList();
            object[] pole = Pole(a, i, funkce);
            // A missing array gives an empty list, so loops over it simply do nothing.
            if (pole == null) return seznam;
            foreach (object o in pole)
                seznam.Add(bText ? TextHodnoty(o) : o);
            return seznam;
        }

        private IJednotky Jednotky(ArrayList a, int i)
        {
            string typ = Text(a, i, "").Trim();
            // A blank type means the row has no units, and null is passed on.
            if (typ == "") return null;
            IJednotky jednotkyTypu = jednotky.VratJednotky(typ);
            // A non-blank name that jednotky.VratJednotky does not recognise stops evaluation.
            if (jednotkyTypu == null)
                throw new ResitelStopException("Neznámý typ jednotek '" + typ + "'.", m_par);
            return jednotkyTypu;
        }

        private ArrayList PoleJednotek(ArrayList a, int i)
        {
            object[] pole = Pole(a, i, "uživatelského vstupu");
            // A missing list gives an empty ArrayList rather than null.
            return pole == null ? new ArrayList() : Global.VytvoritPoleJednotek(pole);
        }

        #endregion
    }
}
