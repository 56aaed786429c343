/*
 * Models one named parameter of a node: its formula text, its computed result and the flags that
 * say whether and why the result is missing. Static factories build ready-made constant parameters
 * and a true validity condition, and the Dosadit methods copy results and status flags from
 * another parameter. VratInfoProUlozeni writes a parameter as encrypted tag lines between start
 * and end markers, and Nacitani rebuilds a parameter from tab-separated tag lines.
 * VratitVysledekJakoRetezec turns the status flags and result into display text, using the error
 * codes for missing results. The map of used parameters and the reference count record
 * dependencies between parameters.
 */
using System;
using System.Collections.Generic;
using System.Text;
using vklSEOvladac;
using System.Collections;

namespace evriVan
{
    public class Parametr
    {
        
        /// <summary>
        /// Display texts returned by VratitVysledekJakoRetezec in place of a result; they are
        /// static fields, not constants, so they can be reassigned at run time.
        /// </summary>
        public static string KodChyba = "#CHYBA!";
        public static string KodNelzeUrcit = "#NELZE URČIT!";
        public static string KodNespocten = "#NESPOČTEN!";

        // parametry uzlu ukladane do slozitejsi datove struktury

        public const string UKLADANI_PARAMETR_START = "[PARAMETR]";
        /// <summary>
        /// Written, encrypted, before and after every parameter by VratInfoProUlozeni; they have no
        /// tab, so Nacitani skips them if they reach it.
        /// </summary>
        public const string UKLADANI_PARAMETR_KONEC = "[KONEC_PARAMETR]";

        // zakladni parametry parametru

        protected string m_nazev = "";                  // nazev parametru
        protected string m_vzorec = "";                 // vypocetni vyraz 
        /// <summary>
        /// Starts as an empty string, not null, so a new parameter has a non-null result until one
        /// is assigned.
        /// </summary>
        protected object m_vysledek = "";               // vysledek spocteny na zaklade vyrazu
        protected string m_komentar = "";               // uzivatelsky komentar
        protected TypParametru m_typParametru = TypParametru.eParametr; //typ parametru
        /// <summary>
        /// Starts true, so every new parameter displays #NESPOČTEN! until something clears this
        /// flag.
        /// </summary>
        protected bool m_bNespocten = true;             // Parametr neni spocten
        protected bool m_bNespoctenChyba = false;       // Parametr obsahuje nejakou chybu, ktera nedovoluje vypocet parametru
        protected bool m_bNelzeSpocitat = false;        // Parametr lze spocitat ale nektery z pouzitych parametru obsahuje chybu
        protected bool m_bJeVerejny = false;            // jedna se o verejny parametr, bude dostupny pro pouziti v predcich a potomcich
        protected bool m_bJeKonstanta = false;
        protected bool m_bObsahujeFunkciErr = false;    // obsahuje funkci err(). Specialni pripad. Funkci je mozne uvnitr zavolat.. 
        protected bool m_bObsahujeFunkciKonst = false;  // obsahuje funkci rotace();rotax ..

        /// <summary>
        /// Copied entry by entry in the copy constructor; PouzivaParametr checks only whether a
        /// name is a key, not how many times it occurs.
        /// </summary>
        protected Dictionary<string, int> m_mapaPouzitychParametru = new Dictionary<string, int>(); // Seznam pouzitych paramatru ve vzorci. Klic je
        // nazev parametru, hodnota je pocet vyskytu tohoto parametru ve vzorci.

        protected int m_pocetReferenci = 0;                            // urcuje kolika dalsimi parametry je tento parametr pouzit

        /// <summary>
        /// When set, VratInfoProUlozeni also writes the UV_ tags, and Nacitani creates a new
        /// control when it finds UV_TYP.
        /// </summary>
        protected uiUzivVstup m_kontrolkaUzivVstup = null;             // Pokud se jedna o uzivatelsky volbu, zde je kontrolka, ktera 
                                                                       // tuto volbu umoznuje

