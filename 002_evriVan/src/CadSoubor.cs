using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;

namespace evriVan
{
    /// <summary>
    /// Settings of one CAD file in a node: paths, validity condition, assignments into the file and
    /// assembly part definitions. Formulas here raise reference counts of node parameters, and the
    /// add, edit, delete and Synchronizace methods keep those counts balanced.
    /// </summary>
    public class CadSoubor
    {   
        /// <summary>
        /// Plain-text markers that delimit the sections of the saved lines.
        /// </summary>
        public  const string UKL_CADSOUBOR_START = "CADSOUBOR";
        public  const string UKL_CADSOUBOR_KONEC = "KONEC_CADSOUBOR";
        public  const string UKL_PRIRAZENI_START = "PRIRAZENI";
        public  const string UKL_PRIRAZENI_KONEC = "KONEC_PRIRAZENI";
        public  const string UKL_SESESTAVADILY_START = "SE_SESTAVA_DILY";
        /// <summary>
        /// This has the same text as the start marker.
        /// </summary>
        public  const string UKL_SESESTAVADILY_KONEC = "SE_SESTAVA_DILY";

        private CestaNaSouborNastaveni m_cestaVKnihovneNastaveni;
        private string m_cestaVKnihovnePrimo;
        private Parametr m_paramCestaVKnihovne;

        private CestaNaSouborNastaveni m_vyslednaCestaNastaveni;
        private string m_vyslednaCestaPrimo;
        private Parametr m_paramVyslednaCesta;

        private Parametr m_podminka;
        private bool m_bOvlivnujeCisloModelu;
        private bool m_bOvlivnujeCisloVykresu;
        private string m_komentar;

        private bool m_bPriraditVsechnyParametryZeSouboru;

        private PouzitiCadSouboru m_pouzitiCadSouboru;
        private TypPracovnihoCadSouboru m_typPracovnihoCadSouboru;

        //Přirazeni nového parametru definicí vzorce.
        //Klíč mapy je vlastní jméno proměnné ze souboru, reprezentované pouze jako string.
        //Hodnotou mapy je typ parametru Parametr, který je používán pouze jako "nádoba"
        //pro transport vzorce k výpočtu KN a získání všech nezbytných informací. 

        //V případě, že soubor přiřazuje všechny parametry vypočítané v KNCADu,
        //bude tato mapa vždy prázdná - hodnota vzorce v takovém přiřazovaném parametru
        //je nepodstatná (vždy by to byl název stejného parametru jako definiční klíč).
        private Dictionary<string, Parametr> m_mapaPrirazeni = new Dictionary<string, Parametr>();

        private CestaNaSouborNastaveni m_ridiciTabulkaNastaveni;
        private string m_cestaRidiciTabulkaPrimo = "";
        private Parametr m_paramRidiciTabulka;

        ///////////////////////////////////////////////////////////////////
        //PARAMETRY NASTAVENI PRO TYP PRACOVNIHO SOUBORU SESTAVA         START
        ///////////////////////////////////////////////////////////////////
        
        //Pokud je tato property true, dojde ke kompletni aktualizaci seznamu dilu sestavy před tím, než se jakkoliv začne pracovat se sestavou.    
        private bool m_SE_bAktualizovatSoubor;
        private Parametr m_SE_paramMeritkoVykres;

        private Dictionary<string, CadSouborSestavaDil> m_SE_mapaDefinicDiluSestavy  = new Dictionary<string,CadSouborSestavaDil>();
        private Parametr m_posunX;
        private Parametr m_posunY;
        private Parametr m_rotace;

        ///////////////////////////////////////////////////////////////////
        //PARAMETRY NASTAVENI PRO TYP PRACOVNIHO SOUBORU SESTAVA           KONEC
        ///////////////////////////////////////////////////////////////////

        //Slouží u 2D výkresů k provázání konstrukce CADového výkresu s obecnější konstrukcí KN systému.
        private string m_ID = "";

        /// <summary>
        /// The passed objects are stored without copying, so the caller and this instance share the
        /// Parametr objects.
        /// </summary>
        internal CadSoubor(CestaNaSouborNastaveni cestaVKnihovneNastaveni, string cestaVKnihovnePrimo, Parametr paramCestaVKnihovne, 
                            CestaNaSouborNastaveni vyslednyCestaNastaveni, string vyslednyCestaPrimo, Parametr paramVyslednaCesta, Parametr podminka, 
                            bool bOvlivnujeCisloModelu, bool bOvlivnujeCisloVykresu, string komentar, bool bPriraditVsechnyParametryZeSouboru, 
                            PouzitiCadSouboru pouzitiCadSouboru, TypPracovnihoCadSouboru typPracovnihoCadSouboru,
                            CestaNaSouborNastaveni ridiciTabulkaNastaveni, string cestaRidiciTabulkaPrimo, Parametr paramRidiciTabulka, bool SE_bAktualizovatSoubor, Parametr SE_paramMeritkoVykres, Parametr posunX, Parametr posunY, Parametr rotace, string ID)
        {
            m_cestaVKnihovneNastaveni = cestaVKnihovneNastaveni;
            m_cestaVKnihovnePrimo = cestaVKnihovnePrimo;
            m_paramCestaVKnihovne = paramCestaVKnihovne;

            m_vyslednaCestaNastaveni = vyslednyCestaNastaveni;
            m_vyslednaCestaPrimo = vyslednyCestaPrimo;
            m_paramVyslednaCesta = paramVyslednaCesta;            

            m_podminka = podminka;
            m_bOvlivnujeCisloModelu = bOvlivnujeCisloModelu;
            m_bOvlivnujeCisloVykresu = bOvlivnujeCisloVykresu;
            m_komentar = komentar;
            m_bPriraditVsechnyParametryZeSouboru = bPriraditVsechnyParametryZeSouboru;
            m_pouzitiCadSouboru = pouzitiCadSouboru;
            m_typPracovnihoCadSouboru = typPracovnihoCadSouboru;

            m_ridiciTabulkaNastaveni = ridiciTabulkaNastaveni;
            m_cestaRidiciTabulkaPrimo = cestaRidiciTabulkaPrimo;
            m_paramRidiciTabulka = paramRidiciTabulka;

            m_SE_bAktualizovatSoubor = SE_bAktualizovatSoubor;
            m_SE_paramMeritkoVykres = SE_paramMeritkoVykres;

            m_posunX = posunX;
            m_posunY = posunY;
            m_rotace = rotace;

            m_ID = ID;
        }

