using System;
using System.Reflection;
using System.Windows.Forms;
using bradelix;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The main window on the shipped data set (issue 13), created the way Program.Main creates it
    /// once the licence checks have passed.
    /// </summary>
    public class AplikaceTests : IDisposable
    {
        // the stored language each test changes, put back afterwards
        readonly string m_jazyk = "";

        public AplikaceTests()
        {
            Nastaveni.NactiUdaj("jazyk", ref m_jazyk);
        }

        public void Dispose()
        {
            Nastaveni.UlozUdaj("jazyk", m_jazyk);
        }

        const BindingFlags Skryte = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

        static AplikaceTests()
        {
            // every Windows machine has the uninstall list the start-up searches (the scratch HKLM of test.runsettings does not)
            Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall").Close();
        }

        static T Pole<T>(object o, string nazev)
        {
            return (T)o.GetType().GetField(nazev, Skryte).GetValue(o);
        }

        /// <summary>The main window in the given stored language, with the version history already seen.</summary>
        static frmAplikace Aplikace(string jazyk)
        {
            Nastaveni.UlozUdaj("verse", "v015.04.25");
            Nastaveni.UlozUdaj("jazyk", jazyk);
            return new frmAplikace();
        }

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
                TreeView strom = Pole<TreeView>(Pole<uiVyrobniRozsah>(app, "uiVyrobniRozsah1"), "vyRtreeView1");

                Assert.Equal(new[] { "Duct silencers", "Splitter silencers", "Controllers", "Air distribution", "Accessories" },
                    new[] { strom.Nodes[0].Text, strom.Nodes[1].Text, strom.Nodes[2].Text, strom.Nodes[3].Text, strom.Nodes[4].Text });
                NodeProdukt p01 = (NodeProdukt)Uzel(strom.Nodes[0].Nodes, "Silencer P01");
                NodeProdukt p02 = (NodeProdukt)Uzel(strom.Nodes[1].Nodes, "Splitter silencer P02");
                TreeNode an = Uzel(strom.Nodes[3].Nodes, "Ceiling diffusers");
                Assert.True(p01.JeAktivni && p01.Maska == 1);
                Assert.True(p02.JeAktivni && p02.Maska == 2);
                NodeProdukt p03 = (NodeProdukt)Uzel(an.Nodes, "Ceiling diffuser P03");
                Assert.False(p03.JeAktivni);
                Assert.Same(p03, app.VratNodeProduktuDleKodu("P03"));
            }
        }

        [Fact]
        public void VyberP01ZobraziKonfiguraciANadpis()
        {
            using (frmAplikace app = Aplikace("AJ"))
            {
                uiVyrobniRozsah rozsah = Pole<uiVyrobniRozsah>(app, "uiVyrobniRozsah1");
                rozsah.VyberNodeStromu(app.VratNodeProduktuDleKodu("P01"));

                uiVck vck = Pole<uiVck>(app.StredniPanel, "uiVCK");
                Assert.Equal("Duct silencers: P01-400-1000", Pole<Label>(vck, "lblNadpis").Text);
                Assert.Equal("P01", app.m_vklEditor.Strom.Koren.Nazev);
                // the MASKA 1 view holds the configuration's input rows: list, number with units, number, list, checkbox
                evriVan.uiUzivVstupPanel vstupy = Pole<evriVan.uiUzivVstupPanel>(Pole<uiVCKvzhled1>(vck, "uiVCKvzhled11"), "uiVstupy");
                Control.ControlCollection radky = Pole<Panel>(vstupy, "pnl").Controls;
                Assert.Equal(new[] { "CHECKBOX", "SEZNAM", "MMINPUT", "MMINPUT", "SEZNAM" },
                    new[] { ((evriVan.uiUzivVstup)radky[0]).Typ, ((evriVan.uiUzivVstup)radky[1]).Typ, ((evriVan.uiUzivVstup)radky[2]).Typ,
                        ((evriVan.uiUzivVstup)radky[3]).Typ, ((evriVan.uiUzivVstup)radky[4]).Typ });
                Assert.Equal("1000 m3/h", app.m_vklEditor.VratVystupniParametr("PRN_PRUTOK").VratitVysledekJakoRetezec());
            }
        }

        [Fact]
        public void PrepnutiJazykaPrelozOkno()
        {
            using (frmAplikace app = Aplikace("AJ"))
            {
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
                string ulozeny = "";
                Nastaveni.NactiUdaj("jazyk", ref ulozeny);
                Assert.Equal("NJ", ulozeny);
            }
        }
    }
}
