using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using bradelix;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The project panel uiProjekt in the main window, created as Program.Main does once its
    /// licence and version checks have passed. Modal dialogs are answered by a timer.
    /// </summary>
    public class ProjektTests : IDisposable
    {
        const BindingFlags Skryte = BindingFlags.NonPublic | BindingFlags.Instance;

        readonly frmAplikace m_app;
        readonly List<string> m_hlasky = new List<string>();
        string m_jazyk = "";
        string m_jednPrutok = "";

        public ProjektTests()
        {
            // what the installed program finds on the machine: the Uninstall key (IsSoftwareInstalled),
            // the history already seen, default units
            Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall").Dispose();
            // and the desktop folder where Mono's file dialog starts (the scratch HOME has none: the dialog stops at a message)
            System.IO.Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
            Nastaveni.UlozUdaj("verse", "v015.04.25");
            Nastaveni.NactiUdaj("jazyk", ref m_jazyk);
            Nastaveni.NactiUdaj("jednPrutok", ref m_jednPrutok);
            Nastaveni.UlozUdaj("jazyk", "CJ");
            Nastaveni.UlozUdaj("jednPrutok", "m3h");
            Nastaveni.m_nazev = Nastaveni.m_projektant = Nastaveni.m_vedProjektu = Nastaveni.m_zakaznik = Nastaveni.m_poznamka = "";
            m_app = Spustit(() => new frmAplikace());
        }

        public void Dispose()
        {
            m_app.Dispose();
            // the settings other tests start from
            Nastaveni.UlozUdaj("jazyk", m_jazyk);
            Nastaveni.UlozUdaj("jednPrutok", m_jednPrutok);
            Nastaveni.m_jednPrutok = m_jednPrutok.Length > 0 ? m_jednPrutok : "m3h";
            Nastaveni.m_nazev = Nastaveni.m_projektant = Nastaveni.m_vedProjektu = Nastaveni.m_zakaznik = Nastaveni.m_poznamka = "";
        }

        uiProjekt Projekt
        {
            get { return m_app.Projekt; }
        }

        /// <summary>
        /// Runs the action; meanwhile each tick hands an open modal window to obsluha, or answers a question
        /// No and closes anything else (message boxes are recorded in m_hlasky).
        /// </summary>
        T Spustit<T>(Func<T> akce, Func<Form, bool> obsluha = null)
        {
            Timer timer = new Timer();
            timer.Interval = 300;
            timer.Tick += delegate
            {
                foreach (Form okno in new ArrayList(Application.OpenForms))
                {
                    if (!okno.Modal || !okno.Visible) continue;
                    if (obsluha != null && obsluha(okno)) continue;
                    m_hlasky.Add(okno.GetType().Name + ": " + okno.Text);
                    Button ne = null;
                    foreach (Control prvek in okno.Controls) if (prvek is Button && prvek.Text == "No") ne = (Button)prvek;
                    if (ne != null) ne.PerformClick();
                    else okno.Close();
                }
            };
            timer.Start();
            try
            {
                return akce();
            }
            finally
            {
                timer.Dispose();
            }
        }

        void Spustit(Action akce, Func<Form, bool> obsluha = null)
        {
            Spustit<object>(() => { akce(); return null; }, obsluha);
        }

        static void Handler(object cil, string nazev)
        {
            cil.GetType().GetMethod(nazev, Skryte).Invoke(cil, new object[] { cil, EventArgs.Empty });
        }

        static T Prvek<T>(Control okno, string nazev) where T : Control
        {
            return (T)okno.Controls.Find(nazev, true)[0];
        }

        /// <summary>
        /// Fills frmSlozkaProjektu (folder or part; a null name keeps the one offered) and confirms it.
        /// </summary>
        static Func<Form, bool> VyplnitSlozku(string nazev, string pozice, int pocet)
        {
            return okno =>
            {
                if (!(okno is frmSlozkaProjektu)) return false;
                if (nazev != null) Prvek<TextBox>(okno, "txtNazev").Text = nazev;
                Prvek<TextBox>(okno, "txtPozice").Text = pozice;
                Prvek<TextBox>(okno, "txtPocetKusu").Text = pocet.ToString();
                Prvek<Button>(okno, "btnOK").PerformClick();
                return true;
            };
        }

        /// <summary>
        /// The user's way to a part: the product chosen in the range tree shows its configuration,
        /// "Insert" asks for position and count and puts the part under the project's selected node.
        /// </summary>
        NodeDil VlozitDil(string kod, string pozice, int pocet)
        {
            NodeProdukt produkt = m_app.VratNodeProduktuDleKodu(kod);
            Spustit(() => m_app.StredniPanel.NastavSelector(produkt, true, null));
            uiVck vck = (uiVck)typeof(uiStred).GetField("uiVCK", Skryte).GetValue(m_app.StredniPanel);
            Spustit(() => vck.VlozitProduktDoProjektu(), VyplnitSlozku(null, pozice, pocet));
            return (NodeDil)Projekt.VratSelectedNode();
        }

        /// <summary>
        /// Project: folder "Vzduchotechnika" holding P01 (A1, 3 pcs), and P01 (B2) under the root.
        /// </summary>
        void SestavitProjekt()
        {
            Projekt.OznacKorenStromu();
            Spustit(() => Handler(Projekt, "tsNovaSlozka_Click"), VyplnitSlozku("Vzduchotechnika", "", 1));
            VlozitDil("P01", "A1", 3);
            Projekt.OznacKorenStromu();
            VlozitDil("P01", "B2", 1);
            Assert.Empty(m_hlasky);
        }

        TreeNode Koren()
        {
            return Prvek<TreeView>(Projekt, "tvProjekt").Nodes[0];
        }

        /// <summary>
        /// The tree as text: every node with its depth and text; parts with all their public values.
        /// </summary>
        string Strom()
        {
            StringBuilder sb = new StringBuilder();
            ArrayList uzly = new ArrayList();
            uzly.Add(Koren());
            while (uzly.Count > 0)
            {
                TreeNode uzel = (TreeNode)uzly[0];
                uzly.RemoveAt(0);
                uzly.InsertRange(0, uzel.Nodes);
                sb.Append(uzel.Level).Append(' ').Append(uzel.Text).Append('\n');
                if (!(uzel is NodeDil)) continue;
                foreach (PropertyInfo p in typeof(NodeDil).GetProperties())
                {
                    if (p.DeclaringType != typeof(NodeDil)) continue;
                    object hodnota = p.GetValue(uzel);
                    if (hodnota is NodeProdukt) hodnota = ((NodeProdukt)hodnota).Kod;
                    if (hodnota is ArrayList) hodnota = "[" + string.Join("|", ((ArrayList)hodnota).ToArray()) + "]";
                    sb.Append("  ").Append(p.Name).Append('=').Append(hodnota).Append('\n');
                }
            }
            return sb.ToString();
        }

        [Fact]
        public void Projekt_UlozenyAZnovuOtevrenyMaStejnyStromAHodnoty()
        {
            SestavitProjekt();
            Nastaveni.m_nazev = "Hala 2";
            Nastaveni.m_zakaznik = "Lorberia";
            Nastaveni.m_poznamka = "řádek 1\r\nřádek\t2 | \\";
            Projekt.PojmenovaniProjektu(Nastaveni.m_nazev);
            string pred = Strom();
            Assert.Contains("1 Vzduchotechnika\n2 A1 - 3x ", pred);
            Assert.Contains("  Prutok=", pred);

            string cesta = Path.Combine(Path.GetTempPath(), "projekt_" + Guid.NewGuid().ToString("N") + ".mns");
            Spustit(() => Handler(m_app, "tsAppSave_Click"), okno => Okna.Soubor(okno, cesta));
            Spustit(() => Handler(m_app, "tsAppNovy_Click"));
            Assert.Equal("", Nastaveni.m_zakaznik);

            Spustit(() => Handler(m_app, "tsAppOpen_Click"), okno => Okna.Soubor(okno, cesta));
            File.Delete(cesta);

            Assert.Single(m_hlasky);
            Assert.Equal(pred, Strom());
            Assert.Equal("Lorberia", Nastaveni.m_zakaznik);
            Assert.Equal("řádek 1\r\nřádek\t2 | \\", Nastaveni.m_poznamka);
            Assert.True(Projekt.ProjektNastaven());
        }

        [Fact]
        public void Ulozeni_NezdareneHlasiChybuAZavreniSeZepta()
        {
            SestavitProjekt();
            // a folder that is a file: the project cannot be written there
            string soubor = Path.GetTempFileName();
            Spustit(() => Handler(m_app, "tsAppSave_Click"), okno => Okna.Soubor(okno, Path.Combine(soubor, "projekt.mns")));
            File.Delete(soubor);
            Assert.Equal("MessageBoxForm: Chyba", Assert.Single(m_hlasky));

            Spustit(() => m_app.Show());
            m_hlasky.Clear();
            Spustit(() => m_app.Close());
            Assert.Contains("MessageBoxForm: Dotaz", m_hlasky);
        }

        [Fact]
        public void Novy_VyprazdniProjektPoDotazuNaUlozeni()
        {
            SestavitProjekt();
            Assert.True(Projekt.ObsahujeStromDil(null));

            Spustit(() => Handler(m_app, "tsAppNovy_Click"));

            Assert.Single(m_hlasky);
            Assert.False(Projekt.ObsahujeStromDil(null));
            Assert.False(Projekt.ProjektNastaven());
            Assert.Equal("0 Projekt\n", Strom());
        }

        [Fact]
        public void Zavreni_SDilyNaDotazAnoUlozi()
        {
            SestavitProjekt();
            string obsah = Projekt.VratInfoProUlozeni();
            string cesta = Path.Combine(Path.GetTempPath(), "projekt_" + Guid.NewGuid().ToString("N") + ".mns");
            Spustit(() => m_app.Show());

            // the question is a message box: Yes, then the save dialog gets the file name
            Spustit(() => m_app.Close(), okno => Okna.Stiskni(okno, "Yes") || Okna.Soubor(okno, cesta));

            // the start notice alone was left to the timer
            Assert.StartsWith("frmKonecHlaseni:", Assert.Single(m_hlasky));
            Assert.Equal(obsah, File.ReadAllText(cesta, Encoding.Unicode));
            File.Delete(cesta);
        }

        [Fact]
        public void ZmenaJednotek_PrepocteTiskoveHodnotyDilu()
        {
            NodeDil dil = VlozitDil("P01", "A1", 1);
            string prutok = dil.Prutok;
            string vstupy = string.Join("\n", dil.PoleUzivVstupu.ToArray());

            List<string> kody = new List<string>(m_app.m_mapaJednPrutoku.Keys);
            Spustit(() => Handler(m_app, "tsbNastaveniProgramu_Click"), okno =>
            {
                if (!(okno is frmNastaveni)) return false;
                Prvek<ComboBox>(okno, "cmbPrutok").SelectedIndex = kody.IndexOf("ls");
                Prvek<Button>(okno, "btnOK").PerformClick();
                return true;
            });

            Assert.Empty(m_hlasky);
            Assert.Equal("ls", Nastaveni.m_jednPrutok);
            string ulozeno = "";
            Nastaveni.NactiUdaj("jednPrutok", ref ulozeno);
            Assert.Equal("ls", ulozeno);
            Assert.NotEqual(prutok, dil.Prutok);
            Assert.Contains("l/s", dil.Prutok);
            Assert.Equal(vstupy, string.Join("\n", dil.PoleUzivVstupu.ToArray()));
        }

        [Fact]
        public void NahledTisku_RozvrhneStrankySeJmenyDilu()
        {
            Assert.True(PrinterSettings.InstalledPrinters.Count > 0, "Mono prints and previews only through a CUPS queue (README, Printing)");
            SestavitProjekt();
            bool bSpusten = false;
            int nahledu = 0;
            int stranek = -1;
            StringBuilder text = new StringBuilder();
            Spustit(() => Handler(m_app, "tsAppPrintPrev_Click"), okno =>
            {
                PrintPreviewDialog dialog = okno as PrintPreviewDialog;
                if (dialog == null) return false;
                bSpusten = uiProjekt.m_bTiskJizSpusten;
                uiProjekt.TiskProjektu dokument = (uiProjekt.TiskProjektu)dialog.Document;
                PreviewPrintController nahled = new PreviewPrintController();
                dokument.PrintController = nahled;
                dokument.Print();
                stranek = nahled.GetPreviewPageInfo().Length;
                foreach (List<uiProjekt.PolozkaTisku> strana in dokument.Stranky)
                    foreach (uiProjekt.PolozkaTisku polozka in strana)
                        text.Append(polozka.Text).Append('\n');
                nahledu++;
                dialog.Close();
                return true;
            });

            Assert.Empty(m_hlasky);
            Assert.Equal(1, nahledu);
            Assert.True(bSpusten);
            Assert.False(uiProjekt.m_bTiskJizSpusten);
            Assert.True(stranek >= 1);
            NodeDil a1 = (NodeDil)Koren().Nodes[0].Nodes[0];
            NodeDil b2 = (NodeDil)Koren().Nodes[1];
            Assert.Contains("A1   3x  " + a1.Nazev + "\n" + a1.ObjednavkoveCislo + "\n", text.ToString());
            Assert.Contains("B2   1x  " + b2.Nazev + "\n", text.ToString());
            Assert.Contains(a1.Prutok, text.ToString());
        }

        /// <summary>
        /// Print to the default CUPS queue "PDF" (cups-pdf) of a project of two pages: the pages hold the texts
        /// of the project and its parts, values whole, and every order number ends at the right margin.
        /// </summary>
        [Fact]
        public void Tisk_NaTiskarnuVytiskneTextyAHodnotyDiluCele()
        {
            PageSettings stranka = new PrinterSettings().DefaultPageSettings;
            Assert.True(stranka.PrinterSettings.PrinterName == "PDF", "the default queue must be the CUPS PDF queue (README, Printing)");
            NodeDil dil = VlozitDil("P01", "A1", 2);
            foreach (string pozice in new[] { "B1", "B2" })
            {
                Projekt.OznacKorenStromu();
                VlozitDil("P02", pozice, 1);
            }
            Nastaveni.m_nazev = "Tisk " + Guid.NewGuid().ToString("N").Substring(0, 8);
            Projekt.PojmenovaniProjektu(Nastaveni.m_nazev);
            DateTime zacatek = DateTime.Now.AddSeconds(-2);

            // Mono's print dialog: its OK prints to the queue chosen in it
            Spustit(() => Handler(m_app, "tsAppPrint_Click"), okno =>
            {
                if (okno.GetType().Name != "DialogForm") return false;
                ((Button)okno.AcceptButton).PerformClick();
                return true;
            });

            Assert.Empty(m_hlasky);
            string pdf = VytistenePdfSe(Nastaveni.m_nazev, zacatek);
            Assert.NotNull(pdf);
            // (pdftotext loses some Czech letters of the names: the check keeps to plain ones)
            string text = Pdftotext(pdf, "");
            Assert.Contains("2x", text);
            Assert.Contains(dil.Prutok, text);
            Assert.Contains(dil.Rozmery, text);
            Assert.Matches(@"2\s*/\s*2", text);
            // right edge of the order numbers, in points, against the right margin, and their height (10 pt bold)
            System.Text.RegularExpressions.MatchCollection cisla = System.Text.RegularExpressions.Regex.Matches(Pdftotext(pdf, "-bbox"), "yMin=\"([0-9.]+)\" xMax=\"([0-9.]+)\" yMax=\"([0-9.]+)\">(P0[12]-[^<]*)<");
            Assert.Equal(3, cisla.Count);
            float okraj = (stranka.PaperSize.Width - stranka.Margins.Right) * 0.72f;
            foreach (System.Text.RegularExpressions.Match cislo in cisla)
            {
                Func<int, float> bod = i => float.Parse(cislo.Groups[i].Value, System.Globalization.CultureInfo.InvariantCulture);
                Assert.InRange(bod(2), okraj - 3, okraj + 3);
                Assert.InRange(bod(3) - bod(1), 10, 14);
            }
        }

        /// <summary>
        /// The PDF that cups-pdf wrote since zacatek with znacka in its text; null when none comes within a minute.
        /// </summary>
        static string VytistenePdfSe(string znacka, DateTime zacatek)
        {
            string[] slozky = { "/root/PDF", "/var/spool/cups-pdf", Path.Combine("/home", Environment.UserName, "PDF") };
            for (int pokus = 0; pokus < 120; pokus++)
            {
                foreach (string slozka in slozky)
                {
                    if (!Directory.Exists(slozka)) continue;
                    foreach (string pdf in Directory.GetFiles(slozka, "*.pdf", SearchOption.AllDirectories))
                    {
                        if (File.GetLastWriteTime(pdf) >= zacatek && Pdftotext(pdf, "").Contains(znacka)) return pdf;
                    }
                }
                System.Threading.Thread.Sleep(500);
            }
            return null;
        }

        /// <summary>
        /// The text of a PDF by pdftotext (poppler-utils) with the given options.
        /// </summary>
        static string Pdftotext(string pdf, string volby)
        {
            System.Diagnostics.ProcessStartInfo info = new System.Diagnostics.ProcessStartInfo("pdftotext", volby + " \"" + pdf + "\" -");
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            using (System.Diagnostics.Process proces = System.Diagnostics.Process.Start(info))
            {
                string text = proces.StandardOutput.ReadToEnd();
                proces.WaitForExit();
                return text;
            }
        }

        /// <summary>
        /// A name typed for a part on insert and on update is kept, and Update takes over every print value
        /// of the configuration, the control block too.
        /// </summary>
        [Fact]
        public void Aktualizace_DilPrevezmeZadanyNazevARegulaci()
        {
            NodeProdukt p02 = m_app.VratNodeProduktuDleKodu("P02");
            Spustit(() => m_app.StredniPanel.NastavSelector(p02, true, null));
            uiVck vck = (uiVck)typeof(uiStred).GetField("uiVCK", Skryte).GetValue(m_app.StredniPanel);
            Spustit(() => Handler(vck, "tsVlozit_Click"), VyplnitSlozku("Tlumic hlavni", "A1", 1));
            NodeDil dil = (NodeDil)Projekt.VratSelectedNode();
            Assert.Equal("Tlumic hlavni", dil.Nazev);
            Assert.Equal("", dil.TiskNadpisRegulace);

            // the control chosen in the configurator of the selected part, then Update
            evriVan.uiUzivVstupPanel panel = Prvek<evriVan.uiUzivVstupPanel>(Prvek<Control>(vck, "uiVCKvzhled21"), "uiVstupy");
            foreach (evriVan.uiUzivVstup uv in panel.VratAktualniSeznamVstupu())
            {
                if (uv.Parametr.Nazev == "REGULATOR") Assert.True(uv.SimulovatZadaniUzivVstupu("VAV", uv.PosledniNastavenaJednotka, true, new evriVan.Chyby()));
            }
            Spustit(() => Handler(vck, "tsAktualizovat_Click"), VyplnitSlozku("Tlumic s regulaci", "A1", 2));

            Assert.Empty(m_hlasky);
            Assert.Same(dil, Projekt.VratSelectedNode());
            Assert.Equal("A1 - 2x Tlumic s regulaci: P02-R300-VAV", dil.Text);
            Assert.Equal("Regulace VAV", dil.TiskNadpisRegulace);
            Assert.Contains("VAV", string.Join("|", dil.TiskPole12Regulace.ToArray()));
            Assert.Contains("24 V AC", string.Join("|", dil.TiskPole31Regulace.ToArray()));
        }

        /// <summary>
        /// The edit button: a folder gets the name typed, a part name, count and position.
        /// </summary>
        [Fact]
        public void Upravit_SlozkaADilDostanouZadaneUdaje()
        {
            SestavitProjekt();
            TreeNode slozka = Koren().Nodes[0];
            NodeDil dil = (NodeDil)slozka.Nodes[0];

            Kliknout(slozka);
            Spustit(() => Handler(Projekt, "tsUpravit_Click"), VyplnitSlozku("Vzduchotechnika 2", "", 1));
            Kliknout(dil);
            Spustit(() => Handler(Projekt, "tsUpravit_Click"), VyplnitSlozku("Tlumic vstupni", "C3", 5));

            Assert.Empty(m_hlasky);
            Assert.Equal("Vzduchotechnika 2", slozka.Text);
            Assert.Equal("C3 - 5x Tlumic vstupni: " + dil.ObjednavkoveCislo, dil.Text);
            Assert.Equal(5, dil.PocetKusu);

            // A count of 0 confirmed with Enter, so the box never loses focus: one piece.
            Kliknout(dil);
            Spustit(() => Handler(Projekt, "tsUpravit_Click"), VyplnitSlozku("Tlumic vstupni", "C3", 0));
            Assert.Equal(1, dil.PocetKusu);
        }

        /// <summary>
        /// New on a project with parts: Cancel in the save question leaves the project as it is.
        /// </summary>
        [Fact]
        public void Novy_ZrusenyDotazPonechaProjekt()
        {
            SestavitProjekt();
            Nastaveni.m_zakaznik = "Lorberia";
            string pred = Strom();
            int dotazu = 0;

            Spustit(() => Handler(m_app, "tsAppNovy_Click"), okno =>
            {
                Button zrusit = okno.CancelButton as Button;
                if (zrusit == null || okno is frmSlozkaProjektu) return false;
                dotazu++;
                zrusit.PerformClick();
                return true;
            });

            Assert.Equal(1, dotazu);
            Assert.Empty(m_hlasky);
            Assert.Equal(pred, Strom());
            Assert.Equal("Lorberia", Nastaveni.m_zakaznik);
        }

        /// <summary>
        /// The selected node of the project tree, drawn while the tree has no focus (a clicked part, the root
        /// as Open and New leave it), shows its text.
        /// </summary>
        [Fact]
        public void Strom_VybranyUzelBezFokusuJeCitelny()
        {
            SestavitProjekt();
            TreeView strom = Prvek<TreeView>(Projekt, "tvProjekt");
            Kliknout(Koren().Nodes[1]);
            Assert.False(strom.Focused);
            Assert.True(MaTmaveBody(strom, Koren().Nodes[1]));
            Projekt.OznacKorenStromu();
            Assert.True(MaTmaveBody(strom, Koren()));
        }

        /// <summary>
        /// A click on a node of the project tree.
        /// </summary>
        void Kliknout(TreeNode uzel)
        {
            Spustit(() => typeof(uiProjekt).GetMethod("tvProjekt_NodeMouseClick", Skryte)
                .Invoke(Projekt, new object[] { Projekt, new TreeNodeMouseClickEventArgs(uzel, MouseButtons.Left, 1, 0, 0) }));
        }

        /// <summary>
        /// True when the node's place in the drawn tree holds dark points (its text in black).
        /// </summary>
        static bool MaTmaveBody(TreeView strom, TreeNode uzel)
        {
            using (System.Drawing.Bitmap obraz = new System.Drawing.Bitmap(strom.Width, strom.Height))
            {
                strom.DrawToBitmap(obraz, new System.Drawing.Rectangle(0, 0, strom.Width, strom.Height));
                System.Drawing.Rectangle misto = uzel.Bounds;
                for (int x = Math.Max(misto.Left, 0); x < Math.Min(misto.Right, obraz.Width); x++)
                    for (int y = Math.Max(misto.Top, 0); y < Math.Min(misto.Bottom, obraz.Height); y++)
                        if (obraz.GetPixel(x, y).GetBrightness() < 0.3) return true;
                return false;
            }
        }
    }
}
