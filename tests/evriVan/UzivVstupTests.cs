using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using evriVan;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Input rows through a configuration opened by an evriVanEditor made as a host makes it (VytvoritObjekt with the
    /// shipped INI): the placeholder of Parametr, the solver's input rows, evriVanView's replay and save of user inputs,
    /// and rows joined in the host's view (bradelix's uiVCKvzhled1) and changed through their controls' own events.
    /// </summary>
    public class UzivVstupTests : IDisposable
    {
        private const string VzorecDelka = "INPUT(\"Delka\", true, 1, \"\", \"100\", \"mm\", \"100\", \"DELKA\", {\"mm\", \"m\"}, \"mm\")";

        private readonly string m_adresar;
        private readonly string m_exe;
        private readonly Form m_okno = new Form();
        private readonly bradelix.uiVCKvzhled1 m_vzhled = new bradelix.uiVCKvzhled1 { Dock = DockStyle.Fill };

        public UzivVstupTests()
        {
            // Lower case: the tree keeps its folder in lower case.
            m_adresar = Path.Combine(Path.GetTempPath(), "uzivvstup" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_adresar);
            // The library starts only from a folder holding one of its host programs: the test output holds bradelix.exe.
            m_exe = AppDomain.CurrentDomain.BaseDirectory;
            if (!m_exe.EndsWith(Path.DirectorySeparatorChar.ToString())) m_exe += Path.DirectorySeparatorChar;
            m_okno.Controls.Add(m_vzhled);
        }

        public void Dispose()
        {
            m_okno.Dispose();
            try { Directory.Delete(m_adresar, true); } catch { }
        }

        private evriVanEditor Editor()
        {
            Chyby chyby = new Chyby();
            evriVanEditor editor = evriVanEditor.VytvoritObjekt(m_exe, Path.Combine(m_exe, "Data", "INI", "vklCAD.ini"), ref chyby);
            Assert.Empty(chyby.SeznamChyb);
            editor.SlovnikVybranyJazyk = "CZ";
            return editor;
        }

        private evriVanEditor OtevritProjekt(string nazev, string vzorec, string hodnota, string jednotka, string prekladM)
        {
            List<string> radky = new List<string>();
            radky.AddRange(new[] { "[STROM]", "0\teKoren\t0", "[KONEC_STROM]", "[UZEL]", "ID\t0", "NAZEV\tP01", "KOMENTAR\t",
                "PODM_PLATNOSTI_NAZEV\tP_0_koren", "PODM_PLATNOSTI\ttrue", "PODM_PLATNOSTI_KOMENTAR\t", "CADSOUBORY", "KONEC_CADSOUBORY" });
            radky.AddRange(Skupina("eParametr", Parametr(nazev, "eParametr", vzorec, hodnota, jednotka)));
            foreach (string typ in new[] { "eVlastnost", "eVstupniParamVerejny", "eVstupniParamKonstanta" })
                radky.AddRange(Skupina(typ));
            radky.AddRange(Skupina("eVystupniParametr", Parametr(nazev, "eVystupniParametr", nazev, null, null)));
            radky.Add("[KONEC_UZEL]");

            string cesta = Path.Combine(m_adresar, "p01.vck");
            StringBuilder obsah = new StringBuilder();
            foreach (string r in radky)
                obsah.Append(Sifrovani.ZasifrujRetezec(r)).Append("\r\n");
            File.WriteAllText(cesta, obsah.ToString(), Encoding.Unicode);

            evriVanEditor view = Editor();
            if (prekladM != null)
            {
                string slovnik = Path.Combine(m_adresar, "slovnik.txt");
                File.WriteAllText(slovnik, "1\r\nKLIC\tAJ\r\nm\t" + prekladM + "\r\n", Encoding.Unicode);
                ArrayList chybySlovniku;
                Assert.True(view.Slovnik.OtevriSlovnik(slovnik, out chybySlovniku));
                view.SlovnikVybranyJazyk = "AJ";
            }

            Chyby chyby = new Chyby();
            Assert.True(view.OtevritSouborVck(cesta, ref chyby), "project did not open");
            return view;
        }

        private static IEnumerable<string> Skupina(string typ, params string[] parametry)
        {
            List<string> r = new List<string> { "[SKUPINA_PAR]", "TYP_SKUPINY\t" + typ, "[PARAMETRY]" };
            r.AddRange(parametry);
            r.AddRange(new[] { "[KONEC_PARAMETRY]", "[KONEC_SKUPINA_PAR]" });
            return r;
        }

        private static string[] Parametr(string nazev, string typ, string vzorec, string hodnota, string jednotka)
        {
            List<string> r = new List<string> { "[PARAMETR]", "NAZEV\t" + nazev, "TYP\t" + typ, "VZOREC\t" + vzorec,
                "JE_KONSTANTA\t0", "JE_VEREJNY\t0", "KOMENTAR\t" };
            if (hodnota != null)
                r.AddRange(new[] { "UV_TYP\tINPUT", "UV_HODNOTA\t" + hodnota, "UV_JEDNOTKA\t" + jednotka });
            r.Add("[KONEC_PARAMETR]");
            return r.ToArray();
        }

        private static uiUzivVstup Radek(evriVanView view)
        {
            List<uiUzivVstup> radky = view.UzivVstupZiskatEditovaci();
            Assert.Single(radky);
            return radky[0];
        }

        private static double Vystup(evriVanView view)
        {
            return Global.ToDouble(view.VratVystupniParametr("DELKA").Vysledek);
        }

        /// <summary>
        /// The rows of the open configuration in the input panel of bradelix's uiVCKvzhled1, shown in a window,
        /// as its NastavVck puts them there; the row of the parameter named.
        /// </summary>
        private uiUzivVstup VlozitDoPanelu(evriVanView view, string nazev)
        {
            m_okno.Show();
            uiUzivVstupPanel panel = Prvek<uiUzivVstupPanel>(m_vzhled, "uiVstupy");
            panel.NastavitKontrolky(view.UzivVstupZiskatEditovaci());
            Application.DoEvents();
            return panel.VratAktualniSeznamVstupu().Find(uv => uv.Parametr.Nazev == nazev);
        }

        private static T Prvek<T>(Control kde, string nazev) where T : Control
        {
            return (T)kde.Controls.Find(nazev, true)[0];
        }

        [Fact]
        public void UlozenaHodnotaAJednotkaProjdouZastupcemDoRadku()
        {
            evriVanEditor view = OtevritProjekt("DELKA", VzorecDelka, "2.5", "m", null);

            uiUzivVstup radek = Radek(view);
            Assert.IsType<uiUzivVstupInput>(radek);
            Assert.Equal("m", radek.PosledniNastavenaJednotka);
            Assert.Equal(2.5, Global.ToDouble(radek.VratHodnotuProUlozeniDoSouboru()));
            // The formula gets the value in the default unit.
            Assert.Equal(2500, Vystup(view));
        }

        [Fact]
        public void ZmenaHodnotyVyvolaUdalostJednou()
        {
            evriVanEditor view = OtevritProjekt("DELKA", VzorecDelka, "2.5", "m", null);
            uiUzivVstup radek = Radek(view);
            int pocet = 0;
            radek.ZmenaHodnotyEvent += (uv, chyby) => { Assert.Same(radek, uv); pocet++; };

            ArrayList data = new ArrayList { radek.Strom.NazevStromu(false) + "\tDELKA\t3\tm" };
            Assert.True(view.UzivVstupNacistHodnotyZRetezce(data, new Chyby()));

            Assert.Equal(1, pocet);
            Assert.Equal(3000, Vystup(view));
        }

        [Fact]
        public void KomboJednotekVratiKlicPrelozeneJednotky()
        {
            evriVanEditor view = OtevritProjekt("DELKA", VzorecDelka, null, null, "metre");
            uiUzivVstup radek = Radek(view);
            Assert.Equal("mm", radek.PosledniNastavenaJednotka);

            // The replay selects "metre" in the unit combo; the row must read it back as "m".
            string strom = radek.Strom.NazevStromu(false);
            Assert.True(view.UzivVstupNacistHodnotyZRetezce(new ArrayList { strom + "\tDELKA\t0.4\tm" }, new Chyby()));

            Assert.Equal("m", radek.PosledniNastavenaJednotka);
            Assert.Equal(400, Vystup(view));
            ArrayList ulozeno = view.UzivVstupUlozitHodnotyDoRetezce();
            Assert.Equal(strom + "\tDELKA\t0.4\tm", (string)ulozeno[0]);
        }

        [Fact]
        public void SeznamVJineJednotceVraciHodnotuVJednotceSeznamu()
        {
            // The items are in mm and shown in m: picking the shown 1 gives 1000 mm.
            const string vzorec = "SEZNAM(\"Delka\", true, 1, \"\", \"{0}\", \"mm\", {{\"1000\", \"2000\"}}, \"1000\", \"DELKA\", {{\"mm\", \"m\"}}, \"{1}\")";
            evriVanEditor view = OtevritProjekt("DELKA", string.Format(vzorec, "1000", "m"), null, null, null);
            VlozitDoPanelu(view, "DELKA");
            Assert.Equal(1000, Vystup(view));

            // The default is not in the list, so nothing is selected; the user switches the unit.
            uiUzivVstup radek = VlozitDoPanelu(OtevritProjekt("DELKA", string.Format(vzorec, "3000", "mm"), null, null, null), "DELKA");
            ComboBox jednotky = Prvek<ComboBox>(radek, "cmbJedn");
            jednotky.SelectedIndex = jednotky.Items.IndexOf("m");
            Assert.Equal("m", radek.PosledniNastavenaJednotka);

            // 2000 mm picked, then shown in m: a recalculation keeps 2 m selected.
            radek = VlozitDoPanelu(OtevritProjekt("DELKA", string.Format(vzorec, "1000", "mm"), null, null, null), "DELKA");
            Prvek<ComboBox>(radek, "cmbHodnoty").SelectedIndex = 1;
            jednotky = Prvek<ComboBox>(radek, "cmbJedn");
            jednotky.SelectedIndex = jednotky.Items.IndexOf("m");
            radek.Strom.CadView.Aktualizovat(new Chyby(), true);
            Assert.Equal("2", Prvek<ComboBox>(radek, "cmbHodnoty").Text);
            Assert.Equal(2000, Global.ToDouble(radek.Parametr.Vysledek));
        }

        [Fact]
        public void SeznamSeZatrzenimVJineJednotce()
        {
            const string vzorec = "SEZNAMCH(\"Delka\", true, 1, \"\", \"{0}\", \"mm\", {{\"1000\", \"2000\"}}, \"\", \"1000\", \"DELKA\", {{\"mm\", \"m\"}}, \"mm\")";
            // The default is not in the list, so nothing is selected; the user switches the unit.
            uiUzivVstup radek = VlozitDoPanelu(OtevritProjekt("DELKA", string.Format(vzorec, "3000"), null, null, null), "DELKA");
            ComboBox jednotky = Prvek<ComboBox>(radek, "cmbJedn");
            jednotky.SelectedIndex = jednotky.Items.IndexOf("m");
            Assert.Equal("m", radek.PosledniNastavenaJednotka);

            evriVanEditor view = OtevritProjekt("DELKA", string.Format(vzorec, "1000"), null, null, null);
            radek = VlozitDoPanelu(view, "DELKA");
            ComboBox hodnoty = Prvek<ComboBox>(radek, "cmbHodnoty");
            hodnoty.SelectedIndex = 1;
            Assert.Equal(2000, Vystup(view));

            // Shown in m, the picked 2000 mm stays selected through a recalculation.
            jednotky = Prvek<ComboBox>(radek, "cmbJedn");
            jednotky.SelectedIndex = jednotky.Items.IndexOf("m");
            view.Aktualizovat(new Chyby(), true);
            Assert.Equal("2", hodnoty.Text);
            Assert.Equal(2000, Vystup(view));

            // Unchecked, the row gives its unchecked marker, not a number.
            Prvek<CheckBox>(radek, "cbAktivni").Checked = false;
            Assert.Equal(uiUzivVstupSeznamCheckbox.UNCHECKED, view.VratVystupniParametr("DELKA").Vysledek);
        }

        [Fact]
        public void TabulkaBezFormatuSloupcuVybiraBunku()
        {
            // Ten arguments: no "pouze pro info", no column formats.
            evriVanEditor view = OtevritProjekt("BUNKA", "TABULKA(\"Tabulka\", true, 1, \"\", 1, {\"A\", \"B\"}, {\"X\", \"Y\"}, {{0, 0}, {0, 0}}, 0, "
                + "{{\"T1\", \"\", {{\"a1\", \"b1\"}, {\"a2\", \"b2\"}}}})", null, null, null);
            uiUzivVstup radek = VlozitDoPanelu(view, "BUNKA");
            Assert.False(radek.Parametr.NespoctenChyba);

            // The user picks column B of row Y (grid column 0 holds the row captions); the value is {column, row}.
            DataGridView mrizka = Prvek<DataGridView>(radek, "dgvData");
            mrizka.CurrentCell = mrizka.Rows[1].Cells[2];

            Assert.Equal(new object[] { 1.0, 1.0 }, (object[])radek.Parametr.Vysledek);
        }

        [Fact]
        public void KrokVJineJednotceDrziHodnotuNaMrizce()
        {
            // P01's flow row: 100 to 5000 m3/h, step 10 m3/h; shown in l/s the step is 2.77778 l/s.
            evriVanEditor view = Editor();
            Chyby chyby = new Chyby();
            Assert.True(view.OtevritSouborVck(Path.Combine(m_exe, "Data", "Komponenty", "P01", "p01.vck"), ref chyby));
            uiUzivVstup radek = VlozitDoPanelu(view, "PRUTOK");
            ComboBox jednotky = Prvek<ComboBox>(radek, "cmbJedn");
            NumericUpDown hodnota = Prvek<NumericUpDown>(radek, "nudHodnota");

            jednotky.SelectedIndex = jednotky.Items.IndexOf("ls");
            hodnota.Value = 100;

            // 100 l/s is 360 m3/h, 36 steps.
            Assert.Equal(100m, hodnota.Value);
            Assert.Equal(360, Global.ToDouble(radek.Parametr.Vysledek), 6);
        }

        [Fact]
        public void KrokPriNacteniSrovnaZobrazenouIUlozenouHodnotu()
        {
            // The stored 23 lies off the step grid of 10: the field, the result and the saved line all take 20.
            evriVanEditor view = OtevritProjekt("DELKA", "MMINPUT(\"Delka\", true, 1, \"\", 50, \"\", 0, 100, 10)", "23", "", null);
            uiUzivVstup radek = VlozitDoPanelu(view, "DELKA");
            Assert.Equal(20m, Prvek<NumericUpDown>(radek, "nudHodnota").Value);
            Assert.Equal(20, Vystup(view));
            Assert.StartsWith(radek.Strom.NazevStromu(false) + "\tDELKA\t20\t", (string)view.UzivVstupUlozitHodnotyDoRetezce()[0]);
        }

        [Fact]
        public void RozbalovaciSeznamUlozeniAPrehraniDrziVybranouHodnotu()
        {
            string vzorec = "ROZBSEZNAM(\"Varianta\", true, 1, \"\", \"V2\", {\"S1\", \"V1\", \"V2\"}, {\"0\", \"1\", \"1\"}, 1, "
                + "{{\"Sekce\", \"Varianta 1\", \"Varianta 2\"}})";
            evriVanEditor view = OtevritProjekt("VARIANTA", vzorec, null, null, null);
            uiUzivVstup radek = VlozitDoPanelu(view, "VARIANTA");
            string strom = radek.Strom.NazevStromu(false);
            // Shown in the panel, the grid keeps the row of the default V2 selected.
            Assert.Equal(strom + "\tVARIANTA\tV2\t", (string)view.UzivVstupUlozitHodnotyDoRetezce()[0]);

            // The user clicks the row of V1.
            DataGridView mrizka = Prvek<DataGridView>(radek, "dgvData");
            mrizka.Rows[1].Selected = true;
            typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(mrizka, new object[] { new DataGridViewCellEventArgs(0, 1) });
            Assert.Equal("V1", view.VratVystupniParametr("VARIANTA").Vysledek);

            ArrayList ulozeno = view.UzivVstupUlozitHodnotyDoRetezce();
            Assert.Equal(strom + "\tVARIANTA\tV1\t", (string)ulozeno[0]);

            // Replayed into the configuration opened again, as uiVck replays a part.
            Chyby chyby = new Chyby();
            Assert.True(view.OtevritSouborVck(Path.Combine(m_adresar, "p01.vck"), ref chyby));
            VlozitDoPanelu(view, "VARIANTA");
            Assert.True(view.UzivVstupNacistHodnotyZRetezce(ulozeno, chyby));
            Assert.Equal("V1", view.VratVystupniParametr("VARIANTA").Vysledek);
        }

        [Fact]
        public void RozbalovaciSeznamTlacitkoNapovedyUkazeNahled()
        {
            // The row names a preview beside the configuration; help is set to the rows' buttons.
            using (System.Drawing.Bitmap obrazek = new System.Drawing.Bitmap(4, 4))
                obrazek.Save(Path.Combine(m_adresar, "nahled.png"));
            evriVanEditor view = OtevritProjekt("VARIANTA", "ROZBSEZNAM(\"Varianta\", true, 1, \"nahled.png\", \"V1\", {\"V1\"}, {\"1\"}, 1, {{\"Varianta 1\"}})", null, null, null);
            view.UzivatelskeVstupyZpusobNapovedy = UzivatelskeVstupyZpusobNapovedy.eInformacniTlacitkoPrimo;
            view.Aktualizovat(new Chyby(), true);
            uiUzivVstup radek = VlozitDoPanelu(view, "VARIANTA");

            Prvek<Button>(radek, "btnNapoveda").PerformClick();
            Assert.NotNull(Prvek<PictureBox>(m_vzhled, "pbNahled").Image);
        }
    }
}