        protected TypVlastnosti m_vlastnostTyp = null;                 // Odkaz na typ vlastnosti. Cil vlastnosti je definovan v atributu m_vlastnostCil
                                                                       // Slouzi pro tlacitko "priradit vlastnost" jako typ pro novy primary parametr, 
                                                                       // reference drzi pouze obalovaci parametr aby na vlastnost mel parametr odkaz,
                                                                       // aby bylo mozne zpetne zjistit, ze se jedna o parametr s vlastnosti.

        protected Parametr()
        {
        }

        #region Vytváření-static funkce

        /// <summary>
        /// Builds an unnamed validity condition with formula "true" and result true. Unlike the
        /// constant factories it leaves Nespocten at true, so the parameter still counts as not
        /// computed.
        /// </summary>
        public static Parametr VytvorPlatnouPodminkuPlatnosti()
        {
            Parametr par = new Parametr();
            par.Nazev = null;
            par.TypParam = TypParametru.ePodminkaPlatnosti;
            par.Vzorec = "true";
            par.Vysledek = true;

            return par;
        }

        /// <summary>
        /// Builds an unnamed parameter whose formula is the number itself and whose result is
        /// already set, so it counts as computed.
        /// </summary>
        public static Parametr VytvorParametrKonstanta (double hodnota )
        {
            Parametr par = new Parametr();
            par.Nazev = null;
            par.TypParam = TypParametru.eParametr;
            // The number is turned into text with the current culture and commas are replaced by
            // dots, so 2.5 on a comma-decimal system gives "2,5" and then "2.5".
            par.Vzorec = ("" + hodnota).Replace(",", ".");
            par.Vysledek = (double) hodnota;
            par.m_bNespocten = false;

            return par;
        }

        public static Parametr VytvorParametrKonstanta(string hodnota)
        {
            Parametr par = new Parametr();
            par.Nazev = null;
            par.TypParam = TypParametru.eParametr;
            // The text is wrapped in double quotes in the formula while the result keeps the bare
            // text, e.g. abc gives formula "abc" with the quotes and result abc.
            par.Vzorec = ( "\"" + hodnota + "\"" );
            par.Vysledek = (string)hodnota;
            par.m_bNespocten = false;

            return par;
        }
        
        #endregion

        #region uživate
        /// <summary>
        /// The status flags keep their defaults, so the new parameter is not computed and has no
        /// used parameters recorded.
        /// </summary>
        public Parametr(TypParametru typParametru,
                             string nazev,
                             string vzorec,
                             string komentar = "",
                             bool bJeVerejny = false,
                             bool bJeKonstanta = false)
        {
            this.m_nazev = nazev;
            this.m_typParametru = typParametru;
            this.m_komentar = komentar;
            this.m_vzorec = vzorec;
            this.m_bJeVerejny = bJeVerejny;
            this.m_bJeKonstanta = bJeKonstanta;
        }

        /// <summary>
        /// The type is always set to eVlastnost here, and the property type reference is kept so
        /// saving can write VLASTNOST_TYP.
        /// </summary>
        public Parametr(TypVlastnosti vlastnostTyp,
                              string nazev,
                              string vzorec,
                              string komentar,
                              bool bJeVerejny,
                              bool bJeKonstanta)
        {
            this.m_nazev = nazev;
            this.m_typParametru = TypParametru.eVlastnost;
            this.m_vlastnostTyp = vlastnostTyp;
            this.m_komentar = komentar;
            this.m_vzorec = vzorec;
            this.m_bJeVerejny = bJeVerejny;
            this.m_bJeKonstanta = bJeKonstanta;
        }
        #endregion