        /// <summary>
        /// All parameter fields stay null here, while the two maps are still created by their
        /// initializers. Synchronizace creates any parameter that is missing.
        /// </summary>
        internal CadSoubor()
        {
        }

        /// <summary>
        /// Vytvoří hluboký duplikát tohoto CadSouboru
        /// </summary>
        /// <param name="zdroj"></param>
        public CadSoubor(CadSoubor zdroj)
        {
            // Strings and enums are assigned directly, and every Parametr and part definition is
            // rebuilt through its copy constructor rather than shared. Unlike Synchronizace, no
            // reference counts change here.
            m_cestaVKnihovneNastaveni = zdroj.m_cestaVKnihovneNastaveni;
            m_cestaVKnihovnePrimo = zdroj.m_cestaVKnihovnePrimo;
            m_paramCestaVKnihovne = new Parametr(zdroj.m_paramCestaVKnihovne);

            m_vyslednaCestaNastaveni = zdroj.m_vyslednaCestaNastaveni;
            m_vyslednaCestaPrimo = zdroj.m_vyslednaCestaPrimo;
            m_paramVyslednaCesta = new Parametr(zdroj.m_paramVyslednaCesta);

            m_podminka = new Parametr(zdroj.m_podminka);
            m_bOvlivnujeCisloModelu = zdroj.m_bOvlivnujeCisloModelu;
            m_bOvlivnujeCisloVykresu = zdroj.m_bOvlivnujeCisloVykresu;
            m_komentar = zdroj.m_komentar;
            m_bPriraditVsechnyParametryZeSouboru = zdroj.m_bPriraditVsechnyParametryZeSouboru;
            m_pouzitiCadSouboru = zdroj.m_pouzitiCadSouboru;
            m_typPracovnihoCadSouboru = zdroj.m_typPracovnihoCadSouboru;

            // The keys come from a dictionary, so they are unique and Add cannot fail on a
            // duplicate.
            foreach (string nazev in zdroj.m_mapaPrirazeni.Keys)
            {
                Parametr pr = zdroj.m_mapaPrirazeni[nazev];
                m_mapaPrirazeni.Add(nazev, new Parametr(pr));
            }

            m_ridiciTabulkaNastaveni = zdroj.m_ridiciTabulkaNastaveni;
            m_cestaRidiciTabulkaPrimo = zdroj.m_cestaRidiciTabulkaPrimo;
            m_paramRidiciTabulka = new Parametr(zdroj.m_paramRidiciTabulka);
            m_SE_bAktualizovatSoubor = zdroj.m_SE_bAktualizovatSoubor;

            m_SE_paramMeritkoVykres = new Parametr(zdroj.m_SE_paramMeritkoVykres);

            foreach (string nazev in zdroj.m_SE_mapaDefinicDiluSestavy.Keys)
            {
                m_SE_mapaDefinicDiluSestavy.Add(nazev, new CadSouborSestavaDil(zdroj.m_SE_mapaDefinicDiluSestavy[nazev]));
            }
            m_posunX = new Parametr(zdroj.m_posunX);
            m_posunY = new Parametr(zdroj.m_posunY);
            m_rotace = new Parametr(zdroj.m_rotace);

            m_ID = zdroj.m_ID;
        }

