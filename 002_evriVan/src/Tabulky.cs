using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;


namespace evriVan
{
    /// <summary>
    /// Objekt uchovavajici v sobe informace o skutinach tabulek ve vypoctu a metody pro praci s nimi
    /// </summary>
    public class Tabulky
    {
        /// <summary>
        /// Konstanta pouzita pri ukladani obsahu do souboru od sebe oddelujici skupiny tabulek. 
        /// </summary>
        public const string UKLADANI_TABULKY_START = "[TABULKY]"; 

        /// <summary>
        /// Konstanta pouzita pri ukladani obsahu do souboru od sebe od sebe oddelujici skupiny tabulek.
        /// </summary>
        public const string UKLADANI_TABULKY_KONEC = "[KONEC_TABULKY]";

        // Vlastnik objektu - odkazuje zpet na Uzel, u ktereho se seska s dalsimi ponky vypoctu a zavisi na nem.
        Uzel m_uzel;

        // skupiny tabulek
        ArrayList m_poleSkupinTab;

        /// <summary>
        /// Konstruktor tridy, vytvori prazdny objekt
        /// </summary>
        /// <param name="uzel">Uzel objektu, ke kteremu tabulky bude patrit</param>
        public Tabulky(Uzel uzel)
        {// jednorazove vytvoreni na zacatku 
            m_uzel = uzel;
            // Groups are kept in display order. Every operation below uses a group's index here to
            // find the matching group in each related tree, so the lists must stay aligned across
            // trees.
            m_poleSkupinTab = new ArrayList();  
        }

        /// <summary>
        /// Konstruktor kopirujici, vkladany objekt bude samostatny, a nebude sdileny nikde na strukture.        
        /// </summary>
        /// <param name="kopie">Objekt, ze ktereho jsou zkopirovany hodnoty.</param>
        /// <param name="uzel">Vlastnik noveho objektu. Musi byt uvedene.</param>
        public Tabulky(Tabulky kopie, Uzel uzel) 
        {
            m_uzel = uzel; 
            m_poleSkupinTab = new ArrayList();

            // Each copied group gets its solving parameter inserted at the index it had in the
            // source node. Insert throws ArgumentOutOfRangeException when that index exceeds the
            // new owner's current parameter count.
            foreach (SkupinaTabulek polPom in kopie.m_poleSkupinTab)
            {
                int pozice = m_poleSkupinTab.Add(new SkupinaTabulek(this, polPom)); 
                int posObjt = kopie.m_uzel.Parametry.VratitIndexParametru(polPom.NazevParametruSkupiny);
                m_uzel.Parametry.Parametry.Insert(posObjt, new ParametrReseniSkupinyTab((SkupinaTabulek)m_poleSkupinTab[pozice]));
            }
        }