        // Konstruktor vytvori objekt Parametr zkopirovanim parametru
        public Parametr(Parametr kopie)
        {
            // Copies every field except the user-input control, so the copy has no control
            // attached.
            this.m_typParametru = kopie.m_typParametru;
            this.m_vlastnostTyp = kopie.m_vlastnostTyp;
            this.m_nazev = kopie.m_nazev;
            this.m_vzorec = kopie.m_vzorec;
            this.m_vysledek = kopie.m_vysledek;
            this.m_komentar = kopie.m_komentar;
            this.m_bJeKonstanta = kopie.m_bJeKonstanta;
            this.m_bJeVerejny = kopie.m_bJeVerejny;
            
            // Prekopirovani Dictionary .Clone moc nefunguje.
            foreach (String nazev in kopie.m_mapaPouzitychParametru.Keys)
            {
                // Fills this parameter's own dictionary, so later changes to either map do not
                // show in the other.
                this.m_mapaPouzitychParametru.Add(nazev, kopie.m_mapaPouzitychParametru[nazev]);
            }

            this.m_pocetReferenci = kopie.m_pocetReferenci;

            this.m_bNespocten = kopie.m_bNespocten;
            this.m_bNespoctenChyba = kopie.m_bNespoctenChyba;
            this.m_bNelzeSpocitat = kopie.m_bNelzeSpocitat;
            this.m_bObsahujeFunkciErr = kopie.m_bObsahujeFunkciErr;
            this.m_bObsahujeFunkciKonst = kopie.m_bObsahujeFunkciKonst;

        }

        /// <summary>
        /// Funkce určí zda je parametr vhodný pro dosazení do editačního pole.
        /// Vrací false, pokud parametr nemá název nebo je výstupní. 
        /// </summary>
        public bool JePouzitelny()
        {
            // Starts true and is cleared when the name is null or empty or the parameter is an
            // output parameter.
            bool bPouzitelny = true;

            if (string.IsNullOrEmpty(m_nazev))
            {
                bPouzitelny = false;
            }

            if (m_typParametru == TypParametru.eVystupniParametr)
            {
                bPouzitelny = false;
            }
           
            return bPouzitelny;
        }

        #region Ukládání informací
        /// <summary>
        /// Funkce vráti informace pro uložení parametru.
        /// </summary>
        internal string VratInfoProUlozeni()
        {

            StringBuilder infoProSoubor = new StringBuilder();

            // Each line is encrypted on its own and then ends with CRLF, so a reader has to split
            // by line before decrypting.
            infoProSoubor.Append(Sifrovani.ZasifrujRetezec(UKLADANI_PARAMETR_START));
            infoProSoubor.Append("\r\n");

            // Every data line has the form tag, tab, value; Nacitani relies on exactly one tab per
            // line.
            infoProSoubor.Append(Sifrovani.ZasifrujRetezec(String.Format("{0}{1}{2}", "NAZEV", "\t", m_nazev)));
            infoProSoubor.Append("\r\n");

            infoProSoubor.Append(Sifrovani.ZasifrujRetezec(String.Format("{0}{1}{2}", "TYP", "\t", m_typParametru.ToString())));
            infoProSoubor.Append("\r\n");

            // Only the property type name is stored; Nacitani turns it back into a reference
            // through the list of property types.
            if (m_vlastnostTyp != null)
            {
                infoProSoubor.Append(Sifrovani.ZasifrujRetezec(String.Format("{0}{1}{2}", "VLASTNOST_TYP", "\t", m_vlastnostTyp.Nazev)));
                infoProSoubor.Append("\r\n");
            }

            infoProSoubor.Append(Sifrovani.ZasifrujRetezec(String.Format("{0}{1}{2}", "VZOREC", "\t", m_vzorec)));
            infoProSoubor.Append("\r\n");

            infoProSoubor.Append(Sifrovani.ZasifrujRetezec(String.Format("{0}{1}{2}", "JE_KONSTANTA", "\t", m_bJeKonstanta ? "1" : "0")));
            infoProSoubor.Append("\r\n");

            infoProSoubor.Append(Sifrovani.ZasifrujRetezec(String.Format("{0}{1}{2}", "JE_VEREJNY", "\t", m_bJeVerejny ? "1" : "0")));
            infoProSoubor.Append("\r\n");

            infoProSoubor.Append(Sifrovani.ZasifrujRetezec(String.Format("{0}{1}{2}", "KOMENTAR", "\t", m_komentar)));
            infoProSoubor.Append("\r\n");

            // The three UV_ lines are written only when a user-input control is attached.
            if (m_kontrolkaUzivVstup != null)
            {
                infoProSoubor.Append(Sifrovani.ZasifrujRetezec(String.Format("{0}{1}{2}", "UV_TYP", "\t", m_kontrolkaUzivVstup.Typ)));
                infoProSoubor.Append("\r\n");

                infoProSoubor.Append(Sifrovani.ZasifrujRetezec(String.Format("{0}{1}{2}", "UV_HODNOTA", "\t", m_kontrolkaUzivVstup.VratHodnotuProUlozeniDoSouboru())));
                infoProSoubor.Append("\r\n");

                infoProSoubor.Append(Sifrovani.ZasifrujRetezec(String.Format("{0}{1}{2}", "UV_JEDNOTKA", "\t", m_kontrolkaUzivVstup.PosledniNastavenaJednotka)));
                infoProSoubor.Append("\r\n");

            }

            infoProSoubor.Append(Sifrovani.ZasifrujRetezec(UKLADANI_PARAMETR_KONEC));
            infoProSoubor.Append("\r\n");
         
            return infoProSoubor.ToString();
        }