        /// <summary>
        /// Duplikace a synchronizace dat, narozdíl od hlubokého kopírování se zachovají zárodky pro parametry, kteří se po 
        /// duplikaci nastavili po vložení nějakého obsahu.
        /// </summary>
        /// <param name="zdroj"></param>
        internal void Synchronizace(Uzel uzelProTentoCadSoubor, CadSoubor zdroj)
        {
            //Bude to sice pomale, ale urcite bezpecne.

            //Není třeba jakkoliv aktualizovat vyhodnocení parametrů, jelikož parametr u takto synchronizovaného cad_souboru
            //nemůžou měnit své hodnoty. 

            m_cestaVKnihovneNastaveni = zdroj.m_cestaVKnihovneNastaveni;
            // An existing parameter object is kept as it is. Only a missing one, for example after
            // the parameterless constructor, is created here and takes the source formula. The
            // source parameter must not be null.
            if (m_paramCestaVKnihovne == null)
            {
                m_paramCestaVKnihovne = new Parametr(TypParametru.eParametr, "", "\"\"", "", false, false);
                m_paramCestaVKnihovne.Vzorec = zdroj.m_paramCestaVKnihovne.Vzorec;
            }
            m_cestaVKnihovnePrimo = zdroj.m_cestaVKnihovnePrimo;

            m_vyslednaCestaNastaveni = zdroj.m_vyslednaCestaNastaveni;
            if (m_paramVyslednaCesta == null)
            {
                m_paramVyslednaCesta = new Parametr(TypParametru.eParametr, "", "\"\"", "", false, false);
                m_paramVyslednaCesta.Vzorec = zdroj.m_paramVyslednaCesta.Vzorec;
            }                
            m_vyslednaCestaPrimo = zdroj.m_vyslednaCestaPrimo;

            if (m_podminka == null)
            {
                m_podminka = Parametr.VytvorPlatnouPodminkuPlatnosti();
                m_podminka.Vzorec = zdroj.PodminkaPlatnosti.Vzorec;
            }            
            m_bOvlivnujeCisloModelu = zdroj.m_bOvlivnujeCisloModelu;
            m_bOvlivnujeCisloVykresu = zdroj.m_bOvlivnujeCisloVykresu;
            m_komentar = zdroj.m_komentar;
            m_bPriraditVsechnyParametryZeSouboru = zdroj.m_bPriraditVsechnyParametryZeSouboru;
            m_pouzitiCadSouboru = zdroj.m_pouzitiCadSouboru;
            m_typPracovnihoCadSouboru = zdroj.m_typPracovnihoCadSouboru;

            //Je nutné nejprve snížit počty referencí u parametrů z této mapy a teprve poté ji nastavit znovu na 
            //odpovídající hodnoty.

            //Vyhledávací mapa    
            Dictionary<string, Parametr> mapaParam = uzelProTentoCadSoubor.VratParametryProCADsoubory_Prirazeni(evriVanView.DostupnostDatabaseCisel);

            //Odstraníme všechny parametry z této mapy - budou se znovu vytvářet, aby se všemu správně připočítaly
            //hodnoty, ale nejprve od těch starých hodnot musíme odečíst
            foreach (Parametr par in m_mapaPrirazeni.Values)
            {
                // Every parameter name a formula uses must be a key in mapaParam. A missing name
                // throws KeyNotFoundException partway through, leaving some counts adjusted and
                // others not.
                foreach (string nazev in par.NazvyPouzitychParametru.Keys)
                {
                    mapaParam[nazev].PocetReferenci -= par.NazvyPouzitychParametru[nazev];
                }
            }
            // Clear only after every old count has been subtracted. Clearing first would lose the
            // amounts still to subtract and leave the counts too high. Example: an old formula
            // using A twice lowers A by 2, and a new copy with the same formula raises it by 2
            // again, so A ends unchanged.
            m_mapaPrirazeni.Clear();

            //Nyní můžeme vložit hodnoty ze zdroje
            foreach (string cisloModeluVcadSouboru in zdroj.m_mapaPrirazeni.Keys)
            {
                // A new Parametr is built from the source entry so the two objects are not shared,
                // and the added counts belong to this copy.
                Parametr parametr = new Parametr(zdroj.m_mapaPrirazeni[cisloModeluVcadSouboru]);
                m_mapaPrirazeni.Add(cisloModeluVcadSouboru, parametr);

                //Vycislujeme pouzite parametry a zvysime jim pocet referenci
                foreach (string nazev in parametr.NazvyPouzitychParametru.Keys)
                {
                    mapaParam[nazev].PocetReferenci += parametr.NazvyPouzitychParametru[nazev];
                }
            }
            
            m_ridiciTabulkaNastaveni = zdroj.m_ridiciTabulkaNastaveni;
            if (m_paramRidiciTabulka == null)
            {
                m_paramRidiciTabulka = new Parametr(TypParametru.eParametr, "", "\"\"", "", false, false);
                m_paramRidiciTabulka.Vzorec = zdroj.m_paramRidiciTabulka.Vzorec;
            }
            m_cestaRidiciTabulkaPrimo = zdroj.m_cestaRidiciTabulkaPrimo;
            m_SE_bAktualizovatSoubor = zdroj.m_SE_bAktualizovatSoubor;

            if (m_SE_paramMeritkoVykres == null)
            {
                m_SE_paramMeritkoVykres = new Parametr(TypParametru.eParametr, "", "\"\"", "", false, false);
                m_SE_paramMeritkoVykres.Vzorec = zdroj.m_SE_paramMeritkoVykres.Vzorec;
            }

            //Odstraníme všechny parametry z této mapy - budou se znovu vytvářet, aby se všemu správně připočítaly
            //hodnoty, ale nejprve od těch starých hodnot musíme odečíst
            foreach (CadSouborSestavaDil cs in m_SE_mapaDefinicDiluSestavy.Values)
            {
                // A part counts references through both its position formula and its removal
                // formula. Both must be subtracted here and both added back below.
                foreach (string nazev in cs.ParPozice.NazvyPouzitychParametru.Keys)
                {
                    mapaParam[nazev].PocetReferenci -= cs.ParPozice.NazvyPouzitychParametru[nazev];
                }
                foreach (string nazev in cs.ParOdstranit.NazvyPouzitychParametru.Keys)
                {
                    mapaParam[nazev].PocetReferenci -= cs.ParOdstranit.NazvyPouzitychParametru[nazev];
                }                
            }
            // Same order as for the assignments: subtract first, then clear, then add back from
            // the source.
            m_SE_mapaDefinicDiluSestavy.Clear();

            foreach (string nazevDilu in zdroj.m_SE_mapaDefinicDiluSestavy.Keys)
            {
                CadSouborSestavaDil csNovy = new CadSouborSestavaDil(zdroj.m_SE_mapaDefinicDiluSestavy[nazevDilu]);
                m_SE_mapaDefinicDiluSestavy.Add(nazevDilu, csNovy);

                //Vycislujeme pouzite parametry a zvysime jim pocet referenci
                foreach (string nazev in csNovy.ParPozice.NazvyPouzitychParametru.Keys)
                {
                    mapaParam[nazev].PocetReferenci += csNovy.ParPozice.NazvyPouzitychParametru[nazev];
                }

                foreach (string nazev in csNovy.ParOdstranit.NazvyPouzitychParametru.Keys)
                {
                    mapaParam[nazev].PocetReferenci += csNovy.ParOdstranit.NazvyPouzitychParametru[nazev];
                }
            }

            if (m_posunX == null)
            {
                m_posunX = new Parametr(TypParametru.eParametr, "", "\"\"", "", false, false);
                m_posunX.Vzorec = zdroj.m_posunX.Vzorec;
            }
            if (m_posunY == null)
            {
                m_posunY = new Parametr(TypParametru.eParametr, "", "\"\"", "", false, false);
                m_posunY.Vzorec = zdroj.m_posunY.Vzorec;
            }
            if (m_rotace == null)
            {
                m_rotace = new Parametr(TypParametru.eParametr, "", "\"\"", "", false, false);
                m_rotace.Vzorec = zdroj.m_rotace.Vzorec;
            }

            m_ID = zdroj.m_ID;
        }

        /// <summary>
        /// Typ pracovního CAD souboru.
        /// </summary>
        public TypPracovnihoCadSouboru TypPracCadSouboru { get { return m_typPracovnihoCadSouboru; } set { m_typPracovnihoCadSouboru = value; } }

        /// <summary>
        /// Chování pracovního souboru v přiřazovacím a exportním procesu. Informuje o tom, zda se jedná
        /// o 2D výkres, 3D model, textovou ridici tabulku atd.
        /// </summary>
        public PouzitiCadSouboru PouzitiCADSouboru { get { return m_pouzitiCadSouboru; } set { m_pouzitiCadSouboru = value; } }


        /// <summary>
        /// Nastavení způsobu vyhodnocení cesty na CADový soubor s daty.
        /// </summary>
        public CestaNaSouborNastaveni CestaVKnihovneNastaveni { get { return m_cestaVKnihovneNastaveni; } set { m_cestaVKnihovneNastaveni = value; } }

        /// <summary>
        /// Cesta na CADový soubor s daty. Platné pouze pokud CestaVKnihovneNastav je nastaven na Primo.
        /// Standardně ve formátu "LOKALIZACE\soubor.DWG:ID
        /// </summary>
        public string CestaVcADVKnihovnePrimo { get { return m_cestaVKnihovnePrimo; } set { m_cestaVKnihovnePrimo = value; } }

