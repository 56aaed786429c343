using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using bradelix;
using evriVan;
using Microsoft.Win32;
using Xunit;
using Nastaveni = bradelix.Nastaveni;
using Global = evriVan.Global;
using Timer = System.Windows.Forms.Timer;

namespace Tests
{
    /// <summary>
    /// The configurator: the main window as Program.Main makes it once the licence
    /// check has passed, products picked in the range tree and shown by uiVck in its two views.
    /// Data set: P01 (MASKA 1, input DELKA) and P02 (MASKA 2, input RADA).
    /// </summary>
    public class KonfiguratorTests : IDisposable
    {
        readonly frmAplikace m_aplikace;
        readonly Timer m_dialogy = new Timer();
        readonly List<string> m_hlaseni = new List<string>();
        // the window stores its language at start: put back afterwards
        string m_jazyk = "";

        public KonfiguratorTests()
        {
            Nastaveni.NactiUdaj("jazyk", ref m_jazyk);
            Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall").Close();
            // and the desktop folder where Mono's file dialog starts (the scratch HOME has none: the dialog stops at a message)
            System.IO.Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
            Nastaveni.UlozUdaj("verse", "v015.04.25");

            // Modal windows: the start notice is closed, the part dialog confirmed, anything else
            // (message boxes) closed and noted.
            m_dialogy.Interval = 100;
            m_dialogy.Tick += delegate
            {
                foreach (Form okno in new ArrayList(Application.OpenForms))
                {
                    if (okno.InvokeRequired || !okno.Modal) continue;
                    if (okno is frmSlozkaProjektu)
                    {
                        ((Button)okno.Controls.Find("btnOK", true)[0]).PerformClick();
                        continue;
                    }
                    if (!(okno is frmKonecHlaseni)) m_hlaseni.Add(okno.GetType().Name + ": " + okno.Text);
                    okno.Close();
                }
            };
            m_dialogy.Start();

            m_aplikace = new frmAplikace();
            m_aplikace.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            m_aplikace.Dispose();
            m_dialogy.Stop();
            Nastaveni.UlozUdaj("jazyk", m_jazyk);
        }

        T Prvek<T>(Control kde, string nazev) where T : Control
        {
            return (T)kde.Controls.Find(nazev, true)[0];
        }

        uiVck Konfigurator { get { return Prvek<uiVck>(m_aplikace.StredniPanel, "uiVCK"); } }

        string Nadpis { get { return Prvek<Control>(Konfigurator, "panelNadpis").Controls["lblNadpis"].Text; } }

        string Vystup(string nazev)
        {
            return m_aplikace.m_vklEditor.VratVystupniParametr(nazev).VratitVysledekJakoRetezec();
        }

        /// <summary>The product picked in the range tree, as a user's click does.</summary>
        NodeProdukt Vybrat(string kod)
        {
            NodeProdukt produkt = m_aplikace.VratNodeProduktuDleKodu(kod);
            m_aplikace.PanelVyrobnihoRozsahu.VyberNodeStromu(produkt);
            Application.DoEvents();
            return produkt;
        }

        /// <summary>The input row of a parameter in the visible view.</summary>
        uiUzivVstup Vstup(string pohled, string parametr)
        {
            uiUzivVstupPanel panel = Prvek<uiUzivVstupPanel>(Prvek<Control>(Konfigurator, pohled), "uiVstupy");
            foreach (uiUzivVstup uv in panel.VratAktualniSeznamVstupu())
                if (uv.Parametr.Nazev == parametr) return uv;
            return null;
        }

        void Zadat(string pohled, string parametr, string hodnota)
        {
            uiUzivVstup uv = Vstup(pohled, parametr);
            Assert.True(uv.SimulovatZadaniUzivVstupu(hodnota, uv.PosledniNastavenaJednotka, true, new Chyby()));
            Application.DoEvents();
        }

