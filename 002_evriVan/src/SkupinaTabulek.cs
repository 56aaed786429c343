/*
 * Keeps named groups of tables and keeps matching groups in step across every tree that comes from
 * the same file. Each table has a library path, a comment and a validity condition `Parametr`.
 * Public edits (create, delete, edit, move) find this group's index in its owning `Tabulky`, find
 * the node's position in its tree, and then repeat the change on the node at that position and the
 * group at that index in each related tree. This only works if those trees keep groups and tables
 * in the same order. After a change that affects results, most edits flag the group's parameter as
 * uncomputed and start a new recalculation on the main tree. Groups and tables are saved as
 * per-line encrypted text between start and end markers, and are rebuilt from line lists by
 * `NacistInfoZeSouboru`.
 */
using System;
using System.Collections.Generic;
using System.Text;
using vklSEOvladac;
using System.Collections;
using Microsoft.Office.Interop.Excel;
using vklExterniFunkce;
using System.Windows.Forms;

namespace evriVan
    {
    #region skupina tabulek
    public class SkupinaTabulek
        {
        //Name[TAB]Komentar
        public const string UKLADANI_SKUPINA_START = "[SKUPINATAB]";
        public const string UKLADANI_SKUPINA_KONEC = "[KONEC_SKUPINATAB]";
        /// <summary>
        /// Group name; the group's result parameter on the node is named "T_" plus this value (see
        /// `NazevParametruSkupiny`), so renaming also means renaming that parameter.
        /// </summary>
        string m_nazev;
        
        string m_komentar;
        /// <summary>
        /// Owning `Tabulky`, which gives access to the node, its tree and this group's index among
        /// its siblings; every mirrored operation starts from it.
        /// </summary>
        private Tabulky m_objektVsechSkupin;
        /// <summary>
        /// Ordered `TabulkaVeSkupine` entries; a table's position is how its counterpart is found
        /// in other trees, and it also sets the order in which tables are saved.
        /// </summary>
        ArrayList m_poleTabulek = new ArrayList();
        /// <summary>
        /// Konstruktor pro načítání info ze souboru
        /// </summary>
        /// <param name="objektVsechSkupin"></param>
        public SkupinaTabulek(Tabulky objektVsechSkupin)
            {
            // Name and comment stay null until `NacistInfoZeSouboru` fills them; `Tabulky` drops a
            // loaded group whose name is still null.
            m_objektVsechSkupin = objektVsechSkupin;
            }
        /// <summary>
        /// Konstrukotr pro tvorbu nové skupiny
        /// </summary>
        public SkupinaTabulek(Tabulky objektVsechSkupin, string nazev, string komentar)
            {
            m_objektVsechSkupin = objektVsechSkupin;
            m_nazev = nazev;
            m_komentar = komentar;
            }


        /// <summary>
        /// Konstruktor kopírování
        /// </summary>
        /// <param name="objektVsechSkupin"></param>
        /// <param name="kopie"></param>
        public SkupinaTabulek(Tabulky objektVsechSkupin,SkupinaTabulek kopie)
            {
            m_objektVsechSkupin = objektVsechSkupin;
            m_nazev = kopie.Nazev;
            m_komentar = kopie.Komentar;
            // Each table is copied with `TabulkaVeSkupine`'s copy constructor, which builds a new
            // condition `Parametr`, so the copy's conditions are separate objects from the
            // original's.
            foreach (TabulkaVeSkupine b in kopie.m_poleTabulek)
                {
                m_poleTabulek.Add(new TabulkaVeSkupine(b));
                }
            }

        /// <summary>
        /// Metoda pro přidání tabulky do vsech skupin se stejnym nazvem
        /// </summary>
        /// <param name="cestaKTabulceVKnihovne"></param>
        /// <param name="podminkaPlatnosti"></param>
        /// <param name="komentar"></param>
        /// <param name="chyby"></param>
        public bool VytvoritTabulku(string cestaKTabulceVKnihovne, Parametr podminkaPlatnosti,string komentar, Chyby chyby)
            {
            // The group index taken here is reused unchanged in every related tree.
            int indexSkupiny = m_objektVsechSkupin.Skupiny.IndexOf(this);
            // Path of this node inside its tree; `VratUzelNaPozici` uses it to reach the matching
            // node in each related tree.
            ArrayList poziceTohotoUzluVRodicvskem = m_objektVsechSkupin.Uzel.Strom.VratPoziciUzluVeStromuPodleID(m_objektVsechSkupin.Uzel);
            foreach (Strom druhyStrom in m_objektVsechSkupin.Uzel.Strom.NajdiPoleStromuZeStejnehoSouboru(m_objektVsechSkupin.Uzel.Strom, true))
                {
                SkupinaTabulek skupinaTabulek;
                Uzel uzel = druhyStrom.VratUzelNaPozici(poziceTohotoUzluVRodicvskem);
                skupinaTabulek = (SkupinaTabulek)uzel.Tabulky.Skupiny[indexSkupiny];
                // Each tree gets its own `new Parametr(...)` copy of the condition, because
                // `VytvoritTab` registers that object with that tree's own calculation.
                if (!skupinaTabulek.VytvoritTab(cestaKTabulceVKnihovne,new Parametr(podminkaPlatnosti),komentar)) return false; 
                }
            //vyvolat preepocty parametru
            m_objektVsechSkupin.Uzel.Strom.NajdiHlavniStrom().VypocetParametru.ZahajitNovyPrepocetNaZakladeZmenyPar(new Dictionary<string, Prirazeni>(), null, null, chyby, null);
            return true;
            }
        /// <summary>
        /// Appends the table at the end of the list and registers its condition object with the
        /// calculation of this group's own tree; `VytvoritTabulku` calls it once per related tree,
        /// and the recalculation is started only there.
        /// </summary>
        private bool VytvoritTab(string cestaKTabulceVKnihovne, Parametr podminkaPlatnosti,string komentar)
            {
            //vytvoreni tabulky
            m_poleTabulek.Add(new TabulkaVeSkupine(cestaKTabulceVKnihovne, podminkaPlatnosti, komentar));

            //zaradit jeji podminku platnosti do vypoctu v aktualnim stromu (ten co je spravcem vypoctu)
            m_objektVsechSkupin.Uzel.Strom.VypocetParametru.ZaraditNovyParametrDoVypoctu(podminkaPlatnosti);

            //akce bude provedena i v dalsich stromech v kopii, ktera je obsazena v metode VytvoritTabulku

            return true;
            }


        /// <summary>
        /// Vymazani tabulky ze vsech skupin se stejnym nazvem 
        /// </summary>
        /// <param name="tab"></param>
        /// <param name="chyby"></param>
        /// <param name="bVcKopii"></param>
        public void SmazatTabulku(TabulkaVeSkupine tab, Chyby chyby, bool bVcKopii)
            {
            // Both indexes are read before anything is removed; the same `indexTabulky` is then
            // used to pick the counterpart table in each copy.
            int indexSkupiny = m_objektVsechSkupin.Skupiny.IndexOf(this);
            int indexTabulky = m_poleTabulek.IndexOf(tab);
            // After removal, the group's parameter is flagged uncomputed and the tree is marked
            // edited, so that results and the save state follow the change.
            SmazatTabulku(indexTabulky);

            //nastaveni aktualniho stromu do editovaneho stavu
            m_objektVsechSkupin.Uzel.Parametry.VratitParametr(NazevParametruSkupiny).Nespocten = true;
            m_objektVsechSkupin.Uzel.Strom.StromEditovanOdPoslednihoUlozeni = true;

            // Copies are processed by calling this method with `bVcKopii` false. They therefore
            // only delete locally and do not fan out again, and the recalculation below runs once,
            // from the top-level call.
            if (!bVcKopii) return;//vcetne kopii udelat stejnou uzaver tabulek
            ArrayList poziceTohotkoUzluVRodicovskemStromu = m_objektVsechSkupin.Uzel.Strom.VratPoziciUzluVeStromuPodleID(m_objektVsechSkupin.Uzel);
            // Passes false as the second argument, where the other mirrored methods pass true.
            foreach (Strom druhyStrom in m_objektVsechSkupin.Uzel.Strom.NajdiPoleStromuZeStejnehoSouboru(m_objektVsechSkupin.Uzel.Strom, false))
                {
                SkupinaTabulek skupTab;
                TabulkaVeSkupine tabulkaVeSkupine;
                Uzel uzel = druhyStrom.VratUzelNaPozici(poziceTohotkoUzluVRodicovskemStromu);
                skupTab = (SkupinaTabulek)uzel.Tabulky.Skupiny[indexSkupiny];
                // The copy's table is taken by position, not by reference, because `tab` belongs
                // only to this group.
                tabulkaVeSkupine = (TabulkaVeSkupine)skupTab.m_poleTabulek[indexTabulky];
                skupTab.SmazatTabulku(tabulkaVeSkupine, chyby, false);
                }
            //vyvolat preepocty parametru
            m_objektVsechSkupin.Uzel.Strom.NajdiHlavniStrom().VypocetParametru.ZahajitNovyPrepocetNaZakladeZmenyPar(new Dictionary<string, Prirazeni>(), null, null, chyby, null);
            }

        /// <summary>
        /// Vymazani tabulky na danem indexu v teto skupine
        /// </summary>
        /// <param name="indexTabulky"></param>
        private void SmazatTabulku(int indexTabulky)
            {
            //vymazani zaznamu z instanci vseh skupin v aktualnim stromu
            TabulkaVeSkupine tabulka = m_poleTabulek[indexTabulky] as TabulkaVeSkupine;
            // If `tab` was not in the list, `IndexOf` returned -1 and the indexer above throws
            // `ArgumentOutOfRangeException` before anything is removed.
            m_poleTabulek.RemoveAt(indexTabulky);
            //smazani ze spravce existence parametru
            m_objektVsechSkupin.Uzel.Strom.VypocetParametru.VymazatZaznamExistenceParametru(tabulka.PodminkaPlatnosti);

            //akce bude provedena i v dalsich stromech v kopii, ktera je obsazena v metode SmazatTabulku
            }

        /// <summary>
        /// Uprava tabulky ve vsech skupinach se stejnym nazvem
        /// </summary>
        /// <param name="tab"></param>
        /// <param name="novaCestaKTabulceVKnihovne"></param>
        /// <param name="novyVzorecPodminka"></param>
        /// <param name="novyKomentar"></param>
        /// <param name="chyby"></param>
        public bool UpravitTabulku(TabulkaVeSkupine tab, string novaCestaKTabulceVKnihovne, string novyVzorecPodminka, string novyKomentar, Chyby chyby)
            {
            int indexSkupiny = m_objektVsechSkupin.Skupiny.IndexOf(this);
            int indexTabulky = m_poleTabulek.IndexOf(tab);

            ArrayList poziceTohotkoUzluVRodicovskemStromu = m_objektVsechSkupin.Uzel.Strom.VratPoziciUzluVeStromuPodleID(m_objektVsechSkupin.Uzel);
            ArrayList poleStromu = m_objektVsechSkupin.Uzel.Strom.NajdiPoleStromuZeStejnehoSouboru(m_objektVsechSkupin.Uzel.Strom, true);

            // Both flags are computed against this tree's table before any tree is changed; `!=`
            // on strings compares their text.
            bool bCestaZmenena = novaCestaKTabulceVKnihovne != tab.CestaKTabulceVKnihovne;
            bool bPodminkaZmenena = novyVzorecPodminka != tab.PodminkaPlatnosti.Vzorec;
            // Only a changed condition formula needs checking. A copy of the condition with the
            // new formula is validated against the group's parameter without being registered. If
            // validation fails, the errors are exported with this node and the method returns
            // false before any tree is touched.
            if (bPodminkaZmenena)
                {
                Parametr parametr = m_objektVsechSkupin.Uzel.Parametry.VratitParametr(NazevParametruSkupiny);
                Parametr novyParametr = new Parametr(tab.PodminkaPlatnosti);
                novyParametr.Vzorec = novyVzorecPodminka;
                //kontrola jestli timto zmenim podminky nedochazi ke ztrate urcenýho poctu skupin
                ChybyBlok chybyBlok = new ChybyBlok();
                if (!m_objektVsechSkupin.Uzel.Strom.VypocetParametru.ValidovatNezarazenyParametr(m_objektVsechSkupin.Uzel, parametr, novyParametr, chybyBlok))
                    { chybyBlok.ExportovatChyby(chyby,new ChybaParametrUzel(RezimVystupu.eRezim1,"",TypChyby.eChyba,novyParametr,this.m_objektVsechSkupin.Uzel)); return false;}
                }

            // Changes are applied tree by tree; a false from `UpravitTab` stops the loop and skips
            // the recalculation.
            foreach (Strom druhyStrom in poleStromu)
                {
                SkupinaTabulek skupinaTab;
                Uzel uzel = druhyStrom.VratUzelNaPozici(poziceTohotkoUzluVRodicovskemStromu);
                skupinaTab = (SkupinaTabulek)uzel.Tabulky.Skupiny[indexSkupiny];
                if (!skupinaTab.UpravitTab(indexTabulky, novaCestaKTabulceVKnihovne, novyKomentar, novyVzorecPodminka, chyby)) return false;
                }

            //vyvolat preepocty parametru
            if (bPodminkaZmenena || bCestaZmenena)
                {
                // A change to the comment alone starts no recalculation; a changed path or
                // condition does.
                m_objektVsechSkupin.Uzel.Strom.NajdiHlavniStrom().VypocetParametru.ZahajitNovyPrepocetNaZakladeZmenyPar(new Dictionary<string, Prirazeni>(), null, null, chyby, null);
                }

            return true;

            }
        /// <summary>
        /// Always overwrites the comment. A new path, or a condition formula updated in place
        /// through `AktualizovatPouzeJedenZarazenyParametr` on this tree's condition object, flags
        /// the group's parameter as uncomputed. The tree is marked edited even when nothing
        /// differed. Returns true.
        /// </summary>
        private bool UpravitTab(int indexTag, string novaCestaKTabulceVKnihovne, string novyKomentar,string novyVzorecPodminka, Chyby chyby)
            {
            TabulkaVeSkupine tabEdited = (TabulkaVeSkupine)m_poleTabulek[indexTag];
            tabEdited.Komentar = novyKomentar;
            if (tabEdited.CestaKTabulceVKnihovne != novaCestaKTabulceVKnihovne)
                {
                tabEdited.CestaKTabulceVKnihovne = novaCestaKTabulceVKnihovne;
                //kvuli preepoctu formatu, pro moznost dopocitani 
                m_objektVsechSkupin.Uzel.Parametry.VratitParametr(NazevParametruSkupiny).Nespocten = true;
                }
            //podminka platnosti udelana 
            if (tabEdited.PodminkaPlatnosti.Vzorec != novyVzorecPodminka)
                {
                 m_objektVsechSkupin.Uzel.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(tabEdited.PodminkaPlatnosti,novyVzorecPodminka, chyby);
                 //kvuli preepoctu formatu, pro moznost dopocitani 
                 m_objektVsechSkupin.Uzel.Parametry.VratitParametr(NazevParametruSkupiny).Nespocten = true;
                }
            //nastaveni aktualniho stromu do editovaneho stavu
            m_objektVsechSkupin.Uzel.Strom.StromEditovanOdPoslednihoUlozeni = true;
            return true;
            }
        /// <summary>
        /// Metoda pro editaci tabulky (volana z mainform)
        /// </summary>
        /// <param name="tab"></param>
        /// <param name="chyby"></param>
        public void ZmenaObsahuTabulky(TabulkaVeSkupine tab, Chyby chyby)
            {
            // Leaves the table list as it is. Flags the group's parameter as uncomputed on the
            // matching node of every related tree, marks this tree edited, then starts a full
            // recalculation.
            int indexSkupinyTab = m_objektVsechSkupin.Skupiny.IndexOf(this);
            ArrayList poziceTohotoUzluVRodicvskem = m_objektVsechSkupin.Uzel.Strom.VratPoziciUzluVeStromuPodleID(m_objektVsechSkupin.Uzel);
            ArrayList poleStromu = m_objektVsechSkupin.Uzel.Strom.NajdiPoleStromuZeStejnehoSouboru(m_objektVsechSkupin.Uzel.Strom, true);
            foreach (Strom druhyStrom in poleStromu)
                {
                // `uzel.Tabulky.Uzel` is the node that owns that tree's groups, which is `uzel`
                // itself.
                Uzel uzel = druhyStrom.VratUzelNaPozici(poziceTohotoUzluVRodicvskem);
                //kvuli preepoctu formatu, pro moznost dopocitani 
                 uzel.Tabulky.Uzel.Parametry.VratitParametr(NazevParametruSkupiny).Nespocten = true;
                }
            //nastaveni aktualniho stromu do editovaneho stavu
            m_objektVsechSkupin.Uzel.Strom.StromEditovanOdPoslednihoUlozeni = true;
            //komplet update fromatovani
            m_objektVsechSkupin.Uzel.Strom.NajdiHlavniStrom().VypocetParametru.ZahajitNovyPrepocetNaZakladeZmenyPar(new Dictionary<string, Prirazeni>(), null, null, chyby, null);
            }

        /// <summary>
        /// Metoda pro přesunutí tabulky
        /// </summary>
        /// <param name="tab"></param>
        /// <param name="bSmerDolu"></param>
        public void PosunoutTabulku(TabulkaVeSkupine tab, bool bSmerDolu)
            {
            // Swaps the table with its neighbour in each related tree by removing and reinserting
            // it. Example: list [A,B,C], move B down: index 1 is removed giving [A,C], then B is
            // inserted at 2 giving [A,C,B].
            int indexSkupinyParametru = m_objektVsechSkupin.Skupiny.IndexOf(this);
            int indexRadku = m_poleTabulek.IndexOf(tab);
            ArrayList poziceTohotoUzluVRodicvskem = m_objektVsechSkupin.Uzel.Strom.VratPoziciUzluVeStromuPodleID(m_objektVsechSkupin.Uzel);
            ArrayList poleStromu = m_objektVsechSkupin.Uzel.Strom.NajdiPoleStromuZeStejnehoSouboru(m_objektVsechSkupin.Uzel.Strom, true);
            foreach (Strom druhyStrom in poleStromu)
                {
                SkupinaTabulek skupinaTab;
                Uzel uzel = druhyStrom.VratUzelNaPozici(poziceTohotoUzluVRodicvskem);
                skupinaTab =(SkupinaTabulek) uzel.Tabulky.Skupiny[indexSkupinyParametru];
                if (bSmerDolu)
                    {
                    TabulkaVeSkupine parametr = (TabulkaVeSkupine)skupinaTab.m_poleTabulek[indexRadku];
                    skupinaTab.m_poleTabulek.RemoveAt(indexRadku);
                    skupinaTab.m_poleTabulek.Insert(indexRadku + 1, parametr);
                    }
                else
                    {
                    TabulkaVeSkupine parametr = (TabulkaVeSkupine)skupinaTab.m_poleTabulek[indexRadku];
                    skupinaTab.m_poleTabulek.RemoveAt(indexRadku);
                    skupinaTab.m_poleTabulek.Insert(indexRadku - 1, parametr);
                    }
                }
            }
        /// <summary>
        /// metoda vraci tabulku, jejiz podminka je splnena
        /// </summary>
        /// <returns></returns>
        public TabulkaVeSkupine VratPlatnouTabulku()
            {
            // Returns the single table whose condition evaluates true. If none does, or if two or
            // more do, it returns null. Example: conditions true, false, true give null at the
            // second true.
            TabulkaVeSkupine platna = null;
            foreach (TabulkaVeSkupine tab in m_poleTabulek)
                {
                if (tab.PodminkaPlatnosti.HodnotaJakoBoolean())
                    {
                    if (platna != null) return null;
                    platna = tab;
                    }
                }
            return platna;
            }




        /// <summary>
        /// Each line is encrypted on its own and ended with CRLF. Each table's block comes back
        /// already encrypted line by line and gets one more CRLF, which leaves an empty line after
        /// it.
        /// </summary>
        public string VratInfoProUlozeni()
            {
            StringBuilder data = new StringBuilder();
            data.Append(Sifrovani.ZasifrujRetezec(UKLADANI_SKUPINA_START) + "\r\n");
            data.Append(Sifrovani.ZasifrujRetezec("NAZEV" + "\t" + m_nazev) + "\r\n");
            data.Append(Sifrovani.ZasifrujRetezec("KOMENTAR" + "\t" + m_komentar) + "\r\n");
            //poradi skupin parametru na uzlu vztazeno k predchazejicimu parametru
            int porSkupinyParam = m_objektVsechSkupin.Uzel.Parametry.VratitIndexParametru(this.NazevParametruSkupiny);
            data.Append(Sifrovani.ZasifrujRetezec("PORADI_SKUPINA_PARAM" + "\t" + porSkupinyParam) + "\r\n");
            foreach (TabulkaVeSkupine tab in m_poleTabulek)
                {
                data.Append(tab.VratInfoProUlozeni() + "\r\n");
                }

            data.Append(Sifrovani.ZasifrujRetezec(UKLADANI_SKUPINA_KONEC) + "\r\n");
            return data.ToString();
            }


        /// <summary>
        /// Metoda pro nacitani info ze souboru.Vraci index ve skupine,ktery byl ulozen - ten se pouze kontroluje v nasledujicim nacitani a do skupiny se nezadava
        /// </summary>
        /// <param name="poleRadek"></param>
        /// <returns></returns>
        public int NacistInfoZeSouboru(ArrayList poleRadek, Uzel uzel, Chyby chyby)
            {
            // Expects readable lines, since it compares them against the plain markers and keys.
            // Lines between table markers are collected and turned into a table. The table check
            // comes before the key checks, so a table's own KOMENTAR line never overwrites the
            // group comment. Returns the saved parameter position, or 0 if none was read.
            ArrayList blokTabulky = new ArrayList();
            bool bTab = false;
            int porSkupinyParam = 0;
            foreach (string item in poleRadek)
                {

                if (item == TabulkaVeSkupine.UKLADANI_TAB_START)
                    {
                    // Clearing on every start marker discards the lines of an earlier table block
                    // that had no end marker.
                    blokTabulky.Clear();
                    bTab = true;
                    continue;
                    }
                if (item == TabulkaVeSkupine.UKLADANI_TAB_KONEC)
                    {
                    bTab = false;
                    //zpracovat blok parametru
                    TabulkaVeSkupine novaTab = TabulkaVeSkupine.VytvoritTabulkuVeSkupineZeSouboru(blokTabulky);
                    // A table block without CESTA_TAB gives null and is dropped without an error.
                    if (novaTab != null) m_poleTabulek.Add(novaTab);
                    continue;
                    }
                if (bTab)
                    {
                    blokTabulky.Add(item);
                    continue;
                    }

                // A key's value is taken only when the line splits into exactly two parts on tab,
                // and it is trimmed.
                string[] poleCastiRadku = item.Split(new string[] { "\t" }, StringSplitOptions.None);
                if (item.StartsWith("NAZEV"))
                    {
                    if (poleCastiRadku.Length == 2)
                        {
                        m_nazev = poleCastiRadku[1].Trim();
                        }
                    }
                else if (item.StartsWith("KOMENTAR"))
                    {
                    if (poleCastiRadku.Length == 2)
                        {
                        m_komentar = poleCastiRadku[1].Trim();
                        }
                    }
                else if (item.StartsWith("PORADI_SKUPINA_PARAM"))
                    {
                    if (poleCastiRadku.Length == 2)
                        {
                        porSkupinyParam = Global.ToInt(poleCastiRadku[1].Trim());
                        }
                    }
                }
            return porSkupinyParam;
            }


        #region gettery a settery
        public Tabulky ObjektVsechSkupin
            {
            get
                {
                return m_objektVsechSkupin;
                }            
            }
        public string Nazev
            {
            get
                {
                return m_nazev;
                }
            set
                {
                m_nazev = value;
                }
            }
        /// <summary>
        /// For example, name "ZAKLAD" gives "T_ZAKLAD"; `Tabulky` uses the same prefix when
        /// checking that names are unique.
        /// </summary>
        public string NazevParametruSkupiny 
            {
            get 
                {
                return "T_" + m_nazev;
                }
            }
        public string Komentar
            {
            get
                {
                return m_komentar;
                }
            set
                {
                m_komentar = value;
                }
            }
        /// <summary>
        /// Returns the live list itself, so changes made by callers (for example the removals in
        /// `Tabulky.OdstranitSkupinu`) act on this group.
        /// </summary>
        public ArrayList Tabulky
            {
            get
                {
                return m_poleTabulek;
                }
            }
        #endregion
        }
    #endregion
    #region tabulka
    /// <summary>
    /// One table entry in a group: a library path, a comment and the condition `Parametr` that
    /// decides whether the table applies.
    /// </summary>
    public class TabulkaVeSkupine
        {
        #region promenne
        public const string UKLADANI_TAB_START = "[TABULKA]";
        public const string UKLADANI_TAB_KONEC = "[KONEC_TABULKA]";
        string m_komentar;
        string m_cestaKTabulceVKnihovne;
        /// <summary>
        /// Has no setter; a formula change is made in place through the tree's calculation (see
        /// `UpravitTab`).
        /// </summary>
        Parametr m_podminka;
        #endregion
        #region konstruktory
        public TabulkaVeSkupine(string cestaKTabulceVKnihovne, Parametr podminka, string komentar)
            {
            m_podminka = podminka;
            m_cestaKTabulceVKnihovne = cestaKTabulceVKnihovne;
            m_komentar = komentar;
            }
        /// <summary>
        /// Only the condition is rebuilt as a new `Parametr`; the path and comment strings are
        /// shared, which is harmless because strings cannot change.
        /// </summary>
        public TabulkaVeSkupine(TabulkaVeSkupine kopie)
            {
            m_podminka = new Parametr(kopie.m_podminka);
            m_cestaKTabulceVKnihovne = kopie.m_cestaKTabulceVKnihovne;
            m_komentar = kopie.m_komentar;
            }
        #endregion
        #region gettery settery
        public string Komentar
            {
            get
                {
                return m_komentar;
                }
            set
                {
                m_komentar = value;
                }
            }
        public string CestaKTabulceVKnihovne
            {
            get
                {
                return m_cestaKTabulceVKnihovne;
                
                }
            set
                {
                m_cestaKTabulceVKnihovne = value;
                }
            }
        public Parametr PodminkaPlatnosti
            {
            get
                {
                return m_podminka;
                }
            }
        #endregion

        #region metody
        /// <summary>
        /// Writes four keyed lines between the table markers, each encrypted on its own; the
        /// condition is stored only as its formula text.
        /// </summary>
        public string VratInfoProUlozeni()
            {
            StringBuilder data = new StringBuilder();
            data.Append(Sifrovani.ZasifrujRetezec(UKLADANI_TAB_START) + "\r\n");
            data.Append(Sifrovani.ZasifrujRetezec("CESTA_TAB" + "\t" + m_cestaKTabulceVKnihovne) + "\r\n");
            data.Append(Sifrovani.ZasifrujRetezec("KOMENTAR" + "\t" + m_komentar) + "\r\n");
            data.Append(Sifrovani.ZasifrujRetezec("PODMINKA_PLATNOSTI" + "\t" + m_podminka.Vzorec) + "\r\n");
            data.Append(Sifrovani.ZasifrujRetezec(UKLADANI_TAB_KONEC) + "\r\n");
            return data.ToString();
            }

        /// <summary>
        /// Lines that do not split into exactly two tab-separated parts are skipped, and a repeated
        /// key overwrites the earlier value. A missing comment becomes "" and a missing condition
        /// becomes "true". Without a path the method returns null.
        /// </summary>
        public static TabulkaVeSkupine VytvoritTabulkuVeSkupineZeSouboru(ArrayList poleRadek)
            {
            string komentar = "";
            string podminkaPlatnosti = "true";
            string cestaTabulky = null;
            foreach (string item in poleRadek)
                {
                string[] poleCastiRadku = item.Split(new string[] { "\t" }, StringSplitOptions.None);
                if (poleCastiRadku.Length != 2) continue;
                string nazevParametru = poleCastiRadku[0].Trim();
                if (nazevParametru == "CESTA_TAB") cestaTabulky = poleCastiRadku[1].Trim();
                if (nazevParametru == "KOMENTAR") komentar = poleCastiRadku[1].Trim();
                if (nazevParametru == "PODMINKA_PLATNOSTI") podminkaPlatnosti = poleCastiRadku[1].Trim();
                }
            if (cestaTabulky == null) return null;
            return new TabulkaVeSkupine(cestaTabulky, new Parametr(TypParametru.eParametr, "", podminkaPlatnosti, "", false),komentar);
            }
        #endregion
        }
    #endregion
    }