        /// <summary>
        /// Nacitani parametru
        /// </summary>
        internal static Parametr Nacitani(ArrayList radky, SeznamTypuVlastnosti seznamTypuVlasnosti)
        {
            // Starts from the protected constructor, so any tag missing from the lines leaves that
            // field at its default.
            Parametr parametr = new Parametr();

            string typKontrolky = null;
            string hodnota = "";
            string jednotka = "";

            foreach (string radek in radky)
            {
                // Lines that do not split into exactly two parts are ignored, so a value that
                // itself holds a tab makes its whole line be skipped.
                string[] casti = radek.Split(new string[] { "\t" }, StringSplitOptions.None);

                if (casti.Length == 2)
                {
                    // Only the tag is trimmed; name, formula and comment keep their surrounding
                    // spaces, while the UV_ values below are trimmed.
                    string tag = casti[0].Trim();
                    if (tag == "NAZEV")
                    {
                        parametr.m_nazev = casti[1];
                    }
                    if (tag == "TYP")
                    {
                        // An unknown or misspelled type name falls back to eParametr instead of
                        // throwing.
                        parametr.m_typParametru = TypParametru.eParametr;
                        if ( Enum.IsDefined(typeof(TypParametru), casti[1]))
                        {
                            parametr.m_typParametru = (TypParametru)Enum.Parse(typeof(TypParametru), casti[1]);
                        }
                    }
                    if (tag == "VLASTNOST_TYP")
                    {
                        // Do ulozeneho parametru se vraci odkaz na typ vlastnosti
                        parametr.m_vlastnostTyp = seznamTypuVlasnosti.VratVlastnostDleNazvu(casti[1]);
                    }
                    if (tag == "VZOREC")
                    {
                        parametr.m_vzorec = casti[1];
                    }
                    if (tag == "JE_KONSTANTA")
                    {
                        parametr.m_bJeKonstanta = (casti[1] == "1");
                    }
                    if (tag == "JE_VEREJNY")
                    {
                        parametr.m_bJeVerejny = (casti[1] == "1");
                    }
                    if (tag == "KOMENTAR")
                    {
                        parametr.m_komentar = casti[1];
                    }

                    string hodnotaTagu = casti[1].Trim();

                    if (tag == "UV_TYP")
                    {
                        typKontrolky = hodnotaTagu;
                    }
                    if (tag == "UV_HODNOTA")
                    {
                        // An empty stored value becomes null, but when the UV_HODNOTA tag is
                        // absent the value stays an empty string.
                        hodnota = (hodnotaTagu != "") ? hodnotaTagu : null;
                    }
                    if (tag == "UV_JEDNOTKA")
                    {
                        jednotka = (hodnotaTagu != "") ? hodnotaTagu : null;
                    }
                }
            }


            // Only the presence of UV_TYP decides whether a control is created; its value is not
            // passed to the control.
            if (typKontrolky != null)
            {
                parametr.KontrolkaUzivatelskyVstup = new uiUzivVstup(hodnota, jednotka);
                // Links the control back to the parameter it was built for.
                parametr.KontrolkaUzivatelskyVstup.Parametr = parametr;
            }

            return parametr;
        }

