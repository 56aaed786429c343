/*
 * Builds the main window on the shipped data set and checks its product tree, its language switch,
 * the chapter tiles and the CAD link, reading private controls and calling private handlers
 * through reflection. Each test stores a seen version and a language before it creates the window.
 * The constructor saves the stored language and Dispose writes it back, so the next test starts
 * from the same setting. The CAD test puts a folder with a recording script first on PATH, then
 * polls for the file that script writes.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using bradelix;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The main window on the shipped data set, created the way Program.Main creates it
    /// once the licence checks have passed.
    /// </summary>
    public class AplikaceTests : IDisposable
    {
        // the stored language each test changes, put back afterwards
        readonly string m_jazyk = "";

        /// <summary>
        /// A readonly field may still be passed by ref inside the constructor, so the language
        /// stored before the test is captured here.
        /// </summary>
        public AplikaceTests()
        {
            Nastaveni.NactiUdaj("jazyk", ref m_jazyk);
        }

        /// <summary>
        /// xUnit creates a new instance for each test and disposes it afterwards, so the saved
        /// language is put back after every test, even one that failed.
        /// </summary>
        public void Dispose()
        {
            Nastaveni.UlozUdaj("jazyk", m_jazyk);
        }

        /// <summary>
        /// Public and non-public instance members both match, so Pole reaches private designer
        /// fields and GetMethod reaches private event handlers.
        /// </summary>
        const BindingFlags Skryte = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        /// <summary>
        /// Runs once, before the first test of the class; CreateSubKey opens the key if it already
        /// exists, and Close releases the handle at once.
        /// </summary>
        static AplikaceTests()
        {
            // every Windows machine has the uninstall list the start-up searches (the scratch HKLM of test.runsettings does not)
            Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall").Close();
        }

        /// <summary>
        /// GetField returns null for a name that is missing on the runtime type, so a misspelt name
        /// fails the test with a NullReferenceException from GetValue.
        /// </summary>
        static T Pole<T>(object o, string nazev)
        {
            return (T)o.GetType().GetField(nazev, Skryte).GetValue(o);
        }

        /// <summary>The main window in the given stored language, with the version history already seen.</summary>
        static frmAplikace Aplikace(string jazyk)
        {
            // The current version is stored as already seen before construction; DialogyTests
            // shows that an older stored version makes the window open its history dialog.
            Nastaveni.UlozUdaj("verse", "v015.04.25");
            Nastaveni.UlozUdaj("jazyk", jazyk);
            // Both values are written before the window is built, so it starts in the given
            // language.
            return new frmAplikace();
        }

        /// <summary>
        /// Searches only the direct children and needs an exact text match; it returns null when
        /// nothing matches.
        /// </summary>
        static TreeNode Uzel(TreeNodeCollection uzly, string text)
        {
            foreach (TreeNode n in uzly)
                if (n.Text == text)
                    return n;
            return null;
        }

        [Fact]
        public void HlavniOknoMaStromProduktu()
        {
            using (frmAplikace app = Aplikace("AJ"))
            {
                // The tree is a private field of the private range panel, so it takes two
                // reflective reads.
                TreeView strom = Pole<TreeView>(Pole<uiVyrobniRozsah>(app, "uiVyrobniRozsah1"), "vyRtreeView1");

                Assert.Equal(new[] { "Duct silencers", "Splitter silencers", "Controllers", "Air distribution", "Accessories" },
                    new[] { strom.Nodes[0].Text, strom.Nodes[1].Text, strom.Nodes[2].Text, strom.Nodes[3].Text, strom.Nodes[4].Text });
                NodeProdukt p01 = (NodeProdukt)Uzel(strom.Nodes[0].Nodes, "Silencer P01");
                NodeProdukt p02 = (NodeProdukt)Uzel(strom.Nodes[1].Nodes, "Splitter silencer P02");
                // A chapter node of Air distribution; P03 sits one level below it.
                TreeNode an = Uzel(strom.Nodes[3].Nodes, "Ceiling diffusers");
                Assert.True(p01.JeAktivni && p01.Maska == 1);
                Assert.True(p02.JeAktivni && p02.Maska == 2);
                NodeProdukt p03 = (NodeProdukt)Uzel(an.Nodes, "Ceiling diffuser P03");
                Assert.False(p03.JeAktivni);
                // Same, not Equal: the lookup by code must return the very node object that sits
                // in the tree.
                Assert.Same(p03, app.VratNodeProduktuDleKodu("P03"));
            }
        }

        [Fact]
        public void PrepnutiJazykaPrelozOkno()
        {
            using (frmAplikace app = Aplikace("AJ"))
            {
                // Calls the German menu item's click handler directly with a null sender, as a
                // user's click would.
                app.GetType().GetMethod("miJnj_Click", Skryte).Invoke(app, new object[] { null, EventArgs.Empty });

                Assert.Equal("NJ", app.m_jazykAplikace);
                Assert.Equal("Neues Projekt", Pole<ToolStripButton>(app, "tsAppNovy").ToolTipText);
                Assert.Equal("Sortiment", Pole<Label>(app, "lblNadpisRozsah").Text);
                TreeView strom = Pole<TreeView>(Pole<uiVyrobniRozsah>(app, "uiVyrobniRozsah1"), "vyRtreeView1");
                Assert.Equal("Kanalschalldämpfer", strom.Nodes[0].Text);
                Assert.Equal("Schalldämpfer P01", strom.Nodes[0].Nodes[0].Text);
                // P03 is not offered in NJ, though the product stays known by its code
                Assert.Empty(Uzel(strom.Nodes[3].Nodes, "Deckenauslässe").Nodes);
                Assert.NotNull(app.VratNodeProduktuDleKodu("P03"));
                // The switch must also write the stored language; Dispose restores the original
                // afterwards.
                string ulozeny = "";
                Nastaveni.NactiUdaj("jazyk", ref ulozeny);
                Assert.Equal("NJ", ulozeny);
            }
        }

        [Fact]
        public void KapitolaDE_DlazdicePodkapitolMajiObrazky()
        {
            using (frmAplikace app = Aplikace("AJ"))
            {
                TreeView strom = Pole<TreeView>(Pole<uiVyrobniRozsah>(app, "uiVyrobniRozsah1"), "vyRtreeView1");
                // Selecting the chapter fills the middle panel with one tile for each subchapter.
                app.PanelVyrobnihoRozsahu.VyberNodeStromu(strom.Nodes[3]);

                // the subchapter tiles take Data/Strom/<code>.png
                FlowLayoutPanel dlazdice = Pole<FlowLayoutPanel>(app.StredniPanel, "flKapitola");
                // Exactly one tile for each subchapter node, none extra and none missing.
                Assert.Equal(strom.Nodes[3].Nodes.Count, dlazdice.Controls.Count);
                foreach (Control d in dlazdice.Controls)
                    Assert.NotNull(Pole<PictureBox>(d, "pbObrazek").Image);
            }
        }

        [Fact]
        public void OdkazCAD_OtevreAdresuKonfigurace()
        {
            // the desktop's opener of addresses (xdg-open), which this machine lacks: a script that notes what it is given
            string slozka = Path.Combine(Path.GetTempPath(), "otevrit_" + Guid.NewGuid().ToString("N"));
            string zaznam = Path.Combine(slozka, "otevreno.txt");
            Directory.CreateDirectory(slozka);
            // The script writes to a .tmp file and then renames it, so the polling loop below
            // never reads a half-written record.
            File.WriteAllText(Path.Combine(slozka, "xdg-open"), "#!/bin/sh\necho \"$1\" > " + zaznam + ".tmp && mv " + zaznam + ".tmp " + zaznam + "\n");
            // WaitForExit makes sure the script is executable before anything can call it.
            Process.Start("chmod", "+x " + Path.Combine(slozka, "xdg-open")).WaitForExit();
            string cesty = Environment.GetEnvironmentVariable("PATH");
            // Putting the folder first makes a lookup by name find this script before any other
            // opener.
            Environment.SetEnvironmentVariable("PATH", slozka + Path.PathSeparator + cesty);
            // The finally block restores PATH and deletes the folder even when an assertion fails.
            try
            {
                using (frmAplikace app = Aplikace("AJ"))
                {
                    app.PanelVyrobnihoRozsahu.VyberNodeStromu(app.VratNodeProduktuDleKodu("P01"));
                    uiVck vck = Pole<uiVck>(app.StredniPanel, "uiVCK");
                    // The CAD option is checked before the link is clicked.
                    Pole<RadioButton>(vck, "rbCAD").Checked = true;
                    LinkLabel odkaz = Pole<LinkLabel>(vck, "linkLabelCAD");
                    // The handler gets the link label as sender and its first link in the event
                    // arguments.
                    vck.GetType().GetMethod("linkLabelCAD_LinkClicked", Skryte).Invoke(vck, new object[] { odkaz, new LinkLabelLinkClickedEventArgs(odkaz.Links[0]) });

                    // The opener runs as a separate process, so the test waits up to 100 × 100 ms
                    // = 10 s for the record to appear.
                    for (int i = 0; i < 100 && !File.Exists(zaznam); i++)
                        Thread.Sleep(100);
                    // P01's link is CONFIG: the address is the configuration's LINK_CAD
                    Assert.True(File.Exists(zaznam), "nothing was opened");
                    // The trailing newline comes from the script's echo.
                    Assert.Equal("http://localhost:8080/P01/P01-400.html\n", File.ReadAllText(zaznam));
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", cesty);
                Directory.Delete(slozka, true);
            }
        }
    }
}
