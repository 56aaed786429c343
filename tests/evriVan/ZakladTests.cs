/*
 * Checks basic library pieces: malformed encrypted text decrypts to null, schematic geometry
 * survives a save and reload, an arc converted to DXF reports its end point, an unknown drawing
 * format name loads as A0, text alignment is written as DXF group 72, and an occurrence's
 * description follows its type. The save test pipes VratInfoProUlozeni through Rozsifrovat, so the
 * plain lines it checks are the same ones NacistZeSouboru reads back. P and Bod build the
 * parameters and points that the entity constructors take.
 */
using System;
using System.Collections;
using System.Linq;
using evriVan;
using Xunit;

namespace Tests
{
    public class ZakladTests
    {
        [Fact]
        public void PoskozenaSifraDaNull()
        {
            // Each malformed input is checked on its own, and an exception instead of null fails
            // the test.
            Assert.Null(Sifrovani.RozsifrujRetezec("abc"));
            Assert.Null(Sifrovani.RozsifrujRetezec("zz11"));
        }

        /// <summary>
        /// Splits saved text on CRLF, dropping empty entries so a trailing CRLF adds no blank line,
        /// and decrypts each line into the plain form that NacistZeSouboru reads and the Contains
        /// checks search.
        /// </summary>
        static ArrayList Rozsifrovat(string ulozeno)
        {
            ArrayList radky = new ArrayList();
            foreach (string r in ulozeno.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
                radky.Add(Sifrovani.RozsifrujRetezec(r));
            return radky;
        }

        /// <summary>
        /// An unnamed eParametr holding just a formula, used for entity values such as layer
        /// "\"0\"" or text "\"A\"".
        /// </summary>
        static Parametr P(string vzorec)
        {
            return new Parametr(TypParametru.eParametr, "", vzorec);
        }

        // Formát výkresu, druh entity a zarovnání textu se ukládají jménem a čtou zpět.
        [Fact]
        public void GeometrieSchematuSeUlozenimJmenemNacteZpet()
        {
            SchemataGeometrieEntity geometrie = new SchemataGeometrieEntity(null);
            geometrie.FormatVykresuKresleni = FormatVykresu.A4x3;
            geometrie.SeznamEntit.Add(new EntitaCara(EntitaBod.BodKartez("1", "2"), EntitaBod.BodKartez("3", "4"),
                Parametr.VytvorPlatnouPodminkuPlatnosti(), P("\"0\""), "", ""));
            geometrie.SeznamEntit.Add(new EntitaText(EntitaBod.BodKartez("0", "0"), P("\"A\""), P("10"), P("2.5"), P("0"),
                PosicePocatkuTextu.eMezi, false, false, false, Parametr.VytvorPlatnouPodminkuPlatnosti(), P("\"0\""), ""));

            ArrayList radky = Rozsifrovat(geometrie.VratInfoProUlozeni());
            // The drawing format and entity type are stored by enum name, not by number.
            Assert.Contains("FORMATVYKRESUKRESLENI\tA4x3", radky.Cast<string>());
            Assert.Contains("TYP\teCara", radky.Cast<string>());

            SchemataGeometrieEntity nactena = new SchemataGeometrieEntity(null);
            nactena.NacistZeSouboru(radky);
            Assert.Equal(FormatVykresu.A4x3, nactena.FormatVykresuKresleni);
            Assert.Equal(2, nactena.SeznamEntit.Count);
            Assert.IsType<EntitaCara>(nactena.SeznamEntit[0]);
            Assert.Equal(TypEntity.eCara, nactena.SeznamEntit[0].TypEntity);
            EntitaText text = Assert.IsType<EntitaText>(nactena.SeznamEntit[1]);
            Assert.Equal(PosicePocatkuTextu.eMezi, text.PozicePocatkuTextu);
        }

        /// <summary>
        /// Writes Vysledek directly, so the conversion uses these numbers instead of results of the
        /// "0" formulas; bRelativne makes the point an offset from another point.
        /// </summary>
        static EntitaBod Bod(double x, double y, bool relativne)
        {
            EntitaBod b = EntitaBod.BodKartez("0", "0");
            b.X.Vysledek = x;
            b.Y.Vysledek = y;
            b.bRelativne = relativne;
            return b;
        }

        // Oblouk se středem (10, 0), počátkem a koncem vůči středu: další relativní entita navazuje od konce (10, 5).
        [Fact]
        public void ObloukRelativniKonecNavazujeOdStredu()
        {
            EntitaOblouk oblouk = new EntitaOblouk(Bod(10, 0, false), Bod(5, 0, true), Bod(0, 5, true), ObloukOrientaceUhlu.eCCW,
                Parametr.VytvorPlatnouPodminkuPlatnosti(), P("\"0\""), "", "");
            // bod0 is passed by ref and receives the arc's end point: centre (10, 0) plus the
            // relative end (0, 5) gives (10, 5).
            BodXY bod0 = new BodXY(0, 0);
            oblouk.KonvertovatDoObjektuDxf(new System.Drawing.Drawing2D.Matrix(), 1f, ref bod0);
            Assert.Equal(10, bod0.X, 6);
            Assert.Equal(5, bod0.Y, 6);

            // Počátek a úhel 90° po směru hodin: oblouk z -90° do 0°, konec pod středem.
            oblouk = new EntitaOblouk(Bod(10, 0, false), Bod(5, 0, true), P("90"), ObloukOrientaceUhlu.eCW,
                Parametr.VytvorPlatnouPodminkuPlatnosti(), P("\"0\""), "", "");
            // As in Bod, the result is set directly rather than evaluated from the "90" formula.
            oblouk.UhelOblouku.Vysledek = 90;
            bod0 = new BodXY(0, 0);
            // The start offset (5, 0) lies at 0°, and turning 90° clockwise reaches -90°. The DXF
            // arc therefore runs from -90° to 0°, and the end (10, 0) + 5·(cos -90°, sin -90°) =
            // (10, -5) lands in bod0.
            jsEntArc dxf = (jsEntArc)oblouk.KonvertovatDoObjektuDxf(new System.Drawing.Drawing2D.Matrix(), 1f, ref bod0);
            Assert.Equal(-90, dxf.m_startAngle, 6);
            Assert.Equal(0, dxf.m_endAngle, 6);
            Assert.Equal(10, bod0.X, 6);
            Assert.Equal(-5, bod0.Y, 6);
        }

        // Neznámé jméno formátu dá hodnotu 0, tedy A0 (záložní formát).
        [Fact]
        public void NeznamyFormatVykresuJeA0()
        {
            SchemataGeometrieEntity geometrie = new SchemataGeometrieEntity(null);
            geometrie.FormatVykresuKresleni = FormatVykresu.A3;
            // A3 is set first, so reading A0 shows the load overwrote it. The line is given in
            // plain text, as NacistZeSouboru receives it.
            geometrie.NacistZeSouboru(new ArrayList { "FORMATVYKRESUKRESLENI\tB5" });
            Assert.Equal(FormatVykresu.A0, geometrie.FormatVykresuKresleni);
        }

        // Zarovnání textu se zapisuje číselně jako DXF kód 72; jen nenulové přidá bod 11/21/31.
        [Theory]
        [InlineData(PosicePocatkuTextu.eVlevo, "0", false)]
        [InlineData(PosicePocatkuTextu.eMezi, "5", true)]
        public void ZarovnaniTextuJeDxfKod72(PosicePocatkuTextu posice, string kod, bool bodZarovnani)
        {
            jsEntText text = new jsEntText(1, 0, 10, 20, 2.5, 0, posice, "ABC", "0", false, false, false);
            string dxf = text.MakeDxfString("1A", new Hashtable());
            // A CRLF is appended so the pattern still matches if group 72 is the last pair in the
            // string.
            Assert.Contains("\r\n 72\r\n" + kod + "\r\n", dxf + "\r\n");
            // Only the non-zero alignment (eMezi, 5) adds the alignment point group 11.
            Assert.Equal(bodZarovnani, dxf.Contains("\r\n 11\r\n"));
        }

        // Záznamy definic vznikají jako eDefiniceParametru a hledání je má popsat jako definici.
        [Fact]
        public void DefiniceParametruSePopiseJakoDefinice()
        {
            Vyskyt v = new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfVypoctyParametry), TypVyskytu.eDefiniceParametru, P("1"));
            Assert.Equal("Definice", v.VratPopis());
            // Built from only a place and a string with no TypVyskytu, the occurrence describes
            // itself as unknown.
            Assert.Equal("Neznámý", new Vyskyt(new MistoUdalosti(MistoAplikace.eStrom), "x").VratPopis());
        }
    }
}