        #endregion
       

        internal bool PouzivaParametr(string nazev)
        {
            // True as soon as the name is a key in the map of used parameters, however many times
            // it occurs.
            return this.m_mapaPouzitychParametru.ContainsKey(nazev);
        }

        public int PocetReferenci
        {
            get { return m_pocetReferenci; }
            set
            {
                // The value is stored before the check, so when the count drops below zero, e.g.
                // decrementing from 0, the field already holds -1 as the exception is thrown.
                m_pocetReferenci = value;
                if (m_pocetReferenci < 0)
                {
                    throw new Exception("KRITICKA CHYBA: PARAMETR '" + m_nazev + "'  NEMUZE MIT ZAPORNY POCET REFERENCI NA NEJ.");
                }
            }

        }

        public override string ToString()
        {
            return m_nazev;
        }


        /// <summary>
        /// Maps a parameter type to the place in the application where it is edited; both input
        /// parameter types share one place, and any other type throws.
        /// </summary>
        public static MistoAplikace VratMistoAppPodleTypu(TypParametru typ)
        {
            if (typ == TypParametru.eParametr)
                return MistoAplikace.eKonfVypoctyParametry;

            if (typ == TypParametru.eVlastnost)
                return MistoAplikace.eKonfVypoctyVlastnosti;

            if (typ == TypParametru.eVstupniParamVerejny)
                return MistoAplikace.eKonfVazbyVstupniParametry;

            if (typ == TypParametru.eVstupniParamKonstanta)
                return MistoAplikace.eKonfVazbyVstupniParametry;

            if (typ == TypParametru.eVystupniParametr)
                return MistoAplikace.eKonfVazbyVystupniParametry;

            if (typ == TypParametru.eNavratovyParametr)
                return MistoAplikace.eKonfVazbyPropojeniStruktur;

            if (typ == TypParametru.ePodminkaPlatnosti)
                return MistoAplikace.eKonfNastaveniUzlu;

            throw new Exception("Neznámý typ parametru.");
        }
        #region funkce pro parametry

        /// <summary>
        /// Returns the Czech label for a parameter type; a type without a label throws.
        /// </summary>
        public static string VratPopisTypParametru(TypParametru typ)
        {
            string popisTypu = "";

            if (typ == TypParametru.ePodminkaPlatnosti)
                popisTypu = "Podmínka platnosti";

            else if (typ == TypParametru.eParametr)
                popisTypu = "Parametr";

            else if (typ == TypParametru.eVlastnost)
                popisTypu = "Vlastnost";

            else if (typ == TypParametru.eVstupniParamKonstanta)
                popisTypu = "Vstupní parametr konstanta";

            else if (typ == TypParametru.eVstupniParamVerejny)
                popisTypu = "Vstupní parametr veřejný";

            else if (typ == TypParametru.eVystupniParametr)
                popisTypu = "Výstupní parametr";

            else if (typ == TypParametru.eNavratovyParametr)
                popisTypu = "Návratový parametr";

            else
                throw new Exception("Neznámý typ parametru.");

            return popisTypu;
        }
 
