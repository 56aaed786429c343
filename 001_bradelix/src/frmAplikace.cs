/*
 * Main application window: the constructor reads change records from a tab-separated file, opens
 * the translation dictionary, picks the saved language, creates the shared CAD editor object,
 * builds the controls and sizes the three side-by-side panels to a quarter of the screen width
 * each at the sides. The toolbar handlers then drive the project tree in uiProjekt1 (new, open,
 * save, print, properties, unit settings, language), while the other panels and dialogs call back
 * into the public members. ZaradDoProjektu files a configured product into the tree, and
 * VratParametryTisku pulls the print values for it from the editor's output parameters. The form
 * shares application-wide state through the static Nastaveni settings, and m_jmenoSouboru with
 * m_casUlozeni decide the save prompts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Management;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using evriVan;
using Microsoft.Win32;

namespace bradelix
{
    public partial class frmAplikace : System.Windows.Forms.Form
    {
        /// <summary>
        /// Project file name without folder or extension; empty means the project was never saved
        /// or opened, which makes Save propose the project name and ask before overwriting.
        /// </summary>
        string                  m_jmenoSouboru;
        /// <summary>
        /// Time of the last save or open; FormClosing asks to save only when at least 2 seconds
        /// have passed since this moment.
        /// </summary>
        DateTime                m_casUlozeni;
        /// <summary>
        /// Folder of the executable, always ending with a directory separator, so the Data
        /// subfolders can be combined directly onto it.
        /// </summary>
        string                  m_CestaExeSouboru;
        /// <summary>
        /// Translation dictionary shared with the other panels and dialogs, which receive this form
        /// through NastavHlavniObjekty.
        /// </summary>
        public Slovnik          m_prekladac;
        /// <summary>
        /// Current language code; NastavJazyk recognises CJ, NJ, AJ and FJ, and the constructor
        /// starts from AJ until a saved value that the dictionary offers replaces it.
        /// </summary>
        public string           m_jazykAplikace;
        public string           m_cestaOtevrenehoVck;
        public evriVanEditor   m_vklEditor;
        /// <summary>
        /// True when any installed program's display name contains the text passed to
        /// IsSoftwareInstalled in the constructor.
        /// </summary>
        public bool             m_bEdrawingsJePritomen;
        /// <summary>
        /// Change records keyed by table name; each value is an ArrayList of Zmena objects in the
        /// order the lines appear in the file.
        /// </summary>
        public Hashtable        m_mapaZmen;
        /// <summary>
        /// Unit key (as stored in the settings) mapped to the label shown to the user, for example
        /// "m3h" to "m3/h"; the other four maps below work the same way.
        /// </summary>
        public Dictionary<string, string>    m_mapaJednTlaku;
        public Dictionary<string, string>    m_mapaJednPrutoku;
        public Dictionary<string, string>    m_mapaJednRychlosti;
        public Dictionary<string, string>    m_mapaJednPlochy;
        public Dictionary<string, string>    m_mapaJednHmotnosti;

        #region constructor
        /// <summary>
        /// Konstruktor
        /// </summary>
        public frmAplikace()
        {
            // The order of the steps below matters: the dictionary and language must exist before
            // the editor is created with that language, and the editor must exist before
            // NastavJazyk, which writes the language into it.
            m_jmenoSouboru = "";
            // Set one day back so a project that was never saved counts as unsaved when the window
            // is closed.
            m_casUlozeni = DateTime.Now.AddDays(-1);
            m_jazykAplikace = "AJ";
            m_cestaOtevrenehoVck = "";
            m_mapaZmen = new Hashtable();
            m_mapaJednTlaku = new Dictionary<string, string>();
            m_mapaJednPrutoku = new Dictionary<string, string>();
            m_mapaJednRychlosti = new Dictionary<string, string>();
            m_mapaJednPlochy = new Dictionary<string, string>();
            m_mapaJednHmotnosti = new Dictionary<string, string>();

            // zjištění, jestli na PC je instalován edrawings
            m_bEdrawingsJePritomen = IsSoftwareInstalled("edrawing");

            //nastaveni desetinne tecky - kvuli korektnimu prevodu textu a cisel pro xml
            System.Globalization.CultureInfo ci = (System.Globalization.CultureInfo)System.Threading.Thread.CurrentThread.CurrentCulture.Clone();
            // The culture is cloned first because the thread's current culture can be read-only;
            // with "." as the decimal separator, numbers parse and format the same way on every
            // regional setting.
            ci.NumberFormat.NumberDecimalSeparator = ".";
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;
            
            // cesta exe souboru
            m_CestaExeSouboru = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                 
            // nacteni zmen ze souboru
            NactiZmeny(Path.Combine(m_CestaExeSouboru, "Data", "Strom", "zmeny.txt"), ref m_mapaZmen);

            // vytvorim slovnik pro preklady
            m_prekladac = new Slovnik();
            // Receives the non-fatal problems found while opening the dictionary; they are listed
            // to the user after a successful open.
            ArrayList chyby = new ArrayList();
            
            // On failure the message is shown without translation, since no dictionary is
            // available to translate it.
            if (!m_prekladac.OtevriSlovnik(Path.Combine(m_CestaExeSouboru, "Data", "Slovnik", "slovnikApp.txt"), out chyby))
            {
                MessageBox.Show(this, "Nepodařilo se otevřít slovník pro překlady. Aplikace bude ukončena." , "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Information);
                System.Windows.Forms.Application.Exit();
            }

            // vypsani chybove hlasky pri chybe behem otevirani slovniku
            if (chyby.Count > 0)
            {
                // The translated heading is followed by one problem per line; for two problems the
                // text becomes heading, newline, first, newline, second.
                string hlaska = m_prekladac.PrelozSlovo("frmApl_chybyOtevSlovniku", m_jazykAplikace);

                foreach (string s in chyby)
                {
                    hlaska += ("\n" + s);
                }
                MessageBox.Show(this, hlaska, m_prekladac.PrelozSlovo("obecne_upozorneni", m_jazykAplikace), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // nacteni jazyka z nastaveni
            string klic = "jazyk";
            // The language is read from the user settings first; when that gives an empty string,
            // the second settings source is tried.
            string hod = "";
            Nastaveni.NactiUdaj(klic, ref hod);
            
            if (hod == "")
            {
                Nastaveni.NactiUdajLM(klic, ref hod);
            }

            // A saved language is taken only when the dictionary lists it; otherwise, including
            // when nothing was saved, the language stays AJ.
            ArrayList jazyky = m_prekladac.DostupneJazyky();
            for (int i = 0; i < jazyky.Count; i++)
            {
                if (jazyky[i].ToString() == hod)
                {
                    m_jazykAplikace = hod;
                    break;
                }
            }

            //vytvoření objektu pro element editor
            m_vklEditor = VytvoritCadEditor();
            
            // InitializeComponent runs only after the editor is created, so the user controls
            // exist before NastavJazyk and NastavInformaceOjednotkach touch them.
            InitializeComponent();
            NastavInformaceOjednotkach();
            // The true argument asks the panels to fill the project tree during this first setup,
            // unlike the menu handlers, which pass false.
            NastavJazyk(m_jazykAplikace, true);

            // The panel widths are computed from the screen's working area, not from the form,
            // because the form is being maximised at this point.
            WindowState = FormWindowState.Maximized;
            
            //manualni nastaveni pozic SPLITTERu podle ctvrtiny sirky obrazovky
            int sirka = Screen.GetWorkingArea(this).Width;
            int vyska = Screen.GetWorkingArea(this).Height;

            // Example: a working area 1920 pixels wide gives side panels of 480 pixels each and
            // 960 for the middle panel.
            ZakladniVzhledOkna(vyska, sirka, false);

            // nastaveni vychoziho stavu aplikace
            VychoziStavAplikace();
            
            // zobrazeni historie vzniku 
            ZobrazeniHistorieVzniku();
        }
        #endregion

        #region NactiZmeny
        /// <summary>
        /// Reads the change list into mapaZmen. Each line is split on tabs, and only lines with
        /// exactly five fields are used: number, table name, product code, a text value and a flag
        /// that is true only for "1". For example the line "3, TAB, K1, x, 1" (tab-separated) adds
        /// Zmena(3, "TAB", "K1", "x", true) to the list stored under "TAB".
        /// </summary>
        private void NactiZmeny(string cestaSouboru, ref Hashtable mapaZmen)
        {
            string oddelovac = "\t";

            // nacteni ze souboru
            ArrayList pole = new ArrayList();

            try
            {
                // The file is read with Windows code page 1250.
                System.Text.Encoding encoding = Encoding.GetEncoding(1250);
                using (StreamReader reader = new StreamReader(cestaSouboru, encoding))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        pole.Add(line);
                    }
                }
            }
            catch
            {
                // Any read error, such as a missing file, ends the method before a single record
                // is added, so the map stays as the caller passed it.
                return;
            }

            ArrayList pomPole = new ArrayList();
            for (int i = 0; i < pole.Count; i++)
            {
                // The same list is reused for every line and must be emptied first, because
                // VratRetezecVpoli only appends to it.
                pomPole.Clear();

                string zaznam = pole[i].ToString();

                // Rozdělím si string na jednotlivé položky databáze
                VratRetezecVpoli(zaznam, ref pomPole, oddelovac);

                // kontrola poctu zaznamu
                if (pomPole.Count == 5)
                {
                    // The table name is the key used to group records.
                    string nazevTableName = pomPole[1].ToString();
                    string kodProduktu = pomPole[2].ToString();
                    bool bKniha = false;
                    // Any flag value other than the exact text "1" leaves the flag false.
                    if (pomPole[4].ToString() == "1")
                    {
                        bKniha = true;
                    }
                    Zmena z = new Zmena(Global.ToInt(pomPole[0]), nazevTableName, kodProduktu, pomPole[3].ToString(), bKniha);

                    ArrayList polePomocne;
                    // The first record for a table creates its list; later records with the same
                    // table name are appended to that list, so duplicates are kept.
                    if (mapaZmen.Contains(nazevTableName))
                    {
                        polePomocne = (ArrayList)mapaZmen[nazevTableName];
                    }
                    else
                    {
                        polePomocne = new ArrayList();
                        mapaZmen.Add(nazevTableName, polePomocne);
                    }
                    polePomocne.Add(z);
                }
            }


        }

        #endregion

        #region KontrolaPrihlaseni
        /// <summary>
        /// Checks the registration stored in the settings. The stored "kod" is read as a tick count
        /// (a date) and is valid only when it equals "kodreg", is no older than one year and, in
        /// its last 30 days, the user declines to renew. Example: a registration 340 days old falls
        /// 5 days into the renewal window, so the question is asked. Returns true when the
        /// registration stays valid or a new code is entered in the code dialog.
        /// </summary>
        public bool KontrolaPrihlaseni()
        {
            bool provedKlicovaniUzivatele = true;
            // probehne kontrola regKodu vs kodu
            string regKluc = "kodreg";
            string regHod = "";
            Nastaveni.NactiUdaj(regKluc, ref regHod);
            string kluc = "kod";
            string hod = "";
            Nastaveni.NactiUdaj(kluc, ref hod);
            // Despite its name, this flag is true while the registration still counts as valid,
            // and the method returns it.
            bool bHodnotyPrazdne = true;
            if ((hod.Length <= 0) || (regHod != hod))
            {
                bHodnotyPrazdne = false;
            }

            // hodnoty jsou vporadku, probehne kontrola 1 leteho intervalu
            if (bHodnotyPrazdne == true)
            {
                 // The stored text is turned into ticks and then into the registration date.
                 long reg = Global.ToLong(hod);
                    DateTime regLeta = new DateTime(reg);

                // A registration older than one year counts as invalid.
                if (regLeta < DateTime.Now.AddYears(-1))
                {
                    bHodnotyPrazdne = false;
                }

                // hodnoty stale jsou vporadku - probehne kontrola 30 denniho vyprseni
                if (bHodnotyPrazdne == true)
                {
                    // From 30 days before the one-year expiry the user is asked; the message shows
                    // the expiry date.
                    if (regLeta.AddYears(1).AddDays(-30) < DateTime.Now)
                    {
                        string txt = "frmApl_vyprseniRegistrace";
                        m_prekladac.PrelozSlovo(ref txt, m_jazykAplikace); 
                        txt = String.Format(txt, regLeta.AddYears(1).ToShortDateString());

                        if (System.Windows.Forms.DialogResult.Yes == System.Windows.Forms.MessageBox.Show(this, txt, m_prekladac.PrelozSlovo("obecne_otazka", m_jazykAplikace), MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                        {
                            // Answering Yes marks the registration invalid so that the code dialog
                            // below opens to renew it.
                            bHodnotyPrazdne = false;
                        }

                    }
                }
            }

            // pokud nejsou hodnoty kompletni - v registru zadan byl neplatny kluc
            if (bHodnotyPrazdne == false)
            {
                // The date is now taken from "kodreg"; when it is more than 30 days old, the login
                // dialog must be confirmed before the code dialog appears, and cancelling the
                // login skips the code dialog so the method returns false.
                long regCas = Global.ToLong(regHod);
                DateTime regDatum = new DateTime(regCas);

                // registrace starsi nez 30 dni - nejprve se zadaji prihlasovaci udaje
                if ((regDatum < DateTime.Now.AddDays(-30)) && (new frmLogUdaje(this).ShowDialog() != DialogResult.OK))
                {
                    provedKlicovaniUzivatele = false;
                }

                // The code dialog is the only way back to a valid result once the checks above
                // have failed.
                if (provedKlicovaniUzivatele == true)
                {
                    // zobrazeni dialogu pro zadani kodu
                    frmZadaniKodu dialog = new frmZadaniKodu(this);
                    DialogResult result = dialog.ShowDialog();

                    if (result == DialogResult.OK)
                    {
                        bHodnotyPrazdne = true;
                    }
                }

            }

            // The caller receives false when the user cancelled either dialog.
            return bHodnotyPrazdne;
        }

        #endregion

        #region KontrolaCislaVerse

        /// <summary>
        /// Asks the web service whether a newer release than the one given exists. Returns false
        /// only when a newer one is reported and the user confirms the dialog, which the caller
        /// uses to stop the application.
        /// </summary>
        public bool KontrolaCislaVerse()
        {
            DataTable vychozi = new DataTable();
            webKomunikace komunikace = new webKomunikace(this);

            // The table filled here is handed to the dialog that describes the new release.
            if (komunikace.KontrolaNaNoveVerseNaWebu("v015.04.25", ref vychozi) == true)
            {
                return true;
            }
            else
            {
                frmNovaVerseNaWebu dialog = new frmNovaVerseNaWebu(this, vychozi);
                // OK in the release dialog means the user wants the download, so false is
                // returned.
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // uživatel si bude chtít stáhnout šablonu a proto ukončím práci s touto aplikací
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        #endregion

        #region ZobrazeniHistorieVzniku

        /// <summary>
        /// Shows the history dialog once for each new version string: the stored version is
        /// compared, and on a difference the new one is saved before the dialog opens, so the
        /// dialog is not shown again on the next start.
        /// </summary>
        private void ZobrazeniHistorieVzniku()
        {
            string klic = "verse";
            string hod = "";
            Nastaveni.NactiUdaj(klic, ref hod);
            string verse = "v015.04.25";

            // The same version as the last run: nothing to show.
            if (hod == verse)
            {
                return;
            }

            // nova verze - ulozim aktualni
            Nastaveni.UlozUdaj(klic, verse);

            // The dialog is modal, so the constructor continues only after it is closed.
            frmHistorie dialog = new frmHistorie(this);
            dialog.ShowDialog();
        }

        #endregion

        #region NastavInformaceOjednotkach

        /// <summary>
        /// Loads the five selected units from the settings, falling back to Pa, m3h, ms, m2 and kg
        /// when a stored value is empty, then fills the maps from unit key to display label.
        /// Dictionary.Add throws on a duplicate key, so this method may run only once for the form,
        /// which the constructor ensures.
        /// </summary>
        private void NastavInformaceOjednotkach()
        {
            // The static fields are passed by reference so the settings write straight into them.
            Nastaveni.NactiUdaj("jednTlak", ref Nastaveni.m_jednTlak);
            if (Nastaveni.m_jednTlak.Length == 0)
            {
                Nastaveni.m_jednTlak = "Pa";
            }
            Nastaveni.NactiUdaj("jednPrutok", ref Nastaveni.m_jednPrutok);
            if (Nastaveni.m_jednPrutok.Length == 0)
            {
                Nastaveni.m_jednPrutok = "m3h";
            }
            Nastaveni.NactiUdaj("jednRychlost", ref Nastaveni.m_jednRychlost);
            if (Nastaveni.m_jednRychlost.Length == 0)
            {
                Nastaveni.m_jednRychlost = "ms";
            }
            Nastaveni.NactiUdaj("jednPlocha", ref Nastaveni.m_jednPlocha);
            if (Nastaveni.m_jednPlocha.Length == 0)
            {
                Nastaveni.m_jednPlocha = "m2";
            }
            Nastaveni.NactiUdaj("jednHmotnost", ref Nastaveni.m_jednHmotnost);
            if (Nastaveni.m_jednHmotnost.Length == 0)
            {
                Nastaveni.m_jednHmotnost = "kg";
            }

            // The keys match the stored unit values, so Nastaveni.m_jednTlak can be used directly
            // to look up its label.
            m_mapaJednTlaku.Add("Pa", "Pa");
            m_mapaJednTlaku.Add("MPa", "MPa");
            m_mapaJednTlaku.Add("kPa", "kPa");
            m_mapaJednTlaku.Add("bar", "bar");
            m_mapaJednTlaku.Add("at", "at");
            m_mapaJednTlaku.Add("atm", "atm");
            m_mapaJednTlaku.Add("Torr", "Torr");
            m_mapaJednTlaku.Add("psi", "psi");
            m_mapaJednTlaku.Add("mmH2O", "mm H2O");       
            
            m_mapaJednPrutoku.Add("m3s", "m3/s");
            m_mapaJednPrutoku.Add("m3min", "m3/min");
            m_mapaJednPrutoku.Add("m3h", "m3/h");
            m_mapaJednPrutoku.Add("ls", "l/s");
            m_mapaJednPrutoku.Add("lmin", "l/min");
            m_mapaJednPrutoku.Add("lh", "l/h");
            m_mapaJednPrutoku.Add("cfs", "cf/s");
            m_mapaJednPrutoku.Add("cfmin", "cf/min");
            m_mapaJednPrutoku.Add("cfh", "cf/h");

            m_mapaJednRychlosti.Add("ms", "m/s");
            m_mapaJednRychlosti.Add("kmh", "km/h");
            m_mapaJednRychlosti.Add("mmin", "m/min");
            m_mapaJednRychlosti.Add("MPH", "MPH");

            m_mapaJednPlochy.Add("mm2", "mm2");
            m_mapaJednPlochy.Add("cm2", "cm2");
            m_mapaJednPlochy.Add("dm2", "dm2");
            m_mapaJednPlochy.Add("m2", "m2");
            m_mapaJednPlochy.Add("sqin", "sq in");
            m_mapaJednPlochy.Add("sqft", "sq ft");

            m_mapaJednHmotnosti.Add("kg", "kg");
            m_mapaJednHmotnosti.Add("g", "g");
            m_mapaJednHmotnosti.Add("lb", "lb");
        }

        #endregion

        #region VychoziStavAplikace

        /// <summary>
        /// Puts the range tree and middle panel back to their starting state; used at start-up,
        /// after a new project, after opening a file and after a change of units.
        /// </summary>
        private void VychoziStavAplikace()
        {
            uiVyrobniRozsah1.VybratZakladniNode();

            //prekresleni informaci o rozsahu
            uiVyrobniRozsah1.PrekreslitStredniPanel();

            //pokud je pred spustenim aplikace Bradelix zobrazen vykres, po spusteni je nutne tento vymazat,
            //aby se nezobrazila retezena hláška
            this.StredniPanel.ResetNoduProZobrazeni();
        }

        #endregion

        #region CestaExeSouboru

        /// <summary>
        /// The executable's folder, always with a trailing separator.
        /// </summary>
        public string CestaExeSouboru
        {
            get
            {
                return m_CestaExeSouboru;
            }
        }

        #endregion

        #region ZakladniVzhledOkna
        /// <summary>
        /// Gives each side panel a quarter of the width, rounded, and the middle panel the rest.
        /// Math.Round rounds halves to the even number, so a width of 1602 gives 400.5 and then 400
        /// per side, leaving 802 for the middle. The last flag is passed to the middle panel only:
        /// the constructor passes false, and a resize passes true.
        /// </summary>
        private void ZakladniVzhledOkna(int vyskaOkna, int sireOkna, bool bNastavitObsahVck)
        {
            // The width is converted to double first so the quarter is not cut off by integer
            // division.
            int sirkaPanelu = Global.ToInt(Math.Round((double)sireOkna / 4));

            splitterLevy.SplitPosition = sirkaPanelu;
            splitterPravy.SplitPosition = sirkaPanelu;

            uiProjekt1.ZakladniVzhledOkna(vyskaOkna);
            uiVyrobniRozsah1.ZakladniVzhledOkna(vyskaOkna);
            // The middle panel gets the width minus both side panels; the splitter widths are not
            // subtracted.
            uiStred1.ZakladniVzhledOkna(vyskaOkna, sireOkna - sirkaPanelu - sirkaPanelu, bNastavitObsahVck);
        }

        #endregion

        #region Preklad

        /// <summary>
        /// Applies the current language to the window title and every toolbar, label and menu text;
        /// the title gets the version string through a format placeholder.
        /// </summary>
        private void Preklad()
        {
            // The translated title must contain a {0} placeholder for the version.
            this.Text = String.Format(m_prekladac.PrelozSlovo("frmApl_Nazev", m_jazykAplikace), "v015.04.25");

            tsAppNovy.ToolTipText = m_prekladac.PrelozSlovo("frmApl_tsAppNovy", m_jazykAplikace);
            tsAppOpen.ToolTipText = m_prekladac.PrelozSlovo("frmApl_tsAppOpen", m_jazykAplikace);
            tsAppSave.ToolTipText = m_prekladac.PrelozSlovo("frmApl_tsAppSave", m_jazykAplikace);
            tsAppVlastnosti.ToolTipText = m_prekladac.PrelozSlovo("frmApl_tsAppVlastnosti", m_jazykAplikace);
            tsAppPrintPrev.ToolTipText = m_prekladac.PrelozSlovo("frmApl_tsAppPrintPrev", m_jazykAplikace);
            tsAppPrint.ToolTipText = m_prekladac.PrelozSlovo("frmApl_tsAppPrint", m_jazykAplikace);
            tsAppAbout.ToolTipText = m_prekladac.PrelozSlovo("frmApl_tsAppAbout", m_jazykAplikace);
            tsbNastaveniProgramu.ToolTipText = m_prekladac.PrelozSlovo("frmApl_tsbNastaveniProgramu", m_jazykAplikace);
            
            lblNadpisRozsah.Text = m_prekladac.PrelozSlovo("frmApl_lblNadpisRozsah", m_jazykAplikace);
            lblNadpisVybranyRozsah.Text = m_prekladac.PrelozSlovo("frmApl_lblNadpisVybranyRozsah", m_jazykAplikace);
            
            tsbJazyk.ToolTipText = m_prekladac.PrelozSlovo("frmApl_tsbJazyk", m_jazykAplikace);
            tsbJazykVybrany.ToolTipText = m_prekladac.PrelozSlovo("frmApl_tsbJazyk", m_jazykAplikace);
            miJcj.Text = m_prekladac.PrelozSlovo("frmApl_miJcj", m_jazykAplikace);
            miJaj.Text = m_prekladac.PrelozSlovo("frmApl_miJaj", m_jazykAplikace);
            miJnj.Text = m_prekladac.PrelozSlovo("frmApl_miJnj", m_jazykAplikace);
            miJfj.Text = m_prekladac.PrelozSlovo("frmApl_miJfj", m_jazykAplikace);
        }

        #endregion

        #region Propety
        public uiStred StredniPanel
        {
            get { return uiStred1; }
        }

        public uiVyrobniRozsah PanelVyrobnihoRozsahu
        {
            get { return uiVyrobniRozsah1; }
        }

        #endregion

        #region tsAppSave_Click
        /// <summary>
        /// After saving, the language switch is updated because it is hidden once a project is set.
        /// </summary>
        private void tsAppSave_Click(object sender, System.EventArgs e)
        {
            Save();
            // This runs even when the save dialog was cancelled.
            AktualizovatDostupnostPrepinaniJazyka();
        }
        #endregion

        #region Save
        /// <summary>
        /// Asks for a file and writes the project text from uiProjekt1 to it. A first save proposes
        /// the project name and warns before overwriting; later saves propose the last file name
        /// without that warning. Cancelling leaves the name and save time unchanged.
        /// </summary>
        private void Save()
        {
            SaveFileDialog saveDialog = new SaveFileDialog();
            saveDialog.DefaultExt = "mns";
            saveDialog.Filter = string.Format("{0} (*.mns)|*.mns", m_prekladac.PrelozSlovo("frmApl_MnsSoubory", m_jazykAplikace));
            saveDialog.Title = m_prekladac.PrelozSlovo("frmApl_ukladaniMns", m_jazykAplikace);
            //pokud se jedna o nove ulozeni - nazev navrzenej a overuju si, kdyz je vybran jiz soubor pot vubec
            if (m_jmenoSouboru.Length == 0)
            {
                // No file yet: the project name is offered as the file name.
                saveDialog.FileName = this.uiProjekt1.VratNazevProjektu();
                saveDialog.OverwritePrompt = true;
            }
            else
            {
                // The stored name has no folder, so only the file name is proposed.
                saveDialog.FileName = m_jmenoSouboru;
                saveDialog.OverwritePrompt = false;
            }

            if (saveDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {                                        
                return;
            }
                                                 
            // The name is remembered before writing, so it stays even when the write below fails.
            m_jmenoSouboru = Path.GetFileNameWithoutExtension(saveDialog.FileName);

            string cestaNovehoSouboru = saveDialog.FileName;
            string infoProUlozeni = uiProjekt1.VratInfoProUlozeni();

            try
            {
                // The file is written as UTF-16 and replaces any existing content, because the
                // append argument is false.
                Encoding encoding = Encoding.Unicode;
                using (StreamWriter writer = new StreamWriter(cestaNovehoSouboru, false, encoding))
                {
                    writer.Write(infoProUlozeni);
                }
            }
            catch (Exception ex)
            {
                // The project stays unsaved, so closing still asks to save it.
                MessageBox.Show(this, ex.Message, m_prekladac.PrelozSlovo("obecne_chyba", m_jazykAplikace), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Reached only after a successful write; the closing check compares against this time.
            m_casUlozeni = DateTime.Now;
        }
        #endregion

        #region tsAppOpen_Click
        /// <summary>
        /// Opens a project file chosen by the user. The file name and open time are stored first so
        /// closing soon after does not prompt, then the tree is loaded, the start state restored,
        /// the project recalculated for the current unit settings and the tree root selected.
        /// </summary>
        private void tsAppOpen_Click(object sender, System.EventArgs e)
        {
            OpenFileDialog openDialog = new OpenFileDialog();
            openDialog.DefaultExt = "mns";
            openDialog.Filter = string.Format("{0} (*.mns)|*.mns" ,m_prekladac.PrelozSlovo("frmApl_MnsSoubory" , m_jazykAplikace));
            openDialog.Title = m_prekladac.PrelozSlovo("frmApl_otevreniMns" , m_jazykAplikace);

            if (openDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            string cestaSouboru = openDialog.FileName;
            // Later saves propose this name.
            m_jmenoSouboru = Path.GetFileNameWithoutExtension(cestaSouboru);
            m_casUlozeni = DateTime.Now;

            this.uiProjekt1.OtevritSoubor(cestaSouboru);
            // The recalculation below loads every part into the editor, so the configurator on screen
            // is cleared as after a change of units.
            VychoziStavAplikace();

            // This must run after VychoziStavAplikace, following the same order as the units
            // handler.
            this.uiProjekt1.AktualizovatProjektDleNastaveniAplikace();
            this.uiProjekt1.OznacKorenStromu();
            AktualizovatDostupnostPrepinaniJazyka();
        }
        #endregion

        #region VytvoritCadEditor
        //vytvoření elementEditoru
        private evriVanEditor VytvoritCadEditor()
        {
            // Ends the program when Data\INI is missing, as nothing can be configured without it.
            // Errors from creation or dictionary setup are shown, but the editor is still returned.
            string jmenoINI = "vklCAD.ini";
            // The INI folder must exist inside the Data folder next to the executable.
            string adresarINI = Path.Combine(this.m_CestaExeSouboru, "Data", "INI");

            //pokud neexistuje ini adresar - ukoncim metodu
            if (Directory.Exists(adresarINI) == false)
            {
                MessageBox.Show(null, "Nepodařilo se najít adresář '" + adresarINI + "' s INI soubory. ", "Chyba", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Environment.Exit(1);
                return null;
            }

            // A new error list is made for each stage so that each message box shows only that
            // stage's errors.
            Chyby chyby = new Chyby();

            //vytvoření objektu
            evriVanEditor vklEditor = evriVanEditor.VytvoritObjekt(this.m_CestaExeSouboru, Path.Combine(adresarINI, jmenoINI), ref chyby);

            if (chyby.SeznamChyb.Count > 0)
            {
                ZobrazChyby(chyby);
            }

            //pokud se jedná o verzi VKLCAD
            if (evriVanView.IDProdukt == "VKLCAD")
            {
                evriVan.Nastaveni.c_Klic = "Software\\Lorberia\\Bradelix45";
            }

            //nastavení parametrů
            TypDatabaze typDatabaze = TypDatabaze.mdb;
            string kCATALOGPATH = Path.Combine(this.m_CestaExeSouboru, "Data", "Komponenty");
            // The parts catalogue is read as a database from the Data\Komponenty folder.
            vklEditor.TypDB = typDatabaze;
            vklEditor.CestaTabulkyKnihovna = kCATALOGPATH;
            string jazyk = m_jazykAplikace;
            string CESTA_SLOVNIKA = Path.Combine(this.m_CestaExeSouboru, "Data", "Komponenty", "SDILENE", "slovnik.txt");
            // The editor starts with the language chosen in the constructor; NastavJazyk updates
            // it later.
            vklEditor.SlovnikVybranyJazyk = jazyk;
            vklEditor.SlovnikCesta = CESTA_SLOVNIKA;

            //nastavení slovníku
            chyby = new Chyby();
            // The dictionary path and language are set as properties and are also passed here,
            // where the dictionary is actually loaded.
            vklEditor.NastavitSlovnik(CESTA_SLOVNIKA, jazyk, ref chyby);

            if (chyby.SeznamChyb.Count > 0)
            {
                ZobrazChyby(chyby);
            }

            return vklEditor;
        }
        #endregion

        #region ZaradDoProjektu
        /// <summary>
        /// Files a configured product into the project tree. With bNovyProdukt false, the selected
        /// node must be a part, and its values are replaced. With bNovyProdukt true, a new part is
        /// added: under the selected node when that is not a part, or next to the selected part
        /// under the same parent. In both cases the bill of materials is updated and the edited or
        /// new node becomes selected.
        /// </summary>
        public void ZaradDoProjektu(bool bNovyProdukt, int pocetKusu, string nazev, string objednavkoveCislo,NodeProdukt nodeP, ArrayList poleUzivVstupu, string pozice, string cestaObrazku, 
                                    string provedeni, string prutok, string rychlost , string tlakZtrata, string rozmery, string lwa, string hmotnost, string plocha, 
                                    string rel63, string rel125, string rel250, string rel500, string rel1000, string rel2000, string rel4000, string rel8000, 
                                    string nadpisHlakustiky, ArrayList pole0Akustiky, ArrayList pole1Akustiky, ArrayList pole2Akustiky, ArrayList pole3Akustiky, ArrayList pole4Akustiky, ArrayList pole5Akustiky,
				                    string tiskovaPoznamka, string rozsahTlakCidla, string maxRychlostMedia,
				                    string nadpisRegulace, string podnadpis2Regulace, string podnadpis3Regulace, ArrayList pole11regulace,  ArrayList pole12regulace,  ArrayList pole13regulace,
                                    ArrayList pole21regulace,  ArrayList pole22regulace,  ArrayList pole23regulace,  ArrayList pole24regulace,  ArrayList pole25regulace,  ArrayList pole26regulace, ArrayList pole31regulace
                                    
                                    )
        {
            // Nothing selected in the project tree: an error is shown and nothing changes.
            object selectedNode = this.uiProjekt1.VratSelectedNode();

            //kontrola
            if (selectedNode == null)
            {
                string hlaska = "uiProjekt_chybaZarazeni1";
                m_prekladac.PrelozSlovo(ref hlaska, m_jazykAplikace);
                MessageBox.Show(this, hlaska, m_prekladac.PrelozSlovo("obecne_chyba", m_jazykAplikace), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // zjistím si, jestli se nejedna o uzel vlastniho dilu - v tomto pripade je cilem uzel nadrazeneho dilu
            bool bJedenDil = true;
            // The flag is true whenever the selected node is not a part, for example the project
            // root.
            if (selectedNode is NodeDil)
            {
                bJedenDil = false;
            }

            // testovani, jestli se jedna o uzel dilu a pokud ano, jestli je pouze jeden
            if ((bJedenDil == true) && (bNovyProdukt == false))
            {
                // Updating requires a selected part; any other node gives an error.
                string hlaska = "uiProjekt_chybaZarazeni2";
                m_prekladac.PrelozSlovo(ref hlaska, m_jazykAplikace);
                MessageBox.Show(this, hlaska, m_prekladac.PrelozSlovo("obecne_chyba", m_jazykAplikace), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            } 
            
            // jedna se o konkretni dil
            if (bNovyProdukt == false )
            {
                // aktualizace vybraneho
                //nastavení a znovu vygenerování textu
                NodeDil akDil = (NodeDil)selectedNode;
                // The lists are stored by reference, not copied, so the part shares them with the
                // caller.
                akDil.PoleUzivVstupu = poleUzivVstupu;

                akDil.ObjednavkoveCislo = objednavkoveCislo;
                akDil.Nazev = nazev;
                akDil.PocetKusu = pocetKusu;
                akDil.Pozice = pozice;
                // The node text is regenerated only after the count, name, order number and
                // position are assigned.
                akDil.Text = this.uiProjekt1.VratPopisNodu(akDil);
                akDil.TiskovaPoznamka = tiskovaPoznamka;

                akDil.CestaObrazek = cestaObrazku;
                akDil.Provedeni = provedeni;
                akDil.Prutok = prutok;
                akDil.Rychlost = rychlost;
                akDil.TlakZtrata = tlakZtrata;
                akDil.Rozmery = rozmery;
                akDil.RozsahTlakCidla = rozsahTlakCidla;
                akDil.MaxRychlostMedia = maxRychlostMedia;
                akDil.Lwa = lwa;
                akDil.Hmotnost = hmotnost;
                akDil.Plocha = plocha;

                akDil.Lrel63 = rel63;
                akDil.Lrel125 = rel125;
                akDil.Lrel250 = rel250;
                akDil.Lrel500 = rel500;
                akDil.Lrel1000 = rel1000;
                akDil.Lrel2000 = rel2000;
                akDil.Lrel4000 = rel4000;
                akDil.Lrel8000 = rel8000;

                akDil.NadpisHlakustiky = nadpisHlakustiky;
                akDil.Pole0Akustiky = pole0Akustiky;
                akDil.Pole1Akustiky = pole1Akustiky;
                akDil.Pole2Akustiky = pole2Akustiky;
                akDil.Pole3Akustiky = pole3Akustiky;
                akDil.Pole4Akustiky = pole4Akustiky;
                akDil.Pole5Akustiky = pole5Akustiky;

                akDil.TiskNadpisRegulace = nadpisRegulace;
                akDil.TiskPodnadpis2Regulace = podnadpis2Regulace;
                akDil.TiskPodnadpis3Regulace = podnadpis3Regulace;
                akDil.TiskPole11Regulace = pole11regulace;
                akDil.TiskPole12Regulace = pole12regulace;
                akDil.TiskPole13Regulace = pole13regulace;
                akDil.TiskPole21Regulace = pole21regulace;
                akDil.TiskPole22Regulace = pole22regulace;
                akDil.TiskPole23Regulace = pole23regulace;
                akDil.TiskPole24Regulace = pole24regulace;
                akDil.TiskPole25Regulace = pole25regulace;
                akDil.TiskPole26Regulace = pole26regulace;
                akDil.TiskPole31Regulace = pole31regulace;

                // aktualizace udaju v BOM
                this.uiProjekt1.ZaradAktualizujDilvBOM(akDil);
                //nastaveni nove vygenerovaneho    
                this.uiProjekt1.NastavSelectedNode(akDil);

            }
            else
            // novy produkt v projektu
            {
                // For a new product the parent node is chosen here.
                TreeNode nadrazenyNode = null;
                if (bJedenDil == true)
                {
                    nadrazenyNode = (TreeNode)selectedNode;
                }
                else
                {
                    // Selecting a part adds the new part as its sibling, not as its child.
                    nadrazenyNode = ((NodeDil)selectedNode).Parent;
                }

                // The constructor takes the same values in the same order as the update branch
                // assigns them.
                NodeDil novyDil = new NodeDil(pocetKusu, nazev, objednavkoveCislo, nodeP, poleUzivVstupu, pozice, cestaObrazku, 
                                            provedeni, prutok, rychlost, tlakZtrata, rozmery, lwa, hmotnost, plocha, 
                                            rel63, rel125, rel250, rel500, rel1000, rel2000, rel4000, rel8000, 
                                            nadpisHlakustiky, pole0Akustiky, pole1Akustiky, pole2Akustiky, pole3Akustiky, pole4Akustiky, pole5Akustiky,
                                            tiskovaPoznamka, rozsahTlakCidla, maxRychlostMedia,
                                            nadpisRegulace, podnadpis2Regulace, podnadpis3Regulace, pole11regulace, pole12regulace, pole13regulace, 
                                            pole21regulace, pole22regulace, pole23regulace, pole24regulace, pole25regulace, pole26regulace, 
                                            pole31regulace);

                //nastavení textu
                novyDil.Text = this.uiProjekt1.VratPopisNodu(novyDil);

                // The node is added to the tree before it is filed into the bill of materials and
                // selected.
                nadrazenyNode.Nodes.Add(novyDil);
                // zaradim do BOM
                this.uiProjekt1.ZaradAktualizujDilvBOM(novyDil);
                //nastavení právě vloženého
                this.uiProjekt1.NastavSelectedNode(novyDil);
            }

            // Focus returns to the project panel in both branches.
            this.uiProjekt1.FocusNaPanel();
        }
        #endregion

        #region NastavNadpisSelektoru
        /// <summary>
        /// Passes the request to the middle panel.
        /// </summary>
        public void NastavNadpisSelektoru()
        {
            this.uiStred1.NastavNadpisSelektoru();
        }

        #endregion

        #region ZobrazChyby

        /// <summary>
        /// Shows all error descriptions joined in one message box; an empty list shows nothing.
        /// </summary>
        public void ZobrazChyby(Chyby chyby)
		{
			// Callers can pass any error list without checking it first.
			if (chyby.SeznamChyb.Count == 0) return;

			string hlaska = "";
			for (int i = 0; i<chyby.SeznamChyb.Count; i++) 
			{
				Chyba chyba = (Chyba) chyby.SeznamChyb[i];
				hlaska += chyba.Popis;
				// Each description is followed by a space, so the message ends with a trailing
				// space.
				hlaska += " ";
			}
			// The message box has no owner or title.
			MessageBox.Show(hlaska); 
		}
        #endregion

        #region tsAppAbout_Click

        private void tsAppAbout_Click(object sender, System.EventArgs e)
        {
            frmOProgramu dialog = new frmOProgramu(this);
            dialog.ShowDialog();
        }
        #endregion 
   
        #region tsAppNovy_Click
        /// <summary>
        /// Clears the project and returns to the start state. The question appears only when the
        /// tree contains a part.
        /// </summary>
        private void tsAppNovy_Click(object sender, System.EventArgs e)
        {
            // Yes saves first, No continues without saving, Cancel keeps the project as it is.
            if (uiProjekt1.ObsahujeStromDil(null) == true)
            {
                string hlaska = "frmApl_dotazUlozeni";
                m_prekladac.PrelozSlovo(ref hlaska, m_jazykAplikace); 
                DialogResult odpoved = MessageBox.Show(this, hlaska, m_prekladac.PrelozSlovo("obecne_otazka", m_jazykAplikace), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (odpoved == DialogResult.Cancel)
                {
                    return;
                }
                if (odpoved == DialogResult.Yes)
                {
                    tsAppSave_Click(sender, e);
                }

            }

            // nove prazdne nastaveni
            Nastaveni.m_nazev = "";
            Nastaveni.m_projektant = "";
            Nastaveni.m_vedProjektu = "";
            Nastaveni.m_zakaznik = "";
            Nastaveni.m_poznamka = "";

            // The project fields above are cleared before the tree is refilled.
            this.uiProjekt1.NaplnPrazdnyStrom();

            // vymazani promennych, ktere nesou vysledky posledniho vypoctu
            VychoziStavAplikace();

            // With the name cleared, the next save behaves like a first save and proposes the
            // project name.
            m_jmenoSouboru = "";

            // The language switch is updated after the project is reset.
            AktualizovatDostupnostPrepinaniJazyka();
            uiProjekt1.SkrytVyberUzlu();

       }
        #endregion

        #region frmAplikace_Resize
        /// <summary>
        /// On resize the form's outer size is used, not the screen's working area as in the
        /// constructor, and the middle panel is told to update its content.
        /// </summary>
        private void frmAplikace_Resize(object sender, System.EventArgs e)
        {
            //manualni nastaveni pozic SPLITTERu podle ctvrtiny sirky okna
            ZakladniVzhledOkna(this.Height, this.Width, true);
        }
        #endregion

        #region VratNodeProduktuDleKodu
        /// <summary>
        /// Looks up a product node by its code through the range panel.
        /// </summary>
        public NodeProdukt VratNodeProduktuDleKodu(string kod)
        {
           return uiVyrobniRozsah1.VratNodeProduktuDleKodu(kod);
        }

        #endregion

        #region tsAppVlastnosti_Click
        /// <summary>
        /// Opens the project properties dialog; only OK renames the project in the tree, using the
        /// name the dialog left in the settings.
        /// </summary>
        private void tsAppVlastnosti_Click(object sender, System.EventArgs e)
        {
            frmVlastnosti dialog = new frmVlastnosti(this);
            // Cancelling keeps the tree as it is.
            if (DialogResult.OK == dialog.ShowDialog())
            {
                 // pojmenovani projektu v stromu
                this.uiProjekt1.PojmenovaniProjektu(Nastaveni.m_nazev);
            }
        }
        #endregion

        #region VypniTlacitkoProAktualizaci

        /// <summary>
        /// Passes the call to the middle panel.
        /// </summary>
        public void VypniTlacitkoProAktualizaci() 
	    {
		    this.uiStred1.VypniTlacitkoProAktualizaci();
	    }
        #endregion

        #region JazykovaNastaveni

        /// <summary>
        /// The menu handlers pass false, so the project tree is not refilled when the language
        /// changes.
        /// </summary>
        private void miJcj_Click(object sender, System.EventArgs e)
        {
            NastavJazyk("CJ", false);
        }

        /// <summary>
        /// Switches the whole user interface to the given language code: marks the menu item,
        /// changes the toolbar flag, translates the texts, passes the form to all three panels
        /// again, updates the editor's dictionary language and saves the choice. An unknown code
        /// leaves the marks and flag as they were, but the rest still runs with that code.
        /// </summary>
        public void NastavJazyk(string jazyk, bool bNaplnitStromProjektu)
        {
           // This assignment must come first, because Preklad and the panels read the field.
           m_jazykAplikace = jazyk;

           // oznaceni checku
            if (jazyk == "CJ")
            {
                // The flag images are taken from imageList by position: 0 for CJ, 1 for NJ, 3 for
                // AJ and 4 for FJ.
                tsbJazyk.Image = this.imageList.Images[0];
                miJcj.Checked = true;
                miJnj.Checked = false;
                miJaj.Checked = false;
                miJfj.Checked = false;
            }
            else if (jazyk == "NJ")
            {
                tsbJazyk.Image = this.imageList.Images[1];
                miJcj.Checked = false;
                miJnj.Checked = true;
                miJaj.Checked = false;
                miJfj.Checked = false;
            }
            else if (jazyk == "AJ")
            {
                tsbJazyk.Image = this.imageList.Images[3];
                miJcj.Checked = false;
                miJnj.Checked = false;
                miJaj.Checked = true;
                miJfj.Checked = false;
            }
           else if (jazyk == "FJ")
           {
                tsbJazyk.Image = this.imageList.Images[4];
                miJcj.Checked = false;
                miJnj.Checked = false;
                miJaj.Checked = false;
                miJfj.Checked = true;
           }

            // The panels are set up only after the form texts are translated.
            Preklad();
            
            // zmena nazvu klicu pro aplikaci
            uiVyrobniRozsah1.NastavHlavniObjekty(this, bNaplnitStromProjektu);
            // The project panel receives the same flag as the range panel.
            uiProjekt1.NastavHlavniObjekty(this, bNaplnitStromProjektu);
            uiStred1.NastavHlavniObjekty(this);

            // m_vklEditor must already exist; the constructor creates it before calling this
            // method.
            m_vklEditor.SlovnikVybranyJazyk = m_jazykAplikace;
            
            // The choice is saved under the same key the constructor reads, so the next start uses
            // it.
            Nastaveni.UlozUdaj("jazyk", m_jazykAplikace);
        }

        private void miJaj_Click(object sender, System.EventArgs e)
        {
            NastavJazyk("AJ", false);
        }

        private void miJnj_Click(object sender, System.EventArgs e)
        {
            NastavJazyk("NJ", false);
        }

        private void miJfj_Click(object sender, System.EventArgs e)
        {
            NastavJazyk("FJ", false);
        }

        #endregion

        #region tsbNastaveniProgramu_Click
        /// <summary>
        /// Opens the program settings. The five units are saved before the dialog; if OK is pressed
        /// and any unit changed, the application is reset and the project recalculated in the new
        /// units. OK without a change only keeps the other settings.
        /// </summary>
        private void tsbNastaveniProgramu_Click(object sender, System.EventArgs e)
        {
            // ukladani informaci o jednotkach
            string puvTlak = Nastaveni.m_jednTlak;
            string puvPrutok = Nastaveni.m_jednPrutok;
            string puvPlocha = Nastaveni.m_jednPlocha;
            string puvRychlost = Nastaveni.m_jednRychlost;
            string puvHmotnost = Nastaveni.m_jednHmotnost;

            // The dialog writes the chosen units straight into the static settings fields.
            frmNastaveni dialog = new frmNastaveni(this);
            if (DialogResult.OK != dialog.ShowDialog())
            {
                return;
            }

            // Example: changing only pressure from Pa to bar makes this condition true.
            if ((puvHmotnost != Nastaveni.m_jednHmotnost) || (puvPlocha != Nastaveni.m_jednPlocha) || (puvPrutok != Nastaveni.m_jednPrutok) || (puvRychlost != Nastaveni.m_jednRychlost) || (puvTlak != Nastaveni.m_jednTlak))
            {
                VychoziStavAplikace();
                uiProjekt1.AktualizovatProjektDleNastaveniAplikace();
            }
        }
        #endregion

        #region tsAppPrintPrev_Click
        /// <summary>
        /// A print preview is started only when none is running; the static flag is set before the
        /// preview and cleared after it.
        /// </summary>
        private void tsAppPrintPrev_Click(object sender, System.EventArgs e)
        {
            if (uiProjekt.m_bTiskJizSpusten == true)
            {
                return;
            }
            // The flag belongs to the uiProjekt class, not to this panel instance.
            uiProjekt.m_bTiskJizSpusten = true;
            uiProjekt1.Tisk(false);
            uiProjekt.m_bTiskJizSpusten = false;
        }
        #endregion

        #region tsAppPrint_Click
        private void tsAppPrint_Click(object sender, System.EventArgs e)
        {
            // Direct printing does not use the flag.
            this.uiProjekt1.PrimyTisk(false);
        }
        #endregion

        #region VratParametryTisku
        /// <summary>
        /// Fills the print values from the editor's output parameters. The first eight are read
        /// without a null check, so those parameters must exist. The note, pressure sensor range
        /// and maximum speed fall back to an empty string. The remaining values are set only when
        /// their parameter exists, and the lists are only appended to, so the caller must pass
        /// empty lists.
        /// </summary>
        public void VratParametryTisku(ref string provedeni, ref string prutok, ref string rychlost, ref string tlakZtrata, ref string rozmery, ref string lwa, ref string hmotnost, ref string plocha,
                                       ref string rel63, ref string rel125, ref string rel250, ref string rel500, ref string rel1000, ref string rel2000, ref string rel4000, ref string rel8000,
                                       ref string nadpisHlakustiky, ref ArrayList pole0Akustiky, ref ArrayList pole1Akustiky, ref ArrayList pole2Akustiky, ref ArrayList pole3Akustiky, ref ArrayList pole4Akustiky, ref ArrayList pole5Akustiky,
					                   ref string tiskovaPoznamka, ref string rozsahTlakCidla, ref string maxRychlostMedia, 
    				                   ref string nadpisRegul, ref string podnadpis2Regul, ref string podnadpis3Regul, ref ArrayList pole11regul, ref ArrayList pole12regul, ref ArrayList pole13regul,  
                                       ref ArrayList pole21regul, ref ArrayList pole22regul, ref ArrayList pole23regul, ref ArrayList pole24regul, ref ArrayList pole25regul, ref ArrayList pole26regul, ref ArrayList pole31regul)
        {
            // Each result is taken as text, as the editor formats it.
            Parametr p = this.m_vklEditor.VratVystupniParametr("PRN_PROVEDENI");
            provedeni =  p.VratitVysledekJakoRetezec();

            p = this.m_vklEditor.VratVystupniParametr("PRN_ROZMERY");
            rozmery =  p.VratitVysledekJakoRetezec();

            p = this.m_vklEditor.VratVystupniParametr("PRN_PRUTOK");
            prutok =  p.VratitVysledekJakoRetezec();

            p = this.m_vklEditor.VratVystupniParametr("PRN_RYCHLOST");
            rychlost =  p.VratitVysledekJakoRetezec();

            p = this.m_vklEditor.VratVystupniParametr("PRN_TLAKZTRATA");
            tlakZtrata =  p.VratitVysledekJakoRetezec();

            p = this.m_vklEditor.VratVystupniParametr("PRN_LWA");
            lwa =  p.VratitVysledekJakoRetezec();

            p = this.m_vklEditor.VratVystupniParametr("PRN_HMOTNOST");
            hmotnost =  p.VratitVysledekJakoRetezec();

            p = this.m_vklEditor.VratVystupniParametr("PRN_PLOCHA");
            plocha =  p.VratitVysledekJakoRetezec();

            // Optional parameters get an empty string instead of keeping the caller's value.
            p = this.m_vklEditor.VratVystupniParametr("PRN_POZNAMKA");
            if (p != null)
            {
                tiskovaPoznamka = p.VratitVysledekJakoRetezec();
            }
            else
            {
                tiskovaPoznamka = "";
            }

            p = this.m_vklEditor.VratVystupniParametr("PRN_ROZSAH_TLAK_CIDLA");
            if (p != null)
            {
                rozsahTlakCidla = p.VratitVysledekJakoRetezec();
            }
            else
            {
                rozsahTlakCidla = "";
            }

            p = this.m_vklEditor.VratVystupniParametr("PRN_MAX_RYCHLOST_MEDIA");
            if (p != null)
            {
                maxRychlostMedia = p.VratitVysledekJakoRetezec();
            }
            else
            {
                maxRychlostMedia = "";
            }

            // A missing band parameter leaves the caller's value untouched. An exception ends this
            // block, and the bands after it also keep their values.
            try
            {
                p = this.m_vklEditor.VratVystupniParametr("PRN_LREL63");
                if (p != null)
                {
                    rel63 = p.VratitVysledekJakoRetezec();
                }

                p = this.m_vklEditor.VratVystupniParametr("PRN_LREL125");
                if (p != null)
                {
                    rel125 = p.VratitVysledekJakoRetezec();
                }

                p = this.m_vklEditor.VratVystupniParametr("PRN_LREL250");
                if (p != null)
                {
                    rel250 = p.VratitVysledekJakoRetezec();
                }

                p = this.m_vklEditor.VratVystupniParametr("PRN_LREL500");
                if (p != null)
                {
                    rel500 = p.VratitVysledekJakoRetezec();
                }

                p = this.m_vklEditor.VratVystupniParametr("PRN_LREL1000");
                if (p != null)
                {
                    rel1000 = p.VratitVysledekJakoRetezec();
                }

                p = this.m_vklEditor.VratVystupniParametr("PRN_LREL2000");
                if (p != null)
                {
                    rel2000 = p.VratitVysledekJakoRetezec();
                }

                p = this.m_vklEditor.VratVystupniParametr("PRN_LREL4000");
                if (p != null)
                {
                    rel4000 = p.VratitVysledekJakoRetezec();
                }

                p = this.m_vklEditor.VratVystupniParametr("PRN_LREL8000");
                if (p != null)
                {
                    rel8000 = p.VratitVysledekJakoRetezec();
                }

            }
            catch
            {
            }

            try
            {
                p = this.m_vklEditor.VratVystupniParametr("PRN_HLADINA_NADPIS");
                if (p != null)
                {
                    nadpisHlakustiky = p.VratitVysledekJakoRetezec();
                }
            
                p = this.m_vklEditor.VratVystupniParametr("PRN_POLE_0_HLADINA");
                if (p != null)
                {
                    // The acoustic lists come as one text with "|" between items.
                    string obsah = p.VratitVysledekJakoRetezec();
                    // The first and last characters are dropped before splitting; for example
                    // "#1|2|3#" gives the items 1, 2 and 3. A result shorter than two characters
                    // throws here, which ends this block at that list.
                    obsah = obsah.Substring(1, obsah.Length - 2);

                    VratRetezecVpoli(obsah, ref pole0Akustiky, "|");
                }

                p = this.m_vklEditor.VratVystupniParametr("PRN_POLE_1_HLADINA");
                if (p != null)
                {
                    string obsah = p.VratitVysledekJakoRetezec();
                    obsah = obsah.Substring(1, obsah.Length - 2);

                    VratRetezecVpoli(obsah, ref pole1Akustiky, "|");
                }

                p = this.m_vklEditor.VratVystupniParametr("PRN_POLE_2_HLADINA");
                if (p != null)
                {
                    string obsah = p.VratitVysledekJakoRetezec();
                    obsah = obsah.Substring(1, obsah.Length - 2);

                    VratRetezecVpoli(obsah, ref pole2Akustiky, "|");
                }

                p = this.m_vklEditor.VratVystupniParametr("PRN_POLE_3_HLADINA");
                if (p != null)
                {
                    string obsah = p.VratitVysledekJakoRetezec();
                    obsah = obsah.Substring(1, obsah.Length - 2);

                    VratRetezecVpoli(obsah, ref pole3Akustiky, "|");
                }

                p = this.m_vklEditor.VratVystupniParametr("PRN_POLE_4_HLADINA");
                if (p != null)
                {
                    string obsah = p.VratitVysledekJakoRetezec();
                    obsah = obsah.Substring(1, obsah.Length - 2);

                    VratRetezecVpoli(obsah, ref pole4Akustiky, "|");
                }

                p = this.m_vklEditor.VratVystupniParametr("PRN_POLE_5_HLADINA");
                if (p != null)
                {
                    string obsah = p.VratitVysledekJakoRetezec();
                    obsah = obsah.Substring(1, obsah.Length - 2);

                    VratRetezecVpoli(obsah, ref pole5Akustiky, "|");
                }
            }
            catch
            {
            }

            try
            {
                p = this.m_vklEditor.VratVystupniParametr("PRN_REGUL_NADPIS");
                if (p != null)
                {
                    nadpisRegul = p.VratitVysledekJakoRetezec();
                }

                p = this.m_vklEditor.VratVystupniParametr("PRN_REGUL_PODNADPIS2");
                if (p != null)
                {
                    podnadpis2Regul = p.VratitVysledekJakoRetezec();
                }

                p = this.m_vklEditor.VratVystupniParametr("PRN_REGUL_PODNADPIS3");
                if (p != null)
                {
                    podnadpis3Regul = p.VratitVysledekJakoRetezec();
                }
    
                p = this.m_vklEditor.VratVystupniParametr("PRN_POLE_1_1_REGUL");
                if (p != null)
                {
                    string obsah = p.VratitVysledekJakoRetezec();
                    // Unlike the acoustic block, results of length 0 or 1 are skipped, leaving the
                    // list empty.
                    if (obsah.Length > 1)
                    {
                        // For the text "xax" the outer characters are removed and one item, "a",
                        // is added.
                        obsah = obsah.Substring(1, obsah.Length - 2);
                        VratRetezecVpoli(obsah, ref pole11regul, "|");
                    }
                }
    
                p = this.m_vklEditor.VratVystupniParametr("PRN_POLE_1_2_REGUL");
                if (p != null)
                {
                    string obsah = p.VratitVysledekJakoRetezec();
                    if (obsah.Length > 1)
                    {
                        obsah = obsah.Substring(1, obsah.Length - 2);
                        VratRetezecVpoli(obsah, ref pole12regul, "|");
                    }
                }
    
                p = this.m_vklEditor.VratVystupniParametr("PRN_POLE_1_3_REGUL");
                if (p != null)
                {
                    string obsah = p.VratitVysledekJakoRetezec();
                    if (obsah.Length > 1)
                    {
                        obsah = obsah.Substring(1, obsah.Length - 2);
                        VratRetezecVpoli(obsah, ref pole13regul, "|");
                    }
                }
    
                p = this.m_vklEditor.VratVystupniParametr("PRN_POLE_2_1_REGUL");
                if (p != null)
                {
                    string obsah = p.VratitVysledekJakoRetezec();
                    if (obsah.Length > 1)
                    {
                        obsah = obsah.Substring(1, obsah.Length - 2);
                        VratRetezecVpoli(obsah, ref pole21regul, "|");
                    }
                }

                p = this.m_vklEditor.VratVystupniParametr("PRN_POLE_2_2_REGUL");
                if (p != null)
                {
                    string obsah = p.VratitVysledekJakoRetezec();
                    if (obsah.Length > 1)
                    {
                        obsah = obsah.Substring(1, obsah.Length - 2);
                        VratRetezecVpoli(obsah, ref pole22regul, "|");
                    }
                }

                p = this.m_vklEditor.VratVystupniParametr("PRN_POLE_2_3_REGUL");
                if (p != null)
                {
                    string obsah = p.VratitVysledekJakoRetezec();
                    if (obsah.Length > 1)
                    {
                        obsah = obsah.Substring(1, obsah.Length - 2);
                        VratRetezecVpoli(obsah, ref pole23regul, "|");
                    }
                }

                p = this.m_vklEditor.VratVystupniParametr("PRN_POLE_2_4_REGUL");
                if (p != null)
                {
                    string obsah = p.VratitVysledekJakoRetezec();
                    if (obsah.Length > 1)
                    {
                        obsah = obsah.Substring(1, obsah.Length - 2);
                        VratRetezecVpoli(obsah, ref pole24regul, "|");
                    }
                }

                p = this.m_vklEditor.VratVystupniParametr("PRN_POLE_2_5_REGUL");
                if (p != null)
                {
                    string obsah = p.VratitVysledekJakoRetezec();
                    if (obsah.Length > 1)
                    {
                        obsah = obsah.Substring(1, obsah.Length - 2);
                        VratRetezecVpoli(obsah, ref pole25regul, "|");
                    }
                }

                p = this.m_vklEditor.VratVystupniParametr("PRN_POLE_2_6_REGUL");
                if (p != null)
                {
                    string obsah = p.VratitVysledekJakoRetezec();
                    if (obsah.Length > 1)
                    {
                        obsah = obsah.Substring(1, obsah.Length - 2);
                        VratRetezecVpoli(obsah, ref pole26regul, "|");
                    }
                }

                p = this.m_vklEditor.VratVystupniParametr("PRN_POLE_3_1_REGUL");
                if (p != null)
                {
                    string obsah = p.VratitVysledekJakoRetezec();
                    if (obsah.Length > 1)
                    {
                        obsah = obsah.Substring(1, obsah.Length - 2);
                        VratRetezecVpoli(obsah, ref pole31regul, "|");
                    }
                }

            }
            catch
            {
            }

        }
        #endregion

        #region VratRetezecVpoli

        /// <summary>
        /// Splits retezec on sep and appends each trimmed piece to poleReturn without clearing it
        /// first. The search moves on by one character after each match, so sep is expected to be
        /// one character long. Example with "|": "a| b |" gives "a", "b" and an empty last item; an
        /// empty input gives one empty item.
        /// </summary>
        private void VratRetezecVpoli(string retezec, ref ArrayList poleReturn, string sep)
        {
            int start = 0;
            while (true)
            {
                // z celeho retezce odspliituju jednu hodnotu
                int end = retezec.IndexOf(sep, start);
                // No further separator: the rest of the string becomes the last item and the loop
                // ends.
                if (end == -1)
                {
                    // Trimming on both sides removes spaces and tabs around each item.
                    string zbytek = retezec.Substring(start, retezec.Length - start);
                    zbytek = zbytek.TrimEnd();
                    zbytek = zbytek.TrimStart();
                    poleReturn.Add(zbytek);
                    break;

                }
                else
                {
                    string cast = retezec.Substring(start, end - start);
                    cast = cast.TrimEnd();
                    cast = cast.TrimStart();
                    poleReturn.Add(cast);
                    // The next search starts right after the separator found.
                    start = end + 1;
                }
            }
        }
        #endregion

        #region JeVykreslenDil
        /// <summary>
        /// Asks the middle panel whether a part is drawn.
        /// </summary>
        public bool JeVykreslenDil()
        {
            return this.uiStred1.JeVykreslenDil();
        }


        #endregion

        #region frmAplikace_FormClosing
        /// <summary>
        /// When the tree contains a part and at least 2 seconds have passed since the last save or
        /// open, asks whether to save. Only Yes and No are offered; either way the window still
        /// closes.
        /// </summary>
        private void frmAplikace_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (uiProjekt1.ObsahujeStromDil(null) == true)
            {
                // Example: a project opened and then closed one second later is not asked about.
                if ((DateTime.Now - m_casUlozeni).TotalSeconds >= 2)
                {
                    string hlaska = m_prekladac.PrelozSlovo("frmApl_dotazUlozeni", m_jazykAplikace); 

                    if (MessageBox.Show(this, hlaska, m_prekladac.PrelozSlovo("obecne_otazka", m_jazykAplikace), MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    {
                        // The save dialog runs here; cancelling it does not stop the window from
                        // closing.
                        Save();
                    }

                }
            }
        }
        #endregion

        #region IsSoftwareInstalled

        /// <summary>
        /// Searches the uninstall entries of the local machine for a display name containing the
        /// given text, ignoring case. Only the 64-bit registry view is searched.
        /// </summary>
        public static bool IsSoftwareInstalled(string softwareName)
        {
            // Both sides are upper-cased so that "abc" also matches "ABC Viewer".
            softwareName = softwareName.ToUpper();
            const string key = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";

            // Both keys and every subkey are released by using blocks, also when a match returns
            // early.
            using (RegistryKey hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            {
                using (RegistryKey subkeys = hklm.OpenSubKey(key))
                {
                    foreach (var subkeyname in subkeys.GetSubKeyNames())
                    {
                        using (var subkey = subkeys.OpenSubKey(subkeyname))
                        {
                            // A missing display name becomes an empty string through the
                            // concatenation, so such entries never match a non-empty name.
                            if ((subkey.GetValue("DisplayName") + string.Empty).ToUpper().Contains(softwareName))
                                return true;
                        }
                    }
                }
            }
            // No entry matched.
            return false;
        }


        #endregion

        #region AktualizovatDostupnostPrepinaniJazyka

        /// <summary>
        /// Hides the language menu once a project is set and shows, in its place, a button with the
        /// same flag image, so the language cannot be changed for a set project.
        /// </summary>
        public void AktualizovatDostupnostPrepinaniJazyka()
        {
            // The two buttons are always in opposite states.
            tsbJazyk.Visible = !this.uiProjekt1.ProjektNastaven();
            tsbJazykVybrany.Visible = this.uiProjekt1.ProjektNastaven();
            // The image is copied every time, so the button shows the flag of the current
            // language.
            tsbJazykVybrany.Image = tsbJazyk.Image;
        }
        #endregion

        /// <summary>
        /// Gives other classes the project panel.
        /// </summary>
        public uiProjekt Projekt
        {
            get
            {
                return uiProjekt1;
            }
        }

        /// <summary>
        /// Before the dialog is shown, both splitters get a dark colour and the three covering
        /// panels are moved to the top-left corner of their parent panels, sized to the whole form
        /// and given the same colour. After the modal dialog closes, the splitters get their colour
        /// back and the covering panels are hidden.
        /// </summary>
        private void frmAplikace_Load(object sender, EventArgs e)
        {
            // ulozeni puvodni barvy spliteru
            Color oldBackColor = splitterLevy.BackColor;

            // prepnuti barvy pro spliter		
            splitterLevy.BackColor = Color.FromArgb(255, 80, 96, 119);
            splitterPravy.BackColor = Color.FromArgb(255, 80, 96, 119);

            // prekryti panelu
            panelPruhledny.Location = new Point(0, 0);
            // Sizing to the form's full size makes each panel at least as large as the parent it
            // sits in.
            panelPruhledny.Width = this.Width;
            panelPruhledny.Height = this.Height;
            panelPruhledny.BackColor = Color.FromArgb(255, 80, 96, 119);

            panelPruhledny2.Location = new Point(0, 0);
            panelPruhledny2.Width = this.Width;
            panelPruhledny2.Height = this.Height;
            panelPruhledny2.BackColor = Color.FromArgb(255, 80, 96, 119);

            panelPruhledny3.Location = new Point(0, 0);
            panelPruhledny3.Width = this.Width;
            panelPruhledny3.Height = this.Height;
            panelPruhledny3.BackColor = Color.FromArgb(255, 80, 96, 119);

            // pro zobrazeni obrazu
            frmKonecHlaseni dialog = new frmKonecHlaseni(this);
            // Modal: the steps below wait until the dialog is closed.
            dialog.ShowDialog();

            // zpet spliter na puvodni barvu
            splitterLevy.BackColor = oldBackColor;
            splitterPravy.BackColor = oldBackColor;


            // The panels are hidden, not removed, so they stay in the form.
            panelPruhledny.Visible = false;
            panelPruhledny2.Visible = false;
            panelPruhledny3.Visible = false;



        }
    }
}
