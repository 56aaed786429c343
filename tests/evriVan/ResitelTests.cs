/*
 * Exercises the formula solver on a fresh tree from NovyStromVTestu, one tree per test. Pridat
 * inserts a parameter into the root and solves it, Zmenit re-solves one parameter with a new
 * formula, and Prehrat replays one saved input line through the editor. Later parameters refer to
 * earlier ones by name, so the order of Pridat calls sets what each formula can see. Tests check
 * results, the three error flags, reference counts, string-constant rewriting, user-input rows,
 * unit conversion on replay, table lookups and external calculations.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using evriVan;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The formula solver through VypocetParametruStromu on a tree built in the test
    /// (new .vck, parameters inserted into the root, user-input rows without visualisation).
    /// </summary>
    public class ResitelTests : NovyStromVTestu
    {
        /// <summary>
        /// "resitel" only prefixes the scratch folder's name; with no feature names the base opens
        /// the shipped INI.
        /// </summary>
        public ResitelTests() : base("resitel")
        {
        }

        private Parametr Pridat(string nazev, string vzorec)
        {
            // The last argument false makes it an ordinary parameter, not a constant; tests read
            // Vysledek right after this call, so insertion into the root's group is what solves
            // the formula.
            Parametr p = new Parametr(TypParametru.eParametr, nazev, vzorec, "", false, false);
            m_strom.Koren.Parametry.VlozitParametrPred(p, null);
            return p;
        }

        /// <summary>Solves one queued parameter again with a new formula; errors go to the list.</summary>
        private Chyby Zmenit(Parametr p, string vzorec)
        {
            // A fresh Chyby per call keeps PocetChyb counting only the errors of this one
            // re-solve.
            Chyby chyby = new Chyby();
            m_strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(p, vzorec, chyby);
            return chyby;
        }

        /// <summary>Replays one saved input line of this tree, as a host replays a part.</summary>
        private bool Prehrat(string radek)
        {
            // The editor expects each line to start with the tree's name and a tab, e.g.
            // "<tree>\tD\t2.5\tm"; the returned flag is the editor's success, and its error list
            // is thrown away.
            return m_editor.UzivVstupNacistHodnotyZRetezce(new ArrayList { m_strom.NazevStromu(false) + "\t" + radek }, new Chyby());
        }

        private static double[] Cisla(Parametr p)
        {
            // Array results arrive as object[], so a non-array result throws here; {1, 2, 3} gives
            // 1.0, 2.0, 3.0.
            return Array.ConvertAll((object[])p.Vysledek, Global.ToDouble);
        }

        [Fact]
        public void AritmetikaPrioritaSpojovaniPodminky()
        {
            // Multiplication and division bind first: 1 + 6 - 2 = 5.
            Parametr a = Pridat("A", "1 + 2 * 3 - 4 / 2");
            Assert.Equal(5.0, a.Vysledek);
            // (5 + 1) * 2 = 12.
            Assert.Equal(12.0, Pridat("B", "(A + 1) * 2").Vysledek);
            // The unary minus applies to A alone: -5 + 2 = -3.
            Assert.Equal(-3.0, Pridat("C", "-A + 2").Vysledek);
            Assert.Equal(2.5E-07, Pridat("E", "2.5E-07").Vysledek);
            // A string plus a number concatenates: "x" + 5 gives "x5".
            Assert.Equal("x5", Pridat("D", "\"x\" + A").Vysledek);
            // A numeric string with a decimal comma is read as 2.5 in arithmetic: 2.5 * 2 = 5.
            Assert.Equal(5.0, Pridat("N", "\"2,5\" * 2").Vysledek);
            // With A = 5 the left side is true (5 > 3 and 5 is not 4); the expected plain true
            // shows the err call on the right does not turn the result into an error.
            Assert.Equal(true, Pridat("P", "A > 3 && !(A == 4) || err(\"nedosazeno\")").Vysledek);
            // A formula of only spaces yields an empty string rather than an error.
            Assert.Equal("", Pridat("Prazdny", "  ").Vysledek);

            // A number as the condition of if is rejected, so the parameter carries its own error.
            Parametr x = Pridat("X", "if(A, 1, 2)");
            Assert.True(x.NespoctenChyba);
            // 5 / (5 - 5) divides by zero: the flag stays, the result is cleared to null and the
            // first error's text names the division.
            Chyby chyby = Zmenit(x, "A / (A - 5)");
            Assert.True(x.NespoctenChyba);
            Assert.Null(x.Vysledek);
            Assert.Contains("nulou", chyby.SeznamChyb.Count > 0 ? ((Chyba)chyby.SeznamChyb[0]).Popis : "");
            // "5" + "a" gives "5a", so the comparison is true and the re-solve reports no error.
            Assert.False(Zmenit(x, "A + \"a\" == \"5a\"").PocetChyb() > 0);
            Assert.Equal(true, x.Vysledek);

            // a validity condition must give a bool
            Parametr podminka = m_strom.Koren.PodminkaPlatnosti;
            // 5 + 1 = 6 is a number, so the validity condition is flagged.
            Zmenit(podminka, "A + 1");
            Assert.True(podminka.NespoctenChyba);
            // 5 >= 5 is true, which also clears the flag.
            Zmenit(podminka, "A >= 5");
            Assert.Equal(true, podminka.Vysledek);
            Assert.False(podminka.NespoctenChyba);
        }

        [Fact]
        public void ProtokolPriznaku()
        {
            // A syntax error sets only the parameter's own error flag, not the flags for
            // uncomputed or failed-dependency states.
            Parametr a = Pridat("A", "1 +");
            Assert.True(a.NespoctenChyba);
            Assert.False(a.Nespocten || a.NelzeSpocitatChybaVPouzitemPar);
            Assert.Null(a.Vysledek);

            // B is not wrong itself; its failure is attributed to the failing A it uses.
            Parametr b = Pridat("B", "A * 2");
            Assert.True(b.NelzeSpocitatChybaVPouzitemPar);
            Assert.False(b.Nespocten || b.NespoctenChyba);
            // Re-solving B adds no errors of its own, since the fault stays with A.
            Assert.Equal(0, Zmenit(b, "A * 2").PocetChyb());

            Parametr c = Pridat("C", "5");
            // C = 5 > 3 makes err fire: the parameter is in error, yet its result holds the err
            // message, also when read as a string.
            Parametr e = Pridat("E", "if(C > 3, err(\"C je moc velké\"), C)");
            Assert.True(e.bObsahujeFunkciErr);
            Assert.True(e.NespoctenChyba);
            Assert.Equal("C je moc velké", e.Vysledek);
            Assert.Equal("C je moc velké", e.VratitVysledekJakoRetezec());

            // An unknown name in the formula is the parameter's own error.
            Parametr n = Pridat("Neznamy", "Nikde + 1");
            Assert.True(n.NespoctenChyba);

            // Marking C uncomputed by hand makes D, which uses it, uncomputed too, without either
            // error flag.
            c.Nespocten = true;
            Parametr d = Pridat("D", "C + 1");
            Assert.True(d.Nespocten);
            Assert.False(d.NespoctenChyba || d.NelzeSpocitatChybaVPouzitemPar);

            // Once C is computed again, re-solving D gives 5 + 1 = 6 and every flag clears.
            c.Nespocten = false;
            Assert.Equal(0, Zmenit(d, "C + 1").PocetChyb());
            Assert.Equal(6.0, d.Vysledek);
            Assert.True(d.JeParametrKompletneSpocten());
        }

        [Fact]
        public void PrejmenovaniANahrazeniSPocitanimReferenci()
        {
            Parametr a = Pridat("A", "2");
            Parametr s = Pridat("Sirka", "3");
            Parametr b = Pridat("B", "A + A * 2");
            // The "A" inside quotes is text, not a reference, so A has three references: two in B,
            // one in C.
            Parametr c = Pridat("C", "\"A\" + A");
            Assert.Equal(3, a.PocetReferenci);
            Assert.Equal(2, b.NazvyPouzitychParametru["A"]);

            Chyby chyby = new Chyby();
            // Renaming rewrites every formula that uses the parameter but leaves string literals
            // alone; the reference counts move to the new name.
            Assert.True(m_strom.Koren.Parametry.UpravitParametrNazev(a, "Delka", chyby));
            Assert.Equal("Delka + Delka * 2", b.Vzorec);
            Assert.Equal("\"A\" + Delka", c.Vzorec);
            Assert.Equal(2, b.NazvyPouzitychParametru["Delka"]);
            Assert.False(b.NazvyPouzitychParametru.ContainsKey("A"));
            Assert.Equal(3, a.PocetReferenci);

            // Replacing Delka by Sirka moves all three references to Sirka and re-solves: B = 3 +
            // 3 * 2 = 9, C = "A" + 3 = "A3".
            Assert.True(m_strom.NahraditParametrJinym("Delka", "Sirka", chyby));
            Assert.Equal("Sirka + Sirka * 2", b.Vzorec);
            Assert.Equal("\"A\" + Sirka", c.Vzorec);
            Assert.Equal(0, a.PocetReferenci);
            Assert.Equal(3, s.PocetReferenci);
            Assert.Equal(9.0, b.Vysledek);
            Assert.Equal("A3", c.Vysledek);
        }

        [Fact]
        public void RetezecKonstantyJeIdempotentni()
        {
            VypocetParametruStromu v = m_strom.VypocetParametru;
            // With true the text is turned into a constant formula: numbers stay, a decimal comma
            // becomes a point, plain text is quoted and True becomes true; with false a formula is
            // left as it is.
            Assert.Equal("250", v.UpravitVzorecPodleNastaveniKonstanty("250", true));
            Assert.Equal("2.5", v.UpravitVzorecPodleNastaveniKonstanty("2,5", true));
            Assert.Equal("\"abc\"", v.UpravitVzorecPodleNastaveniKonstanty("abc", true));
            Assert.Equal("true", v.UpravitVzorecPodleNastaveniKonstanty("True", true));
            Assert.Equal("A + 1", v.UpravitVzorecPodleNastaveniKonstanty("A + 1", false));
            foreach (string text in new[] { "250", "-1.5E-07", "2,5", "abc", "True", "\"x\"", "a\"b", "{1, \"a\"}", "A + 1", "\\U+2205", "" })
            {
                // Applying the rewrite to its own output must change nothing, and each result must
                // solve with no named parameters available.
                string jednou = v.UpravitVzorecPodleNastaveniKonstanty(text, true);
                Assert.Equal(jednou, v.UpravitVzorecPodleNastaveniKonstanty(jednou, true));
                Parametr p = v.SpocitatHodnotuVzorce(jednou, new Dictionary<string, Parametr>(), new ChybyBlok());
                Assert.NotNull(p);
            }
            // Text holding a quote mark comes back unchanged after being rewritten and solved.
            Assert.Equal("a\"b", v.SpocitatHodnotuVzorce(v.UpravitVzorecPodleNastaveniKonstanty("a\"b", true),
                new Dictionary<string, Parametr>(), new ChybyBlok()).Vysledek);
        }

        [Fact]
        public void UzivatelskyVstupVytvoriRadekDrziHodnotuAZnovuPouzijeRadek()
        {
            // The third argument 2 becomes the row's group, and "ocel" is the default among the
            // three offered values.
            const string vzorec = "ROZBSEZNAM(\"Materiál\", true, 2, \"\", \"ocel\", {\"kovy\", \"ocel\", \"hliník\"}, {0, 1, 1}, 1, {{\"Kovy\", \"Ocel\", \"Hliník\"}})";
            Parametr m = new Parametr(TypParametru.eParametr, "M", vzorec, "", false, false);
            // load placeholder as Parametr.Nacitani makes it
            m.KontrolkaUzivatelskyVstup = new uiUzivVstup("hliník", null);
            // The row is linked back to the parameter before insertion, so solving finds the
            // placeholder and takes its value "hliník" over the default.
            m.KontrolkaUzivatelskyVstup.Parametr = m;
            m_strom.Koren.Parametry.VlozitParametrPred(m, null);

            uiUzivVstup radek = m.KontrolkaUzivatelskyVstup;
            Assert.IsType<uiUzivVstupRozbSeznam>(radek);
            Assert.Equal(2, radek.Skupina);
            Assert.Equal("hliník", m.Vysledek);

            // Re-solving the same formula keeps the very same row object and the user's value.
            Assert.Equal(0, Zmenit(m, vzorec).PocetChyb());
            Assert.Same(radek, m.KontrolkaUzivatelskyVstup);
            Assert.Equal("hliník", m.Vysledek);

            List<uiUzivVstup> radky = new List<uiUzivVstup>();
            // The row appears among the inputs collected in evaluation order.
            m_strom.VypocetParametru.NajitUzivatelskeVstupyVPoradiVyhodnoceni(radky);
            Assert.Contains(radek, radky);

            // no placeholder: the default; two inputs in one formula: an error
            Parametr c = Pridat("Ch", "DESCRPOLE(\"Rozměry\", true, 1, \"\", {1, 2}, 0, 2)");
            // Without a placeholder the row starts at the formula's default {1, 2}, read as
            // doubles.
            Assert.IsType<uiUzivVstupDescrPole>(c.KontrolkaUzivatelskyVstup);
            Assert.Equal(new object[] { 1.0, 2.0 }, c.Vysledek);
            // Two input functions in one formula are rejected with an error.
            Assert.True(Zmenit(c, "DESCR(\"a\", true, 1, \"\", 1) + DESCR(\"b\", true, 1, \"\", 2)").PocetChyb() > 0);
            Assert.True(c.NespoctenChyba);

            // the formula no longer asks the user: the row goes
            Zmenit(m, "3");
            // Once the formula no longer asks the user, the row is removed and the plain value 3
            // is taken.
            Assert.Null(m.KontrolkaUzivatelskyVstup);
            Assert.Equal(3.0, m.Vysledek);
        }

        [Fact]
        public void PrehraniRadkuDrziHodnoty()
        {
            // An INFO row without units replays its own saved line, whose empty unit is read as none.
            Parametr info = Pridat("I", "INFO(\"Info\", true, 1, \"\", \"abc\", \"\")");
            // Saving every row to strings and loading them back must succeed and keep the INFO
            // value "abc".
            Assert.True(m_editor.UzivVstupNacistHodnotyZRetezce(m_editor.UzivVstupUlozitHodnotyDoRetezce(), new Chyby()));
            Assert.Equal("abc", info.Vysledek);

            // Empty leading text fields keep their places in the saved value.
            Parametr texty = Pridat("PT", "INPUTPOLETEXTY(\"Pole\", true, 1, \"\", {\"a\", \"b\", \"c\"}, 3)");
            // The value field "||c" holds three texts separated by |, the first two empty, and the
            // unit field is empty.
            Assert.True(Prehrat("PT\t||c\t"));
            Assert.Equal("||c", texty.KontrolkaUzivatelskyVstup.VratHodnotuProUlozeniDoSouboru());

            // An unchecked list with units replays its marker, not a number.
            Parametr seznam = Pridat("SCH", "SEZNAMCH(\"Delka\", true, 1, \"\", \"1000\", \"mm\", {\"1000\", \"2000\"}, \"\", \"1000\", \"DELKA\", {\"mm\", \"m\"}, \"mm\")");
            // "#null" in the value field with unit mm stands for an unchecked list.
            Assert.True(Prehrat("SCH\t#null\tmm"));
            Assert.Equal(uiUzivVstupSeznamCheckbox.UNCHECKED, seznam.Vysledek);
        }

        [Fact]
        public void PrehraniVJineJednotcePrevadiJednou()
        {
            // {0} is filled with the offered units and {1} with the unit shown.
            const string vstup = "INPUT(\"Delka\", true, 1, \"\", \"100\", \"mm\", \"100\", \"DELKA\", {0}, \"{1}\")";
            Parametr d = Pridat("D", string.Format(vstup, "{\"mm\", \"m\"}", "m"));
            // The replayed 2.5 m is stored as 2500, the value in mm.
            Assert.True(Prehrat("D\t2.5\tm"));
            Assert.Equal(2500, Global.ToDouble(d.Vysledek));
            // A new value in a new unit is taken as it comes.
            Assert.True(Prehrat("D\t3000\tmm"));
            Assert.Equal(3000, Global.ToDouble(d.Vysledek));
            // The unit shown is no longer offered: the value is converted from the unit it is in.
            Assert.True(Prehrat("D\t2.5\tm"));
            // Only mm is now offered, so the stored 2.5 m is converted once: 2500, neither 2.5 nor
            // 2500000.
            Zmenit(d, string.Format(vstup, "{\"mm\"}", "mm"));
            Assert.Equal(2500, Global.ToDouble(d.Vysledek));

            const string pole = "INPUTPOLECISLA(\"Pole\", true, 1, \"\", {{1, 2, 3}}, \"mm\", 3, {{0, 0, 0}}, \"DELKA\", {0}, \"{1}\")";
            Parametr p = Pridat("PC", string.Format(pole, "{\"mm\", \"m\"}", "m"));
            // The starting values {1, 2, 3} are kept as they are, though m is shown.
            Assert.Equal(new[] { 1.0, 2.0, 3.0 }, Cisla(p));
            Assert.True(Prehrat("PC\t1|2|3\tm"));
            // 1|2|3 in m become 1000, 2000, 3000.
            Assert.Equal(new[] { 1000.0, 2000.0, 3000.0 }, Cisla(p));
            Assert.True(Prehrat("PC\t1000|2000|4000\tmm"));
            Assert.Equal(new[] { 1000.0, 2000.0, 4000.0 }, Cisla(p));
            Assert.True(Prehrat("PC\t1|2|5\tm"));
            Zmenit(p, string.Format(pole, "{\"mm\"}", "mm"));
            // The last replay 1|2|5 m is converted once when m stops being offered: 5 m becomes
            // 5000.
            Assert.Equal(new[] { 1000.0, 2000.0, 5000.0 }, Cisla(p));
        }

        [Fact]
        public void TabulkaVeVsechRezimech()
        {
            string soubor = Path.Combine(m_adresar, "tab.txt");
            // The first line names the columns D and B and the second holds captions; a line
            // starting with ** precedes the data rows 10/100, 20/200, 30/300. The file is written
            // as UTF-16.
            File.WriteAllText(soubor, "D\tB\r\nPrůměr\tHodnota\r\n** poznámka\r\n10\t100\r\n20\t200\r\n30\t300\r\n", Encoding.Unicode);
            Pridat("Tab", "\"" + soubor + "\"");

            // An exact key 20 returns B's cell as text, "200".
            Assert.Equal("200", Pridat("Presne", "tab(Tab, \"B\", 20)").Vysledek);
            // With major, 12 takes the next higher row, 20.
            Assert.Equal("200", Pridat("Vyssi", "tab(Tab, \"B\", 12, major)").Vysledek);
            // With less, 12 takes the next lower row, 10.
            Assert.Equal("100", Pridat("Nizsi", "tab(Tab, \"B\", 12, less)").Vysledek);
            // With inter, 100 + (12 - 10) / (20 - 10) * (200 - 100) = 120, still returned as text.
            Assert.Equal("120", Pridat("Inter", "tab(Tab, \"B\", 12, inter)").Vysledek);
            // The text "120" is read as a number in arithmetic: 120 * 2 = 240.
            Assert.Equal(240.0, Pridat("Pocet", "Inter * 2").Vysledek);
            // The condition D >= 15 selects rows 20 and 30, giving their B values in order.
            Assert.Equal(new object[] { "200", "300" }, Pridat("Vyber", "tabvyber(Tab, \"B\", {\"D\", \">=\", 15})").Vysledek);

            // A key with no exact row and no mode is an error.
            Parametr chybi = Pridat("Chybi", "tab(Tab, \"B\", 12)");
            Assert.True(chybi.NespoctenChyba);
            // 40 lies beyond the last row, so there is nothing to interpolate between.
            Assert.True(Pridat("Mimo", "tab(Tab, \"B\", 40, inter)").NespoctenChyba);
            // A table file that does not exist is an error.
            Assert.True(Pridat("Soubor", "tab(\"" + soubor + ".x\", \"B\", 10)").NespoctenChyba);
        }

        [Fact]
        public void ExterniVypocet()
        {
            string knihovna = Path.Combine(m_adresar, "lib");
            Directory.CreateDirectory(knihovna);
            // The sample library from the output folder is copied under another name into a folder
            // that becomes the library path, so the registered file name ext.dll resolves there.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ExterniVypocetVzor.dll"), Path.Combine(knihovna, "ext.dll"));
            m_editor.CestaExterniVypoctyKnihovna = knihovna;
            // Plocha in formulas is mapped to the entry PLOCHA of ext.dll.
            m_strom.ExterniVypocty.NovyExterniVypocet("Plocha", "", "ext.dll", "PLOCHA", ExterniVypocetTyp.eDLL, -1);

            Pridat("A", "3");
            Parametr s = Pridat("S", "Plocha(A, \"2,5\") + 1");
            // The external calculation's name is not counted as a used parameter; only A is.
            Assert.Equal(new[] { "A" }, s.NazvyPouzitychParametru.Keys);
            Assert.Equal(8.5, s.Vysledek);
            // Calling Plocha with one argument instead of two is an error.
            Assert.True(Pridat("Spatne", "Plocha(A)").NespoctenChyba);
            m_strom.ExterniVypocty.NovyExterniVypocet("Pi", "", "ext.dll", "PI", ExterniVypocetTyp.eDLL, -1);
            // An external calculation with no arguments is called with empty brackets; the
            // expected result is 7.
            Assert.Equal(7.0, Pridat("DvePi", "Pi() * 2").Vysledek);
            // A name never registered as an external calculation is an error.
            Assert.True(Pridat("Nezname", "Objem(A)").NespoctenChyba);
        }
    }
}