        /// <summary>
        /// Provede kontrolu zda jmeno skupiny splnuje pozadavky na syntaxi a zda uz dane jmeno na strukture neexistuje. 
        /// </summary>
        /// <param name="nazev">Nazev validovaneho parametru</param>
        /// <param name="chyby">parametr pro predani chyby, pokud dojde k chybe</param>
        /// <returns></returns>
        public bool ValidovatNazevSkupiny(string nazev, Chyby chyby)
        {
            // The name must be a valid identifier and already upper case. For example, "TAB_1"
            // passes, while "Tab1" fails the ToUpper comparison.
            if ((Global.JeVhodnyIdentifikator(nazev) == false) || (nazev.ToUpper() != nazev))
            {// kontrola zda je validni nazev skupiny
                chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim1, "Název skupiny tabulek může obsahovat pouze znaky podtržítko, písmena A-Z a číslice. Může začínat pouze podtržítkem nebo písmenem.", MistoAplikace.eKonfVypoctyTabulky, TypChyby.eChyba));
                return false;
            }
            // A group is represented by the parameter "T_" + name, so group "A" collides with any
            // existing parameter named "T_A".
            if (m_uzel.Strom.VypocetParametru.MapaVsechPouzitelnychParametruVeStromu.ContainsKey("T_" + nazev))
            {
                chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim1, "Ve struktuře již existuje skupina tabulek s názvem '" + nazev + "'", MistoAplikace.eKonfVypoctyTabulky, TypChyby.eChyba));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Prida na strukturu novou skupinu tabulek
        /// </summary>
        /// <param name="nazev"></param>
        /// <param name="komentar"></param>
        public void NovaSkupina(string nazev, string komentar)
        { 
            // The position path is computed once from this node and then resolved in every tree of
            // the same file. The trees must share the same structure at this position.
            ArrayList poziceUzlu = m_uzel.Strom.VratPoziciUzluVeStromuPodleID(m_uzel);
            ArrayList stromyStejnehoSouboru = m_uzel.Strom.NajdiPoleStromuZeStejnehoSouboru(m_uzel.Strom, true);

            foreach (Strom strom in stromyStejnehoSouboru)
            {
                Uzel uzelPomocny = strom.VratUzelNaPozici(poziceUzlu);

                // vytvoreni a vlozeni
                SkupinaTabulek sk = new SkupinaTabulek(uzelPomocny.Tabulky, nazev, komentar);
                // Every tree inserts at index 0, so the group lists stay aligned across trees.
                uzelPomocny.Tabulky.m_poleSkupinTab.Insert(0, sk);

                // vytvoreni parametru
                Parametr PrvniObjektSeskupinami = null;
                // The solving parameter goes before the current first parameter. When the list is
                // empty, null is passed as the reference.
                if (uzelPomocny.Parametry.Parametry.Count > 0)
                    PrvniObjektSeskupinami = (Parametr)uzelPomocny.Parametry.Parametry[0];
                uzelPomocny.Parametry.VlozitParametrPredPouzeTatoInstance(new ParametrReseniSkupinyTab(sk), PrvniObjektSeskupinami);

                uzelPomocny.Strom.StromEditovanOdPoslednihoUlozeni = true;
            }
        }


        /// <summary>
        /// Kompletne odstrani skupinu tabulek ze stromu 
        /// </summary>
        /// <param name="skupina">Objekt skupiny tabulek</param>
        public void OdstranitSkupinu(SkupinaTabulek skupina)
        {
            // This index is applied unchanged to every related tree. If the group is not in this
            // list, IndexOf gives -1 and the indexer throws.
            int index = m_poleSkupinTab.IndexOf(skupina);
            ArrayList pozice = m_uzel.Strom.VratPoziciUzluVeStromuPodleID(m_uzel);
            ArrayList stromyStejnehoSouboru = m_uzel.Strom.NajdiPoleStromuZeStejnehoSouboru(m_uzel.Strom, true);

            foreach (Strom strom in stromyStejnehoSouboru)
            {
                Uzel uzelPomocny = strom.VratUzelNaPozici(pozice);
                SkupinaTabulek sk = (SkupinaTabulek)uzelPomocny.Tabulky.m_poleSkupinTab[index];
                // Deleting from the last table down keeps the lower indexes valid while tables are
                // removed. Errors go to a new Chyby that is not kept.
                for (int i = sk.Tabulky.Count - 1; i >= 0; i--)
                {// odstranit tabulky ve skupine
                    sk.SmazatTabulku((TabulkaVeSkupine) sk.Tabulky[i], new Chyby(), false);
                }
                uzelPomocny.Tabulky.m_poleSkupinTab.RemoveAt(index);
            }
            // The parameter is looked up and removed only in this node's parameter list, after the
            // loop.
            Parametr param = m_uzel.Parametry.VratitParametr(skupina.NazevParametruSkupiny);
            m_uzel.Parametry.OdstranitParametr(param);    // smazat parametr
            
            m_uzel.Strom.StromEditovanOdPoslednihoUlozeni = true;
        }
 
        /// <summary>
        /// Upravi skupinu tabulek
        /// </summary>
        /// <param name="skupina">Objekt editovane skupiny</param>
        /// <param name="novyNazev">Novy nazev skupiny</param>
        /// <param name="novyKomentar">Novy komentar skupiny</param>
        /// <param name="chyby">Objekt pro zapis chyb pri neplatnem nazvu</param>
        /// <returns>Vraci zda pri prejmenovani skupiny nedoslo k chybe</returns>
        public bool UpravitSkupinu(SkupinaTabulek skupina, string novyNazev, string novyKomentar, Chyby chyby)
        {
            // As in OdstranitSkupinu, one index and one position path address the same group in
            // every related tree.
            int index = m_poleSkupinTab.IndexOf(skupina);
            ArrayList pozice = m_uzel.Strom.VratPoziciUzluVeStromuPodleID(m_uzel);

            if ((novyNazev != skupina.Nazev) && (ValidovatNazevSkupiny(novyNazev, chyby) == false))
                return false;

            foreach (Strom strom in m_uzel.Strom.NajdiPoleStromuZeStejnehoSouboru(m_uzel.Strom, true))
            {
                Uzel uzelPomocny = strom.VratUzelNaPozici(pozice);
                SkupinaTabulek uprSkupina = (SkupinaTabulek) uzelPomocny.Tabulky.m_poleSkupinTab[index];
                uprSkupina.Komentar = novyKomentar;
                if (novyNazev != uprSkupina.Nazev)
                {// overit validitu zadaneho jmena a v pripade, ze je v poradku prejmenovat

                    // upravit nazev a a vzorec parametru
                    ParametrReseniSkupinyTab pr = (ParametrReseniSkupinyTab)uprSkupina.ObjektVsechSkupin.Uzel.Parametry.VratitParametr(uprSkupina.NazevParametruSkupiny);
                    // The parameter keeps the "T_" prefix so that it matches the check in
                    // ValidovatNazevSkupiny.
                    strom.VypocetParametru.PrejmenovatParametr(pr, "T_" + novyNazev);// zmenit 
                    uprSkupina.Nazev = novyNazev;
                    // For example, renaming to "TAB2" gives the formula "Řešení skupiny tabulek
                    // TAB2".
                    pr.Vzorec = "Řešení skupiny tabulek " + uprSkupina.Nazev;
                }
            }

             m_uzel.Strom.StromEditovanOdPoslednihoUlozeni = true;

            return true;
        }

        /// <summary>
        /// Posune skupinu tabulek v poli o jednu dolu nebo nahoru
        /// </summary>
        /// <param name="skupina">Objekt posouvane skupiny tabulek</param>
        /// <param name="bSmerDolu">Zda skupina se ma posunou dolu nebo nahoru</param>
        public void PosunoutSkupinu(SkupinaTabulek skupina, bool bSmerDolu)
        {
            // There is no bounds check. Moving down needs index ≤ Count-2 and moving up needs
            // index ≥ 1, otherwise Insert throws. For example, moving A down in [A,B,C] gives
            // [B,C] after RemoveAt(0) and [B,A,C] after Insert(1).
            int index = m_poleSkupinTab.IndexOf(skupina);
            ArrayList pozice = m_uzel.Strom.VratPoziciUzluVeStromuPodleID(m_uzel);
            // Only the group lists are reordered. Parameter lists keep their order.
            foreach (Strom strom in m_uzel.Strom.NajdiPoleStromuZeStejnehoSouboru(m_uzel.Strom, true))
            {
                Uzel uzelPomocny = strom.VratUzelNaPozici(pozice);
                if (bSmerDolu)
                {
                    SkupinaTabulek sk = (SkupinaTabulek)uzelPomocny.Tabulky.m_poleSkupinTab[index];
                    uzelPomocny.Tabulky.m_poleSkupinTab.RemoveAt(index);
                    uzelPomocny.Tabulky.m_poleSkupinTab.Insert(index + 1, sk);
                }
                else
                {
                    SkupinaTabulek sk = (SkupinaTabulek)uzelPomocny.Tabulky.m_poleSkupinTab[index];
                    uzelPomocny.Tabulky.m_poleSkupinTab.RemoveAt(index);
                    uzelPomocny.Tabulky.m_poleSkupinTab.Insert(index - 1, sk);
                }
            }
        }

        /// <summary>
        /// Zda lze smazat referenci na skupinu skupiny
        /// </summary>
        /// <param name="skupina">Skupina pro test mazani</param>
        /// <returns>true, pokud skupinu lze smazat, false jinak</returns>
        public bool LzeSkupinuSmazat(SkupinaTabulek skupina)
        {
            Parametr param = m_uzel.Parametry.VratitParametr(skupina.NazevParametruSkupiny);
            // A group can be deleted only while nothing references its solving parameter.
            return param.PocetReferenci == 0;
        }

        
        /// <summary>
        /// Vrati objekt skupin tabulek
        /// </summary>
        public ArrayList Skupiny
        {
            // Returns the live list, not a copy. Changes made through it affect only this node,
            // not the related trees.
            get { return m_poleSkupinTab; }
        }

        /// <summary>
        /// Vrati vlastnika objektu Tabulky.
        /// </summary>
        public Uzel Uzel
        {
            get { return m_uzel; }
        }

        /// <summary>
        /// Vrati info o objektu Tabulky v podobe strings pro ulozeni do souboru
        /// </summary>
        public string VratInfoProUlozeni() 
        {
            StringBuilder odpovedi = new StringBuilder();

            // Group blocks sit between the two encrypted markers in list order, each followed by
            // CRLF. An empty list writes only the two marker lines.
            odpovedi.Append(Sifrovani.ZasifrujRetezec(UKLADANI_TABULKY_START)); 
            odpovedi.Append("\r\n");
            foreach (SkupinaTabulek p in m_poleSkupinTab)
            {
                odpovedi.Append(p.VratInfoProUlozeni());
                odpovedi.Append("\r\n");
            }
            odpovedi.Append(Sifrovani.ZasifrujRetezec(UKLADANI_TABULKY_KONEC));
            odpovedi.Append("\r\n");

            return odpovedi.ToString();
        }

        /// <summary>
        /// Nacte skupiny tabulek z radek souboru
        /// </summary>
        public void NacistInfoZeSouboru(System.Collections.ArrayList poleRadek, Uzel uzel, Chyby chyby)
        {
            System.Collections.ArrayList radkyNactenehoBloku = new System.Collections.ArrayList();
            bool zapisujeSe = false;

            // pomocny seznam pro zapis skupin tabulek, pokud se je podari spravne naplnit daty
            SortedDictionary<int, SkupinaTabulek> poleSkupinTab = new SortedDictionary<int, SkupinaTabulek>();

            foreach (string radek in poleRadek)
            {
                // A new start marker discards any unfinished block. Lines outside a block are
                // ignored.
                if (radek == "[SKUPINATAB]")
                {// vynuluj pole
                    radkyNactenehoBloku.Clear();
                    zapisujeSe = true;
                }
                else if (radek == "[KONEC_SKUPINATAB]" )
                {// nasel konec vsupniho bloku

                    zapisujeSe = false;

                    // zde nacist z radkyNactenehoBloku 1 skupinu tabulky
                    SkupinaTabulek novaSkupina = new SkupinaTabulek(uzel.Tabulky);// prazdny objekt slouzici k pozdejsi naplneni nactenym daty
                    int poziceSkupiny = novaSkupina.NacistInfoZeSouboru(radkyNactenehoBloku, uzel, chyby);
                    radkyNactenehoBloku.Clear(); //   nastaveni zpet na prazdno
                    if (novaSkupina.Nazev == null)
                    {// jiste pojstka
                        chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1, "U jedné načítaných skupin tabulek nebyl nalezen název.", MistoAplikace.eKonfVypoctyTabulky, uzel, TypChyby.eChyba));
                        continue;
                    }
                    m_poleSkupinTab.Add(novaSkupina);
                    // Add throws ArgumentException if two groups report the same position.
                    poleSkupinTab.Add(poziceSkupiny, novaSkupina);
                }
                else if (zapisujeSe )
                {
                    radkyNactenehoBloku.Add(radek);
                }
            }

            // Keys come in ascending order, so each insert lands at its stored index. For example,
            // positions 0 and 3 insert at 0 first, then at 3, and both end up at their stored
            // index.
            foreach (int skupinaTabPozice in poleSkupinTab.Keys)
            {
                // A negative position or one beyond the current count appends the parameter at the
                // end instead.
                if ((skupinaTabPozice < 0) || (skupinaTabPozice > m_uzel.Parametry.Parametry.Count))
                {
                    ParametrReseniSkupinyTab prst = new ParametrReseniSkupinyTab(poleSkupinTab[skupinaTabPozice]);
                    m_uzel.Parametry.Parametry.Add(prst);// pojstka, pokud se to nezvladne
                }
                else
                    m_uzel.Parametry.Parametry.Insert(skupinaTabPozice, new ParametrReseniSkupinyTab(poleSkupinTab[skupinaTabPozice]));
            }
        }
    }
}
