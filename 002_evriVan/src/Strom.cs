/*
 * Keeps one tree of nodes (Uzel) that is read from and written to a line-based file, where every
 * line passes through Sifrovani, and links trees into a project: a connection node (ePropojeni)
 * holds an attached tree in PripojenyStrom, and the owning tree lists that tree in m_stromy. The
 * main tree is the one with no connection node, and NajdiHlavniStrom reaches it by climbing
 * PropojovaciUzel. The same file can be attached in several places as separate copies, so edits
 * such as insert, delete or change can be replayed in every copy by a path of child indices from
 * the root. On top of this sit checks and output generation over valid parts, searches, export and
 * import of constants, and a separate reader and writer for the schema file format.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Interop.Excel;
using System.IO;
using Excel = Microsoft.Office.Interop.Excel;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using vklSEOvladac;
using System.Web;
using ZedGraph;
using System.Linq;

namespace evriVan
{
    /// <summary>
    /// Instances come from the static factories (NovyStrom, NactiStromZeSouboru,
    /// NactiStromZeSouboruSchemaVCD) or from the internal copy constructor, because the other
    /// constructors are private and leave m_koren unset.
    /// </summary>
    public class Strom
    {
        /// <summary>
        /// Section markers for the standard file. They are written encrypted, like every other
        /// line, and the loader compares them with the decrypted text, so each marker must stand
        /// alone on its own line.
        /// </summary>
        private const string m_uklKapStrom = "[STROM]";
        private const string m_uklKapKonecStrom = "[KONEC_STROM]";
        /// <summary>
        /// One UZEL block is written for every node, in the same pre-order as UlozPodrobnostiUzlu
        /// walks the tree. The loader keys each block by its line that starts with "ID" and a tab.
        /// </summary>
        private const string m_uklPodrobnostiUzel = "[UZEL]";
        private const string m_uklPodrobnostiUzelKonec = "[KONEC_UZEL]";
        private const string m_uklKapZaklInfo = "[ZAKLADNI_INFO]";
        private const string m_uklKapZaklInfoKonec = "[KONEC_ZAKLADNI_INFO]";
        /// <summary>
        /// Used as the line break in every file this class writes. It is also public, so other
        /// classes can produce lines in the same form.
        /// </summary>
        public const string END_LINE = "\r\n";
        public const string TAB = "\t";

        /// <summary>
        /// Directory part of the path and file part of the path. For a main tree, "C:\p\main.x"
        /// gives "C:\p\" and "main.x". For an attached tree, absCesta is the main tree's directory
        /// and the name is relative to it, so "C:\p\sub\a.x" gives "sub\a.x". CelaCesta joins the
        /// two parts back together.
        /// </summary>
        private string m_absCesta = "";
        private string m_jmenoSouboru = "";
        /// <summary>
        /// Root node of this tree. It always gets ID 0 and is named after the file when a factory
        /// creates it.
        /// </summary>
        private Uzel m_koren;
        /// <summary>
        /// Null for the main tree. Otherwise it is the connection node in the parent tree that
        /// holds this instance. NajdiHlavniStrom and StromMuzeBytPripojen climb the project through
        /// this field.
        /// </summary>
        private Uzel m_propojovaciUzel;
        /// <summary>
        /// Trees attached through connection nodes of this tree, one entry per instance. Many
        /// methods recurse through this list instead of through the nodes.
        /// </summary>
        private ArrayList m_stromy = new ArrayList();

        private CADTyp m_CADTyp;
        private bool m_bCADvc2DVykresu;

        private bool m_bSchema;

        private evriVanView m_cadView;
        /// <summary>
        /// Highest number used so far in default names such as "Nová sestava N", one counter per
        /// node type. The public getters return the value plus one as the next number to offer.
        /// </summary>
        private int m_cisloDalsiNoveSestavy;
        private int m_cisloDalsihoNovyDil;
        private int m_cisloDalsiNovyVypocet;
        private int m_cisloDalsiNovePropojeni;
        /// <summary>
        /// Set by every editing method and by the bCADvc2DVykresu setter. It is cleared only after
        /// a successful save, and NajdiNeulozeneStromy reads it.
        /// </summary>
        private bool m_bStromEditovanOdPoslednihoUlozeni;

        /// <summary>
        /// Parameter solving for this tree. The standard constructor builds it with a back
        /// reference to this instance after the path fields are set.
        /// </summary>
        private VypocetParametruStromu m_vypocetParametru;
        private UnikatniCislaStrom m_unikatniCisla;
        private ExterniVypocty m_externiVypocty;        

        /// <summary>
        /// Layers of a schema. Only the schema loader, the schema writer and the schema part of
        /// HledatText use them.
        /// </summary>
        private HladinyVCD m_hladinyVCD;

        /// <summary>
        /// Both path parts keep their case for file access; JeStromZeStejnehoSouboru and the
        /// CelaCesta comparisons lower-case them. The root is not created here; every factory assigns
        /// m_koren right after construction.
        /// </summary>
        private Strom(
            string absCesta, 
            string jmenoSouboru, 
            Uzel propojovaciUzel, 
            evriVanView cadView, 
            CADTyp cadTyp, 
            bool CADvc2DVykresu) 
        {
            // The constructor stores only the paths, owner, view and CAD settings. Every factory
            // assigns the root right after the constructor returns.
            m_absCesta = absCesta;
            m_jmenoSouboru = jmenoSouboru;

            m_propojovaciUzel = propojovaciUzel;
            m_cadView = cadView;
            m_CADTyp = cadTyp;
            m_bCADvc2DVykresu = CADvc2DVykresu;

            // The helper objects get this instance, so they must be built before any code asks for
            // VypocetParametru or UnikatniCisla.
            m_vypocetParametru = new VypocetParametruStromu(this);
            m_unikatniCisla = new UnikatniCislaStrom(this);
            m_externiVypocty = new ExterniVypocty(this);

            m_hladinyVCD = new HladinyVCD();
        }

        /// <summary>
        /// This constructor does not set m_CADTyp or m_bCADvc2DVykresu, so they keep their default
        /// values until NactiZakladniInfo reads them from the file.
        /// </summary>
        private Strom(string absCesta, string jmenoSouboru, Uzel propojovaciUzel, evriVanView cadView)
        {
            m_absCesta = absCesta;
            m_jmenoSouboru = jmenoSouboru;

            m_propojovaciUzel = propojovaciUzel;
            m_cadView = cadView;

            m_vypocetParametru = new VypocetParametruStromu(this);
            m_unikatniCisla = new UnikatniCislaStrom(this);
            m_externiVypocty = new ExterniVypocty(this);

            m_hladinyVCD = new HladinyVCD();
        }

        // Kopírující konstruktor. Načítá data z předlohy
        // strom (předlohaStrom) a napojuje jej na uzel (napojovaciBod). Nežádoucí stromy z předlohy
        // se neohlížejí (tj. strom se "odřízne" v uzlu propojeni).
        internal Strom(Strom kopie, Uzel projovaciUzel)
        {
            m_vypocetParametru = new VypocetParametruStromu(this); // musí být jako první, protože vyuziva tuhle promennou

            // The copy shares the template's path and file name. JeStromZeStejnehoSouboru
            // therefore treats it as another instance of the same file, which is what makes
            // replicated edits reach it.
            m_absCesta = kopie.m_absCesta;
            m_jmenoSouboru = kopie.m_jmenoSouboru;

            // The copy is hung on the given connection node, not on the template's node, so
            // NajdiHlavniStrom from the copy climbs through the new owner.
            m_propojovaciUzel = projovaciUzel;
            m_stromy.Clear();

            // The root is copied from the template's root with no parent and this instance as the
            // owner, so the copied nodes belong to the new tree.
            m_koren = new Uzel(kopie.m_koren, null, this);
            // The name counters are copied, so new default names in the copy continue the
            // template's numbering.
            m_cisloDalsiNoveSestavy = kopie.m_cisloDalsiNoveSestavy;
            m_cisloDalsihoNovyDil = kopie.m_cisloDalsihoNovyDil;
            m_cisloDalsiNovyVypocet = kopie.m_cisloDalsiNovyVypocet;
            m_cisloDalsiNovePropojeni = kopie.m_cisloDalsiNovePropojeni;

            m_cadView = kopie.m_cadView;
            m_CADTyp = kopie.m_CADTyp;
            m_bCADvc2DVykresu = kopie.m_bCADvc2DVykresu;

            // The helpers are built again now that the root exists. The solve queue is then built
            // against the copied parameters, and any errors go to a throwaway Chyby, so they are
            // not reported.
            m_vypocetParametru = new VypocetParametruStromu(this);
            m_unikatniCisla = new UnikatniCislaStrom(this);
            m_externiVypocty = new ExterniVypocty(this);
            m_vypocetParametru.SestavitFrontuReseni(new Chyby());

            m_hladinyVCD = new HladinyVCD();
        }

        // staticke metody slouzici spis jako konstruktor
        // ============================================================
        internal static Strom NovyStrom(string celeJmenoSouboru, Uzel propojovaciUzel, evriVanView cadView, CADTyp cadTyp, bool CADvc2DVykresu)
        {
            // When a connection node is given, the path is made relative to the parent tree's
            // directory. In that case celeJmenoSouboru must begin with that directory for the
            // Substring to give a valid relative name.
            string absCesta;
            string jmenoSouboru;
            if (propojovaciUzel == null) {
                absCesta = Global.ZiskatAdresarSLomitkemNaKonci(celeJmenoSouboru);
                jmenoSouboru = System.IO.Path.GetFileName(celeJmenoSouboru);
            } else {
                absCesta = propojovaciUzel.Strom.m_absCesta;
                jmenoSouboru = celeJmenoSouboru.Substring(absCesta.Length);
            }

            // The tree is built without an owner, and the owner is set afterwards, as the comment
            // below explains.
            Strom novyStrom = new Strom(absCesta, jmenoSouboru, null, cadView, cadTyp, CADvc2DVykresu);
            // The root gets ID 0 and is named after the file name.
            novyStrom.m_koren = new Uzel(0, TypUzlu.eKoren, novyStrom.m_jmenoSouboru, null, novyStrom);

            novyStrom.m_propojovaciUzel = propojovaciUzel; // jinak konstruktor hleda nadrazeny strom a vola Zaradit

            // The new, nearly empty tree is written to disk at once so that the file exists. Its
            // errors go to a throwaway Chyby, and the return value is not checked.
            novyStrom.UlozStromDoSouboru(false, new Chyby());
            novyStrom.m_vypocetParametru.SestavitFrontuReseni(new Chyby());
            return novyStrom;
        }

        /// <summary>
        /// Returns null on every failure, with the reason written to chyby. With a connection node,
        /// it may return a copy of an instance of the same file that is already in the project
        /// instead of reading the file.
        /// </summary>
        internal static Strom NactiStromZeSouboru(string celeJmenoSouboru, Uzel propojovaciUzel, evriVanView cadView, Chyby chyby)
        {            
            string absCesta = "";
            string jmenoSouboru = "";
            if (propojovaciUzel == null)
            {
                absCesta = Global.ZiskatAdresarSLomitkemNaKonci(celeJmenoSouboru);
                jmenoSouboru = System.IO.Path.GetFileName(celeJmenoSouboru);
            }
            else
            {
                Strom nadrazenyStrom = propojovaciUzel.Strom;
                // An attached file must sit in the main tree's directory or below it. The prefix
                // test ignores case, so "C:\P\sub\a.x" passes under "c:\p\".
                if (!celeJmenoSouboru.ToLower().StartsWith(nadrazenyStrom.m_absCesta.ToLower()))
                {
                    chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1,
                        "Soubor neleží ve stejném (nebo podřízeném) adresáři jako hlavní struktura.", 
                        MistoAplikace.eStrom, nadrazenyStrom, TypChyby.eChyba));
                    return null;
                }

                absCesta = nadrazenyStrom.m_absCesta;
                jmenoSouboru = celeJmenoSouboru.Substring(absCesta.Length);

                // A temporary tree with the relative name is built only so that instances of the
                // same file in the whole project can be found, starting from the main tree.
                ArrayList stromStejnehoSouboru = nadrazenyStrom.NajdiPoleStromuZeStejnehoSouboru(
                    new Strom(absCesta, jmenoSouboru, null, cadView), 
                    false);
                if (stromStejnehoSouboru.Count > 0)
                {
                    // strok je stejny jako neki drivejsi ze striktury, je treba nacist jenom pripojeni

                    if (nadrazenyStrom.m_CADTyp != ((Strom)stromStejnehoSouboru[0]).m_CADTyp)
                    {
                        chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1, 
                            "Strukturu '" + ((Strom)stromStejnehoSouboru[0]).CelaCesta + 
                            "' nelze vložit do vybrané struktury, protože nemá nastaven stejný typ CAD.", 
                            MistoAplikace.eStrom, nadrazenyStrom, TypChyby.eChyba));
                        return null;
                    }
                    if (!StromMuzeBytPripojen(nadrazenyStrom, (Strom)stromStejnehoSouboru[0]))
                    {
                        chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1, 
                            "Strukturu '" + ((Strom)stromStejnehoSouboru[0]).CelaCesta + 
                            "' nelze vložit do vybrané struktury, protože je tato struktura nebo její podřízená struktura použita v nadřazené úrovni.", 
                            MistoAplikace.eStrom, nadrazenyStrom, TypChyby.eChyba));
                        return null;
                    }

                    // The copy constructor attaches the copy to propojovaciUzel and builds its
                    // solve queue.
                    return new Strom((Strom)stromStejnehoSouboru[0], propojovaciUzel);
                }
            }
                        
            Strom nacitanyStrom = new Strom(absCesta, jmenoSouboru, propojovaciUzel, cadView);
            nacitanyStrom.m_koren = new Uzel(0, TypUzlu.eKoren, nacitanyStrom.m_jmenoSouboru, null, nacitanyStrom);

            ArrayList seznamRadkuZeSouboru = new ArrayList();

            // Files are read and written as UTF-16 (Encoding.Unicode) throughout this class, so
            // reader and writer must keep the same encoding.
            Encoding enc = Encoding.Unicode;

            try
            {
                using (StreamReader srSoubor = new StreamReader(celeJmenoSouboru, enc))
                {
                    string radekZeSouboru;
                    while ((radekZeSouboru = srSoubor.ReadLine()) != null)
                    {
                        // Each line is decrypted on its own. Lines for which RozsifrujRetezec
                        // returns null are dropped before any parsing.
                        string radekBezSifry = Sifrovani.RozsifrujRetezec(radekZeSouboru);
                        if (radekBezSifry != null)
                        {
                            seznamRadkuZeSouboru.Add(radekBezSifry);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure to open or read the file ends the load with no tree returned.
                chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim1,
                    "Nepodařilo se načíst strukturu ze souboru '" + celeJmenoSouboru + "'. " + e.Message,                    
                    MistoAplikace.eStrom, TypChyby.eChyba));
                return null;
            }

            // zpracovani zaznamu ze souboru
            // ----------------------------------------------------------------

            bool bRadkujStrom = false;
            // The flags form a small state machine. Each start marker turns on one flag and clears
            // the others, each end marker clears all of them, and other lines go to the list of
            // the section that is open.
            bool bRadkujZapUzel = false;
            bool bRadkujZaklInfo = false;
            bool bRadkujExtVypocty = false;

            // nacitanyUzel and predchoziHladina hold the last node read and its depth. The
            // hierarchy is rebuilt from the depth number on each tree line.
            Uzel nacitanyUzel = null; // na predchozi radce
            int predchoziHladina = 0; // na predchozi radce
            // Maps a node ID to the list of lines in that node's UZEL block. The blocks are
            // matched to nodes only after the whole tree is built.
            Hashtable mapaPodrobnostiUzlu = new Hashtable();

            ArrayList podrobnostiUzlu = new ArrayList();
            ArrayList zakladniInfoArray = new ArrayList();
            ArrayList poleRadekExtVypocty = new ArrayList();

            for (int i = 0; i < seznamRadkuZeSouboru.Count; i++)
            {
                string radekZeSouboru = (string)seznamRadkuZeSouboru[i];
                if (radekZeSouboru == m_uklKapStrom)
                {
                    bRadkujStrom = true;
                    bRadkujZapUzel = false;
                    bRadkujZaklInfo = false;
                    bRadkujExtVypocty = false;
                }
                else if (radekZeSouboru == m_uklKapKonecStrom)
                {
                    bRadkujStrom = false;
                    bRadkujZapUzel = false;
                    bRadkujZaklInfo = false;
                    bRadkujExtVypocty = false;
                }
                else if (radekZeSouboru == m_uklPodrobnostiUzel)
                {
                    // A fresh list for each block, so each map entry keeps only its own lines.
                    podrobnostiUzlu = new ArrayList();
                    bRadkujStrom = false;
                    bRadkujZapUzel = true;
                    bRadkujZaklInfo = false;
                    bRadkujExtVypocty = false;
                }
                else if (radekZeSouboru == m_uklPodrobnostiUzelKonec)
                {
                    // The block is stored under the number on its first line that starts with "ID"
                    // and a tab. If the line does not split into exactly two fields, or the ID is
                    // already in the map, the block is not stored, so the first block with a given
                    // ID wins.
                    foreach (string s in podrobnostiUzlu)
                    {
                        if (s.StartsWith("ID" + TAB))
                        {
                            string[] arParametery = s.Split(new string[] { TAB }, StringSplitOptions.None);

                            if (arParametery.Length != 2)
                            {
                                break;
                            }

                            int idUzlu = Global.ToInt(arParametery[1]);
                            if (mapaPodrobnostiUzlu.ContainsKey(idUzlu))
                            {
                                break;
                            }

                            mapaPodrobnostiUzlu.Add(idUzlu, podrobnostiUzlu);
                            break;
                        }                        
                    }
                    bRadkujStrom = false;
                    bRadkujZapUzel = false;
                    bRadkujZaklInfo = false;
                    bRadkujExtVypocty = false;
                }
                else if (radekZeSouboru == m_uklKapZaklInfo)
                {
                    bRadkujStrom = false;
                    bRadkujZapUzel = false;
                    bRadkujZaklInfo = true;
                    bRadkujExtVypocty = false;
                }
                else if (radekZeSouboru == m_uklKapZaklInfoKonec)
                {
                    bRadkujStrom = false;
                    bRadkujZapUzel = false;
                    bRadkujZaklInfo = false;
                    bRadkujExtVypocty = false;
                }
                else if (radekZeSouboru == "[EXTERNIVYPOCTY]")
                {
                    bRadkujStrom = false;
                    bRadkujZapUzel = false;
                    bRadkujZaklInfo = false;
                    bRadkujExtVypocty = true;
                }
                else if (radekZeSouboru == "[KONEC_EXTERNIVYPOCTY]")
                {
                    bRadkujStrom = false;
                    bRadkujZapUzel = false;
                    bRadkujZaklInfo = false;
                    bRadkujExtVypocty = false;
                }
                else
                {
                    // zaznam ve stromu - do parametru se nacita parametr v nich
                    if (bRadkujStrom)
                    {
                        // A tree line is split on tabs, and field 2 is the depth. A line with
                        // fewer than three fields makes the break leave the whole for loop, so no
                        // later line of the file is read, whatever section it belongs to.
                        string[] arParametery = radekZeSouboru.Split(new string[] { TAB }, StringSplitOptions.None);
                        if (arParametery.Length < 3)
                        {
                            break;
                        }
                        int hladinaNacUzlu = Global.ToInt(arParametery[2]);
                        // Depth may rise by at most one per line. A line at depth 3 right after
                        // depth 1 stops the parse in the same way.
                        if (hladinaNacUzlu > predchoziHladina + 1)
                        {
                            break;
                        }
                        // test jestli uzel je na stejne hladine nacitanyUzel jo jeho rodic
                        while (nacitanyUzel != null && hladinaNacUzlu <= predchoziHladina)
                        {
                            nacitanyUzel = nacitanyUzel.Parent; // soucasna hadina uzlu >= hladiny jeho rodice
                            predchoziHladina = predchoziHladina - 1;
                        }
                        // Only the first tree line reaches here with no current node. It fills the
                        // existing root, and predchoziHladina stays 0, which matches the root's
                        // depth.
                        if (nacitanyUzel == null)
                        {
                            nacitanyUzel = nacitanyStrom.m_koren;
                            nacitanyUzel.NacitaniZaznamRadkuKoren(arParametery);
                        }
                        else
                        {
                            // NacitaniZaznamRadku is called on the node that becomes the parent,
                            // and it returns the new node. A null result stops the parse.
                            nacitanyUzel = nacitanyUzel.NacitaniZaznamRadku(arParametery);
                            predchoziHladina = hladinaNacUzlu;
                            if (nacitanyUzel == null)
                            {
                                break;
                            }
                        }
                    }

                    // The three flags are tested one after another, but at most one of them is set
                    // at a time, so each line lands in a single list.
                    if (bRadkujZapUzel)
                    {
                        podrobnostiUzlu.Add(radekZeSouboru);
                    }

                    if (bRadkujZaklInfo)
                    {
                        zakladniInfoArray.Add(radekZeSouboru);
                    }

                    if (bRadkujExtVypocty)
                    {
                        poleRadekExtVypocty.Add(radekZeSouboru);
                    }
                }
            }

            // Reads the CAD type and the 2D drawing flag into the tree, and returns the ID stored
            // in the file for the check below.
            nacitanyStrom.NactiZakladniInfo(zakladniInfoArray, out string IDFirmySoubor, chyby);                

            // podrobnosti uzlu
            NactiPodrobnostiUzlu(nacitanyStrom.Koren, mapaPodrobnostiUzlu, cadView.TypyVlastnosti, chyby);

            // A file with an empty ID is accepted. Otherwise its ID must equal the current saving
            // ID, ignoring case, unless the current saving ID is the one literal that skips the
            // check.
            if ((IDFirmySoubor != "" && IDFirmySoubor.ToLower() != evriVanView.IDFirmaUkladani.ToLower())
                && evriVanView.IDFirmaUkladani != "SYLAVIO")
            {
                chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim1,
                    "Načítaný soubor '" + celeJmenoSouboru + "' není kompatibilní s aktuální verzí programu.",
                    MistoAplikace.eStrom, TypChyby.eChyba));
                return null;
            }

            // The CAD type can be compared only after NactiZakladniInfo has read it, which is why
            // this check comes after parsing.
            if (propojovaciUzel != null && propojovaciUzel.Strom.m_CADTyp != nacitanyStrom.m_CADTyp)
            {
                chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1,
                    "Strukturu '" + nacitanyStrom.CelaCesta + "' nelze vložit do vybrané struktury, protože nemá nastaven stejný typ CAD.",
                    MistoAplikace.eStrom, propojovaciUzel.Strom, TypChyby.eChyba));
                return null;
            }

            // The solve queue is built after the details are loaded, so it includes the parameters
            // that came from the UZEL blocks.
            nacitanyStrom.m_vypocetParametru.SestavitFrontuReseni(chyby);

            if (evriVanView.DostupnostExterniVypocty)
            {
                // The external calculation lines are always collected, but they are applied only
                // when the feature is available.
                nacitanyStrom.m_externiVypocty.NacistInfoZeSouboru(poleRadekExtVypocty, chyby);
            }

            return nacitanyStrom;
        }

        /// <summary>
        /// Aktualizuje vsechny stromy pripojene do uvedeneho uzlu z projektoveho souboru.
        /// V uvedenem uzlu (uzelPropojeniVychozi) zmeni pripojeny strom.
        /// </summary>        
        public bool AktualizovatPropojeni(Uzel uzelPropojeniVychozi, Chyby chyby, 
            out ArrayList poleEditPropojovacichUzluVProjektu)
        {
            // The file is reloaded as a standalone tree with no connection node. Then every
            // connection node in the project that points at the same path gets either this new
            // instance or a copy of it. Returns false only when the load fails.
            poleEditPropojovacichUzluVProjektu = new ArrayList();
            Strom stromZeSouboru = NactiStromZeSouboru(uzelPropojeniVychozi.CestaStromVPripojen, null, this.m_cadView, chyby);
            if (stromZeSouboru == null) return false;

            // najdu uzly propojení + jejich stromy ve stejném souboru jako je projektový strom
            ArrayList polePropojeni = new ArrayList();
            Strom hlavniStrom = NajdiHlavniStrom();
            // All connection nodes of the whole project are collected, including those inside
            // attached trees and those with nothing attached.
            NajdiHlavniStrom().NajitPropojovaciUzlyVeStromu(hlavniStrom.Koren, false, true, ref polePropojeni);
            foreach (Uzel uzelPropojeni in polePropojeni)
            {
                // Nodes are matched by exact string equality of the stored path, so a path that
                // differs only in case is not updated.
                if (uzelPropojeni.CestaStromVPripojen != uzelPropojeniVychozi.CestaStromVPripojen) continue;
                poleEditPropojovacichUzluVProjektu.Add(uzelPropojeni);
                if (uzelPropojeni.PripojenyStrom != null)
                {
                    // je zde připojený projektový strom
                    uzelPropojeni.Strom.Stromy.Remove(uzelPropojeni.PripojenyStrom); // projektový strom se vypojí
                    uzelPropojeni.PripojenyStrom = null;
                }
                // napojí se strom či jeho kopie
                if (uzelPropojeni == uzelPropojeniVychozi)
                {
                    stromZeSouboru.PropojovaciUzel = uzelPropojeni;
                    uzelPropojeni.PripojenyStrom = stromZeSouboru;
                }
                else
                {
                    Strom stromKopie = new Strom(stromZeSouboru, uzelPropojeni);
                    uzelPropojeni.PripojenyStrom = stromKopie;
                }
                // The new instance is registered in the owning tree's list. Without this,
                // recursions that go through Stromy (saving, searching, unsaved checks) would not
                // see it.
                uzelPropojeni.Strom.Stromy.Add(uzelPropojeni.PripojenyStrom);                
            }
            m_cadView.Aktualizovat(chyby, false);
            return true;
        }

        /// <summary>
        /// Two rules decide whether a tree may be attached. Its directory must contain the parent's
        /// directory as a substring, ignoring case. And no tree in its attached subtree, compared
        /// by full path, may equal the parent or any tree above it.
        /// </summary>
        private static bool StromMuzeBytPripojen(Strom nadrazenStrom, Strom pripojovanyStrom)
        {
            string adrPripojStromu = Path.GetDirectoryName(pripojovanyStrom.CelaCesta).ToLower();
            string adrNadrStromu = Path.GetDirectoryName(nadrazenStrom.CelaCesta).ToLower();
            if (!adrPripojStromu.Contains(adrNadrStromu))
            {
                return false;
            }

            Hashtable mapaNalezenychStromu = new Hashtable();
            NajdiVsechnyStromy(pripojovanyStrom, ref mapaNalezenychStromu);
            // For each distinct file under the candidate, the loop climbs from the parent through
            // PropojovaciUzel up to the main tree. If main.x holds b.x, attaching a.x into b.x
            // fails when a.x itself, or any file attached inside a.x, is main.x or b.x.
            foreach (Strom s1 in mapaNalezenychStromu.Values)
            {
                Strom nadrazenyStrom = nadrazenStrom;
                while (true)
                {
                    if (nadrazenyStrom.CelaCesta.ToLower() == s1.CelaCesta.ToLower())
                    {
                        return false;
                    }
                    if (nadrazenyStrom.PropojovaciUzel == null)
                    {
                        break;
                    }
                    else
                    {
                        nadrazenyStrom = nadrazenyStrom.PropojovaciUzel.Strom;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Collects the project's trees below strom, keyed by CelaCesta, keeping the first instance
        /// of each path. It still recurses into every instance's attached trees. Key comparison
        /// follows the Hashtable passed in, which is case-sensitive unless the caller gives a
        /// comparer.
        /// </summary>
        private static void NajdiVsechnyStromy(Strom strom, ref Hashtable mapaNalezenychStromu)
        {
            if (!mapaNalezenychStromu.ContainsKey(strom.CelaCesta))
            {
                mapaNalezenychStromu.Add(strom.CelaCesta, strom);
            }
            foreach (object o in strom.Stromy)
            {
                NajdiVsechnyStromy((Strom)o, ref mapaNalezenychStromu);
            }
        }

        /// <summary>
        /// Details are matched by node ID, and each map entry is removed once used, so a second
        /// node with the same ID gets no details. Blocks whose ID matches no node are ignored. Each
        /// loaded node also updates the name counters.
        /// </summary>
        private static void NactiPodrobnostiUzlu(Uzel uzel, Hashtable mapaPodrobnostiUzlu, SeznamTypuVlastnosti seznamTypuVlastnosti, Chyby chyby)
        {
            if (mapaPodrobnostiUzlu.ContainsKey(uzel.IDuzlu))
            {
                uzel.NacitaniPodrobnosti((ArrayList)mapaPodrobnostiUzlu[uzel.IDuzlu], seznamTypuVlastnosti, chyby);
                ProvestAktualizaciCiselniku(uzel);
                mapaPodrobnostiUzlu.Remove(uzel.IDuzlu);
            }
            foreach (object o in uzel.Nodes)
            {
                NactiPodrobnostiUzlu((Uzel)o, mapaPodrobnostiUzlu, seznamTypuVlastnosti, chyby);
            }
        }

        /// <summary>
        /// Each line holds a name, a tab and a value. Names other than CAD_TYP, CAD_Vc_2DVYKRESU
        /// and ID are ignored, and IDFirmySoubor stays empty when no ID line exists.
        /// </summary>
        private void NactiZakladniInfo(ArrayList poleRadek, out string IDFirmySoubor, Chyby chyby)
        {
            // naplní instanci načatými daty
            IDFirmySoubor = "";
            foreach (string radka in poleRadek)
            {
                string[] poleParam = radka.Split(new string[] { Strom.TAB }, StringSplitOptions.None);
                string nazev = poleParam[0].Trim();
                string hodnota = poleParam[1].Trim();

                if (nazev == "CAD_TYP")
                {
                    // A CAD type name that is not defined in the enum leaves m_CADTyp unchanged
                    // and reports the problem instead of failing the load.
                    if (Enum.IsDefined(typeof(CADTyp), hodnota))
                    {
                        m_CADTyp = (CADTyp)Enum.Parse(typeof(CADTyp), hodnota);
                    }
                    else
                    {
                        chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim2,
                            "Zvolen defaultní typ CADu. Uložený typ nebyl identifikován.",
                            MistoAplikace.eStrom, this, TypChyby.eChyba));
                    }
                }
                else if (nazev == "CAD_Vc_2DVYKRESU")
                {
                    // Only the value "1" turns the flag on. Any other value turns it off.
                    m_bCADvc2DVykresu = (hodnota == "1");
                }
                else if (nazev == "ID")
                {
                    IDFirmySoubor = hodnota;
                }
            }
        }

        /// <summary>
        /// Saves the attached trees first when asked to. Their results are not added to the return
        /// value, which covers only this tree's file.
        /// </summary>
        internal bool UlozStromDoSouboru(bool bVsechnyPodrizene, Chyby chyby)
        {
            if (bVsechnyPodrizene)
            {
                for (int i = 0; i < m_stromy.Count; i++)
                {
                    ((Strom)m_stromy[i]).UlozStromDoSouboru(bVsechnyPodrizene, chyby);
                }
            }

            string radek;
            string endLine = END_LINE;

            StringBuilder sb = new StringBuilder();
            // File layout: a ZAKLADNI_INFO block (ID, CAD_TYP, CAD_Vc_2DVYKRESU), a STROM block
            // with one line per node, the external calculation text, and then one UZEL block per
            // node. The loader reads the sections by their markers.
            sb.Append(Sifrovani.ZasifrujRetezec(m_uklKapZaklInfo) + endLine);
            radek = Sifrovani.ZasifrujRetezec(string.Concat("ID", TAB, evriVanView.IDFirmaUkladani));
            sb.Append(radek + END_LINE);

            radek = Sifrovani.ZasifrujRetezec(string.Concat("CAD_TYP", TAB, m_CADTyp.ToString()));
            sb.Append(radek + END_LINE);

            radek = Sifrovani.ZasifrujRetezec(string.Concat("CAD_Vc_2DVYKRESU", TAB, (m_bCADvc2DVykresu ? "1" : "0")));
            sb.Append(radek + END_LINE);

            sb.Append(Sifrovani.ZasifrujRetezec(m_uklKapZaklInfoKonec) + endLine);
            sb.Append(Sifrovani.ZasifrujRetezec(m_uklKapStrom) + endLine);

            ArrayList poleRadku = new ArrayList();
            // Node lines come from the root starting at depth 0 and are appended as they are
            // returned. The loader rebuilds the hierarchy from their depth field.
            m_koren.VratPoleRadkuProUlozeniDoSouboruVoddileSTROM(ref poleRadku, 0);
            for (int i = 0; i < poleRadku.Count; i++)
            {
                radek = (string)poleRadku[i];
                sb.Append(radek + endLine);
            }

            sb.Append(Sifrovani.ZasifrujRetezec(m_uklKapKonecStrom) + endLine);
            // The external calculation text is written whether or not the feature is available, so
            // a file saved without the feature still carries that data.
            sb.Append(m_externiVypocty.VratInfoProUlozeni());
            UlozPodrobnostiUzlu(m_koren, ref sb);
            try
            {
                Encoding enc = Encoding.Unicode;

                // The file is overwritten, not appended. The edited flag is cleared only after the
                // write succeeds, so a failed save leaves the tree marked unsaved.
                using (StreamWriter sr = new StreamWriter(m_absCesta + m_jmenoSouboru, false, enc))
                {
                    sr.Write(sb.ToString());
                    sr.Close();
                }
            }
            catch (Exception e)
            {
                chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1,
                    "Nepodařilo se uložit strukturu '" + NazevStromu(false) + "' do souboru: " + e.Message,
                    MistoAplikace.eStrom, this, TypChyby.eChyba));
                return false;
            }
            m_bStromEditovanOdPoslednihoUlozeni = false;
            return true;
        }

        /// <summary>
        /// Writes this node's UZEL block and then its children's blocks, recursively. Whatever
        /// UkladaniPodrobnostiUzlu returns must contain the ID line, or the loader cannot match the
        /// block to its node.
        /// </summary>
        private void UlozPodrobnostiUzlu(Uzel uzel, ref StringBuilder sb)
        {
            sb.Append(Sifrovani.ZasifrujRetezec(
                m_uklPodrobnostiUzel) + END_LINE);
            sb.Append(uzel.UkladaniPodrobnostiUzlu());
            sb.Append(Sifrovani.ZasifrujRetezec(
                m_uklPodrobnostiUzelKonec) + END_LINE);

            foreach (Uzel podrUzel in uzel.Nodes)
            {
                UlozPodrobnostiUzlu(podrUzel, ref sb);
            }
        }

        /// <summary>
        /// Creates and places a node of the given type and returns it. With replication on, the
        /// same insertion is repeated in every other instance of this file, and for parts and
        /// assemblies the default properties are added here and a full recalculation is started.
        /// </summary>
        public Uzel NovyUzel(
            Uzel uzelVychozi, 
            DruhVlozeniUzlu druhVlozeni, 
            TypUzlu typUzlu, 
            string nazev, 
            ArrayList polePresunovanychPotomku, 
            bool bVlozitDoVsechStromuZeStejnehoSouboru, 
            ref ArrayList poleStromuZeStejnehoSouboru,
            Chyby chyby)
        {
            // ziskani indexu vychoziho uzlu v kazdem vkladanem (+ tomto) stromu v 
            // soucasnem projektu (pokud vkladam do vsech stromu ze stejneho souboru jako tento)
            ArrayList pozicVychoziho = null;
            // Positions are taken as index paths before anything changes, because the insertion
            // shifts sibling indices. They are later used to find the same nodes in the other
            // instances.
            ArrayList pozicPresunovanych = null;
            if (bVlozitDoVsechStromuZeStejnehoSouboru)
            {
                pozicVychoziho = uzelVychozi.Strom.VratPoziciUzluVeStromuPodleID(uzelVychozi);
                if (polePresunovanychPotomku != null)
                {
                    pozicPresunovanych = new ArrayList();
                    foreach (Uzel uzel in polePresunovanychPotomku)
                    {
                        pozicPresunovanych.Add(uzelVychozi.Strom.VratPoziciUzluVeStromuPodleID(uzel));
                    }
                }
            }

            // vytvoreni uzlu                         
            int noveID = VratIDProDalsiNovyUzel();
            // The new ID is the highest ID in this tree plus one. IDs 0, 3 and 7 give 8.
            string DXFdokID = "";

            Parametr DXFformatPar = null;
            Parametr obalkaX1Par = null;
            Parametr obalkaY1Par = null;
            Parametr obalkaX2Par = null;
            Parametr obalkaY2Par = null;

            // The DXF format and the envelope parameters exist only when those features are
            // available. Otherwise null is passed to the constructor, and the later steps that
            // enqueue them are skipped under the same conditions.
            if(evriVanView.DostupnostDXFDokumenty)
            {
                DXFdokID = "DXF_" + noveID.ToString();
                DXFformatPar = new Parametr(TypParametru.eVlastnost, "", "\"A4\"", "", false, false);

                if (evriVanView.DostupnostSchemata) 
                {
                    obalkaX1Par = new Parametr(TypParametru.eVlastnost, "", "0", "", false, false);
                    obalkaY1Par = new Parametr(TypParametru.eVlastnost, "", "0", "", false, false);
                    obalkaX2Par = new Parametr(TypParametru.eVlastnost, "", "0", "", false, false);
                    obalkaY2Par = new Parametr(TypParametru.eVlastnost, "", "0", "", false, false);
                }
            }

            // The validity condition gets a name that is not yet used in this tree, derived from
            // the new ID, and is registered before the node is built.
            Uzel novyUzel = new Uzel(
                noveID, 
                typUzlu, 
                nazev, 
                uzelVychozi, 
                this, 
                VratPodminkuPlatnostiProNovyUzel(noveID.ToString()), 
                DXFdokID,
                DXFformatPar, 
                obalkaX1Par, 
                obalkaY1Par, 
                obalkaX2Par, 
                obalkaY2Par, 
                0, 
                0, 
                1, 
                0, 
                0);

            if (evriVanView.DostupnostDatabaseCisel)
            {
                m_unikatniCisla.NastavitDefaultniVlastnostiUnikatnihoCisla(novyUzel);
            }

            // pocitadlo ciselniku                        
            if (typUzlu == TypUzlu.eSestava)
            {
                m_cisloDalsiNoveSestavy++;
            }
            else if (typUzlu == TypUzlu.eDil)
            {
                m_cisloDalsihoNovyDil++;
            }
            else if (typUzlu == TypUzlu.eVypocetni)
            {
                m_cisloDalsiNovyVypocet++;
            }

            // umisteni uzlu
            if (druhVlozeni == DruhVlozeniUzlu.eDovnitr)
            {
                // eDovnitr appends the new node as the last child of the start node.
                uzelVychozi.Nodes.Add(novyUzel);
            }
            else if (druhVlozeni == DruhVlozeniUzlu.ePred || druhVlozeni == DruhVlozeniUzlu.eZa)
            {
                // ePred and eZa place the node next to the start node, so the start node must have
                // a parent. With siblings [A,B,C] and start node B at index 1, ePred gives
                // [A,N,B,C] and eZa gives [A,B,N,C].
                Uzel nadrazenyUzel = uzelVychozi.Parent;
                novyUzel.Parent = nadrazenyUzel;

                int indexUzluDoNovehoProPotomky = -1;
                for (int i = 0; i < nadrazenyUzel.Nodes.Count; ++i)
                {
                    if ((Uzel)nadrazenyUzel.Nodes[i] == uzelVychozi)
                    {
                        indexUzluDoNovehoProPotomky = i;
                        break;
                    }
                }

                if (druhVlozeni == DruhVlozeniUzlu.ePred)
                {
                    nadrazenyUzel.Nodes.Insert(indexUzluDoNovehoProPotomky, novyUzel);
                }
                else
                {
                    nadrazenyUzel.Nodes.Insert(indexUzluDoNovehoProPotomky + 1, novyUzel);
                }                
            }
            else if (druhVlozeni == DruhVlozeniUzlu.eMezi)
            {
                // eMezi moves the listed children, which must be children of the start node's
                // parent, under the new node. The new node takes the first moved child's old slot.
                // From [A,B,C,D] moving B and C: B is removed and N is put at index 1, giving
                // [A,N,C,D]; then C is found at index 2 and removed, giving [A,N(B,C),D].
                Uzel nadrazenyUzel = uzelVychozi.Parent;
                novyUzel.Parent = nadrazenyUzel;

                bool bPrvniPrepis = true;
                foreach (Uzel prstom in polePresunovanychPotomku)
                {
                    // najiti indexu preuvanych
                    int indexPredchozi = -1;
                    // The index is looked up before Parent is reassigned, because the lookup goes
                    // through prstom.Parent.
                    for (int i = 0; i < prstom.Parent.Nodes.Count; ++i)
                    {
                        if ((Uzel)prstom.Parent.Nodes[i] == prstom)
                        {
                            indexPredchozi = i;
                            break;
                        }
                    }

                    // preznaceni
                    prstom.Parent = novyUzel;
                    nadrazenyUzel.Nodes.RemoveAt(indexPredchozi);
                    if (bPrvniPrepis)
                    {
                        nadrazenyUzel.Nodes.Insert(indexPredchozi, novyUzel);
                        bPrvniPrepis = false;
                    }
                    novyUzel.Nodes.Add(prstom);                    
                }
            }

            // pridani podm. platnosti do prepoctu
            m_vypocetParametru.ZaraditNovyParametrDoVypoctu(novyUzel.PodminkaPlatnosti, true);

            if (evriVanView.DostupnostDatabaseCisel)
            {
                // pridani parametru pro unikatni cislovani do prepoctu            
                if (typUzlu == TypUzlu.eSestava || typUzlu == TypUzlu.eDil)
                {
                    // The five unique-number properties are enqueued only for parts and
                    // assemblies, matching where NajdiNazvyPouzitychDB and
                    // NajitVsechnyVlastnostiTypu look for them.
                    m_vypocetParametru.ZaraditNovyParametrDoVypoctu(novyUzel.UC_VlastnostPozice, true);
                    m_vypocetParametru.ZaraditNovyParametrDoVypoctu(novyUzel.UC_VlastnostMnozstvi, true);
                    m_vypocetParametru.ZaraditNovyParametrDoVypoctu(novyUzel.UC_VlastnostMnozstviMernaJedn, true);
                    m_vypocetParametru.ZaraditNovyParametrDoVypoctu(novyUzel.UC_VlastnostCisloModel, true);
                    m_vypocetParametru.ZaraditNovyParametrDoVypoctu(novyUzel.UC_VlastnostCisloVykres, true);
                }
            }

            // A new assembly inserted between nodes takes over children. If any of them has
            // numbering set to eBezOvlivnujeCSestavy, the new assembly is switched to eCisloDB for
            // the model number, the drawing number or both, and the user gets an info message for
            // each switch.
            if (evriVanView.DostupnostDatabaseCisel && 
                druhVlozeni == DruhVlozeniUzlu.eMezi && 
                typUzlu == TypUzlu.eSestava)
            {
                // nove vlozena sestava preadresovala podrizene prvky, ziskam jejich seznam
                ArrayList castiSestavy = UnikatniCislaStrom.NajitVsechnyCastiSestavy(novyUzel, false);
                bool sestNeobsahujeModSestCislo = false;
                bool sestNeobsahujeVykrSestCislo = false;
                foreach (Uzel u in castiSestavy)
                {
                    if (u.UC_ZpusobPrirazeniModel == ZpusobPrirazUnikatnihoCisla.eBezOvlivnujeCSestavy)
                    {
                        sestNeobsahujeModSestCislo = true;
                    }
                    if (u.UC_ZpusobPrirazeniVykres == ZpusobPrirazUnikatnihoCisla.eBezOvlivnujeCSestavy)
                    {
                        sestNeobsahujeVykrSestCislo = true;
                    }
                }
                if (sestNeobsahujeVykrSestCislo)
                {
                    chyby.ZapisChybu(new ChybaStrom(
                        RezimVystupu.eRezim1,
                        "Protože některá z částí nové sestavy má nastavenou definici unikátního čísla výkresu na " +
                            "'Nemá číslo, ale ovlivňuje číslo sestavy', je definice čísla výkresu u nové sestavy nastavena na 'Číslo z DB'.",
                        MistoAplikace.eKonfVypoctyVlastnosti,
                        novyUzel, 
                        TypChyby.eInfo));
                    
                    novyUzel.UC_ZpusobPrirazeniVykres = ZpusobPrirazUnikatnihoCisla.eCisloDB;
                }
                if (sestNeobsahujeModSestCislo)
                {
                    chyby.ZapisChybu(new ChybaStrom(
                        RezimVystupu.eRezim1,
                        "Protože některá z částí nové sestavy má nastavenou definici unikátního čísla modelu na " +
                            "'Nemá číslo, ale ovlivňuje číslo sestavy', je definice čísla modelu u nové sestavy nastavena na 'Číslo z DB'.",
                        MistoAplikace.eKonfVypoctyVlastnosti,
                        novyUzel, 
                        TypChyby.eInfo));
                    
                    novyUzel.UC_ZpusobPrirazeniModel = ZpusobPrirazUnikatnihoCisla.eCisloDB;
                }                
            }

            if(evriVanView.DostupnostDXFDokumenty)
            {
                if (novyUzel.TypUzlu == TypUzlu.eSestava || novyUzel.TypUzlu == TypUzlu.eDil)
                {
                    m_vypocetParametru.ZaraditNovyParametrDoVypoctu(novyUzel.DXFDokumentFormat, true);
                    if(evriVanView.DostupnostSchemata)
                    {
                        m_vypocetParametru.ZaraditNovyParametrDoVypoctu(novyUzel.ObalkaX1, true);
                        m_vypocetParametru.ZaraditNovyParametrDoVypoctu(novyUzel.ObalkaY1, true);
                        m_vypocetParametru.ZaraditNovyParametrDoVypoctu(novyUzel.ObalkaX2, true);
                        m_vypocetParametru.ZaraditNovyParametrDoVypoctu(novyUzel.ObalkaY2, true);
                    }
                }
            }                
            
            // rekurzivni volani teto metody pro ostatni stromy se stejnym nazvem
            if (bVlozitDoVsechStromuZeStejnehoSouboru)
            {
                // The other instances of this file are found from the main tree, excluding this
                // one. Each receives the same insertion with replication off, so the recursion
                // ends after one level.
                poleStromuZeStejnehoSouboru = NajdiPoleStromuZeStejnehoSouboru(uzelVychozi.Strom, false);
                ArrayList castiPoleStromuZeStejnehoSouboru = new ArrayList();
                for (int i = 0; i < poleStromuZeStejnehoSouboru.Count; ++i)
                {
                    Strom aktualniStrom = (Strom)poleStromuZeStejnehoSouboru[i];
                    // The start node and the moved children are located in the other instance by
                    // the index paths saved before this tree changed.
                    Uzel uzelVychozijiStrom = aktualniStrom.VratUzelNaPozici(pozicVychoziho);
                    ArrayList aktualniPresunovaniChilds = null;
                    if (polePresunovanychPotomku != null)
                    {
                        // tranformuji se pole potomku uzlu ze stromu zdroje pro aktualni strom
                        aktualniPresunovaniChilds = new ArrayList();
                        foreach (ArrayList pozicPotomka in pozicPresunovanych)
                        {
                            aktualniPresunovaniChilds.Add(aktualniStrom.VratUzelNaPozici(pozicPotomka));
                        }
                    }
                    Uzel novyUzelJinyStrom = aktualniStrom.NovyUzel(
                        uzelVychozijiStrom,
                        druhVlozeni,
                        typUzlu,
                        nazev,
                        aktualniPresunovaniChilds,
                        false,
                        ref castiPoleStromuZeStejnehoSouboru,
                        chyby);

                    // pridani podm. platnosti do prepoctu
                    aktualniStrom.VypocetParametru.ZaraditNovyParametrDoVypoctu(novyUzelJinyStrom.PodminkaPlatnosti, true);

                    if (evriVanView.DostupnostDXFDokumenty)
                    {
                        if (novyUzelJinyStrom.TypUzlu == TypUzlu.eSestava || novyUzelJinyStrom.TypUzlu == TypUzlu.eDil)
                        {
                            aktualniStrom.VypocetParametru.ZaraditNovyParametrDoVypoctu(novyUzelJinyStrom.DXFDokumentFormat, true);
                            if (evriVanView.DostupnostSchemata)
                            {
                                aktualniStrom.VypocetParametru.ZaraditNovyParametrDoVypoctu(novyUzelJinyStrom.ObalkaX1, true);
                                aktualniStrom.VypocetParametru.ZaraditNovyParametrDoVypoctu(novyUzelJinyStrom.ObalkaY1, true);
                                aktualniStrom.VypocetParametru.ZaraditNovyParametrDoVypoctu(novyUzelJinyStrom.ObalkaX2, true);
                                aktualniStrom.VypocetParametru.ZaraditNovyParametrDoVypoctu(novyUzelJinyStrom.ObalkaY2, true);
                            }
                        }
                    }
                }

                // definice vlastnosti sestavy/dilu se prida pouze tady (po rekurzivnim vkladani)
                if (novyUzel.TypUzlu == TypUzlu.eSestava || novyUzel.TypUzlu == TypUzlu.eDil)
                {
                    foreach (TypVlastnosti tv in m_cadView.TypyVlastnosti.VratVlastnosti())
                    {
                        if ((novyUzel.TypUzlu == TypUzlu.eSestava && tv.UmistitDoSestavy) ||
                            (novyUzel.TypUzlu == TypUzlu.eDil && tv.UmistitDoDilu))
                        {
                            // vytvorim definice novych vlastnosti
                            string nazevParametrPropety = VypocetParametru.VratNepouzityNazev(tv.Kod + novyUzel.IDuzlu);
                            string vzorecvlastnosti = tv.DefaultniHodnota;
                            novyUzel.Vlastnosti.VlozitParametrPred(new Parametr(tv, nazevParametrPropety, vzorecvlastnosti, "", false, false), null);
                        }
                    }
                }

                // A full recalculation from the main tree is started so that unique numbers
                // include the new part or assembly.
                if (evriVanView.DostupnostDatabaseCisel)
                {
                    if (novyUzel.TypUzlu == TypUzlu.eSestava || novyUzel.TypUzlu == TypUzlu.eDil)
                    {
                        // pridani unikatniho cisla
                        NajdiHlavniStrom().VypocetParametru.ZahajitNovyPrepocetNaZakladeZmenyPar(
                            new Dictionary<string, Prirazeni>(), null, null, chyby, null, false);
                    }
                }
            }

            // aktualizace stavu struktury
            uzelVychozi.Strom.m_bStromEditovanOdPoslednihoUlozeni = true;

            return novyUzel;
        }

        /// <summary>
        /// Creates a connection node, loads or creates the attached tree, and places the node.
        /// Returns null when the tree cannot be obtained or when eMezi is requested.
        /// </summary>
        public Uzel NovyUzelPropojeni(
            Uzel uzelVychozi,
            DruhVlozeniUzlu druhVlozeni,
            string nazev,
            string cestaPripojenyStrom,
            bool bVlozitDoVsechStromuZeStejnehoSouboru,
            bool bVytvoritStrom,
            SeznamTypuVlastnosti seznamTypuVlastnosti,
            Chyby chyby)
        {
            // ziskani indexu vychoziho uzlu v kazdem vkladanem (+ tomto) stromu v 
            // soucasnem projektu (pokud vkladam do vsech stromu ze stejneho souboru jako tento)
            ArrayList pozicVychoziho = null;
            if (bVlozitDoVsechStromuZeStejnehoSouboru)
            {
                pozicVychoziho = uzelVychozi.Strom.VratPoziciUzluVeStromuPodleID(uzelVychozi);
            }

            // stanoveni uzlu kam se akce propojovani provadi
            Uzel propojovaciUzel = uzelVychozi;
            // For ePred and eZa the new node's parent is the start node's parent. For eDovnitr it
            // is the start node itself.
            if (druhVlozeni == DruhVlozeniUzlu.ePred || druhVlozeni == DruhVlozeniUzlu.eZa)
            {
                propojovaciUzel = uzelVychozi.Parent;
            }

            // vytvoreni uzlu
            int noveID = VratIDProDalsiNovyUzel();
            // Connection nodes get a DXF format parameter with an empty value and zero envelopes,
            // all of type eParametr, and no DXF document ID.
            Uzel novyUzel = new Uzel(
                noveID,
                TypUzlu.ePropojeni,
                nazev,
                propojovaciUzel,
                this,
                VratPodminkuPlatnostiProNovyUzel(noveID.ToString()),
                "",
                new Parametr(TypParametru.eParametr, "", "\"\"", "", false, false), // DXFDokumentFormat
                new Parametr(TypParametru.eParametr, "", "0", "", false, false), // obalkaX1Par
                new Parametr(TypParametru.eParametr, "", "0", "", false, false), // obalkaY1Par
                new Parametr(TypParametru.eParametr, "", "0", "", false, false), // obalkaX2Par
                new Parametr(TypParametru.eParametr, "", "0", "", false, false), // obalkaY2Par
                0, 0, 1, 0, 0);

            novyUzel.CestaStromVPripojen = cestaPripojenyStrom;

            if (evriVanView.DostupnostDatabaseCisel)
            {
                m_unikatniCisla.NastavitDefaultniVlastnostiUnikatnihoCisla(novyUzel);
            }

            // pocitadlo ciselniku
            m_cisloDalsiNovePropojeni++;

            // nacteni stromu napojeneho na uzel
            Strom pripStrom = null;
            if (!bVytvoritStrom)
            {
                // Loading goes through the cycle, directory and CAD type checks. Creating makes a
                // new file that inherits this tree's CAD type and 2D flag.
                pripStrom = NactiStromZeSouboru(cestaPripojenyStrom, novyUzel, m_cadView, chyby);
            }
            else
            {
                pripStrom = NovyStrom(cestaPripojenyStrom, novyUzel, m_cadView, m_CADTyp, m_bCADvc2DVykresu);
            }
            // Nothing has been added to the tree structure yet, so a failed load leaves the nodes
            // unchanged.
            if (pripStrom == null)
            {
                return null;
            }

            // If the attached tree uses 2D drawings, the whole project is switched to them from
            // the main tree down. When unique numbers are in use, this first requires at least one
            // drawing number database, and otherwise the attach is refused.
            if (pripStrom.bCADvc2DVykresu)
            {
                if (evriVanView.DostupnostDatabaseCisel && m_cadView.DatabaseUnikCisel.VratSeznamDatabaziPodleUrceni(UrceniCislaDB.Vykresy).Count == 0)
                {
                    chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim1,
                        "V připojované struktuře je nastaven CAD včetně 2D výkresů, proto musí pro připojení struktury existovat alespoň jedna databáze " +
                        "unikátních čísel pro výkresy. Vytvořte prosím požadovanou databázi a připojení struktury opakujte",
                        MistoAplikace.eDBUnikatnichCisel, TypChyby.eChyba));
                    return null;
                }
                
                Strom hlavniStrom = uzelVychozi.Strom.NajdiHlavniStrom();

                // nastavení 2D výkresů
                Nastavit2DVykresy(hlavniStrom, true);

                // nastavení vše do GUI
                m_cadView.CADTyp = hlavniStrom.CADTyp;
                // The view's CAD settings are refreshed from the main tree after the switch.
                m_cadView.CAD3Dvc2Dvykresu = hlavniStrom.bCADvc2DVykresu;                
                chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim1,
                    "V připojené struktuře '" + pripStrom.NazevStromu(false) + "' je nastaven CAD včetně 2D výkresů, proto byla možnost používání 2D výkresů aktivována také v hlavním projektu.",
                    MistoAplikace.eStrom,
                    TypChyby.eInfo));
            }

            // The other direction: a parent that already uses 2D drawings pushes the setting down
            // into the newly attached tree and its attached trees.
            if (uzelVychozi.Strom.bCADvc2DVykresu)
            {
                Nastavit2DVykresy(pripStrom, true);
            }
            
            // napojeni stromu na uzel
            novyUzel.PripojenyStrom = pripStrom;
            // The attached tree is registered in the owning tree's list, which the saving, search
            // and unsaved checks walk.
            uzelVychozi.Strom.Stromy.Add(pripStrom);

            // umisteni uzlu
            if (druhVlozeni == DruhVlozeniUzlu.eDovnitr)
            {
                uzelVychozi.Nodes.Add(novyUzel);
            }
            else if (druhVlozeni == DruhVlozeniUzlu.ePred || druhVlozeni == DruhVlozeniUzlu.eZa)
            {
                Uzel nadrazenyUzel = uzelVychozi.Parent;
                int indexUzluDoNovehoProPotomky = -1; // pomocny index
                for (int i = 0; i < nadrazenyUzel.Nodes.Count; ++i)
                {
                    if ((Uzel)nadrazenyUzel.Nodes[i] == uzelVychozi)
                    {
                        indexUzluDoNovehoProPotomky = i;
                        break;
                    }
                }

                if (druhVlozeni == DruhVlozeniUzlu.ePred)
                {
                    nadrazenyUzel.Nodes.Insert(indexUzluDoNovehoProPotomky, novyUzel);
                }
                else
                {
                    nadrazenyUzel.Nodes.Insert(indexUzluDoNovehoProPotomky + 1, novyUzel);
                }
            }
            else if (druhVlozeni == DruhVlozeniUzlu.eMezi)
            {
                // eMezi is not a placement for connection nodes, and the method returns null for
                // it.
                return null;
            }

            // pridani parametru a podm. platnosti do prepoctu
            m_vypocetParametru.ZaraditNovyParametrDoVypoctu(novyUzel.PodminkaPlatnosti, true);
            // The subtree-solving parameter makes the attached tree part of this tree's solve
            // queue next to the validity condition.
            m_vypocetParametru.ZaraditNovyParametrDoVypoctu(new ParametrReseniPodstromu(novyUzel), true);

            // rekurzivni volani teto metody pro ostatni stromy se stejnym nazvem
            if (bVlozitDoVsechStromuZeStejnehoSouboru)
            {
                ArrayList poleStromuZeStejnehoSouboru = NajdiPoleStromuZeStejnehoSouboru(uzelVychozi.Strom, false);
                for (int i = 0; i < poleStromuZeStejnehoSouboru.Count; ++i)
                {
                    Strom aktualniStrom = (Strom)poleStromuZeStejnehoSouboru[i];
                    Uzel uzelVychozijiStrom = aktualniStrom.VratUzelNaPozici(pozicVychoziho);
                    // With bVytvoritStrom false, each other instance goes through
                    // NactiStromZeSouboru. That method copies an instance of the same file already
                    // in the project when it finds one, instead of reading the file.
                    aktualniStrom.NovyUzelPropojeni(
                        uzelVychozijiStrom, 
                        druhVlozeni, 
                        nazev, 
                        cestaPripojenyStrom, 
                        false, 
                        false, 
                        seznamTypuVlastnosti,
                        chyby);
                }

                // prepocet unikatniho cisla
                NajdiHlavniStrom().VypocetParametru.ZahajitNovyPrepocetNaZakladeZmenyPar(            
                    new Dictionary<string, Prirazeni>(), null, null, chyby, null, false);
            }

            // aktualizace stavu struktury
            uzelVychozi.Strom.m_bStromEditovanOdPoslednihoUlozeni = true;

            return novyUzel;
        }

       /// <summary>
        /// Smaže uzel (a případně i podřízené) a odstrani odkazující parametry
       /// </summary>
       /// <param name="uzelVychozi"></param>
       /// <param name="bVcetnePodrizenych"></param>
       /// <param name="bVlozitDoVsechStromuZeStejnehoSouboru"></param>
        public void VymazUzel(
          Uzel uzelVychozi,
          bool bVcetnePodrizenych,
          bool bVlozitDoVsechStromuZeStejnehoSouboru,
          ref ArrayList poleStromuZeStejnehoSouboru,
          Chyby chyby)
        {
            // ziskani indexu vychoziho uzlu v kazdem vkladanem (+ tomto) stromu v 
            // soucasnem projektu (pokud vkladam do vsech stromu ze stejneho souboru jako tento)
            ArrayList pozicVychoziho = null;
            // Removes a node, either with its subtree or lifting its children into its place. It
            // drops references to its parameters, can replay the deletion in other instances, and
            // detaches trees attached below the removed subtree.
            if (bVlozitDoVsechStromuZeStejnehoSouboru)
            {
                pozicVychoziho = uzelVychozi.Strom.VratPoziciUzluVeStromuPodleID(uzelVychozi);
            }

            // smazani
            if(evriVanView.DostupnostDatabaseCisel && !bVcetnePodrizenych)
            {
                // Unique-number cleanup runs only when the children stay in the tree.
                m_unikatniCisla.MazaniUzluBezPotomku(uzelVychozi, true, chyby);
            }
            Uzel nadrazenyElement = uzelVychozi.Parent;
            int indexPotomka = -1;
            for (int i = 0; i < nadrazenyElement.Nodes.Count; ++i)
            {
                if ((Uzel)nadrazenyElement.Nodes[i] == uzelVychozi)
                {
                    indexPotomka = i;
                    break;
                }
            }
            nadrazenyElement.Nodes.RemoveAt(indexPotomka);
            if (!bVcetnePodrizenych)
            {
                // v kolekci potomku novehoj nadrazeneho prvku posunu uzly podřízené uzlu, ktery se maže
                for (int i = 0; i < uzelVychozi.Nodes.Count; ++i)
                {
                    // Lifted children are placed at the removed node's index in the same order,
                    // and their validity conditions are marked uncomputed. Deleting X from
                    // [A,X(B,C),D] gives [A,B,C,D].
                    Uzel tmpPotomek = (Uzel)uzelVychozi.Nodes[i];
                    tmpPotomek.Parent = nadrazenyElement;
                    tmpPotomek.PodminkaPlatnosti.Nespocten = true;
                }

                nadrazenyElement.Nodes.InsertRange(indexPotomka, uzelVychozi.Nodes);
            }

            // smazani referenci na parametry uzlu z ostatnich parametru
            uzelVychozi.Strom.VypocetParametru.VymazatParametryUzlu(uzelVychozi, bVcetnePodrizenych);

            // rekurzivni volani teto metody pro ostatni stromy se stejnym nazvem            
            if (bVlozitDoVsechStromuZeStejnehoSouboru)
            {
                // Each other instance of this file repeats the delete on the node at the same
                // index path, with replication off, and a full recalculation follows.
                poleStromuZeStejnehoSouboru = NajdiPoleStromuZeStejnehoSouboru(uzelVychozi.Strom, false);
                ArrayList castiPoleStromuZeStejnehoSouboru = new ArrayList();
                for (int i = 0; i < poleStromuZeStejnehoSouboru.Count; ++i)
                {
                    Strom aktualniStrom = (Strom)poleStromuZeStejnehoSouboru[i];
                    Uzel uzelVychozijiStrom = aktualniStrom.VratUzelNaPozici(pozicVychoziho);
                    aktualniStrom.VymazUzel(
                        uzelVychozijiStrom,
                        bVcetnePodrizenych,
                        false,
                        ref castiPoleStromuZeStejnehoSouboru,
                        chyby);
                }

                // prepocet unikatniho cisla
                uzelVychozi.Strom.NajdiHlavniStrom().VypocetParametru.ZahajitNovyPrepocetNaZakladeZmenyPar(
                    new Dictionary<string, Prirazeni>(), null, null, chyby, null, false);
            }

            // pri mazani vcetne podrizenych se odpoji pripojene stromy
            if (bVcetnePodrizenych)
            {
                // dohledani a sjednoceni vsech stromu z odpojovaneho uzlu
                ArrayList poleStromu = new ArrayList();
                // With the subtree gone, every tree attached through a connection node inside it
                // is removed from the owning tree's Stromy. Nodes below a connection node are not
                // searched.
                NajitPripojeneStromy(uzelVychozi, ref poleStromu);
                foreach (Strom aktS in poleStromu)
                {
                    int poradiStromu = 0;
                    for (int j = 0; j < uzelVychozi.Strom.Stromy.Count; j++)
                    {
                        if (uzelVychozi.Strom.Stromy[j] == aktS)
                        {
                            poradiStromu = j;
                            break;
                        }
                    }
                    uzelVychozi.Strom.Stromy.RemoveAt(poradiStromu);
                }
            }

            // aktualizace stavu struktury
            uzelVychozi.Strom.m_bStromEditovanOdPoslednihoUlozeni = true;
        }

        /// <summary>
        /// Each connection node with a tree adds that one tree, and the search stops there without
        /// entering its children. Other nodes pass the search on to their children.
        /// </summary>
        private void NajitPripojeneStromy(Uzel uzelProchazeni, ref ArrayList polePripojenychStromu)
        {
            if (uzelProchazeni.TypUzlu == TypUzlu.ePropojeni)
            {
                if (uzelProchazeni.PripojenyStrom != null)
                {
                    polePripojenychStromu.Add(uzelProchazeni.PripojenyStrom);
                }
            }
            else
            {
                foreach (Uzel uz in uzelProchazeni.Nodes)
                {
                    NajitPripojeneStromy(uz, ref polePripojenychStromu);
                }
            }
        }

        /// <summary>
        /// Writes the edited settings into a node and, with replication on, into the same node in
        /// every other instance of the file. Recalculation is started only in that replicated
        /// branch.
        /// </summary>
        public void ZmenitNastaveniUzlu(Uzel uzelVychozi, 
                                        string nazev,
                                        string komentar, 
                                        string podminkaPlatnostiNazev, 
                                        string podminkaPlatnosti, 
                                        string podminkaPlatnostiKomentar,
                                        Dictionary<string, Prirazeni> novaMapaPrirazeniParametru_VstupParPodstrom,
                                        bool bVlozitDoVsechStromuZeStejnehoSouboru,
                                        string DXFDokumentID,
                                        string DXFDokumentFormatVzorec,
                                        float meritkoKresleni,
                                        float DXFPoziceKresleniX,
                                        float DXFPoziceKresleniY,
                                        Chyby chyby, 
                                        ref ArrayList poleStromuZeStejnehoSouboru)
        {
            // zjisteni, zda se ma zmenit parametr pristupu do podrizenych stromu

            bool bZmenaParametruPristupuDoPodriz = false;
            // A null new map means no change to the input assignments. Otherwise any difference in
            // count, keys or assigned parameter names counts as a change. {a→X} to {a→Y} is a
            // change, while the same pairs in another order are not.
            if (novaMapaPrirazeniParametru_VstupParPodstrom != null)
            {
                if (novaMapaPrirazeniParametru_VstupParPodstrom.Count != uzelVychozi.MapaPrirazeniDoVstupnichParam.Count)
                {
                    bZmenaParametruPristupuDoPodriz = true;
                }
                else
                {
                    foreach (String nazevParam in novaMapaPrirazeniParametru_VstupParPodstrom.Keys)
                    {
                        if (uzelVychozi.MapaPrirazeniDoVstupnichParam.ContainsKey(nazevParam))
                        {
                            if (uzelVychozi.MapaPrirazeniDoVstupnichParam[nazevParam].NazevParametru !=
                              novaMapaPrirazeniParametru_VstupParPodstrom[nazevParam].NazevParametru)
                            {
                                bZmenaParametruPristupuDoPodriz = true;
                                break;
                            }
                        }
                        else
                        {
                            bZmenaParametruPristupuDoPodriz = true;
                            break;
                        }
                    }
                }
            }

            // zmena parametru v uzlu
            uzelVychozi.Nazev = nazev;
            // Name, comment and the DXF fields are set whether or not they changed.
            uzelVychozi.Komentar = komentar;            
            uzelVychozi.DXFDokumentID = DXFDokumentID; // DXF
            uzelVychozi.DXFMeritkoKresleni = meritkoKresleni;
            uzelVychozi.DXFPozicePocatkuKresleniX = DXFPoziceKresleniX;
            uzelVychozi.DXFPozicePocatkuKresleniY = DXFPoziceKresleniY;

            // zmena parametru v podm platnosti
            bool zmenaPodm = false;
            // The root has no validity condition to edit. The formula is updated without
            // recalculation, and a changed name goes through PrejmenovatParametr so references
            // follow it.
            if (uzelVychozi.TypUzlu != TypUzlu.eKoren)
            {
                uzelVychozi.PodminkaPlatnosti.Komentar = podminkaPlatnostiKomentar;
                if (uzelVychozi.PodminkaPlatnosti.Vzorec != podminkaPlatnosti)
                {
                    zmenaPodm = true;
                    uzelVychozi.Strom.VypocetParametru.AktualizatVzorecParametruBezPrepoctu(uzelVychozi.PodminkaPlatnosti, podminkaPlatnosti);
                }
                if (uzelVychozi.PodminkaPlatnosti.Nazev != podminkaPlatnostiNazev)
                {
                    uzelVychozi.Strom.VypocetParametru.PrejmenovatParametr(uzelVychozi.PodminkaPlatnosti, podminkaPlatnostiNazev);
                }
            }

            // DXF ...
            // zmena parametru v DXF definici
            bool zmenaDXFformatu = false;
            // Only parts and assemblies have an editable DXF format. A change updates just that
            // parameter and sets zmenaDXFformatu for the later recalculation.
            if (uzelVychozi.TypUzlu == TypUzlu.eDil || uzelVychozi.TypUzlu == TypUzlu.eSestava)
            {                
                if (uzelVychozi.DXFDokumentFormat.Vzorec != DXFDokumentFormatVzorec)
                {
                    zmenaDXFformatu = true;
                    uzelVychozi.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(uzelVychozi.DXFDokumentFormat, DXFDokumentFormatVzorec, chyby);
                }                
            }

            // zmena parametru v tabulce parametru
            if (bZmenaParametruPristupuDoPodriz)
            {
                // nejprve zrusim reference na stavajici parametry v seznamu parametru
                // dany strom
                Dictionary<string, Parametr> mapaParametruUzlu = uzelVychozi.Strom.VypocetParametru.MapaVsechPouzitelnychParametruVeStromu;
                // Reference counts of the old, resolved assignments are lowered before the map is
                // cleared, so counts stay correct across the rebuild.
                foreach (Prirazeni prirazeni in uzelVychozi.MapaPrirazeniDoVstupnichParam.Values)
                {
                    if (prirazeni.Parametr != null)
                    {
                        mapaParametruUzlu[prirazeni.NazevParametru].PocetReferenci--;
                    }
                }
                // a zahodim je
                uzelVychozi.MapaPrirazeniDoVstupnichParam.Clear();

                // nactu nove hodnoty
                foreach (String nazevVstPodstr in novaMapaPrirazeniParametru_VstupParPodstrom.Keys)
                {
                    // jestli se nezmenil ani nazev promene parametru
                    Parametr parametr = null;
                    // New assignments are resolved against this tree's parameter map. A found
                    // parameter gets its count raised and is stored resolved, and a name that is
                    // not found is stored by name only.
                    mapaParametruUzlu.TryGetValue(novaMapaPrirazeniParametru_VstupParPodstrom[nazevVstPodstr].NazevParametru, out parametr);
                    if (parametr != null)
                    {
                        // nazev se ty je shodny s tim co je uz ve struktune, zvysuji tedy referencni pocitadlo prave naleziteho parametru
                        parametr.PocetReferenci++;
                        uzelVychozi.MapaPrirazeniDoVstupnichParam.Add(nazevVstPodstr, new Prirazeni(parametr));
                    }
                    else
                    {
                        // nove prirazeni     
                        uzelVychozi.MapaPrirazeniDoVstupnichParam.Add(nazevVstPodstr,
                            new Prirazeni(novaMapaPrirazeniParametru_VstupParPodstrom[nazevVstPodstr].NazevParametru));
                    }
                }
            }

            // propsani zmen do vsech stromu ze stejneho souboru
            if (bVlozitDoVsechStromuZeStejnehoSouboru)
            {
                poleStromuZeStejnehoSouboru = NajdiPoleStromuZeStejnehoSouboru(uzelVychozi.Strom, false);

                // The node's index path is taken after this tree's edits. The edits change no
                // structure, so the path is the same in the copies.
                ArrayList pomozichP = uzelVychozi.Strom.VratPoziciUzluVeStromuPodleID(uzelVychozi);
                ArrayList castiPoleStromuZeStejnehoSouboru = new ArrayList();
                for (int i = 0; i < poleStromuZeStejnehoSouboru.Count; ++i)
                {
                    Strom aktualniStrom = (Strom)poleStromuZeStejnehoSouboru[i];
                    Uzel uzelVychozijiStrom = aktualniStrom.VratUzelNaPozici(pomozichP);
                    aktualniStrom.ZmenitNastaveniUzlu(
                        uzelVychozijiStrom,
                        nazev,
                        komentar, 
                        podminkaPlatnostiNazev,
                        podminkaPlatnosti,
                        podminkaPlatnostiKomentar,
                        novaMapaPrirazeniParametru_VstupParPodstrom,
                        false,
                        DXFDokumentID, // DXF
                        DXFDokumentFormatVzorec, 
                        meritkoKresleni,
                        DXFPoziceKresleniX,
                        DXFPoziceKresleniY,
                        chyby,
                        ref castiPoleStromuZeStejnehoSouboru);
                }

                // prepocet vypoctu unikatnich cisel (protoze je taze definice zavisla na podminceMnozstvi)

                if (zmenaPodm)
                {
                    // A changed validity condition triggers a recalculation aimed at that
                    // condition in this tree. A changed input mapping or DXF format triggers a
                    // full one.
                    uzelVychozi.Strom.NajdiHlavniStrom().VypocetParametru.ZahajitNovyPrepocetNaZakladeZmenyPar(
                        new Dictionary<string, Prirazeni>(), uzelVychozi.Strom, uzelVychozi.PodminkaPlatnosti, chyby, null, false);
                }
                if (bZmenaParametruPristupuDoPodriz || zmenaDXFformatu)
                {
                    uzelVychozi.Strom.NajdiHlavniStrom().VypocetParametru.ZahajitNovyPrepocetNaZakladeZmenyPar(
                                new Dictionary<string, Prirazeni>(), null, null, chyby, null, false);
                }
            }

            // aktualizace stavu struktury
            uzelVychozi.Strom.m_bStromEditovanOdPoslednihoUlozeni = true;
        }

        /// <summary>
        /// Updates the four envelope formulas that differ from the given ones and can replay the
        /// edit in other instances. One recalculation follows, and only when replication is on and
        /// at least one formula in this instance changed.
        /// </summary>
        public void ZmenitParametrObalkySchemata(
            Uzel uzelVychozi, 
            bool bVlozitDoVsechStromuZeStejnehoSouboru,
            string obalkaVzorecX1,
            string obalkaVzorecY1, 
            string obalkaVzorecX2, 
            string obalkaVzorecY2,
            Chyby chyby, 
            ref ArrayList poleStromuZeStejnehoSouboru)
        {
            bool zmena = false;

            if (uzelVychozi.ObalkaX1.Vzorec != obalkaVzorecX1)
            {
                zmena = true;
                uzelVychozi.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(uzelVychozi.ObalkaX1, obalkaVzorecX1, chyby);
            }
            if (uzelVychozi.ObalkaY1.Vzorec != obalkaVzorecY1)
            {
                zmena = true;
                uzelVychozi.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(uzelVychozi.ObalkaY1, obalkaVzorecY1, chyby);
            }
            if (uzelVychozi.ObalkaX2.Vzorec != obalkaVzorecX2)
            {
                zmena = true;
                uzelVychozi.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(uzelVychozi.ObalkaX2, obalkaVzorecX2, chyby);
            }
            if (uzelVychozi.ObalkaY2.Vzorec != obalkaVzorecY2)
            {
                zmena = true;
                uzelVychozi.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(uzelVychozi.ObalkaY2, obalkaVzorecY2, chyby);
            }           

            // propsani zmen do vsech stromu ze stejneho souboru
            if (bVlozitDoVsechStromuZeStejnehoSouboru)
            {
                poleStromuZeStejnehoSouboru = NajdiPoleStromuZeStejnehoSouboru(uzelVychozi.Strom, false);

                ArrayList pomozichP = uzelVychozi.Strom.VratPoziciUzluVeStromuPodleID(uzelVychozi);
                ArrayList castiPoleStromuZeStejnehoSouboru = new ArrayList();
                for (int i = 0; i < poleStromuZeStejnehoSouboru.Count; ++i)
                {
                    Strom aktualniStrom = (Strom)poleStromuZeStejnehoSouboru[i];
                    Uzel uzelVychozijiStrom = aktualniStrom.VratUzelNaPozici(pomozichP);
                    aktualniStrom.ZmenitParametrObalkySchemata(                        
                        uzelVychozijiStrom,
                        false, // bVlozitDoVsechStromuZeStejnehoSouboru
                        obalkaVzorecX1,
                        obalkaVzorecY1,
                        obalkaVzorecX2,
                        obalkaVzorecY2,
                        chyby, 
                        ref castiPoleStromuZeStejnehoSouboru);
                }
                
                if (zmena)
                {
                    uzelVychozi.Strom.NajdiHlavniStrom().VypocetParametru.ZahajitNovyPrepocetNaZakladeZmenyPar(
                                new Dictionary<string, Prirazeni>(), null, null, chyby, null, false);
                }
            }

            // aktualizace stavu struktury
            uzelVychozi.Strom.m_bStromEditovanOdPoslednihoUlozeni = true;
        }

        public void ZmenitIDKorene(int ID)
        {
            // Sets the root ID in every instance of this file, this one included, without marking
            // any of them as edited.
            ArrayList stromyZeStejnehoSouboru = this.NajdiPoleStromuZeStejnehoSouboru(this, true);
            
            foreach (Strom s in stromyZeStejnehoSouboru)
            {
                s.Koren.IDuzlu = ID;
            }
        }

        /// <summary>
        /// Nahradi vyskyty parametru jinym
        /// </summary>
        /// <param name="nazevParNahrazovaneho"></param>
        /// <param name="nazevParVkladaneho"></param>
        /// <returns>false pokud došlo k chtěnému přerušení operace</returns>
        public bool NahraditParametrJinym(string nazevParNahrazovaneho, string nazevParVkladaneho, Chyby chyby)
        {
            // Replacement runs in every instance of this tree's file, this one included. The first
            // instance that returns false stops the loop with false, and the instances already
            // processed keep their changes. A full recalculation runs only when all succeed.
            ArrayList stromyZeStejnehoSouboru = NajdiHlavniStrom().NajdiPoleStromuZeStejnehoSouboru(this, true);
            foreach (Strom s in stromyZeStejnehoSouboru)
            {
                if (!s.VypocetParametru.NahraditVyskytParametruVeVzorciJinym(nazevParNahrazovaneho, nazevParVkladaneho, chyby)) 
                {
                    return false;
                }
            }
            NajdiHlavniStrom().VypocetParametru.ZahajitNovyPrepocetNaZakladeZmenyPar(new Dictionary<string,Prirazeni>(), null, null, chyby, null, false);
            return true;
        }

        // najde uzel v podle relativni pozice od korene (ziskanou pres VratPoziciUzluVeStromuPodleID)
        public Uzel VratUzelNaPozici(ArrayList pozice)
        {
            // Follows a path of child indices from the root. An empty path gives the root, and
            // [2,0] gives the first child of the root's third child. The path must be valid in
            // this tree.
            Uzel aktualniUzelProPruchod = m_koren;            
            foreach (int index in pozice)
            {
                aktualniUzelProPruchod = (Uzel)aktualniUzelProPruchod.Nodes[index];
            }
            return aktualniUzelProPruchod;
        }

        // najde pozici uzlu (koren ma 0) v prislusnem stromu nebo null, pokud tam tento uzel neni
        public ArrayList VratPoziciUzluVeStromuPodleID(Uzel uzelHledany)
        {
            // Search is by ID, not by object, and the first match in pre-order wins. A node whose
            // ID does not occur in this tree gives null.
            ArrayList pozice = new ArrayList();
            if (NajdiPoziciUzluVeStromuPodleID(uzelHledany, m_koren, ref pozice))
            {
                // uzel byl nalezen
                return pozice;
            }
            return null;
        }
        /// <summary>
        /// Indices are inserted at the front while the recursion unwinds. A match at the root's
        /// child 1, then that child's child 0, first inserts 0 and then 1 in front, giving [1,0].
        /// </summary>
        private bool NajdiPoziciUzluVeStromuPodleID(Uzel uzelHledany, Uzel uzelProhledavany, ref ArrayList pozice)
        {
            if (uzelHledany.IDuzlu == uzelProhledavany.IDuzlu)
            {
                return true;
            }
            for (int i = 0; i < uzelProhledavany.Nodes.Count; ++i)
            {
                Uzel potomek = (Uzel)uzelProhledavany.Nodes[i];
                if (NajdiPoziciUzluVeStromuPodleID(uzelHledany, potomek, ref pozice))
                {
                    pozice.Insert(0, i);
                    return true;
                }
            }
            return false;
        }

        // najde (nejvyssi) korenovy objekt struktury
        public Strom NajdiHlavniStrom()
        {
            // Climbs through the owner tree of each connection node until it reaches a tree with
            // none. For a.x attached in b.x attached in main.x, the loop visits b.x and then
            // main.x.
            Strom aktualniStrom = this;
            Uzel aktualniUzel = m_propojovaciUzel;
            while (true)
            {
                if (aktualniStrom.m_propojovaciUzel == null)
                    break;
                aktualniStrom = aktualniUzel.Strom;
                aktualniUzel = aktualniStrom.PropojovaciUzel;
            }
            return aktualniStrom;
        }

        public ArrayList NajdiPoleStromuZeStejnehoSouboru(Strom hledanyStrom, bool bVcInstanceHledaneho)
        {
            // The search always starts at the main tree, so instances anywhere in the project are
            // found. The searched instance itself is added only when bVcInstanceHledaneho is true.
            Strom korenovyStrom = NajdiHlavniStrom();
            ArrayList pole = new ArrayList();
            korenovyStrom.ZaradStejneStromyDoPole(hledanyStrom, ref pole);
            if (bVcInstanceHledaneho)
            {
                pole.Add(hledanyStrom);
            }
            return pole;
        }
        /// <summary>
        /// A matching tree is added unless it is the searched instance, and its own attached trees
        /// are not searched further. Trees that do not match pass the search on to their attached
        /// trees.
        /// </summary>
        private void ZaradStejneStromyDoPole(Strom hledanyStrom, ref ArrayList poleStejnychStromu)
        {
            if (JeStromZeStejnehoSouboru(hledanyStrom))
            {
                if (this != hledanyStrom)
                {
                    poleStejnychStromu.Add(this);
                }
                return;
            }
            for (int i = 0; i < m_stromy.Count; i++)
            {
                ((Strom)m_stromy[i]).ZaradStejneStromyDoPole(hledanyStrom, ref poleStejnychStromu);
            }
        }

        /// <summary>
        /// Compares file names, which for attached trees are relative to the main directory. A null
        /// argument gives false.
        /// </summary>
        public bool JeStromZeStejnehoSouboru(Strom strom)
        {
            // Names are compared lowercased. An attached tree's name is relative to the main tree's
            // directory, so every instance of one attached file compares equal.
            if (strom != null && m_jmenoSouboru.ToLower() == strom.m_jmenoSouboru.ToLower())
            {
                return true;
            }
            return false;
        }

        public ArrayList VratSeznamPouzitychDB(bool bVcetnePodstromu)
        {
            // The Hashtable serves as a set of database names, so the order of the returned list
            // is not defined.
            Hashtable mnozinaNazvuDB = new Hashtable();
            NajdiNazvyPouzitychDB(Koren, ref mnozinaNazvuDB, bVcetnePodstromu);
            return new ArrayList(mnozinaNazvuDB.Keys);
        }
        /// <summary>
        /// For parts and assemblies, the model database name and the drawing database name are
        /// added only when that number comes from a database (eCisloDB). Names are deduplicated
        /// case-sensitively here. Connection nodes lead into their attached tree only when
        /// bVcetnePodstromu is true.
        /// </summary>
        private void NajdiNazvyPouzitychDB(Uzel uzel, ref Hashtable mapaNazvuDB, bool bVcetnePodstromu)
        {
            if ((uzel.TypUzlu == TypUzlu.eDil || uzel.TypUzlu == TypUzlu.eSestava))
            {
                if (uzel.UC_ZpusobPrirazeniModel == ZpusobPrirazUnikatnihoCisla.eCisloDB && !mapaNazvuDB.ContainsKey(uzel.UC_NazevDBUnikCiselModel))
                {
                    mapaNazvuDB.Add(uzel.UC_NazevDBUnikCiselModel, null);
                }
                if (uzel.UC_ZpusobPrirazeniVykres == ZpusobPrirazUnikatnihoCisla.eCisloDB && !mapaNazvuDB.ContainsKey(uzel.UC_NazevDBUnikCiselVykres))
                {
                    mapaNazvuDB.Add(uzel.UC_NazevDBUnikCiselVykres, null);
                }                
            }
            else if (bVcetnePodstromu && uzel.TypUzlu == TypUzlu.ePropojeni && uzel.PripojenyStrom != null)
            {
                NajdiNazvyPouzitychDB(uzel.PripojenyStrom.Koren, ref mapaNazvuDB, bVcetnePodstromu);
            }

            foreach (Uzel pod in uzel.Nodes)
            {
                NajdiNazvyPouzitychDB(pod, ref mapaNazvuDB, bVcetnePodstromu);
            }
        }

        /// <summary>
        /// Vraci seznam stromu, kde se uvedena databaze pouziva
        /// </summary>
        /// <param name="nazevDB"></param>
        /// <returns></returns>
        public ArrayList VratSeznamStromuPouzivajiciDB(string nazevDB)
        {
            // Names are compared in lower case. The result holds full paths, one per tree
            // instance, so a file attached in two places appears twice.
            nazevDB = nazevDB.ToLower();
            ArrayList seznamStromu = new ArrayList();
            KontrolaPouzitiDBVeStromu(this, nazevDB, ref seznamStromu);
            return seznamStromu;
        }

        /// <summary>
        /// Each tree is checked without its attached trees, and those are then visited through
        /// Stromy, so no tree is counted twice through both routes.
        /// </summary>
        private void KontrolaPouzitiDBVeStromu(Strom s, string nazevHledDB, ref ArrayList seznamStromu)
        {
            ArrayList pouziteDB = s.VratSeznamPouzitychDB(false);
            foreach (object o in pouziteDB)
            {
                string pouzDB = ((string)o).ToLower();
                if (pouzDB == nazevHledDB)
                {
                    seznamStromu.Add(s.CelaCesta);
                    break;
                }
            }
            foreach (Strom podStrom in s.Stromy)
            {
                KontrolaPouzitiDBVeStromu(podStrom, nazevHledDB, ref seznamStromu);
            }
        }
        /// <summary>
        /// zjistí, zda konstrukce používá nějaké 2D výkresy
        /// </summary>
        /// <returns></returns>
        public bool PouzivaStrom2DVykresy()
        {
            // Returns true at the first node that uses 2D drawings, checking this tree's nodes
            // first and then each attached tree.
            if (PouzivaUzel2DVykresy(Koren))
            {
                return true;
            }
            foreach (object o in m_stromy)
            {
                if (((Strom)o).PouzivaStrom2DVykresy())
                {
                    return true;
                }
            }
            return false;
        }
        private bool PouzivaUzel2DVykresy(Uzel uzel)
        {
            // z uzlu
            if (uzel.CADsoubory.ObsahujeCAD2DVykres())
            {
                // A node counts as using 2D drawings when it has a 2D CAD file. With unique
                // numbers, a part or assembly also counts when its drawing number property shows
                // more than one occurrence in this tree.
                return true;
            }
            if (evriVanView.DostupnostDatabaseCisel)
            {
                if (uzel.TypUzlu == TypUzlu.eSestava || uzel.TypUzlu == TypUzlu.eDil)
                {
                    if (NajitVsechnyVyskytyParametru(uzel.UC_VlastnostCisloVykres, new ArrayList()).Count > 1)
                    {
                        return true;
                    }
                }
            }

            // z podřízených
            foreach (Uzel u in uzel.Nodes)
            {
                if (PouzivaUzel2DVykresy(u))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Strom a všechny propojené stromy označí jako používané 2D (nebo nepoužívané 2D)
        /// </summary>
        /// <param name="strom"></param>
        /// <param name="bPouziva"></param>
        public static void Nastavit2DVykresy(Strom strom, bool bPouziva)
        {
            // Only trees whose flag actually changes have their drawing number settings cleared.
            // The recursion still reaches every attached tree, and the property setter marks
            // changed trees as edited.
            if (strom.bCADvc2DVykresu != bPouziva)
            {
                strom.bCADvc2DVykresu = bPouziva;
                if (evriVanView.DostupnostDatabaseCisel)
                {
                    strom.UnikatniCisla.VymazatNastaveniVykresu(strom.Koren);
                }
            }
            foreach (object o in strom.Stromy)
            {
                Nastavit2DVykresy((Strom)o, bPouziva);
            }
        }

        // ==========================================   staticke metody ==================================================================

        private static Regex m_rgxNovaSestava = new Regex("Nová sestava (\\d+)");
        /// <summary>
        /// Patterns for default names. For "Nová sestava 12", group 1 is "12". The match is not
        /// anchored, so the pattern may appear anywhere in the name.
        /// </summary>
        private static Regex m_rgxNovyDil = new Regex("Nový díl (\\d+)");
        private static Regex m_rgxNovyVypocet = new Regex("Nový výpočet (\\d+)");
        private static Regex m_rgxNovePropojeni = new Regex("Nové propojení (\\d+)");

        /// <summary>
        /// Aktualizuje pocitadla cisel pro nazvy nove vytvarenych uzlu podle nazvu nacteneho uzlu.
        /// </summary>
        /// <param name="uzel"></param>
        private static void ProvestAktualizaciCiselniku(Uzel uzel)
        {
            // Called once per loaded node. A default name raises the counter to its number when
            // that is higher, and any other name adds one. Starting from 3, "Nová sestava 7" gives
            // 7 and a following "Rám" gives 8.
            if (uzel.TypUzlu == TypUzlu.eSestava)
            {
                Match m = m_rgxNovaSestava.Match(uzel.Nazev);
                if (m.Success)
                {
                    int aktualniCislo = Global.ToInt(m.Groups[1]);
                    if (aktualniCislo > uzel.Strom.m_cisloDalsiNoveSestavy)
                    {
                        uzel.Strom.m_cisloDalsiNoveSestavy = aktualniCislo;
                    }
                }
                else
                {
                    uzel.Strom.m_cisloDalsiNoveSestavy++; // rucni vytvoreni uzlu s nastavenim nazvu
                }
            }
            else if (uzel.TypUzlu == TypUzlu.eDil)
            {
                Match m = m_rgxNovyDil.Match(uzel.Nazev);
                if (m.Success)
                {
                    int aktualniCislo = Global.ToInt(m.Groups[1]);
                    if (aktualniCislo > uzel.Strom.m_cisloDalsihoNovyDil)
                    {
                        uzel.Strom.m_cisloDalsihoNovyDil = aktualniCislo;
                    }
                }
                else
                {
                    uzel.Strom.m_cisloDalsihoNovyDil++;// rucni vytvoreni uzlu s nastavenim nazvu
                }
            }
            else if (uzel.TypUzlu == TypUzlu.eVypocetni)
            {
                Match m = m_rgxNovyVypocet.Match(uzel.Nazev);
                if (m.Success)
                {
                    int aktualniCislo = Global.ToInt(m.Groups[1]);
                    if (aktualniCislo > uzel.Strom.m_cisloDalsiNovyVypocet)
                    {
                        uzel.Strom.m_cisloDalsiNovyVypocet = aktualniCislo;
                    }
                }
                else
                {
                    uzel.Strom.m_cisloDalsiNovyVypocet++;
                }
            }
            else if (uzel.TypUzlu == TypUzlu.ePropojeni)
            {
                Match m = m_rgxNovePropojeni.Match(uzel.Nazev);
                if (m.Success)
                {
                    int aktualniCislo = Global.ToInt(m.Groups[1]);
                    if (aktualniCislo > uzel.Strom.m_cisloDalsiNovePropojeni)
                    {
                        uzel.Strom.m_cisloDalsiNovePropojeni = aktualniCislo;
                    }
                }
                else
                {
                    uzel.Strom.m_cisloDalsiNovePropojeni++;// rucni vytvoreni uzlu s nastavenim nazvu
                }
            }
        }

        // hleda neulozene stromy v danem stromu a v pripojenych stromech
        internal static void NajdiNeulozeneStromy(Strom strom, ref ArrayList poleStromu)
        {
            // Adds each edited tree unless another instance of the same file is already listed, so
            // each file is saved once. Attached trees are searched whether or not the current tree
            // was edited.
            if (strom.StromEditovanOdPoslednihoUlozeni)
            {
                foreach (Strom s in poleStromu)
                {
                    // strom ze stejneho souboru uz je v seznamu
                    if (s.JeStromZeStejnehoSouboru(strom))
                    {
                        return;
                    }
                }
                poleStromu.Add(strom);
            }
            foreach (var nextStrom in strom.Stromy)
            {
                NajdiNeulozeneStromy((Strom)nextStrom, ref poleStromu);
            }
        }

        // =================================================================================================================================
        #region GeneraceAVystupy

        internal void KontrolaChybCad(ArrayList poleDiluPlatneSestavy, bool bKontrolovatDuplicitniCiloveCesty, Chyby chyby)
        {
            // volani rekruze
            Hashtable docasnaMapaVyslednychCest = new Hashtable();
            // These maps are shared by all nodes checked below, so the checks can compare each
            // node against those seen before it.
            Hashtable docasnaMapaVyslednychNazvuSouboru = new Hashtable();
            Hashtable docasnaMapaPotrebnychRidicichTab = new Hashtable();
            Strom hlavniStrom = NajdiHlavniStrom();

            Uzel hlavniSestava = null;
            if (evriVanView.DostupnostGenMapSouboru)
            {
                // With the generation map feature, the main tree must have exactly one valid
                // assembly directly under its root. On a second one the error is reported and
                // hlavniSestava is reset to null, which turns off the containment check for the
                // nodes.
                bool chybaNalezena = false;
                foreach (Uzel uzelHlavnihoStromu in hlavniStrom.Koren.Nodes)
                {
                    if (uzelHlavnihoStromu.JePlatny && uzelHlavnihoStromu.TypUzlu == TypUzlu.eSestava)
                    {
                        if (hlavniSestava != null)
                        {
                            chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1,
                                "Struktura '" + hlavniStrom.Koren.Strom.NazevStromu(false) + "' musí pod kořenem obsahovat právě jeden platný prvek typu sestava.",
                                MistoAplikace.eKonfigurace, hlavniStrom.Koren, TypChyby.eChyba));
                            chybaNalezena = true;
                            break;
                        }
                        hlavniSestava = uzelHlavnihoStromu;
                    }
                }
                if (!chybaNalezena)
                {
                    if (hlavniSestava == null)
                    {
                        chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1,
                        "Struktura '" + hlavniStrom.Koren.Strom.NazevStromu(false) + "' neobsahuje pod kořenem žádný platný prvek typu sestava.",
                        MistoAplikace.eStrom, hlavniStrom.Koren, TypChyby.eChyba));
                    }
                    else
                    {
                        // The main assembly must have at least one valid CAD file used as a 3D
                        // assembly or a 3D model.
                        bool bNalezenPlatnyCadSoubor = false;
                        foreach (CadSoubor cs in hlavniSestava.CADsoubory.PoleCadSouboru)
                        {
                            if (cs.PodminkaPlatnosti.HodnotaJakoBoolean())
                            {
                                if (cs.PouzitiCADSouboru == PouzitiCadSouboru.e3Dsestava || cs.PouzitiCADSouboru == PouzitiCadSouboru.e3Dmodel)
                                {
                                    bNalezenPlatnyCadSoubor = true;
                                    break;
                                }
                            }
                        }
                        if (!bNalezenPlatnyCadSoubor)
                        {
                            chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1,
                                "Prvek '" + hlavniSestava.VratitBlizsiNazevUzlu() + "', který reprezentuje hlavní sestavu, musí obsahovat platný CAD soubor typu sestava nebo model.",
                                MistoAplikace.eKonfigurace, hlavniSestava, TypChyby.eChyba));
                        }
                    }
                }
                else
                {
                    hlavniSestava = null;
                }
            }

            hlavniStrom.KontrolaChybCadUzlu(poleDiluPlatneSestavy,
                ref docasnaMapaVyslednychCest, ref docasnaMapaVyslednychNazvuSouboru, ref docasnaMapaPotrebnychRidicichTab,
                hlavniSestava, bKontrolovatDuplicitniCiloveCesty,
                chyby);

            // kontrola řídících tabulek
            foreach (string key in docasnaMapaPotrebnychRidicichTab.Keys)
            {
                // Only entries whose value is an ArrayList are reported. Each element names a CAD
                // file and its node that need a control table which is not being generated.
                if (docasnaMapaPotrebnychRidicichTab[key] as ArrayList != null)
                {
                    // je zde chybějící tabulka
                    foreach (CadSouborUzel csdp in ((ArrayList)docasnaMapaPotrebnychRidicichTab[key]))
                    {
                        chyby.ZapisChybu(new ChybaCadSoubor(RezimVystupu.eRezim1,
                            "CAD soubor '" + csdp.cs.VyslednaCesta() + "' vyžaduje řídící XLS tabulku '" + key + "', která v tuto chvíli není generována.",
                            TypChyby.eChyba, csdp.uzel, csdp.cs));
                    }
                }
            }
        }

        /// <summary>
        /// Runs per-node checks over the given valid parts and assemblies: containment in the main
        /// assembly and required properties when the generation map feature is on, and CAD file
        /// checks when CAD is available.
        /// </summary>
        private void KontrolaChybCadUzlu(
            ArrayList poleDiluPlatneSestavy, 
            ref Hashtable mapaVyslednychCest,
            ref Hashtable mapaNazvuVyslednychSouboru,
            ref Hashtable mapaPotrebnychRidicichTab,
            Uzel uzelHlavniSestavy, 
            bool bKontrolovatDuplicitniCiloveCesty, 
            Chyby chyby)
        {

            foreach (Uzel uzel in poleDiluPlatneSestavy)
            {
                if (evriVanView.DostupnostGenMapSouboru)
                {
                    // kontrola jestli všechny sestavy a díly jsou uvnitř hlavní sestavy
                    if (uzel.TypUzlu == TypUzlu.eSestava || uzel.TypUzlu == TypUzlu.eDil)
                    {
                        // The walk goes up through parents. At the root of an attached tree it
                        // jumps to that tree's connection node in the parent tree, so parts inside
                        // attached trees are found inside the main assembly.
                        if (uzelHlavniSestavy != null && uzel != uzelHlavniSestavy)
                        {
                            bool uvnitrHlavniSestavy = false;
                            Uzel nadrazenyUzel = uzel.Parent;
                            while (nadrazenyUzel != null)
                            {
                                if (nadrazenyUzel == uzelHlavniSestavy)
                                {
                                    uvnitrHlavniSestavy = true;
                                    break;
                                }
                                if (nadrazenyUzel.Parent == null && nadrazenyUzel.TypUzlu == TypUzlu.eKoren && nadrazenyUzel.Strom.PropojovaciUzel != null)
                                {
                                    nadrazenyUzel = nadrazenyUzel.Strom.PropojovaciUzel; // jedin kořen nemá ukázku na propojení, propojovací uzel jenom v instanci
                                }
                                else
                                {
                                    nadrazenyUzel = nadrazenyUzel.Parent;
                                }
                            }

                            if (!uvnitrHlavniSestavy)
                            {
                                chyby.ZapisChybu(new ChybaStrom(
                                   RezimVystupu.eRezim1,
                                   "Prvek '" + uzel.VratitBlizsiNazevUzlu() + "' se nachází mimo prvek '" + uzelHlavniSestavy.VratitBlizsiNazevUzlu() + "', který reprezentuje hlavní sestavu.",
                                   MistoAplikace.eStrom,
                                   uzel, TypChyby.eChyba));
                            }
                        }

                        // kontrola povinných vlastností a pak nesmí být dvě/vícy parametry se stejným nastavením
                        Parametr dbPartNo = null;
                        // Each of db_part_no, db_part_name, db_part_desc, db_part_rev and
                        // import_folder must be defined exactly once. A second definition is an
                        // error on that parameter, and properties without a type are skipped.
                        Parametr dbPartName = null;
                        Parametr dbPartDesc = null;
                        Parametr dbPartRev = null;
                        Parametr importFolder = null;

                        foreach (Parametr p in uzel.Vlastnosti.Parametry)
                        {
                            if (p.VlastnostTyp == null) continue;
                            if (p.VlastnostTyp.Nazev == "db_part_no")
                            {
                                if (dbPartNo != null)
                                {
                                    chyby.ZapisChybu(new ChybaParametrUzel(
                                        RezimVystupu.eRezim1,
                                        "V prvku '" + uzel.VratitBlizsiNazevUzlu() + "' je nadefinováno více vlastností typu 'db_part_no'.",
                                        TypChyby.eChyba, p, uzel));
                                }
                                else
                                {
                                    dbPartNo = p;
                                }
                            }
                            else if (p.VlastnostTyp.Nazev == "db_part_name")
                            {
                                if (dbPartName != null)
                                {
                                    chyby.ZapisChybu(new ChybaParametrUzel(
                                        RezimVystupu.eRezim1,
                                        "V prvku '" + uzel.VratitBlizsiNazevUzlu() + "' je nadefinováno více vlastností typu 'db_part_name'.",
                                        TypChyby.eChyba, p, uzel));
                                }
                                else
                                {
                                    dbPartName = p;
                                }
                            }
                            else if (p.VlastnostTyp.Nazev == "db_part_desc")
                            {
                                if (dbPartDesc != null)
                                {
                                    chyby.ZapisChybu(new ChybaParametrUzel(
                                        RezimVystupu.eRezim1,
                                        "V prvku '" + uzel.VratitBlizsiNazevUzlu() + "' je nadefinováno více vlastností typu 'db_part_desc'.",
                                        TypChyby.eChyba, p, uzel));
                                }
                                else
                                {
                                    dbPartDesc = p;
                                }
                            }
                            else if (p.VlastnostTyp.Nazev == "db_part_rev")
                            {
                                if (dbPartRev != null)
                                {
                                    chyby.ZapisChybu(new ChybaParametrUzel(
                                        RezimVystupu.eRezim1,
                                        "V prvku '" + uzel.VratitBlizsiNazevUzlu() + "' je nadefinováno více vlastností typu 'db_part_rev'.",
                                        TypChyby.eChyba, p, uzel));
                                }
                                else
                                {
                                    dbPartRev = p;
                                }
                            }
                            else if (p.VlastnostTyp.Nazev == "import_folder")
                            {
                                if (importFolder != null)
                                {
                                    chyby.ZapisChybu(new ChybaParametrUzel(
                                        RezimVystupu.eRezim1,
                                        "V prvku '" + uzel.VratitBlizsiNazevUzlu() + "' je nadefinováno více vlastností typu 'import_folder'.",
                                        TypChyby.eChyba, p, uzel));
                                }
                                else
                                {
                                    importFolder = p;
                                }
                            }
                        }

                        if (dbPartNo == null)
                        {
                            chyby.ZapisChybu(new ChybaStrom(
                                RezimVystupu.eRezim1,
                                "V prvku '" + uzel.VratitBlizsiNazevUzlu() + "' není definována vlastnost typu 'db_part_no'.",
                                MistoAplikace.eKonfVypoctyVlastnosti,
                                uzel, TypChyby.eChyba));
                        }
                        if (dbPartName == null)
                        {
                            chyby.ZapisChybu(new ChybaStrom(
                                RezimVystupu.eRezim1,
                                "V prvku '" + uzel.VratitBlizsiNazevUzlu() + "' není definována vlastnost typu 'db_part_name'.",
                                MistoAplikace.eKonfVypoctyVlastnosti,
                                uzel, TypChyby.eChyba));
                        }
                        else
                        {
                            // Name and revision must also have a non-blank result. A blank one is
                            // only a warning, while a missing definition is an error.
                            if (dbPartName.VratitVysledekJakoRetezec().Trim() == "")
                            {
                                chyby.ZapisChybu(new ChybaParametrUzel(
                                   RezimVystupu.eRezim1,
                                   "V prvku '" + uzel.VratitBlizsiNazevUzlu() + "' není nastavena hodnota ve vlastnosti typu 'db_part_name'.",
                                   TypChyby.eVarovani, dbPartName, uzel));
                            }
                        }
                        if (dbPartDesc == null)
                        {
                            chyby.ZapisChybu(new ChybaStrom(
                                RezimVystupu.eRezim1,
                                "V prvku '" + uzel.VratitBlizsiNazevUzlu() + "' není definována vlastnost typu 'db_part_desc'.",
                                MistoAplikace.eKonfVypoctyVlastnosti,
                                uzel, TypChyby.eChyba));
                        }
                        if (dbPartRev == null)
                        {
                            chyby.ZapisChybu(new ChybaStrom(
                                RezimVystupu.eRezim1,
                                "V prvku '" + uzel.VratitBlizsiNazevUzlu() + "' není definována vlastnost typu 'db_part_rev'.",
                                MistoAplikace.eKonfVypoctyVlastnosti,
                                uzel, TypChyby.eChyba));
                        }
                        else
                        {
                            if (dbPartRev.VratitVysledekJakoRetezec().Trim() == "")
                            {
                                chyby.ZapisChybu(new ChybaParametrUzel(
                                   RezimVystupu.eRezim1,
                                   "V prvku '" + uzel.VratitBlizsiNazevUzlu() + "' není nastavena hodnota ve vlastnosti typu 'db_part_rev'.",
                                   TypChyby.eVarovani, dbPartRev, uzel));
                            }
                        }
                        if (importFolder == null)
                        {
                            chyby.ZapisChybu(new ChybaStrom(
                                RezimVystupu.eRezim1,
                                "V prvku '" + uzel.VratitBlizsiNazevUzlu() + "' není definována vlastnost typu 'import_folder'.",
                                MistoAplikace.eKonfVypoctyVlastnosti,
                                uzel, TypChyby.eChyba));
                        }
                    }
                }

                if (evriVanView.DostupnostCAD)
                {
                    // The three maps are passed by reference and shared across all nodes, so
                    // duplicate target paths and names can be found between nodes.
                    uzel.CADsoubory.KontrolaChyb(uzel,
                        CadView.CestaCADKnihovna, true, true, true, false, null,
                        ref mapaVyslednychCest,
                        ref mapaNazvuVyslednychSouboru,
                        ref mapaPotrebnychRidicichTab,
                        m_cadView.TypyVlastnosti,
                        bKontrolovatDuplicitniCiloveCesty, ref chyby);
                }
            }
        }

        /// <summary>
        /// Chooses the parts list through unique numbering when that is available and otherwise
        /// through the standard walk. Then it runs one kind of output for each node.
        /// </summary>
        internal void DelejVystupy(TypVystupu vystup, string cadKnihovna, string pracAdresar, Hashtable mapaJizVygenerovanychSablonVykresu, ArrayList provedeneAkce, ref Chyby chyby)
        {                       
            ArrayList poleDiluPlatneSestavy;
            if (evriVanView.DostupnostDatabaseCisel)
            {
                poleDiluPlatneSestavy = m_unikatniCisla.ZiskatPoleDiluPlatneSestavy(chyby);
            }
            else
            {
                poleDiluPlatneSestavy = ZiskatPoleDiluPlatneSestavyStandard(chyby);
            }
                        
            foreach (Uzel diloSestava in poleDiluPlatneSestavy)
            {
                // The three flags follow the output types: 3D files set the first, 2D drawings the
                // second and XLS the third. eCADsouboryVse sets the first two, and eCADstrom only
                // creates directories, with all three set.
                if (vystup == TypVystupu.eCADstrom)
                {
                    diloSestava.CADsoubory.VytvorAdresarovouStrukturu(pracAdresar, true, true, true, provedeneAkce, diloSestava);
                }
                else if (vystup == TypVystupu.eCADsouboryVse)
                {
                    diloSestava.CADsoubory.VytvorAdresarovouStrukturu(pracAdresar, true, true, false, provedeneAkce, diloSestava);
                    diloSestava.CADsoubory.VykopirujAzkonkretizujPlatneSoubory(cadKnihovna, pracAdresar, true, true, false, provedeneAkce, diloSestava, ref chyby);
                }
                else if (vystup == TypVystupu.eCADsoubory3D)
                {
                    diloSestava.CADsoubory.VytvorAdresarovouStrukturu(pracAdresar, true, false, false, provedeneAkce, diloSestava);
                    diloSestava.CADsoubory.VykopirujAzkonkretizujPlatneSoubory(cadKnihovna, pracAdresar, true, false, false, provedeneAkce, diloSestava, ref chyby);
                }
                else if (vystup == TypVystupu.eCADsoubory2Dvykresy)
                {
                    diloSestava.CADsoubory.VytvorAdresarovouStrukturu(pracAdresar, false, true, false, provedeneAkce, diloSestava);
                    diloSestava.CADsoubory.VykopirujAzkonkretizujPlatneSoubory(cadKnihovna, pracAdresar, false, true, false, provedeneAkce, diloSestava, ref chyby);
                }
                else if (vystup == TypVystupu.eXLS)
                {
                    diloSestava.CADsoubory.VytvorAdresarovouStrukturu(pracAdresar, false, false, true, provedeneAkce, diloSestava);
                    diloSestava.CADsoubory.VykopirujAzkonkretizujPlatneSoubory(cadKnihovna, pracAdresar, false, false, true, provedeneAkce, diloSestava, ref chyby);
                }
                else if (vystup == TypVystupu.eCADsouboryNajit2DvykresySablonyPlatne)
                {
                    diloSestava.CADsoubory.NajitPlatneSablonyVykresu(provedeneAkce,  diloSestava);
                }
                else if (vystup == TypVystupu.eCADsoubory2DvykresySablonyPlatne)
                {
                    diloSestava.CADsoubory.VykopirovatPlatneSablonyVykresu(cadKnihovna, pracAdresar, mapaJizVygenerovanychSablonVykresu, provedeneAkce, diloSestava, ref chyby);
                }
                else if (vystup == TypVystupu.eAdrStrukturyDXF)
                {
                    diloSestava.DXFSoubory.VytvorAdresarovouStrukturu(pracAdresar, provedeneAkce, diloSestava);
                }
                else if (vystup == TypVystupu.eDXFDokumenty)
                {
                    diloSestava.DXFSoubory.VytvorAdresarovouStrukturu(pracAdresar, provedeneAkce, diloSestava);
                    diloSestava.DXFSoubory.VykopirujAzkonkretizujPlatneSoubory(cadKnihovna, pracAdresar, provedeneAkce, diloSestava, ref chyby);
                }
            }
        }

        /// <summary>
        /// Provádí výstup příloh
        /// </summary>
        /// <param name="vystupFiltrCasti">Filtr pro založení pouze určitých typů příloh</param>
        /// <param name="bPouzeAdresarovaStruktura">Založí pouze adresářovou strukturu bez platných souborů</param>
        /// <param name="knihovnaCesta"></param>
        /// <param name="pracAdresar"></param>
        /// <param name="provedeneAkce"></param>
        /// <param name="chyby"></param>
        internal void DelejVystupyPrilohy(List<TypPrilohy> vystupFiltrCasti, bool bPouzeAdresarovaStruktura, string knihovnaCesta, string pracAdresar, ArrayList provedeneAkce, ref Chyby chyby)
        {
            // Covers every valid node of the whole project, not only parts and assemblies. With
            // bPouzeAdresarovaStruktura only the directories are created.
            ArrayList poleUzlu = ZiskatPolePlatnychUzlu();            

            foreach (Uzel uzel in poleUzlu)
            {
                uzel.Prilohy.VytvorAdresarovouStrukturu(pracAdresar, vystupFiltrCasti, provedeneAkce, uzel);
                if (!bPouzeAdresarovaStruktura)
                {
                    uzel.Prilohy.VykopirujPlatneSoubory(knihovnaCesta, pracAdresar, vystupFiltrCasti, provedeneAkce, uzel, ref chyby);
                }
            }
        }
        #endregion

        private ParametrPodminkaUzlu VratPodminkuPlatnostiProNovyUzel(string defaultniID)
        {
            // The base name is "P_" plus the ID, so ID 8 starts from "P_8". The condition is
            // registered at once, so later names avoid it. It is enqueued for solving by the
            // caller.
            string nazevParametru = m_vypocetParametru.VratNepouzityNazev("P_" + defaultniID);

            // vytvoreni parametru pro pouziti v uzlu
            ParametrPodminkaUzlu podmPrompt = ParametrPodminkaUzlu.VytvorPlatnouPodminkuPlatnosti(null);

            // pridani nazvu do registru problemovych parametru (kvuli budoucim konfliltum)
            podmPrompt.Nazev = nazevParametru;
            m_vypocetParametru.ZaznamenatExistenciParametru(podmPrompt);

            return podmPrompt;
        }

        public Prirazeni JePouzitVstupniParametrVPropojeni(Parametr par)
        {
            // For the main tree there is no connection node, so the result is null. Otherwise an
            // assignment is returned only when the connection node maps this parameter's name and
            // the assignment is resolved to a parameter.
            if (m_propojovaciUzel == null)
            {
                return null;
            }
            if (m_propojovaciUzel.MapaPrirazeniDoVstupnichParam.ContainsKey(par.Nazev))
            {
                if (m_propojovaciUzel.MapaPrirazeniDoVstupnichParam[par.Nazev].Parametr != null)
                {
                    return m_propojovaciUzel.MapaPrirazeniDoVstupnichParam[par.Nazev];
                }
            }
            return null;
        }
        internal bool JeMozneStromUlozit(bool bVcetnePodrizenych, Chyby chyby)
        {
            // Saving is allowed exactly when the check adds no new entry to chyby. Errors already
            // in the list do not count.
            int chybyPocatek = chyby.SeznamChyb.Count;
            ZkontrolovatPrazdnePropojovaciUzly(Koren, bVcetnePodrizenych, chyby);
            return (chybyPocatek == chyby.SeznamChyb.Count);
        }
        private void ZkontrolovatPrazdnePropojovaciUzly(Uzel uzel, bool bVcetnePodrizenych, Chyby chyby)
        {
            // A connection node without a tree is an error. With bVcetnePodrizenych, attached
            // trees are checked recursively through their own JeMozneStromUlozit.
            if (uzel.TypUzlu == TypUzlu.ePropojeni && uzel.PripojenyStrom == null)
            {
                chyby.ZapisChybu(new ChybaStrom(
                   RezimVystupu.eRezim1, 
                   "Ve struktuře '" + uzel.Strom.NazevStromu(false) + "' se nachází propojovací prvek '" + uzel.VratitBlizsiNazevUzlu() + "' bez připojené struktury.",
                   MistoAplikace.eStrom,
                   uzel, 
                   TypChyby.eChyba));
            }
            else if (uzel.TypUzlu == TypUzlu.ePropojeni & bVcetnePodrizenych)
            {
                uzel.PripojenyStrom.JeMozneStromUlozit(bVcetnePodrizenych, chyby);
            }
            foreach (Uzel pod in uzel.Nodes)
            {
                ZkontrolovatPrazdnePropojovaciUzly(pod, bVcetnePodrizenych, chyby);
            }
        }

        /// <summary>
        /// Najde propojovaci uzly ve stromu (pripadne i v pripojenych podstromech) a ulozi je do predaneho pole
        /// </summary>
        /// <param name="uzel"></param>
        /// <param name="bPouzeNastavene"></param>
        /// <param name="bVcPodstromu"></param>
        /// <param name="polePropojovacichUzlu"></param>
        internal void NajitPropojovaciUzlyVeStromu(Uzel uzel, bool bPouzeNastavene, bool bVcPodstromu, ref ArrayList polePropojovacichUzlu)
        {
            // bPouzeNastavene keeps only connection nodes that have a tree. bVcPodstromu also
            // searches inside attached trees before the node's own children.
            if (uzel.TypUzlu == TypUzlu.ePropojeni)
            {
                if (!bPouzeNastavene || (bPouzeNastavene && uzel.PripojenyStrom != null))
                {
                    polePropojovacichUzlu.Add(uzel);
                }
                if (bVcPodstromu && uzel.PripojenyStrom != null)
                {
                    uzel.PripojenyStrom.NajitPropojovaciUzlyVeStromu(uzel.PripojenyStrom.Koren, bPouzeNastavene, bVcPodstromu, ref polePropojovacichUzlu);
                }
            }
            foreach (Uzel poduzel in uzel.Nodes)
            {
                NajitPropojovaciUzlyVeStromu(poduzel, bPouzeNastavene, bVcPodstromu, ref polePropojovacichUzlu);
            }
        }
        /// <summary>
        /// Najde všechny stromy v projektu, které lze připojit pro dotyčný strom. 
        /// Tj. které neobsahují odkaz na jiný propojovací uzel (vedoucí přes tento aktuální uzel), ale samotný tento
        /// uzel nevrátí a neobsahují odkazy na sebe sama.
        /// </summary>
        /// <returns></returns>
        public ArrayList NajdiVsechnyPripojitelneJizOtevreneStromy()
        {
            // Offers one instance per distinct path in the project. This tree's own file is
            // skipped, and so is any tree that fails the directory or cycle rule.
            ArrayList pole = new ArrayList();
            Hashtable mapaNalezenychStromu = new Hashtable();
            NajdiVsechnyStromy(NajdiHlavniStrom(), ref mapaNalezenychStromu);
            foreach (Strom strom in mapaNalezenychStromu.Values)
            {
                if (!strom.JeStromZeStejnehoSouboru(this))
                {
                    if (StromMuzeBytPripojen(this, strom))
                    {
                        pole.Add(strom);
                    }
                }
            }
            return pole;
        }
        
        internal Dictionary<string, Parametr> NajitVsechnyKonstantyStromu()
        {
            // Returns this tree's constant parameters keyed by name.
            Dictionary<string, Parametr> mapaKonstant = new Dictionary<string, Parametr>();
            foreach (Parametr par in m_vypocetParametru.MapaVsechPouzitelnychParametruVeStromu.Values)
            {
                if (par.JeKonstanta) 
                {
                    mapaKonstant.Add(par.Nazev, par);
                }
            }
            return mapaKonstant;
        }
        /// <summary>
        /// Keyed by file name. A second instance of the same file is skipped together with its
        /// attached trees, since the first instance already added them.
        /// </summary>
        private void NajitVsechnyKonstantyVeStromech(Strom strom, ref Dictionary<string, Dictionary<string, Parametr>> mapaKonstantVeStromech)
        {
            if (mapaKonstantVeStromech.ContainsKey(strom.JmenoSouboru))
            {
                return;
            }
            mapaKonstantVeStromech.Add(strom.JmenoSouboru, strom.NajitVsechnyKonstantyStromu());

            foreach (Strom podr in strom.Stromy)
            {
                NajitVsechnyKonstantyVeStromech(podr, ref mapaKonstantVeStromech);
            }
        }
        /// <summary>
        /// The file has AUTOR and DATUM lines (dd.MM.yyyy) and then one line per constant: tree
        /// name, constant name and formula, separated by tabs. This tree's own file gets an empty
        /// tree field, so "\tL\t120" can be read back into a tree with a different name.
        /// </summary>
        internal bool UlozitKonstantyDoSouboru(string cesta, string uzivatel, DateTime datum, Chyby chyby)
        {
            Dictionary<string, Dictionary<string, Parametr>> mapaKonstantVeStromech = new Dictionary<string, Dictionary<string, Parametr>>();
            NajitVsechnyKonstantyVeStromech(this, ref mapaKonstantVeStromech);

            try
            {
                Encoding enc = Encoding.Unicode;
                using (StreamWriter sw = new StreamWriter(cesta, false, enc))
                {
                    sw.WriteLine("AUTOR" + TAB + uzivatel);
                    sw.WriteLine("DATUM" + TAB + datum.ToString("dd.MM.yyyy"));

                    foreach (string strom in mapaKonstantVeStromech.Keys)
                    {
                        string stromProZapis = strom;
                        if (JmenoSouboru == strom) 
                        {
                            // aktualni strom ma identifikator prazdný
                            stromProZapis = "";
                        }
                        foreach (Parametr par in mapaKonstantVeStromech[strom].Values)
                        {
                            sw.WriteLine(stromProZapis + TAB + par.Nazev + TAB + par.Vzorec);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1,
                    "Nepodařilo se uložit hodnoty konstant do souboru '" + cesta + "': " + e.Message,
                    MistoAplikace.eStrom, this, TypChyby.eChyba));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Pokud nastane chyba, pak vrací false a v chybových hlášení jsou uvedeny detaily chyby
        /// </summary>
        /// <param name="cesta"></param>
        /// <param name="chyby"></param>
        /// <returns></returns>
        internal bool NacistKonstantyZeSouboru(string cesta, Chyby chyby)
        {
            // Tree names in the read data are matched without regard to case. An empty tree field
            // stands for this tree, only lines with exactly three fields count, and for a constant
            // listed twice the first value wins.
            Dictionary<string, Dictionary<string, string>> nacitanaData = new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);
            string autor = "";
            string datum = "";
            try
            {
                Encoding enc = Encoding.Unicode;
                using (StreamReader sr = new StreamReader(cesta, enc))
                {
                    char[] delimiter = new char[] { '\t' };
                    // The first two lines are treated as header lines only when they start with
                    // AUTOR or DATUM. Otherwise they are just skipped, because the loop below
                    // starts with the third line.
                    string radka = sr.ReadLine();
                    if (radka.StartsWith("AUTOR"))
                    {
                        string[] arPar = radka.Split(delimiter);
                        if (arPar.Length == 2)
                        {
                            autor = arPar[1];
                        }
                    }
                    radka = sr.ReadLine();
                    if (radka.StartsWith("DATUM"))
                    {
                        string[] arPar = radka.Split(delimiter);
                        if (arPar.Length == 2)
                        {
                            datum = arPar[1];
                        }                        
                    }
                    
                    while (!sr.EndOfStream)
                    {
                        radka = sr.ReadLine();

                        string[] parametry = radka.Split(delimiter);

                        if (parametry.Length == 3)
                        {
                            string nazevStrom = parametry[0].Trim();
                            if (nazevStrom == "") nazevStrom = JmenoSouboru;
                            string nazevKonstanty = parametry[1].Trim();
                            string vzorec = parametry[2].Trim();

                            if (!nacitanaData.ContainsKey(nazevStrom))
                            {
                                nacitanaData.Add(nazevStrom, new Dictionary<string, string>());
                            }
                            if (!nacitanaData[nazevStrom].ContainsKey(nazevKonstanty)) 
                            {
                                nacitanaData[nazevStrom].Add(nazevKonstanty, vzorec);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1,
                    "NAČÍTÁNÍ KONSTANT: Nepodařilo se načíst hodnoty konstant ze souboru '" + cesta + "': " + e.Message,
                    MistoAplikace.eStrom, this, TypChyby.eChyba));
                return false;
            }

            // Trees are gathered by full path without regard to case. That lets the report below
            // find them by directory plus name.
            Hashtable mapaKonstantVeStromech = new Hashtable(StringComparer.OrdinalIgnoreCase);
            NajdiVsechnyStromy(this, ref mapaKonstantVeStromech);

            // The user reviews the values first. Cancel stops the import before any constant is
            // changed.
            frmPrehledNacitanychKonstant frm = new frmPrehledNacitanychKonstant(nacitanaData, mapaKonstantVeStromech, autor, datum);
            if (frm.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
            {
                return false;
            }

            // Each tree receives its values by file name. A tree with no data gets an empty set,
            // which marks all its constants as missing.
            bool uspech = true;
            foreach (Strom s in mapaKonstantVeStromech.Values)
            {
                Dictionary<string, string> dataStromu = null;
                if (nacitanaData.ContainsKey(s.JmenoSouboru))
                {
                    dataStromu = nacitanaData[s.JmenoSouboru];
                }
                else
                {
                    chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim1,
                        "NAČÍTÁNÍ KONSTANT: Soubor neobsahuje hodnoty konstant pro strukturu '" + s.JmenoSouboru + "'.",
                        MistoAplikace.eStrom, TypChyby.eInfo));
                    dataStromu = new Dictionary<string, string>();
                }

                if (!NacistKonstantyDoStromu(s, dataStromu, chyby)) 
                { 
                    uspech = false; 
                };
            }

            // hlaseni o konstantach, ktere nebyly nacteny nebo v projektu neexistuji
            foreach (string strom in nacitanaData.Keys)
            {
                // After NacistKonstantyDoStromu, what is left in each set is either an unknown
                // constant from the file (a non-null value) or a constant of the tree that got no
                // value (a null marker). Any leftover makes the result false.
                Dictionary<string, string> data = nacitanaData[strom];
                if (data.Count == 0)
                {
                    continue;
                }
                uspech = false;

                // The tree is found from this tree's directory plus the name from the file, which
                // matches how CelaCesta is built for attached trees.
                string stromKompletniCesta = AbsCesta + strom;

                if (!mapaKonstantVeStromech.ContainsKey(stromKompletniCesta))
                {
                    chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim1,
                        "NAČÍTÁNÍ KONSTANT: Soubor obsahuje množinu hodnot konstant pro strukturu '" + strom + "', která v aktuálním projektu neexistuje.",
                        MistoAplikace.eStrom, TypChyby.eInfo));
                    continue;
                }
                foreach (string jmKo in data.Keys)
                {
                    if (data[jmKo] != null) 
                    {
                        chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1,
                            "NAČÍTÁNÍ KONSTANT: Konstanta '" + jmKo + "' ve struktuře '" + stromKompletniCesta + "' neexistuje nebo není konstantou.",
                            MistoAplikace.eStrom, mapaKonstantVeStromech[stromKompletniCesta] as Strom, TypChyby.eInfo));
                    }
                    else
                    {
                        chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1,
                            "NAČÍTÁNÍ KONSTANT: Ve struktuře '" + stromKompletniCesta + "' se nachází konstanta '" + jmKo + "', do které nebyla načtena žádná hodnota.",
                            MistoAplikace.eStrom, mapaKonstantVeStromech[stromKompletniCesta] as Strom, TypChyby.eInfo));
                    }
                }
            }

            // One recalculation after all trees are updated. It clears its list first, so it gets its own and
            // its errors follow the messages above.
            Chyby chybyPrepoctu = new Chyby();
            m_vypocetParametru.ZahajitNovyPrepocetNaZakladeZmenyPar(new Dictionary<string, Prirazeni>(), null, null, chybyPrepoctu, null, false);
            chyby.ZapisChyby(chybyPrepoctu);
            return uspech;
        }

        /// <summary>
        /// Constants missing from the data get a null marker. Found values are normalised and
        /// written into every instance of the file. The entry is removed after the last instance,
        /// so only unmatched entries remain for the report.
        /// </summary>
        private bool NacistKonstantyDoStromu(Strom s, Dictionary<string, string> mapaKonstantVPrislusnemStrome, Chyby chyby)
        {
            bool uplnaMnozinaKonstantNacetena = true;
            ArrayList roztroustruktury = NajdiPoleStromuZeStejnehoSouboru(s, true);
            foreach (string jmKo in s.NajitVsechnyKonstantyStromu().Keys)
            {
                if (!mapaKonstantVPrislusnemStrome.ContainsKey(jmKo)) 
                {
                    mapaKonstantVPrislusnemStrome.Add(jmKo, null);
                    uplnaMnozinaKonstantNacetena = false;
                    continue;
                }
                for (int i = 0; i < roztroustruktury.Count; i++)
                {
                    Strom propStrom = roztroustruktury[i] as Strom;                    
                    string hodnota = propStrom.VypocetParametru.UpravitVzorecPodleNastaveniKonstanty(mapaKonstantVPrislusnemStrome[jmKo], true);
                    Parametr par = propStrom.VypocetParametru.MapaVsechPouzitelnychParametruVeStromu[jmKo];
                    if (par != null)
                    {
                        propStrom.VypocetParametru.AktualizatVzorecParametruBezPrepoctu(par, hodnota);
                        if (i == roztroustruktury.Count - 1) 
                        {
                            // pokud je aktualizací posledního stromu, pak zničím seznam hodnot z tabulky
                            mapaKonstantVPrislusnemStrome.Remove(jmKo);
                        }                        
                    }
                }
            }
            return uplnaMnozinaKonstantNacetena;
        }

        /// <summary>
        /// Vrací všechny stromy a jim odpovídající roztroustruktury
        /// </summary>
        /// <returns></returns>
        public ArrayList NajitVsechnyStromyVProjektuVcKopii()
        {
            // For each distinct file below this tree, every instance in the project is returned
            // once, since NajdiPoleStromuZeStejnehoSouboru with true adds the searched instance to
            // the others.
            ArrayList poleStromu = new ArrayList();
            Hashtable mapaNalezenychStromu = new Hashtable();
            NajdiVsechnyStromy(this, ref mapaNalezenychStromu);
            foreach (Strom strom in mapaNalezenychStromu.Values)
            {
                poleStromu.AddRange(NajdiPoleStromuZeStejnehoSouboru(strom, true));
            }
            return poleStromu;
        }

        internal void HledatText(string hledanyText, bool bRozlisovatMalaVelka, bool bCeleSlovo, bool bHledatVPodstromech,
            MistoAplikace mistoHledani, ref ArrayList vysledky)
        {
            // nastavení schema
            if (bSchema)
            {
                // In a schema tree, layer names are searched first, and only when the searched
                // place is everything or the schema settings.
                foreach (jsHladina hladina in m_hladinyVCD.SeznamHladin)
                {
                    if (mistoHledani == MistoAplikace.eVse || mistoHledani == MistoAplikace.eKonfSchemataNastaveni)
                    {
                        if (Global.ObsahujeRetezec(hladina.Jmeno, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(
                                new Vyskyt(
                                new MistoUdalosti(MistoAplikace.eKonfSchemataNastaveni, Koren, hladina),
                                hladina.Jmeno));
                        }
                    }
                }
            }

            // uzly nebo hledatText
            HledatText(m_koren, hledanyText, bRozlisovatMalaVelka, bCeleSlovo, bHledatVPodstromech, mistoHledani, ref vysledky);
        }
        /// <summary>
        /// The order is the node, then its children, then the attached tree when
        /// bHledatVPodstromech is true, so results follow the order in the tree view.
        /// </summary>
        private void HledatText(Uzel uzel, string hledanyText, bool bRozlisovatMalaVelka, bool bCeleSlovo, bool bHledatVPodstromech,
            MistoAplikace mistoHledani, ref ArrayList vysledky)
        {
            uzel.HledatText(hledanyText, bRozlisovatMalaVelka, bCeleSlovo, mistoHledani, ref vysledky);

            foreach (Uzel u in uzel.Nodes)
            {
                HledatText(u, hledanyText, bRozlisovatMalaVelka, bCeleSlovo, bHledatVPodstromech, mistoHledani, ref vysledky);
            }
            if (uzel.TypUzlu == TypUzlu.ePropojeni && uzel.PripojenyStrom != null && bHledatVPodstromech)
            {
                uzel.PripojenyStrom.HledatText(hledanyText, bRozlisovatMalaVelka, bCeleSlovo, bHledatVPodstromech, mistoHledani, ref vysledky);
            }
        }

        /// <summary>
        /// Provede rekurzivní hledání v uzlu včetně podřazených s jedinou výjimkou, že
        /// se nevkládají výsledky z daného uzlu. Pokud se daný uzel objevuje jako jiný
        /// objekt v nadřazených nebo podřazených uzlech, pak jsou jeho nalezena výskytu přítomna
        /// </summary>
        /// <param name="uzel"></param>
        /// <param name="bVcetnePotomku"></param>
        /// <returns></returns>
        public ArrayList NajitVyskytyParametruUzluMimoNej(Uzel uzel, bool bVcetnePotomku)
        {
            // Takes the parameters of the node, and of its descendants when asked, and looks for
            // their uses in the rest of this tree. The examined nodes themselves are skipped.
            ArrayList poleVyskytu = new ArrayList();
            
            // rozdělení na kategorie
            ArrayList poleProverovanychUzlu = new ArrayList();
            if (bVcetnePotomku)
            {
                NajitVsechnyPotomky(uzel, ref poleProverovanychUzlu);
            }
            else
            {
                poleProverovanychUzlu.Add(uzel);
            }

            // vratim parametry v uzlech
            ArrayList poleParametru = new ArrayList(); // vsechny parametry v procesu hledani
            foreach (Uzel uzelProverovany in poleProverovanychUzlu)
            {
                poleParametru.AddRange(uzelProverovany.VratPouzitelneParametryUzlu().Values);
            }

            // hledam vyskyty parametru
            foreach (Parametr par in poleParametru)
            {
                poleVyskytu.AddRange(NajitVsechnyVyskytyParametru(par, poleProverovanychUzlu));
            }
            return poleVyskytu;
        }
        /// <summary>
        /// Adds the node itself first and then all its descendants in pre-order.
        /// </summary>
        private void NajitVsechnyPotomky(Uzel uzel, ref ArrayList polePotomku)
        {
            polePotomku.Add(uzel);
            foreach (Uzel u in uzel.Nodes)
            {
                NajitVsechnyPotomky(u, ref polePotomku);
            }
        }
        /// <summary>
        /// Vrací pole instancí třídy Vyskyt parametru zadaného parametru (včetli jeho samotehkého parametru,) vyhledaný v jistých uzlech. Metoda nehledá vývskyty parametru VstupParPodstrom v pripojenych stromech,
        /// jsou zde uvedeny všechny uzly propojovaciho uzlu
        /// </summary>
        /// <param name="parametr"></param>
        /// <param name="neprohledavaneUzly">Platí to uzly, na kterém se parametr parametr efektivně nachází nebo je z našeho pohledů z nižších úrovní.</param>
        /// <returns></returns>
        public ArrayList NajitVsechnyVyskytyParametru(Parametr parametr, ArrayList neprohledavaneUzly)
        {
            // Searches only this tree from its root and does not enter attached trees. Excluded
            // nodes are skipped, but their children are still searched.
            ArrayList listVyskytu = new ArrayList();
            NajitVyskytyParametru(Koren, parametr, neprohledavaneUzly, ref listVyskytu);
            return listVyskytu;
        }
        private void NajitVyskytyParametru(Uzel uzel, Parametr parametr, ArrayList neprohledavaneUzly, ref ArrayList seznamVyskytuParam)
        {
            if (!neprohledavaneUzly.Contains(uzel))
            {
                uzel.NajitVyskytParametru(parametr, ref seznamVyskytuParam);
            }

            foreach (Uzel u in uzel.Nodes)
            {
                NajitVyskytyParametru(u, parametr, neprohledavaneUzly, ref seznamVyskytuParam);
            }
        }

        /// <summary>
        /// Používáno generátorem polí
        /// </summary>
        /// <param name="nazev"></param>
        /// <param name="vysledky"></param>
        internal void NajitVsechnyParametryPodleJmena(string nazev, bool bRozlisovatMalaVelka, bool bCeleSlovo, bool bProhledavatPodstromy, 
            ref ArrayList vysledky)
        {
            NajitVsechnyParametryPodleJmena(Koren, nazev, bRozlisovatMalaVelka, bCeleSlovo, bProhledavatPodstromy, ref vysledky);
        }
        /// <summary>
        /// Same walk as HledatText: the node, then its children, then the attached tree when
        /// bProhledavatPodstromy is true.
        /// </summary>
        private void NajitVsechnyParametryPodleJmena(Uzel uzel, string nazev, bool bRozlisovatMalaVelka, bool bCeleSlovo, bool bProhledavatPodstromy, 
            ref ArrayList vysledky)
        {
            uzel.NajitParametryPodleNazvu(nazev, bRozlisovatMalaVelka, bCeleSlovo, ref vysledky);

            foreach (Uzel u in uzel.Nodes)
            {
                NajitVsechnyParametryPodleJmena(u, nazev, bRozlisovatMalaVelka, bCeleSlovo, bProhledavatPodstromy, ref vysledky);
            }
            if (uzel.TypUzlu == TypUzlu.ePropojeni && uzel.PripojenyStrom != null && bProhledavatPodstromy)
            {
                uzel.PripojenyStrom.NajitVsechnyParametryPodleJmena(nazev, bRozlisovatMalaVelka, bCeleSlovo, bProhledavatPodstromy, ref vysledky);
            }
        }

        internal void NajitVsechnyVlastnostiTypu(TypVlastnosti typVlastnosti, bool bProhledavatPodstromy, ref ArrayList vysledky)
        {
            NajitVsechnyVlastnostiTypu(Koren, typVlastnosti, bProhledavatPodstromy, ref vysledky);
        }
        /// <summary>
        /// Používáno generátorem polí
        /// </summary>
        /// <param name="typVlastnosti"></param>
        /// <param name="vysledky"></param>
        private void NajitVsechnyVlastnostiTypu(Uzel uzel, TypVlastnosti typVlastnosti, bool bProhledavatPodstromy, ref ArrayList vysledky)
        {
            // unikátní čísla
            if (evriVanView.DostupnostDatabaseCisel)
            {
                if (uzel.TypUzlu == TypUzlu.eDil || uzel.TypUzlu == TypUzlu.eSestava)
                {
                    // Unique-number properties are matched by reference to the static type
                    // objects. Each match adds the node's own property of that kind.
                    if (typVlastnosti == UnikatniCislaStrom.TYP_VLASTNOSTI_POZ)
                    {
                        vysledky.Add(new Vyskyt(
                            new MistoUdalosti(MistoAplikace.eKonfVypoctyVlastnosti, uzel, uzel.UC_VlastnostPozice),
                            TypVyskytu.eDefiniceParametru, uzel.UC_VlastnostPozice));
                    }
                    if (typVlastnosti == UnikatniCislaStrom.TYP_VLASTNOSTI_MNZ)
                    {
                        vysledky.Add(new Vyskyt(
                            new MistoUdalosti(MistoAplikace.eKonfVypoctyVlastnosti, uzel, uzel.UC_VlastnostMnozstvi),
                            TypVyskytu.eDefiniceParametru, uzel.UC_VlastnostMnozstvi));
                    }
                    if (typVlastnosti == UnikatniCislaStrom.TYP_VLASTNOSTI_MJ)
                    {
                        vysledky.Add(new Vyskyt(
                            new MistoUdalosti(MistoAplikace.eKonfVypoctyVlastnosti, uzel, uzel.UC_VlastnostMnozstviMernaJedn),
                            TypVyskytu.eDefiniceParametru, uzel.UC_VlastnostMnozstviMernaJedn));
                    }
                    if (typVlastnosti == UnikatniCislaStrom.TYP_VLASTNOSTI_CM)
                    {
                        vysledky.Add(new Vyskyt(
                            new MistoUdalosti(MistoAplikace.eKonfVypoctyVlastnosti, uzel, uzel.UC_VlastnostCisloModel),
                            TypVyskytu.eDefiniceParametru, uzel.UC_VlastnostCisloModel));
                    }
                    if (typVlastnosti == UnikatniCislaStrom.TYP_VLASTNOSTI_CV)
                    {
                        vysledky.Add(new Vyskyt(
                            new MistoUdalosti(MistoAplikace.eKonfVypoctyVlastnosti, uzel, uzel.UC_VlastnostCisloVykres),
                            TypVyskytu.eDefiniceParametru, uzel.UC_VlastnostCisloVykres));
                    }
                }
            }

            // ostatní vlastnosti v uzlu
            foreach (Parametr p in uzel.Vlastnosti.Parametry)
            {
                // A null type means a search for properties without a type. Otherwise types are
                // matched by Nazev, not by reference.
                if (typVlastnosti == null && p.VlastnostTyp == null)
                {
                    // byzlo hledani "Bez hodnoty" a je nalezen prvek bez typu
                    vysledky.Add(new Vyskyt(
                        new MistoUdalosti(MistoAplikace.eKonfVypoctyVlastnosti, uzel, p),
                        TypVyskytu.eDefiniceParametru, p));
                }
                else if (typVlastnosti != null && p.VlastnostTyp != null && p.VlastnostTyp.Nazev == typVlastnosti.Nazev)
                {
                    vysledky.Add(new Vyskyt(
                        new MistoUdalosti(MistoAplikace.eKonfVypoctyVlastnosti, uzel, p),
                        TypVyskytu.eDefiniceParametru, p));
                }
            }            

            // refurzivni volani
            foreach (Uzel u in uzel.Nodes)
            {
                NajitVsechnyVlastnostiTypu(u, typVlastnosti, bProhledavatPodstromy, ref vysledky);
            }
            if (uzel.TypUzlu == TypUzlu.ePropojeni && uzel.PripojenyStrom != null && bProhledavatPodstromy)
            {
                uzel.PripojenyStrom.NajitVsechnyVlastnostiTypu(typVlastnosti, bProhledavatPodstromy, ref vysledky);
            }
        }

        internal void NajitVsechnyParametry(bool bFiltrovatTyp, TypParametru typParam, bool bPouzeNepouzite, bool bProhledavatPodstromy, 
            ref ArrayList vysledky)
        {
            NajitVsechnyParametry(Koren, bFiltrovatTyp, typParam, bPouzeNepouzite, bProhledavatPodstromy, ref vysledky);
        }
        /// <summary>
        /// Filtering is done inside each node. This method only supplies the walk order: node,
        /// children, then the attached tree when bProhledavatPodstromy is true.
        /// </summary>
        private void NajitVsechnyParametry(Uzel uzel, bool bFiltrovatTyp, TypParametru typParam, bool bPouzeNepouzite, bool bProhledavatPodstromy, ref ArrayList vysledky)
        {
            uzel.NajitVsechnyParametryUzlu(bFiltrovatTyp, bPouzeNepouzite, typParam, ref vysledky);

            foreach (Uzel u in uzel.Nodes)
            {
                NajitVsechnyParametry(u, bFiltrovatTyp, typParam, bPouzeNepouzite, bProhledavatPodstromy, ref vysledky);
            }
            if (uzel.TypUzlu == TypUzlu.ePropojeni && uzel.PripojenyStrom != null && bProhledavatPodstromy)
            {
                uzel.PripojenyStrom.NajitVsechnyParametry(bFiltrovatTyp, typParam, bPouzeNepouzite, bProhledavatPodstromy, ref vysledky);
            }
        }

        /// <summary>
        /// Používáno renderovacím strojem pro nastavení vstpního parametru podstromu
        /// </summary>
        /// <param name="nazevPar"></param>
        /// <param name="bProhledavatPodstromy"></param>
        /// <param name="vysledky"></param>
        internal void NajitReferenceNaParametrVeVsechStromech(string nazevPar, bool bProhledavatPodstromy, ref ArrayList vysledky)
        {
            // Each tree looks only for a parameter with exactly this name in its own map, then
            // passes the search to its attached trees through m_stromy.
            if (m_vypocetParametru.MapaVsechPouzitelnychParametruVeStromu.ContainsKey(nazevPar))
            {
                vysledky.AddRange(NajitVsechnyVyskytyParametru(m_vypocetParametru.MapaVsechPouzitelnychParametruVeStromu[nazevPar], new ArrayList()));
            }
            if (bProhledavatPodstromy)
            {
                foreach (Strom s in m_stromy)
                {
                    s.NajitReferenceNaParametrVeVsechStromech(nazevPar, bProhledavatPodstromy, ref vysledky);
                }
            }
        }

        #region "Generovaci soubor"
        public void TvoritPolozkyProMapovaciSoubor(ref ArrayList polePolozek, ref Chyby chyby)
        {
            TvoritPolozkyProMapovaciSoubor(Koren, ref polePolozek, ref chyby);
        }

        /// <summary>
        /// Only parts and assemblies produce items. Children are entered only when valid, but the
        /// starting node is not checked. A connection node's attached tree is entered through its
        /// root whatever the root's validity.
        /// </summary>
        public void TvoritPolozkyProMapovaciSoubor(Uzel uzel, ref ArrayList polePolozek, ref Chyby chyby)
        {
            if (uzel.TypUzlu == TypUzlu.eDil || uzel.TypUzlu == TypUzlu.eSestava)
            {
                MapovaciSouborPolozka p = uzel.VytvoritMapovaciPolozku();
                if (p != null)
                {
                    polePolozek.Add(p);
                }
            }
            foreach (Uzel podUzel in uzel.Nodes)
            {
                if (podUzel.JePlatny)
                {
                    TvoritPolozkyProMapovaciSoubor(podUzel, ref polePolozek, ref chyby);
                }
            }
            if (uzel.TypUzlu == TypUzlu.ePropojeni && uzel.PripojenyStrom != null)
            {
                uzel.PripojenyStrom.TvoritPolozkyProMapovaciSoubor(ref polePolozek, ref chyby);
            }
        }

        public MapovaciSouborPolozka ZiskatPolozkuHlavniSestavy()
        {
            Uzel hlavniSestava = null;
            // Takes the first valid assembly directly under the root, in child order.
            foreach (Uzel uzelHlavnihoStromu in m_koren.Nodes)
            {
                if (uzelHlavnihoStromu.JePlatny && uzelHlavnihoStromu.TypUzlu == TypUzlu.eSestava)
                {
                    hlavniSestava = uzelHlavnihoStromu;
                    break;
                }
            }
            return hlavniSestava.VytvoritMapovaciPolozku();
        }
        #endregion

        /// <summary>
        /// Vrací id pro přiště vkládaný nový uzel
        /// </summary>
        public int VratIDProDalsiNovyUzel()
        {
            // The highest node ID in this tree plus one. A tree with only the root, ID 0, gives 1.
            int idUzluMax = 0;
            NajitPosledniPouziteIDUzlu(m_koren, ref idUzluMax);
            return (idUzluMax + 1);
        }

        /// <summary>
        /// Ve struktuře najde největší použité číslo ID v celém stromu.
        /// </summary>       
        /// <param name="uz">Uzel od kterého se hledá</param>
        /// <param name="IDUzluMax">Aktuální maximální (výstupní parametr) </param>
        public void NajitPosledniPouziteIDUzlu(Uzel uz, ref int IDUzluMax)
        {
            // IDUzluMax keeps its starting value when no node exceeds it, so the caller's starting
            // value sets the lower bound.
            if (uz.IDuzlu > IDUzluMax)
            {
                IDUzluMax = uz.IDuzlu;
            }
            foreach (Uzel podUzel in uz.Nodes)
            {
                NajitPosledniPouziteIDUzlu(podUzel, ref IDUzluMax);
            }
        }

        // ================================================================================================
        // GETTERY + SETTERY    
        #region Gettery a settery

        public string AbsCesta
        {
            get { return m_absCesta; }
        }

        public string JmenoSouboru
        {
            get { return m_jmenoSouboru; }
        }

        public string CelaCesta
        {
            get
            {
                // Joins the two path parts, for example "C:\p\" and "sub\a.x" give "C:\p\sub\a.x".
                return AbsCesta + JmenoSouboru;
            }
        }

        public Uzel PropojovaciUzel
        {
            get { return m_propojovaciUzel; }
            set { m_propojovaciUzel = value; }
        }

        public ArrayList Stromy
        {
            get { return m_stromy; }
        }

        public Uzel Koren
        {
            get { return m_koren; }
        }

        public int CisloNasledujiciSestavy
        {
            // Next number to offer for a default name, one above the highest seen. A counter of 7
            // gives 8.
            get { return m_cisloDalsiNoveSestavy + 1; }
        }

        public int CisloNasledujicihoDilu
        {
            get { return m_cisloDalsihoNovyDil + 1; }
        }

        public int CisloNasledujicihoVypoctu
        {
            get { return m_cisloDalsiNovyVypocet + 1; }
        }

        public int CisloNasledujicihoPropojeni
        {
            get { return m_cisloDalsiNovePropojeni + 1; }
        }

        public bool StromEditovanOdPoslednihoUlozeni
        {
            get { return m_bStromEditovanOdPoslednihoUlozeni; }
            set { m_bStromEditovanOdPoslednihoUlozeni = value; }
        }

        public dbVsechnyDatabaze Databaze
        {
            get { return m_cadView.DatabaseUnikCisel; }
        }

        public CADTyp CADTyp
        {
            get { return m_CADTyp; }
            set { m_CADTyp = value; }
        }

        /// <summary>
        /// Určuje zda se 2D výkres je nedílnou součástí CAD souboru nebo zda jsou separátní
        /// </summary>
        public bool bCADvc2DVykresu
        {
            get { return m_bCADvc2DVykresu; }
            set
            {
                // The tree is marked edited only when the value really changes, so setting the
                // same value again does not create unsaved work.
                if (m_bCADvc2DVykresu != value)
                {
                    m_bStromEditovanOdPoslednihoUlozeni = true;
                }
                m_bCADvc2DVykresu = value;
            }
        }

        public VypocetParametruStromu VypocetParametru
        {
            get { return m_vypocetParametru; }
        }

        public UnikatniCislaStrom UnikatniCisla
        {
            get { return m_unikatniCisla; }
        }

        public evriVanView CadView
        {
            get { return m_cadView; }
        }

        /// <summary>
        /// Vrací název stromu ve tvaru "nazev (celaCesta)" nebo "nazev (jmenoSouboru)"; u schématu jen jméno souboru
        /// </summary>
        public string NazevStromu(bool bAbsCesta)
        {
            // A schema is named only by its file. Other trees use the connection node's name or,
            // for the main tree, the root's name, followed by the path in parentheses, for example
            // "Rám (sub\a.x)".
            if (m_bSchema)
            {
                return JmenoSouboru;
            }

            string jmenoStromu = "";
            if (m_propojovaciUzel != null)
            {
                jmenoStromu = m_propojovaciUzel.Nazev;
            }
            else
            {
                jmenoStromu = Koren.Nazev;
            }
            if (bAbsCesta)
            {
                jmenoStromu += " (" + CelaCesta + ")";
            }
            else
            {
                jmenoStromu += " (" + JmenoSouboru + ")";
            }
            return jmenoStromu;
        }

        /// <summary>
        /// Walks from the main tree whichever instance it is called on. An invalid node cuts off
        /// its whole subtree, including any tree attached there.
        /// </summary>
        internal ArrayList ZiskatPoleDiluPlatneSestavyStandard(Chyby chyby)
        {
            Strom hlavniStrom = NajdiHlavniStrom();
            ArrayList poleDiluSestavy = new ArrayList();
            ZiskatPoleDiluPlatneSestavyStandard(hlavniStrom.Koren, ref poleDiluSestavy, chyby);
            return poleDiluSestavy;
        }
        private void ZiskatPoleDiluPlatneSestavyStandard(Uzel uzel, ref ArrayList poleDiluSestavy, Chyby chyby)
        {
            if (!uzel.JePlatny)
            {
                return;
            }
            if (uzel.TypUzlu == TypUzlu.eSestava || uzel.TypUzlu == TypUzlu.eDil)
            {
                poleDiluSestavy.Add(uzel);
            }
            if (uzel.TypUzlu == TypUzlu.ePropojeni && uzel.PripojenyStrom != null)
            {
                ZiskatPoleDiluPlatneSestavyStandard(uzel.PripojenyStrom.Koren, ref poleDiluSestavy, chyby);
            }
            foreach (Uzel pod in uzel.Nodes)
            {
                ZiskatPoleDiluPlatneSestavyStandard(pod, ref poleDiluSestavy, chyby);
            }
        }
        /// <summary>
        /// Same walk without any validity check, so every part and assembly in the project is
        /// returned.
        /// </summary>
        internal ArrayList ZiskatPoleVsechDilu()
        {
            Strom hlavniStrom = NajdiHlavniStrom();
            ArrayList poleDiluSestavy = new ArrayList();
            ZiskatPoleVsechDilu(hlavniStrom.Koren, ref poleDiluSestavy);
            return poleDiluSestavy;
        }
        private void ZiskatPoleVsechDilu(Uzel uzel, ref ArrayList poleDiluSestavy)
        {
            if (uzel.TypUzlu == TypUzlu.eSestava || uzel.TypUzlu == TypUzlu.eDil)
            {
                poleDiluSestavy.Add(uzel);
            }
            if (uzel.TypUzlu == TypUzlu.ePropojeni && uzel.PripojenyStrom != null)
            {
                ZiskatPoleVsechDilu(uzel.PripojenyStrom.Koren, ref poleDiluSestavy);
            }
            foreach (Uzel pod in uzel.Nodes)
            {
                ZiskatPoleVsechDilu(pod, ref poleDiluSestavy);
            }
        }
        internal ArrayList ZiskatPolePlatnychUzlu()
        {
            Strom hlavniStrom = NajdiHlavniStrom();
            ArrayList poleUzlu = new ArrayList();
            ZiskatPolePlatnychUzlu(hlavniStrom.Koren, ref poleUzlu);
            return poleUzlu;
        }
        /// <summary>
        /// Like the parts walk, but every valid node is added, whatever its type.
        /// </summary>
        private void ZiskatPolePlatnychUzlu(Uzel uzel, ref ArrayList poleUzlu)
        {
            if (!uzel.JePlatny)
            {
                return;
            }
            poleUzlu.Add(uzel);

            if (uzel.TypUzlu == TypUzlu.ePropojeni && uzel.PripojenyStrom != null)
            {
                ZiskatPolePlatnychUzlu(uzel.PripojenyStrom.Koren, ref poleUzlu);
            }
            foreach (Uzel pod in uzel.Nodes)
            {
                ZiskatPolePlatnychUzlu(pod, ref poleUzlu);
            }
        }
        

        internal void NajitVsechnyGrafy(ref ArrayList vysledky)
        {
            NajitVsechnyGrafy(Koren, ref vysledky);            
        }
        /// <summary>
        /// Collects graphs of this tree only, without entering attached trees.
        /// </summary>
        private void NajitVsechnyGrafy(Uzel uzel, ref ArrayList vysledky)
        {
            foreach (Graf g in uzel.Grafy.PoleGrafu)
            {
                vysledky.Add(g);
            }
            foreach (Uzel pod in uzel.Nodes)
            {
                NajitVsechnyGrafy(pod, ref vysledky);
            }
        }

        public ExterniVypocty ExterniVypocty
        {
            get { return m_externiVypocty; }
        }

        public void NajitUzlyDleDXFDokumentID(ArrayList uzlyIDs, ArrayList poleUzluNalezenych)
        {
            NajitUzlyDleDXFDokumentID(m_koren, uzlyIDs, poleUzluNalezenych);
        }
        /// <summary>
        /// An invalid node cuts off its subtree. Connection children are replaced by the root of
        /// their attached tree, so the connection node's own validity and DXF ID are not checked.
        /// </summary>
        private void NajitUzlyDleDXFDokumentID(Uzel uzelHlavni, ArrayList uzlyIDs, ArrayList poleUzlu)
        {
            if (!uzelHlavni.PodminkaPlatnosti.HodnotaJakoBoolean())
            {
                return;
            }            
            if (uzlyIDs.Contains(uzelHlavni.DXFDokumentID))
            {
                poleUzlu.Add(uzelHlavni);
            }
            foreach (Uzel pod in uzelHlavni.Nodes)
            {
                if(pod.TypUzlu == TypUzlu.ePropojeni)
                {
                    NajitUzlyDleDXFDokumentID(pod.PripojenyStrom.Koren, uzlyIDs, poleUzlu);
                }
                else
                {
                    NajitUzlyDleDXFDokumentID(pod, uzlyIDs, poleUzlu);
                }
            }
        }

        /// <summary>
        /// The two maps are shared by every node's check, so each check sees the paths and names
        /// added by nodes before it.
        /// </summary>
        internal void KontrolaChybDXFDokumenty(ArrayList poleDiluPlatneSestavy, bool bKontrolovatDuplicitniCiloveCesty,
            Chyby chyby)
        {
            // volani rekruze
            Hashtable docasnaMapaVyslednychCest = new Hashtable();
            Hashtable docasnaMapaVyslednychNazvuSouboru = new Hashtable();

            Strom hlavniStrom = NajdiHlavniStrom();

            foreach (Uzel uzelDataSet in poleDiluPlatneSestavy)
            {
                uzelDataSet.DXFSoubory.KontrolaChyb(uzelDataSet,
                    CadView.CestaCADKnihovna,
                    false,
                    ref docasnaMapaVyslednychCest,
                    ref docasnaMapaVyslednychNazvuSouboru,
                    bKontrolovatDuplicitniCiloveCesty,
                    ref chyby);
            }
        }

        internal void KontrolaChybSchemaDefiniceBloku(Chyby chyby)
        {
            Strom hlavniStrom = NajdiHlavniStrom();
            Dictionary<string, CadSoubor> mapa = new Dictionary<string, CadSoubor>();
            // Duplicate valid block IDs are warnings. At the first duplicate both the earlier and
            // the current entry are reported, and the map slot is set to null so the earlier one
            // is not reported again. With three entries "B1", the second reports the first and the
            // second, and the third reports only itself.
            foreach (CadSoubor c in hlavniStrom.Koren.DXFSoubory.PoleDXFSouboru)
            {
                if (c.PodminkaPlatnosti.HodnotaJakoBoolean())
                {
                    if (mapa.ContainsKey(c.ID))
                    {
                        if (mapa[c.ID] != null)
                        {
                            // je navrch další platný záznam
                            chyby.ZapisChybu(new ChybaDefiniceBloku(RezimVystupu.eRezim1,
                                "Existuje více platných definic bloků s ID = " + c.ID + ".",
                                TypChyby.eVarovani, hlavniStrom.Koren, mapa[c.ID]));
                            mapa[c.ID] = null; // první záznam už byl nahlášen
                        }
                        chyby.ZapisChybu(new ChybaDefiniceBloku(RezimVystupu.eRezim1,
                            "Existuje více platných definic bloků s ID = " + c.ID + ".",
                            TypChyby.eVarovani, hlavniStrom.Koren, c));
                    }
                    else
                    {
                        mapa.Add(c.ID, c);
                    }
                }
            }
        }

        internal void KontrolaChybPrilohy(ArrayList polePlatnychUzlu, bool bKontrolovatDuplicitniCiloveCesty, Chyby chyby)
        {
            // volani rekruze
            Hashtable docasnaMapaVyslednychCest = new Hashtable();
            Hashtable docasnaMapaVyslednychNazvuSouboru = new Hashtable();

            Strom hlavniStrom = NajdiHlavniStrom();

            // Attachment checks share two maps across all valid nodes, like the DXF check, so
            // duplicates between nodes can be found.
            foreach (Uzel uzel in polePlatnychUzlu)
            {
                uzel.Prilohy.KontrolaChyb(uzel,
                    CadView.CestaKnihovnaPriloh,
                    ref docasnaMapaVyslednychCest,
                    ref docasnaMapaVyslednychNazvuSouboru,
                    bKontrolovatDuplicitniCiloveCesty,
                    ref chyby);
            }
        }

        public bool bSchema
        {
            get { return m_bSchema; }
            set { m_bSchema = value; }
        }
        
        /// <summary>
        /// Načte strom schématu z uvedeného souboru. Při chybě čtení souboru vrací null.
        /// </summary>
        /// <param name="celeJmenoSouboru"></param>
        /// <param name="cadView"></param>
        /// <param name="chyby"></param>
        /// <returns></returns>
        internal static Strom NactiStromZeSouboruSchemaVCD(string celeJmenoSouboru, evriVanView cadView, Chyby chyby)
        {
            // Schema files have their own sections and skip the company ID and CAD type checks.
            // The root gets the A4 format formula before reading, so it has a format even when the
            // file does not set one.
            string absCesta = "";
            string jmenoSouboru = "";            

            absCesta = Global.ZiskatAdresarSLomitkemNaKonci(celeJmenoSouboru);
            jmenoSouboru = System.IO.Path.GetFileName(celeJmenoSouboru);
            
            Strom nacitanyStrom = new Strom(absCesta, jmenoSouboru, null, cadView);
            nacitanyStrom.m_koren = new Uzel(0, TypUzlu.eKoren, nacitanyStrom.m_jmenoSouboru, null, nacitanyStrom);
            nacitanyStrom.Koren.DXFDokumentFormat.Vzorec = "\"A4\"";

            ArrayList seznamRadkuZeSouboru = new ArrayList();

            Encoding enc = Encoding.Unicode;

            try
            {
                using (StreamReader srSoubor = new StreamReader(celeJmenoSouboru, enc))
                {
                    string radekZeSouboru;
                    while ((radekZeSouboru = srSoubor.ReadLine()) != null)
                    {
                        string radekBezSifry = Sifrovani.RozsifrujRetezec(radekZeSouboru);
                        if (radekBezSifry != null)
                        {
                            seznamRadkuZeSouboru.Add(radekBezSifry);
                        }                        
                    }
                }
            }
            catch (Exception e)
            {
                chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim1,
                    "Nepodařilo se načíst strukturu ze souboru '" + celeJmenoSouboru + "'. " + e.Message,
                    MistoAplikace.eStrom, TypChyby.eChyba));
                return null;
            }

            // zpracovani zaznamu ze souboru
            // ----------------------------------------------------------------

            bool bRadkujPar = false;
            // Same state machine as the standard loader, with eight sections. DXFSOUBORY and
            // KONEC_DXFSOUBORY are the markers written without brackets.
            bool bRadkujDXF = false;
            bool bRadkujVstupVerejne = false;
            bool bRadkujVstupKonstanty = false;
            bool bRadkujHladiny = false;
            bool bRadkujGeometrie = false;
            bool bRadkujPodrobnostiUzlu = false;
            bool bRadkujRegionny = false;

            ArrayList poleParametru = new ArrayList();
            ArrayList poleDXFsouboru = new ArrayList();
            ArrayList polePriEditaciDefinovanychVstupu = new ArrayList();
            ArrayList polePriEditaciTabulkyKonstant = new ArrayList();
            ArrayList poleHladin = new ArrayList();
            ArrayList poleGeometrie = new ArrayList();
            // All UZEL blocks are collected into one list, which is not reset per block, and that
            // list is loaded into the root alone.
            ArrayList poleUzluWPodrobnostech = new ArrayList();
            ArrayList poleRegionu = new ArrayList();

            for (int i = 0; i < seznamRadkuZeSouboru.Count; i++)
            {
                string radekZeSouboru = (string)seznamRadkuZeSouboru[i];
                if (radekZeSouboru == "[SKUPINA_PAR]")
                {
                    bRadkujPar = true;
                    bRadkujDXF = false;
                    bRadkujVstupVerejne = false;
                    bRadkujVstupKonstanty = false;
                    bRadkujHladiny = false;
                    bRadkujGeometrie = false;
                    bRadkujPodrobnostiUzlu = false;
                    bRadkujRegionny = false;
                }
                else if (radekZeSouboru == "[KONEC_SKUPINA_PAR]")
                {
                    bRadkujPar = false;
                    bRadkujDXF = false;
                    bRadkujVstupVerejne = false;
                    bRadkujVstupKonstanty = false;
                    bRadkujHladiny = false;
                    bRadkujGeometrie = false;
                    bRadkujPodrobnostiUzlu = false;
                    bRadkujRegionny = false;
                }
                else if (radekZeSouboru == "DXFSOUBORY")
                {                   
                    bRadkujPar = false;
                    bRadkujDXF = true;
                    bRadkujVstupVerejne = false;
                    bRadkujVstupKonstanty = false;
                    bRadkujHladiny = false;
                    bRadkujGeometrie = false;
                    bRadkujPodrobnostiUzlu = false;
                    bRadkujRegionny = false;
                }
                else if (radekZeSouboru == "KONEC_DXFSOUBORY")
                {
                    bRadkujPar = false;
                    bRadkujDXF = false;
                    bRadkujVstupVerejne = false;
                    bRadkujVstupKonstanty = false;
                    bRadkujHladiny = false;
                    bRadkujGeometrie = false;
                    bRadkujPodrobnostiUzlu = false;
                    bRadkujRegionny = false;
                }
                else if (radekZeSouboru == "[VSTUPVEREJNEPARAMETRY]")
                {
                    bRadkujPar = false;
                    bRadkujDXF = false;
                    bRadkujVstupVerejne = true;
                    bRadkujVstupKonstanty = false;
                    bRadkujHladiny = false;
                    bRadkujGeometrie = false;
                    bRadkujPodrobnostiUzlu = false;
                    bRadkujRegionny = false;
                }
                else if (radekZeSouboru == "[KONEC_VSTUPVEREJNEPARAMETRY]")
                {
                    bRadkujPar = false;
                    bRadkujDXF = false;
                    bRadkujVstupVerejne = false;
                    bRadkujVstupKonstanty = false;
                    bRadkujHladiny = false;
                    bRadkujGeometrie = false;
                    bRadkujPodrobnostiUzlu = false;
                    bRadkujRegionny = false;
                }
                else if (radekZeSouboru == "[VSTUPKONSTANTYPARAMETRY]")
                {
                    bRadkujPar = false;
                    bRadkujDXF = false;
                    bRadkujVstupVerejne = false;
                    bRadkujVstupKonstanty = true;
                    bRadkujHladiny = false;
                    bRadkujGeometrie = false;
                    bRadkujPodrobnostiUzlu = false;
                    bRadkujRegionny = false;
                }
                else if (radekZeSouboru == "[KONEC_VSTUPKONSTANTYPARAMETRY]")
                {
                    bRadkujPar = false;
                    bRadkujDXF = false;
                    bRadkujVstupVerejne = false;
                    bRadkujVstupKonstanty = false;
                    bRadkujHladiny = false;
                    bRadkujGeometrie = false;
                    bRadkujPodrobnostiUzlu = false;
                    bRadkujRegionny = false;
                }
                else if (radekZeSouboru == "[HLADINY_START]")
                {
                    bRadkujPar = false;
                    bRadkujDXF = false;
                    bRadkujVstupVerejne = false;
                    bRadkujVstupKonstanty = false;
                    bRadkujHladiny = true;
                    bRadkujGeometrie = false;
                    bRadkujPodrobnostiUzlu = false;
                    bRadkujRegionny = false;
                }
                else if (radekZeSouboru == "[HLADINY_KONEC]")
                {
                    bRadkujPar = false;
                    bRadkujDXF = false;
                    bRadkujVstupVerejne = false;
                    bRadkujVstupKonstanty = false;
                    bRadkujHladiny = false;
                    bRadkujGeometrie = false;
                    bRadkujPodrobnostiUzlu = false;
                    bRadkujRegionny = false;
                }
                else if (radekZeSouboru == "[GEOMETRIE_START]")
                {
                    bRadkujPar = false;
                    bRadkujDXF = false;
                    bRadkujVstupVerejne = false;
                    bRadkujVstupKonstanty = false;
                    bRadkujHladiny = false;
                    bRadkujGeometrie = true;
                    bRadkujPodrobnostiUzlu = false;
                    bRadkujRegionny = false;
                }
                else if (radekZeSouboru == "[GEOMETRIE_KONEC]")
                {
                    bRadkujPar = false;
                    bRadkujDXF = false;
                    bRadkujVstupVerejne = false;
                    bRadkujVstupKonstanty = false;
                    bRadkujHladiny = false;
                    bRadkujGeometrie = false;
                    bRadkujPodrobnostiUzlu = false;
                    bRadkujRegionny = false;
                }
                else if (radekZeSouboru == m_uklPodrobnostiUzel)
                {
                    bRadkujPar = false;
                    bRadkujDXF = false;
                    bRadkujVstupVerejne = false;
                    bRadkujVstupKonstanty = false;
                    bRadkujHladiny = false;
                    bRadkujGeometrie = false;
                    bRadkujPodrobnostiUzlu = true;
                    bRadkujRegionny = false;
                }
                else if (radekZeSouboru == m_uklPodrobnostiUzelKonec)
                {
                    bRadkujPar = false;
                    bRadkujDXF = false;
                    bRadkujVstupVerejne = false;
                    bRadkujVstupKonstanty = false;
                    bRadkujHladiny = false;
                    bRadkujGeometrie = false;
                    bRadkujPodrobnostiUzlu = false;
                    bRadkujRegionny = false;
                }
                else if (radekZeSouboru == "[REGIONY_START]")
                {
                    bRadkujPar = false;
                    bRadkujDXF = false;
                    bRadkujVstupVerejne = false;
                    bRadkujVstupKonstanty = false;
                    bRadkujHladiny = false;
                    bRadkujGeometrie = false;
                    bRadkujPodrobnostiUzlu = false;
                    bRadkujRegionny = true;
                }
                else if (radekZeSouboru == "[REGIONY_KONEC]")
                {
                    bRadkujPar = false;
                    bRadkujDXF = false;
                    bRadkujVstupVerejne = false;
                    bRadkujVstupKonstanty = false;
                    bRadkujHladiny = false;
                    bRadkujGeometrie = false;
                    bRadkujPodrobnostiUzlu = false;
                    bRadkujRegionny = false;
                }
                else 
                {
                    if (bRadkujPar)
                    {
                        poleParametru.Add(radekZeSouboru);
                    }
                    if (bRadkujDXF)
                    {
                        poleDXFsouboru.Add(radekZeSouboru);
                    }
                    if (bRadkujVstupVerejne)
                    {
                        polePriEditaciDefinovanychVstupu.Add(radekZeSouboru);
                    }
                    if (bRadkujVstupKonstanty)
                    {
                        polePriEditaciTabulkyKonstant.Add(radekZeSouboru);
                    }
                    if (bRadkujGeometrie)
                    {
                        poleGeometrie.Add(radekZeSouboru);
                    }
                    if (bRadkujHladiny)
                    {
                        poleHladin.Add(radekZeSouboru);
                    }
                    if (bRadkujPodrobnostiUzlu)
                    {
                        poleUzluWPodrobnostech.Add(radekZeSouboru);
                    }
                    if (bRadkujRegionny)
                    {
                        poleRegionu.Add(radekZeSouboru);
                    }
                }
            }
                            
            // The sections are loaded in a fixed order: public inputs, constants and parameters,
            // then DXF files, layers, geometry and regions. After that the solve queue is built,
            // and the root details are loaded last with an empty property type list.
            SkupinaParametru.NacitaniVCD(polePriEditaciDefinovanychVstupu, nacitanyStrom.Koren, nacitanyStrom.Koren.VstupParamVerejne, chyby);
            SkupinaParametru.NacitaniVCD(polePriEditaciTabulkyKonstant, nacitanyStrom.Koren, nacitanyStrom.Koren.VstupParamKonstanty, chyby);
            SkupinaParametru.NacitaniVCD(poleParametru, nacitanyStrom.Koren, nacitanyStrom.Koren.Parametry, chyby);                        
            nacitanyStrom.Koren.DXFSoubory.NacistInfoZeSouboru(poleDXFsouboru, nacitanyStrom.Koren, chyby);            
            nacitanyStrom.m_hladinyVCD.NacistInfoZeSouboru(poleHladin, chyby);
            nacitanyStrom.Koren.SchemataGeometrieEntity.NacistZeSouboru(poleGeometrie);                           
            nacitanyStrom.Koren.SchemataRegiony.NacistZeSouboru(poleRegionu);
            nacitanyStrom.m_vypocetParametru.SestavitFrontuReseni(chyby);
            nacitanyStrom.Koren.NacitaniPodrobnosti(poleUzluWPodrobnostech, new SeznamTypuVlastnosti(), chyby);

            return nacitanyStrom;
        }

        /// <summary>
        /// Attached trees are saved in the standard format through UlozStromDoSouboru, while this
        /// tree is written in the schema format. The edited flag is cleared only after a successful
        /// write.
        /// </summary>
        internal bool UlozStromDoSouboruJakoSchemaVCD(bool bVsechnyPodrizene, Chyby chyby)
        {
            // ulozeni podrizenych stromu
            if (bVsechnyPodrizene)
            {
                for (int i = 0; i < m_stromy.Count; i++)
                {
                    ((Strom)m_stromy[i]).UlozStromDoSouboru(bVsechnyPodrizene, chyby);
                }
            }

            // podrobnosti uzlu do souboru
            StringBuilder sb = new StringBuilder();
            string endLine = END_LINE;

            sb.Append(endLine);
            // Only the UZEL markers are encrypted here. The other section text comes ready-made
            // from the groups, layers, geometry and regions, each with its own markers.
            sb.Append(Sifrovani.ZasifrujRetezec(m_uklPodrobnostiUzel) + endLine);
            sb.Append(m_koren.UkladaniPodrobnostiUzluVCD());
            sb.Append(Sifrovani.ZasifrujRetezec(m_uklPodrobnostiUzelKonec) + endLine);

            if(evriVanView.DostupnostDXFDokumenty)
            {
                // The DXF list is written only when DXF documents are available, although the
                // schema loader always looks for its markers.
                sb.Append(m_koren.DXFSoubory.VratInfoProUlozeni());
            }            
            
            sb.Append(endLine);
            sb.Append(m_koren.Parametry.VratInfoProUlozeni("[SKUPINA_PAR]", "[KONEC_SKUPINA_PAR]"));
            sb.Append(endLine);
            sb.Append(m_koren.VstupParamVerejne.VratInfoProUlozeni("[VSTUPVEREJNEPARAMETRY]", "[KONEC_VSTUPVEREJNEPARAMETRY]"));
            sb.Append(endLine);
            sb.Append(m_koren.VstupParamKonstanty.VratInfoProUlozeni("[VSTUPKONSTANTYPARAMETRY]", "[KONEC_VSTUPKONSTANTYPARAMETRY]"));
            sb.Append(endLine);
            sb.Append(m_hladinyVCD.VratInfoProUlozeni());
            sb.Append(endLine);
            sb.Append(m_koren.SchemataGeometrieEntity.VratInfoProUlozeni());
            sb.Append(endLine);
            sb.Append(m_koren.SchemataRegiony.VratInfoProUlozeni());
                   
            try
            {
                Encoding enc = Encoding.Unicode;

                using (StreamWriter sr = new StreamWriter(m_absCesta + m_jmenoSouboru, false, enc))
                {
                    sr.Write(sb.ToString());
                    sr.Close();
                }
            }
            catch (Exception e)
            {
                chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1,
                    "Nepodařilo se uložit strukturu '" + NazevStromu(false) + "' do souboru: " + e.Message,
                    MistoAplikace.eStrom, this, TypChyby.eChyba));
                return false;
            }
            m_bStromEditovanOdPoslednihoUlozeni = false;
            return true;
        }

        /// <summary>
        /// The layers that the schema loader, the schema writer and HledatText use.
        /// </summary>
        public HladinyVCD Hladiny 
        {
            get { return m_hladinyVCD; }
        }        
        #endregion
    }
}
