using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using bradelix;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The bradelix dialogs (issue 10), each opened modally the way its caller opens it and driven
    /// by a timer: it fills fields, presses buttons and closes message boxes in between.
    /// </summary>
    public class DialogyTests : IDisposable
    {
        SluzbaDodavatele.Sluzba m_sluzba;
        // stored values the tests change, put back afterwards
        string m_jednPrutok = "", m_kod = "", m_kodreg = "";

        public DialogyTests()
        {
            Nastaveni.NactiUdaj("jednPrutok", ref m_jednPrutok);
            Nastaveni.NactiUdaj("kod", ref m_kod);
            Nastaveni.NactiUdaj("kodreg", ref m_kodreg);
        }

        public void Dispose()
        {
            if (m_sluzba != null)
                m_sluzba.Zastavit();
            Nastaveni.m_jednPrutok = m_jednPrutok.Length > 0 ? m_jednPrutok : "m3h";
            Nastaveni.UlozUdaj("jednPrutok", m_jednPrutok);
            Nastaveni.UlozUdaj("kod", m_kod);
            Nastaveni.UlozUdaj("kodreg", m_kodreg);
        }

        /// <summary>
        /// The main window as an empty Form (only Form's own constructor runs; frmAplikace's needs
        /// the whole program's data) with the fields the dialogs read. Message boxes get it as owner.
        /// </summary>
        static frmAplikace Aplikace()
        {
            frmAplikace app = (frmAplikace)FormatterServices.GetUninitializedObject(typeof(frmAplikace));
            typeof(Form).GetConstructor(Type.EmptyTypes).Invoke(app, null);
            app.m_prekladac = new evriVan.Slovnik();
            app.m_jazykAplikace = "AJ";
            return app;
        }

        static T Prvek<T>(Control okno, string nazev) where T : Control
        {
            return (T)okno.Controls.Find(nazev, true)[0];
        }

        static void Klik(Form okno, string tlacitko)
        {
            Button b = Prvek<Button>(okno, tlacitko);
            okno.BeginInvoke(new MethodInvoker(b.PerformClick));
        }

        /// <summary>
        /// Until the dialog of type T closes, every tick closes an open message box (counted in
        /// Hlasky) or, with the dialog on top, runs the next step. A step runs only after the
        /// message boxes its predecessor caused are closed, when kroky[i] returns true it is done.
        /// </summary>
        class Ovladac<T> where T : Form
        {
            public int Hlasky;
            public Timer Casovac = new Timer();

            public Ovladac(params Func<T, Ovladac<T>, bool>[] kroky)
            {
                int krok = 0;
                Casovac.Interval = 200;
                Casovac.Tick += delegate
                {
                    // the topmost window of this thread (other tests may have windows on theirs)
                    Form horni = null;
                    foreach (Form okno in Application.OpenForms)
                        if (!okno.InvokeRequired)
                            horni = okno;
                    if (horni is T)
                    {
                        if (krok < kroky.Length && kroky[krok]((T)horni, this))
                            krok++;
                    }
                    else if (horni != null && horni.Modal)
                    {
                        Hlasky++;
                        horni.Close();
                    }
                };
                Casovac.Start();
            }
        }

        [Fact]
        public void Nastaveni_ZmenaJednotkySeUlozi()
        {
            frmAplikace app = Aplikace();
            app.m_mapaJednTlaku = new Dictionary<string, string>();
            app.m_mapaJednPrutoku = new Dictionary<string, string>();
            app.m_mapaJednPrutoku.Add("m3h", "m3/h");
            app.m_mapaJednPrutoku.Add("ls", "l/s");
            app.m_mapaJednPrutoku.Add("lmin", "l/min");
            app.m_mapaJednRychlosti = new Dictionary<string, string>();
            app.m_mapaJednPlochy = new Dictionary<string, string>();
            app.m_mapaJednHmotnosti = new Dictionary<string, string>();
            Nastaveni.m_jednPrutok = "m3h";

            // the display text "l/s" stands for the code "ls"
            Ovladac<frmNastaveni> ovladac = new Ovladac<frmNastaveni>((okno, o) =>
            {
                Prvek<ComboBox>(okno, "cmbPrutok").SelectedItem = "l/s";
                Klik(okno, "btnOK");
                return true;
            });
            DialogResult vysledek = new frmNastaveni(app).ShowDialog();
            ovladac.Casovac.Stop();

            Assert.Equal(DialogResult.OK, vysledek);
            Assert.Equal("ls", Nastaveni.m_jednPrutok);
            string ulozeno = "";
            Nastaveni.NactiUdaj("jednPrutok", ref ulozeno);
            Assert.Equal("ls", ulozeno);
        }

        [Fact]
        public void Vlastnosti_PrejmenujeProjekt()
        {
            frmAplikace app = Aplikace();
            uiProjekt projekt = new uiProjekt();
            typeof(frmAplikace).GetField("m_CestaExeSouboru", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(app, AppDomain.CurrentDomain.BaseDirectory);
            typeof(frmAplikace).GetField("uiProjekt1", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(app, projekt);
            Nastaveni.m_nazev = "";
            projekt.NastavHlavniObjekty(app, true);

            Ovladac<frmVlastnosti> ovladac = new Ovladac<frmVlastnosti>((okno, o) =>
            {
                Prvek<TextBox>(okno, "txtNazev").Text = "Hala B";
                Prvek<TextBox>(okno, "txtZakaznik").Text = "Investor";
                Klik(okno, "btnOK");
                return true;
            });
            typeof(frmAplikace).GetMethod("tsAppVlastnosti_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(app, new object[] { null, EventArgs.Empty });
            ovladac.Casovac.Stop();

            Assert.Equal("Hala B", Nastaveni.m_nazev);
            Assert.Equal("Investor", Nastaveni.m_zakaznik);
            Assert.Equal("Hala B", Prvek<TreeView>(projekt, "tvProjekt").Nodes[0].Text);
        }

        [Fact]
        public void ZadaniKodu_ChybnyKodOdmitneAKodZustanePrazdny()
        {
            frmAplikace app = Aplikace();
            // a registration from yesterday: the login dialog is skipped, only the code is asked for
            Nastaveni.UlozUdaj("kodreg", DateTime.Now.AddDays(-1).Ticks.ToString());
            Nastaveni.UlozUdaj("kod", "");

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
            bool prihlasen = app.KontrolaPrihlaseni();
            ovladac.Casovac.Stop();

            Assert.False(prihlasen);
            Assert.Equal(1, ovladac.Hlasky);
            string kod = "";
            Nastaveni.NactiUdaj("kod", ref kod);
            Assert.Equal("", kod);
        }

        [Fact]
        public void LogUdaje_OdmitnutaRegistraceNeulozKodreg()
        {
            frmAplikace app = Aplikace();
            m_sluzba = SluzbaVTestu.Spustit("");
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
            Assert.Equal(1, ovladac.Hlasky);
            string kodreg = "";
            Nastaveni.NactiUdaj("kodreg", ref kodreg);
            Assert.Equal("", kodreg);
        }
    }
}
