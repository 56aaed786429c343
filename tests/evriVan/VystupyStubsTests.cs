/*
 * Builds a small .xls workbook with NPOI, with named cells, a cell comment and a formula, then
 * opens it through jsXlsVypocet and checks that the names pick out the author, the input cells and
 * the output cells. It also checks that a value written to an input reaches an output through the
 * sheet's formula. Each test instance gets its own temp folder, created in the constructor and
 * deleted with everything in it in Dispose.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using evriVan;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace Tests
{
    public class VystupyStubsTests : IDisposable
    {
        private readonly string m_adresar = Path.Combine(Path.GetTempPath(), "vystupy_" + Guid.NewGuid().ToString("N"));

        public VystupyStubsTests()
        {
            Directory.CreateDirectory(m_adresar);
        }

        public void Dispose()
        {
            Directory.Delete(m_adresar, true);
        }

        [Fact]
        public void VypocetniSesitCteVstupyAVystupyPodleNazvu()
        {
            string cesta = Path.Combine(m_adresar, "vypocet.xls");
            HSSFWorkbook wb = new HSSFWorkbook();
            ISheet list = wb.CreateSheet("Vypocet");
            ICell vstup = list.CreateRow(0).CreateCell(1);
            vstup.SetCellValue(2.0);
            // The comment attached to B1 is the text the test later expects to find in the input
            // cell's PopisBunky.
            IComment komentar = list.CreateDrawingPatriarch().CreateCellComment(new HSSFClientAnchor(0, 0, 0, 0, 2, 0, 4, 3));
            komentar.String = new HSSFRichTextString("Šířka");
            vstup.CellComment = komentar;
            list.CreateRow(1).CreateCell(1).SetCellFormula("B1*3");
            list.CreateRow(2).CreateCell(1).SetCellValue("Jan");
            // in_x points at B3 in lower case, and the key assertion below expects it not to
            // become an input, so only the upper-case IN_SIRKA is treated as one.
            string[,] nazvy = { { "IN_SIRKA", "Vypocet!$B$1" }, { "OUT_PLOCHA", "Vypocet!$B$2" }, { "AUTOR", "Vypocet!$B$3" }, { "in_x", "Vypocet!$B$3" } };
            for (int i = 0; i < nazvy.GetLength(0); i++)
            {
                IName n = wb.CreateName();
                n.NameName = nazvy[i, 0];
                n.RefersToFormula = nazvy[i, 1];
            }
            using (FileStream fs = File.Create(cesta))
                wb.Write(fs);

            jsXlsVypocet vypocet = new jsXlsVypocet(cesta);
            Assert.True(vypocet.Otevri(new Microsoft.Office.Interop.Excel.ApplicationClass()));
            Assert.Equal("Jan", vypocet.Autor);
            Assert.Equal(new[] { "IN_SIRKA" }, vypocet.VstupniBunky.Keys.Cast<string>());
            jsBunka sirka = (jsBunka)vypocet.VstupniBunky["IN_SIRKA"];
            Assert.Contains("Šířka", sirka.PopisBunky);

            Hashtable hodnoty = new Hashtable();
            hodnoty.Add("IN_SIRKA", "5");
            string chyby = "";
            Assert.True(vypocet.DosaditVstup(hodnoty, ref chyby));
            jsBunka plocha = (jsBunka)vypocet.VystupniBunky["OUT_PLOCHA"];
            plocha.ZiskatHodnotuBunkyZDokumentu();
            // B2 holds B1*3, so once IN_SIRKA is set to 5 the output reads 5 × 3 = 15 and comes
            // back as the string "15".
            Assert.Equal("15", plocha.NovaHodnota);
            vypocet.Zavri();
        }
    }
}
