namespace evriVan
{
    // Výčtové typy knihovny. Mnohé se ukládají do souborů projektu jménem (ToString, čtení přes
    // Enum.IsDefined/Parse nebo TryParse): jména členů se proto nesmí měnit. Kde pole nemá
    // inicializátor nebo TryParse selže, platí hodnota 0 = první člen.

    #region chyby

    /// <summary>Závažnost chyby.</summary>
    public enum TypChyby { eChyba, eVarovani, eInfo, eKritickaChyba }

    /// <summary>Režim, ve kterém chyba vznikla (potřebné pro zálohu).</summary>
    public enum RezimVystupu { eRezim1, eRezim2, eRezim3, eChyby }

    /// <summary>Místo aplikace, kde vznikla událost nebo chyba.</summary>
    public enum MistoAplikace
    {
        // eNic i eVse jako rozsah hledání znamenají celou aplikaci (Uzel.HledatText testuje eNic, Strom hladiny eVse).
        eNeurceno, eNic, eVse = eNic, eObecne, eStrom, eKonfigurace, eNastaveniProgramu, eUzivatelskeVstupy,
        eDBUnikatnichCisel, eGrafy, eKonfCAD_3D, eKonfDXF, eKonfNastaveniUzlu, eKonfPrilohy,
        eKonfSchemataDefiniceBloku, eKonfSchemataEntity, eKonfSchemataNastaveni, eKonfSchemataRegiony,
        eKonfVazbyPropojeniStruktur, eKonfVazbyVstupniParametry, eKonfVazbyVystupniParametry,
        eKonfVypoctyParametry, eKonfVypoctyTabulky, eKonfVypoctyVlastnosti
    }

    #endregion

    #region jednotky a parametry

    /// <summary>Zaokrouhlování hodnot uživatelských vstupů. Nikde se nenastavuje, platí první člen.</summary>
    public enum ZpusobZaokrouhlovaniUzivVstupy { BRADELIX }

    /// <summary>Datový typ hodnoty měrné jednotky.</summary>
    public enum DatovyTypHodnoty { eCeleCislo, eDesetinneCislo }

    /// <summary>Druh parametru. Ukládá se jménem (TYP, TYP_SKUPINY).</summary>
    public enum TypParametru
    {
        eParametr, eVlastnost, ePodminkaPlatnosti, eVstupniParamKonstanta, eVstupniParamVerejny,
        eVystupniParametr, eNavratovyParametr, eSkupinaTabulek, eZadny
    }

    /// <summary>Druh výskytu parametru při hledání použití. Definice je totéž co definice parametru.</summary>
    public enum TypVyskytu
    {
        eDefiniceParametru, ePouzitiParametru, ePouzitiParametruVPrirazeni, ePouzitiParametruDosazeniDoNej,
        ePouzitiDefDiluSestavy, eVTextu, eDefinice = eDefiniceParametru
    }

    /// <summary>Výběr řádku v tabulce (==, &lt;&lt;, &gt;&gt;, &gt;=, &lt;=, nižší, vyšší, interpolace).</summary>
    public enum TypVyberuVtabulce
    {
        ePresneRovno, eNejblizsiNizsi, eNejblizsiVyssi, eVsechnyVyssiNeboRovno, eVsechnyMensiNeboRovno,
        eNizsi, eVyssi, eInter
    }

    /// <summary>Část textu buňky XLS: proměnná, text s ID, text bez ID.</summary>
    public enum TypParametruVBunce { ePromenna, eText, eTextBezID }

    #endregion

    #region strom, unikátní čísla, databáze, události projektu

    /// <summary>Kam se vloží nový uzel vůči výchozímu.</summary>
    public enum DruhVlozeniUzlu { eDovnitr, ePred, eZa, eMezi }

    /// <summary>Způsob přiřazení unikátního čísla modelu/výkresu. Ukládá se jménem.
    /// Stálé číslo se zadává vzorcem (VZOREC_STALE_CISLO_*), eVzorecem je jiné jméno téhož.</summary>
    public enum ZpusobPrirazUnikatnihoCisla
    {
        eCisloDB, eStaleCislo, eStejne, eBezOvlivnujeCSestavy, eBezNeovlivnujeCSestavy, eVzorecem = eStaleCislo
    }

    /// <summary>Způsob zadání pozice dílu. Ukládá se jménem.</summary>
    public enum ZpusobZadaniPozice { eAutomaticky, eBez, eParametrem }

    /// <summary>Režim výpočtu čísla z databáze. Ukládá se jménem.</summary>
    public enum RezimVypoctuUnikCisla { eVzdyNove, eKontrolaOpakovatelnosti }

    /// <summary>Co databáze čísluje. Ukládá se jménem.</summary>
    public enum UrceniCislaDB { Modely, Vykresy, Nezname }

    /// <summary>Úložiště databází unikátních čísel.</summary>
    public enum TypDatabaze { eTxt, eBezSifry, eZadna, eNeznamyTyp, mdb }

    /// <summary>Události projektu předávané evriVanView.NovaUdalost.</summary>
    public enum UdalostProjekt
    {
        eNovyPrepocetZahajen, ePrubehAktualizaceInfo, ePrubehVystupInfo, ePrepocetDokoncenOK,
        ePrepocetDokoncenSChybou, ePozadavekNaNovyPrepocetPriVypnuteAktualizaci
    }

    /// <summary>Co vytváří běh výstupů.</summary>
    public enum TypVystupu
    {
        eCADstrom, eCADsouboryVse, eCADsoubory3D, eCADsoubory2Dvykresy, eXLS,
        eCADsouboryNajit2DvykresySablonyPlatne, eCADsouboryNajit2DvykresySablonyVsechny,
        eCADsoubory2DvykresySablonyPlatne, eAdrStrukturyDXF, eDXFDokumenty
    }