        [Fact]
        public void Produkty_MaskaVybiraPohledSeVstupyKonfigurace()
        {
            Vybrat("P01");
            Control pohled1 = Prvek<Control>(Konfigurator, "uiVCKvzhled11");
            Control pohled2 = Prvek<Control>(Konfigurator, "uiVCKvzhled21");
            Assert.True(pohled1.Visible);
            Assert.False(pohled2.Visible);
            Assert.NotNull(Vstup("uiVCKvzhled11", "DELKA"));
            Assert.Equal("P01-400-1000", Vystup("INFO_ORDER"));
            Assert.EndsWith(": P01-400-1000", Nadpis);

            Vybrat("P02");
            Assert.False(pohled1.Visible);
            Assert.True(pohled2.Visible);
            Assert.NotNull(Vstup("uiVCKvzhled21", "RADA"));
            Assert.Equal("P02-R300", Vystup("INFO_ORDER"));
            Assert.EndsWith(": P02-R300", Nadpis);
            Assert.Empty(m_hlaseni);
        }

        [Fact]
        public void Jednotky_ProgramuDostaneKonfiguraceJakoVerejneVstupy()
        {
            string puvodni = Nastaveni.m_jednPrutok;
            Nastaveni.m_jednPrutok = "lmin";
            try
            {
                Vybrat("P01");
            }
            finally
            {
                Nastaveni.m_jednPrutok = puvodni;
            }
            Assert.EndsWith(" l/min", Vystup("PRN_PRUTOK"));
        }

        [Fact]
        public void UlozeneVstupy_DilVProjektuUkazeSveHodnotyZnovu()
        {
            NodeProdukt p01 = Vybrat("P01");
            Zadat("uiVCKvzhled11", "DELKA", "1500");
            Assert.EndsWith(": P01-400-1500", Nadpis);
            string rozmery = Vystup("PRN_ROZMERY");
            string tlak = Vystup("PRN_TLAKZTRATA");

            Konfigurator.VlozitProduktDoProjektu();
            Application.DoEvents();
            NodeDil dil = (NodeDil)m_aplikace.Projekt.VratSelectedNode();
            Vybrat("P02");

            // the project panel shows a part this way when it is clicked
            m_aplikace.StredniPanel.NastavSelector(p01, false, dil);
            Application.DoEvents();

            Assert.Equal("P01-400-1500", Vystup("INFO_ORDER"));
            Assert.Equal(rozmery, Vystup("PRN_ROZMERY"));
            Assert.Equal(tlak, Vystup("PRN_TLAKZTRATA"));
            Assert.Equal(1500.0, Global.ToDouble(Vstup("uiVCKvzhled11", "DELKA").PosledniNastavenaHodnota));
            Assert.Empty(m_hlaseni);
        }

        [Fact]
        public void Reset_VraciVychoziHodnoty()
        {
            Vybrat("P02");
            Zadat("uiVCKvzhled21", "RADA", "R600");
            Assert.Equal("P02-R600", Vystup("INFO_ORDER"));

            ((ToolStrip)Prvek<Control>(Konfigurator, "toolStrip1")).Items["tsReset"].PerformClick();
            Application.DoEvents();

            Assert.Equal("P02-R300", Vystup("INFO_ORDER"));
            Assert.EndsWith(": P02-R300", Nadpis);
            Assert.Equal("R300", "" + Vstup("uiVCKvzhled21", "RADA").PosledniNastavenaHodnota);
            Assert.Empty(m_hlaseni);
        }

        /// <summary>
        /// The number rows of P01 (length, flow) show caption, value and unit inside the visible inputs'
        /// part of the view, as the product opens and after the window is resized.
        /// </summary>
        [Fact]
        public void Rozvrzeni_RadkyCislaCitelnePriOtevreniIPoZmeneVelikosti()
        {
            m_aplikace.WindowState = FormWindowState.Normal;
            m_aplikace.Bounds = new System.Drawing.Rectangle(0, 0, 1600, 1000);
            Application.DoEvents();
            Vybrat("P01");
            RadkyCisel("uiVCKvzhled11");

            m_aplikace.Bounds = new System.Drawing.Rectangle(0, 0, 1220, 800);
            Application.DoEvents();
            RadkyCisel("uiVCKvzhled11");
        }

