using Xunit;
using System;
using System.IO;
using evriVan;
namespace Tests { public class ZZDebugResitel { [Fact] public void Dbg() {
 string dir = Path.Combine(Path.GetTempPath(), "zzres" + Guid.NewGuid().ToString("N")); Directory.CreateDirectory(dir);
 string exe = AppDomain.CurrentDomain.BaseDirectory; Chyby chyby = new Chyby();
 var ed = evriVanEditor.VytvoritObjekt(exe, dir + "/x.ini", ref chyby); ed.UzVstupyVizualizace = false; ed.SlovnikVybranyJazyk = "CZ";
 ed.NovySouborVck(Path.Combine(dir, "t.vck")); var st = ed.Strom; string s = "";
 foreach (string f in new[] { "GRAF({0, 10}, {0, 1}, {{1, 2}, {3, 4}}, 5, 0.5)", "GRAF({0, 10}, {0, 1}, {{1, 2}, {3, 4}}, 10, 1, \"EQ\", \"EQ\")", "GRAF({0, 10}, {0, 1}, {{1, 2}, {3, 4}}, 20, 1)",
   "TABULKA(\"T\", true, 1, \"\", \"1\", {\"a\", \"b\"}, {\"x\"}, {{0, 0}}, 0, {{\"p\", \"pt\", {{1, 2}}}})", "DESCR(\"Nadpis\", true, 1, \"\", 2)", "konst(10)", "rotace()", "{1, {2, \"a\"}, true}", "1 < 2 == true", "\"abc\" < \"abd\"", "2 > \"a\"", "!1", "1 +* 2", "\"a", "5 == \"5.0\"", "\"\\U+2205\"", "1/3" }) {
   Parametr p = new Parametr(TypParametru.eParametr, "P" + s.Length, f, "", false, false);
   st.Koren.Parametry.VlozitParametrPred(p, null);
   Chyby ch = new Chyby(); st.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(p, f, ch);
   s += f + " => " + p.VratitVysledekJakoRetezec() + " [" + (p.Vysledek == null ? "null" : p.Vysledek.GetType().Name) + "] " + (p.KontrolkaUzivatelskyVstup == null ? "" : p.KontrolkaUzivatelskyVstup.GetType().Name) + " " + (ch.SeznamChyb.Count > 0 ? ((Chyba)ch.SeznamChyb[0]).Popis : "") + "\n";
 }
 foreach (var k in st.VypocetParametru.MapaZnamychFunkci.Keys) s += k + ";"; s += "\n";
 s += ((Funkce)st.VypocetParametru.MapaZnamychFunkci["INPUT"]).PopisParametru + "\n";
 File.WriteAllText("/tmp/resitel_dbg.txt", s); } } }
