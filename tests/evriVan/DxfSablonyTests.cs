/*
 * Tests DxfSablony, which writes entities into a copy of a template DXF. Each test reads the
 * output back through the library's Dxf reader and also as raw text. Every test instance gets its
 * own temp folder, created in the constructor and deleted recursively in Dispose, and Vzor writes
 * a small template into it. The checks cover a new layer added to the LAYER table with its record
 * count updated, handles that are unique and lie below $HANDSEED, text-entity strings that get
 * fresh handles, a variable name read after other text, and no output when the template or the
 * target folder is missing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using evriVan;
using Xunit;

namespace Tests
{
    public class DxfSablonyTests : IDisposable
    {
        /// <summary>
        /// The Guid keeps test instances from sharing files, and fixing the path at construction
        /// lets Dispose delete exactly this folder.
        /// </summary>
        private readonly string m_adresar = Path.Combine(Path.GetTempPath(), "dxfsablony_" + Guid.NewGuid().ToString("N"));

        public DxfSablonyTests()
        {
            Directory.CreateDirectory(m_adresar);
        }

        public void Dispose()
        {
            Directory.Delete(m_adresar, true);
        }

        // Vzor: hlavička s $HANDSEED, tabulka LAYER s hladinou 0, prázdné bloky, jedna čára.
        private string Vzor()
        {
            string[] r = {
                "0", "SECTION", "2", "HEADER", "9", "$ACADVER", "1", "AC1015", "9", "$HANDSEED", "5", "30", "0", "ENDSEC",
                "0", "SECTION", "2", "TABLES", "0", "TABLE", "2", "LAYER", "5", "2", "330", "0", "100", "AcDbSymbolTable", "70", "     1",
                "0", "LAYER", "5", "10", "330", "2", "100", "AcDbSymbolTableRecord", "100", "AcDbLayerTableRecord", "2", "0", "70", "     0", "62", "     7", "6", "CONTINUOUS",
                "0", "ENDTAB", "0", "ENDSEC",
                "0", "SECTION", "2", "BLOCKS", "0", "ENDSEC",
                "0", "SECTION", "2", "ENTITIES",
                "0", "LINE", "5", "20", "330", "1F", "100", "AcDbEntity", "8", "0", "100", "AcDbLine", "10", "0.0", "20", "0.0", "30", "0.0", "11", "5.0", "21", "0.0", "31", "0.0",
                "0", "ENDSEC", "0", "EOF" };
            string cesta = Path.Combine(m_adresar, "vzor.dxf");
            // DXF alternates group-code and value lines: even indexes are codes, right-aligned to
            // width 3, and odd indexes are values. Every line ends in CRLF, which Handly's split
            // and the Contains checks rely on.
            File.WriteAllText(cesta, string.Concat(r.Select((s, i) => (i % 2 == 0 ? s.PadLeft(3) : s) + "\r\n")));
            return cesta;
        }

        private static Hashtable MapaHladin()
        {
            Hashtable mapa = new Hashtable();
            // A single-entry map keyed by layer name; the tests put their jsEnt objects on NOVA.
            mapa.Add("NOVA", new jsHladina("NOVA", 1, Color.Red, DashStyle.Solid, true, false));
            return mapa;
        }

        // Handly (kód 5) celého souboru a hodnota $HANDSEED.
        private static List<long> Handly(string soubor, out long seed)
        {
            string[] r = File.ReadAllText(soubor).Split(new[] { "\r\n" }, StringSplitOptions.None);
            List<long> handly = new List<long>();
            seed = -1;
            // Stepping by two keeps r[i] on a code and r[i + 1] on its value, and the bound stops
            // the empty string after the final CRLF from being read as a value.
            for (int i = 0; i + 1 < r.Length; i += 2)
            {
                if (r[i + 1] == "$HANDSEED")
                {
                    // hodnota $HANDSEED má také kód 5, handle to není
                    seed = Convert.ToInt64(r[i + 3], 16);
                    // Together with the loop step, this moves past the $HANDSEED value pair read
                    // from r[i + 3], so that hex value is not counted among the handles.
                    i += 2;
                }
                else if (r[i].Trim() == "5") handly.Add(Convert.ToInt64(r[i + 1], 16));
            }
            return handly;
        }

        [Fact]
        public void UlozZapiseEntityNaNoveHladineSJedinecnymiHandly()
        {
            string cil = Path.Combine(m_adresar, "vystup.dxf");
            ArrayList entity = new ArrayList();
            entity.Add(new jsEntLine(1, 1, 2, 30, 40, "NOVA"));
            entity.Add(new jsEntCircle(1, 10, 10, 5, "NOVA"));

            // The first argument true keeps the template's entities, so the template's line plus
            // the new jsEntLine give two LINE entities below.
            Assert.True(new DxfSablony(Vzor(), MapaHladin()).Uloz(true, entity, new ArrayList(), cil));

            Dxf dxf = new Dxf(cil, 0);
            string chyba;
            Assert.True(dxf.OtevriDxf(out chyba), chyba);
            ArrayList hladiny = null;
            dxf.VratSeznamHladin(ref hladiny);
            Assert.Contains("NOVA", hladiny.Cast<string>());
            string ent = dxf.VratObecneEntity();
            // Splitting on the marker gives one more piece than there are matches, so 3 pieces
            // mean 2 lines.
            Assert.Equal(2, ent.Split(new[] { "\r\nLINE\r\n" }, StringSplitOptions.None).Length - 1);
            Assert.Contains("\r\nCIRCLE\r\n", ent);

            // nová hladina je v tabulce LAYER, počet záznamů tabulky je 2, hlavička zůstala
            string text = File.ReadAllText(cil);
            string tabulky = text.Substring(0, text.IndexOf("ENTITIES"));
            Assert.Contains("AcDbLayerTableRecord\r\n  2\r\nNOVA\r\n", tabulky);
            // Code 70 of the LAYER table header holds the record count, which goes from 1 in the
            // template to 2 once NOVA is added.
            Assert.Contains("AcDbSymbolTable\r\n 70\r\n     2\r\n", tabulky);
            // The header comes before ENTITIES, so the template's $ACADVER must survive in this
            // prefix.
            Assert.Contains("$ACADVER\r\n  1\r\nAC1015\r\n", tabulky);

            long seed;
            List<long> handly = Handly(cil, out seed);
            Assert.Equal(handly.Count, handly.Distinct().Count());
            // $HANDSEED names the next free handle, so it must exceed every handle already
            // written.
            Assert.True(seed > handly.Max());
        }

        [Fact]
        public void PromennaSJazykemZaTextemMaCeleJmeno()
        {
            // The variable marker follows a word and a space in the text value, and the full name
            // NAZEV must come back.
            string[] r = { "0", "SECTION", "2", "ENTITIES", "0", "TEXT", "8", "0", "10", "0.0", "20", "0.0", "40", "2.5", "1", "Delka $&NAZEV", "0", "ENDSEC", "0", "EOF" };
            string cesta = Path.Combine(m_adresar, "text.dxf");
            File.WriteAllText(cesta, string.Concat(r.Select((s, i) => (i % 2 == 0 ? s.PadLeft(3) : s) + "\r\n")));
            Dxf dxf = new Dxf(cesta, 0);
            string chyba;
            Assert.True(dxf.OtevriDxf(out chyba), chyba);
            ArrayList promenne = null;
            dxf.VratSeznamPromennych(ref promenne);
            Assert.Equal(new[] { "NAZEV" }, promenne.Cast<string>());
        }

        [Fact]
        public void TextEntitDostaneNoveHandlyBezEntitVzoru()
        {
            // text entit, jak ho dává Dxf.VratTransformovaneEntity; jeho handle 20 má i čára vzoru
            string strana = "  0\r\nTEXT\r\n  5\r\n20\r\n  8\r\nPOPIS\r\n 10\r\n1.0\r\n 20\r\n1.0\r\n 40\r\n2.5\r\n  1\r\nA\r\n";
            ArrayList entity = new ArrayList { strana, strana };
            string cil = Path.Combine(m_adresar, "strana.dxf");

            // Both text strings carry the same handle, so the uniqueness check at the end only
            // passes if Uloz gives them new handles.
            Assert.True(new DxfSablony(Vzor(), new Hashtable()).Uloz(false, entity, new ArrayList { new jsEntLine(1, 0, 0, 1, 1, "NOVA") }, cil));

            string text = File.ReadAllText(cil);
            Assert.Equal(2, text.Split(new[] { "\r\nTEXT\r\n" }, StringSplitOptions.None).Length - 1);
            // bez entit vzoru zůstane jen čára z entitySchematu, hladina mimo mapu se píše jako 0
            Assert.Equal(1, text.Split(new[] { "\r\nLINE\r\n" }, StringSplitOptions.None).Length - 1);
            // POPIS is not in the empty map, yet it still gets a LAYER record taken from the text
            // entities.
            Assert.Contains("AcDbLayerTableRecord\r\n  2\r\nPOPIS\r\n", text);
            // NOVA, used only by the line, appears neither as a layer record nor as an entity
            // layer.
            Assert.DoesNotContain("\r\nNOVA\r\n", text);
            long seed;
            List<long> handly = Handly(cil, out seed);
            Assert.Equal(handly.Count, handly.Distinct().Count());
        }

        [Fact]
        public void ChybnyVzorNeboCilNezapiseNic()
        {
            ArrayList entity = new ArrayList { new jsEntLine(1, 0, 0, 1, 1, "NOVA") };
            string cil = Path.Combine(m_adresar, "nic.dxf");

            // A missing template makes Uloz return false without creating the target.
            Assert.False(new DxfSablony(Path.Combine(m_adresar, "chybi.dxf"), MapaHladin()).Uloz(true, entity, new ArrayList(), cil));
            Assert.False(File.Exists(cil));

            string cilVNeexistujicim = Path.Combine(m_adresar, "neni", "nic.dxf");
            Assert.False(new DxfSablony(Vzor(), MapaHladin()).UlozWorkVMeritku(cilVNeexistujicim, entity, 0, 0, 2));
            // The wildcard search over all subfolders also catches files whose names start with
            // the target's, so a failed write must leave none behind.
            Assert.Empty(Directory.GetFiles(m_adresar, "nic.dxf*", SearchOption.AllDirectories));
        }
    }
}
