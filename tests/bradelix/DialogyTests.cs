/*
 * Opens bradelix dialogs through the same calls their callers use, each of which blocks in a modal
 * loop until the dialog closes. While it blocks, an Ovladac timer on the same thread runs the
 * test's steps in order: fill fields, click buttons, read values. It also counts and closes
 * message boxes that appear on top of the dialog. A step that returns false is tried again on the
 * next tick. Some tests start the local vendor service or a one-request HTTP server on port 8080.
 * The constructor saves the stored language, code and registration values, and Dispose stops the
 * service, disposes the window and restores those values.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using bradelix;
using Microsoft.Win32;
using Xunit;
using Timer = System.Windows.Forms.Timer;

namespace Tests
{
    /// <summary>
    /// The bradelix dialogs, each opened modally the way its caller opens it and driven by a timer:
    /// it fills fields, presses buttons and closes message boxes in between.
    /// </summary>
    public class DialogyTests : IDisposable
    {
        /// <summary>
        /// Public is not included, so Handler finds only non-public instance methods.
        /// </summary>
        const BindingFlags Skryte = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Set only by the tests that start the vendor service; Dispose stops it.
        /// </summary>
        SluzbaDodavatele.Sluzba m_sluzba;
        /// <summary>
        /// Kept in a field so Dispose disposes the window even when an assertion fails.
        /// </summary>
        frmAplikace m_app;
        // stored values the tests change, put back afterwards
        string m_jazyk = "", m_kod = "", m_kodreg = "";

        public DialogyTests()
        {
            // every Windows machine has the uninstall list the start-up searches (the scratch HKLM of test.runsettings does not)
            Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall").Close();
            // and the desktop folder where Mono's file dialog starts (the scratch HOME has none: the dialog stops at a message)
            System.IO.Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
            // Saved before any test overwrites them; Dispose writes them back.
            Nastaveni.NactiUdaj("jazyk", ref m_jazyk);
            Nastaveni.NactiUdaj("kod", ref m_kod);
            Nastaveni.NactiUdaj("kodreg", ref m_kodreg);
        }

        /// <summary>
        /// The service is stopped and the window disposed before the stored values are restored.
        /// </summary>
        public void Dispose()
        {
            if (m_sluzba != null)
                m_sluzba.Zastavit();
            if (m_app != null)
                m_app.Dispose();
            Nastaveni.UlozUdaj("jazyk", m_jazyk);
            Nastaveni.UlozUdaj("kod", m_kod);
            Nastaveni.UlozUdaj("kodreg", m_kodreg);
        }

        /// <summary>
        /// The main window in English as Program.Main creates it (before its licence and version checks), with the
        /// version history already seen.
        /// </summary>
        frmAplikace Aplikace()
        {
            Nastaveni.UlozUdaj("verse", "v015.04.25");
            Nastaveni.UlozUdaj("jazyk", "AJ");
            // The assignment also records the window for Dispose.
            return m_app = new frmAplikace();
        }

        /// <summary>
        /// Callers pass the sender and event arguments, usually null and EventArgs.Empty.
        /// </summary>
        static void Handler(object cil, string nazev, params object[] argumenty)
        {
            cil.GetType().GetMethod(nazev, Skryte).Invoke(cil, argumenty);
        }

        /// <summary>
        /// Searches the whole control tree and takes the first match; if no control has the name,
        /// Find returns an empty array and the index throws.
        /// </summary>
        static T Prvek<T>(Control okno, string nazev) where T : Control
        {
            return (T)okno.Controls.Find(nazev, true)[0];
        }

        static void Klik(Form okno, string tlacitko)
        {
            Button b = Prvek<Button>(okno, tlacitko);
            // The click is queued rather than run inside the tick handler, so a click that opens a
            // message box or closes the dialog runs only after the tick has returned.
            okno.BeginInvoke(new MethodInvoker(b.PerformClick));
        }

        /// <summary>
        /// Until the dialog of type T closes, every tick closes an open message box (counted in
        /// Hlasky) or, with the dialog on top, runs the next step. A step runs only after the
        /// message boxes its predecessor caused are closed, when kroky[i] returns true it is done.
        /// </summary>
        class Ovladac<T> where T : Form
        {
            /// <summary>
            /// The number of modal windows other than T that the timer has closed.
            /// </summary>
            public int Hlasky;
            /// <summary>
            /// A Windows Forms timer ticks on the thread that created it, so it keeps firing inside
            /// the modal loop that ShowDialog runs on the test thread.
            /// </summary>
            public Timer Casovac = new Timer();

            public Ovladac(params Func<T, Ovladac<T>, bool>[] kroky)
            {
                // The index of the next step, shared by every tick through the closure.
                int krok = 0;
                Casovac.Interval = 200;
                Casovac.Tick += delegate
                {
                    // the topmost window of this thread (other tests may have windows on theirs)
                    Form horni = null;
                    // The last form in OpenForms that this thread owns is taken as the topmost
                    // one.
                    foreach (Form okno in Application.OpenForms)
                        if (!okno.InvokeRequired)
                            horni = okno;
                    // When T is Form, every window matches here, so the message-box branch below
                    // never runs and the steps have to check Modal themselves.
                    if (horni is T)
                    {
                        // A step that returns false is retried on the next tick; once every step
                        // is done, further ticks on T do nothing.
                        if (krok < kroky.Length && kroky[krok]((T)horni, this))
                            krok++;
                    }
                    else if (horni != null && horni.Modal)
                    {
                        // A modal window that is not the dialog, such as a message box, is counted
                        // and closed.
                        Hlasky++;
                        horni.Close();
                    }
                };
                // The timer starts in the constructor, so it is already running when the test
                // makes the blocking call that opens the dialog.
                Casovac.Start();
            }
        }

        [Fact]
        public void Vlastnosti_PrejmenujeProjekt()
        {
            frmAplikace app = Aplikace();
            // The name is cleared first, so the assertion proves that the dialog set it.
            Nastaveni.m_nazev = "";

            Ovladac<frmVlastnosti> ovladac = new Ovladac<frmVlastnosti>((okno, o) =>
            {
                Prvek<TextBox>(okno, "txtNazev").Text = "Hala B";
                Prvek<TextBox>(okno, "txtZakaznik").Text = "Investor";
                Klik(okno, "btnOK");
                return true;
            });
            // Blocks until the dialog closes; meanwhile the timer fills the fields and presses OK.
            Handler(app, "tsAppVlastnosti_Click", null, EventArgs.Empty);
            // Stopped at once, so this timer does not act on windows opened later.
            ovladac.Casovac.Stop();

            Assert.Equal("Hala B", Nastaveni.m_nazev);
            Assert.Equal("Investor", Nastaveni.m_zakaznik);
            // The project tree's root node must show the new name as well.
            Assert.Equal("Hala B", Prvek<TreeView>(app.Projekt, "tvProjekt").Nodes[0].Text);
        }

        [Fact]
        public void ZadaniKodu_ChybnyKodOdmitneAKodZustanePrazdny()
        {
            frmAplikace app = Aplikace();
            // a registration from yesterday: the login dialog is skipped, only the code is asked for
            Nastaveni.UlozUdaj("kodreg", DateTime.Now.AddDays(-1).Ticks.ToString());
            // With no stored code, the code dialog is shown.
            Nastaveni.UlozUdaj("kod", "");

            // Step one submits 12345. Step two waits until the rejection message has been closed
            // and then cancels the dialog.
            Ovladac<frmZadaniKodu> ovladac = new Ovladac<frmZadaniKodu>(
                (okno, o) =>
                {
                    Prvek<TextBox>(okno, "txtKod").Text = "12345";
                    Klik(okno, "btnOK");
                    return true;
                },
                (okno, o) =>
                {
                    if (o.Hlasky == 0)
                        return false;
                    Klik(okno, "btnCancel");
                    return true;
                });
            // Cancelling the code dialog makes the login check fail.
            bool prihlasen = app.KontrolaPrihlaseni();
            ovladac.Casovac.Stop();

            Assert.False(prihlasen);
            // Exactly one message box: the rejection of the code.
            Assert.Equal(1, ovladac.Hlasky);
            string kod = "";
            Nastaveni.NactiUdaj("kod", ref kod);
            Assert.Equal("", kod);
        }

        [Fact]
        public void LogUdaje_OdmitnutaRegistraceNeulozKodreg()
        {
            frmAplikace app = Aplikace();
            // The local service refuses every request whose akce is not noveverze, so the
            // registration gets ERROR.
            m_sluzba = SluzbaVTestu.Spustit("");
            // With no registration and no code, the check starts with the login dialog.
            Nastaveni.UlozUdaj("kodreg", "");
            Nastaveni.UlozUdaj("kod", "");

            Ovladac<frmLogUdaje> ovladac = new Ovladac<frmLogUdaje>(
                (okno, o) =>
                {
                    Prvek<TextBox>(okno, "txtEmail").Text = "jan@example.com";
                    Prvek<TextBox>(okno, "txtJmeno").Text = "Jan";
                    Klik(okno, "btnOK");
                    return true;
                },
                (okno, o) =>
                {
                    if (o.Hlasky == 0)
                        return false;
                    Klik(okno, "btnCancel");
                    return true;
                });
            bool prihlasen = app.KontrolaPrihlaseni();
            ovladac.Casovac.Stop();

            Assert.False(prihlasen);
            // The refusal shows a single message, and no registration time is stored.
            Assert.Equal(1, ovladac.Hlasky);
            string kodreg = "";
            Nastaveni.NactiUdaj("kodreg", ref kodreg);
            Assert.Equal("", kodreg);
        }

        [Fact]
        public void Historie_PrvniStartVerzeJiUkazeAUlozi()
        {
            // An older seen version makes the constructor open the history dialog, so the Ovladac
            // is created before the window.
            Nastaveni.UlozUdaj("verse", "v014.10.02");
            string historie = null;
            Ovladac<frmHistorie> ovladac = new Ovladac<frmHistorie>((okno, o) =>
            {
                historie = Prvek<TextBox>(okno, "txtHistorie").Text;
                Klik(okno, "btnOK");
                return true;
            });
            // Stored in m_app so Dispose disposes the window.
            m_app = new frmAplikace();
            ovladac.Casovac.Stop();

            // The text shown must equal the translation of the history key in the current
            // language.
            Assert.Equal(m_app.m_prekladac.PrelozSlovo("frmHistorie_txtHistorie", m_app.m_jazykAplikace), historie);
            Assert.Contains("v015.04.25", historie);
            string verse = "";
            Nastaveni.NactiUdaj("verse", ref verse);
            // After showing the history, the current version is stored as seen.
            Assert.Equal("v015.04.25", verse);
        }

        [Fact]
        public void NovaVerze_NabidneNovejsiAStazeniUkonciProgram()
        {
            frmAplikace app = Aplikace();
            // The service returns only rows whose number is greater than verzeod. At v015.04.25
            // the number read is 15, so row 14 is dropped and row 16 is kept.
            m_sluzba = SluzbaVTestu.Spustit("14\tstarsi\n16\tnovejsi\n");
            List<string> verze = new List<string>();

            Ovladac<frmNovaVerseNaWebu> ovladac = new Ovladac<frmNovaVerseNaWebu>((okno, o) =>
            {
                foreach (ListViewItem radek in Prvek<ListView>(okno, "lvVerze").Items)
                    verze.Add(radek.Text + " " + radek.SubItems[1].Text);
                Klik(okno, "btnOK");
                return true;
            });
            bool pokracovat = app.KontrolaCislaVerse();
            ovladac.Casovac.Stop();

            // Pressing OK to download means the program should end, so the check returns false.
            Assert.False(pokracovat);
            Assert.Equal(new[] { "16 novejsi" }, verze);
        }

        [Fact]
        public void OProgramu_UkazeNazevAVerzi()
        {
            frmAplikace app = Aplikace();
            string nazev = null;

            Ovladac<frmOProgramu> ovladac = new Ovladac<frmOProgramu>((okno, o) =>
            {
                nazev = Prvek<Label>(okno, "lblNazev").Text;
                Klik(okno, "btnOK");
                return true;
            });
            Handler(app, "tsAppAbout_Click", null, EventArgs.Empty);
            ovladac.Casovac.Stop();

            // The label joins the program name and the current version.
            Assert.Equal("Bradelix v015.04.25", nazev);
        }

        [Fact]
        public void NahledObrazku_UkazeObrazekKonfigurace()
        {
            frmAplikace app = Aplikace();
            // Selecting P01 shows its configuration view, which holds the preview control.
            app.PanelVyrobnihoRozsahu.VyberNodeStromu(app.VratNodeProduktuDleKodu("P01"));
            Image obrazek = null;
            Form vlastnik = null;

            Ovladac<evriVan.frmNahledObrazku> ovladac = new Ovladac<evriVan.frmNahledObrazku>((okno, o) =>
            {
                obrazek = Prvek<PictureBox>(okno, "pbNahled").Image;
                vlastnik = okno.Owner;
                okno.Close();
                return true;
            });
            // the preview's button in the configuration view
            Handler(Prvek<Control>(Prvek<Control>(app.StredniPanel, "uiVCKvzhled11"), "uiNahled"), "tsbZobrazitNahled_Click", null, EventArgs.Empty);
            ovladac.Casovac.Stop();

            // The preview must be owned by the main window.
            Assert.Same(app, vlastnik);
            Assert.NotNull(obrazek);
            // The preview must show the configuration's image file, compared by size.
            using (Image soubor = Image.FromFile(Path.Combine(app.CestaExeSouboru, "Data", "Komponenty", "P01", "obrazek.png")))
                Assert.Equal(soubor.Size, obrazek.Size);
        }

        [Fact]
        public void StazeniZip_UlozArchivZOdkazuKonfigurace()
        {
            frmAplikace app = Aplikace();
            app.PanelVyrobnihoRozsahu.VyberNodeStromu(app.VratNodeProduktuDleKodu("P02"));
            string cesta = Path.Combine(Path.GetTempPath(), "archiv_" + Guid.NewGuid().ToString("N") + ".zip");
            // an empty ZIP archive, served on the port that the data set's links name
            byte[] archiv = Encoding.ASCII.GetBytes("PK\u0005\u0006" + new string('\0', 18));
            TcpListener server = new TcpListener(IPAddress.Loopback, 8080);
            // ReuseAddress lets the server bind port 8080 again after an earlier run left it in a
            // waiting state.
            server.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            server.Start();
            string pozadavek = null;
            // Reads the request line, skips the header lines up to the empty line, then answers
            // 200 with the archive and closes the connection.
            Thread obsluha = new Thread(() =>
            {
                try
                {
                    using (TcpClient klient = server.AcceptTcpClient())
                    using (NetworkStream proud = klient.GetStream())
                    {
                        StreamReader ctenar = new StreamReader(proud, Encoding.ASCII);
                        pozadavek = ctenar.ReadLine();
                        while (ctenar.ReadLine().Length > 0) { }
                        byte[] hlavicka = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: " + archiv.Length + "\r\nConnection: close\r\n\r\n");
                        proud.Write(hlavicka, 0, hlavicka.Length);
                        proud.Write(archiv, 0, archiv.Length);
                    }
                }
                catch (SocketException)
                {
                    // stopped before any request came
                }
            });
            // The server thread is started before the click, so the download finds it already
            // listening.
            obsluha.Start();
            string hlaska = null;

            // the save dialog gets the file name, then the message box is read and closed
            Ovladac<Form> ovladac = new Ovladac<Form>(
                (okno, o) => okno.Modal && Okna.Soubor(okno, cesta),
                (okno, o) =>
                {
                    // Step two takes the next modal window on top, records its caption and closes
                    // it.
                    if (!okno.Modal)
                        return false;
                    hlaska = okno.Text;
                    okno.Close();
                    return true;
                });
            uiVck vck = Prvek<uiVck>(app.StredniPanel, "uiVCK");
            // This handler is called with a null sender and null event arguments.
            Handler(vck, "linkLabelRevit_LinkClicked", null, null);
            ovladac.Casovac.Stop();
            // Stop ends an Accept that is still blocking; Join then waits for the thread, so
            // pozadavek is final when it is read.
            server.Stop();
            obsluha.Join();

            // The request path comes from P02's Revit link.
            Assert.Equal("GET /P02/P02-R300.zip HTTP/1.1", pozadavek);
            Assert.Equal("Information", hlaska);
            // The saved file must match the served archive byte for byte.
            Assert.Equal(archiv, File.ReadAllBytes(cesta));
            File.Delete(cesta);
        }
    }
}
