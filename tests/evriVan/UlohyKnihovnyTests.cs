/*
 * Runs the library's jobs beyond the configurator end to end, on configurations each test builds
 * itself. The abstract base adds helpers to NovyStromVTestu for inserting parameters and nodes,
 * making solved file parameters, writing small DXF files, adding CAD and DXF records, counting
 * pixels and answering modal dialogs. One test class switches on graphs, DXF and attachments and
 * covers saving, schemas, unique-number databases, attached structures, clipboards, constants,
 * search, graphs and DXF pictures. The other switches on mapping files and checks every file
 * copied to an output folder. A dialog handler has to be registered before the call that shows the
 * dialog, because it runs on Application.Idle while that dialog's loop is running.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using evriVan;
using NPOI.HSSF.UserModel;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The library's jobs beyond the configurator, each run once through evriVanEditor /
    /// evriVanView as a host calls it, on a configuration the test builds; nastroje are the
    /// features the host's INI switches on.
    /// </summary>
    public abstract class UlohyKnihovny : NovyStromVTestu
    {
        /// <summary>
        /// Any feature names make the base write its own INI with them switched on.
        /// </summary>
        protected UlohyKnihovny(params string[] nastroje) : base("ulohy", nastroje)
        {
        }

        /// <summary>
        /// Works on any parameter group, not only the root's; bKonstanta makes a constant, which
        /// the constants save-and-load test needs.
        /// </summary>
        protected static Parametr Pridat(SkupinaParametru skupina, string nazev, string vzorec, bool bKonstanta = false)
        {
            Parametr p = new Parametr(TypParametru.eParametr, nazev, vzorec, "", false, bKonstanta);
            skupina.VlozitParametrPred(p, null);
            return p;
        }

        protected static string Text(Chyby chyby)
        {
            // Joins the error descriptions with "; " for assertion messages; no errors give an
            // empty string.
            return string.Join("; ", chyby.SeznamChyb.Cast<Chyba>().Select(c => c.Popis));
        }

        protected Uzel NovyUzel(Uzel rodic, TypUzlu typ, string nazev)
        {
            ArrayList stromy = null;
            // Inserts inside rodic; the list passed by ref and the error list are not read
            // afterwards.
            return m_editor.Strom.NovyUzel(rodic, DruhVlozeniUzlu.eDovnitr, typ, nazev, null, true, ref stromy, new Chyby());
        }

        /// <summary>A file parameter as the editor makes it: solved at once in the tree's calculation.</summary>
        protected Parametr P(string vzorec)
        {
            // The parameter has no name and joins no group: it is queued straight into the tree's
            // calculation, so its value is ready for the CAD and DXF records that take it as an
            // argument.
            Parametr p = new Parametr(TypParametru.eParametr, "", vzorec, "", false, false);
            m_editor.Strom.VypocetParametru.ZaraditNovyParametrDoVypoctu(p, false);
            return p;
        }

        // A small DXF: header with $HANDSEED, layer 0, empty blocks, one line 0,0 - 100,50.
        protected string Dxf(string jmeno)
        {
            // Pairs of group code and value, with codes at even indices.
            string[] r = {
                "0", "SECTION", "2", "HEADER", "9", "$ACADVER", "1", "AC1015", "9", "$HANDSEED", "5", "30", "0", "ENDSEC",
                "0", "SECTION", "2", "TABLES", "0", "TABLE", "2", "LAYER", "5", "2", "330", "0", "100", "AcDbSymbolTable", "70", "     1",
                "0", "LAYER", "5", "10", "330", "2", "100", "AcDbSymbolTableRecord", "100", "AcDbLayerTableRecord", "2", "0", "70", "     0", "62", "     7", "6", "CONTINUOUS",
                "0", "ENDTAB", "0", "ENDSEC",
                "0", "SECTION", "2", "BLOCKS", "0", "ENDSEC",
                "0", "SECTION", "2", "ENTITIES",
                "0", "LINE", "5", "20", "330", "1F", "100", "AcDbEntity", "8", "0", "100", "AcDbLine", "10", "0.0", "20", "0.0", "30", "0.0", "11", "100.0", "21", "50.0", "31", "0.0",
                "0", "ENDSEC", "0", "EOF" };
            string cesta = Path.Combine(m_adresar, jmeno);
            // Codes are right-aligned to three characters ("0" becomes "  0", "10" becomes " 10")
            // and each item ends with CRLF; the later parsing splits on exactly these forms.
            File.WriteAllText(cesta, string.Concat(r.Select((t, i) => (i % 2 == 0 ? t.PadLeft(3) : t) + "\r\n")));
            return cesta;
        }

        /// <summary>A node with a DXF document drawn from a static DXF template of the CAD library, result in a folder.</summary>
        protected Uzel UzelSDxf(Uzel rodic = null)
        {
            // The scratch folder becomes the CAD library, vzor.dxf the template for DXF documents
            // and obrazek.dxf the static drawing.
            m_editor.CestaCADKnihovna = m_adresar;
            m_editor.CestaDXFModul_Vzor = Dxf("vzor.dxf");
            Dxf("obrazek.dxf");
            Uzel dil = NovyUzel(rodic ?? m_strom.Koren, TypUzlu.eDil, "Deska");
            // The A4L format is what the scale check in DxfObrazekProhlizecAUlozeni relies on.
            m_strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(dil.DXFDokumentFormat, "\"A4L\"", new Chyby());
            // The result path uses a backslash; the output test expects it to land in
            // dxf/deska.dxf under the output folder.
            dil.DXFSoubory.NovyCadSoubor(CestaNaSouborNastaveni.ePrimo, "obrazek.dxf", P("\"\""), CestaNaSouborNastaveni.ePrimo, "dxf\\deska.dxf", P("\"\""),
                P("true"), false, false, "", false, PouzitiCadSouboru.eDXFStaticky, TypPracovnihoCadSouboru.eDXFDokument,
                CestaNaSouborNastaveni.eZadna, "", P("\"\""), false, P("\"\""), P("0"), P("0"), P("0"), "DXF1", -1);
            return dil;
        }

        protected CadSoubor CadSoubor(Uzel uzel, string knihovna, string vysledek, PouzitiCadSouboru pouziti, TypPracovnihoCadSouboru typ)
        {
            // Returns the new record so a test can add assignments to it.
            return uzel.CADsoubory.NovyCadSoubor(CestaNaSouborNastaveni.ePrimo, knihovna, P("\"\""), CestaNaSouborNastaveni.ePrimo, vysledek, P("\"\""),
                P("true"), false, false, "", false, pouziti, typ, CestaNaSouborNastaveni.eZadna, "", P("\"\""), true, P("\"\""), P("0"), P("0"), P("0"), -1);
        }

        protected static int PocetPixelu(Bitmap bmp, Func<Color, bool> podminka)
        {
            int n = 0;
            // Reads every pixel with GetPixel and counts those the predicate accepts.
            for (int x = 0; x < bmp.Width; x++)
                for (int y = 0; y < bmp.Height; y++)
                    if (podminka(bmp.GetPixel(x, y))) n++;
            return n;
        }

        /// <summary>Hands the next modal dialog, once shown, to the handler, which closes it.</summary>
        protected static void ObsluhaDialogu(Action<Form> kontrola)
        {
            // The handler keeps a reference to itself so it can unsubscribe.
            EventHandler obsluha = null;
            obsluha = (s, e) =>
            {
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.Modal);
                // Idle fires before the dialog appears too; those calls return until a modal form
                // is open.
                if (f == null) return;
                // Unsubscribing before calling kontrola means the handler serves exactly one
                // dialog; kontrola must close it, by setting DialogResult or clicking a button, or
                // the calling test never continues.
                Application.Idle -= obsluha;
                kontrola(f);
            };
            Application.Idle += obsluha;
        }

        protected static IEnumerable<Control> Vsechny(Control c)
        {
            // Depth-first, each control before its children; c itself is not returned, which is
            // why callers add it when they need it.
            foreach (Control d in c.Controls)
            {
                yield return d;
                foreach (Control e in Vsechny(d)) yield return e;
            }
        }
    }

    public class UlohyKnihovnyTests : UlohyKnihovny
    {
        /// <summary>
        /// Graphs, DXF and attachments are the features switched on; mapping files are not.
        /// </summary>
        public UlohyKnihovnyTests() : base("grafy", "dxf", "prilohy")
        {
        }

        [Fact]
        public void EditaceUlozitAOtevrit()
        {
            Uzel dil = NovyUzel(m_strom.Koren, TypUzlu.eDil, "Hřídel");
            Pridat(m_strom.Koren.Parametry, "L", "250");
            Pridat(dil.Parametry, "D", "L / 10 + 5");
            // L = 250 gives D = 250 / 10 + 5 = 30.
            m_editor.Aktualizovat(new Chyby());
            Chyby chyby = new Chyby();
            Assert.True(m_editor.UlozOtevrenyVck(chyby), Text(chyby));

            m_editor.ZavritSouborVck();
            // The same Chyby serves save and reopen, so the count check that follows covers both.
            Assert.True(m_editor.OtevritSouborVck(Path.Combine(m_adresar, "Projekty", "Sestava.vck"), ref chyby), Text(chyby));
            Assert.True(chyby.PocetChyb() == 0, Text(chyby));
            Uzel koren = m_editor.Strom.Koren;
            Assert.Single(koren.Nodes);
            Uzel nacteny = (Uzel)koren.Nodes[0];
            Assert.Equal("Hřídel", nacteny.Nazev);
            Assert.Equal(TypUzlu.eDil, nacteny.TypUzlu);
            Parametr d = nacteny.Parametry.Parametry.Cast<Parametr>().Single(p => p.Nazev == "D");
            Assert.Equal("L / 10 + 5", d.Vzorec);
            // The reopened file keeps the name with diacritics, the node type and the formula, and
            // solves D to 30 again.
            Assert.Equal(30.0, d.Vysledek);
        }

        [Fact]
        public void ObrazekZeSchematuVcd()
        {
            // The schema lies in a folder with capitals, as the data set's folders do.
            Directory.CreateDirectory(Path.Combine(m_adresar, "Knihovna"));
            m_editor.NovySouborVcd(Path.Combine(m_adresar, "Knihovna", "Schema.vcd"));
            // The schema's own line, 0,0 to 40,20, becomes the first entity of the picture.
            m_editor.Strom.Koren.SchemataGeometrieEntity.SeznamEntit.Add(new EntitaCara(EntitaBod.BodKartez("0", "0"), EntitaBod.BodKartez("40", "20"),
                Parametr.VytvorPlatnouPodminkuPlatnosti(), new Parametr(TypParametru.eParametr, "", "\"0\""), "", ""));
            // Behind a shift of 50 along X, a block of the static DXF (its line 0,0 - 100,50) turned by 90°.
            Dxf("blok.dxf");
            // The static DXF gets ID B1 on the schema's root so the block entity can name it.
            m_editor.Strom.Koren.DXFSoubory.NovyCadSoubor(CestaNaSouborNastaveni.ePrimo, "blok.dxf", P("\"\""), CestaNaSouborNastaveni.ePrimo, "blok.dxf", P("\"\""),
                P("true"), false, false, "", false, PouzitiCadSouboru.eDXFStaticky, TypPracovnihoCadSouboru.eDXFDokument,
                CestaNaSouborNastaveni.eZadna, "", P("\"\""), false, P("\"\""), P("0"), P("0"), P("0"), "B1", -1);
            m_editor.Strom.Koren.SchemataGeometrieEntity.SeznamEntit.Add(new EntitaMatice(P("50"), P("0"), P("0"), false, Parametr.VytvorPlatnouPodminkuPlatnosti(), ""));
            // The block sits at 0,0 with scale 1 and rotation 90°, after the shift matrix added
            // just before it.
            m_editor.Strom.Koren.SchemataGeometrieEntity.SeznamEntit.Add(new EntitaBlok(EntitaBod.BodKartez("0", "0"), P("1"), P("90"), "B1",
                EntitaBlokZadani.ePoziceMeritko, Parametr.VytvorPlatnouPodminkuPlatnosti(), ""));
            Chyby chyby = new Chyby();
            Assert.True(m_editor.UlozStromDoSouboruJakoSchemaVCD(chyby), Text(chyby));

            // A new .vck replaces the open schema; the library path makes the relative,
            // forward-slashed "Knihovna/Schema.vcd" resolve.
            m_editor.NovySouborVck(Path.Combine(m_adresar, "obraz.vck"));
            m_editor.CestaCADKnihovna = m_adresar;
            Uzel dil = NovyUzel(m_editor.Strom.Koren, TypUzlu.eDil, "Deska");
            dil.DXFSoubory.NovyCadSoubor(CestaNaSouborNastaveni.ePrimo, "Knihovna/Schema.vcd", P("\"\""), CestaNaSouborNastaveni.ePrimo, "deska.dxf", P("\"\""),
                P("true"), false, false, "", false, PouzitiCadSouboru.eVCDSchema, TypPracovnihoCadSouboru.eDXFDokument,
                CestaNaSouborNastaveni.eZadna, "", P("\"\""), false, P("\"\""), P("0"), P("0"), P("0"), "VCD1", -1);
            uiDxfObrazek obrazek = new uiDxfObrazek();
            Assert.True(m_editor.KreslitObrazek(obrazek, dil.DXFDokumentID, chyby), Text(chyby));
            Assert.Equal(2, obrazek.m_DxfData.m_poleEntit.Count);
            // Entity 1 is the block's line; entity 0 is the schema's own line.
            jsEntLine blok = (jsEntLine)obrazek.m_DxfData.m_poleEntit[1];
            // Rotating by 90° maps (100, 50) to (-50, 100), and the shift of 50 moves the line to
            // 50,0 to 0,100; rounding to 3 places absorbs the rotation's floating error.
            Assert.Equal(new[] { 50.0, 0, 0, 100 }, new[] { blok.m_xStart, blok.m_yStart, blok.m_xEnd, blok.m_yEnd }.Select(v => Math.Round(v, 3)));
        }

        [Fact]
        public void DatabazeUnikatnichCisel()
        {
            string seznam = Path.Combine(m_adresar, "databaze.txt");
            // The database list is a text file in the scratch folder.
            dbVsechnyDatabaze db = m_editor.VytvoritNovouDatabaziUC(TypDatabaze.eTxt, seznam);
            Chyby chyby = new Chyby();
            // The new database MODELY covers the numbers 100 to 199.
            Assert.True(db.VytvorNovouDatabazi(Path.Combine(m_adresar, "modely.db"), "MODELY", 0, "sylavio1", UrceniCislaDB.Modely, 100, 199, ref chyby), Text(chyby));
            Assert.True(db.PridejNovouDatabaziZexistSouboru("modely.db", ref chyby), Text(chyby));
            dbJednaDatabaze modely = db.VratDatabazi("MODELY");
            // The lock is taken under the name "test", the same name the write uses.
            Assert.True(modely.Zamek(true, "test", chyby));
            // The first temporary number is the range's first, 100, shown as K100.
            UnikatniCislo uc = modely.VytvoritDalsiDocasneCislo(TypUzlu.eDil, new Hashtable(), new Hashtable(), new ArrayList(), new ArrayList(), m_editor.TypyVypoctuCiselVdb, ref chyby);
            Assert.Equal("K100", uc.CeleCislo);
            Assert.True(modely.ZapisDocasnaCislaDoDatabaze("test", chyby));
            Assert.True(chyby.PocetChyb() == 0, Text(chyby));

            // A fresh object reading the same list sees what was written: the last occupied number
            // 100, the lock still held and the written number.
            dbJednaDatabaze znovu = m_editor.VytvoritNovouDatabaziUC(TypDatabaze.eTxt, seznam).VratDatabazi("MODELY");
            Assert.Equal(100, znovu.PosledniObsazeneCislo);
            Assert.True(znovu.JeDbZamcena);
            Assert.Equal("K100", ((UnikatniCislo)znovu.PoleCiselZapsanychVdatabazi[0]).CeleCislo);

            // Types without a worker report a full database and list none instead of failing.
            Assert.Equal("PLNÁ DB", m_editor.VytvoritNovouDatabaziUC(TypDatabaze.eBezSifry, "").VratDatabazi("X").VratNasledujiciVolneCislo(m_editor.TypyVypoctuCiselVdb, TypUzlu.eDil));
            Assert.Empty(m_editor.VytvoritNovouDatabaziUC(TypDatabaze.eZadna, "").VratSeznamDatabazi());
        }

        [Fact]
        public void PripojenaStrukturaPodruheJeKopii()
        {
            // The structure already open is attached a second time: its tree is copied, with schemata off.
            Chyby chyby = new Chyby();
            string cesta = Path.Combine(m_adresar, "Projekty", "Pod.vck");
            // The first attachment loads Pod.vck; its root comment is then changed in memory.
            Uzel prvni = m_strom.NovyUzelPropojeni(m_strom.Koren, DruhVlozeniUzlu.eDovnitr, "P1", cesta, false, true, null, chyby);
            prvni.PripojenyStrom.Koren.Komentar = "poznámka";
            Uzel druhy = m_strom.NovyUzelPropojeni(m_strom.Koren, DruhVlozeniUzlu.eDovnitr, "P2", cesta, false, false, null, chyby);
            // The second attachment of the same path shows the changed comment.
            Assert.Equal("poznámka", druhy.PripojenyStrom.Koren.Komentar);
            // Searching all places of the application passes the copy's missing schemata.
            m_editor.HledatText("poznámka", false, false, null, MistoAplikace.eNic);
        }

        [Fact]
        public void SchrankyMalaAVelka()
        {
            Parametr l = Pridat(m_strom.Koren.Parametry, "L", "250");
            Parametr b = Pridat(m_strom.Koren.Parametry, "B", "L / 5");
            File.WriteAllText(Path.Combine(m_adresar, "deska.par"), "par");
            m_editor.CestaCADKnihovna = m_adresar;
            CadSoubor cad = CadSoubor(m_strom.Koren, "deska.par", "d100.par", PouzitiCadSouboru.e3Dmodel, TypPracovnihoCadSouboru.eBlok);
            // The small clipboard keeps one parameter and one CAD record, each with the place it
            // came from.
            evriVanView.SchrankaMalaParametry.Vlozit(new SchrankaObjekt(l, new MistoUdalosti(MistoAplikace.eKonfVypoctyParametry, m_strom.Koren, l)));
            evriVanView.SchrankaMalaCADSoubory.Vlozit(new SchrankaObjekt(cad, new MistoUdalosti(MistoAplikace.eKonfCAD_3D, m_strom.Koren, cad)));
            string mala = Path.Combine(m_adresar, "mala.sch");
            // Saving, clearing and loading again must bring back the formula and the result path.
            Assert.True(evriVanView.UlozitMalouSchranku(mala));
            evriVanView.SchrankaMalaParametry.VycistitSchranku();
            evriVanView.SchrankaMalaCADSoubory.VycistitSchranku();
            Assert.True(evriVanView.NacistMalouSchrankuZeSouboru(mala, m_editor.TypyVlastnosti));
            Assert.Equal("250", ((Parametr)evriVanView.SchrankaMalaParametry.PrvniPolozka.Objekt).Vzorec);
            Assert.Equal("d100.par", ((CadSoubor)evriVanView.SchrankaMalaCADSoubory.PrvniPolozka.Objekt).VyslednaCesta());

            // The large clipboard holds several objects; it is cleared first because it is shared
            // through evriVanView.
            Schranka velka = evriVanView.SchrankaVelkaParametry;
            velka.VycistitSchranku();
            velka.Vlozit(new SchrankaObjekt(l, new MistoUdalosti(MistoAplikace.eKonfVypoctyParametry, m_strom.Koren, l)));
            velka.Vlozit(new SchrankaObjekt(b, new MistoUdalosti(MistoAplikace.eKonfVypoctyParametry, m_strom.Koren, b)));
            string soubor = Path.Combine(m_adresar, "velka.sch");
            Assert.True(velka.UlozitDoSouboru(soubor, false));
            velka.VycistitSchranku();
            Assert.True(evriVanView.NacistVelkouSchranku(soubor, velka, m_editor.TypyVlastnosti));
            // Both parameters come back in the order they were inserted, with names and formulas
            // intact.
            Assert.Equal(new[] { "L=250", "B=L / 5" }, velka.PoleObjektu.Cast<SchrankaObjekt>().Select(o => ((Parametr)o.Objekt).Nazev + "=" + ((Parametr)o.Objekt).Vzorec));
        }

        [Fact]
        public void KonstantyUlozitANacist()
        {
            // Both are constants, so the save writes both.
            Parametr l = Pridat(m_strom.Koren.Parametry, "L", "250", true);
            Pridat(m_strom.Koren.Parametry, "B", "40", true);
            m_editor.Aktualizovat(new Chyby());
            string soubor = Path.Combine(m_adresar, "konstanty.txt");
            Chyby chyby = new Chyby();
            Assert.True(m_editor.UlozitHodnotyKonstant(soubor, "test", new DateTime(2024, 5, 6), chyby));
            // The edit changes L's saved 250 to 300 and appends a line for a constant X that the
            // configuration lacks; the file is rewritten as UTF-16.
            string text = File.ReadAllText(soubor).Replace("\t250", "\t300") + "\tX\t5\r\n";
            File.WriteAllText(soubor, text, System.Text.Encoding.Unicode);

            List<string[]> radky = new List<string[]>();
            // The load shows a dialog listing the constants; the handler records name, old value,
            // new value and row colour, then accepts.
            ObsluhaDialogu(f =>
            {
                ListView lv = Vsechny(f).OfType<ListView>().Single();
                foreach (ListViewItem i in lv.Items)
                    radky.Add(new[] { i.SubItems[1].Text, i.SubItems[2].Text, i.SubItems[3].Text, i.BackColor.Name });
                f.DialogResult = DialogResult.OK;
            });
            // X, which the configuration lacks, makes the load false, and its message survives the closing recalculation.
            Assert.False(m_editor.NacistHodnotyKonstant(soubor, chyby));
            Assert.Contains("Konstanta 'X'", Text(chyby));
            Assert.Equal(300.0, l.Vysledek);
            // L changed from 250 to 300 and its row is LightGreen; B stayed at 40 and is not.
            Assert.Contains(radky, r => r[0] == "L" && r[1] == "250" && r[2] == "300" && r[3] == "LightGreen");
            Assert.Contains(radky, r => r[0] == "B" && r[1] == "40" && r[2] == "40" && r[3] != "LightGreen");
        }

        [Fact]
        public void HledaniParametruAJehoPouziti()
        {
            Uzel dil = NovyUzel(m_strom.Koren, TypUzlu.eDil, "Hřídel");
            Parametr l = Pridat(m_strom.Koren.Parametry, "Delka", "250");
            Pridat(dil.Parametry, "D", "Delka / 10");
            m_editor.Aktualizovat(new Chyby());

            // Searching for "DELKA" finds the definition of Delka, so with these flags case is
            // ignored.
            ArrayList text = m_editor.HledatText("DELKA", false, true, null, MistoAplikace.eVse);
            Assert.Contains(text.Cast<Vyskyt>(), v => v.Misto.Parametr == l);
            ArrayList podleNazvu = m_editor.NajitParametryPodleNazvu("delka", false, true, null);
            // A search by name returns exactly one occurrence, the definition itself.
            Assert.Same(l, ((Vyskyt)podleNazvu.Cast<object>().Single()).ParametrVyskytu);
            ArrayList pouziti = m_editor.NajitReferenceNaParametrVeVsechStrom("Delka", null);
            // The reference search reports Delka's use in the node's formula D.
            Assert.Contains(pouziti.Cast<Vyskyt>(), v => v.TypVyskytu == TypVyskytu.ePouzitiParametru && v.Misto.Uzel == dil);
        }

        [Fact]
        public void GrafPanelAKresleniDoGraphics()
        {
            Grafy grafy = m_strom.Koren.Grafy;
            Graf graf = grafy.NovyGraf(new Graf(grafy, "G1", ""), -1);
            GrafObjekt krivka = new GrafObjekt(GrafTypObjektu.eKrivka);
            grafy.PridatObjekt(graf, krivka);
            Chyby chyby = new Chyby();
            // Curve K1 plots y = {0, 1, 4, 9} against x = {0, 1, 2, 3} in red with width 4.
            Assert.True(grafy.UpravitObjekt(graf, krivka, "K1", "\"Průběh\"", "true", "{0, 1, 2, 3}", "{0, 1, 4, 9}", Color.Red, Color.Red,
                "None", false, 4f, 1f, false, false, "eLegenda", "", "", chyby), Text(chyby));
            Assert.True(chyby.PocetChyb() == 0, Text(chyby));

            // A loose test for red tolerates antialiased edges; more than 100 such pixels show
            // that the curve was drawn.
            Func<Color, bool> cervena = c => c.R > 200 && c.G < 80 && c.B < 80;
            using (Bitmap bmp = new Bitmap(400, 300))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                    m_editor.KreslitGraf(g, 0, 0, 400, 300, "G1");
                Assert.True(PocetPixelu(bmp, cervena) > 100);
            }
            uiGrafPanel panel = new uiGrafPanel();
            // The panel draws the same graph itself; its export into Graphics must show the curve
            // too.
            panel.KreslitGraf(graf, new ChybyBlok());
            using (Bitmap bmp = new Bitmap(400, 300))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                    panel.ExportGrafu(g, 0, 0, 400, 300);
                Assert.True(PocetPixelu(bmp, cervena) > 100);
            }
        }

        [Fact]
        public void DxfObrazekProhlizecAUlozeni()
        {
            Uzel dil = UzelSDxf();
            Chyby chyby = new Chyby();
            uiDxfObrazek obrazek = new uiDxfObrazek();
            obrazek.Size = new Size(600, 400);
            // Drawing the node's DXF document into a picture of 600 x 400 must produce entities
            // and no errors.
            Assert.True(m_editor.KreslitObrazek(obrazek, dil.DXFDokumentID, chyby), Text(chyby));
            Assert.True(chyby.PocetChyb() == 0, Text(chyby));
            Assert.NotEmpty(obrazek.m_DxfData.m_poleEntit);

            using (frmDXFProhlizec prohlizec = new frmDXFProhlizec(dil))
            {
                prohlizec.Show();
                prohlizec.KresliObrazek();
                // DoEvents lets the shown viewer process its pending messages before its picture
                // is read.
                Application.DoEvents();
                uiDxfObrazek vProhlizeci = Vsechny(prohlizec).OfType<uiDxfObrazek>().Single();
                // The viewer's picture holds as many entities as the one drawn directly.
                Assert.Equal(obrazek.m_DxfData.m_poleEntit.Count, vProhlizeci.m_DxfData.m_poleEntit.Count);
            }

            // "Uložit výkres (*.dxf)" of the picture's menu: the file dialog, then DxfSablony.
            Action<string> ulozit = cesta =>
            {
                // the file name box, not the filter box, which shows "*.dxf"
                ObsluhaDialogu(f =>
                {
                    // The exact ComboBox type is required, not a derived one, and the box showing
                    // "*.dxf" is the filter, so the remaining one takes the file name.
                    Vsechny(f).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && !c.Text.Contains("*.dxf")).Text = cesta;
                    Vsechny(f).OfType<Button>().First(b => b.Text == "Save").PerformClick();
                });
                // The handler is registered before the menu item is clicked, because the click
                // opens the dialog and blocks until it closes.
                Vsechny(obrazek).Concat(new Control[] { obrazek }).Where(c => c.ContextMenuStrip != null)
                    .SelectMany(c => c.ContextMenuStrip.Items.Cast<ToolStripItem>()).First(i => i.Name == "miSave").PerformClick();
            };
            string ulozeny = Path.Combine(m_adresar, "ulozeny.dxf");
            ulozit(ulozeny);
            Assert.Contains("LINE", File.ReadAllText(ulozeny));

            // A picture of two pages saves a file a page beside the chosen one.
            obrazek.m_DxfData.m_mapaPoliTextovychEntit["2"] = new ArrayList { "" };
            ulozit(Path.Combine(m_adresar, "strany.dxf"));
            Assert.True(File.Exists(Path.Combine(m_adresar, "strany_1.dxf")) && File.Exists(Path.Combine(m_adresar, "strany_2.dxf")));

            string vMeritku = Path.Combine(m_adresar, "meritko.dxf");
            // Writes the picture straight to DXF at 600 x 400 with no offset.
            Assert.True(obrazek.KresliObrazekPrimoDoDXF(vMeritku, 600, 400, 0, 0, new Hashtable()));
            // The template's line and the picture's line are the same line, so in one scale their coordinates agree.
            string[] cary = File.ReadAllText(vMeritku).Split(new[] { "\r\nLINE\r\n" }, StringSplitOptions.None).Skip(1)
                .Select(c => c.Substring(c.IndexOf(" 10\r\n")).Split(new[] { "\r\n  0" }, StringSplitOptions.None)[0]).ToArray();
            Assert.Equal(2, cary.Length);
            Assert.Equal(cary[0], cary[1]);
            // A4 landscape fitted to 600 x 400: 400/210 units a millimetre, y below the page's top.
            Assert.Contains(" 11\r\n190.47619048\r\n 21\r\n-304.76190476", cary[1]);
        }
    }

    /// <summary>The outputs of a host that also writes the mapping files (its configurations need a main assembly).</summary>
    public class VystupyHostiteleTests : UlohyKnihovny
    {
        /// <summary>
        /// Mapping-file generation is switched on, graphs are not.
        /// </summary>
        public VystupyHostiteleTests() : base("dxf", "prilohy", "genmapsouboru")
        {
        }

        [Fact]
        public void VystupyCadXlsDxfPrilohyAMapovani()
        {
            // Result paths in folders, with either separator, as configurations made on Windows and here carry them.
            m_editor.CADTyp = CADTyp.e3D_SE;
            m_editor.CestaKnihovnaPriloh = m_adresar;
            // Each source file holds a short distinct text, so each copy can be recognised by its
            // content.
            File.WriteAllText(Path.Combine(m_adresar, "sestava.asm"), "asm");
            File.WriteAllText(Path.Combine(m_adresar, "vykres.dft"), "dft");
            File.WriteAllText(Path.Combine(m_adresar, "navod.pdf"), "pdf");
            HSSFWorkbook wb = new HSSFWorkbook();
            // The cell's &L is expected to read L's value, 250, in the copied table.
            wb.CreateSheet("Rozmery").CreateRow(0).CreateCell(0).SetCellValue("Délka &L mm");
            using (FileStream fs = File.Create(Path.Combine(m_adresar, "tabulka.xls")))
                wb.Write(fs);

            Pridat(m_strom.Koren.Parametry, "L", "250");
            Uzel sestava = NovyUzel(m_strom.Koren, TypUzlu.eSestava, "Sestava");
            UzelSDxf(sestava);
            Chyby chyby = new Chyby();
            // Model and drawing paths use backslashes, the table a forward slash, and the two
            // attachments one of each.
            CadSoubor model = CadSoubor(sestava, "sestava.asm", "modely\\s100.asm", PouzitiCadSouboru.e3Dsestava, TypPracovnihoCadSouboru.eBlok);
            // The model's DELKA is assigned from L, and the table's L from L, on the assembly
            // node.
            Assert.True(model.NovePrirazeni("DELKA", "L", sestava, chyby), Text(chyby));
            CadSoubor(sestava, "vykres.dft", "vykresy\\s100.dft", PouzitiCadSouboru.e2Dvykres, TypPracovnihoCadSouboru.eBlok);
            CadSoubor tabulka = CadSoubor(sestava, "tabulka.xls", "tabulky/s100.xls", PouzitiCadSouboru.eXLSridiciTabulka, TypPracovnihoCadSouboru.eXls);
            Assert.True(tabulka.NovePrirazeni("L", "L", sestava, chyby), Text(chyby));
            foreach (string priloha in new[] { "navody/navod_s100.pdf", "dokumenty\\navod_s100.pdf" })
                sestava.Prilohy.NovyPriloha(CestaNaSouborNastaveni.ePrimo, "navod.pdf", P("\"\""), CestaNaSouborNastaveni.ePrimo, priloha, P("\"\""),
                    P("true"), P("\"Návod\""), TypPrilohy.eDokument, -1);
            m_editor.Aktualizovat(chyby);

            string vystup = Path.Combine(m_adresar, "vystup");
            Directory.CreateDirectory(vystup);
            ArrayList akce = new ArrayList();
            // Every copy call adds to one shared akce list and one Chyby.
            m_editor.Vykopirovat(TypVystupu.eCADsouboryVse, vystup, new Hashtable(), akce, chyby);
            m_editor.Vykopirovat(TypVystupu.eCADsoubory2DvykresySablonyPlatne, vystup, new Hashtable(), akce, chyby);
            m_editor.Vykopirovat(TypVystupu.eXLS, vystup, new Hashtable(), akce, chyby);
            m_editor.VykopirovatDXFDokumenty(TypVystupu.eDXFDokumenty, vystup, new Hashtable(), akce, chyby);
            m_editor.VykopirovatPrilohy(new List<TypPrilohy> { TypPrilohy.eDokument }, false, vystup, akce, chyby);
            Assert.True(m_editor.VytvorMapovaciSoubory(m_editor.ZiskatSeznamPolozekMapovacihoSouboru(chyby), m_editor.ZiskatPolozkuHlavniSestavy(chyby), vystup, akce, chyby), Text(chyby));
            Assert.True(chyby.PocetChyb() == 0, Text(chyby));

            Assert.Equal("asm", File.ReadAllText(Path.Combine(vystup, "modely", "s100.asm")));
            Assert.Equal("dft", File.ReadAllText(Path.Combine(vystup, "vykresy", "s100.dft")));
            // Besides s100.dft, the drawing is also expected under its library name vykres.dft.
            Assert.Equal("dft", File.ReadAllText(Path.Combine(vystup, "vykresy", "vykres.dft")));
            using (FileStream fs = File.OpenRead(Path.Combine(vystup, "tabulky", "s100.xls")))
                Assert.Equal("Délka 250 mm", new HSSFWorkbook(fs).GetSheet("Rozmery").GetRow(0).GetCell(0).StringCellValue);
            Assert.Contains("LINE", File.ReadAllText(Path.Combine(vystup, "dxf", "deska.dxf")));
            Assert.Equal("pdf", File.ReadAllText(Path.Combine(vystup, "navody", "navod_s100.pdf")));
            Assert.Equal("pdf", File.ReadAllText(Path.Combine(vystup, "dokumenty", "navod_s100.pdf")));
            Assert.Contains("s100.asm", File.ReadAllText(Path.Combine(vystup, "hlavni_sestava.txt")));
            Assert.Contains("[s100.asm]", File.ReadAllText(Path.Combine(vystup, "mapping.txt")));
            Assert.Contains("[s100.dft]", File.ReadAllText(Path.Combine(vystup, "mapping.txt")));
            Assert.StartsWith("s100.asm,", File.ReadAllText(Path.Combine(vystup, "seznam_vykresu.txt")));
            string[] hledat = File.ReadAllLines(Path.Combine(vystup, "search.txt"));
            // search.txt lists the models and drawings folders; they are sorted because their
            // order is not checked.
            Assert.Equal(new[] { Path.Combine(vystup, "modely"), Path.Combine(vystup, "vykresy") }, hledat.OrderBy(a => a));
            // 17 is the count of actions all the copy calls and the mapping files add together.
            Assert.Equal(17, akce.Count);

            List<string> soubory = new List<string>();
            // The handler collects the text of every grid cell, then cancels the dialog.
            ObsluhaDialogu(f =>
            {
                foreach (DataGridViewRow r in Vsechny(f).OfType<DataGridView>().First().Rows)
                    foreach (DataGridViewCell c in r.Cells) soubory.Add("" + c.Value);
                f.DialogResult = DialogResult.Cancel;
            });
            // The dialog opened here lists the node's attachments; one of them must name the
            // manual.
            m_editor.VratPrilohy(new ArrayList { sestava.DXFDokumentID }, new ArrayList { TypPrilohy.eDokument }, false);
            Assert.Contains(soubory, t => t.Contains("navod"));
        }
    }
}