    /// <summary>Typ CAD systému. Ukládá se jménem (CAD_TYP).</summary>
    public enum CADTyp { e3D_SE, e3D_NX, eInventorRTK }

    /// <summary>Jazyk aplikace.</summary>
    public enum Jazyk { eCJ }

    #endregion

    #region DXF a schémata

    /// <summary>Formát výkresu. Ukládá se jménem, neúspěšné čtení dává A0.</summary>
    public enum FormatVykresu { A0, A1, A2, A3, A4, A4L, A4x3, A4x4, A4x5, DALVATRO_F1, DALVATRO_F2 }

    /// <summary>Vodorovné zarovnání textu; hodnota se zapisuje jako DXF kód 72.</summary>
    public enum PosicePocatkuTextu { eLeft = 0, eCenter = 1, eRight = 2, eMezi = 5, eVlevo = eLeft }

    /// <summary>Směr úhlů oblouku. Ukládá se jménem.</summary>
    public enum ObloukOrientaceUhlu { eCCW, eCW }

    /// <summary>Zadání oblouku.</summary>
    public enum EntitaObloukZadani { eStredPolomerUhly, eStredPocatekUhel, eStredPocatekKonec }

    /// <summary>Zadání kružnice.</summary>
    public enum EntitaKruzniceZadani { eStredPolomer }

    /// <summary>Zadání bloku.</summary>
    public enum EntitaBlokZadani { ePoziceMeritko }

    /// <summary>Zadání textu.</summary>
    public enum EntitaTextZadani { eBodVyskaDelkaText }

    /// <summary>Druh entity schématu. Ukládá se jménem.</summary>
    public enum TypEntity { eCara, eKruznice, eOblouk, eMatice, eText, eBlok }

    /// <summary>Souřadnicový systém bodu: kartézský, polární.</summary>
    public enum EntitySouradnicovySystem { eKar, ePol }

    /// <summary>Stav zoomu prohlížeče DXF.</summary>
    public enum TypZoomu { eStart, eAll, eWindow, eMove, eMoveFinish, ePredesly, eDopredu, eTisk, eNepocitat }

    /// <summary>Příkaz zoomu (podle tlačítek nástrojové lišty).</summary>
    public enum ButtonZoomu { tbZAll, tbZ11, tbZ12, tbZ21, tbZ22, tbZPan, tbZplus, tbZminus, tbZPredesly, tbZDopredu }

    #endregion

    #region grafy

    /// <summary>Druh objektu grafu. Ukládá se jménem.</summary>
    public enum GrafTypObjektu { eKrivka, eBod, eVertikala, eHorizontala }

    /// <summary>Kde se zobrazí popisek objektu grafu. Ukládá se jménem.</summary>
    public enum PopisekVGrafu { eLegenda, eGraf, eZadny }

    #endregion

    #region CAD soubory, výstupy, přílohy, schránka

    /// <summary>Jak je zadána cesta k souboru. Ukládá se jménem.</summary>
    public enum CestaNaSouborNastaveni { ePrimo, eParametrem, eZadna }

    /// <summary>Použití CAD/DXF/XLS souboru. Ukládá se jménem.</summary>
    public enum PouzitiCadSouboru
    {
        e3Dmodel, e3Dsestava, e2Dvykres, eDXFStaticky, eDXFDynamicky, eVCDSchema, eXLSridiciTabulka,
        eNezname, eVsechny
    }

    /// <summary>Druh pracovního souboru v CadSoubor. Ukládá se jménem.</summary>
    public enum TypPracovnihoCadSouboru { eBlok, eDXFDokument, eXls, eNeznamy }

    /// <summary>Druh vytvořené výstupní položky.</summary>
    public enum TypVystupniPolozky { eCad3D, eCad2D, eDXF, eXLS, eDokument, eFolder, eMapovaciSoubor, eNic }

    /// <summary>Druh přílohy. Ukládá se jménem.</summary>
    public enum TypPrilohy { e2DVykres, e3DModel, eDokument, eNeznamy }

    /// <summary>Obsah schránky (jedna schránka pro každý druh).</summary>
    public enum TypSchranky { eParametry, eVlastnosti, eCADSoubory, eDXFSoubory, ePrilohy, eTabulky, eGrafy, eEntity, eRegiony }

    /// <summary>Druh externího výpočtu. Ukládá se jménem.</summary>
    public enum ExterniVypocetTyp { eDLL, eVCK }

    #endregion

    #region uživatelské vstupy

    /// <summary>Způsob nápovědy u uživatelských vstupů. Nikde se nenastavuje, platí první člen
    /// (informační tlačítko u každého řádku). Ostatní jména jsou jeden režim: náhled se ukáže
    /// sám při práci s hodnotou.</summary>
    public enum UzivatelskeVstupyZpusobNapovedy
    {
        eInformacniTlacitkoPrimo, eObrazek,
        eAutomatickyPri = eObrazek, eAutomatickyNazadVeStromu = eObrazek, eDynamicka = eObrazek,
        eNahledNaVstupu = eObrazek, ePriFokusu = eObrazek, ePrepinatPanel = eObrazek,
        eNahledPriPrecteni = eObrazek, eProhlizetNahled = eObrazek, eRoletkaVstupu = eObrazek,
        eInformacniTlacitkoVNahledu = eObrazek, InternetExplorer = eObrazek
    }

    #endregion
}