        /// <summary>
        /// Vyhodnotí cestu a vrátí hodnotu.
        /// </summary>
        /// <returns></returns>
        public string CestaVcADVKnihovne()
        {
            // Any other setting, or a formula that is not fully computed yet, returns "". Callers
            // cannot tell these cases from an empty path. The result is trimmed.
            if (m_cestaVKnihovneNastaveni == CestaNaSouborNastaveni.ePrimo)
            {
                return m_cestaVKnihovnePrimo.Trim();
            }
            else if (m_cestaVKnihovneNastaveni == CestaNaSouborNastaveni.eParametrem
                && m_paramCestaVKnihovne.JeParametrKompletneSpocten())
            {
                return m_paramCestaVKnihovne.VratitVysledekJakoRetezec().Trim();
            }
            return "";
        }

        /// <summary>
        /// Objekt obsahující vzorec a logiku pro definici cesty na CADový soubor s daty. Platný pouze pokud CestaVKnihovneNastav je nastaven na Parametrem.
        /// ! Modifikace externě nebo ze stromu této property by měla být doprovázena aktualizací výpočtu.
        /// </summary>
        public Parametr ParamCestaVKnihovne { get { return m_paramCestaVKnihovne; } }

        /// <summary>
        /// Nastavení způsobu vyhodnocení cesty k filu pro KN na rezultantní KN CADový soubor.
        /// </summary>
        public CestaNaSouborNastaveni VyslednaCestaNastaveni { get { return m_vyslednaCestaNastaveni; } set { m_vyslednaCestaNastaveni = value; } }

        /// <summary>
        /// Cesta pro KN na rezultantní KN CADový soubor. Platné pouze pokud VyslednaCestaNastav je nastaven na Primo.
        /// Standardně ve formátu "LOKALIZACE\soubor.DWG:ID
        /// </summary>
        public string VyslednaCestaPrimo { get { return m_vyslednaCestaPrimo; } set { m_vyslednaCestaPrimo = value; } }

        /// <summary>
        /// Vyhodnotí cestu a vrátí hodnotu.
        /// </summary>
        /// <returns></returns>
        public string VyslednaCesta()
        {
            // Any other setting, or a formula that is not fully computed yet, returns "". The
            // result is trimmed.
            if (m_vyslednaCestaNastaveni == CestaNaSouborNastaveni.ePrimo)
            {
                return m_vyslednaCestaPrimo.Trim();
            }
            else if (m_vyslednaCestaNastaveni == CestaNaSouborNastaveni.eParametrem
                && m_paramVyslednaCesta.JeParametrKompletneSpocten())
            {
                return m_paramVyslednaCesta.VratitVysledekJakoRetezec().Trim();
            }
            return "";
        }

        /// <summary>
        /// Objekt obsahující vzorec a logiku pro definici cesty na CADový soubor s daty. Platný pouze pokud CestaVKnihovneNastav je nastaven na Parametrem.
        /// ! Modifikace externě nebo ze stromu této property by měla být doprovázena aktualizací výpočtu.
        /// </summary>
        public Parametr ParamVyslednaCesta { get { return m_paramVyslednaCesta; } }

        /// <summary>
        /// Vyhodnocuje, zda bude CADový soubor s definicí vzorků zpracováván
        /// </summary>
        public Parametr PodminkaPlatnosti { get { return m_podminka; } set { m_podminka = value; } }

        /// <summary>
        /// Určuje, zda definice tohoto souboru ovlivní číslo vygenerovaného modelu
        /// </summary>
        public bool OvlivnujeCisloModelu { get { return m_bOvlivnujeCisloModelu; } set { m_bOvlivnujeCisloModelu = value; } }

        /// <summary>
        /// Určuje, zda definice tohoto souboru ovlivní číslo vygenerovaného výkresu
        /// </summary>
        public bool OvlivnujeCisloVykresu { get { return m_bOvlivnujeCisloVykresu; } set { m_bOvlivnujeCisloVykresu = value; } }

        /// <summary>
        /// Určuje, jakým způsobem jsou přiřazovány hodnoty do CAD modelu.
        /// </summary>
        public bool PriraditVsechnyParametryZeSouboru { get { return m_bPriraditVsechnyParametryZeSouboru; } set { m_bPriraditVsechnyParametryZeSouboru = value; } }

        /// <summary>
        /// Vrací popis, jenž vypota z m_pouzitiCadSouboru
        /// </summary>
        public string PopisTypuSouboru
        {
            get
            {
                string popis = "Neznámý typ";

                // An unlisted value gives "Neznámý typ", so a new PouzitiCadSouboru member needs
                // its own branch here.
                if (m_pouzitiCadSouboru == PouzitiCadSouboru.e2Dvykres) popis = "2D výkres";
                else if (m_pouzitiCadSouboru == PouzitiCadSouboru.e3Dmodel) popis = "3D model";
                else if (m_pouzitiCadSouboru == PouzitiCadSouboru.e3Dsestava) popis = "3D sestava";
                else if (m_pouzitiCadSouboru == PouzitiCadSouboru.eXLSridiciTabulka) popis = "Řídící tabulka";
                else if (m_pouzitiCadSouboru == PouzitiCadSouboru.eDXFStaticky) popis = "Statický";
                else if (m_pouzitiCadSouboru == PouzitiCadSouboru.eDXFDynamicky) popis = "Dynamický";
                else if (m_pouzitiCadSouboru == PouzitiCadSouboru.eVCDSchema) popis = "Schéma VCD ";

                return popis;
            }
        }

        /// <summary>
        /// Komentář k CADovému souboru.
        /// </summary>
        public string Komentar { get { return m_komentar; } set { m_komentar = value; } }

        /// <summary>
        /// Mapa ze vzorce definující přiřazení CADového parametru.
        /// Klíč mapy je vlastní jméno proměnné ze souboru, reprezentované pouze jako string.
        /// Hodnotou mapy je typ parametru Parametr, který je používán pouze jako "nádoba"
        /// pro transport vzorce k výpočtu KN a získání všech nezbytných informací.
        /// 
        /// Nemodifikujte tento average externě od KN CADu, potenciálně přistoupíte z více vláken současně.
        /// </summary>
        public Dictionary<string,Parametr> Prirazeni { get { return m_mapaPrirazeni; } }

        /// <summary>
        /// Nastavuje, jak je určena cesta k souboru Excel globální tabulky.
        /// </summary>
        public CestaNaSouborNastaveni RidiciTabulkaNastav { get { return m_ridiciTabulkaNastaveni; } set { m_ridiciTabulkaNastaveni = value; } }