        // pokud objekt m_vysledek neobsahuje hodnotu true, metoda vraci false
        public bool HodnotaJakoBoolean()
        {
            // Only a boxed bool counts; a string "true" or any other type gives false.
            if (m_vysledek == null || typeof(bool) != m_vysledek.GetType())
                return false;
            return ((bool)m_vysledek);
        }

        public bool VysledekJeShodny(object vysledekPorovnani)
        {
            // When either side is null, the two are equal only if both are null.
            if (vysledekPorovnani == null || m_vysledek == null)
            {
                return vysledekPorovnani == m_vysledek;
            }

            // porovnavani prevede vysledky na retezce
            return vysledekPorovnani.ToString() == m_vysledek.ToString();
        }

        public void DosaditHodnotuParametru(Parametr par)
        {
            // Copies only the result and status flags; the formula, name and used-parameter map
            // stay as they were.
            m_vysledek = par.Vysledek;

            m_bNespocten = par.m_bNespocten;
            m_bNespoctenChyba = par.NespoctenChyba;
            m_bNelzeSpocitat = par.NelzeSpocitatChybaVPouzitemPar;
            m_bObsahujeFunkciKonst = par.m_bObsahujeFunkciKonst;
            m_bObsahujeFunkciErr = par.m_bObsahujeFunkciErr;
        }

        public void DosaditHodnotuParametruVcetneVzorce(Parametr par)
        {
            // Also takes the formula, but the used-parameter map is not rebuilt from it.
            m_vzorec = par.Vzorec;
            m_vysledek = par.Vysledek;

            m_bNespocten = par.m_bNespocten;
            m_bNespoctenChyba = par.NespoctenChyba;
            m_bNelzeSpocitat = par.NelzeSpocitatChybaVPouzitemPar;
            m_bObsahujeFunkciErr = par.m_bObsahujeFunkciErr;
            m_bObsahujeFunkciKonst = par.m_bObsahujeFunkciKonst;
        }

        public void DosaditHodnotuParametruVcetneVzorceVcetneReferenci(Parametr par, VypocetParametruStromu vypocetParametruStromu)
        {
            // zmenime parametru vzorec, ale nebudeme prepocitavat
            vypocetParametruStromu.AktualizatVzorecParametruBezPrepoctu(this, par.Vzorec); 
            m_vysledek = par.Vysledek;

            m_bNespocten = par.m_bNespocten;
            m_bNespoctenChyba = par.NespoctenChyba;
            m_bNelzeSpocitat = par.NelzeSpocitatChybaVPouzitemPar;
            m_bObsahujeFunkciKonst = par.m_bObsahujeFunkciKonst;
            m_bObsahujeFunkciErr = par.m_bObsahujeFunkciErr;
        }

        public void DosaditHodnotuTypuKonstanta(double hodnota)
        {
            // Same formatting as the double factory; the err and rotation flags are left as they
            // were.
            m_vzorec = ("" + hodnota).Replace(",", ".");
            m_vysledek = (double)hodnota;
            m_bNespocten = false;
            m_bNespoctenChyba = false;
            m_bNelzeSpocitat = false;
        }

        public void DosaditHodnotuTypuKonstanta(string hodnota)
        {
            m_vzorec =( "\"" + hodnota + "\"");
            m_vysledek = (string)hodnota;
            m_bNespocten = false;
            m_bNespoctenChyba = false;
            m_bNelzeSpocitat = false;
        }

        public string Nazev
        {
            get {return m_nazev; }
            set {this.m_nazev = value; }
        }

        /// <summary>
        /// Virtual, so a derived class can replace how the comment is stored or returned.
        /// </summary>
        public virtual string Komentar 
        { 
            get { return m_komentar; }
            set { this.m_komentar = value; }
        }

        public object Vysledek
        {
            get { return m_vysledek; }
            set { this.m_vysledek = value; }
        }

        public string Vzorec
        {
            get { return m_vzorec; }
            set { this.m_vzorec = value; }
        }

