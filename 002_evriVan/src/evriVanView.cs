using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace evriVan
{
   /// <summary>
   /// Třída reprezentující projekt v knihovně.
   /// </summary>
   public class evriVanView
   {
      /// <summary>
      /// Statický bool. Pokud je true, tak databáze unikátních čísel je dostupná.
      /// </summary>
      public static bool DostupnostDatabaseCisel = false;

      /// <summary>
      /// Statický bool. Pokud je true, tak zpracování slovníku je dostupné.
      /// </summary>
      public static bool DostupnostSlovnik = false;

      /// <summary>
      /// Statický bool. Pokud je true, tak reporty jsou dostupné.
      /// </summary>
      public static bool DostupnostReporty = false;

      /// <summary>
      /// Statický bool. Pokud je true, tak databáze tabulek je dostupná.
      /// </summary>
      public static bool DostupnostTabulky = false;

      /// <summary>
      /// Statický bool. Pokud je true, tak makra je dostupná (lze je provádět).
      /// </summary>
      public static bool DostupnostMakra = false;

      /// <summary>
      /// Statický bool. Pokud je true, tak podpora CAD výstupu je dostupná (lze vytvářet dílenské výkresy).
      /// </summary>
      public static bool DostupnostCAD = false;

      /// <summary>
      /// Statický bool. Pokud je true, tak podpora DXF dokumentů je dostupná (lze vytvářet např. notifikační štítky).
      /// </summary>
      public static bool DostupnostDXFDokumenty = false;

      /// <summary>
      /// Statický bool. Pokud je true, tak podpora vyexportování mapovacího souboru je dostupná.
      /// </summary>
      public static bool DostupnostGenMapSouboru = false;

      /// <summary>
      /// Statický bool. Pokud je true, tak podpora externích výpočtů je dostupná.
      /// </summary>
      public static bool DostupnostExterniVypocty = false;

      /// <summary>
      /// Statický bool. Pokud je true, tak podpora grafů je dostupná.
      /// </summary>
      public static bool DostupnostGrafy = false;

      /// <summary>
      /// Statický bool. Pokud je true, tak podpora příloh je dostupná.
      /// </summary>
      public static bool DostupnostPriloh = false;

      /// <summary>
      /// Statický bool. Pokud je true, tak podpora schémat je dostupná.
      /// </summary>
      public static bool DostupnostSchemata = false;

      /// <summary>
      /// Statický string. Rozšiřující modul knihovny, který je trvale dodáván spolu s ní. Dvě podporované hodnoty: p_ip_aksk a p_ip_armca
      /// </summary>
      public static string IDProdukt = "";

      /// <summary>
      /// Statický string. ID klienta.
      /// </summary>
      public static string IDFirmaUkladani = "";

      /// <summary>
      /// Statický string. Název firmy, která používá knihovnu. Pokud není v ini definován, pak je použito IDFirmaUkladani.
      /// </summary>
      public static string FirmaPopis = "";

      /// <summary>
      /// Statický ArrayList. CAD programy, které je možné v dané licenci použít.
      /// </summary>
      public static ArrayList CadTypy = new ArrayList();

      /// <summary>
      /// Statický ArrayList. Seznam zaokrouhlovacích skupin, které jsou dostupné v konfiguraci.
      /// </summary>
      public static ArrayList ZaokrouhleniDostupne = new ArrayList();
	   public static MnostviMerneJednotky MerneJednotky = new MnostviMerneJednotky();

      /// <summary>
      /// The clipboards are static and shared by all objects. The second constructor argument
      /// separates the small ones from the large ones.
      /// </summary>
      public static Schranka SchrankaMalaParametry = new Schranka(TypSchranky.eParametry, true);
      public static Schranka SchrankaMalaVlastnosti = new Schranka(TypSchranky.eVlastnosti, true);
      public static Schranka SchrankaMalaCADSoubory = new Schranka(TypSchranky.eCADSoubory, true);
      public static Schranka SchrankaMalaDXFSoubory = new Schranka(TypSchranky.eDXFSoubory, true);
      public static Schranka SchrankaMalaTabulky = new Schranka(TypSchranky.eTabulky, true);
      public static Schranka SchrankaMalaGrafy = new Schranka(TypSchranky.eGrafy, true);
      public static Schranka SchrankaMalaPrilohy = new Schranka(TypSchranky.ePrilohy, true);
      public static Schranka SchrankaMalaEntity = new Schranka(TypSchranky.eEntity, true);
      public static Schranka SchrankaMalaRegiony = new Schranka(TypSchranky.eRegiony, true);
      public static Schranka SchrankaVelkaParametry = new Schranka(TypSchranky.eParametry, false);
      public static Schranka SchrankaVelkaVlastnosti = new Schranka(TypSchranky.eVlastnosti, false);
      public static Schranka SchrankaVelkaCADSoubory = new Schranka(TypSchranky.eCADSoubory, false);
      public static Schranka SchrankaVelkaDXFSoubory = new Schranka(TypSchranky.eDXFSoubory, false);
      public static Schranka SchrankaVelkaTabulky = new Schranka(TypSchranky.eTabulky, false);
      public static Schranka SchrankaVelkaGrafy = new Schranka(TypSchranky.eGrafy, false);
      public static Schranka SchrankaVelkaPrilohy = new Schranka(TypSchranky.ePrilohy, false);
      public static Schranka SchrankaVelkaEntity = new Schranka(TypSchranky.eEntity, false);
      public static Schranka SchrankaVelkaRegiony = new Schranka(TypSchranky.eRegiony, false);

      public static string m_jmenoDefaultniHladinyZeSouboru = "default";

      /// <summary>
      /// DXF ve školicích verzích odmítá kreslit, když jsou v DXF texty. K dispozici je logo za textem, v tomto adresáři. Pokud je true, tak se DXF výkresy neřeší a nemají tam být.
      /// </summary>
      public static bool m_bVystupyBezLoga = true;

      /// <summary>
      /// Typ projektu, tzn. konkrétní CAD program, na který je projekt nastaven.
      /// </summary>
      protected CADTyp     m_cadTyp;

      /// <summary>
      /// Určuje, zda se včetně 3D CAD modelů bude vytvářet také 2D výkres.
      /// </summary>
      protected bool m_cad3Dvc2Dvykresu;

      /// <summary>
      /// Database PM_UCM nebo PM_UCV nebo unikátního čísla
      /// </summary>
      protected dbVsechnyDatabaze m_databaze;

      /// <summary>
      /// Seznam typů výpočtu čísel ve vybraných databázích.
      /// </summary>
      protected SeznamTypuVypoctuCiselVdb m_typyVypoctuCiselVdb;

      /////////////////////////////
      // administrace UC
      /// <summary>
      /// Globální režim výpočtu unikátních čísel.
      /// </summary>
      protected RezimVypoctuUnikCisla m_UC_globalniRezimVypoctuUnikCisel;

      /// <summary>
      /// Nastavení typu databáze v projektu.
      /// </summary>
      protected TypDatabaze m_typDBUnikCisel;

      /// <summary>
      /// Strom prvků v projektu
      /// </summary>
      protected Strom m_strom;

      /// <summary>
      /// Bool označující, zda došlo ke kritické chybě, při které je vynuceno zastavení výpočtu vzorců či vývody z aplikace.
      /// </summary>
      protected bool m_bKritickaChybaProjekt;

      // většinou se to řeší s pomocí UC, a je známo, že nemusí být konflikty.. Použije se to, když probíhá uživatelská aktualizace stromu editačními kontrolkami atd. a zároveň nevadí chyba UC (ta dohledatena jiným mechanismem).
      /// <summary>
      /// Bool určující, zda jsou dílům a sestavám určena unikátní čísla, pokud ne, tak se při konec probíhající editace parametrů stromu znovu počítají, aby se získalo unikátní číslo.
      /// </summary>
      protected bool m_bUCJsouUrcena;

      /// <summary>
      /// Set to true only while AktualizovatVcUnikatnichCisel runs, and reset to false after it.
      /// </summary>
      protected bool m_bAktualizovatUnikatniCislaPriAktualizaci;

      // vstup a vystupy z projketu
      /// <summary>
      /// Instance programu Excel
      /// </summary>
      protected Microsoft.Office.Interop.Excel.Application m_excelApp;
      protected bool m_prilohyGenerovatZWebu;
      protected string m_cestaTabulkyKnihovna;
      protected string m_cestaExterniVypoctyKnihovna;

      protected Slovnik m_slovnik;
      protected string m_slovnikVybranyJazyk;
      protected string m_slovnikCesta;

      // výstupy z projektu
      protected bool m_reportyDOC;
      protected bool m_reportyXLS;
      protected bool m_reportyRTF;
      protected bool m_reportyTXT;
      protected bool m_reportyDXF;
      protected ZpusobZaokrouhlovaniUzivVstupy m_zpusobZaokruhlovaniUzivVstupy;
      protected UzivatelskeVstupyZpusobNapovedy m_uzivatelskeVstupyZpusobNapovedy;

      /// <summary>
      /// Raised through NovaUdalost.
      /// </summary>
      public event UdalostVProjektu UdalostVProjektu;

      protected SeznamTypuVlastnosti m_seznamTypuVlastnosti = new SeznamTypuVlastnosti();

      protected ZpusobPrirazUnikatnihoCisla m_UC_zpusobPrirazeniUnikCislaSestavaVykres = ZpusobPrirazUnikatnihoCisla.eBezNeovlivnujeCSestavy;
      protected ZpusobPrirazUnikatnihoCisla m_UC_zpusobPrirazeniUnikCislaSestavaModel = ZpusobPrirazUnikatnihoCisla.eBezNeovlivnujeCSestavy;
      protected ZpusobPrirazUnikatnihoCisla m_UC_zpusobPrirazeniUnikCislaDilVykres = ZpusobPrirazUnikatnihoCisla.eBezNeovlivnujeCSestavy;
      protected ZpusobPrirazUnikatnihoCisla m_UC_zpusobPrirazeniUnikCislaDilModel = ZpusobPrirazUnikatnihoCisla.eBezNeovlivnujeCSestavy;
      /// <summary>
      /// Both defaults are cleared on every OtevriDatabaziUnikatnichCisel.
      /// </summary>
      protected string m_UC_DBDefaultVykres = "";
      protected string m_UC_DBDefaultModel = "";
      protected string m_uzivatel = "";
      protected string m_cestaCADKnihovna = "";
      protected string m_cestaCADPracovni = "";
      protected string m_cestaDBUnikCisel = "";
      /// <summary>
      /// Several methods force this to true for the duration of a recalculation and then restore
      /// the previous value.
      /// </summary>
      protected bool m_bAktualizovatProjektPriZmeneVzorce = true;

      protected string m_cestaDXFModul_Vzor = "";

      protected string m_cestaDXFModul_SouborHladin = "";

      protected string m_cestaKnihovnaPriloh = "";
      protected string m_cestaKnihovnaPrilohPracAdresar = "";
      protected string m_cestaKnihovnaPrilohWeb = "";
      protected string m_cestaPrilohyKnihovna = "";
      protected string m_cestaPrilohyPracovni = "";

      protected string m_cestaKnihovnaKrivkyGrafu = "";

      /// <summary>
      /// When false, Info and PoleInfo inputs also accept values loaded from text.
      /// </summary>
      protected bool m_uzVstupyVizualizace = true;

      protected bool m_uzivatelskeVstupyZobrazitChyboveMsg = true;

      /// <summary>
      /// Keyed by lower-case path. Cleared whenever a project or schema is opened.
      /// </summary>
      protected Dictionary<string, Strom> m_mapaStromuExterniVypocty = new Dictionary<string, Strom>();

      protected string m_cestaExeSouboru = "";
      protected string m_cestaINI = "";

      // Objekt není možné vytvořit běžným použitím konstruktoru.
      // Je nutné použít vytváření přes jádro, které je statické, nebo je potřeba toho dojít na dědičnost.
      protected evriVanView()
      {
         // Replaces the list made by the field initializer. NastavitObjekt fills it from the INI.
         m_seznamTypuVlastnosti = new SeznamTypuVlastnosti();
         m_typyVypoctuCiselVdb = new SeznamTypuVypoctuCiselVdb();
         // Starts with no database, so m_databaze is never null before
         // OtevriDatabaziUnikatnichCisel.
         m_databaze = new dbVsechnyDatabaze(TypDatabaze.eZadna, this);
         m_slovnik = new Slovnik();

         // ZaokrouhleniDostupne is static, so this runs for every object created, copies included.
         ZaokrouhleniDostupne.Add("DEFAULT");
      }

      /// <summary>
      /// Method generating the projekt object (it is only way to create the object)
      /// </summary>
      /// <param name="cestaExeSouboru">Cesta k adresáři se spustitelnými soubory</param>
      /// <param name="cestaINI">Cesta k INI souboru</param>
      /// <param name="chyby">Editovatelný seznam chyb</param>
      /// <returns></returns>
      public static evriVanView VytvoritObjekt(string cestaExeSouboru, string cestaINI, Chyby chyby)
      {
         // kontrola programu, který vzniknul vykopirovanim knihovny
         if (!File.Exists(cestaExeSouboru + "vklCAD.exe") && !File.Exists(cestaExeSouboru + "rtk.exe") && !File.Exists(cestaExeSouboru + "bradelix.exe") && !File.Exists(cestaExeSouboru + "CADKonfWebServer.exe") && !File.Exists(cestaExeSouboru + "dalvatro_projektant_sp.exe") && !File.Exists(cestaExeSouboru + "fanDesigner.exe"))
         {
            // Reached only when none of the listed executables is in cestaExeSouboru. The names
            // are appended to the path directly, so the path must end with a directory separator.
            MessageBox.Show("Neoprávněný pokus o spuštění knihovny evriVan!");
            // Environment.Exit ends the whole process, so the return below is never reached and
            // callers never get null from this method.
            Environment.Exit(0);
            return null;
         }

         evriVanView projektViewInterni = new evriVanView();
         projektViewInterni.m_cestaExeSouboru = cestaExeSouboru;
         projektViewInterni.m_cestaINI = cestaINI;

         // The INI is read into the static availability flags, CadTypy, MerneJednotky and the
         // other static fields, so each new object overwrites them for every existing object as
         // well. A failed INI read is only recorded in chyby; the object is still returned.
         NastavitObjekt(projektViewInterni, cestaINI, chyby);

         return projektViewInterni;
      }

      /// <summary>
      /// Vytvořit kopii, která obsahuje všechna základní nastavení z aktuálního objektu.
      /// </summary>
      /// <returns></returns>
      public evriVanView VytvoritKopiiObjektu()
      {
         // The copy does not read the INI and has no open project. Handlers of UdalostVProjektu
         // are not carried over.
         evriVanView projektViewInterni = new evriVanView();
         projektViewInterni.m_cestaExeSouboru = m_cestaExeSouboru;
         projektViewInterni.m_cestaINI = m_cestaINI;
         projektViewInterni.m_cadTyp = m_cadTyp;
         projektViewInterni.m_cad3Dvc2Dvykresu = m_cad3Dvc2Dvykresu;
         // The same list objects are shared with the original, not duplicated.
         projektViewInterni.m_seznamTypuVlastnosti = m_seznamTypuVlastnosti;
         projektViewInterni.m_typyVypoctuCiselVdb = m_typyVypoctuCiselVdb;
         projektViewInterni.m_UC_globalniRezimVypoctuUnikCisel = m_UC_globalniRezimVypoctuUnikCisel;
         projektViewInterni.m_UC_zpusobPrirazeniUnikCislaSestavaVykres = m_UC_zpusobPrirazeniUnikCislaSestavaVykres;
         projektViewInterni.m_UC_zpusobPrirazeniUnikCislaSestavaModel = m_UC_zpusobPrirazeniUnikCislaSestavaModel;
         projektViewInterni.m_UC_zpusobPrirazeniUnikCislaDilVykres = m_UC_zpusobPrirazeniUnikCislaDilVykres;
         projektViewInterni.m_UC_zpusobPrirazeniUnikCislaDilModel = m_UC_zpusobPrirazeniUnikCislaDilModel;
         projektViewInterni.m_UC_DBDefaultVykres = m_UC_DBDefaultVykres;
         projektViewInterni.m_UC_DBDefaultModel = m_UC_DBDefaultModel;
         projektViewInterni.m_uzivatel = m_uzivatel;
         projektViewInterni.m_cestaCADKnihovna = m_cestaCADKnihovna;
         projektViewInterni.m_cestaCADPracovni = m_cestaCADPracovni;
         projektViewInterni.m_cestaDBUnikCisel = m_cestaDBUnikCisel;
         // The database type is copied, but m_databaze stays the eZadna instance from the
         // constructor. OtevriDatabaziUnikatnichCisel must run on the copy before it can assign
         // numbers.
         projektViewInterni.m_typDBUnikCisel = m_typDBUnikCisel;
         projektViewInterni.m_bKritickaChybaProjekt = m_bKritickaChybaProjekt;
         projektViewInterni.m_bUCJsouUrcena = m_bUCJsouUrcena;
         projektViewInterni.m_bAktualizovatProjektPriZmeneVzorce = m_bAktualizovatProjektPriZmeneVzorce;
         projektViewInterni.m_bAktualizovatUnikatniCislaPriAktualizaci = m_bAktualizovatUnikatniCislaPriAktualizaci;
         projektViewInterni.m_cestaDXFModul_Vzor = m_cestaDXFModul_Vzor;
         projektViewInterni.m_cestaDXFModul_SouborHladin = m_cestaDXFModul_SouborHladin;
         projektViewInterni.m_cestaKnihovnaPriloh = m_cestaKnihovnaPriloh;
         projektViewInterni.m_cestaKnihovnaPrilohPracAdresar = m_cestaKnihovnaPrilohPracAdresar;
         projektViewInterni.m_cestaKnihovnaPrilohWeb = m_cestaKnihovnaPrilohWeb;
         projektViewInterni.m_prilohyGenerovatZWebu = m_prilohyGenerovatZWebu;
         projektViewInterni.m_cestaTabulkyKnihovna = m_cestaTabulkyKnihovna;
         projektViewInterni.m_cestaExterniVypoctyKnihovna = m_cestaExterniVypoctyKnihovna;
         projektViewInterni.m_cestaPrilohyKnihovna = m_cestaPrilohyKnihovna;
         projektViewInterni.m_cestaPrilohyPracovni = m_cestaPrilohyPracovni;
         projektViewInterni.m_cestaKnihovnaKrivkyGrafu = m_cestaKnihovnaKrivkyGrafu;
         // The copy shares the original's Slovnik object, so opening another dictionary file
         // through either one changes what both translate with.
         projektViewInterni.m_slovnik = Slovnik;
         projektViewInterni.m_slovnikVybranyJazyk = m_slovnikVybranyJazyk;
         projektViewInterni.m_slovnikCesta = m_slovnikCesta;
         projektViewInterni.m_reportyDOC = m_reportyDOC;
         projektViewInterni.m_reportyXLS = m_reportyXLS;
         projektViewInterni.m_reportyRTF = m_reportyRTF;
         projektViewInterni.m_reportyTXT = m_reportyTXT;
         projektViewInterni.m_reportyDXF = m_reportyDXF;
         projektViewInterni.m_uzVstupyVizualizace = m_uzVstupyVizualizace;
         projektViewInterni.m_zpusobZaokruhlovaniUzivVstupy = m_zpusobZaokruhlovaniUzivVstupy;
         projektViewInterni.m_uzivatelskeVstupyZpusobNapovedy = m_uzivatelskeVstupyZpusobNapovedy;

         // The map itself is new, but the Strom objects in it are shared with the original.
         projektViewInterni.m_mapaStromuExterniVypocty = new Dictionary<string, Strom>(m_mapaStromuExterniVypocty);
         projektViewInterni.m_uzivatelskeVstupyZobrazitChyboveMsg = m_uzivatelskeVstupyZobrazitChyboveMsg;

         return projektViewInterni;
      }

      #region nastavení modulu
      protected static void NastavitObjekt(evriVanView view, string cestaINI, Chyby chyby)
      {
         Ini ini = new Ini();
         string chybaObsah = "";
         string casKompilace = "";
         ArrayList otevreneSoubory = new ArrayList();
         if (!ini.OtevriINI(cestaINI, ref IDProdukt, ref IDFirmaUkladani, ref CadTypy, ref FirmaPopis, ref view.m_seznamTypuVlastnosti, ref view.m_typyVypoctuCiselVdb, ref MerneJednotky, ref DostupnostSlovnik, ref DostupnostReporty, ref DostupnostCAD, ref DostupnostDatabaseCisel, ref DostupnostTabulky, ref DostupnostGenMapSouboru, ref DostupnostMakra, ref DostupnostGrafy, ref DostupnostExterniVypocty, ref DostupnostDXFDokumenty, ref DostupnostPriloh, ref DostupnostSchemata, ref casKompilace, ref otevreneSoubory, out chybaObsah))
         {
            // Processing continues after a failed INI read, with whatever values the fields hold
            // at that point.
            chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim1, "Pozor! INI soubor nebyl korektně otevřen. " + chybaObsah, MistoAplikace.eNastaveniProgramu, TypChyby.eChyba));
         }

         #region Aktualizace výpočtu parametrů stromu (přidat speciální prefixy vlastností)
         // Every property type code becomes a special prefix in the static tables of
         // VypocetParametruStromu. The ContainsKey checks let objects be created again without Add
         // throwing on a duplicate key.
         foreach (TypVlastnosti t in view.m_seznamTypuVlastnosti.VratVlastnosti())
         {
            string kodVlastnosti = t.Kod;
            if (!VypocetParametruStromu.m_specialniPredpony.ContainsKey(t.Kod))
            {
               VypocetParametruStromu.m_specialniPredpony.Add(t.Kod, "vlastnosti typu " + t.Nazev + ": " + t.Popis);
            }
            if (!VypocetParametruStromu.m_specialniPredponyProTypPar.ContainsKey(t.Kod))
            {
               VypocetParametruStromu.m_specialniPredponyProTypPar.Add(t.Kod, TypParametru.eVlastnost);
            }
         }
         // The description table and the type table always receive a key together, so checking one
         // of them is enough to avoid a duplicate Add on a later call.
         if (DostupnostTabulky && !VypocetParametruStromu.m_specialniPredponyProTypPar.ContainsKey("T_"))
         {
            VypocetParametruStromu.m_specialniPredpony.Add("T_", "Jedinečné názvy parametrů skupin tabulek.");
            VypocetParametruStromu.m_specialniPredponyProTypPar.Add("T_", TypParametru.eSkupinaTabulek);
         }
         // The five special prefixes are added together, so the presence of "POZ" stands for all
         // of them.
         if (DostupnostDatabaseCisel && !VypocetParametruStromu.m_specialniPredponyProTypPar.ContainsKey("POZ"))
         {
            VypocetParametruStromu.m_specialniPredpony.Add("POZ", "Jedinečné názvy speciální vlastnosti s pozicí.");
            VypocetParametruStromu.m_specialniPredponyProTypPar.Add("POZ", TypParametru.eVlastnost);
            VypocetParametruStromu.m_specialniPredpony.Add("MNZ", "Jedinečné názvy speciální vlastnosti s množstvím.");
            VypocetParametruStromu.m_specialniPredponyProTypPar.Add("MNZ", TypParametru.eVlastnost);
            VypocetParametruStromu.m_specialniPredpony.Add("MJ", "Jedinečné názvy speciální vlastnosti s měrnou jednotkou množství.");
            VypocetParametruStromu.m_specialniPredponyProTypPar.Add("MJ", TypParametru.eVlastnost);
            VypocetParametruStromu.m_specialniPredpony.Add("CV", "Jedinečné názvy speciální vlastnosti s číslem výkresu.");
            VypocetParametruStromu.m_specialniPredponyProTypPar.Add("CV", TypParametru.eVlastnost);
            VypocetParametruStromu.m_specialniPredpony.Add("CM", "Jedinečné názvy speciální vlastnosti s číslem modelu.");
            VypocetParametruStromu.m_specialniPredponyProTypPar.Add("CM", TypParametru.eVlastnost);
         }
         #endregion

         // Every entry the INI returned in otevreneSoubory becomes an available rounding group,
         // each added once.
         foreach (string z in otevreneSoubory)
         {
            if (!ZaokrouhleniDostupne.Contains(z))
            {
               ZaokrouhleniDostupne.Add(z);
            }
         }

         if (IDFirmaUkladani == "Lorberia")
         {
            otevreneSoubory.Add("BRADELIX");
         }
      }

      #endregion
      #region databáze unikátních čísel pro unikátní čísla
      /// <summary>
      /// Metoda otevře databázi určenou pro unikátní čísla a ukládání, která byla nastavena.
      /// </summary>
      /// <param name="chyby">Editovatelný seznam chyb.</param>
      /// <returns>Pokud je true, pak proběhlo otevření databáze unikátních čísel v pořádku.</returns>
      public bool OtevriDatabaziUnikatnichCisel(Chyby chyby)
      {
         // Cleared first, so a failed open leaves no default database names from an earlier one.
         m_UC_DBDefaultModel = "";
         m_UC_DBDefaultVykres = "";

         // A new database object of the configured type is built on every call.
         m_databaze = new dbVsechnyDatabaze(m_typDBUnikCisel, this);

         if (!m_databaze.OtevriDatabazi(m_cestaDBUnikCisel, ref chyby))
         {
            // After a failed open the type falls back to eZadna and the path is cleared. TypDB and
            // CestaDBUnikCisel must both be set again before a retry.
            m_typDBUnikCisel = TypDatabaze.eZadna;
            m_cestaDBUnikCisel = "";
            m_databaze = new dbVsechnyDatabaze(m_typDBUnikCisel, this);
            return false;
         }

         return true;
      }

      #endregion

      #region Práce s projektem vck
      /// <summary>
      /// Otevření souboru s projektem.
      /// </summary>
      /// <param name="cesta">Cesta k vck souboru.</param>
      /// <param name="chyby">Editovatelný seznam chyb.</param>
      /// <param name="bVcAktualizace">Automatická aktualizace projektu po jeho otevření (včetně aktualizace unikátních čísel).</param>
      /// <returns>Pokud je true, pak proběhlo načtení projektu v pořádku.</returns>
      public bool OtevritSouborVck(string cesta, ref Chyby chyby, bool bVcAktualizace = true)
      {
         // External-calculation trees from the previous project are dropped, so they are loaded
         // again for this one.
         m_mapaStromuExterniVypocty.Clear();
         m_strom = evriVan.Strom.NactiStromZeSouboru(cesta, null, this, chyby);
         // Any critical error discards the tree, even one the loader returned.
         if (chyby.PocetKritickychChyb() > 0)
         {
            m_strom = null;
         }

         if (m_strom != null)
         {
            if (DostupnostDatabaseCisel && m_typDBUnikCisel != TypDatabaze.eZadna)
            {
               // Without a model database the project is refused, and the tree already loaded is
               // discarded.
               if (m_databaze.VratSeznamDatabaziPodleUrceni(UrceniCislaDB.Modely).Count == 0)
               {
                  chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim1, " Projekt nelze otevřít, protože neexistuje ani jedna databáze pro modely. Vytvořte požadovanou databázi a otevírání projektu opakujte.", MistoAplikace.eDBUnikatnichCisel, TypChyby.eChyba));
                  m_strom = null;
                  return false;
               }
               // A drawings database is required only when the project also produces 2D drawings.
               if (m_strom.bCADvc2DVykresu && m_databaze.VratSeznamDatabaziPodleUrceni(UrceniCislaDB.Vykresy).Count == 0)
               {
                  chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim1, "V načítaném projektu je nastaven CAD včetně 2D výkresů, proto musí pro otevření projektu existovat alespoň jedna databáze unikátních čísel pro výkresy. Vytvořte požadovanou databázi a otevírání projektu opakujte", MistoAplikace.eDBUnikatnichCisel, TypChyby.eChyba));
                  m_strom = null;
                  return false;
               }
            }

            // With the numbers database available, the update also assigns unique numbers.
            if (bVcAktualizace)
            {
               if (!DostupnostDatabaseCisel)
               {
                  Aktualizovat(chyby);
               }
               else
               {
                  AktualizovatVcUnikatnichCisel(chyby);
               }
            }

            // The CAD type and the 2D drawing setting come from the project and overwrite the
            // object's settings. The update above still ran with the previous values.
            CADTyp = m_strom.CADTyp;
            CAD3Dvc2Dvykresu = m_strom.bCADvc2DVykresu;
         }

         return m_strom != null;
      }

      /// <summary>
      /// Otevření schématu.
      /// </summary>
      /// <param name="cesta">Cesta k schéma souboru.</param>
      /// <param name="chyby">Editovatelný seznam chyb.</param>
      /// <param name="bVcAktualizace">Automatická aktualizace projektu po jeho otevření (včetně aktualizace unikátních čísel).</param>
      /// <returns>Pokud je true, pak proběhlo otevření projektu v pořádku.</returns>
      public bool OtevritSouborSchemaVCD(string cesta, ref Chyby chyby, bool bVcAktualizace = true)
      {
         m_mapaStromuExterniVypocty.Clear();
         m_strom = evriVan.Strom.NactiStromZeSouboruSchemaVCD(cesta, this, chyby);
         // A null tree returns false right away, before bSchema could be set on it.
         if (m_strom == null)
         {
            return false;
         }

         // Set before the error check and the update, so the update already treats the tree as a
         // schema.
         m_strom.bSchema = true;

         if (chyby.PocetKritickychChyb() > 0)
         {
            m_strom = null;
         }

         if (m_strom != null)
         {
            if (bVcAktualizace)
            {
               // Schemata are updated without unique numbers, whatever DostupnostDatabaseCisel is.
               Aktualizovat(chyby);
            }

            CADTyp = m_strom.CADTyp;
            CAD3Dvc2Dvykresu = m_strom.bCADvc2DVykresu;
         }

         return m_strom != null;
      }

      /// <summary>
      /// Metoda, která smaže projekt z paměti.
      /// </summary>
      public void ZavritSouborVck()
      {
         if (DostupnostDatabaseCisel)
         {
            // Temporary numbers are removed before the tree is dropped. With the numbers database
            // unavailable, the database is not touched.
            m_databaze.VymazataDocasnaCislaZDatabazi();
         }
         m_strom = null;
      }

      #region práce s uživatelskými parametry
      /// <summary>
      /// Metoda, která z textového souboru načte hodnoty konstant. Projekt s nimi musí být otevřen.
      /// </summary>
      /// <param name="cestaSoubor">Cesta k souboru.</param>
      /// <param name="chyby">Editovatelný seznam chyb.</param>
      /// <returns>Pokud je true, je načtení dobré.</returns>
      public bool NacistHodnotyKonstant(string cestaSoubor, Chyby chyby)
      {
         // Requires an open project. A null m_strom throws here.
         return m_strom.NacistKonstantyZeSouboru(cestaSoubor, chyby);
      }

      /// <summary>
      /// Metoda, která do textového souboru uloží hodnoty konstant. Projekt s nimi musí být otevřen.
      /// </summary>
      /// <param name="cestaSoubor">Cesta k souboru.</param>
      /// <param name="uzivatel">Uživatel.</param>
      /// <param name="datum">Datum.</param>
      /// <param name="chyby">Editovatelný seznam chyb.</param>
      /// <returns>Pokud je true, je uložení dobré.</returns>
      public bool UlozitHodnotyKonstant(string cestaSoubor, string uzivatel, DateTime datum, Chyby chyby)
      {
         return m_strom.UlozitKonstantyDoSouboru(cestaSoubor, uzivatel, datum, chyby);
      }

      /// <summary>
      /// Metoda vrací uživatelské vstupy včetně aktuálních hodnot.
      /// </summary>
      /// <returns>Seznam uživatelských vstupů.</returns>
      public ArrayList UzivVstupUlozitHodnotyDoRetezce()
      {
         // Without a project this returns an empty list, not null.
         if (m_strom == null)
         {
            return new ArrayList();
         }

         ArrayList vystup = new ArrayList();

         Dictionary<int, List<uiUzivVstup>> hladinyUVHodn = new Dictionary<int, List<uiUzivVstup>>();
         m_strom.VypocetParametru.NajitUzivatelskeVstupy(hladinyUVHodn);

         foreach (var hladina in hladinyUVHodn.Values)
         {
            foreach (var uv in hladina)
            {
               // Only editable inputs are exported. Loading matches them by tree and parameter
               // name, so their order here does not matter.
               if (uv.Editovaci == false) { continue; }
               vystup.Add(uv.UlozitAktualniUzivVstup());
            }
         }
         return vystup;
      }

      /// <summary>
      /// Získat uživatelské editovací vstupy.
      /// </summary>
      /// <returns></returns>
      public List<uiUzivVstup> UzivVstupZiskatEditovaci()
      {
         if (m_strom == null)
         {
            return new List<uiUzivVstup>();
         }

         List<uiUzivVstup> vystup = new List<uiUzivVstup>();

         Dictionary<int, List<uiUzivVstup>> hladinyUVHodn = new Dictionary<int, List<uiUzivVstup>>();
         m_strom.VypocetParametru.NajitUzivatelskeVstupy(hladinyUVHodn);

         foreach (var hladina in hladinyUVHodn.Values)
         {
            foreach (var uv in hladina)
            {
               if (uv.Editovaci == false) { continue; }
               vystup.Add(uv);
            }
         }
         
         return vystup;
      }

      /// <summary>
      /// Metoda, která načítá hodnoty uživatelských vstupů z textu.
      /// Očekáva se: název stromu<TAB>název parametru<TAB>hodnota<TAB>jednotka hodnoty<TAB>uložit default jednotku<TAB>vstup_rezim
      /// </summary>
      /// <param name="data">Data s přiřazením hodnot (každá hodnota je string, ale její vnitřní struktura je víceúrovňová).</param>
      /// <param name="chyby">List chyb</param>
      /// <param name="vstupParametry">Volitelný slovník vstupních parametrů, které se přidají u editačních vstupů i u těch, které se nedodají..</param>
      /// <returns>Úspěšnost naplnění.</returns>
      public bool UzivVstupNacistHodnotyZRetezce(ArrayList data, Chyby chyby, Dictionary<string, string> vstupParametry = null)
      {
         if (vstupParametry == null)
         {
            vstupParametry = new Dictionary<string, string>();
         }
         List<uiUzivVstup> uzivatelskeVstupy = new List<uiUzivVstup>();
         // Inputs are applied in evaluation order, not in the order of the lines in data.
         m_strom.VypocetParametru.NajitUzivatelskeVstupyVPoradiVyhodnoceni(uzivatelskeVstupy);

         Dictionary<string, string[]> slovnikData = new Dictionary<string, string[]>();
         foreach (object a in data)
         {
            string[] rData = ((string)a).Split('\t');
            // Lines with fewer than four tab-separated fields are skipped without an error. Each
            // item must be a string, or the cast throws.
            if (rData.Length >= 4)
            {
               string stromNazev = rData[0].Trim();
               string parNazev = rData[1].Trim();
               string hodnota = rData[2].Trim();
               string jednotka = rData[3].Trim();
               // A missing fifth field means "0", which is passed on as false to
               // SimulovatZadaniUzivVstupu.
               string ulozitDefJed = "0";
               if (rData.Length>4)
               {
                  ulozitDefJed = rData[4].Trim();
               }
               // A missing sixth field means "0", which keeps the value given on the line.
               string aktivni = "0";
               if (rData.Length > 5)
               {
                  aktivni = rData[5].Trim();
               }

               // The key is the tree name, an underscore and the parameter name, and the first
               // line per key wins. For example, "Strom1\tDelka\t250\tmm" gives key "Strom1_Delka"
               // with {"250", "mm", "0", "0"}.
               if (!slovnikData.ContainsKey(stromNazev + "_" + parNazev))
               {
                  // An empty unit is passed on as null, not as "".
                  if (jednotka == "")
                  {
                     jednotka = null;
                  }
                  slovnikData.Add(stromNazev + "_" + parNazev, new string[] { hodnota, jednotka, ulozitDefJed, aktivni });
               }
            }
         }

         // The flag is forced to true while inputs are simulated and restored on both exits.
         bool bAktualizovatProjektPriZmeneVzorceOld = m_bAktualizovatProjektPriZmeneVzorce;
         m_bAktualizovatProjektPriZmeneVzorce = true;
         foreach (var v in uzivatelskeVstupy)
         {
            if (v.Editovaci == false) { continue; }
            if (slovnikData.ContainsKey(v.Strom.NazevStromu(false) + "_" + v.Parametr.Nazev))
            {
               string[] hodnotaAJednotka = slovnikData[v.Strom.NazevStromu(false) + "_" + v.Parametr.Nazev];
               // Only these input kinds take values. Info and PoleInfo inputs take them only while
               // visualization is off. Inputs of any other kind that have a line are skipped.
               if (v is uiUzivVstupMMInput || v is uiUzivVstupInput || v is uiUzivVstupSeznam || v is uiUzivVstupSeznamCheckbox || v is uiUzivVstupCheckbox || v is uiUzivVstupTab || v is uiUzivVstupInputPoleTexty || v is uiUzivVstupInputPoleCisla || v is uiUzivVstupRozbSeznam || (v is uiUzivVstupInfo && this.UzVstupyVizualizace == false) || (v is uiUzivVstupPoleInfo && this.UzVstupyVizualizace == false))
               {
                  string hodnota = hodnotaAJednotka[0];
                  string jednotka = hodnotaAJednotka[1];
                  // When the sixth field is "1", the value and unit from the line are replaced by
                  // the input's default value and default unit. Doubles and floats are formatted
                  // by the current culture and then commas become dots, e.g. 12,5 gives "12.5".
                  // Arrays are joined with "|", e.g. {"a","b"} gives "a|b".
                  if (hodnotaAJednotka[3] == "1")
                  {
                     if(v.DefaultHodnota is double || v.DefaultHodnota is float)
                     {
                        hodnota = "" + v.DefaultHodnota;
                        hodnota = hodnota.Replace(",", ".");
                     }
                     else if (v.DefaultHodnota is object[])
                     {
                        hodnota = string.Join("|", (object[])v.DefaultHodnota);
                     }
                     else
                     {
                        hodnota = "" + v.DefaultHodnota;
                     }
                     jednotka = v.DefaultHodnJedn;
                  }

                  // The third argument is true only when the fifth field is "1".
                  if (v.SimulovatZadaniUzivVstupu(hodnota, jednotka, hodnotaAJednotka[2] == "1", chyby))
                  {
                     continue;
                  }
                  else
                  {
                     // The first input that cannot be set stops the loop. The inputs after it are
                     // not applied, the project is still recalculated with vstupParametry, and
                     // false is returned.
                     m_bAktualizovatProjektPriZmeneVzorce = bAktualizovatProjektPriZmeneVzorceOld;
                     Aktualizovat(vstupParametry, chyby);
                     return false;
                  }
               }
            }
            else
            {
               // An editable table input without a line re-applies its currently selected cell.
               if (v is uiUzivVstupTab)
               {
                  uiUzivVstupTab ds = (uiUzivVstupTab)v;
                  ds.NastavitBunku(ds.RowIndexSel, ds.ColumnIndexSel);
               }
            }

         }

         m_bAktualizovatProjektPriZmeneVzorce = bAktualizovatProjektPriZmeneVzorceOld;

         Aktualizovat(vstupParametry, chyby);

         return true;
      }

      /// <summary>
      /// Metoda, která načítá hodnoty uživatelských vstupů z textu.
      /// Očekáva se: název stromu<TAB>název parametru<TAB>hodnota<TAB>jednotka hodnoty<TAB>uložit default jednotku<TAB>vstup_rezim
      /// </summary>
      /// <param name="data">Data s přiřazením hodnot (každá hodnota je string, ale její vnitřní struktura je víceúrovňová).</param>
      /// <param name="chyby">List chyb.</param>
      /// <param name="vstupParametry">Volitelný slovník vstupních parametrů, které se přidají u editačních vstupů i u těch, které se nedodají..</param>
      /// <returns>Úspěšnost naplnění.</returns>
      public bool UzivVstupNacistHodnotyZRetezceVcChybnych(ArrayList data, Chyby chyby, Dictionary<string, string> vstupParametry = null)
      {
         if (vstupParametry == null)
         {
            vstupParametry = new Dictionary<string, string>();
         }

         List<uiUzivVstup> uzivatelskeVstupy = new List<uiUzivVstup>();
         m_strom.VypocetParametru.NajitUzivatelskeVstupyVPoradiVyhodnoceni(uzivatelskeVstupy);

         Dictionary<string, string[]> slovnikData = new Dictionary<string, string[]>();
         foreach (object a in data)
         {
            string[] rData = ((string)a).Split('\t');
            if (rData.Length >= 4)
            {
               string stromNazev = rData[0].Trim();
               string parNazev = rData[1].Trim();
               string hodnota = rData[2].Trim();
               string jednotka = rData[3].Trim();
               string ulozitDefJed = "0";
               if (rData.Length > 4)
               {
                  ulozitDefJed = rData[4].Trim();
               }
               string aktivni = "0";
               if (rData.Length > 5)
               {
                  aktivni = rData[5].Trim();
               }

               if (!slovnikData.ContainsKey(stromNazev + "_" + parNazev))
               {
                  if (jednotka == "")
                  {
                     jednotka = null;
                  }
                  slovnikData.Add(stromNazev + "_" + parNazev, new string[] { hodnota, jednotka, ulozitDefJed, aktivni });
               }
            }
         }

         bool bAktualizovatProjektPriZmeneVzorceOld = m_bAktualizovatProjektPriZmeneVzorce;
         m_bAktualizovatProjektPriZmeneVzorce = true;
         foreach (var v in uzivatelskeVstupy)
         {
            if (v.Editovaci == false) { continue; }
            if (slovnikData.ContainsKey(v.Strom.NazevStromu(false) + "_" + v.Parametr.Nazev))
            {
               string[] hodnotaAJednotka = slovnikData[v.Strom.NazevStromu(false) + "_" + v.Parametr.Nazev];
               if (v is uiUzivVstupMMInput || v is uiUzivVstupInput || v is uiUzivVstupSeznam || v is uiUzivVstupSeznamCheckbox || v is uiUzivVstupCheckbox || v is uiUzivVstupTab || v is uiUzivVstupInputPoleTexty || v is uiUzivVstupInputPoleCisla || v is uiUzivVstupRozbSeznam || (v is uiUzivVstupInfo && this.UzVstupyVizualizace == false) || (v is uiUzivVstupPoleInfo && this.UzVstupyVizualizace == false))
               {
                  string hodnota = hodnotaAJednotka[0];
                  string jednotka = hodnotaAJednotka[1];
                  if (hodnotaAJednotka[3] == "1")
                  {
                     if (v.DefaultHodnota is double || v.DefaultHodnota is float)
                     {
                        hodnota = "" + v.DefaultHodnota;
                        hodnota = hodnota.Replace(",", ".");
                     }
                     else if (v.DefaultHodnota is object[])
                     {
                        hodnota = string.Join("|", (object[])v.DefaultHodnota);
                     }
                     else
                     {
                        hodnota = "" + v.DefaultHodnota;
                     }
                     jednotka = v.DefaultHodnJedn;
                  }

                  if (v.SimulovatZadaniUzivVstupu(hodnota, jednotka, hodnotaAJednotka[2] == "1", chyby))
                  {
                     continue;
                  }
                  else
                  {
                     // Dojde k vložení defaultní hodnoty, a ustálení do okna, aby se uživateli one chyby ukázaly a opravily.
                     v.SimulovatZadaniUzivVstupu(v.DefaultHodnota + "", v.DefaultHodnJedn, false, chyby);

                     // From here on, the remaining inputs run with the caller's value of
                     // m_bAktualizovatProjektPriZmeneVzorce, not the forced true, and the project
                     // is recalculated once for each failed input.
                     m_bAktualizovatProjektPriZmeneVzorce = bAktualizovatProjektPriZmeneVzorceOld;
                     Aktualizovat(vstupParametry, chyby);
                  }
               }
            }
            else
            {
               if (v is uiUzivVstupTab)
               {
                  uiUzivVstupTab ds = (uiUzivVstupTab)v;
                  ds.NastavitBunku(ds.RowIndexSel, ds.ColumnIndexSel);
               }
            }

         }

         m_bAktualizovatProjektPriZmeneVzorce = bAktualizovatProjektPriZmeneVzorceOld;

         Aktualizovat(vstupParametry, chyby);

         // Always returns true. Inputs that could not be set appear only in chyby.
         return true;
      }

      /// <summary>
      /// Reset hodnot uživatelských vstupů.
      /// </summary>
      /// <param name="chyby">Seznam chyb.</param>
      public void UzivVstupReset(Chyby chyby)
      {
         List<uiUzivVstup> uzivatelskeVstupy = new List<uiUzivVstup>();
         m_strom.VypocetParametru.NajitUzivatelskeVstupyVPoradiVyhodnoceni(uzivatelskeVstupy);

         foreach (var v in uzivatelskeVstupy)
         {
            // Description inputs and inputs without a parameter are skipped.
            if (v is uiUzivVstupDescr) continue;
            if(v.Parametr == null) continue;
            // Dropping the link to the control lets the recalculation below use the parameter's
            // formula again.
            v.Parametr.KontrolkaUzivatelskyVstup = null;
         }

         bool bAktualizovatProjektPriZmeneVzorceOld = m_bAktualizovatProjektPriZmeneVzorce;
         m_bAktualizovatProjektPriZmeneVzorce = true;
         // Recalculates with the flag forced to true. The last argument is the position that
         // Aktualizovat fills with bVcetneSpocitanych.
         m_strom.VypocetParametru.ZahajitNovyPrepocetNaZakladeZmenyPar(new Dictionary<string, Prirazeni>(), null, null, chyby, null, true);
         m_bAktualizovatProjektPriZmeneVzorce = bAktualizovatProjektPriZmeneVzorceOld;
      }

      /// <summary>
      /// Reset hodnot uživatelských vstupů bez přepočtu parametrů.
      /// </summary>
      /// <param name="chyby">Editovatelný seznam chyb.</param>
      public void UzivVstupResetBezPrepoctu(Chyby chyby)
      {
         List<uiUzivVstup> uzivatelskeVstupy = new List<uiUzivVstup>();
         m_strom.VypocetParametru.NajitUzivatelskeVstupyVPoradiVyhodnoceni(uzivatelskeVstupy);

         foreach (var v in uzivatelskeVstupy)
         {
            if (v is uiUzivVstupDescr) continue;
            if (v.Parametr == null) continue;
            // pokud to nemazu, tak by to nepodchytilo spravedlivě změnu v UI, při příštím otevření.
            v.Parametr.KontrolkaUzivatelskyVstup = null;
            // Marked uncomputed so the next recalculation evaluates the parameter again.
            v.Parametr.Nespocten = true;
         }
      }

      /// <summary>
      /// Metoda, která nastaví dle zadaných hodnot vzorce na konstantách typu vlastnosti a poté spustí přepočet. Do této metody návazné na v uživatelské rozhraní s cílem mít zajištěnu kompatibilitu.
      /// </summary>
      /// <param name="mapaPrirazeniDoVstupnichParametr">Mapa konstantních vstupních parametrů.</param>
      /// <param name="chyby">Editovatelný seznam chyb.</param>
      public void UzivVstupReset(Dictionary<string, string> mapaPrirazeniDoVstupnichParametr, Chyby chyby)
      {
         List<uiUzivVstup> uzivatelskeVstupy = new List<uiUzivVstup>();
         m_strom.VypocetParametru.NajitUzivatelskeVstupyVPoradiVyhodnoceni(uzivatelskeVstupy);

         foreach (var v in uzivatelskeVstupy)
         {
            if (v is uiUzivVstupDescr) continue;
            if (v.Parametr == null) continue;
            v.Parametr.KontrolkaUzivatelskyVstup = null;
         }

         bool bAktualizovatProjektPriZmeneVzorceOld = m_bAktualizovatProjektPriZmeneVzorce;
         m_bAktualizovatProjektPriZmeneVzorce = true;
         // Only public input parameters of the root are set. Map keys that match no such parameter
         // are ignored.
         foreach (Parametr p in m_strom.Koren.VstupParamVerejne.Parametry)
         {
            if (mapaPrirazeniDoVstupnichParametr.ContainsKey(p.Nazev))
            {
               // The text becomes a constant formula, and the parameter is marked uncomputed so
               // the recalculation picks it up.
               p.Vzorec = m_strom.VypocetParametru.UpravitVzorecPodleNastaveniKonstanty(mapaPrirazeniDoVstupnichParametr[p.Nazev], true);
               p.Nespocten = true;
            }
         }
         m_strom.VypocetParametru.ZahajitNovyPrepocetNaZakladeZmenyPar(new Dictionary<string, Prirazeni>(), null, null, chyby, null, true);
         m_bAktualizovatProjektPriZmeneVzorce = bAktualizovatProjektPriZmeneVzorceOld;
      }
      #endregion
      #region výpočet a aktualizace parametrů v projektu
      /// <summary>
      /// Metoda, která nastaví dle zadaných hodnot vzorce na konstantách typu vlastnosti a poté spustí přepočet.
      /// </summary>
      /// <param name="mapaPrirazeniDoVstupnichParametr">Mapa konstantních vstupních parametrů.</param>
      /// <param name="chyby">Editovatelný seznam chyb.</param>
      public void Aktualizovat(Dictionary<string, Prirazeni> mapaPrirazeniDoVstupnichParametr, Chyby chyby)
      {
         // Historicky nebylo předáváno nastavení, zda zobrazovat změnu při aktualizaci bez zobrazení dialogu.. předefinují proto danou proměnnou.
         bool bAktualizovatProjektPriZmeneVzorceOld = m_bAktualizovatProjektPriZmeneVzorce;
         m_bAktualizovatProjektPriZmeneVzorce = true;

         // Requires an open project. Unlike Aktualizovat(Chyby, bool), there is no null check on
         // m_strom.
         foreach (Parametr p in m_strom.Koren.VstupParamVerejne.Parametry)
         {
            if (mapaPrirazeniDoVstupnichParametr.ContainsKey(p.Nazev))
            {
               // Only the formula of the assignment's parameter is taken over, turned into a
               // constant.
               p.Vzorec = m_strom.VypocetParametru.UpravitVzorecPodleNastaveniKonstanty(mapaPrirazeniDoVstupnichParametr[p.Nazev].Parametr.Vzorec, true);
               p.Nespocten = true;
            }
         }
         // Recalculation errors are gathered in their own list and appended to chyby afterwards.
         Chyby chybyPomocne = new Chyby();
         m_strom.VypocetParametru.ZahajitNovyPrepocetNaZakladeZmenyPar(new Dictionary<string, Prirazeni>(), null, null, chybyPomocne, null);

         chyby.ZapisChyby(chybyPomocne);

         m_bAktualizovatProjektPriZmeneVzorce = bAktualizovatProjektPriZmeneVzorceOld;
      }

      /// <summary>
      /// Metoda, která nastaví dle zadaných textových hodnot uživatelské vstupy a spustí přepočet parametrů.
      /// </summary>
      /// <param name="mapaPrirazeniDoVstupnichParametr">Mapovací slovník URL parametrů.</param>
      /// <param name="chyby">Seznam chyb, který je editovatelný.</param>
      public void Aktualizovat(Dictionary<string, string> mapaPrirazeniDoVstupnichParametr, Chyby chyby)
      {
         // Historicky nebylo předáváno nastavení, zda zobrazovat změnu při aktualizaci bez zobrazení dialogu.. předefinují proto danou proměnnou.
         bool bAktualizovatProjektPriZmeneVzorceOld = m_bAktualizovatProjektPriZmeneVzorce;
         m_bAktualizovatProjektPriZmeneVzorce = true;

         foreach (Parametr p in m_strom.Koren.VstupParamVerejne.Parametry)
         {
            if (mapaPrirazeniDoVstupnichParametr.ContainsKey(p.Nazev))
            {
               // The formula is rewritten only when the supplied text differs from the current
               // result. A null result compares as "". For example, with current result "250", the
               // value "250" leaves the parameter computed, while "300" replaces its formula with
               // a constant and marks it uncomputed.
               if (!(mapaPrirazeniDoVstupnichParametr[p.Nazev] == (p.VratitVysledekJakoRetezec() ?? "")))
               {
                  p.Vzorec = m_strom.VypocetParametru.UpravitVzorecPodleNastaveniKonstanty(mapaPrirazeniDoVstupnichParametr[p.Nazev], true);
                  p.Nespocten = true;
               }
            }
         }
         Chyby chybyPomocne = new Chyby();
         m_strom.VypocetParametru.ZahajitNovyPrepocetNaZakladeZmenyPar(new Dictionary<string, Prirazeni>(), null, null, chybyPomocne, null);

         chyby.ZapisChyby(chybyPomocne);

         m_bAktualizovatProjektPriZmeneVzorce = bAktualizovatProjektPriZmeneVzorceOld;
      }

      /// <summary>
      /// Metoda, která nastaví dle zadaných hodnot vzorce na konstantách typu vlastnosti a poté spustí přepočet včetně aktualizace unikátních čísel.
      /// </summary>
      /// <param name="mapaPrirazeniDoVstupnichParametr">Slovník ukazující na existující parametry, kterým se mají zadat jmény nově dodaná přiřazení</param>
      /// <param name="chyby"></param>
      public void AktualizovatVcUnikatnichCisel(Dictionary<string, Prirazeni> mapaPrirazeniDoVstupnichParametr, Chyby chyby)
      {
         // The flag is on only while this update runs and is reset to false afterwards.
         m_bAktualizovatUnikatniCislaPriAktualizaci = true;
         Aktualizovat(mapaPrirazeniDoVstupnichParametr, chyby);
         m_bAktualizovatUnikatniCislaPriAktualizaci = false;
      }

      /// <summary>
      /// Metoda, která spustí přepočet aktuálních vzorců v projektu.
      /// </summary>
      public void AktualizovatVcUnikatnichCisel(Chyby chyby)
      {
         m_bAktualizovatUnikatniCislaPriAktualizaci = true;
         // Passes false, so only components not yet computed are recalculated.
         Aktualizovat(chyby, false);
         m_bAktualizovatUnikatniCislaPriAktualizaci = false;
      }

      /// <summary>
      /// Metoda, která spustí přepočet aktuálních vzorců v projektu.
      /// </summary>
      /// <param name="bVcetneSpocitanych">Pokud je true, start aktualizace ignoruje znak spočten pro komponenty, a všechny komponenty se aktualizují.</param>
      public void Aktualizovat(Chyby chyby, bool bVcetneSpocitanych=false)
      {
         // Without a project this does nothing and records no error.
         if (m_strom == null) { return; }

         // Historicky nebylo předáváno nastavení, zda zobrazovat změnu při aktualizaci bez zobrazení dialogu.. předefinují proto danou proměnnou.
         bool bAktualizovatProjektPriZmeneVzorceOld = m_bAktualizovatProjektPriZmeneVzorce;
         m_bAktualizovatProjektPriZmeneVzorce = true;

         Chyby chybyPomocne = new Chyby();
         m_strom.VypocetParametru.ZahajitNovyPrepocetNaZakladeZmenyPar(new Dictionary<string, Prirazeni>(), null, null, chybyPomocne, new Dictionary<string, Parametr>(), bVcetneSpocitanych);

         chyby.ZapisChyby(chybyPomocne);

         m_bAktualizovatProjektPriZmeneVzorce = bAktualizovatProjektPriZmeneVzorceOld;
      }

      #endregion
      #region výstupy z projektu
      public void Vykopirovat(TypVystupu typVystupu, string adresar, Hashtable mapaJizVygenerovanychSablonVykresu, ArrayList provedeneAkce, Chyby chyby)
      {
         // After a failed recalculation no output is produced, except the template search, which
         // only scans drawing templates and writes no files.
         if (m_bKritickaChybaProjekt == true && typVystupu != TypVystupu.eCADsouboryNajit2DvykresySablonyVsechny)
         {
            chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim1, "Není možné provést výstup, protože poslední aktualizace parametrů skončila chybou.", MistoAplikace.eNic, TypChyby.eChyba));
            return;
         }

         if (typVystupu == TypVystupu.eXLS)
         {
            // XLS output gets an empty template map instead of the caller's. The Excel instance is
            // closed afterwards, so the next XLS output starts a new one.
            m_strom.DelejVystupy(typVystupu, m_cestaCADKnihovna, adresar, new Hashtable(), provedeneAkce, ref chyby);
            ZavritInstanciExcelApp();
         }
         else if (typVystupu == TypVystupu.eCADsouboryNajit2DvykresySablonyVsechny)
         {
            foreach (Uzel u in m_strom.ZiskatPoleVsechDilu())
            {
               u.CADsoubory.NajitVsechnySablonyVykresu(provedeneAkce, u);
            }
         }
         else
         {
            m_strom.DelejVystupy(typVystupu, m_cestaCADKnihovna, adresar, mapaJizVygenerovanychSablonVykresu, provedeneAkce, ref chyby);
         }

         // This post-processing runs only for e3D_SE and not for the template output types. It
         // walks every item in provedeneAkce, including items the caller added before this call.
         // All assemblies are finished in the first loop before any drawing is opened in the
         // second.
         if (m_cadTyp == evriVan.CADTyp.e3D_SE && typVystupu != TypVystupu.eCADsoubory2DvykresySablonyPlatne && typVystupu != TypVystupu.eCADsouboryNajit2DvykresySablonyPlatne && typVystupu != TypVystupu.eCADsouboryNajit2DvykresySablonyVsechny)
         {
            // Úprava souborů sestavy a souborů modelu
            foreach (VystupPolozka polozka in provedeneAkce)
            {
               if (polozka.TypVystupniPolozky == TypVystupniPolozky.eCad3D)
               {
                  if (polozka.MistoDefinice.CadSoubor.PouzitiCADSouboru == PouzitiCadSouboru.e3Dsestava)
                  {
                     // Soubor sestavy
                     CadSoubor cadSoubor = polozka.MistoDefinice.CadSoubor;
                     // An assembly is opened only when an update is requested or part definitions
                     // exist. A missing result file is skipped without an error.
                     if (polozka.MistoDefinice.CadSoubor.SE_bAktualizovatSoubor || cadSoubor.SE_DefiniceDiluSestavy.Count != 0)
                     {
                        if (File.Exists(polozka.Vysledek))
                        {
                           NovaUdalost(UdalostProjekt.ePrubehVystupInfo, "Úprava sestavy '" + cadSoubor.VyslednaCesta() + "'");
                           string cestaSestavy = polozka.Vysledek;

                           ArrayList chybyPom = new ArrayList();
                           vklSEOvladac.SESestava sestava = new vklSEOvladac.SESestava();
                           if (!sestava.Otevrit(cestaSestavy, chybyPom))
                           {
                              foreach (string s in chybyPom)
                              {
                                 chyby.ZapisChybu(new ChybaCadSoubor(RezimVystupu.eRezim1, s, TypChyby.eChyba, polozka.MistoDefinice.Uzel, polozka.MistoDefinice.CadSoubor));
                              }
                           }
                           else
                           {
                              if (cadSoubor.SE_DefiniceDiluSestavy.Count > 0)
                              {
                                 NovaUdalost(UdalostProjekt.ePrubehVystupInfo, "Úprava sestavy (díly) '" + cadSoubor.VyslednaCesta() + "'");
                                 Hashtable mapaPoziciDilu = new Hashtable();
                                 Hashtable mapaDilyKOdstraneni = new Hashtable();
                                 foreach (string klic in cadSoubor.SE_DefiniceDiluSestavy.Keys)
                                 {
                                    CadSouborSestavaDil dilSestavyDef = cadSoubor.SE_DefiniceDiluSestavy[klic];
                                    string nastavenaPozice = dilSestavyDef.ParPozice.VratitVysledekJakoRetezec();
                                    int pozice = Global.ToInt(nastavenaPozice);

                                    // A position is kept only when converting the text to int and
                                    // back gives the same text, e.g. "3". Any text for which that
                                    // differs is left out of mapaPoziciDilu, and the part keeps
                                    // its current position.
                                    if (nastavenaPozice == pozice.ToString())
                                    {
                                       mapaPoziciDilu.Add(klic, pozice);
                                    }

                                    // A part is removed only when its result reads "true" in any
                                    // letter case. Any other text keeps it.
                                    if (dilSestavyDef.ParOdstranit.VratitVysledekJakoRetezec().ToLower() == "true")
                                    {
                                       mapaDilyKOdstraneni.Add(klic, null);
                                    }
                                 }

                                 if (!sestava.AktualizovatDily(mapaPoziciDilu, mapaDilyKOdstraneni, chybyPom))
                                 {
                                    foreach (string s in chybyPom)
                                    {
                                       chyby.ZapisChybu(new ChybaCadSoubor(RezimVystupu.eRezim1, s, TypChyby.eChyba, polozka.MistoDefinice.Uzel, polozka.MistoDefinice.CadSoubor));
                                    }
                                    // After a failed step the assembly is closed and its later
                                    // steps are skipped.
                                    sestava.Zavrit();
                                    continue;
                                 }
                              }

                              if (polozka.MistoDefinice.CadSoubor.SE_bAktualizovatSoubor)
                              {
                                 NovaUdalost(UdalostProjekt.ePrubehVystupInfo, "Úprava sestavy (aktualizace) '" + cadSoubor.VyslednaCesta() + "'");
                                 if (!sestava.AktualizovatSestavu(chybyPom))
                                 {
                                    foreach (string s in chybyPom)
                                    {
                                       chyby.ZapisChybu(new ChybaCadSoubor(RezimVystupu.eRezim1, s, TypChyby.eChyba, polozka.MistoDefinice.Uzel, polozka.MistoDefinice.CadSoubor));
                                    }
                                    sestava.Zavrit();
                                    continue;
                                 }
                              }

                              sestava.Zavrit();
                           }
                        }
                     }
                  }
               }
            }
            foreach (VystupPolozka polozka in provedeneAkce)
            {
               if (polozka.TypVystupniPolozky == TypVystupniPolozky.eCad2D)
               {
                  if (polozka.MistoDefinice.CadSoubor.PouzitiCADSouboru == PouzitiCadSouboru.e2Dvykres)
                  {
                     // Soubor výkresu
                     CadSoubor cadSoubor = polozka.MistoDefinice.CadSoubor;
                     if (File.Exists(polozka.Vysledek))
                     {
                        // A drawing is opened only when it has variable assignments, an update
                        // request or a non-empty scale.
                        if (cadSoubor.Prirazeni.Count != 0 || cadSoubor.SE_bAktualizovatSoubor || cadSoubor.SE_paramMeritkoVykres.VratitVysledekJakoRetezec() != "")
                        {
                           NovaUdalost(UdalostProjekt.ePrubehVystupInfo, "Úprava výkresu '" + cadSoubor.VyslednaCesta() + "'");
                           ArrayList chybyPom = new ArrayList();
                           vklSEOvladac.SEVykres vykres = new vklSEOvladac.SEVykres();
                           if (!vykres.Otevrit(polozka.Vysledek, chybyPom))
                           {
                              foreach (string s in chybyPom)
                              {
                                 chyby.ZapisChybu(new ChybaCadSoubor(RezimVystupu.eRezim1, s, TypChyby.eChyba, polozka.MistoDefinice.Uzel, cadSoubor));
                              }
                           }
                           else
                           {
                              if (cadSoubor.Prirazeni.Count > 0)
                              {
                                 NovaUdalost(UdalostProjekt.ePrubehVystupInfo, "Úprava výkresu (dosazení za proměnné) '" + cadSoubor.VyslednaCesta() + "'");
                                 Hashtable mapaNazevVlastnosti = new Hashtable();
                                 foreach (string klic in cadSoubor.Prirazeni.Keys)
                                 {
                                    string hodnota;
                                    // A null assignment is written into the drawing as "".
                                    if (cadSoubor.Prirazeni[klic] == null)
                                    {
                                       hodnota = "";
                                    }
                                    else
                                    {
                                       hodnota = cadSoubor.Prirazeni[klic].VratitVysledekJakoRetezec();
                                    }
                                    mapaNazevVlastnosti.Add(klic, hodnota);
                                 }
                                 ArrayList chybyKVykresu = new ArrayList();
                                 // Dimension errors use their own list, and each message is
                                 // prefixed with the node name.
                                 if (!vykres.KonkretizovatKotyVykresu(mapaNazevVlastnosti, chybyKVykresu))
                                 {
                                    foreach (string s in chybyKVykresu)
                                    {
                                       ChybaCadSoubor chyba = new ChybaCadSoubor(RezimVystupu.eRezim1, "Prvek '" + polozka.MistoDefinice.Uzel.VratitBlizsiNazevUzlu() + "', dosazení do kót výkresu: " + s, TypChyby.eChyba, polozka.MistoDefinice.Uzel, cadSoubor);
                                       chyby.ZapisChybu(chyba);
                                    }
                                    vykres.Zavrit();
                                    continue;
                                 }
                              }

                              if (cadSoubor.SE_bAktualizovatSoubor)
                              {
                                 NovaUdalost(UdalostProjekt.ePrubehVystupInfo, "Úprava výkresu (aktualizace) '" + cadSoubor.VyslednaCesta() + "'");
                                 if (!vykres.AktualizovatVykres(chybyPom))
                                 {
                                    foreach (string s in chybyPom)
                                    {
                                       chyby.ZapisChybu(new ChybaCadSoubor(RezimVystupu.eRezim1, s, TypChyby.eChyba, polozka.MistoDefinice.Uzel, cadSoubor));
                                    }
                                    vykres.Zavrit();
                                    continue;
                                 }
                              }

                              if (cadSoubor.SE_paramMeritkoVykres.VratitVysledekJakoRetezec() != "")
                              {
                                 NovaUdalost(UdalostProjekt.ePrubehVystupInfo, "Úprava výkresu (aktualizace měřítka) '" + cadSoubor.VyslednaCesta() + "'");
                                 if (!vykres.AktualizovatMeritkoVykresu(cadSoubor.SE_paramMeritkoVykres.VratitVysledekJakoRetezec(),chybyPom))
                                 {
                                    foreach (string s in chybyPom)
                                    {
                                       chyby.ZapisChybu(new ChybaCadSoubor(RezimVystupu.eRezim1, s, TypChyby.eChyba, polozka.MistoDefinice.Uzel, cadSoubor));
                                    }
                                    vykres.Zavrit();
                                    continue;
                                 }
                              }

                              vykres.Zavrit();
                           }
                        }
                     }
                  }
               }
            }
            // The CAD application is closed once, after both loops.
            vklSEOvladac.SEAppManager.ZavritApp();
         }

      }

      public void VykopirovatDXFDokumenty(TypVystupu typVystupu, string adresar, Hashtable mapaJizVygenerovanychSablonVykresu, ArrayList provedeneAkce, Chyby chyby)
      {
         // Blocked after a failed recalculation, the same way as Vykopirovat.
         if (m_bKritickaChybaProjekt == true && typVystupu != TypVystupu.eCADsouboryNajit2DvykresySablonyVsechny)
         {
            chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim1, "Není možné provést výstup, protože poslední aktualizace parametrů skončila chybou.", MistoAplikace.eNic, TypChyby.eChyba));
            return;
         }

         m_strom.DelejVystupy(typVystupu, m_cestaCADKnihovna, adresar, mapaJizVygenerovanychSablonVykresu, provedeneAkce, ref chyby);
      }

      public void VykopirovatPrilohy(List<TypPrilohy> typPrilohFiltr, bool bPouzeAdresarovaStruktura, string adresar, ArrayList provedeneAkce, Chyby chyby)
      {
         // Attachments have no exception to the block after a failed recalculation.
         if (m_bKritickaChybaProjekt == true)
         {
            chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim1, "Není možné provést výstup, protože poslední aktualizace parametrů skončila chybou.", MistoAplikace.eNic, TypChyby.eChyba));
            return;
         }

         m_strom.DelejVystupyPrilohy(typPrilohFiltr, bPouzeAdresarovaStruktura, m_cestaKnihovnaPriloh, adresar, provedeneAkce, ref chyby);
      }

      /// <summary>
      /// Metoda, která získává položky pro pozdější exportování mapovacího souboru.
      /// </summary>
      /// <param name="chyby">Seznam chyb.</param>
      /// <returns>Vrací seznam objektů MapovaciSouborPolozka.</returns>
      public ArrayList ZiskatSeznamPolozekMapovacihoSouboru(Chyby chyby)
      {
         if (m_bKritickaChybaProjekt == true)
         {
            chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim1, "Není možné získat části pro mapovací soubor, protože poslední aktualizace parametrů skončila chybou.", MistoAplikace.eNic, TypChyby.eChyba));
            // Returns null, not an empty list, after a failed recalculation.
            return null;
         }

         ArrayList polePolozek = new ArrayList();
         m_strom.TvoritPolozkyProMapovaciSoubor(ref polePolozek, ref chyby);
         return polePolozek;
      }

      /// <summary>
      /// Metoda, která zjištuje hlavní sestavu ze stromu.
      /// </summary>
      /// <param name="chyby">Seznam chyb.</param>
      /// <returns>Vrací objekt třídy MapovaciSouborPolozka, nebo null, pokud se nepodařilo najít.</returns>
      public MapovaciSouborPolozka ZiskatPolozkuHlavniSestavy(Chyby chyby)
      {
         if (m_bKritickaChybaProjekt == true)
         {
            chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim1, "Není možné získat informace o hlavní sestavě, protože poslední aktualizace parametrů skončila chybou.", MistoAplikace.eNic, TypChyby.eChyba));
            return null;
         }

         MapovaciSouborPolozka hlavniSestava = m_strom.ZiskatPolozkuHlavniSestavy();
         if (hlavniSestava == null)
         {
            chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim1, "Nepodařilo určit hlavní sestavu.", MistoAplikace.eNic, TypChyby.eChyba));
            return null;
         }
         return hlavniSestava;
      }

      /// <summary>
      /// Metoda, která exportuje textové soubory pro mapovací soubor.
      /// </summary>
      /// <param name="polePolozek">Pole objektů MapovaciSouborPolozka, které jsou výstupem z metody ZiskatSeznamPolozekMapovacihoSouboru</param>
      /// <param name="hlavniSestava">Objekt reprezentující hlavní sestavu z metody ZiskatPolozkuHlavniSestavy</param>
      /// <param name="cilovyAdresar">Adresář, kam se tyto soubory zexportují.</param>
      /// <param name="chyby">Seznam chyb.</param>
      /// <returns>Vrací true, pokud se exportovalo v pořádku.</returns>
      public bool VytvorMapovaciSoubory(ArrayList polePolozek, MapovaciSouborPolozka hlavniSestava, string cilovyAdresar, ArrayList provedeneAkce, Chyby chyby)
      {
         // Keys are lower case, so directories that differ only in case are listed once, with the
         // spelling seen first.
         Hashtable adresarePodkladu = new Hashtable();
         ArrayList vykresy = new ArrayList();

         #region mapping.txt
         try
         {
            // The four files are written one after another, and the first failure returns false,
            // leaving files already written in place.
            string cilovyMapSoubor = Path.Combine(cilovyAdresar, "mapping.txt");

            // Windows code page 1250, and any existing file is overwritten.
            using (StreamWriter sw = new StreamWriter(cilovyMapSoubor, false, Encoding.GetEncoding(1250)))
            {
               sw.WriteLine("[Defaults]");
               sw.WriteLine("db_part_no=$STRIPPED_LEAFNAME");
               sw.WriteLine("import_folder=Import");
               sw.WriteLine("existing_data=$USE_EXISTING");

               foreach (MapovaciSouborPolozka p in polePolozek)
               {
                  if (p.CadSouborModel != null)
                  {
                     string adresar = Path.Combine(cilovyAdresar, Path.GetDirectoryName(p.CadSouborModel.VyslednaCesta().Replace('\\', Path.DirectorySeparatorChar)));
                     if (!adresarePodkladu.ContainsKey(adresar.ToLower()))
                     {
                        adresarePodkladu.Add(adresar.ToLower(), adresar);
                     }
                  }
                  if (p.CadSouborVykres != null)
                  {
                     string adresar = Path.Combine(cilovyAdresar, Path.GetDirectoryName(p.CadSouborVykres.VyslednaCesta().Replace('\\', Path.DirectorySeparatorChar)));
                     if (!adresarePodkladu.ContainsKey(adresar.ToLower()))
                     {
                        adresarePodkladu.Add(adresar.ToLower(), adresar);
                     }
                  }
                  sw.WriteLine(p.VratRetezecProMapSoubor());
                  if (p.CadSouborVykres != null)
                  {
                     // Only items with a drawing are passed on to seznam_vykresu.txt.
                     vykresy.Add(p);
                  }
               }
            }
            // The result is recorded only after the file has been written and closed.
            provedeneAkce.Add(new VystupPolozka(cilovyMapSoubor, this.Strom.Koren));
         }
         catch
         {
            chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim1, "Nepodařilo se vytvořit mapovací soubor 'mapping.txt' do adresáře '" + cilovyAdresar + "'.", MistoAplikace.eNic, TypChyby.eChyba));
            return false;
         }
         #endregion
         #region seznam_vykresu.txt
         try
         {
            string cilovyMapSoubor = Path.Combine(cilovyAdresar, "seznam_vykresu.txt");

            using (StreamWriter sw = new StreamWriter(cilovyMapSoubor, false, Encoding.GetEncoding(1250)))
            {
               foreach (MapovaciSouborPolozka p in vykresy)
               {
                  sw.WriteLine(p.VratRetezecProMapSouborVykresy(cilovyAdresar));
               }
            }
            provedeneAkce.Add(new VystupPolozka(cilovyMapSoubor, this.Strom.Koren));
         }
         catch
         {
            chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim1, "Nepodařilo se vytvořit mapovací soubor 'vykresy.txt' do adresáře '" + cilovyAdresar + "'.", MistoAplikace.eNic, TypChyby.eChyba));
            return false;
         }
         #endregion
         #region search.txt
         try
         {
            string cilovyMapSoubor = Path.Combine(cilovyAdresar, "search.txt");

            using (StreamWriter sw = new StreamWriter(cilovyMapSoubor, false, Encoding.GetEncoding(1250)))
            {
               // Hashtable enumeration order is not defined, so search.txt lists directories in no
               // fixed order.
               foreach (string s in adresarePodkladu.Values)
               {
                  sw.WriteLine(s);
               }
            }
            provedeneAkce.Add(new VystupPolozka(cilovyMapSoubor, this.Strom.Koren));
         }
         catch
         {
            chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim1, "Nepodařilo se vytvořit mapovací soubor 'search.txt' do adresáře '" + cilovyAdresar + "'.", MistoAplikace.eNic, TypChyby.eChyba));
            return false;
         }
         #endregion
         #region hlavni_sestava.txt
         try
         {
            string cilovyMapSoubor = Path.Combine(cilovyAdresar, "hlavni_sestava.txt");

            using (StreamWriter sw = new StreamWriter(cilovyMapSoubor, false, Encoding.GetEncoding(1250)))
            {
               // hlavniSestava and its CadSouborModel must not be null. Otherwise the exception is
               // caught and reported as a failure to write hlavni_sestava.txt.
               sw.WriteLine("CAD_soubor" + "\t" + hlavniSestava.CadSouborModel.VyslednaCesta());               
            }
            provedeneAkce.Add(new VystupPolozka(cilovyMapSoubor, this.Strom.Koren));
         }
         catch
         {
            chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim1, "Nepodařilo se vytvořit mapovací soubor 'hlavni_sestava.txt' do adresáře '" + cilovyAdresar + "'.", MistoAplikace.eNic, TypChyby.eChyba));
            return false;
         }
         #endregion
         return true;


      }

      /// <summary>
      /// Metoda hledá zadaný text v daném místě aplikace.
      /// </summary>
      /// <param name="hledanyText">Hledaný text.</param>
      /// <param name="bRozlisovatMalaVelka">Určuje zda se má rozlišovat malá a velká písmena.</param>
      /// <param name="bCeleSlovo">Určuje, zda text odpovídá celému hledanému slovu.</param>
      /// <param name="prohledavanyStrom">Strom, který je prohledáván, nebo null, pokud je prohledáván celý načtený projekt.</param>
      /// <param name="mistoHledani">Název místa aplikace, které se má prohledat.</param>
      /// <returns>Vrací seznam nalezených objektů.</returns>
      public ArrayList HledatText(string hledanyText, bool bRozlisovatMalaVelka, bool bCeleSlovo, Strom prohledavanyStrom, MistoAplikace mistoHledani)
      {
         ArrayList nalezeneObjekty = new ArrayList();
         
         if (!bRozlisovatMalaVelka)
         {
            // The search text is lowered only for case-insensitive search. The search covers the
            // given tree, or the loaded project when prohledavanyStrom is null.
            hledanyText = hledanyText.ToLower();
         }

         if (prohledavanyStrom != null)
         {
            prohledavanyStrom.HledatText(hledanyText, bRozlisovatMalaVelka, bCeleSlovo, false, mistoHledani, ref nalezeneObjekty);
         }
         else
         {
            this.m_strom.HledatText(hledanyText, bRozlisovatMalaVelka, bCeleSlovo, true, mistoHledani, ref nalezeneObjekty);
         }
         return nalezeneObjekty;
      }

      /// <summary>
      /// Metoda, která v daném stromu (prohledavenyStrom) najde parametry s daným jménem.
      /// </summary>
      /// <param name="nazev">Název parametru.</param>
      /// <param name="bRozlisovatMalaVelka">Určuje, zda je třeba rozlišovat malá a velká písmena.</param>
      /// <param name="bCeleSlovo">Určuje, zda je třeba se řídit pouze správností celého slova.</param>
      /// <param name="prohledavenyStrom">Strom, ve kterém se mají hledat parametry.</param>
      /// <returns>Vrací seznam nalezených objektů.</returns>
      public ArrayList NajitParametryPodleNazvu(string nazev, bool bRozlisovatMalaVelka, bool bCeleSlovo, Strom prohledavenyStrom)
      {
         ArrayList nalezeneObjekty = new ArrayList();

         if (!bRozlisovatMalaVelka)
         {
            // m_strom must be set when no tree is given.
            nazev = nazev.ToLower();
         }

         if (prohledavenyStrom != null)
         {
            prohledavenyStrom.NajitVsechnyParametryPodleJmena(nazev, bRozlisovatMalaVelka, bCeleSlovo, false, ref nalezeneObjekty);
         }
         else
         {
            this.m_strom.NajitVsechnyParametryPodleJmena(nazev, bRozlisovatMalaVelka, bCeleSlovo, true, ref nalezeneObjekty);
         }
         return nalezeneObjekty;
      }

      /// <summary>
      /// Metoda, která v daném stromu (prohledavenyStrom) najde vlastnsoti daného typu.
      /// </summary>
      /// <param name="typVlastnosti">Typ vlastnosti.</param>
      /// <param name="prohledavenyStrom">Strom, ve kterém se mají hledat vlastnsoti.</param>
      /// <returns>Vrací seznam nalezených objektů.</returns>
      public ArrayList NajitVlastnostiTypu(TypVlastnosti typVlastnosti, Strom prohledavenyStrom)
      {
         ArrayList nalezeneObjekty = new ArrayList();

         if (prohledavenyStrom != null)
         {
            prohledavenyStrom.NajitVsechnyVlastnostiTypu(typVlastnosti, false, ref nalezeneObjekty);
         }
         else
         {
            this.m_strom.NajitVsechnyVlastnostiTypu(typVlastnosti, true, ref nalezeneObjekty);
         }
         return nalezeneObjekty;
      }

      /// <summary>
      /// Metoda, která v daném stromu (prohledavenyStrom) najde parametry.
      /// </summary>
      /// <param name="bFiltrovatTyp">Bool, který pokud je true, tak se bude filtrovat pole parametrů dle hodnoty typParam.</param>
      /// <param name="typParam">Typ parametru, který se uplatní, pokud je bFiltrovatTyp = true.</param>
      /// <param name="prohledavenyStrom">Strom, ve kterém se mají hledat parametry.</param>
      /// <returns>Vrací seznam nalezených objektů.</returns>
      public ArrayList NajitVsechnyParametry(bool bFiltrovatTyp, TypParametru typParam, Strom prohledavenyStrom)
      {
         ArrayList nalezeneObjekty = new ArrayList();

         if (prohledavenyStrom != null)
         {
            prohledavenyStrom.NajitVsechnyParametry(bFiltrovatTyp, typParam, false, false, ref nalezeneObjekty);
         }
         else
         {
            this.m_strom.NajitVsechnyParametry(bFiltrovatTyp, typParam, false, true, ref nalezeneObjekty);
         }
         return nalezeneObjekty;
      }

      /// <summary>
      /// Metoda, která v danem prohledavenem stromu najde ve všech zdejších vzorcích použití definicí a vzorců daného názvu parametru.
      /// </summary>
      /// <param name="nazevParametru">Název parametru.</param>
      /// <param name="prohledavenyStrom">Strom, ve kterém se mají hledat reference.</param>
      /// <returns>Vrací seznam nalezených objektů.</returns>
      public ArrayList NajitReferenceNaParametrVeVsechStrom(string nazevParametru, Strom prohledavenyStrom)
      {
         ArrayList nalezeneObjekty = new ArrayList();

         if (prohledavenyStrom != null)
         {
            prohledavenyStrom.NajitReferenceNaParametrVeVsechStromech(nazevParametru, false, ref nalezeneObjekty);
         }
         else
         {
            this.m_strom.NajitReferenceNaParametrVeVsechStromech(nazevParametru, true, ref nalezeneObjekty);
         }
         return nalezeneObjekty;
      }

      /// <summary>
      /// Metoda, která v daném stromu (prohledavenyStrom) najde parametry, které nemají žádnou referenci.
      /// </summary>
      /// <param name="prohledavenyStrom">Strom, ve kterém se mají hledat parametry.</param>
      /// <returns>Vrací seznam nalezených objektů.</returns>
      public ArrayList NajitNepouziteParametry(Strom prohledavenyStrom)
      {
         ArrayList nalezeneObjekty = new ArrayList();

         if (prohledavenyStrom != null)
         {
            prohledavenyStrom.NajitVsechnyParametry(false, TypParametru.eZadny, true, false, ref nalezeneObjekty);
         }
         else
         {
            this.m_strom.NajitVsechnyParametry(false, TypParametru.eZadny, true, true, ref nalezeneObjekty);
         }
         return nalezeneObjekty;
      }

      /// <summary>
      /// Metoda vyvolá událost notifikující o dění v rámci projektu.
      /// </summary>
      /// <param name="udalost">Událost, o které se notifikuje.</param>
      /// <param name="blizsiInfo">Blizší informace o události.</param>
      public void NovaUdalost(UdalostProjekt udalost, string blizsiInfo)
      {
         // Without subscribers nothing happens.
         if (UdalostVProjektu != null)
         {
            UdalostVProjektu(udalost, blizsiInfo);
         }
      }

      #region práce s Excelem
      /// <summary>
      /// Method, for creating Excel App instance.
      /// </summary>
      /// <returns>Reference on Excel instance.</returns>
      internal Microsoft.Office.Interop.Excel.Application VratInstanciExcelApp()
      {
         if (m_excelApp == null)
         {
            try
            {
               // Created only on first use and then reused. DisplayAlerts is off so Excel prompts
               // do not stop automated work.
               m_excelApp = new Microsoft.Office.Interop.Excel.ApplicationClass();
               m_excelApp.DisplayAlerts = false;
            }
            catch
            {
               // Any failure to start Excel gives null, so callers must handle null. The next call
               // tries again.
               m_excelApp = null;
            }
         }

         return m_excelApp;
      }

      /// <summary>
      /// Method closing Excel App instance.
      /// </summary>
      private void ZavritInstanciExcelApp()
      {
         if (m_excelApp != null)
         {
            Global.ZavriExcelExe(m_excelApp);
         }
         // The field is cleared even when there was no instance, so the next request always
         // creates a new one.
         m_excelApp = null;
      }
      #endregion

      #region schránk(s)

      /// <summary>
      /// Metoda vyčistí malé i velké schránky.
      /// </summary>
      private void VycistitSchranky()
      {
         SchrankaMalaParametry.VycistitSchranku();
         SchrankaMalaVlastnosti.VycistitSchranku();
         SchrankaMalaCADSoubory.VycistitSchranku();

         SchrankaVelkaParametry.VycistitSchranku();
         SchrankaVelkaVlastnosti.VycistitSchranku();
         SchrankaVelkaCADSoubory.VycistitSchranku();
         SchrankaVelkaGrafy.VycistitSchranku();
         SchrankaVelkaDXFSoubory.VycistitSchranku();
         SchrankaVelkaPrilohy.VycistitSchranku();
         SchrankaVelkaTabulky.VycistitSchranku();
         SchrankaMalaGrafy.VycistitSchranku();
         SchrankaMalaDXFSoubory.VycistitSchranku();
         SchrankaMalaPrilohy.VycistitSchranku();
         SchrankaMalaTabulky.VycistitSchranku();
      }

      /// <summary>
      /// Metoda, která uloží data z malých schránek do souboru.
      /// </summary>
      /// <param name="cesta">Cesta, kam se ma schránka uložit.</param>
      /// <returns>Pokud je true, je zápis dobrý.</returns>
      public static bool UlozitMalouSchranku(string cesta)
      {
         // Each save runs only if the previous one succeeded. The first one starts the file and
         // the others are appended, in the order NacistMalouSchrankuZeSouboru reads them.
         if (!SchrankaMalaParametry.UlozitDoSouboru(cesta, false))
         {
            return false;
         }
         if (!SchrankaMalaVlastnosti.UlozitDoSouboru(cesta, true))
         {
            return false;
         }
         if (!SchrankaMalaCADSoubory.UlozitDoSouboru(cesta, true))
         {
            return false;
         }

         return true;
      }

      /// <summary>
      /// Metoda, která načte schránku ze souboru. Jde o malou schrána, protože
      /// neobsahuje velké schrány.
      /// </summary>
      /// <param name="cesta">Cesta, odkud se ma schránka načíst.</param>
      /// <param name="seznamTypuVlastnosti">Seznam typů vlastností.</param>
      /// <returns>Pokud je true, je načítání dobré.</returns>
      public static bool NacistMalouSchrankuZeSouboru(string cesta, SeznamTypuVlastnosti seznamTypuVlastnosti)
      {
         // The small clipboards are cleared first, so a failed read leaves them empty or only
         // partly filled.
         SchrankaMalaParametry.VycistitSchranku();
         SchrankaMalaVlastnosti.VycistitSchranku();
         SchrankaMalaCADSoubory.VycistitSchranku();

         ArrayList radky = null;
         if (!Schranka.NacistObsahSouboru(cesta, out radky))
         {
            return false;
         }

         // Sjednotit obsah souboru do schránek
         if (!SchrankaMalaParametry.NacistZeSouboru(radky, seznamTypuVlastnosti))
         {
            return false;
         }
         if (!SchrankaMalaVlastnosti.NacistZeSouboru(radky, seznamTypuVlastnosti))
         {
            return false;
         }
         if (!SchrankaMalaCADSoubory.NacistZeSouboru(radky, seznamTypuVlastnosti))
         {
            return false;
         }

         return true;
      }

      /// <summary>
      /// Metoda, která načítá obsah ze souboru do zadané cíl. schránky.
      /// </summary>
      /// <param name="cesta">Cesta k souboru, který má být načten.</param>
      /// <param name="cilovaSchranka">Cílová schránka.</param>
      /// <param name="seznamTypuVlastnosti">Seznam všech dostupných typů vlastností.</param>
      /// <returns>Pokud je true, je načítání dobré.</returns>
      public static bool NacistVelkouSchranku(string cesta, Schranka cilovaSchranka, SeznamTypuVlastnosti seznamTypuVlastnosti)
      {
         // Unlike the small clipboards, the target clipboard is not cleared before loading.
         ArrayList radky = null;
         if (!Schranka.NacistObsahSouboru(cesta, out radky))
         {
            return false;
         }

         if (!cilovaSchranka.NacistZeSouboru(radky, seznamTypuVlastnosti))
         {
            return false;
         }

         return true;
      }

      #endregion

      #region priponycadu

      /// <summary>
      /// Metoda, která vrátí mapu možných přípon souboru CAD pro danou kategorii.
      /// </summary>
      /// <returns>Mapa CAD: kategorie -> možné přípony.</returns>
      public Dictionary<PouzitiCadSouboru, ArrayList> ZiskatMapuPriponCADSouboru()
      {
         Dictionary<PouzitiCadSouboru, ArrayList> priponyCADSouboru = new Dictionary<PouzitiCadSouboru, ArrayList>();
         // CAD types other than these two get only the spreadsheet entry. Extensions are lower
         // case and have no dot.
         if (CADTyp == evriVan.CADTyp.eInventorRTK)
         {
            // 3D
            ArrayList priponyPom = new ArrayList();
            priponyPom.Add("prt");
            priponyCADSouboru.Add(PouzitiCadSouboru.e3Dmodel, priponyPom);

            // 3D sestava
            priponyPom = new ArrayList();
            priponyPom.Add("prt");
            priponyCADSouboru.Add(PouzitiCadSouboru.e3Dsestava, priponyPom);

            // 2D
            priponyPom = new ArrayList();
            priponyPom.Add("dwg");
            priponyCADSouboru.Add(PouzitiCadSouboru.e2Dvykres, priponyPom);
         }
         else if (CADTyp == evriVan.CADTyp.e3D_SE)
         {
            // 3D
            ArrayList priponyPom = new ArrayList();
            priponyPom.Add("par");
            priponyPom.Add("psm");
            priponyCADSouboru.Add(PouzitiCadSouboru.e3Dmodel, priponyPom);

            // 3D sestava
            priponyPom = new ArrayList();
            priponyPom.Add("asm");
            priponyCADSouboru.Add(PouzitiCadSouboru.e3Dsestava, priponyPom);

            // 2D
            priponyPom = new ArrayList();
            priponyPom.Add("dft");
            priponyCADSouboru.Add(PouzitiCadSouboru.e2Dvykres, priponyPom);
         }

         ArrayList priponyMimoPopisovanceCAD = new ArrayList();
         priponyMimoPopisovanceCAD.Add("xlsx");
         priponyMimoPopisovanceCAD.Add("xls");
         // The spreadsheet category is always present, whatever the CAD type.
         priponyCADSouboru.Add(PouzitiCadSouboru.eXLSridiciTabulka, priponyMimoPopisovanceCAD);
         return priponyCADSouboru;
      }

      /// <summary>
      /// Method getting index of extension in map of CAD file extensions.
      /// -1 if not found
      /// </summary>
      /// <param name="pripona">extension of CAD data, starting with or without dot.</param>
      /// <returns>Index of category containing the extension.</returns>
      public int NajitIndexPriponyVMapePriponCADSouboru(string pripona)
      {
         if (String.IsNullOrEmpty(pripona))
         {
            return -1;
         }
         // Trim runs before the dot is stripped, so " .DFT" becomes "dft", while ". dft" keeps its
         // space and is not found.
         pripona = pripona.ToLower().Trim();
         if (pripona.StartsWith("."))
         {
            pripona = pripona.Substring(1);
         }
         Dictionary<PouzitiCadSouboru, ArrayList> priponyCADSouborMap = this.ZiskatMapuPriponCADSouboru();
         int columnIndex = 0;

         // The index is the position of the category in the dictionary's enumeration. For e3D_SE
         // that is "par" or "psm" -> 0, "asm" -> 1, "dft" -> 2, "xls" -> 3. For eInventorRTK,
         // "prt" is in both the model and the assembly lists, and the first match wins, so it
         // always gives 0.
         foreach (PouzitiCadSouboru stringKeyOfMap in priponyCADSouborMap.Keys)
         {
            if (priponyCADSouborMap[stringKeyOfMap].Contains(pripona))
            {
               return columnIndex;
            }
            columnIndex++;
         }

         return -1;
      }
      #endregion
      #endregion
      #endregion

      #region Vlastnosti objektu
      /// <summary>
      /// Vrací strom komponent.
      /// </summary>
      public Strom Strom { get { return m_strom; } }

      /// <summary>
      /// Metoda, která vrací cestu ke knihovně.
      /// </summary>
      public string CestaCADKnihovna { get { return m_cestaCADKnihovna; } set { m_cestaCADKnihovna = value; } }

      /// <summary>
      /// Metoda, která vrací pracovní adresář CAD.
      /// </summary>
      public string CestaCADPracAdresar { get { return m_cestaCADPracovni; } set { m_cestaCADPracovni = value; } }

      public SeznamTypuVlastnosti TypyVlastnosti { get { return m_seznamTypuVlastnosti; } }

      /// <summary>
      /// Metoda, která vrací databázi unikátních čísel.
      /// </summary>
      public dbVsechnyDatabaze DatabaseUnikCisel { get { return m_databaze; } }

      /// <summary>
      /// Metoda, která vrací seznam typů výpočtu čísel ve vybraných databázích.
      /// </summary>
      public SeznamTypuVypoctuCiselVdb TypyVypoctuCiselVdb { get { return m_typyVypoctuCiselVdb; } }

      public TypDatabaze TypDB { get { return m_typDBUnikCisel; } set { m_typDBUnikCisel = value; } }
      public string CestaDBUnikCisel { get { return m_cestaDBUnikCisel; } set { m_cestaDBUnikCisel = value; } }
      public bool bKritickaChybaProjekt { get { return m_bKritickaChybaProjekt; } set { m_bKritickaChybaProjekt = value; } }
      public bool bUCJsouUrcena { get { return m_bUCJsouUrcena; } set { m_bUCJsouUrcena = value; } }
      public bool bAktualizovatProjektPriZmeneVzorce { get { return m_bAktualizovatProjektPriZmeneVzorce; } set { m_bAktualizovatProjektPriZmeneVzorce = value; } }
      public bool bAktualizovatUnikatniCislaPriAktualizaci { get { return m_bAktualizovatUnikatniCislaPriAktualizaci; } set { m_bAktualizovatUnikatniCislaPriAktualizaci = value; } }
      public string CestaTabulkyKnihovna { get { return m_cestaTabulkyKnihovna; } set { m_cestaTabulkyKnihovna = value; } }
      public string CestaExterniVypoctyKnihovna { get { return m_cestaExterniVypoctyKnihovna; } set { m_cestaExterniVypoctyKnihovna = value; } }
      public string CestaKnihovnaKrivkyGrafu { get { return m_cestaKnihovnaKrivkyGrafu; } set { m_cestaKnihovnaKrivkyGrafu = value; } }

      /// <summary>
      /// Slovník ve kterém se vyhledávají slova, která je potřeba přeložit. Pokud je toto nastaveno, tak se překlad kompletně změní.. jak jména stromů, tak názvy parametrů.
      /// </summary>
      public Slovnik Slovnik
      {
         get { return m_slovnik; }
         set { m_slovnik = value; }
      }

      /// <summary>
      /// Jazyk, který byl vybrán, nebo "", pokud nebyl slovník otevřen, nebo slova nejsou v seznamu otevřeného slovníku.
      /// </summary>
      public string SlovnikVybranyJazyk { get { return m_slovnikVybranyJazyk; } set { m_slovnikVybranyJazyk = value; NastavitPrekladySystemHlasek(); } }

      /// <summary>
      /// Cesta slovníku, pokud nebyl slovník otevřen, je ""
      /// </summary>
      public string SlovnikCesta { get { return m_slovnikCesta; } set { m_slovnikCesta = value; } }

      public RezimVypoctuUnikCisla UC_globalniRezimVypoctuUnikCisel { get { return m_UC_globalniRezimVypoctuUnikCisel; } set { m_UC_globalniRezimVypoctuUnikCisel = value; } }
      public ZpusobPrirazUnikatnihoCisla UC_zpusobPrirazeniUnikCislaSestavaVykres { get { return m_UC_zpusobPrirazeniUnikCislaSestavaVykres; } set { m_UC_zpusobPrirazeniUnikCislaSestavaVykres = value; } }
      public ZpusobPrirazUnikatnihoCisla UC_zpusobPrirazeniUnikCislaSestavaModel { get { return m_UC_zpusobPrirazeniUnikCislaSestavaModel; } set { m_UC_zpusobPrirazeniUnikCislaSestavaModel = value; } }
      public ZpusobPrirazUnikatnihoCisla UC_zpusobPrirazeniUnikCislaDilVykres { get { return m_UC_zpusobPrirazeniUnikCislaDilVykres; } set { m_UC_zpusobPrirazeniUnikCislaDilVykres = value; } }
      public ZpusobPrirazUnikatnihoCisla UC_zpusobPrirazeniUnikCislaDilModel { get { return m_UC_zpusobPrirazeniUnikCislaDilModel; } set { m_UC_zpusobPrirazeniUnikCislaDilModel = value; } }
      public string UC_prefDBDefaultVykres { get { return m_UC_DBDefaultVykres; } set { m_UC_DBDefaultVykres = value; } }
      public string UC_prefDBDefaultModel { get { return m_UC_DBDefaultModel; } set { m_UC_DBDefaultModel = value; } }
      public string Uzivatel { get { return m_uzivatel; } set { m_uzivatel = value; } }
      public CADTyp CADTyp { get { return m_cadTyp; } set { m_cadTyp = value; } }
      public bool CAD3Dvc2Dvykresu { get { return m_cad3Dvc2Dvykresu; } set { m_cad3Dvc2Dvykresu = value; } }

      public string CestaDXFModul_Vzor { get { return m_cestaDXFModul_Vzor; } set { m_cestaDXFModul_Vzor = value; } }

      public string CestaDXFModul_SouborHladin { get { return m_cestaDXFModul_SouborHladin; } set { m_cestaDXFModul_SouborHladin = value; } }

      /// <summary>
      /// True only for the two 3D CAD types.
      /// </summary>
      public bool Je3DCad { get { return m_cadTyp == evriVan.CADTyp.eInventorRTK || m_cadTyp == evriVan.CADTyp.e3D_SE; } }

      /// <summary>
      /// Metoda, která určuje, zda jsou report Word dostupné.
      /// </summary>
      public bool ReportyDOC { get { return m_reportyDOC; } }

      /// <summary>
      /// Metoda, která určuje, zda jsou report excel dostupné.
      /// </summary>
      public bool ReportyXLS { get { return m_reportyXLS; } }

      /// <summary>
      /// Metoda, která určuje, zda jsou reporty RTF dostupné.
      /// </summary>
      public bool ReportyRTF { get { return m_reportyRTF; } }


      /// <summary>
      /// Metoda, která určuje, zda jsou reporty TXT dostupné.
      /// </summary>
      public bool ReportyTXT { get { return m_reportyTXT; } }

      /// <summary>
      /// Metoda, která určuje, zda jsou reporty DXF dostupné.
      /// </summary>
      public bool ReportyDXF { get { return m_reportyDXF; } }

      #endregion
      #region Práce se slovníkem
      /// <summary>
      /// Metoda, která otevře slovník.
      /// </summary>
      /// <param name="slovnikCesta">Cesta ke slovníku, nebo "", pokud je nutné ho vypnout.</param>
      /// <param name="slovnikVybranyJazyk">Vybraný jazyk, nemusí být uveden.</param>
      /// <param name="chyby">Editovatelný seznam chyb.</param>
      public void NastavitSlovnik(string slovnikCesta, string slovnikVybranyJazyk, ref Chyby chyby)
      {
         m_slovnikCesta = slovnikCesta;
         m_slovnikVybranyJazyk = slovnikVybranyJazyk;

         // An empty path only stores "" and returns. The previous Slovnik object and the
         // translated system messages stay as they were.
         if (m_slovnikCesta == "")
         {
            return;
         }
         ArrayList chybyOtevreni;
         // Opens into the existing m_slovnik object, which copies made by VytvoritKopiiObjektu
         // share.
         if(!m_slovnik.OtevriSlovnik(slovnikCesta, out chybyOtevreni))
         {
            foreach (string popisChyby in chybyOtevreni)
            {
               chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim1, popisChyby, MistoAplikace.eNastaveniProgramu, TypChyby.eChyba));
            }
            // After a failed open the system messages are not translated again.
            return;
         }

         // kontrola korektnosti vybrani jazyka
         ArrayList dostupneJazyky = m_slovnik.DostupneJazyky();

         // A missing or unknown language falls back to the first available one. If the dictionary
         // lists no language, the given value stays.
         if (m_slovnikVybranyJazyk == "" || !dostupneJazyky.Contains(m_slovnikVybranyJazyk))
         {
            // automatická volba jazyka
            if (dostupneJazyky.Count > 0)
            {
               m_slovnikVybranyJazyk = dostupneJazyky[0] + "";
            }
         }

         // Messages from a successful open are recorded as errors as well.
         foreach (string popisChyby in chybyOtevreni)
         {
            chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim1, popisChyby, MistoAplikace.eNastaveniProgramu, TypChyby.eChyba));
         }

         NastavitPrekladySystemHlasek();
      }

      /// <summary>
      /// Metoda, která nastaví slovník a jazyk.
      /// </summary>
      /// <param name="slovnikVybranyJazyk">Vybraný jazyk, nemusí být uveden.</param>
      /// <param name="chyby">Editovatelný seznam chyb.</param>
      public void NastavitSlovnik(Slovnik slovnik, string slovnikVybranyJazyk, ref Chyby chyby)
      {
         // slovnik must not be null. Its object is kept by reference, not copied.
         m_slovnikCesta = slovnik.CestaSouboruSlovniku;
         m_slovnikVybranyJazyk = slovnikVybranyJazyk;

         // je nutné ulozit odkaz
         this.m_slovnik = slovnik;

         // kontrola korektnosti vybrani jazyka
         ArrayList dostupneJazyky = m_slovnik.DostupneJazyky();

         if (m_slovnikVybranyJazyk == "" || !dostupneJazyky.Contains(m_slovnikVybranyJazyk))
         {
            // automatická volba jazyka
            if (dostupneJazyky.Count > 0)
            {
               m_slovnikVybranyJazyk = dostupneJazyky[0] + "";
            }
         }

         NastavitPrekladySystemHlasek();
      }

      /// <summary>
      /// Method translation of system messages.
      /// </summary>
      private void NastavitPrekladySystemHlasek()
      {
         // translate of system messages in evriVan.Parametr.
         if (this.Slovnik == null) { return; }

         // Parametr.KodChyba and the two codes below are static, so the last object to set a
         // language decides them for all objects. Each code is reset to its built-in text first,
         // so switching to a language without a translation does not keep the previous language's
         // text.
         Parametr.KodChyba = "#CHYBA!";
         if (Slovnik.ExistujePreklad("cfg_chyba", SlovnikVybranyJazyk))
         {
            Parametr.KodChyba = "cfg_chyba";
            Slovnik.PrelozSlovo(ref Parametr.KodChyba, SlovnikVybranyJazyk);
         }

         Parametr.KodNelzeUrcit = "#NELZE URČIT!";
         if (Slovnik.ExistujePreklad("cfg_chybanelzeurcit", SlovnikVybranyJazyk))
         {
            Parametr.KodNelzeUrcit = "cfg_chybanelzeurcit";
            Slovnik.PrelozSlovo(ref Parametr.KodNelzeUrcit, SlovnikVybranyJazyk);
         }

         Parametr.KodNespocten = "#NESPOČTEN!";
         if (Slovnik.ExistujePreklad("cfg_chybanespocten", SlovnikVybranyJazyk))
         {
            Parametr.KodNespocten = "cfg_chybanespocten";
            Slovnik.PrelozSlovo(ref Parametr.KodNespocten, SlovnikVybranyJazyk);
         }
      }
      #endregion
      #region Další static metody

      /// <summary>
      /// Metoda, která v knihovně vyhledá vystupní parametr daného jména. Pokud není nalezen, pak
      /// se vrací null.
      /// </summary>
      /// <param name="nazev">Název hledaného výst parametru.</param>
      /// <returns>Objekt nalezeného parametru nebo null, pokud nebyl nalezen.</returns>
      public Parametr VratVystupniParametr(string nazev)
      {
         if (m_strom == null)
         {
            return null;
         }

         foreach (Parametr p in m_strom.Koren.VystupniParametry.Parametry)
         {
            // Names are compared exactly, with letter case, and the first match wins.
            if (p.Nazev == nazev)
            {
               return p;
            }
         }

         return null;
      }

      public bool UzVstupyVizualizace { get { return m_uzVstupyVizualizace; } set { m_uzVstupyVizualizace = value; } }
      public ZpusobZaokrouhlovaniUzivVstupy ZpusobZaokruhlovaniUzivVstupy { get { return m_zpusobZaokruhlovaniUzivVstupy; } set { m_zpusobZaokruhlovaniUzivVstupy = value; } }

      public ArrayList VratSeznamGrafu()
      {
         if (m_strom == null)
         {
            // Returns null without a project, but an empty list when graphs are not available.
            return null;
         }

         ArrayList vratitNalezene = new ArrayList();
         if (DostupnostGrafy == false)
         {
            return vratitNalezene;
         }
         m_strom.NajitVsechnyGrafy(ref vratitNalezene);
         return vratitNalezene;
      }

      /// <summary>
      /// Metoda, která v knihovně, pokud to možné, vyhledá graf daného jména.
      /// </summary>
      /// <param name="kodGrafu">Kód hledaného grafu.</param>
      /// <returns>Objekt nalezeného grafu nebo null.</returns>
      public Graf VratGraf(string kodGrafu)
      {
         if (m_strom == null)
         {
            return null;
         }

         // VratSeznamGrafu cannot return null here, because m_strom was checked above. The first
         // graph with this name wins.
         foreach (Graf graf in VratSeznamGrafu())
         {
            if (graf.Nazev == kodGrafu)
            {
               return graf;
            }
         }

         return null;
      }

      /// <summary>
      /// Metoda, která v zadaném Graphics vykreslí graf dle zadaného jména.
      /// </summary>
      /// <param name="g">Grafika do které se má provést kreslení.</param>
      /// <param name="x">X souřadnice levého horního rohu grafu.</param>
      /// <param name="y">Y souřadnice levého horního rohu grafu.</param>
      /// <param name="sirka">Šířka vykreslovaného grafu.</param>
      /// <param name="vyska">Výška vykreslovaného grafu.</param>
      /// <param name="kodGrafu">Kód grafu, který se má vykreslit.</param>
      public void KreslitGraf(System.Drawing.Graphics g, int x, int y, int sirka, int vyska, string kodGrafu)
      {
         Graf graf = VratGraf(kodGrafu);
         if (graf == null) { return; }

         // vykreslit graf.
         uiGrafPanel gp = new uiGrafPanel();
         // Errors from drawing go to a separate ChybyBlok and are not passed to the caller.
         gp.KreslitGraf(graf, new ChybyBlok());
         gp.ExportGrafu(g, x, y, sirka, vyska);
      }

      public Strom VratStromProExterniVypocet(string cestaStrom, Chyby chyby)
      {
         // existuje strom v mapě?
         if (this.m_mapaStromuExterniVypocty.ContainsKey(cestaStrom.ToLower()))
         {
            return m_mapaStromuExterniVypocty[cestaStrom.ToLower()];
         }

         // vytvořit strom z projektu (nemůže ukládat data ani něco dalšího dělat, načítá se tu pouze hodnota výpočtaného parametru).
         Strom strom = evriVan.Strom.NactiStromZeSouboru(cestaStrom, null, this, chyby);
         // nemusí být ani otevřený, stačí sáhnout do seznamu parametrů a dostat danou hodnotu.
         m_mapaStromuExterniVypocty.Add(cestaStrom.ToLower(), strom);
         return strom;
      }

      public bool KreslitObrazek(uiDxfObrazek dxfObrazekCil, string IDUzlu, Chyby chyby)
      {
         ArrayList uzly = new ArrayList();
         // Only the first node with this ID is drawn.
         m_strom.NajitUzlyDleDXFDokumentID(new ArrayList() { IDUzlu }, uzly);
         if (uzly.Count == 0)
         {
            chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim1, "Nepodařilo se najít obrázek s ID '" + IDUzlu + "'.", MistoAplikace.eNic, TypChyby.eChyba));
            return false;
         }
         return this.KreslitObrazek(dxfObrazekCil, (Uzel)uzly[0], chyby);
      }

      public bool KreslitObrazek(uiDxfObrazek dxfObrazekCil, Uzel uzel, Chyby chyby)
      {
         // Draws at scale 1 with no offset.
         return KreslitObrazek(dxfObrazekCil, uzel, 1f, 0, 0, chyby);
      }

      public bool KreslitObrazek(uiDxfObrazek dxfObrazekCil, Uzel uzel, float meritkoVynucene, int posunX, int posunY, Chyby chyby)
      {
         ArrayList nacteneHladinyDxf = new ArrayList();
         // The layer file is read again on every call. Among layers with the same name, the first
         // one is used.
         Global.OtevriSouborHladinDxf(this.CestaDXFModul_SouborHladin, ref nacteneHladinyDxf);
         Hashtable mapaHladinDxf = new Hashtable();
         foreach (jsHladina h in nacteneHladinyDxf)
         {
            if (!mapaHladinDxf.ContainsKey(h.Jmeno))
            {
               mapaHladinDxf.Add(h.Jmeno, h);
            }
         }

         string formatDxf = uzel.DXFDokumentFormat.VratitVysledekJakoRetezec();
         // An unknown format is recorded as an error, but drawing continues with A0. The overload
         // that builds a new uiDxfObrazek returns null in that case.
         FormatVykresu formatVyusledny = FormatVykresu.A0;
         if (formatDxf == "A0")
         {
            formatVyusledny = FormatVykresu.A0;
         }
         else if (formatDxf == "A1")
         {
            formatVyusledny = FormatVykresu.A1;
         }
         else if (formatDxf == "A2")
         {
            formatVyusledny = FormatVykresu.A2;
         }
         else if (formatDxf == "A3")
         {
            formatVyusledny = FormatVykresu.A3;
         }
         else if (formatDxf == "A4")
         {
            formatVyusledny = FormatVykresu.A4;
         }
         else if (formatDxf == "A4L")
         {
            formatVyusledny = FormatVykresu.A4L;
         }
         else if (formatDxf == "A4x3")
         {
            formatVyusledny = FormatVykresu.A4x3;
         }
         else if (formatDxf == "A4x4")
         {
            formatVyusledny = FormatVykresu.A4x4;
         }
         else if (formatDxf == "A4x5")
         {
            formatVyusledny = FormatVykresu.A4x5;
         }
         else if (formatDxf == "DALVATRO_F1")
         {
            formatVyusledny = FormatVykresu.DALVATRO_F1;
         }
         else if (formatDxf == "DALVATRO_F2")
         {
            formatVyusledny = FormatVykresu.DALVATRO_F2;
         }
         else
         {
            chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim1, "Nepodařilo se určit formát výkresu dle hodnoty '" + formatDxf + "'.", MistoAplikace.eNic, TypChyby.eChyba));
         }

         // osetreni vyskytu netisknutelnych hladin.
         int idDXFHladinyNetisknuta = 1; // dle definice modulu, je tato hladina "Základní", tudíž vždy k dispozici.

         dxfObrazekCil.InicializujObrazek(uzel, 1, formatVyusledny, nacteneHladinyDxf, idDXFHladinyNetisknuta, true, "", this.CestaDXFModul_Vzor, true);
         dxfObrazekCil.MeritkoObsahu = meritkoVynucene;
         // vsunuti obsahu do panelu.
         dxfObrazekCil.PosunX = posunX;
         dxfObrazekCil.PosunY = posunY;

         Dictionary<string, evriVanView> SlovnikProBinarkyPouzit = new Dictionary<string, evriVanView>();
         if (uzel.Strom.bSchema)
         {
            // schemata.
            List<Entita> platneEntity = uzel.SchemataGeometrieEntity.VratPlatneEntity(new List<Entita>());
            // The list starts with this schema's own file, in upper case and with forward slashes.
            List<string> cestaSouboruRekuzivne = new List<string>() { uzel.Strom.CelaCesta.ToUpper().Replace("\\", "/") };
            List<jsEntBase> ents = uzel.SchemataGeometrieEntity.GenerovatEntityKresleni(platneEntity, new List<EntitaMatice>(), 1.0f, 1.0f, 0.0f, new List<Entita>(), mapaHladinDxf, cestaSouboruRekuzivne, SlovnikProBinarkyPouzit, chyby, null);
            dxfObrazekCil.m_DxfData.PridatObjektyDoDxf(ents, idDXFHladinyNetisknuta, mapaHladinDxf, null, true, chyby);
         }
         else
         {
            // kreslit dxf soubory.
            ArrayList cestyDXF = uzel.DXFSoubory.VratPoleEntitDXFProVykresleni(uzel.Strom.CadView.CestaCADKnihovna, uzel, ref chyby);
            // The caller's forced scale is passed through here. The overload that returns a new
            // uiDxfObrazek always passes 1.
            List<jsEntBase> elementy = uzel.DXFSoubory.VratPoleEntitVCDProVykresleni(uzel.Strom.CadView.CestaCADKnihovna, uzel, new List<Entita>(), 0, 0, 0, 1, meritkoVynucene, mapaHladinDxf, SlovnikProBinarkyPouzit, ref chyby);
            bool rezimLoadDXF = false;
            for (int i = 0; i < cestyDXF.Count; i++)
            {
               // Only the first DXF file is added with rezimLoadDXF false, and every later one
               // with true.
               dxfObrazekCil.PridejDxf(idDXFHladinyNetisknuta, (string)cestyDXF[i], formatVyusledny, rezimLoadDXF, false);
               rezimLoadDXF = true;
            }
            dxfObrazekCil.m_DxfData.PridatObjektyDoDxf(elementy, idDXFHladinyNetisknuta, mapaHladinDxf, null, true, chyby);
         }
         // Set before Invalidate, so the repaint that follows sees filled data.
         dxfObrazekCil.m_bDataJsouNaplnena = true;
         // renderovat, všechno je potřeba dodělat před.
         dxfObrazekCil.Invalidate();

         return true;
      }

      public uiDxfObrazek KreslitObrazek(string IDUzlu, Chyby chyby)
      {
         ArrayList nacteneHladinyDxf = new ArrayList();
         Global.OtevriSouborHladinDxf(this.CestaDXFModul_SouborHladin, ref nacteneHladinyDxf);
         Hashtable mapaHladinDxf = new Hashtable();
         foreach (jsHladina h in nacteneHladinyDxf)
         {
            if (!mapaHladinDxf.ContainsKey(h.Jmeno))
            {
               mapaHladinDxf.Add(h.Jmeno, h);
            }
         }

         ArrayList uzly = new ArrayList();
         m_strom.NajitUzlyDleDXFDokumentID(new ArrayList() { IDUzlu }, uzly);
         if (uzly.Count == 0)
         {
            chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim1, "Nepodařilo se najít obrázek s ID '" + IDUzlu + "'.", MistoAplikace.eNic, TypChyby.eChyba));
            return null;
         }
         Uzel uzel = (Uzel)uzly[0];

         // vytvorit objekt a nastavit mu meritko panelu tak aby odpovidalo vyslednemu dxf.
         Dictionary<string, evriVanView> SlovnikProBinarkyPouzit = new Dictionary<string, evriVanView>();
         // kreslit dxf soubory.
         ArrayList cestyDXF = uzel.DXFSoubory.VratPoleEntitDXFProVykresleni(uzel.Strom.CadView.CestaCADKnihovna, uzel, ref chyby);
         // The entities are gathered before the format check, so an unknown format still runs this
         // work before null is returned.
         List<jsEntBase> elementy = uzel.DXFSoubory.VratPoleEntitVCDProVykresleni(uzel.Strom.CadView.CestaCADKnihovna, uzel, new List<Entita>(), 0, 0, 0, 1, 1, mapaHladinDxf, SlovnikProBinarkyPouzit, ref chyby);

         string formatDxf = uzel.DXFDokumentFormat.VratitVysledekJakoRetezec();
         FormatVykresu formatVyusledny = FormatVykresu.A0;
         if (formatDxf == "A0")
         {
            formatVyusledny = FormatVykresu.A0;
         }
         else if (formatDxf == "A1")
         {
            formatVyusledny = FormatVykresu.A1;
         }
         else if (formatDxf == "A2")
         {
            formatVyusledny = FormatVykresu.A2;
         }
         else if (formatDxf == "A3")
         {
            formatVyusledny = FormatVykresu.A3;
         }
         else if (formatDxf == "A4")
         {
            formatVyusledny = FormatVykresu.A4;
         }
         else if (formatDxf == "A4L")
         {
            formatVyusledny = FormatVykresu.A4L;
         }
         else if (formatDxf == "A4x3")
         {
            formatVyusledny = FormatVykresu.A4x3;
         }
         else if (formatDxf == "A4x4")
         {
            formatVyusledny = FormatVykresu.A4x4;
         }
         else if (formatDxf == "A4x5")
         {
            formatVyusledny = FormatVykresu.A4x5;
         }
         else if (formatDxf == "DALVATRO_F1")
         {
            formatVyusledny = FormatVykresu.DALVATRO_F1;
         }
         else if (formatDxf == "DALVATRO_F2")
         {
            formatVyusledny = FormatVykresu.DALVATRO_F2;
         }
         else
         {
            chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim1, "Nepodařilo se určit formát výkresu dle hodnoty '" + formatDxf + "'.", MistoAplikace.eNic, TypChyby.eChyba));
            // Unlike the overload that draws into an existing picture, an unknown format returns
            // null here.
            return null;
         }

         // osetreni vyskytu netisknutelnych hladin.
         int idDXFHladinyNetisknuta = 1; // dle definice modulu, je tato hladina "Základní", tudíž vždy k dispozici.

         uiDxfObrazek dxfObrazekCil = new uiDxfObrazek();
         dxfObrazekCil.InicializujObrazek(uzel, 1, formatVyusledny, nacteneHladinyDxf, idDXFHladinyNetisknuta, true, "", this.CestaDXFModul_Vzor, true);
         // vsunuti obsahu do panelu.
         bool rezimLoadDXF = false;
         for (int i = 0; i < cestyDXF.Count; i++)
         {
            dxfObrazekCil.PridejDxf(idDXFHladinyNetisknuta, (string)cestyDXF[i], formatVyusledny, rezimLoadDXF, false);
            rezimLoadDXF = true;
         }
         dxfObrazekCil.m_DxfData.PridatObjektyDoDxf(elementy, idDXFHladinyNetisknuta, mapaHladinDxf, null, true, chyby);
         dxfObrazekCil.m_bDataJsouNaplnena = true;
         // No Invalidate here. The caller decides when the new picture is shown.
         return dxfObrazekCil;

      }

      public bool ExistujeDXFDokument(string IDUzlu)
      {
         ArrayList uzly = new ArrayList();
         m_strom.NajitUzlyDleDXFDokumentID(new ArrayList() { IDUzlu }, uzly);
         if (uzly.Count == 0)
         {
            return false;
         }
         // Only the first node with this ID is checked.
         return ((Uzel)uzly[0]).DXFSoubory.VratPlatneDXFSoubory().Count > 0;
      }

      public bool ExistujePriloha(string IDUzlu, ArrayList filtrTypy)
      {
         ArrayList uzly = new ArrayList();
         m_strom.NajitUzlyDleDXFDokumentID(new ArrayList() { IDUzlu }, uzly);
         if (uzly.Count == 0)
         {
            return false;
         }
         List<TypPrilohy> typPrilohFiltr = new List<TypPrilohy>();
         // Every item of filtrTypy must be a TypPrilohy, or the cast in foreach throws.
         foreach (TypPrilohy t in filtrTypy)
         {
            typPrilohFiltr.Add(t);
         }
         return ((Uzel)uzly[0]).Prilohy.VratPlatnePrilohy(typPrilohFiltr).Count > 0;
      }

      public ArrayList VratCestyPriloha(string IDUzlu, List<TypPrilohy> filtrTypy)
      {
         ArrayList uzly = new ArrayList();
         m_strom.NajitUzlyDleDXFDokumentID(new ArrayList() { IDUzlu }, uzly);
         if (uzly.Count == 0)
         {
            // null when no node has the ID, and an empty list when the node has no matching
            // attachments.
            return null;
         }
         List<TypPrilohy> typPrilohFiltr = new List<TypPrilohy>();
         foreach (TypPrilohy t in filtrTypy)
         {
            typPrilohFiltr.Add(t);
         }
         ArrayList vratitKnihovny = new ArrayList();
         foreach (Priloha p in ((Uzel)uzly[0]).Prilohy.VratPlatnePrilohy(typPrilohFiltr))
         {
            vratitKnihovny.Add(p.CestaVKnihovne());
         }
         return vratitKnihovny;
      }

      public void VratPrilohy(ArrayList IDUzlu, ArrayList filtrTypy, bool bZdrojWeb)
      {
         ArrayList uzly = new ArrayList();
         // Attachments are gathered from every node whose ID is in the list.
         m_strom.NajitUzlyDleDXFDokumentID(IDUzlu, uzly);
         List<TypPrilohy> typPrilohFiltr = new List<TypPrilohy>();
         foreach (TypPrilohy t in filtrTypy)
         {
            typPrilohFiltr.Add(t);
         }
         ArrayList nalezenePrilohy = new ArrayList();
         foreach (Uzel u in uzly)
         {
            nalezenePrilohy.AddRange(u.Prilohy.VratPlatnePrilohy(typPrilohFiltr));
         }
         if (nalezenePrilohy.Count == 0)
         {
            // No dialog is shown when nothing matches the filter.
            return;
         }
         frmExportPriloh fEP = new frmExportPriloh(uzly, nalezenePrilohy, this);
         fEP.ShowDialog();
      }

      public void VratTransformovaneEntity()
      {

      }

      public string CestaKnihovnaPriloh { get { return m_cestaKnihovnaPriloh; } set { m_cestaKnihovnaPriloh = value; } }
      public string CestaKnihovnaPrilohPracAdresar { get { return m_cestaKnihovnaPrilohPracAdresar; } set { m_cestaKnihovnaPrilohPracAdresar = value; } }
      public string CestaKnihovnaPrilohWeb { get { return m_cestaKnihovnaPrilohWeb; } set { m_cestaKnihovnaPrilohWeb = value; } }
      public bool bPrilohyGenerovatZWebu { get { return m_prilohyGenerovatZWebu; } set { m_prilohyGenerovatZWebu = value; } }
      public UzivatelskeVstupyZpusobNapovedy UzivatelskeVstupyZpusobNapovedy { get { return m_uzivatelskeVstupyZpusobNapovedy; } set { m_uzivatelskeVstupyZpusobNapovedy = value; } }
      public bool UzivatelskeVstupyZobrazitChyboveMsg { get { return m_uzivatelskeVstupyZobrazitChyboveMsg; } set { m_uzivatelskeVstupyZobrazitChyboveMsg = value; } }
      public string CestaEXESouboru { get { return m_cestaExeSouboru; } }
      public string CestaINI { get { return m_cestaINI; } }

      /// <summary>
      /// Metoda, která v seznamu hodnot uživatelských vstupů prohodí hodnoty dle mapy převodů.
      /// </summary>
      /// <param name="uzivVstupyHodnotyRetezce">Seznam hodnot uživatelských vstupů ve formě textu.</param>
      /// <param name="mapaPrevodniku">Mapa klíčů, jejichž hodnoty se navzájem prohodí.</param>
      /// <param name="bIgnorovatStromPriHledani">Pokud je true, klíčem je pouze název parametru, jinak název stromu a parametru.</param>
      public void ZamenHodnotyUzivVstupu(ArrayList uzivVstupyHodnotyRetezce, Hashtable mapaPrevodniku, bool bIgnorovatStromPriHledani)
      {
         Dictionary<string, string[]> slovnikData = new Dictionary<string, string[]>();
         foreach (object a in uzivVstupyHodnotyRetezce)
         {
            string[] rData = ((string)a).Split('\t');
            if (rData.Length >= 4)
            {
               string stromNazev = rData[0].Trim();
               string parNazev = rData[1].Trim();
               string hodnota = rData[2].Trim();
               string jednotka = rData[3].Trim();

               string indexFullCesta = parNazev;
               if (!bIgnorovatStromPriHledani && stromNazev != "")
               {
                  indexFullCesta = stromNazev + "_" + parNazev;
               }

               // Only the first line per key is kept. Later lines with the same key, and lines
               // with fewer than four fields, are missing from the list rebuilt below.
               if (!slovnikData.ContainsKey(indexFullCesta))
               {
                  slovnikData.Add(indexFullCesta, rData);
               }
            }
         }

         // Swaps act in both directions, so a map that holds both A -> B and B -> A swaps twice
         // and leaves both lines as they were. Keys must have the same form as built above:
         // parameter name alone, or tree name, underscore, parameter name.
         foreach (string klic in mapaPrevodniku.Keys)
         {
            string cilovyKlic = "" + mapaPrevodniku[klic];
            if (slovnikData.ContainsKey(klic) && slovnikData.ContainsKey(cilovyKlic))
            {
               string[] hodnotyVratit = slovnikData[cilovyKlic];
               string[] hodnotyPredat = slovnikData[klic];

               // prohodí hodnoty a jednotky obou vstupů

               string hodnota = hodnotyPredat[2].Trim();
               string jednotka = hodnotyPredat[3].Trim();

               hodnotyPredat[2] = hodnotyVratit[2];
               hodnotyPredat[3] = hodnotyVratit[3];

               hodnotyVratit[2] = hodnota;
               hodnotyVratit[3] = jednotka;
            }
         }

         // The list is rebuilt from the dictionary, so line order follows the dictionary's
         // enumeration rather than the input order.
         uzivVstupyHodnotyRetezce.Clear();
         foreach (string[] retez in slovnikData.Values)
         {
            uzivVstupyHodnotyRetezce.Add(String.Join("\t", retez));
         }
      }
      #endregion
   }
}
