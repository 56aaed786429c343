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

        // Pohled s knihovnou externích výpočtů (konstruktor je chráněný).
        private class Pohled : evriVanView
        {
        }

        private static IWorkbook Precti(string cesta)
        {
            using (FileStream fs = File.OpenRead(cesta))
                return WorkbookFactory.Create(fs);
        }

        [Fact]
        public void RidiciTabulkaSeVyplniAUloziJakoKopie()
        {
            string sablona = Path.Combine(m_adresar, "sablona.xls");
            string kopie = Path.Combine(m_adresar, "vystup.xls");
            HSSFWorkbook wb = new HSSFWorkbook();
            ISheet list = wb.CreateSheet("Rozmery");
            list.CreateRow(0).CreateCell(0).SetCellValue("Délka: &L mm");
            list.GetRow(0).CreateCell(1).SetCellValue("&D");
            list.CreateRow(1).CreateCell(0).SetCellValue("&NEZADANO");
            list.GetRow(1).CreateCell(1).SetCellValue(3.0);
            using (FileStream fs = File.Create(sablona))
                wb.Write(fs);

            Microsoft.Office.Interop.Excel.Application excel = new Microsoft.Office.Interop.Excel.ApplicationClass();
            excel.UseSystemSeparators = false;
            excel.DecimalSeparator = ",";
            jsXls xls = new jsXls(sablona);
            Assert.True(xls.Otevri(excel, ""));
            Assert.Equal(3, xls.m_mapaPromennych.Count);

            Hashtable hodnoty = new Hashtable();
            hodnoty.Add("L", "250");
            hodnoty.Add("D", "12.5");
            string chyby = "";
            Assert.True(xls.Zkonkretizuj(hodnoty, ref chyby));
            Assert.Equal("", chyby);
            Assert.True(new jsXlsSablony().UlozJako(xls, kopie));
            xls.Zavri();

            ISheet vysledek = Precti(kopie).GetSheet("Rozmery");
            Assert.Equal("Délka: 250 mm", vysledek.GetRow(0).GetCell(0).StringCellValue);
            Assert.Equal(12.5, vysledek.GetRow(0).GetCell(1).NumericCellValue);
            Assert.Equal("&NEZADANO", vysledek.GetRow(1).GetCell(0).StringCellValue);
            Assert.Equal(3.0, vysledek.GetRow(1).GetCell(1).NumericCellValue);
            // Šablona zůstává nezměněná.
            Assert.Equal("&D", Precti(sablona).GetSheet("Rozmery").GetRow(0).GetCell(1).StringCellValue);
        }

        [Fact]
        public void VypocetniSesitCteVstupyAVystupyPodleNazvu()
        {
            string cesta = Path.Combine(m_adresar, "vypocet.xls");
            HSSFWorkbook wb = new HSSFWorkbook();
            ISheet list = wb.CreateSheet("Vypocet");
            ICell vstup = list.CreateRow(0).CreateCell(1);
            vstup.SetCellValue(2.0);
            IComment komentar = list.CreateDrawingPatriarch().CreateCellComment(new HSSFClientAnchor(0, 0, 0, 0, 2, 0, 4, 3));
            komentar.String = new HSSFRichTextString("Šířka");
            vstup.CellComment = komentar;
            list.CreateRow(1).CreateCell(1).SetCellFormula("B1*3");
            list.CreateRow(2).CreateCell(1).SetCellValue("Jan");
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
            Assert.Equal("15", plocha.NovaHodnota);
            vypocet.Zavri();
        }

        [Fact]
        public void ExterniFunkceZDllSeNajdeASpusti()
        {
            string knihovna = Path.Combine(m_adresar, "knihovna");
            Directory.CreateDirectory(knihovna);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ExterniVypocetVzor.dll"), Path.Combine(knihovna, "vzor.dll"));
            Pohled pohled = new Pohled();
            pohled.CestaExterniVypoctyKnihovna = knihovna;
            ExterniVypocet vypocet = new ExterniVypocet();
            vypocet.Nazev = "Plocha";
            vypocet.Cesta = "vzor.dll";
            vypocet.JmenoFunkce = "PLOCHA";
            vypocet.ExterniVypocetTyp = ExterniVypocetTyp.eDLL;

            ExterniVypocetFunkce funkce = vypocet.NajitFunkci(pohled, "PLOCHA");
            Assert.Equal("ExterniVypocetVzor.Vypocty.Plocha", funkce.plnyNazev);
            Assert.Equal("test", funkce.autor);
            Assert.Equal(new[] { "A", "B" }, funkce.m_parametry.ConvertAll(p => p.nazev).ToArray());
            Assert.True(funkce.m_navratoveHodnoty.ContainsKey("S"));

            Assert.Equal(10.0, vypocet.SpustitFunkci(pohled, new object[] { "2,5", 4 }));
            Assert.Throws<ApplicationException>(() => vypocet.SpustitFunkci(pohled, new object[] { 1.0 }));

            vypocet.JmenoFunkce = "OBVOD";
            Assert.Null(vypocet.NajitFunkci(pohled, "OBVOD"));
        }
    }
}