        public bool NespoctenChyba
        {
            get { return m_bNespoctenChyba; }
            set { this.m_bNespoctenChyba = value; }
        }

        public bool Nespocten
        {
            get { return m_bNespocten; }
            set { this.m_bNespocten = value; }
        }

        public bool NelzeSpocitatChybaVPouzitemPar
        {
            get { return m_bNelzeSpocitat; }
            set { this.m_bNelzeSpocitat = value; }
        }

        public bool JeVerejny
        {
            get { return m_bJeVerejny; }
            set { this.m_bJeVerejny = value; }
        }

        public bool JeKonstanta
        {
            get { return m_bJeKonstanta; }
            set { this.m_bJeKonstanta = value; }
        }

        public TypParametru TypParam
        {
            get { return m_typParametru; }
            set { this.m_typParametru = value; }
        }

        public TypVlastnosti VlastnostTyp
        {
            get { return m_vlastnostTyp; }
            set { this.m_vlastnostTyp = value; }
        }

        public bool bObsahujeFunkciErr
        {
            get { return m_bObsahujeFunkciErr; }
            set { m_bObsahujeFunkciErr = value; }
        }

        public bool bObsahujeFunkciKonstRotace
        {
            get { return m_bObsahujeFunkciKonst; }
            set { m_bObsahujeFunkciKonst = value; }
        }

        /// <summary>
        /// Returns the live dictionary, so changes made by callers change this parameter's
        /// dependencies.
        /// </summary>
        public Dictionary<string, int> NazvyPouzitychParametru
        {
            get { return m_mapaPouzitychParametru; }
        }

        #endregion



        /// <summary>
        /// Picks the type choices offered for a group of parameters; only the four listed group
        /// types are handled and any other throws.
        /// </summary>
        public static Dictionary<string, object> VratMapuMoznychTypuParam(TypParametru typSkupiny, SeznamTypuVlastnosti  seznamTypuVlastnosti, Uzel cilUzel )
        {
            if (typSkupiny == TypParametru.eVstupniParamKonstanta)
                return VratMapuMoznychTypuParam_Konstanty();

            if (typSkupiny == TypParametru.eParametr)
                return VratMapuMoznychTypuParam_Parametry();

            if (typSkupiny == TypParametru.eVstupniParamVerejny)
                return VratMapuMoznychTypuParam_VstupParam();

            if (typSkupiny == TypParametru.eVlastnost)
                return VratMapuMoznychTypuParam_Vlastnosti(seznamTypuVlastnosti, cilUzel);

            throw new Exception("Neznámý typ skupiny parametrů.");

        }


        public static Dictionary<string, object> VratMapuMoznychTypuParam_VstupParam()
        {
            Dictionary<string, object> dMapa = new Dictionary<string, object>();

            dMapa.Add("Vstupní parametr - veřejný", TypParametru.eVstupniParamVerejny);

            return dMapa;
        }

        public static Dictionary<string, object> VratMapuMoznychTypuParam_Konstanty()
        {
            Dictionary<string, object> dMapa = new Dictionary<string, object>();

            dMapa.Add("Vstupní parametr - konstanta", TypParametru.eVstupniParamKonstanta);

            return dMapa;
        }

        public static Dictionary<string, object> VratMapuMoznychTypuParam_Parametry()
        {
            Dictionary<string, object> dMapa = new Dictionary<string, object>();

            dMapa.Add("Parametr", TypParametru.eParametr);

            return dMapa;
        }


