/*
 * Drives the installer's code directly: it installs the built bradelix.zip into a fresh temp
 * folder and checks the files, the .mns association and the language stored machine-wide. It then
 * uninstalls with and without a user file left behind, checks the form's language list and its
 * retranslation, and loads translation dictionaries from text. The tests write the machine-wide
 * "jazyk" value, so each instance reads it in the constructor and writes it back in Dispose. A
 * static constructor hooks the setup program's resolver before any test runs.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SetupBradelix;
using SetupBradelix.Properties;
using Xunit;

namespace Tests
{
    public class SetupTests : IDisposable
    {
        // the installer's "jazyk" in HKLM is the main program's fallback: each test puts it back
        readonly string m_jazykLM = "";

        public SetupTests()
        {
            Nastaveni.NactiUdajLM("jazyk", ref m_jazykLM);
        }

        public void Dispose()
        {
            Nastaveni.UlozUdajLM("jazyk", m_jazykLM);
        }

        static SetupTests()
        {
            // SharpZipLib is not copied beside the exe: the setup's own resolver serves it from the resource.
            MethodInfo resolver = typeof(Program).GetMethod("CurrentDomain_AssemblyResolve", BindingFlags.NonPublic | BindingFlags.Static);
            // The private method is found by name through reflection, so renaming it makes
            // GetMethod return null, the delegate creation throw, and the whole class fail to
            // initialise.
            AppDomain.CurrentDomain.AssemblyResolve += (ResolveEventHandler)Delegate.CreateDelegate(typeof(ResolveEventHandler), resolver);
        }

        // Installs bradelix.zip as the installer's build makes it (beside SetupBradelix.exe) into a new folder.
        private static string Nainstaluj(string jazyk)
        {
            DirectoryInfo vystup = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Climbs four levels from the test output folder and reuses its last two folder names,
            // so output R\a\bin\Debug\x gives R\003_SetupBradelix\bin\Debug\x\bradelix.zip, and
            // the setup project must already be built in the same configuration.
            string archiv = Path.Combine(vystup.Parent.Parent.Parent.Parent.FullName, "003_SetupBradelix", "bin", vystup.Parent.Name, vystup.Name, "bradelix.zip");
            string adresar = Path.Combine(Path.GetTempPath(), "setuptests_" + Guid.NewGuid().ToString("N"), "Bradelix");
            frmAplikace.Instaluj(archiv, adresar, jazyk);
            return adresar;
        }

        [Fact]
        public void Instalace_RozbaliArchivAsociujeMnsAUloziJazyk()
        {
            string adresar = Nainstaluj("NJ");

            Assert.True(File.Exists(Path.Combine(adresar, "bradelix.exe")));
            Assert.True(File.Exists(Path.Combine(adresar, "Data", "Slovnik", "slovnikApp.txt")));
            Assert.True(File.Exists(Path.Combine(adresar, "Uninstall.exe")));
            Assert.True(Global.OveritAsociaciPripony(".mns"));
            string jazyk = null;
            Assert.True(Nastaveni.NactiUdajLM("jazyk", ref jazyk));
            Assert.Equal("NJ", jazyk);
        }

        /// <summary>
        /// Uninstall removes what the archive installed and the user's settings; the folder goes only when nothing of the
        /// user's own is left in it.
        /// </summary>
        [Fact]
        public void Odinstalace_SmazeProgramNastaveniASlozkuKromeSouboruUzivatele()
        {
            string adresar = Nainstaluj("CJ");
            // A per-user setting is written first so that uninstall has a user key to remove.
            Nastaveni.UlozUdaj("jazyk", "CJ");
            frmAplikace.Odinstaluj(adresar);
            Assert.False(Directory.Exists(adresar));
            Assert.Null(Microsoft.Win32.Registry.CurrentUser.OpenSubKey(Nastaveni.c_Klic));

            adresar = Nainstaluj("CJ");
            // A file the archive never contained stands for the user's own work, and after
            // uninstall it must be the only entry left.
            File.WriteAllText(Path.Combine(adresar, "projekt.mns"), "uzivatel");
            frmAplikace.Odinstaluj(adresar);
            Assert.Equal(new[] { "projekt.mns" }, Directory.GetFileSystemEntries(adresar).Select(Path.GetFileName));
        }

        [Fact]
        public void Formular_JazykyVPoradiZahlaviAPrekladPriZmene()
        {
            // With the machine-wide language set to FJ, the form should open in French, with the
            // list in dictionary header order.
            Nastaveni.UlozUdajLM("jazyk", "FJ");
            using (frmAplikace frm = new frmAplikace())
            {
                ComboBox cmb = (ComboBox)frm.Controls["cmbJazyk"];
                string zkratky = "";
                foreach (CmbItemJazyk polozka in cmb.Items)
                    zkratky += polozka.Zkratka + " ";
                Assert.Equal("CJ AJ NJ FJ ", zkratky);
                Assert.Equal("Français", cmb.Text);
                Assert.Equal("Annuler", frm.Controls["btnZrusit"].Text);

                // Index 0 is CJ, so the caption and controls are translated again into Czech.
                cmb.SelectedIndex = 0;
                Assert.Equal("Bradelix KISS®™ - instalace", frm.Text);
                Assert.Equal("Zrušit", frm.Controls["btnZrusit"].Text);
                Assert.Equal("Verze v015.04.25 (2025-04-28)", frm.Controls["lblVerze"].Text);
            }
        }

        [Fact]
        public void Slovnik_ZdrojSeNactePouzeSCrLf()
        {
            ArrayList chyby;
            Slovnik slovnik = new Slovnik();
            Assert.True(slovnik.OtevriSlovnik(Resources.slovnikApp, out chyby));
            Assert.Empty(chyby);

            // The same text with bare LF line ends must be rejected, with the first error naming
            // the second line.
            Assert.False(slovnik.OtevriSlovnik(Resources.slovnikApp.Replace("\r\n", "\n"), out chyby));
            Assert.Contains("druhém řádku", (string)chyby[0]);
        }

        [Fact]
        public void Slovnik_KratkyRadekPreskociAKlicZustaneBezPrekladu()
        {
            ArrayList chyby;
            Slovnik slovnik = new Slovnik();
            // The leading 4 matches the four language columns after the key. The ** row is skipped
            // without an error, while the fourth line has two parts instead of five, so it is
            // reported by its 1-based number and dropped, and its key then translates to itself.
            // NJ is the third language column, which gives c.
            Assert.True(slovnik.OtevriSlovnik("4\r\nklic\tCJ\tAJ\tNJ\tFJ\r\n**\tpoznamka\r\nbtnZrusit.Text\tZrušit\r\nlblJazyk.Text\ta\tb\tc\td\r\n", out chyby));
            Assert.Equal(new object[] { "Řádka č.4: nemá požadovaný počet částí." }, chyby.ToArray());
            Assert.False(slovnik.ExistujePreklad("btnZrusit.Text", "CJ"));
            Assert.Equal("btnZrusit.Text", slovnik.PrelozSlovo("btnZrusit.Text", "CJ"));
            Assert.Equal("c", slovnik.PrelozSlovo("lblJazyk.Text", "NJ"));
            Assert.Equal("lblJazyk.Text", slovnik.PrelozSlovo("lblJazyk.Text", "RJ"));
        }

        /// <summary>
        /// The first header has two language columns against a leading 3, and the second matches
        /// its 2 but repeats CJ; each must fail with exactly one error.
        /// </summary>
        [Theory]
        [InlineData("3\r\nklic\tCJ\tAJ\r\n")]
        [InlineData("2\r\nklic\tCJ\tCJ\r\n")]
        public void Slovnik_SpatneZahlaviOdmitne(string text)
        {
            ArrayList chyby;
            Assert.False(new Slovnik().OtevriSlovnik(text, out chyby));
            Assert.Single(chyby);
        }
    }
}
