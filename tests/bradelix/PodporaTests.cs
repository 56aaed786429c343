using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using bradelix;
using Xunit;

namespace Tests
{
    /// <summary>
    /// bradelix support classes (issue 9): settings and init file, the vendor service through the
    /// stand-in, and paths under Mono.
    /// </summary>
    public class PodporaTests : IDisposable
    {
        const BindingFlags Skryte = BindingFlags.NonPublic | BindingFlags.Instance;
        static readonly string s_scratch = Path.Combine(Path.GetTempPath(), "brsupport_" + Guid.NewGuid().ToString("N"));

        static PodporaTests()
        {
            // the registry stores are scratch folders already (test.runsettings)
            Directory.CreateDirectory(s_scratch);
        }

        SluzbaDodavatele.Sluzba m_sluzba;

        public void Dispose()
        {
            if (m_sluzba != null)
                m_sluzba.Zastavit();
        }

        /// <summary>
        /// The main window's state that webKomunikace and the panels read, without its constructor.
        /// </summary>
        static frmAplikace Aplikace(string cestaExe)
        {
            frmAplikace app = (frmAplikace)FormatterServices.GetUninitializedObject(typeof(frmAplikace));
            GC.SuppressFinalize(app);
            app.m_prekladac = new evriVan.Slovnik();
            app.m_jazykAplikace = "AJ";
            typeof(frmAplikace).GetField("m_CestaExeSouboru", Skryte).SetValue(app, cestaExe);
            return app;
        }

        [Fact]
        public void Nastaveni_CteUlozeneAInitSouborTamIZpet()
        {
            string hodnota = "", puvodniTlak = "", puvodniJazyk = "";
            Nastaveni.NactiUdaj("jednTlak", ref puvodniTlak);
            Nastaveni.NactiUdaj("jazyk", ref puvodniJazyk);
            Nastaveni.UlozUdaj("jednTlak", "Pa");
            Nastaveni.NactiUdaj("jednTlak", ref hodnota);
            Assert.Equal("Pa", hodnota);

            // -modinstal: each stored value also goes into the init file, one line per key.
            string init = Path.Combine(Path.GetDirectoryName(typeof(Nastaveni).Assembly.Location), "bradelix_init.txt");
            File.Delete(init);
            Nastaveni.bUkladatRegDoInit = true;
            try
            {
                Nastaveni.UlozUdaj("jazyk", "NJ");
                Nastaveni.UlozUdaj("jazyk", "CJ");
            }
            finally
            {
                Nastaveni.bUkladatRegDoInit = false;
            }
            Assert.Equal(new[] { "jazyk\tCJ" }, File.ReadAllLines(init));

            // Normal start: the init file's values go back into the registry, licence values never.
            try
            {
                Nastaveni.UlozUdaj("jazyk", "AJ");
                File.AppendAllText(init, "kod\t636000000000000000\n");
                Nastaveni.NacistInitSoubor();
                Nastaveni.NactiUdaj("jazyk", ref hodnota);
                Assert.Equal("CJ", hodnota);
                string kod = "";
                Nastaveni.NactiUdaj("kod", ref kod);
                Assert.Equal("", kod);
            }
            finally
            {
                File.Delete(init);
                Nastaveni.UlozUdaj("jednTlak", puvodniTlak);
                Nastaveni.UlozUdaj("jazyk", puvodniJazyk);
            }
        }

        [Fact]
        public void KontrolaVerse_VraciJenNovejsiVerzeSluzby()
        {
            m_sluzba = SluzbaVTestu.Spustit("14\tstarsi\n16\tnovejsi\n");
            DataTable verze = new DataTable();

            bool aktualni = new webKomunikace(Aplikace("")).KontrolaNaNoveVerseNaWebu("v015.04.25", ref verze);

            Assert.False(aktualni);
            Assert.Equal(1, verze.Rows.Count);
            Assert.Equal("16", verze.Rows[0]["verz_cislo"]);
            Assert.Equal("novejsi", verze.Rows[0]["verz_popis"]);
        }

        [Fact]
        public void Registrace_OdmitnutaSluzbouDojdeKVolajicimu()
        {
            m_sluzba = SluzbaVTestu.Spustit("");
            string popis;

            bool ok = new webKomunikace(Aplikace("")).ProvedRegistraci("1", "123", "Jan", "Firma", "jan@example.com", false, out popis);

            Assert.False(ok);
            Assert.Equal(SluzbaDodavatele.Sluzba.E_ODMITNUTO, popis);
        }

        [Fact]
        public void CestaObrazkuPodkapitoly_SeNajdePodMonem()
        {
            string exe = Path.Combine(s_scratch, "exe") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(Path.Combine(exe, "Data", "Strom"));
            using (Bitmap obr = new Bitmap(4, 4))
                obr.Save(Path.Combine(exe, "Data", "Strom", "AN.png"), System.Drawing.Imaging.ImageFormat.Png);
            TreeNode kapitola = new TreeNode("DE");
            kapitola.Nodes.Add("AN").Tag = "AN";

            uiStred stred = new uiStred();
            typeof(uiStred).GetField("aplikace", Skryte).SetValue(stred, Aplikace(exe));
            stred.NastavPanelKapitol(kapitola);

            FlowLayoutPanel dlazdice = (FlowLayoutPanel)typeof(uiStred).GetField("flKapitola", Skryte).GetValue(stred);
            PictureBox obrazek = (PictureBox)typeof(uiDlazdiceKapitoly).GetField("pbObrazek", Skryte).GetValue(dlazdice.Controls[0]);
            Assert.NotNull(obrazek.Image);
        }
    }
}