        /// <summary>
        /// Udržuje cestu k souboru Excel globální tabulky pokud je CestaVKnihovneNastav na Primo.
        /// Standardně ve formátu "LOKALIZACE\soubor.XLS:List1[SLOUPEC]:ID
        /// </summary>
        public string CestaRidiciTabulkaPrimo { get { return m_cestaRidiciTabulkaPrimo; } set { m_cestaRidiciTabulkaPrimo = value; } }
        
        /// <summary>
        /// Objekt obsahující vzorec pro parametrické určování cesty k souboru Excel globální tabulky.
        /// ! Modifikace externě nebo ze stromu této property by měla být doprovázena aktualizací výpočtu.
        /// </summary>
        public Parametr ParamCestaRidiciTabulka { get { return m_paramRidiciTabulka; } }

        //** NASTAVENI PRO TYP PRACOVNIHO SOUBORU SESTAVA - START
        //** Nastavení "globálních" aspektů sestavy. 

        public bool SE_bAktualizovatSoubor { get { return m_SE_bAktualizovatSoubor; } set { m_SE_bAktualizovatSoubor = value; } }

        /// <summary>
        /// Merítko výkresu. Udává poměr mezi skutečnou velikostí objektu a velikostí v CADu.
        /// </summary>
        public Parametr SE_paramMeritkoVykres { get { return m_SE_paramMeritkoVykres; } set { m_SE_paramMeritkoVykres = value; } }

        /// <summary>
        /// Definice posunu Prevodníku CADového výkresu v ose X.
        /// </summary>
        public Parametr ParametrPosunX { get { return m_posunX; } set { m_posunX = value; } }

        /// <summary>
        /// Definice posunu Prevodníku CADového výkresu v ose Y.
        /// </summary>
        public Parametr ParametrPosunY { get { return m_posunY; } set { m_posunY = value; } }

        /// <summary>
        /// Definice rotace Prevodníku CADového výkresu.
        /// </summary>
        public Parametr ParametrRotace { get { return m_rotace; } set { m_rotace = value; } }
        
        //** NASTAVENI PRO TYP PRACOVNIHO SOUBORU SESTAVA - END

        /// <summary>
        /// Funguje jako primární RefID pro pozdější přiřazování excelovského nastavení.
        /// </summary>
        public string ID { get { return m_ID; } set { m_ID = value; } }

        /// <summary>
        /// Vymazání přiřazení v CAD souboru z mapy a masivní aktualizace všech vnitřních referencí.
        /// </summary>
        public bool VymazatPrirazeni(Dictionary<string, Parametr> mapaDostupnychParam, string jmenoPromenneVcadSouboru)
        {
            // An unknown name returns false and changes no count.
            if (!m_mapaPrirazeni.ContainsKey(jmenoPromenneVcadSouboru)) return false;

            //Odečítání reference z parametru
            Parametr vyhodn = m_mapaPrirazeni[jmenoPromenneVcadSouboru];
            // The references are subtracted before the entry is removed, because afterwards the
            // used names can no longer be read.
            foreach (string nazev in vyhodn.NazvyPouzitychParametru.Keys)
            {
                mapaDostupnychParam[nazev].PocetReferenci -= vyhodn.NazvyPouzitychParametru[nazev];
            }            

            m_mapaPrirazeni.Remove(jmenoPromenneVcadSouboru);
            return true;
        }

        /// <summary>
        /// Vytvoření nového přiřazení v CAD souboru do stromu a mapy.
        /// </summary>
        public bool NovePrirazeni(string jmenoPromenneVcadSouboru, string vzorec, Uzel uzelVlastnik, Chyby chyby)
        {
            // A duplicate name returns false and keeps the existing formula.
            if (m_mapaPrirazeni.ContainsKey(jmenoPromenneVcadSouboru)) return false;

            // The parameter is created with an empty formula. The call below sets the formula and
            // the references it counts.
            Parametr par = new Parametr(TypParametru.eZadny, "", "", "", false, false);            
            m_mapaPrirazeni.Add(jmenoPromenneVcadSouboru, par);

            //Tvorba reference k parametru
            uzelVlastnik.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(par, vzorec, chyby);                        

            return true;
        }

        /// <summary>
        /// Úprava přiřazení v CAD souboru ve stromu a v mapě.
        /// </summary>
        public bool EditPrirazeni(string jmenoPromenneVcadSouboru, string vzorecNovy, Dictionary<string, Parametr> mapaDostupnychParam, Uzel uzelVlastnik, Chyby chyby)
        {
            if (!m_mapaPrirazeni.ContainsKey(jmenoPromenneVcadSouboru)) return false;
            
            // The stored object is updated in place, so its key in the map stays the same.
            Parametr par = m_mapaPrirazeni[jmenoPromenneVcadSouboru];
            Parametr stary = new Parametr(par);
            
            stary.Vzorec = vzorecNovy;

            //Aktualizuje pouze jeden parametr, v této zajímavé metodě se používá jeho starý obsah
            uzelVlastnik.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(par, vzorecNovy, chyby);
            
            return true;
        }