        public static Dictionary<string, object> VratMapuMoznychTypuParam_Vlastnosti(SeznamTypuVlastnosti seznamTypuVlastnosti, Uzel cilUzel)
        {
            Dictionary<string, object> dMapa = new Dictionary<string, object>();

            // The first entry pairs its label with null, meaning a property with no specific type.
            dMapa.Add("Vlastnost bez bližší specifikace", null);

            // Typed properties are offered only for part and assembly nodes; Add throws if two
            // property types share a description.
            if (cilUzel.TypUzlu == TypUzlu.eDil || cilUzel.TypUzlu ==  TypUzlu.eSestava)
            {
                foreach (TypVlastnosti vlastnost in seznamTypuVlastnosti.VratVlastnosti())
                {
                    dMapa.Add(vlastnost.Popis, vlastnost);
                }
            }

            return dMapa;
        }

        /// <summary>
        /// Metoda vraci True, pokud je parametr kompletně spocten. Podminky pro true je:
        /// m_bNelzeSpocitat == false
        /// m_bNespocten == false;
        /// m_bNespoctenChyba = false;
        /// </summary>
        public bool JeParametrKompletneSpocten()
        {
            // True only when all three status flags are false.
            return !m_bNelzeSpocitat && !m_bNespocten && !m_bNespoctenChyba;
        }


        /// <summary>
        /// Funkce vraci vysledek popsane jako retezec.<br />
        /// Pokud je parametr vypocitan vraci hodnotu vysledku.<br />
        /// Pokud parametr neni spocitan vraci zpravu podle stavu.<br />
        /// Pokud se jedna o boolean tak prevadi na string.<br />
        /// </summary>
        public string VratitVysledekJakoRetezec()
        {
            // The order of checks decides which code wins: a parameter flagged both not computed
            // and in error shows #NESPOČTEN!, not #CHYBA!.
            if (this.Nespocten)
            {
                return KodNespocten;
            }
            if (this.NespoctenChyba)
            {
                // For a parameter containing err() the result holds its message, which is shown in
                // place of #CHYBA!.
                if (bObsahujeFunkciErr && this.Vysledek != null)
                {
                    // pokud se jedna o parametr obsahujici funkci err, prida navic chybovou zpravu
                    return this.Vysledek.ToString();
                }

                return KodChyba;
            }

            if (this.NelzeSpocitatChybaVPouzitemPar)
            {
                return KodNelzeUrcit;
            }

            // prevadi bool na string
            if (this.TypParam == TypParametru.ePodminkaPlatnosti)
            {
                return this.HodnotaJakoBoolean().ToString();
            }

            if (this.Vysledek == null)
            {
                return "";
            }

            if (this.Vysledek is Array)
            {
                return VratPoleVRetezci(m_vysledek);
            }

            if (this.Vysledek is Double)
            {
                // Doubles are shown with a dot, e.g. 2,5 from a comma-decimal system becomes 2.5.
                return this.Vysledek.ToString().Replace (",", ".");
            }

            return this.Vysledek.ToString().ToString();
        }

        /// <summary>
        /// Renders an array recursively, e.g. {1.5, null, "a"} gives "[ 1.5 |  | a ]", an empty
        /// array gives "[  ]", and nested arrays give nested brackets; the cast throws
        /// InvalidCastException when the object is not an array.
        /// </summary>
        public static string VratPoleVRetezci(object poleObj)
        {
            bool prvni = true;

            string sRetezec = "[ ";

            foreach (object elem in (Array)poleObj)
            {
                if (prvni == false)
                    sRetezec += " | ";

                if (elem == null)
                    sRetezec = (sRetezec + "");
                else if (elem is Double)
                    sRetezec += ("" + elem).Replace (",", ".");
                else if (elem is Array)
                    sRetezec += (VratPoleVRetezci(elem));
                else
                    sRetezec += elem.ToString();

                prvni = false;
            }

            return sRetezec + " ]";
        }

        /// <summary>
        /// Set by Nacitani when the saved lines contain UV_TYP; while set, saving writes the UV_
        /// tags.
        /// </summary>
        public uiUzivVstup KontrolkaUzivatelskyVstup
        {
            get { return m_kontrolkaUzivVstup; }
            set { m_kontrolkaUzivVstup = value; }
        }

    }
}