        /// <summary>
        /// Caption, visible value field and unit column of each number row lie within the client area of the
        /// inputs' scrolling panel, and the caption is as wide as its text.
        /// </summary>
        void RadkyCisel(string pohled)
        {
            uiUzivVstupPanel panel = Prvek<uiUzivVstupPanel>(Prvek<Control>(Konfigurator, pohled), "uiVstupy");
            Control posuvny = panel.Controls.Find("pnl", false)[0];
            System.Drawing.Rectangle videt = posuvny.RectangleToScreen(posuvny.ClientRectangle);
            int radku = 0;
            foreach (uiUzivVstup uv in panel.VratAktualniSeznamVstupu())
            {
                if (uv.Typ != "MMINPUT") continue;
                radku++;
                Label popisek = Prvek<Label>(uv, "lblNadpis");
                Assert.True(TextRenderer.MeasureText(popisek.Text, popisek.Font).Width <= popisek.Width, popisek.Text);
                foreach (string cast in new[] { "lblNadpis", "txbHodnota", "nudHodnota", "pnlJednotky" })
                {
                    Control c = Prvek<Control>(uv, cast);
                    if (!c.Visible) continue;
                    Assert.True(videt.Contains(c.RectangleToScreen(c.ClientRectangle)), uv.Parametr.Nazev + " " + cast + " outside " + videt);
                }
            }
            Assert.Equal(2, radku);
        }

        /// <summary>
        /// Open while a product is configured on screen: the centre returns to its start (range tiles), from
        /// which the user picks a product and inserts it.
        /// </summary>
        [Fact]
        public void Otevreni_SProduktemNaObrazovceVratiStredDoVychozihoStavu()
        {
            Vybrat("P01");
            Konfigurator.VlozitProduktDoProjektu();
            Application.DoEvents();
            string cesta = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "konfigurator_" + Guid.NewGuid().ToString("N") + ".mns");
            m_dialogy.Stop();
            try
            {
                SouborovyDialog("tsAppSave_Click", cesta);
                Vybrat("P02");
                Zadat("uiVCKvzhled21", "RADA", "R600");
                SouborovyDialog("tsAppOpen_Click", cesta);
            }
            finally
            {
                m_dialogy.Start();
                System.IO.File.Delete(cesta);
            }
            Assert.False(Konfigurator.Visible);

            Vybrat("P02");
            Konfigurator.VlozitProduktDoProjektu();
            Application.DoEvents();
            Assert.Equal("P02-R300", ((NodeDil)m_aplikace.Projekt.VratSelectedNode()).ObjednavkoveCislo);
            Assert.Empty(m_hlaseni);
        }

        /// <summary>
        /// Runs the main window's handler; its file dialog gets cesta typed as the file name and confirmed,
        /// any other window is noted and closed.
        /// </summary>
        void SouborovyDialog(string handler, string cesta)
        {
            const System.Reflection.BindingFlags skryte = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            Timer casovac = new Timer();
            casovac.Interval = 300;
            casovac.Tick += delegate
            {
                foreach (Form okno in new ArrayList(Application.OpenForms))
                {
                    if (!okno.Modal || !okno.Visible || Okna.Soubor(okno, cesta)) continue;
                    m_hlaseni.Add(okno.GetType().Name + ": " + okno.Text);
                    okno.Close();
                }
            };
            casovac.Start();
            try
            {
                typeof(frmAplikace).GetMethod(handler, skryte).Invoke(m_aplikace, new object[] { m_aplikace, EventArgs.Empty });
                Application.DoEvents();
            }
            finally
            {
                casovac.Dispose();
            }
        }
    }
}