        /// <summary>
        /// Vrací sekvenci, která se uloží do souboru .KNF pro uložení stromu. 
        /// </summary>
        /// <returns></returns>
        public string VratInfoProUlozeni()
        {
            StringBuilder sb = new StringBuilder();

            // Each line is encrypted on its own and ended with CRLF. In plain form a line is KEY,
            // TAB, value, for example "VLIV_CISMODELU\t1". NactiCadSoubor reads the same keys, so
            // renaming a key here breaks loading of saved files.
            sb.Append(Sifrovani.ZasifrujRetezec(UKL_CADSOUBOR_START) + "\r\n");

            //Způsob získání informace o cestě na CAD fil s daty
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "CESTA_KNIHOVNA_NASTAVENI", "\t", m_cestaVKnihovneNastaveni.ToString())) + "\r\n");
            
            //Dle nastavení cesta předaná do CAD, nebo cesta skrze vzorec.
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "CESTA_KNIHOVNA", "\t", m_cestaVKnihovnePrimo)) + "\r\n");                        
            // The formula is written even when the setting is direct. The loader discards it in
            // that case.
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "CESTA_KNIHOVNA_VZOREC", "\t", m_paramCestaVKnihovne.Vzorec)) + "\r\n");

            //Způsob získání informace o cestě pro KN na rezultantní KN CAD soubor 
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "CESTA_VYSLEDNA_NASTAVENI", "\t", m_vyslednaCestaNastaveni.ToString())) + "\r\n");

            //Dle nastavení cesta předaná do CAD, nebo cesta skrze vzorec.
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "CESTA_VYSLEDNA", "\t", m_vyslednaCestaPrimo)) + "\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "CESTA_VYSLEDNA_VZOREC", "\t", m_paramVyslednaCesta.Vzorec)) + "\r\n");


            // Flags are written as "1" or "0". The loader treats only "1" as true.
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "VLIV_CISMODELU", "\t", m_bOvlivnujeCisloModelu ? "1" : "0")) + "\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "VLIV_CISVYKRESU", "\t", m_bOvlivnujeCisloVykresu ? "1" : "0")) + "\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "KOMENTAR", "\t", m_komentar)) + "\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "TYP_SOUBORU", "\t", m_typPracovnihoCadSouboru.ToString())) + "\r\n");

            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "VSECHNY_PARAM_ZE_SOUBORU", "\t", m_bPriraditVsechnyParametryZeSouboru ? "1" : "0")) + "\r\n");

            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "PODM_PLATNOSTI", "\t", m_podminka.Vzorec)) + "\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "POUZITI_CADSOUBORU", "\t", m_pouzitiCadSouboru.ToString())) + "\r\n");

            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "RIDICI_TAB_NASTAVENI", "\t", m_ridiciTabulkaNastaveni.ToString())) + "\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "CESTA_RIDICI_TAB_PRIMO", "\t", m_cestaRidiciTabulkaPrimo)) + "\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "VZOREC_RIDICI_TAB", "\t", m_paramRidiciTabulka.Vzorec)) + "\r\n");

            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "SE_AKTUALIZOVAT_SESTAVU", "\t", m_SE_bAktualizovatSoubor ? "1" : "0")) + "\r\n");

            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "SE_MERITKO_VZOREC", "\t", m_SE_paramMeritkoVykres.Vzorec)) + "\r\n");

            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "POSUNX", "\t", m_posunX.Vzorec)) + "\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "POSUNY", "\t", m_posunY.Vzorec)) + "\r\n");
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "ROTACE", "\t", m_rotace.Vzorec)) + "\r\n");

            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "ID", "\t", m_ID)) + "\r\n");
            
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}", UKL_PRIRAZENI_START)) + "\r\n");
            // An assignment name must not contain a tab, because the loader splits at the first
            // tab. The formula may contain tabs.
            foreach (string jm in m_mapaPrirazeni.Keys)
            {
                string vzorec = m_mapaPrirazeni[jm].Vzorec;
                sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", jm, "\t", vzorec)) + "\r\n");
            }
            sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}", UKL_PRIRAZENI_KONEC)) + "\r\n");

            // The part section is written only when there is at least one part.
            if (m_SE_mapaDefinicDiluSestavy.Count > 0)
            {
                // This literal has the same text as UKL_SESESTAVADILY_START and
                // UKL_SESESTAVADILY_KONEC, so the section opens and closes with identical lines.
                sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}", "SE_SESTAVA_DILY")) + "\r\n");
                foreach (string nazevDilu in m_SE_mapaDefinicDiluSestavy.Keys)
                {
                    CadSouborSestavaDil cs = m_SE_mapaDefinicDiluSestavy[nazevDilu];

                    // Three fields joined by tabs, for example part "P1", position "X+1" and
                    // removal "0" give "P1\tX+1\t0".
                    sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}{1}{3}", nazevDilu, "\t", cs.ParPozice.Vzorec, cs.ParOdstranit.Vzorec)) + "\r\n");
                }
                sb.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}", "SE_SESTAVA_DILY")) + "\r\n");
            }

            
            // The end marker is written last, after the optional part section.
            sb.Append(Sifrovani.ZasifrujRetezec(UKL_CADSOUBOR_KONEC) + "\r\n");

            return sb.ToString();
        }

        /// <summary>
        /// Použíto pro vytvoření nového objektu "CadSouble" z načítaného souboru nebo z UNDO či REDO operace
        /// </summary>
        /// <param name="mapaUdaju"></param>
        /// <returns></returns>
        public static CadSoubor NactiCadSoubor(Hashtable mapaUdaju, Uzel uz, Chyby chyby)
        {
            // Values are read by the keys VratInfoProUlozeni writes. Defaults are ePrimo for path
            // settings, the empty string literal "\"\"" for formulas, "0" for flags and offsets,
            // and "" for texts.
            string cestaKniNastaveni_str = Global.VybratHodnotuZMapy(mapaUdaju, "CESTA_KNIHOVNA_NASTAVENI", CestaNaSouborNastaveni.ePrimo.ToString()).ToString();
            string cestaKni_str = Global.VybratHodnotuZMapy(mapaUdaju, "CESTA_KNIHOVNA", "").ToString();
            string cestaKniPar_str = Global.VybratHodnotuZMapy(mapaUdaju, "CESTA_KNIHOVNA_VZOREC", "\"\"").ToString();

            string vyslCestaNastaveni_str = Global.VybratHodnotuZMapy(mapaUdaju, "CESTA_VYSLEDNA_NASTAVENI", CestaNaSouborNastaveni.ePrimo.ToString()).ToString();
            string vyslCesta_str = Global.VybratHodnotuZMapy(mapaUdaju, "CESTA_VYSLEDNA", "").ToString();
            string vyslCestaPar_str = Global.VybratHodnotuZMapy(mapaUdaju, "CESTA_VYSLEDNA_VZOREC", "\"\"").ToString();

            // Only the exact text "1" gives true. Anything else, including "true", gives false.
            bool vlivCisloModelu = Global.VybratHodnotuZMapy(mapaUdaju, "VLIV_CISMODELU", "0").ToString() == "1";
            bool vlivCisloVykresu = Global.VybratHodnotuZMapy(mapaUdaju, "VLIV_CISVYKRESU", "0").ToString() == "1";

            string popis_str = Global.VybratHodnotuZMapy(mapaUdaju, "KOMENTAR", "").ToString();
            string typPracovniho_str = Global.VybratHodnotuZMapy(mapaUdaju, "TYP_SOUBORU", "").ToString();

            bool bPriraditVsechnyParametryZeSouboru = Global.VybratHodnotuZMapy(mapaUdaju, "VSECHNY_PARAM_ZE_SOUBORU", "0").ToString() == "1";

            string podminka_str = Global.VybratHodnotuZMapy(mapaUdaju, "PODM_PLATNOSTI", "").ToString();

            string pouziti_str = Global.VybratHodnotuZMapy(mapaUdaju, "POUZITI_CADSOUBORU", "").ToString();

            string ocistaNastaveni_str = Global.VybratHodnotuZMapy(mapaUdaju, "RIDICI_TAB_NASTAVENI", CestaNaSouborNastaveni.ePrimo.ToString()).ToString();
            string ocistaCesta_str = Global.VybratHodnotuZMapy(mapaUdaju, "CESTA_RIDICI_TAB_PRIMO", "").ToString();
            string ocistaCestaPar_str = Global.VybratHodnotuZMapy(mapaUdaju, "VZOREC_RIDICI_TAB", "\"\"").ToString();

            bool se_bAktualizovatSoubor = Global.VybratHodnotuZMapy(mapaUdaju, "SE_AKTUALIZOVAT_SESTAVU", "0").ToString() == "1";
            string se_meritkoVzorec_str = Global.VybratHodnotuZMapy(mapaUdaju, "SE_MERITKO_VZOREC", "\"\"").ToString();

            string posunX_str = Global.VybratHodnotuZMapy(mapaUdaju, "POSUNX", "0").ToString();
            string posunY_str = Global.VybratHodnotuZMapy(mapaUdaju, "POSUNY", "0").ToString();
            string rotace_str = Global.VybratHodnotuZMapy(mapaUdaju, "ROTACE", "0").ToString();





            // In this method ocistaNastaveni holds the library path setting. The control table
            // setting is kept in ridiciTabNastaveni below.
            CestaNaSouborNastaveni ocistaNastaveni = CestaNaSouborNastaveni.ePrimo;
            CestaNaSouborNastaveni vyslednaNastaveni = CestaNaSouborNastaveni.ePrimo;

            // Enum.IsDefined with a string matches only the exact, case-sensitive member name. Any
            // other text keeps ePrimo, so Enum.Parse never meets an unknown name here.
            if (Enum.IsDefined(typeof(CestaNaSouborNastaveni), cestaKniNastaveni_str))
            {
                ocistaNastaveni = (CestaNaSouborNastaveni)Enum.Parse(typeof(CestaNaSouborNastaveni), cestaKniNastaveni_str);
            }
            if (Enum.IsDefined(typeof(CestaNaSouborNastaveni), vyslCestaNastaveni_str))
            {
                vyslednaNastaveni = (CestaNaSouborNastaveni)Enum.Parse(typeof(CestaNaSouborNastaveni), vyslCestaNastaveni_str);
            }

            // With a direct path the saved formula is replaced by an empty string literal, so an
            // old formula is not loaded.
            if (ocistaNastaveni == CestaNaSouborNastaveni.ePrimo) cestaKniPar_str = "\"\"";
            if (vyslednaNastaveni == CestaNaSouborNastaveni.ePrimo) vyslCestaPar_str = "\"\"";

            // A missing or unknown value loads as eNeznamy or eNezname.
            TypPracovnihoCadSouboru typPracovniho = TypPracovnihoCadSouboru.eNeznamy;
            PouzitiCadSouboru pouziti = PouzitiCadSouboru.eNezname;

            if (Enum.IsDefined(typeof(TypPracovnihoCadSouboru), typPracovniho_str))
            {
                typPracovniho = (TypPracovnihoCadSouboru)Enum.Parse(typeof(TypPracovnihoCadSouboru), typPracovniho_str);
            }

            if (Enum.IsDefined(typeof(PouzitiCadSouboru), pouziti_str))
            {
                pouziti = (PouzitiCadSouboru)Enum.Parse(typeof(PouzitiCadSouboru), pouziti_str);
            }

            CestaNaSouborNastaveni ridiciTabNastaveni = CestaNaSouborNastaveni.ePrimo;
            if (Enum.IsDefined(typeof(CestaNaSouborNastaveni), ocistaNastaveni_str))
            {
                ridiciTabNastaveni = (CestaNaSouborNastaveni)Enum.Parse(typeof(CestaNaSouborNastaveni), ocistaNastaveni_str);
            }

            // eZadna drops both the direct path and the formula. ePrimo drops only the formula,
            // and eParametrem keeps both.
            if (ridiciTabNastaveni == CestaNaSouborNastaveni.eZadna)
            {
                ocistaCesta_str = "";
                ocistaCestaPar_str = "\"\"";
            }
            else if (ridiciTabNastaveni == CestaNaSouborNastaveni.ePrimo)
            {
                ocistaCestaPar_str = "\"\"";
            }

            // An absent ID loads as "0", not as the "" the field starts with.
            string id_str = Global.VybratHodnotuZMapy(mapaUdaju, "ID", "0").ToString();



            // The parameters built here carry only their formula text. No reference count is
            // raised in this method.
            CadSoubor cs = new CadSoubor(
                                        ocistaNastaveni, cestaKni_str, new Parametr(TypParametru.eParametr, "", cestaKniPar_str, "", false, false),
                                        vyslednaNastaveni, vyslCesta_str, new Parametr(TypParametru.eParametr, "", vyslCestaPar_str, "", false, false),
                                        new Parametr(TypParametru.ePodminkaPlatnosti, null, podminka_str, "", false, false),
                                        vlivCisloModelu, vlivCisloVykresu, popis_str, bPriraditVsechnyParametryZeSouboru, pouziti,
                                        typPracovniho,
                                        ridiciTabNastaveni, ocistaCesta_str, new Parametr(TypParametru.eParametr, "", ocistaCestaPar_str, "", false, false),
                                        se_bAktualizovatSoubor, new Parametr(TypParametru.eParametr, "", se_meritkoVzorec_str, "", false, false), 
                                        new Parametr(TypParametru.eParametr, "", posunX_str, "", false, false),
                                         new Parametr(TypParametru.eParametr, "", posunY_str, "", false, false),
                                         new Parametr(TypParametru.eParametr, "", rotace_str, "", false, false),
                                    id_str);




            // The stored value must be an ArrayList or null. Any other type throws
            // InvalidCastException.
            ArrayList seznamPriraz = (ArrayList)Global.VybratHodnotuZMapy(mapaUdaju, CadSoubor.UKL_PRIRAZENI_START, null);
            if (seznamPriraz != null)
            {
                foreach (string priraz in seznamPriraz)
                {
                    int indexTab = priraz.IndexOf("\t");
                    // indexTab > 0 skips lines without a tab and lines with an empty name. For
                    // example, "DELKA\tA*2" gives the name "DELKA" and the formula "A*2".
                    if (indexTab > 0)
                    {
                        string nazev = priraz.Substring(0, indexTab).Trim();
                        string vzorec = priraz.Substring(indexTab + 1).Trim();

                        // Names must be unique within the section, because Dictionary.Add throws
                        // on a repeated key.
                        cs.Prirazeni.Add(nazev, new Parametr(TypParametru.eZadny, "", vzorec, "", false, false));
                    }
                }
            }


            ArrayList seznamSestavaDily = (ArrayList)Global.VybratHodnotuZMapy(mapaUdaju, "SESTAVADILY", null);
            if (seznamSestavaDily != null)
            {
                foreach (var item in seznamSestavaDily)
                {
                    // StringSplitOptions.None keeps empty fields, so "P1\t\t0" still gives three
                    // items with an empty position formula.
                    string[] slozky = ((string)item).Split(new string[] { "\t" }, StringSplitOptions.None);

                    // Lines with fewer than three fields are skipped, and any fields beyond the
                    // third are ignored.
                    if (slozky.Length >= 3)
                    {
                        string nazev = slozky[0].Trim();
                        // When a part name repeats, the first definition is kept.
                        if (!cs.SE_DefiniceDiluSestavy.ContainsKey(nazev))
                        {
                            cs.SE_DefiniceDiluSestavy.Add(nazev,
                                new CadSouborSestavaDil(nazev, slozky[1].Trim(), slozky[2].Trim()));
                        }
                    }
                }
            }

            return cs;
        }

        /// <summary>
        /// Vyhodnotí cestu a vrátí hodnotu - u ridiciho souboru.
        /// </summary>
        /// <returns></returns>
        public string CestaNaRidiciTabulku()
        {
            // A control table path exists only for a 2D drawing, a 3D model or a 3D assembly.
            // Every other use returns "".
            if (m_pouzitiCadSouboru != PouzitiCadSouboru.e2Dvykres
                && m_pouzitiCadSouboru != PouzitiCadSouboru.e3Dmodel
                && m_pouzitiCadSouboru != PouzitiCadSouboru.e3Dsestava)
            {
                return "";
            }
            // eZadna and an incomplete formula both fall through to "".
            if (m_ridiciTabulkaNastaveni == CestaNaSouborNastaveni.ePrimo)
            {
                return m_cestaRidiciTabulkaPrimo.Trim();
            }
            else if (m_ridiciTabulkaNastaveni == CestaNaSouborNastaveni.eParametrem
                && m_paramRidiciTabulka.JeParametrKompletneSpocten())
            {
                return m_paramRidiciTabulka.VratitVysledekJakoRetezec().Trim();
            }            
            
            return "";
        }

        /// <summary>
        /// Mapa s definicemi sestavovaných dílů. Tedy s jejich informacemi o pozici a odstraňování v CADovém výkrese.
        /// </summary>
        public Dictionary<string, CadSouborSestavaDil> SE_DefiniceDiluSestavy { get { return m_SE_mapaDefinicDiluSestavy; } }

        /// <summary>
        /// Vymaže definici sestavovaného dílu
        /// </summary>
        /// <param name="mapaDostupnychParam"></param>
        /// <param name="nazevDilu"></param>
        /// <returns></returns>
        public bool SE_VymazatDefiniciDiluSestavy(Dictionary<string, Parametr> mapaDostupnychParam, string nazevDilu)
        {
            if (!m_SE_mapaDefinicDiluSestavy.ContainsKey(nazevDilu)) return false;

            //Odečítání reference z parametru
            CadSouborSestavaDil vyhodn = m_SE_mapaDefinicDiluSestavy[nazevDilu];
            // Both the position and the removal references are subtracted before the part is
            // removed.
            foreach (string nazev in vyhodn.ParPozice.NazvyPouzitychParametru.Keys)
            {
                mapaDostupnychParam[nazev].PocetReferenci -= vyhodn.ParPozice.NazvyPouzitychParametru[nazev];
            }

            foreach (string nazev in vyhodn.ParOdstranit.NazvyPouzitychParametru.Keys)
            {
                mapaDostupnychParam[nazev].PocetReferenci -= vyhodn.ParOdstranit.NazvyPouzitychParametru[nazev];
            }

            m_SE_mapaDefinicDiluSestavy.Remove(nazevDilu);
            return true;
        }

        /// <summary>
        /// Nová definice dílu sestavovaného v CADovém výkrese.
        /// </summary>
        public bool SE_NovaDefDiluSestavy(string nazevDilu, string vzorecPozice, string vzorecOdstranit, Uzel uzelVlastnik, Chyby chyby)
        {
            // A duplicate part name returns false and keeps the existing definition.
            if (m_SE_mapaDefinicDiluSestavy.ContainsKey(nazevDilu)) return false;

            // Both formulas start empty. The two calls below set them and count their references.
            CadSouborSestavaDil cs = new CadSouborSestavaDil(nazevDilu, "", "");
            m_SE_mapaDefinicDiluSestavy.Add(nazevDilu, cs);

            //Tvorba reference k parametrum            
            uzelVlastnik.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(cs.ParPozice, vzorecPozice, chyby);
            uzelVlastnik.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(cs.ParOdstranit, vzorecOdstranit, chyby);

            return true;
        }

        public bool SE_UpravitDefDiluSestavy(string nazevDilu, string vzorecPozice, string vzorecOdstranit, Uzel uzelVlastnik, Chyby chyby)
        {
            // An unknown part name returns false. Otherwise the result is true even when nothing
            // changed.
            if (!m_SE_mapaDefinicDiluSestavy.ContainsKey(nazevDilu)) return false;
            CadSouborSestavaDil cs = m_SE_mapaDefinicDiluSestavy[nazevDilu];

            // A formula is recomputed only when its text changed, so unchanged formulas leave
            // their references alone.
            if (cs.ParPozice.Vzorec != vzorecPozice)
            {
                uzelVlastnik.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(cs.ParPozice, vzorecPozice, chyby);
            }

            if (cs.ParOdstranit.Vzorec != vzorecOdstranit)
            {
                uzelVlastnik.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(cs.ParOdstranit, vzorecOdstranit, chyby);
            }

            return true;
        }
        
    }


}
