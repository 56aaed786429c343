/*
 * Models one node of a structure tree (Uzel, whose kinds are listed in TypUzlu). A node owns its
 * child nodes, parameter groups, CAD and DXF file lists, attachments, tables, graphs,
 * unique-number settings and schematic data. Nodes come from three constructors: one takes
 * explicit DXF settings, one fills in defaults, and one makes a recursive copy. Loading has two
 * steps: NacitaniZaznamRadku adds a child from a tab-split record, then NacitaniPodrobnosti fills
 * that child from KEY-TAB-value lines and bracketed sections, the same format
 * UkladaniPodrobnostiUzlu writes. Many members exist only for certain TypUzlu values or
 * evriVanView switches, so the search and lookup walkers repeat those checks and append their
 * results to an ArrayList owned by the caller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

namespace evriVan
{
    /// <summary>
    /// Kind of a Uzel. The kind decides which parameter groups the constructors create, which
    /// detail keys NacitaniPodrobnosti accepts and which sections UkladaniPodrobnostiUzlu writes.
    /// eDil and eSestava carry unique-number settings, ePropojeni carries an attached tree and an
    /// assignment map, and eNeurcen carries the input and output groups.
    /// </summary>
    public enum TypUzlu
    {
        /// <summary>
        /// Records store these members by name. NacitaniZaznamRadku accepts only a name spelled
        /// exactly as declared, so renaming a member makes saved records that use the old name
        /// unreadable. Reordering the members does not affect saved records.
        /// </summary>
        eNeurcen, eDil, eSestava, ePropojeni, eVypocetni,
        /// <summary>
        /// Both aliases share eNeurcen's value, so a test against eKoren or eKorenovySoubor is true
        /// for every eNeurcen node, and a record that names either alias loads as eNeurcen. When
        /// such a value is turned into text, .NET picks one of the three names, and any of them
        /// reads back to the same value.
        /// </summary>
        eKoren = eNeurcen, eKorenovySoubor = eNeurcen // kořen stromu je uzel eNeurcen
    }

    /// <summary>
    /// One element of a structure tree. It owns its child elements, parameter groups, CAD and DXF
    /// file lists, attachments, tables, graphs and schematic geometry, and knows the tree it
    /// belongs to. Which members exist depends on TypUzlu and on the feature switches in
    /// evriVanView. Members that are not created stay null, which is why most methods test for null
    /// before use.
    /// </summary>
    public class Uzel
    {

        #region KONSTANTY

        /// <summary>
        /// Start and end marker lines around the assignment-map section. UkladaniPodrobnostiUzlu
        /// writes them around one 'input name, TAB, parameter name' line per map entry.
        /// NacitaniPodrobnosti switches into that section when it meets the start line and passes
        /// the collected lines to PripravitPropojeniParametruDoPodrizStromu at the end line.
        /// </summary>
        private const string UKL_PROPOJ_DOSAZOV_PAR_START = "[PROPOJENI_DOSAZOVANE_PAR]";
        private const string UKL_PROPOJ_DOSAZOV_PAR_KONEC = "[KONEC_PROPOJENI_DOSAZOVANE_PAR]";

        #endregion KONSTANTY

        #region DATOVÉ ATRIBUTY

        /// <summary>
        /// Table groups of the node. Every constructor creates one, but NacitaniPodrobnosti fills
        /// it and UkladaniPodrobnostiUzlu writes it only when DostupnostTabulky is on.
        /// </summary>
        private Tabulky m_tabulky;
        /// <summary>
        /// Schematic entities and regions. The two plain constructors always create them. The copy
        /// constructor creates them only when DostupnostSchemata is on, so they can be null on
        /// copies, which is why HledatText tests them for null before searching.
        /// </summary>
        private SchemataGeometrieEntity m_schemataGeometrieEntity;
        private SchemataRegiony m_schemataRegiony;
        /// <summary>
        /// Node number. It is shown as '[ID] name' outside schema trees and is written first in
        /// each saved record. It is also used to build the default condition name
        /// 'P_&lt;ID&gt;_koren' and DXF ID 'DXF_&lt;ID&gt;'. The copy constructor keeps it
        /// unchanged, so a copy starts with its source's number.
        /// </summary>
        private int m_ID;
        /// <summary>
        /// Tree the node lives in. It supplies UnikatniCisla, VypocetParametru, Databaze, CadView
        /// and the Stromy list, so it must be set before any of those are used, including inside
        /// the constructors.
        /// </summary>
        private Strom m_strom;
        private TypUzlu m_typUzlu;
        /// <summary>
        /// Parent node. PrevNode and NextNode return null when it is null. Setting Parent does not
        /// move the node between Nodes lists; callers have to keep both in step themselves.
        /// </summary>
        private Uzel m_parent;
        /// <summary>
        /// Tree attached below an ePropojeni node. Whenever this class loads or copies one, it also
        /// adds it to the owning tree's Stromy list; the PripojenyStrom setter does not do that.
        /// </summary>
        private Strom m_pripojenyStrom;
        /// <summary>
        /// Full path of the attached tree file. It is the saved path with one leading backslash
        /// removed, joined onto m_strom.AbsCesta. NacitaniPodrobnosti compares it with the paths of
        /// the trees above this one to refuse loading a tree that is already attached higher up.
        /// </summary>
        private string m_cestaStromVPripojeni;
        /// <summary>
        /// Validity condition of the node, evaluated by JePlatny. For every kind except eNeurcen
        /// its name, formula and comment are saved and loaded, and it is searched and reported as a
        /// parameter definition.
        /// </summary>
        private ParametrPodminkaUzlu m_podminkaPlatnosti;

        /// <summary>
        /// How the model and drawing unique numbers are assigned; both start as
        /// eBezNeovlivnujeCSestavy. With eCisloDB the matching database name is read, checked and
        /// searched. With eVzorecem HledatText searches the matching number formula.
        /// </summary>
        private ZpusobPrirazUnikatnihoCisla m_UC_zpusobPrirazenModel = ZpusobPrirazUnikatnihoCisla.eBezNeovlivnujeCSestavy;
        private ZpusobPrirazUnikatnihoCisla m_UC_zpusobPrirazenVykres = ZpusobPrirazUnikatnihoCisla.eBezNeovlivnujeCSestavy;
        /// <summary>
        /// Database names for the model and drawing numbers. NacitaniPodrobnosti keeps a loaded
        /// name only if the matching assignment method is already eCisloDB when the name line is
        /// read.
        /// </summary>
        private string m_UC_nazevDBModel = "";
        private RezimVypoctuUnikCisla m_UC_CisloDB_RezimModel;
        /// <summary>
        /// When true, UC_VratRezimVypoctuUnikCislaModel returns the global mode from CadView and
        /// ignores m_UC_CisloDB_RezimModel. It is saved as '1' or '0'. The drawing pair below works
        /// the same way.
        /// </summary>
        private bool m_bUC_RzmCisloDB_zGlobalNastaveniModel = true;
        private string m_UC_nazevDBVykres = "";
        private RezimVypoctuUnikCisla m_UC_CisloDB_RezimVykres;
        private bool m_bUC_RzmCisloDB_zGlobalNastaveniVykres = true;

        /// <summary>
        /// Unique-number properties of eDil and eSestava nodes. Within this class only the copy
        /// constructor and the public setters assign them. Yet loading, saving, searching and
        /// listing read their members for those kinds whenever DostupnostDatabaseCisel is on, so
        /// they must be present by then.
        /// </summary>
        private Parametr m_UC_vlastnostCisloModel;
        private Parametr m_UC_vlastnostCisloVykres;

        private ParametrPozice m_UC_vlastnostPozice;
        private Parametr m_UC_vlastnostMnozstvi;
        private Parametr m_UC_vlastnostMnozstviMernaJedn;

        /// <summary>
        /// Unique-number objects exposed through UC_vykres and UC_model; the copy constructor does
        /// not carry them over to the copy.
        /// </summary>
        private UnikatniCislo m_UC_vykres;
        private UnikatniCislo m_UC_model;

        /// <summary>
        /// CAD file list. It is never null: the initializer creates it, and the copy constructor
        /// only replaces it with a copy of the source's list.
        /// </summary>
        private CadSoubory m_CadSoubory = new CadSoubory();

        /// <summary>
        /// Input constant and public input groups. The constructors create them only for eNeurcen
        /// nodes, and they stay null otherwise. NacitaniPodrobnosti, however, assigns any loaded
        /// group to the field matching its type, whatever the node kind.
        /// </summary>
        private SkupinaParametru m_vstupniParamKonstanty;
        private SkupinaParametru m_vstupniParamVerejne;


        private SkupinaParametru m_parametry;
        private SkupinaParametru m_vlastnosti;
        /// <summary>
        /// Output group, created only for eNeurcen nodes. NajitVsechnyParametryUzlu filters it with
        /// LzeParametrSmazat instead of a reference count.
        /// </summary>
        private SkupinaParametru m_vystupniParametry;
        /// <summary>
        /// Return parameters and the assignment map, both created only for ePropojeni nodes. A map
        /// key is an input parameter name, and its Prirazeni holds the name of the parameter
        /// assigned to that input. Key lookups are case-sensitive because the Dictionary uses the
        /// default string comparer.
        /// </summary>
        private SkupinaParametru m_navratoveParametry;
        private Dictionary<string, Prirazeni> m_mapaPrirazeniDoVstupParam;

        /// <summary>
        /// DXF file list, created by its initializer like the attachment list below, so neither is
        /// ever null, even when its feature switch is off.
        /// </summary>
        private DXFSoubory m_DXFSoubory = new DXFSoubory();
        /// <summary>
        /// Graph list. It is null unless DostupnostGrafy was on when the node was built, and every
        /// use in this class is behind that same switch.
        /// </summary>
        private Grafy m_grafy;
        private Prilohy m_prilohy = new Prilohy();

        /// <summary>
        /// Format parameter and the four Obalka parameters. The default constructor always creates
        /// the format parameter: its formula is the quoted text "A4" when DostupnostDXFDokumenty is
        /// on and empty otherwise. It creates the Obalka parameters, each with formula 0, only when
        /// DostupnostSchemata is on as well.
        /// </summary>
        private Parametr m_paramDXFFormat;
        private Parametr m_paramObalkaX1;
        private Parametr m_paramObalkaY1;
        private Parametr m_paramObalkaX2;
        private Parametr m_paramObalkaY2;

        /// <summary>
        /// DXF document identifier; the default constructor sets it to 'DXF_' plus the node ID, for
        /// example 'DXF_12' for node 12.
        /// </summary>
        private string m_DXFDokumentID = "";
        /// <summary>
        /// Drawing scale and origin for DXF output, plus the schematic origin. They are saved with
        /// '.' as the decimal separator and read back with Global.ToFloat.
        /// </summary>
        private float m_DXFMeritkoKresleni = 1.0f;
        private float m_DXFPozicePocatkuKresleniX = 0.0f;
        private float m_DXFPozicePocatkuKresleniY = 0.0f;
        private float m_schemataPozicePocatkuKresleniX = 0.0f;
        private float m_schemataPozicePocatkuKresleniY = 0.0f;
        private FormatVykresu m_formatVykresuKresleni;


        #endregion DATOVÉ ATRIBUTY

        #region ATRIBUTY TYPU ArrayList

        /// <summary>
        /// Name shown by VratitBlizsiNazevUzlu. Children created by NacitaniZaznamRadku start with
        /// an empty name until their NAZEV detail line is read.
        /// </summary>
        private string m_nazev = "";
        private string m_komentar = "";
        /// <summary>
        /// Child nodes, all of type Uzel, in display and save order. PrevNode and NextNode use
        /// positions in the parent's list, and VratPoleRadkuProUlozeniDoSouboruVoddileSTROM writes
        /// children in this order.
        /// </summary>
        private ArrayList m_nodes = new ArrayList();

        #endregion ATRIBUTY TYPU ArrayList

        #region KONSTRUKTORY A DESTRUKTORY

        #region **************** INTERNI ********************

        #region INTERNI KONSTRUKTORY

        /// <summary>
        /// Builds a node whose validity condition and DXF settings come from the caller. The
        /// parameter objects are stored as given, not copied, and whatever the DXF and schematic
        /// switches say, so any of them may be null if the caller passes null. Unlike the default
        /// constructor, this one neither names the condition nor creates DXF parameters.
        /// </summary>
        internal Uzel(int idUzlu, TypUzlu typUzlu, string nazev, Uzel parent, Strom strom,
            ParametrPodminkaUzlu podmPlatnosti, string DXFDokumentID, Parametr paramDXFFormat, Parametr paramObalkaX1,
            Parametr paramObalkaY1, Parametr paramObalkaX2, Parametr paramObalkaY2, float pozicePocatkuKresleniX,
            float pozicePocatkuKresleniY, float DXFMeritkoKresleni, float DXFPozicePocatkuKresleniX,
            float DXFPozicePocatkuKresleniY)
        {
            m_ID = idUzlu;
            m_typUzlu = typUzlu;
            m_nazev = nazev;

            m_parent = parent;
            m_strom = strom;

            // Only the root kind gets input and output groups here, and ePropojeni gets return
            // parameters and the assignment map below. Every other optional group stays null
            // unless NacitaniPodrobnosti later loads one.
            if (typUzlu == TypUzlu.eNeurcen)
            {
                m_vstupniParamKonstanty = new SkupinaParametru(TypParametru.eVstupniParamKonstanta, this);
                m_vstupniParamVerejne = new SkupinaParametru(TypParametru.eVstupniParamVerejny, this);
                m_vystupniParametry = new SkupinaParametru(TypParametru.eVystupniParametr, this);
            }

            // ePropojeni nodes start with an empty map. PripravitPropojeniParametruDoPodrizStromu
            // fills it while loading, or the copy constructor rebuilds it from a source node.
            if (typUzlu == TypUzlu.ePropojeni)
            {
                m_navratoveParametry = new SkupinaParametru(TypParametru.eNavratovyParametr, this);
                m_mapaPrirazeniDoVstupParam = new Dictionary<string, Prirazeni>();
            }

            // Parameters, properties and tables exist for every kind, which is why later code uses
            // m_parametry and m_vlastnosti without a null test.
            m_parametry = new SkupinaParametru(TypParametru.eParametr, this);
            m_vlastnosti = new SkupinaParametru(TypParametru.eVlastnost, this);

            m_tabulky = new Tabulky(this);

            // The caller's condition object is adopted, and its UzelDefinice is pointed at this
            // node; a null podmPlatnosti throws a NullReferenceException here.
            m_podminkaPlatnosti = podmPlatnosti;
            m_podminkaPlatnosti.UzelDefinice = this;

            // Default unique-number properties are set up only for parts and assemblies and only
            // with the unique-number database feature on. m_strom is assigned earlier because this
            // call goes through it.
            if (evriVanView.DostupnostDatabaseCisel)
            {
                if (typUzlu == TypUzlu.eSestava || typUzlu == TypUzlu.eDil)
                {
                    m_strom.UnikatniCisla.NastavitDefaultniVlastnostiUnikatnihoCisla(this);
                }
            }

            // The graph list is created only under the graph switch, so m_grafy stays null
            // otherwise.
            if (evriVanView.DostupnostGrafy)
            {
                m_grafy = new Grafy(this);
            }

            // The DXF values are stored whether or not DostupnostDXFDokumenty is on, unlike the
            // default constructor, which chooses them by the switches.
            m_DXFDokumentID = DXFDokumentID;
            m_paramDXFFormat = paramDXFFormat;
            m_paramObalkaX1 = paramObalkaX1;
            m_paramObalkaY1 = paramObalkaY1;
            m_paramObalkaX2 = paramObalkaX2;
            m_paramObalkaY2 = paramObalkaY2;
            m_DXFMeritkoKresleni = DXFMeritkoKresleni;
            m_DXFPozicePocatkuKresleniX = DXFPozicePocatkuKresleniX;
            m_DXFPozicePocatkuKresleniY = DXFPozicePocatkuKresleniY;
            m_schemataPozicePocatkuKresleniX = pozicePocatkuKresleniX;
            m_schemataPozicePocatkuKresleniY = pozicePocatkuKresleniY;
            // Schematic entities and regions are created here regardless of DostupnostSchemata.
            m_schemataGeometrieEntity = new SchemataGeometrieEntity(this);
            m_schemataRegiony = new SchemataRegiony(this);
        }

        /// <summary>
        /// Builds a fresh node with defaults. The condition comes from
        /// ParametrPodminkaUzlu.VytvorPlatnouPodminkuPlatnosti, and the DXF and Obalka parameters
        /// depend on the feature switches. NacitaniZaznamRadku uses this constructor for every
        /// loaded child, so these defaults are what remains for any detail line a file leaves out.
        /// </summary>
        internal Uzel(int idUzlu, TypUzlu typUzlu, string nazev, Uzel parent, Strom strom)
        {
            m_ID = idUzlu;
            m_typUzlu = typUzlu;
            m_nazev = nazev;

            m_parent = parent;
            m_strom = strom;

            // Same group set-up as the first constructor: root nodes get input and output groups,
            // and ePropojeni nodes get return parameters and a map.
            if (typUzlu == TypUzlu.eNeurcen)
            {
                m_vstupniParamKonstanty = new SkupinaParametru(TypParametru.eVstupniParamKonstanta, this);
                m_vstupniParamVerejne = new SkupinaParametru(TypParametru.eVstupniParamVerejny, this);
                m_vystupniParametry = new SkupinaParametru(TypParametru.eVystupniParametr, this);
            }

            if (typUzlu == TypUzlu.ePropojeni)
            {
                m_navratoveParametry = new SkupinaParametru(TypParametru.eNavratovyParametr, this);
                m_mapaPrirazeniDoVstupParam = new Dictionary<string, Prirazeni>();
            }

            m_parametry = new SkupinaParametru(TypParametru.eParametr, this);
            m_vlastnosti = new SkupinaParametru(TypParametru.eVlastnost, this);

            m_tabulky = new Tabulky(this);

            m_podminkaPlatnosti = ParametrPodminkaUzlu.VytvorPlatnouPodminkuPlatnosti(this);
            // Default condition name, for example 'P_12_koren' for node 12. NacitaniPodrobnosti
            // overwrites it for every kind except eNeurcen.
            m_podminkaPlatnosti.Nazev = "P_" + idUzlu + "_koren";

            // As in the first constructor, m_strom must already be set before this call.
            if (evriVanView.DostupnostDatabaseCisel)
            {
                if (typUzlu == TypUzlu.eSestava || typUzlu == TypUzlu.eDil)
                {
                    m_strom.UnikatniCisla.NastavitDefaultniVlastnostiUnikatnihoCisla(this);
                }
            }

            if (evriVanView.DostupnostGrafy)
            {
                m_grafy = new Grafy(this);
            }

            // With DXF documents on, the node gets the ID 'DXF_<ID>' and a format parameter whose
            // formula is the quoted text "A4". The four Obalka parameters, each with formula 0,
            // are added only when schematics are on too.
            if (evriVanView.DostupnostDXFDokumenty)
            {
                m_DXFDokumentID = "DXF_" + idUzlu;

                m_paramDXFFormat = new Parametr(TypParametru.eVlastnost, "", "\"A4\"", "", false, false);

                if (evriVanView.DostupnostSchemata)
                {
                    m_paramObalkaX1 = new Parametr(TypParametru.eVlastnost, "", "0", "", false, false);
                    m_paramObalkaY1 = new Parametr(TypParametru.eVlastnost, "", "0", "", false, false);
                    m_paramObalkaX2 = new Parametr(TypParametru.eVlastnost, "", "0", "", false, false);
                    m_paramObalkaY2 = new Parametr(TypParametru.eVlastnost, "", "0", "", false, false);
                }
            }
            else
            {
                // With DXF documents off, the format parameter still exists with an empty formula,
                // so m_paramDXFFormat is never null after this constructor, while the Obalka
                // parameters stay null.
                m_paramDXFFormat = new Parametr(TypParametru.eVlastnost, "", "", "", false, false);
            }

            // Created regardless of DostupnostSchemata, unlike in the copy constructor.
            m_schemataGeometrieEntity = new SchemataGeometrieEntity(this);
            m_schemataRegiony = new SchemataRegiony(this);
        }

        // CTECKA + VLOZIT
        internal Uzel(Uzel kopie, Uzel parent, Strom strom)
        {
            // Copies the source node into the tree strom under parent, recursing into every child
            // with the same strom. ID, kind, name, comment and schematic origin are taken over as
            // they are.
            m_ID = kopie.m_ID;
            m_typUzlu = kopie.m_typUzlu;
            m_nazev = kopie.m_nazev;
            m_komentar = kopie.m_komentar;
            m_schemataPozicePocatkuKresleniX = kopie.m_schemataPozicePocatkuKresleniX;
            m_schemataPozicePocatkuKresleniY = kopie.m_schemataPozicePocatkuKresleniY;

            m_parent = parent;
            m_strom = strom;

            // An attached tree is copied with this node as its connecting node and registered in
            // the target tree's Stromy list, the same registration NacitaniPodrobnosti does after
            // loading one.
            if (kopie.m_pripojenyStrom != null)
            {
                m_pripojenyStrom = new Strom(kopie.m_pripojenyStrom, this);
                strom.Stromy.Add(m_pripojenyStrom);
            }

            m_cestaStromVPripojeni = kopie.m_cestaStromVPripojeni;

            m_podminkaPlatnosti = new ParametrPodminkaUzlu(kopie.m_podminkaPlatnosti, this);

            // Children are copied depth first and appended in source order. Each copy gets this
            // node as parent and the target strom, not the source child's tree.
            foreach (Uzel uzel in kopie.m_nodes)
            {
                m_nodes.Add(new Uzel(uzel, this, strom));
            }

            // Parameters and properties are copied without a test because every constructor
            // creates them. The optional groups below are copied only when the source has them, so
            // the copy ends up with the same set of null groups.
            m_parametry = new SkupinaParametru(kopie.m_parametry, this);
            m_vlastnosti = new SkupinaParametru(kopie.m_vlastnosti, this);

            if (kopie.m_vstupniParamKonstanty != null)
            {
                m_vstupniParamKonstanty = new SkupinaParametru(kopie.m_vstupniParamKonstanty, this);
            }

            if (kopie.m_vstupniParamVerejne != null)
            {
                m_vstupniParamVerejne = new SkupinaParametru(kopie.m_vstupniParamVerejne, this);
            }

            if (kopie.m_CadSoubory != null)
            {
                m_CadSoubory = new CadSoubory(kopie.m_CadSoubory);
            }

            if (kopie.m_vystupniParametry != null)
            {
                m_vystupniParametry = new SkupinaParametru(kopie.m_vystupniParametry, this);
            }

            if (kopie.m_navratoveParametry != null)
            {
                m_navratoveParametry = new SkupinaParametru(kopie.m_navratoveParametry, this);
            }

            // The assignment map is rebuilt from each entry's NazevParametru alone; nothing else
            // held by the source Prirazeni is passed to the new one.
            if (kopie.m_mapaPrirazeniDoVstupParam != null)
            {
                m_mapaPrirazeniDoVstupParam = new Dictionary<string, Prirazeni>();

                foreach (string klic in kopie.m_mapaPrirazeniDoVstupParam.Keys)
                {
                    m_mapaPrirazeniDoVstupParam.Add(klic, new Prirazeni(kopie.m_mapaPrirazeniDoVstupParam[klic].NazevParametru));
                }
            }

            if (kopie.m_tabulky != null)
            {
                m_tabulky = new Tabulky(kopie.m_tabulky, this);
            }

            // Unique-number settings are copied whatever the node kind. The property parameters
            // that follow are duplicated with Parametr copy constructors when present, and the
            // position one with this node as owner.
            m_UC_zpusobPrirazenModel = kopie.m_UC_zpusobPrirazenModel;
            m_UC_nazevDBModel = kopie.m_UC_nazevDBModel;
            m_UC_zpusobPrirazenVykres = kopie.m_UC_zpusobPrirazenVykres;

            m_UC_nazevDBVykres = kopie.m_UC_nazevDBVykres;
            m_UC_CisloDB_RezimModel = kopie.m_UC_CisloDB_RezimModel;
            m_bUC_RzmCisloDB_zGlobalNastaveniModel = kopie.m_bUC_RzmCisloDB_zGlobalNastaveniModel;
            m_UC_CisloDB_RezimVykres = kopie.m_UC_CisloDB_RezimVykres;
            m_bUC_RzmCisloDB_zGlobalNastaveniVykres = kopie.m_bUC_RzmCisloDB_zGlobalNastaveniVykres;

            if (kopie.m_UC_vlastnostCisloModel != null)
            {
                m_UC_vlastnostCisloModel = new Parametr(kopie.m_UC_vlastnostCisloModel);
            }
            if (kopie.m_UC_vlastnostCisloVykres != null)
            {
                m_UC_vlastnostCisloVykres = new Parametr(kopie.m_UC_vlastnostCisloVykres);
            }

            if (kopie.m_UC_vlastnostPozice != null)
            {
                m_UC_vlastnostPozice = new ParametrPozice(kopie.m_UC_vlastnostPozice, this);
            }
            if (kopie.m_UC_vlastnostMnozstvi != null)
            {
                m_UC_vlastnostMnozstvi = new Parametr(kopie.m_UC_vlastnostMnozstvi);
            }
            if (kopie.m_UC_vlastnostMnozstviMernaJedn != null)
            {
                m_UC_vlastnostMnozstviMernaJedn = new Parametr(kopie.m_UC_vlastnostMnozstviMernaJedn);
            }

            // Graphs, DXF data and attachments are copied only under their feature switches. When
            // a switch is off, the copy keeps its field initializer's value, or null in the case
            // of m_grafy.
            if (evriVanView.DostupnostGrafy)
                m_grafy = new Grafy(kopie.m_grafy, this);

            if (evriVanView.DostupnostDXFDokumenty)
            {
                m_DXFSoubory = new DXFSoubory(kopie.m_DXFSoubory);
                // The DXF ID is copied as it is, so a copy carries the same ID text as its source.
                m_DXFDokumentID = kopie.m_DXFDokumentID;

                m_paramDXFFormat = new Parametr(kopie.m_paramDXFFormat);

                if (evriVanView.DostupnostSchemata)
                {
                    m_paramObalkaX1 = new Parametr(kopie.m_paramObalkaX1);
                    m_paramObalkaY1 = new Parametr(kopie.m_paramObalkaY1);
                    m_paramObalkaX2 = new Parametr(kopie.m_paramObalkaX2);
                    m_paramObalkaY2 = new Parametr(kopie.m_paramObalkaY2);
                }

                m_DXFMeritkoKresleni = kopie.m_DXFMeritkoKresleni;
                m_DXFPozicePocatkuKresleniX = kopie.m_DXFPozicePocatkuKresleniX;
                m_DXFPozicePocatkuKresleniY = kopie.m_DXFPozicePocatkuKresleniY;
            }

            if (evriVanView.DostupnostPriloh)
            {
                m_prilohy = new Prilohy(kopie.Prilohy);
            }

            // Schematic entities and regions are created new for the copy rather than copied from
            // the source, and only under DostupnostSchemata; otherwise they stay null.
            if (evriVanView.DostupnostSchemata)
            {
                m_schemataGeometrieEntity = new SchemataGeometrieEntity(this);
                m_schemataRegiony = new SchemataRegiony(this);
            }

        }

        #endregion INTERNI KONSTRUKTORY

        #endregion **************** INTERNI ********************

        #endregion KONSTRUKTORY A DESTRUKTORY

        #region METODY

        #region **************** INTERNI ********************

        #region INTERNI METODY

        #region CTECKA+VLOZIT

        /// <summary>
        /// Applies the root record. Only the first field, the node ID, is used and any further
        /// fields are ignored. Always returns true.
        /// </summary>
        internal bool NacitaniZaznamRadkuKoren(string[] castiRadku)
        {
            m_ID = Global.ToInt(castiRadku[0]);
            return true;
        }

        /// <summary>
        /// Turns one saved record line into a new child of this node. For example, the fields '12',
        /// 'eDil', '2' give an eDil child with ID 12 and an empty name, appended to Nodes. The
        /// third field, the level written by UkladaniZaznamRadku, is not read here, so the caller
        /// decides which node to call this on. Returns null and adds nothing when the kind is not a
        /// declared TypUzlu name.
        /// </summary>
        internal Uzel NacitaniZaznamRadku(string[] castiRadku)
        {
            int idUzlu = Global.ToInt(castiRadku[0]);

            TypUzlu typUzlu;

            // Enum.IsDefined compares names case-sensitively, so a kind such as 'edil' is rejected
            // even though Enum.Parse below ignores case.
            if (Enum.IsDefined(typeof(TypUzlu), castiRadku[1].Trim()))
            {
                typUzlu = (TypUzlu)Enum.Parse(typeof(TypUzlu), castiRadku[1].Trim(), true);
            }
            else
            {
                return null;
            }

            Uzel podradky;

            // The child is built with the default constructor, so the default condition, DXF ID
            // and DXF parameters apply until NacitaniPodrobnosti reads its detail lines.
            podradky = new Uzel(idUzlu, typUzlu, "", this, this.Strom);
            this.Nodes.Add(podradky);

            return podradky;
        }

        /// <summary>
        /// Fills this node from its detail lines in one pass driven by section flags. A marker line
        /// switches a section on or off, lines inside a section are buffered, and at the section's
        /// end marker the buffer goes to the owning collection. Any other line is split on TAB and
        /// handled only when it has exactly two parts: the key upper-cased and trimmed, the value
        /// trimmed. Problems are logged to chyby and loading continues.
        /// </summary>
        internal void NacitaniPodrobnosti(ArrayList podrobnosti,
            SeznamTypuVlastnosti seznamTypuVlastnosti, Chyby chyby)
        {
            string znakTab = "\t";

            ArrayList poleRadkuCADsouboru = new ArrayList();
            ArrayList poleRadkuDXFsouboru = new ArrayList();
            ArrayList poleSkupinaParam = new ArrayList();
            ArrayList pripojeniPod = new ArrayList();
            ArrayList poleRadkuTabulek = new ArrayList();
            ArrayList poleRadkuGrafu = new ArrayList();
            ArrayList poleRadkuPriloh = new ArrayList();

            bool bPodrobnostiCADsoubory = false;
            bool bPodrobnostiSkupinaParam = false;
            bool bPodrobnostiPropojeniDosazenych = false;
            bool bPodrobnostiTabulky = false;
            bool bPodrobnostiDXFsoubory = false;
            bool bPodrobnostiGrafy = false;
            bool bPodrobnostiPrilohy = false;

            // The three condition parts are held back until all lines are read, so they may appear
            // in any order; null marks a missing name or formula for the checks after the loop.
            string zaloha_podm = null;
            string zaloha_vzo = null;
            string zaloha_komen = "";

            // Each detail line is examined once, in file order: marker lines first, then section
            // buffering, then key and value pairs.
            foreach (string radekPodrob in podrobnosti)
            {
                // Markers are compared exactly, without trimming or case change, so a marker with
                // surrounding spaces is treated like an ordinary line.
                if (radekPodrob == "[SKUPINA_PAR]")
                {
                    bPodrobnostiCADsoubory = false;
                    bPodrobnostiSkupinaParam = true;
                    bPodrobnostiPropojeniDosazenych = false;
                    continue;
                }
                else if (radekPodrob == "[KONEC_SKUPINA_PAR]")
                {
                    // Parses the buffered group and puts it in the field for its TypSkupiny,
                    // replacing whatever group the constructor made; a group of any other type is
                    // dropped.
                    bPodrobnostiSkupinaParam = false;
                    SkupinaParametru skuparam = SkupinaParametru.Nacitani(
                        poleSkupinaParam, this, seznamTypuVlastnosti, chyby);

                    if (skuparam.TypSkupiny == TypParametru.eVstupniParamKonstanta)
                        m_vstupniParamKonstanty = skuparam;
                    else if (skuparam.TypSkupiny == TypParametru.eParametr)
                        m_parametry = skuparam;
                    else if (skuparam.TypSkupiny == TypParametru.eVlastnost)
                        m_vlastnosti = skuparam;
                    else if (skuparam.TypSkupiny == TypParametru.eVstupniParamVerejny)
                        m_vstupniParamVerejne = skuparam;
                    else if (skuparam.TypSkupiny == TypParametru.eVystupniParametr)
                        m_vystupniParametry = skuparam;
                    else if (skuparam.TypSkupiny == TypParametru.eNavratovyParametr)
                        m_navratoveParametry = skuparam;

                    // Only this buffer is cleared, since several parameter groups follow one
                    // another in one node's details and each must be parsed from its own lines.
                    poleSkupinaParam.Clear();
                    continue;
                }

                else if (radekPodrob == "CADSOUBORY") // KONEC_CADSOUBORY
                {
                    // The CAD start marker clears the group and assignment flags but leaves the
                    // DXF, table, graph and attachment flags as they are.
                    bPodrobnostiSkupinaParam = false;
                    bPodrobnostiCADsoubory = true;
                    bPodrobnostiPropojeniDosazenych = false;
                    continue;
                }
                else if (radekPodrob == "KONEC_CADSOUBORY")
                {
                    bPodrobnostiCADsoubory = false;
                    bPodrobnostiSkupinaParam = false;
                    bPodrobnostiPropojeniDosazenych = false;
                    // CAD lines go to m_CadSoubory, which always exists. DXF and attachment lines
                    // below likewise go to lists that always exist, whatever the feature switches
                    // say.
                    m_CadSoubory.NacistInfoZeSouboru(poleRadkuCADsouboru, this, chyby);
                    continue;
                }

                else if (radekPodrob == "DXFSOUBORY")  // KONEC_DXFSOUBORY
                {
                    // This start marker, like PRILOHY, sets only its own flag. If more than one
                    // flag is on, the order of the buffering checks after the markers decides
                    // which buffer receives the line.
                    bPodrobnostiDXFsoubory = true;
                    continue;
                }
                else if (radekPodrob == "KONEC_DXFSOUBORY")
                {
                    bPodrobnostiDXFsoubory = false;
                    m_DXFSoubory.NacistInfoZeSouboru(poleRadkuDXFsouboru, this, chyby);
                    continue;
                }

                else if (radekPodrob == UKL_PROPOJ_DOSAZOV_PAR_START)
                {
                    bPodrobnostiCADsoubory = false;
                    bPodrobnostiSkupinaParam = false;
                    bPodrobnostiPropojeniDosazenych = true;
                    continue;
                }
                else if (radekPodrob == UKL_PROPOJ_DOSAZOV_PAR_KONEC)
                {
                    bPodrobnostiCADsoubory = false;
                    bPodrobnostiSkupinaParam = false;
                    bPodrobnostiPropojeniDosazenych = false;

                    // Applies the buffered 'input, TAB, parameter' lines to the assignment map.
                    // The map exists only on ePropojeni nodes, so this section must appear only in
                    // such a node's details.
                    PripravitPropojeniParametruDoPodrizStromu(pripojeniPod);
                    continue;
                }

                else if (radekPodrob == "[TABULKY]")
                {
                    bPodrobnostiCADsoubory = false;
                    bPodrobnostiSkupinaParam = false;
                    bPodrobnostiPropojeniDosazenych = false;
                    bPodrobnostiTabulky = true;
                    continue;
                }
                else if (radekPodrob == "[KONEC_TABULKY]")
                {
                    bPodrobnostiCADsoubory = false;
                    bPodrobnostiSkupinaParam = false;
                    bPodrobnostiPropojeniDosazenych = false;
                    bPodrobnostiTabulky = false;

                    // Table lines are always buffered but passed on only when tables are enabled;
                    // otherwise they are dropped.
                    if (evriVanView.DostupnostTabulky)
                    {
                        m_tabulky.NacistInfoZeSouboru(poleRadkuTabulek, this, chyby);
                    }
                    continue;
                }

                else if (radekPodrob == "[GRAFY]")
                {
                    bPodrobnostiCADsoubory = false;
                    bPodrobnostiSkupinaParam = false;
                    bPodrobnostiTabulky = false;
                    bPodrobnostiPropojeniDosazenych = false;
                    bPodrobnostiGrafy = true;
                    continue;
                }
                else if (radekPodrob == "[KONEC_GRAFY]")
                {
                    bPodrobnostiGrafy = false;
                    // Graph lines are passed on only under the graph switch, which is also the
                    // only case in which m_grafy exists.
                    if (evriVanView.DostupnostGrafy)
                    {
                        m_grafy.NacistInfoZeSouboru(poleRadkuGrafu, this, chyby);
                    }
                    continue;
                }

                else if (radekPodrob == "PRILOHY") // KONEC_PRILOHY
                {
                    bPodrobnostiPrilohy = true;
                    continue;
                }
                else if (radekPodrob == "KONEC_PRILOHY")
                {
                    bPodrobnostiPrilohy = false;
                    m_prilohy.NacistInfoZeSouboru(poleRadkuPriloh, this, chyby);
                    continue;
                }

                // Buffering checks run in this order: CAD, DXF, parameter group, assignments,
                // tables, graphs, attachments. A line is added to the first buffer whose flag is
                // on and goes nowhere else.
                if (bPodrobnostiCADsoubory)
                {
                    poleRadkuCADsouboru.Add(radekPodrob);
                    continue;
                }

                if (bPodrobnostiDXFsoubory)
                {
                    poleRadkuDXFsouboru.Add(radekPodrob);
                    continue;
                }

                if (bPodrobnostiSkupinaParam)
                {
                    poleSkupinaParam.Add(radekPodrob);
                    continue;
                }
                if (bPodrobnostiPropojeniDosazenych)
                {
                    pripojeniPod.Add(radekPodrob);
                    continue;
                }

                if (bPodrobnostiTabulky)
                {
                    poleRadkuTabulek.Add(radekPodrob);
                    continue;
                }

                if (bPodrobnostiGrafy)
                {
                    poleRadkuGrafu.Add(radekPodrob);
                    continue;
                }

                if (bPodrobnostiPrilohy)
                {
                    poleRadkuPriloh.Add(radekPodrob);
                    continue;
                }

                // Lines outside every section are 'KEY, TAB, value' pairs. A line with no TAB, or
                // with a second TAB inside the value, does not split into exactly two parts and is
                // ignored.
                string[] castiRadku = radekPodrob.Split(
                    new string[] { znakTab }, StringSplitOptions.None);

                if (castiRadku.Length == 2)
                {
                    // Keys are matched in upper case, so the saved key 'bDB_UC_REZIM_GLOBAL_MODEL'
                    // is found below as 'BDB_UC_REZIM_GLOBAL_MODEL'.
                    string nazevPrirazeni = castiRadku[0].ToUpper().Trim();

                    if (nazevPrirazeni == "KOMENTAR")
                    {
                        m_komentar = castiRadku[1].Trim();
                    }
                    else if (nazevPrirazeni == "NAZEV")
                    {
                        m_nazev = castiRadku[1].Trim();
                    }

                    else if (nazevPrirazeni == "PODM_PLATNOSTI_NAZEV")
                    {
                        zaloha_podm = castiRadku[1].Trim();
                    }
                    else if (nazevPrirazeni == "PODM_PLATNOSTI")
                    {
                        zaloha_vzo = castiRadku[1].Trim();
                    }
                    else if (nazevPrirazeni == "PODM_PLATNOSTI_KOMENTAR")
                    {
                        zaloha_komen = castiRadku[1].Trim();
                    }

                    else if (m_typUzlu == TypUzlu.ePropojeni && nazevPrirazeni == "CESTA_STROM")
                    {
                        // CESTA_STROM is used only on ePropojeni nodes. For example, a saved value
                        // \sub\a loses its leading backslash and becomes m_strom.AbsCesta plus
                        // sub\a; a value without a leading backslash is appended as it is.
                        string cestaStromu = castiRadku[1].Trim();
                        if (cestaStromu.StartsWith("\\"))
                            cestaStromu = cestaStromu.Substring(1);
                        cestaStromu = m_strom.AbsCesta + cestaStromu;
                        m_cestaStromVPripojeni = cestaStromu;

                        // Walks up the chain of attachments. It starts with the connecting node
                        // that attached m_strom, compares the new path with the full path of the
                        // tree holding that connecting node, then moves on to that tree's own
                        // connecting node. A match refuses the load, logs an error and leaves the
                        // attached tree null. When m_strom has no connecting node, the loop does
                        // not run.
                        Uzel maminkaStromu = m_strom.PropojovaciUzel;

                        bool bVsePoradku = true;

                        while (maminkaStromu != null)
                        {
                            if (m_cestaStromVPripojeni == maminkaStromu.Strom.CelaCesta)
                            {
                                chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1, "Nepodařilo se načíst připojenou strukturu '" + castiRadku[1].Trim() + "', protože struktura je již připojena o jednu nebo více úrovní výše.", MistoAplikace.eStrom, this, TypChyby.eChyba));
                                m_pripojenyStrom = null;
                                bVsePoradku = false;
                                break;
                            }

                            maminkaStromu = maminkaStromu.Strom.PropojovaciUzel;
                        }

                        if (bVsePoradku)
                        {
                            // Loads the attached tree from the full path with this node as its
                            // connecting node. A non-null result is registered in the owning
                            // tree's Stromy list; a null result leaves m_pripojenyStrom null.
                            m_pripojenyStrom = evriVan.Strom.NactiStromZeSouboru(
                                cestaStromu, this, this.Strom.CadView, chyby);

                            if (m_pripojenyStrom != null)
                            {
                                this.Strom.Stromy.Add(m_pripojenyStrom);
                            }
                        }
                    }
                    else if (m_typUzlu == TypUzlu.eDil || m_typUzlu == TypUzlu.eSestava)
                    {
                        // Unique-number keys are read only for parts and assemblies with the
                        // database feature on. A value that is not a declared enum name is ignored
                        // and leaves the earlier value in place.
                        if (evriVanView.DostupnostDatabaseCisel)
                        {

                            // Enum.Parse here is case-sensitive, like the IsDefined check before
                            // it, so the stored name must match a member exactly.
                            if (nazevPrirazeni == "ZP_PRIRAZ_UC_MODEL")
                            {
                                if (Enum.IsDefined(typeof(ZpusobPrirazUnikatnihoCisla), castiRadku[1].Trim()))
                                {
                                    m_UC_zpusobPrirazenModel = (ZpusobPrirazUnikatnihoCisla)Enum.Parse(
                                        typeof(ZpusobPrirazUnikatnihoCisla), castiRadku[1].Trim());
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else if (nazevPrirazeni == "ZP_PRIRAZ_UC_VYKRES")
                            {
                                if (Enum.IsDefined(typeof(ZpusobPrirazUnikatnihoCisla), castiRadku[1].Trim()))
                                {
                                    m_UC_zpusobPrirazenVykres = (ZpusobPrirazUnikatnihoCisla)Enum.Parse(
                                        typeof(ZpusobPrirazUnikatnihoCisla), castiRadku[1].Trim());
                                }
                                else
                                {
                                    continue;
                                }
                            }

                            else if (nazevPrirazeni == "NAZEV_DB_UC_MODEL")
                            {
                                // The database name is kept only if the model method is already
                                // eCisloDB, so ZP_PRIRAZ_UC_MODEL has to come before this key;
                                // UkladaniPodrobnostiUzlu writes them in that order.
                                if (m_UC_zpusobPrirazenModel != ZpusobPrirazUnikatnihoCisla.eCisloDB)
                                {
                                    continue;
                                }

                                // The name is stored before it is checked, so it stays set even
                                // when no database of that name is found and a critical error is
                                // logged.
                                m_UC_nazevDBModel = castiRadku[1].Trim();

                                // Both sides are lower-cased before comparing, so 'Parts' in the
                                // file matches a database listed as 'parts'.
                                string nazevDBUprav = m_UC_nazevDBModel.ToLower();
                                bool maNazevDBSPLATNYM_NAZVEM = false;

                                foreach (string nazDB in m_strom.Databaze.VratSeznamDatabazi())
                                {
                                    if (nazevDBUprav == nazDB.ToLower())
                                    {
                                        maNazevDBSPLATNYM_NAZVEM = true;
                                        break;
                                    }
                                }

                                if (!maNazevDBSPLATNYM_NAZVEM)
                                {
                                    chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1, "Nepodařilo se najít pro model databázi unikátních čísel '" + castiRadku[1].Trim() + "'. Založte tuto databázi před otevřením projektu, případně upravte zdroj databáze v nastavení programu.", MistoAplikace.eDBUnikatnichCisel, (Strom)null, TypChyby.eKritickaChyba));
                                    continue;
                                }
                            }
                            else if (nazevPrirazeni == "NAZEV_DB_UC_VYKRES")
                            {
                                // The drawing name follows the same rules as the model name above:
                                // it needs eCisloDB already set, it is stored before the check,
                                // and it is matched without regard to case.
                                if (m_UC_zpusobPrirazenVykres != ZpusobPrirazUnikatnihoCisla.eCisloDB)
                                {
                                    continue;
                                }

                                m_UC_nazevDBVykres = castiRadku[1].Trim();

                                string nazevDBUprav = m_UC_nazevDBVykres.ToLower();
                                bool maNazevDBSPLATNYM_NAZVEM = false;

                                foreach (string nazDB in m_strom.Databaze.VratSeznamDatabazi())
                                {
                                    if (nazevDBUprav == nazDB.ToLower())
                                    {
                                        maNazevDBSPLATNYM_NAZVEM = true;
                                        break;
                                    }
                                }

                                if (!maNazevDBSPLATNYM_NAZVEM)
                                {
                                    chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1, "Nepodařilo se najít pro výkres databázi unikátních čísel '" + nazevDBUprav + "'. Založte tuto databázi před otevřením projektu, případně upravte zdroj databáze v nastavení programu.", MistoAplikace.eDBUnikatnichCisel, (Strom)null, TypChyby.eKritickaChyba));
                                    continue;
                                }
                            }

                            else if (nazevPrirazeni == "DB_UC_REZIM_MODEL")
                            {
                                if (Enum.IsDefined(typeof(RezimVypoctuUnikCisla), castiRadku[1].Trim()))
                                {
                                    m_UC_CisloDB_RezimModel = (RezimVypoctuUnikCisla)Enum.Parse(
                                        typeof(RezimVypoctuUnikCisla), castiRadku[1].Trim());
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else if (nazevPrirazeni == "DB_UC_REZIM_VYKRES")
                            {
                                if (Enum.IsDefined(typeof(RezimVypoctuUnikCisla), castiRadku[1].Trim()))
                                {
                                    m_UC_CisloDB_RezimVykres = (RezimVypoctuUnikCisla)Enum.Parse(
                                        typeof(RezimVypoctuUnikCisla), castiRadku[1].Trim());
                                }
                                else
                                {
                                    continue;
                                }
                            }

                            else if (nazevPrirazeni == "BDB_UC_REZIM_GLOBAL_MODEL")
                            {
                                // Only the exact text '1' means true; '0', 'true' or anything else
                                // gives false.
                                m_bUC_RzmCisloDB_zGlobalNastaveniModel = (castiRadku[1].Trim() == "1");
                            }
                            else if (nazevPrirazeni == "BDB_UC_REZIM_GLOBAL_VYKRES")
                            {
                                m_bUC_RzmCisloDB_zGlobalNastaveniVykres = (castiRadku[1].Trim() == "1");
                            }

                            else if (nazevPrirazeni == "VZOREC_STALE_CISLO_MODEL")
                            {
                                // Number, position and quantity formulas are written straight into
                                // the unique-number parameters, which must already exist on this
                                // node when its details are read.
                                m_UC_vlastnostCisloModel.Vzorec = castiRadku[1].Trim();
                            }
                            else if (nazevPrirazeni == "VZOREC_STALE_CISLO_VYKRES")
                            {
                                m_UC_vlastnostCisloVykres.Vzorec = castiRadku[1].Trim();
                            }

                            else if (nazevPrirazeni == "VLASTNOST_POZICE_VZOREC")
                            {
                                m_UC_vlastnostPozice.Vzorec = castiRadku[1].Trim();
                            }
                            else if (nazevPrirazeni == "VLASTNOST_POZICE_AUTOMATICKY")
                            {
                                // The position input mode is accepted only as a declared
                                // ZpusobZadaniPozice name; otherwise the earlier mode stays.
                                if (Enum.IsDefined(typeof(ZpusobZadaniPozice), castiRadku[1].Trim()))
                                {
                                    m_UC_vlastnostPozice.ZpusobZadani = (ZpusobZadaniPozice)Enum.Parse(
                                        typeof(ZpusobZadaniPozice), castiRadku[1].Trim());
                                }
                                else
                                {
                                    continue;
                                }
                            }

                            else if (nazevPrirazeni == "VLASTNOST_MNOZSTVI_VZOREC")
                            {
                                m_UC_vlastnostMnozstvi.Vzorec = castiRadku[1].Trim();
                            }
                            else if (nazevPrirazeni == "VLASTNOST_MNOZSTVI_JEDNOTKA")
                            {
                                // Resolves the quantity unit by name. An unknown name is replaced
                                // with the default unit for assemblies or for parts, and an error
                                // is logged. This branch runs only for eDil and eSestava, so one
                                // of those defaults is always chosen.
                                MernaJednotka mj = evriVanView.MerneJednotky.NajitMernouJednotku(castiRadku[1].Trim());

                                if (mj == null)
                                {
                                    if (this.TypUzlu == TypUzlu.eSestava)
                                        mj = evriVanView.MerneJednotky.VychoziJednotkaSestava;

                                    if (this.TypUzlu == TypUzlu.eDil)
                                        mj = evriVanView.MerneJednotky.VychoziJednotkaDil;

                                    chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1, "Nepodařilo se najít měrnou jednotku množství '" + castiRadku[1].Trim() + "' pro prvek '" + Nazev + "'. Byla nastavena defaultní jednotka '" + mj.Nazev + "'.", MistoAplikace.eKonfVypoctyVlastnosti, this, TypChyby.eChyba));
                                }
                                else
                                {
                                    // A unit that is found is still checked against
                                    // bDostupnostVSestave or bDostupnostVDilu for the node's kind,
                                    // and replaced with the kind's default, with an error logged,
                                    // when it is not allowed.
                                    if (this.TypUzlu == TypUzlu.eSestava && !mj.bDostupnostVSestave)
                                    {
                                        mj = evriVanView.MerneJednotky.VychoziJednotkaSestava;
                                        chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1, "Měrnou jednotku množství '" + castiRadku[1].Trim() + "' nelze v sestavě '" + Nazev + "' použít. Byla nastavena defaultní jednotka '" + mj.Nazev + "'.", MistoAplikace.eKonfVypoctyVlastnosti, this, TypChyby.eChyba));
                                    }
                                    if (this.TypUzlu == TypUzlu.eDil && !mj.bDostupnostVDilu)
                                    {
                                        mj = evriVanView.MerneJednotky.VychoziJednotkaDil;
                                        chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1, "Měrnou jednotku množství '" + castiRadku[1].Trim() + "' nelze v sestavě '" + Nazev + "' použít. Byla nastavena defaultní jednotka '" + mj.Nazev + "'.", MistoAplikace.eKonfVypoctyVlastnosti, this, TypChyby.eChyba));
                                    }
                                }

                                // The unit is stored as a quoted text formula: a unit named X
                                // becomes the formula "X". Saving writes back this parameter's
                                // evaluated result through VratitVysledekJakoRetezec.
                                m_UC_vlastnostMnozstviMernaJedn.Vzorec = "\"" + mj.Nazev + "\"";
                            }

                            continue;
                        }
                    }

                    // DXF keys are read only with DXF documents enabled. Numbers are parsed with
                    // Global.ToFloat from the dot-separated text that saving writes.
                    if (evriVanView.DostupnostDXFDokumenty)
                    {
                        if (nazevPrirazeni == "DXFDOKUMENT_FORMAT_VZOREC")
                        {
                            // The loaded formula replaces the default the constructor gave the
                            // format parameter, so that parameter must already exist.
                            m_paramDXFFormat.Vzorec = castiRadku[1].Trim();
                        }
                        else if (nazevPrirazeni == "DXFDOKUMENT_ID")
                        {
                            m_DXFDokumentID = castiRadku[1].Trim();
                        }
                        else if (nazevPrirazeni == "MERITKOKRESLENI")
                        {
                            m_DXFMeritkoKresleni = Global.ToFloat(castiRadku[1].Trim());
                        }
                        else if (nazevPrirazeni == "DXFPOZICEPOCATKUKRESLENIX")
                        {
                            m_DXFPozicePocatkuKresleniX = Global.ToFloat(castiRadku[1].Trim());
                        }
                        else if (nazevPrirazeni == "DXFPOZICEPOCATKUKRESLENIY")
                        {
                            m_DXFPozicePocatkuKresleniY = Global.ToFloat(castiRadku[1].Trim());
                        }

                        else if (evriVanView.DostupnostSchemata)
                        {
                            // Obalka formulas and the schematic origin are read only when
                            // schematics are enabled as well. These keys are reached only when the
                            // key matched none of the DXF keys above.
                            if (nazevPrirazeni == "OBALKA_X1_VZOREC")
                            {
                                m_paramObalkaX1.Vzorec = castiRadku[1].Trim();
                            }
                            else if (nazevPrirazeni == "OBALKA_Y1_VZOREC")
                            {
                                m_paramObalkaY1.Vzorec = castiRadku[1].Trim();
                            }
                            else if (nazevPrirazeni == "OBALKA_X2_VZOREC")
                            {
                                m_paramObalkaX2.Vzorec = castiRadku[1].Trim();
                            }
                            else if (nazevPrirazeni == "OBALKA_Y2_VZOREC")
                            {
                                m_paramObalkaY2.Vzorec = castiRadku[1].Trim();
                            }
                            else if (nazevPrirazeni == "POZICEKRESLENIX")
                            {
                                m_schemataPozicePocatkuKresleniX = Global.ToFloat(castiRadku[1].Trim());
                            }
                            else if (nazevPrirazeni == "POZICEKRESLENIY")
                            {
                                m_schemataPozicePocatkuKresleniY = Global.ToFloat(castiRadku[1].Trim());
                            }
                        }
                    }
                }
            }

            #region kontroly

            // The checks after the loop apply to every kind except eNeurcen, whose condition is
            // neither saved nor loaded. A missing condition name is logged and the name is set to
            // null; a missing formula is logged and replaced with 'false'.
            if (m_typUzlu != TypUzlu.eNeurcen)
            {
                if (zaloha_podm == null)
                {
                    chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1, "Nepodařilo se najít název podmínky platnosti v prvku.", MistoAplikace.eKonfNastaveniUzlu, this, TypChyby.eChyba));
                }

                if (zaloha_vzo == null)
                {
                    chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1, "Nepodařilo se najít vzorec podmínky platnosti v prvku.", MistoAplikace.eKonfNastaveniUzlu, this, TypChyby.eChyba));
                    zaloha_vzo = "false";
                }

                // The three parts are applied together here, so their order in the file does not
                // matter; a missing comment leaves an empty string.
                m_podminkaPlatnosti.Nazev = zaloha_podm;
                m_podminkaPlatnosti.Vzorec = zaloha_vzo;
                m_podminkaPlatnosti.Komentar = zaloha_komen;

                // The condition is registered with the tree's parameter calculation only when it
                // has a name. The DXF format parameter is registered too, and with schematics on
                // the four Obalka parameters, so those must exist on non-root nodes whenever these
                // switches are on.
                if (zaloha_podm != null)
                {
                    m_strom.VypocetParametru.ZaznamenatExistenciParametru(m_podminkaPlatnosti);
                }
                if (evriVanView.DostupnostDXFDokumenty)
                {
                    m_strom.VypocetParametru.ZaznamenatExistenciParametru(m_paramDXFFormat);
                    if (evriVanView.DostupnostSchemata)
                    {
                        m_strom.VypocetParametru.ZaznamenatExistenciParametru(m_paramObalkaX1);
                        m_strom.VypocetParametru.ZaznamenatExistenciParametru(m_paramObalkaY1);
                        m_strom.VypocetParametru.ZaznamenatExistenciParametru(m_paramObalkaX2);
                        m_strom.VypocetParametru.ZaznamenatExistenciParametru(m_paramObalkaY2);
                    }
                }
            }

            #endregion kontroly
        }

        /// <summary>
        /// Adds one assignment per buffered line. A line 'D, TAB, P1' maps input parameter D to a
        /// Prirazeni for parameter P1. Lines without exactly two parts, or with an empty part, are
        /// skipped, and when a key repeats, the first line wins and later ones are ignored.
        /// </summary>
        private void PripravitPropojeniParametruDoPodrizStromu(ArrayList poleRadek)
        {
            foreach (object o in poleRadek)
            {
                string[] znak = (o as string).Split(new string[] { "\t" }, StringSplitOptions.None);
                if (znak.Length == 2)
                {
                    string budouciVstupniParam = znak[0].Trim();
                    string budouciParametr = znak[1].Trim();

                    if (budouciVstupniParam == "")
                        continue;
                    if (budouciParametr == "")
                        continue;

                    if (!m_mapaPrirazeniDoVstupParam.ContainsKey(budouciVstupniParam))
                    {
                        m_mapaPrirazeniDoVstupParam.Add(budouciVstupniParam, new Prirazeni(budouciParametr));
                    }
                }
            }
        }

        /// <summary>
        /// Builds the tree-structure record 'ID, TAB, kind, TAB, level' and passes it through
        /// Sifrovani.ZasifrujRetezec. For node 7 of kind eDil at level 2, the text before that step
        /// is 7, TAB, eDil, TAB, 2.
        /// </summary>
        private string UkladaniZaznamRadku(int uroven)
        {
            return Sifrovani.ZasifrujRetezec(string.Format("{1}{0}{2}{0}{3}", "\t", m_ID, m_typUzlu.ToString(), uroven.ToString()));
        }

        /// <summary>
        /// Writes all detail lines of this node in the form NacitaniPodrobnosti reads. Plain key
        /// lines come first, then a blank line, then the sections: CAD files, DXF files,
        /// attachments, each parameter group between [SKUPINA_PAR] markers, the assignment map,
        /// tables and graphs. Each key line goes through Sifrovani.ZasifrujRetezec on its own and
        /// ends with CRLF; the collections write their own sections.
        /// </summary>
        internal string UkladaniPodrobnostiUzlu()
        {
            StringBuilder vystup = new StringBuilder();
            vystup.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "ID", "\t", m_ID)));
            vystup.Append("\r\n");
            vystup.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "NAZEV", "\t", m_nazev)));
            vystup.Append("\r\n");
            vystup.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "KOMENTAR", "\t", m_komentar)));
            vystup.Append("\r\n");

            // The condition is saved for every kind except eNeurcen, matching the checks
            // NacitaniPodrobnosti runs after its loop.
            if (m_typUzlu != TypUzlu.eNeurcen)
            {
                vystup.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "PODM_PLATNOSTI_NAZEV", "\t", m_podminkaPlatnosti.Nazev)));
                vystup.Append("\r\n");
                vystup.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "PODM_PLATNOSTI", "\t", m_podminkaPlatnosti.Vzorec)));
                vystup.Append("\r\n");
                vystup.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "PODM_PLATNOSTI_KOMENTAR", "\t", m_podminkaPlatnosti.Komentar)));
                vystup.Append("\r\n");
            }

            if (m_typUzlu == TypUzlu.ePropojeni)
            {
                // The attached tree is stored by its JmenoSouboru; on reload NacitaniPodrobnosti
                // joins this value onto m_strom.AbsCesta.
                vystup.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "CESTA_STROM", "\t", m_pripojenyStrom.JmenoSouboru)));
                vystup.Append("\r\n");
            }
            if (m_typUzlu == TypUzlu.eDil || m_typUzlu == TypUzlu.eSestava)
            {
                if (evriVanView.DostupnostDatabaseCisel)
                {
                    // Assignment methods are written before database names because the loader
                    // keeps a database name only when the method read earlier is eCisloDB.
                    vystup.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "ZP_PRIRAZ_UC_MODEL", "\t", m_UC_zpusobPrirazenModel.ToString())));
                    vystup.Append("\r\n");
                    vystup.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "ZP_PRIRAZ_UC_VYKRES", "\t", m_UC_zpusobPrirazenVykres.ToString())));
                    vystup.Append("\r\n");

                    vystup.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "NAZEV_DB_UC_MODEL", "\t", m_UC_nazevDBModel)));
                    vystup.Append("\r\n");
                    vystup.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "NAZEV_DB_UC_VYKRES", "\t", m_UC_nazevDBVykres)));
                    vystup.Append("\r\n");
                    vystup.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "DB_UC_REZIM_MODEL", "\t", m_UC_CisloDB_RezimModel.ToString())));
                    vystup.Append("\r\n");
                    vystup.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "DB_UC_REZIM_VYKRES", "\t", m_UC_CisloDB_RezimVykres.ToString())));
                    vystup.Append("\r\n");
                    // Booleans are written as '1' or '0'. The key's lower-case leading b does no
                    // harm because the loader upper-cases keys before comparing.
                    vystup.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "bDB_UC_REZIM_GLOBAL_MODEL", "\t", ((m_bUC_RzmCisloDB_zGlobalNastaveniModel) ? "1" : "0"))));
                    vystup.Append("\r\n");
                    vystup.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "bDB_UC_REZIM_GLOBAL_VYKRES", "\t", ((m_bUC_RzmCisloDB_zGlobalNastaveniVykres) ? "1" : "0"))));
                    vystup.Append("\r\n");

                    // These property lines read members of the unique-number parameters, so saving
                    // a part or assembly with the database feature on needs all five of them set.
                    vystup.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "VZOREC_STALE_CISLO_MODEL", "\t", m_UC_vlastnostCisloModel.Vzorec)));
                    vystup.Append("\r\n");
                    vystup.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "VZOREC_STALE_CISLO_VYKRES", "\t", m_UC_vlastnostCisloVykres.Vzorec)));
                    vystup.Append("\r\n");

                    vystup.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "VLASTNOST_POZICE_VZOREC", "\t", m_UC_vlastnostPozice.Vzorec)));
                    vystup.Append("\r\n");
                    vystup.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "VLASTNOST_POZICE_AUTOMATICKY", "\t", m_UC_vlastnostPozice.ZpusobZadani.ToString())));
                    vystup.Append("\r\n");

                    vystup.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "VLASTNOST_MNOZSTVI_VZOREC", "\t", m_UC_vlastnostMnozstvi.Vzorec)));
                    vystup.Append("\r\n");
                    // The unit is written as its evaluated result, while the loader takes a unit
                    // name and wraps it in quotes again.
                    vystup.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "VLASTNOST_MNOZSTVI_JEDNOTKA", "\t", m_UC_vlastnostMnozstviMernaJedn.VratitVysledekJakoRetezec())));
                    vystup.Append("\r\n");
                }
            }
            if (evriVanView.DostupnostDXFDokumenty)
            {
                vystup.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "DXFDOKUMENT_FORMAT_VZOREC", "\t", m_paramDXFFormat.Vzorec.ToString())));
                vystup.Append("\r\n");
                vystup.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "DXFDOKUMENT_ID", "\t", m_DXFDokumentID)));
                vystup.Append("\r\n");
                // float.ToString follows the current culture, so any comma is replaced by a dot: a
                // scale of 1.5 written as '1,5' under a comma culture ends up as '1.5'.
                vystup.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "MERITKOKRESLENI", "\t", m_DXFMeritkoKresleni.ToString().Replace(",", "."))));
                vystup.Append("\r\n");
                vystup.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "DXFPOZICEPOCATKUKRESLENIX", "\t", m_DXFPozicePocatkuKresleniX.ToString().Replace(",", "."))));
                vystup.Append("\r\n");
                vystup.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "DXFPOZICEPOCATKUKRESLENIY", "\t", m_DXFPozicePocatkuKresleniY.ToString().Replace(",", "."))));
                vystup.Append("\r\n");

                if (evriVanView.DostupnostSchemata)
                {
                    vystup.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "OBALKA_X1_VZOREC", "\t", m_paramObalkaX1.Vzorec.ToString())));
                    vystup.Append("\r\n");
                    vystup.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "OBALKA_Y1_VZOREC", "\t", m_paramObalkaY1.Vzorec.ToString())));
                    vystup.Append("\r\n");
                    vystup.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "OBALKA_X2_VZOREC", "\t", m_paramObalkaX2.Vzorec.ToString())));
                    vystup.Append("\r\n");
                    vystup.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "OBALKA_Y2_VZOREC", "\t", m_paramObalkaY2.Vzorec.ToString())));
                    vystup.Append("\r\n");
                    // The schematic origin gets the same comma-to-dot conversion as the DXF
                    // numbers above.
                    vystup.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "POZICEKRESLENIX", "\t", m_schemataPozicePocatkuKresleniX.ToString().Replace(",", "."))));
                    vystup.Append("\r\n");
                    vystup.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "POZICEKRESLENIY", "\t", m_schemataPozicePocatkuKresleniY.ToString().Replace(",", "."))));
                    vystup.Append("\r\n");
                    vystup.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "FORMATKRESLENI", "\t", m_formatVykresuKresleni.ToString())));
                    vystup.Append("\r\n");
                }
            }

            // Blank line between the key lines and the sections that follow.
            vystup.Append("\r\n");

            // CAD files are always written, while DXF files and attachments are written only under
            // their switches. The loader reads DXF and attachment sections whenever they appear,
            // without testing these switches.
            vystup.Append(m_CadSoubory.VratInfoProUlozeni());
            if (evriVanView.DostupnostDXFDokumenty)
            {
                vystup.Append(m_DXFSoubory.VratInfoProUlozeni());
            }
            if (evriVanView.DostupnostPriloh)
            {
                vystup.Append(m_prilohy.VratInfoProUlozeni());
            }

            // Every group writes itself between the same [SKUPINA_PAR] markers; the loader tells
            // groups apart by each group's TypSkupiny, not by their order.
            if (m_parametry != null)
            {
                vystup.Append("\r\n");
                vystup.Append(m_parametry.VratInfoProUlozeni(
                    "[SKUPINA_PAR]", "[KONEC_SKUPINA_PAR]"));
            }
            if (m_vlastnosti != null)
            {
                vystup.Append("\r\n");
                vystup.Append(m_vlastnosti.VratInfoProUlozeni(
                    "[SKUPINA_PAR]", "[KONEC_SKUPINA_PAR]"));
            }
            if (m_vstupniParamVerejne != null)
            {
                vystup.Append("\r\n");
                vystup.Append(m_vstupniParamVerejne.VratInfoProUlozeni(
                    "[SKUPINA_PAR]", "[KONEC_SKUPINA_PAR]"));
            }
            if (m_vstupniParamKonstanty != null)
            {
                vystup.Append("\r\n");
                vystup.Append(m_vstupniParamKonstanty.VratInfoProUlozeni(
                    "[SKUPINA_PAR]", "[KONEC_SKUPINA_PAR]"));
            }
            if (m_vystupniParametry != null)
            {
                vystup.Append("\r\n");
                vystup.Append(m_vystupniParametry.VratInfoProUlozeni(
                    "[SKUPINA_PAR]", "[KONEC_SKUPINA_PAR]"));
            }
            if (m_navratoveParametry != null)
            {
                vystup.Append("\r\n");
                vystup.Append(m_navratoveParametry.VratInfoProUlozeni(
                    "[SKUPINA_PAR]", "[KONEC_SKUPINA_PAR]"));
            }
            // Only ePropojeni nodes have the map, so only they get this section. Markers and
            // entries go through ZasifrujRetezec one line at a time.
            if (m_mapaPrirazeniDoVstupParam != null)
            {
                vystup.Append("\r\n");
                vystup.Append(Sifrovani.ZasifrujRetezec(UKL_PROPOJ_DOSAZOV_PAR_START));
                vystup.Append("\r\n");

                foreach (string klic in m_mapaPrirazeniDoVstupParam.Keys)
                {
                    vystup.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", klic, "\t", m_mapaPrirazeniDoVstupParam[klic].NazevParametru)));
                    vystup.Append("\r\n");
                }
                vystup.Append(Sifrovani.ZasifrujRetezec(UKL_PROPOJ_DOSAZOV_PAR_KONEC));
                vystup.Append("\r\n");
            }
            // Tables and graphs are written only when the object exists and its switch is on.
            if (m_tabulky != null && evriVanView.DostupnostTabulky)
            {
                vystup.Append("\r\n");
                vystup.Append(m_tabulky.VratInfoProUlozeni());
            }
            if (m_grafy != null && evriVanView.DostupnostGrafy)
            {
                vystup.Append("\r\n");
                vystup.Append(m_grafy.VratInfoProUlozeni());
            }

            return vystup.ToString();
        }

        /// <summary>
        /// Writes only the DXF format formula, scale and origin as key lines, with the same keys
        /// and '.' decimal separator as UkladaniPodrobnostiUzlu. It tests no switch, so
        /// m_paramDXFFormat must not be null.
        /// </summary>
        internal string UkladaniPodrobnostiUzluVCD()
        {
            StringBuilder vystup = new StringBuilder();
            vystup.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "DXFDOKUMENT_FORMAT_VZOREC", "\t", m_paramDXFFormat.Vzorec.ToString())));
            vystup.Append("\r\n");
            vystup.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "MERITKOKRESLENI", "\t", m_DXFMeritkoKresleni.ToString().Replace(",", "."))));
            vystup.Append("\r\n");
            vystup.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "DXFPOZICEPOCATKUKRESLENIX", "\t", m_DXFPozicePocatkuKresleniX.ToString().Replace(",", "."))));
            vystup.Append("\r\n");
            vystup.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "DXFPOZICEPOCATKUKRESLENIY", "\t", m_DXFPozicePocatkuKresleniY.ToString().Replace(",", "."))));
            vystup.Append("\r\n");

            return vystup.ToString();
        }

        /// <summary>
        /// Appends one record per node in depth-first pre-order, each child one level deeper than
        /// its parent. For a root at level 0 with children A and B, where A has child C, the order
        /// is root 0, A 1, C 2, B 1. The list is passed by ref but only appended to.
        /// </summary>
        internal void VratPoleRadkuProUlozeniDoSouboruVoddileSTROM(
            ref ArrayList pole, int uroven)
        {
            pole.Add(UkladaniZaznamRadku(uroven));

            uroven++;
            for (int i = 0; i < m_nodes.Count; i++)
            {
                ((Uzel)m_nodes[i]).VratPoleRadkuProUlozeniDoSouboruVoddileSTROM(
                    ref pole, uroven);
            }
        }

        /// <summary>
        /// Collects every place in this node that defines or uses parametr. Definitions are
        /// inserted at the front of poleVysledku and uses are appended, so definitions come first.
        /// A parameter used in several fields of one object yields one Vyskyt per field. The
        /// condition, file, table, graph, schematic and unique-number use scans need
        /// parametr.JePouzitelny(); the DXF format, Obalka and attachment checks do not.
        /// </summary>
        internal void NajitVyskytParametru(Parametr parametr, ref ArrayList poleVysledku)
        {
            if (m_typUzlu != TypUzlu.eNeurcen)
            {
                // Compared by reference, so a definition is reported only for this very condition
                // object.
                if (m_podminkaPlatnosti == parametr)
                {
                    poleVysledku.Insert(0, new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfNastaveniUzlu, this, m_podminkaPlatnosti), TypVyskytu.eDefiniceParametru, parametr));
                }
                if (parametr.JePouzitelny())
                {
                    if (m_podminkaPlatnosti.PouzivaParametr(parametr.Nazev))
                    {
                        poleVysledku.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfNastaveniUzlu, this, m_podminkaPlatnosti), TypVyskytu.ePouzitiParametru, parametr));
                    }
                }
            }

            if (m_parametry != null)
            {
                m_parametry.NajitVyskytParametru(parametr, ref poleVysledku);
            }
            if (m_vlastnosti != null)
            {
                m_vlastnosti.NajitVyskytParametru(parametr, ref poleVysledku);
            }
            if (m_vstupniParamKonstanty != null)
            {
                m_vstupniParamKonstanty.NajitVyskytParametru(parametr, ref poleVysledku);
            }
            if (m_vstupniParamVerejne != null)
            {
                m_vstupniParamVerejne.NajitVyskytParametru(parametr, ref poleVysledku);
            }
            if (m_vystupniParametry != null)
            {
                m_vystupniParametry.NajitVyskytParametru(parametr, ref poleVysledku);
            }
            if (m_navratoveParametry != null)
            {
                m_navratoveParametry.NajitVyskytParametru(parametr, ref poleVysledku);
            }

            // Assignments are matched by their resolved Prirazeni.Parametr reference, not by name,
            // so an assignment whose parameter is not resolved is not reported.
            if (m_mapaPrirazeniDoVstupParam != null)
            {
                foreach (string k in m_mapaPrirazeniDoVstupParam.Keys)
                {
                    if ((m_mapaPrirazeniDoVstupParam[k].Parametr != null) && (m_mapaPrirazeniDoVstupParam[k].Parametr == parametr))
                    {
                        poleVysledku.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfVazbyPropojeniStruktur, this, k), TypVyskytu.ePouzitiParametruVPrirazeni, parametr));
                    }
                }
            }

            // On the root node of an attached tree, a public input parameter is also reported
            // where the connecting node in the parent tree assigns a value to it, matched by name
            // against that node's map keys.
            if ((m_typUzlu == TypUzlu.eNeurcen) && (m_strom.PropojovaciUzel != null) && (parametr.TypParam == TypParametru.eVstupniParamVerejny))
            {
                foreach (string nazevPriraz in m_strom.PropojovaciUzel.MapaPrirazeniDoVstupnichParam.Keys)
                {
                    if (nazevPriraz == parametr.Nazev)
                    {
                        poleVysledku.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfVazbyPropojeniStruktur, m_strom.PropojovaciUzel, nazevPriraz), TypVyskytu.ePouzitiParametruDosazeniDoNej, parametr));
                    }
                }
            }
            if (parametr.JePouzitelny())
            {
                // For each CAD file, checks the library path, result path, condition and
                // driving-table formulas. It also checks the drawing scale, but only for 2D
                // drawings when CADTyp is e3D_SE, then every assignment and each part definition's
                // ParPozice and ParOdstranit formulas.
                foreach (CadSoubor cadSoub in m_CadSoubory.PoleCadSouboru)
                {
                    if (cadSoub.ParamCestaVKnihovne.PouzivaParametr(parametr.Nazev))
                    {
                        poleVysledku.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfCAD_3D, this, cadSoub, cadSoub.ParamCestaVKnihovne), TypVyskytu.ePouzitiParametru, parametr));
                    }

                    if (cadSoub.ParamVyslednaCesta.PouzivaParametr(parametr.Nazev))
                    {
                        poleVysledku.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfCAD_3D, this, cadSoub, cadSoub.ParamVyslednaCesta), TypVyskytu.ePouzitiParametru, parametr));
                    }

                    if (cadSoub.PodminkaPlatnosti.PouzivaParametr(parametr.Nazev))
                    {
                        poleVysledku.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfCAD_3D, this, cadSoub, cadSoub.PodminkaPlatnosti), TypVyskytu.ePouzitiParametru, parametr));
                    }

                    if (cadSoub.ParamCestaRidiciTabulka.PouzivaParametr(parametr.Nazev))
                    {
                        poleVysledku.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfCAD_3D, this, cadSoub, cadSoub.ParamCestaRidiciTabulka), TypVyskytu.ePouzitiParametru, parametr));
                    }

                    if ((cadSoub.PouzitiCADSouboru == PouzitiCadSouboru.e2Dvykres) && (m_strom.CadView.CADTyp == CADTyp.e3D_SE))
                    {
                        if (cadSoub.SE_paramMeritkoVykres.PouzivaParametr(parametr.Nazev))
                        {
                            poleVysledku.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfCAD_3D, this, cadSoub, cadSoub.SE_paramMeritkoVykres), TypVyskytu.ePouzitiParametru, parametr));
                        }
                    }

                    foreach (string nazPriraz in cadSoub.Prirazeni.Keys)
                    {
                        if (cadSoub.Prirazeni[nazPriraz].PouzivaParametr(parametr.Nazev))
                        {
                            poleVysledku.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfCAD_3D, this, cadSoub, nazPriraz, null), TypVyskytu.ePouzitiParametruVPrirazeni, parametr));
                        }
                    }

                    foreach (string klicDef in cadSoub.SE_DefiniceDiluSestavy.Keys)
                    {
                        CadSouborSestavaDil cssDil = cadSoub.SE_DefiniceDiluSestavy[klicDef];

                        if (cssDil.ParPozice.PouzivaParametr(parametr.Nazev))
                        {
                            poleVysledku.Add(new Vyskyt(
                                new MistoUdalosti(MistoAplikace.eKonfCAD_3D, this, cadSoub, null, klicDef),
                                TypVyskytu.ePouzitiDefDiluSestavy, parametr));
                        }
                        if (cssDil.ParOdstranit.PouzivaParametr(parametr.Nazev))
                        {
                            poleVysledku.Add(new Vyskyt(
                            new MistoUdalosti(MistoAplikace.eKonfCAD_3D, this, cadSoub, null, klicDef),
                            TypVyskytu.ePouzitiDefDiluSestavy, parametr));
                        }
                    }
                }

                // Only the table conditions are checked here, and only with tables enabled; graphs
                // are handed to m_grafy under their switch.
                if (evriVanView.DostupnostTabulky)
                {
                    foreach (SkupinaTabulek sTabulky in m_tabulky.Skupiny)
                    {
                        foreach (TabulkaVeSkupine tabulka in sTabulky.Tabulky)
                        {
                            if (tabulka.PodminkaPlatnosti.PouzivaParametr(parametr.Nazev))
                            {
                                poleVysledku.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfVypoctyTabulky, sTabulky, tabulka), TypVyskytu.ePouzitiParametru, parametr));
                            }
                        }
                    }
                }

                if (evriVanView.DostupnostGrafy)
                    m_grafy.NajitVyskytParametru(parametr, ref poleVysledku);

                if (evriVanView.DostupnostDXFDokumenty)
                {
                    // DXF files are scanned like CAD files, plus their ParametrPosunX,
                    // ParametrPosunY and ParametrRotace formulas.
                    foreach (CadSoubor dxfSoub in m_DXFSoubory.PoleDXFSouboru)
                    {
                        if (dxfSoub.ParamCestaVKnihovne.PouzivaParametr(parametr.Nazev))
                        {
                            poleVysledku.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfDXF, this, dxfSoub, dxfSoub.ParamCestaVKnihovne), TypVyskytu.ePouzitiParametru, parametr));
                        }
                        if (dxfSoub.ParamVyslednaCesta.PouzivaParametr(parametr.Nazev))
                        {
                            poleVysledku.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfDXF, this, dxfSoub, dxfSoub.ParamVyslednaCesta), TypVyskytu.ePouzitiParametru, parametr));
                        }
                        if (dxfSoub.PodminkaPlatnosti.PouzivaParametr(parametr.Nazev))
                        {
                            poleVysledku.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfDXF, this, dxfSoub, dxfSoub.PodminkaPlatnosti), TypVyskytu.ePouzitiParametru, parametr));
                        }
                        if (dxfSoub.ParamCestaRidiciTabulka.PouzivaParametr(parametr.Nazev))
                        {
                            poleVysledku.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfDXF, this, dxfSoub, dxfSoub.ParamCestaRidiciTabulka), TypVyskytu.ePouzitiParametru, parametr));
                        }
                        if (dxfSoub.ParametrPosunX.PouzivaParametr(parametr.Nazev))
                        {
                            poleVysledku.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfDXF, this, dxfSoub, dxfSoub.ParametrPosunX), TypVyskytu.ePouzitiParametru, parametr));
                        }
                        if (dxfSoub.ParametrPosunY.PouzivaParametr(parametr.Nazev))
                        {
                            poleVysledku.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfDXF, this, dxfSoub, dxfSoub.ParametrPosunY), TypVyskytu.ePouzitiParametru, parametr));
                        }
                        if (dxfSoub.ParametrRotace.PouzivaParametr(parametr.Nazev))
                        {
                            poleVysledku.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfDXF, this, dxfSoub, dxfSoub.ParametrRotace), TypVyskytu.ePouzitiParametru, parametr));
                        }
                        if ((dxfSoub.PouzitiCADSouboru == PouzitiCadSouboru.e2Dvykres) && (m_strom.CadView.CADTyp == CADTyp.e3D_SE))
                        {
                            if (dxfSoub.SE_paramMeritkoVykres.PouzivaParametr(parametr.Nazev))
                            {
                                poleVysledku.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfDXF, this, dxfSoub, dxfSoub.SE_paramMeritkoVykres), TypVyskytu.ePouzitiParametru, parametr));
                            }
                        }
                        foreach (string nazPriraz in dxfSoub.Prirazeni.Keys)
                        {
                            if (dxfSoub.Prirazeni[nazPriraz].PouzivaParametr(parametr.Nazev))
                            {
                                poleVysledku.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfDXF, this, dxfSoub, nazPriraz, null), TypVyskytu.ePouzitiParametruVPrirazeni, parametr));
                            }
                        }
                        foreach (string klicDef in dxfSoub.SE_DefiniceDiluSestavy.Keys)
                        {
                            CadSouborSestavaDil cssDil = dxfSoub.SE_DefiniceDiluSestavy[klicDef];

                            if (cssDil.ParPozice.PouzivaParametr(parametr.Nazev))
                            {
                                poleVysledku.Add(new Vyskyt(
                                    new MistoUdalosti(MistoAplikace.eKonfDXF, this, dxfSoub, null, klicDef),
                                    TypVyskytu.ePouzitiDefDiluSestavy, parametr));
                            }
                            if (cssDil.ParOdstranit.PouzivaParametr(parametr.Nazev))
                            {
                                poleVysledku.Add(new Vyskyt(
                                new MistoUdalosti(MistoAplikace.eKonfDXF, this, dxfSoub, null, klicDef),
                                TypVyskytu.ePouzitiDefDiluSestavy, parametr));
                            }
                        }
                    }
                }

                // Schematic entities are scanned through every point's X, Y, Delka and Uhel and
                // through entita.VratParametryProVypocet. Each region is then scanned through its
                // ParBarva and ParNavratoveID.
                if (evriVanView.DostupnostSchemata)
                {
                    foreach (Entita entita in m_schemataGeometrieEntity.SeznamEntit)
                    {
                        if (entita.PodminkaPlatnosti.PouzivaParametr(parametr.Nazev))
                        {
                            poleVysledku.Add(new Vyskyt(
                                new MistoUdalosti(MistoAplikace.eKonfSchemataEntity, this, entita, entita.PodminkaPlatnosti),
                                TypVyskytu.ePouzitiParametru, parametr));
                        }

                        foreach (EntitaBod bod in entita.VratBodyProVypocet())
                        {
                            if (bod.X.PouzivaParametr(parametr.Nazev))
                            {
                                poleVysledku.Add(new Vyskyt(
                                    new MistoUdalosti(MistoAplikace.eKonfSchemataEntity, this, entita, bod.X),
                                    TypVyskytu.ePouzitiParametru, parametr));
                            }
                            if (bod.Y.PouzivaParametr(parametr.Nazev))
                            {
                                poleVysledku.Add(new Vyskyt(
                                    new MistoUdalosti(MistoAplikace.eKonfSchemataEntity, this, entita, bod.Y),
                                    TypVyskytu.ePouzitiParametru, parametr));
                            }

                            if (bod.Delka.PouzivaParametr(parametr.Nazev))
                            {
                                poleVysledku.Add(new Vyskyt(
                                    new MistoUdalosti(MistoAplikace.eKonfSchemataEntity, this, entita, bod.Delka),
                                    TypVyskytu.ePouzitiParametru, parametr));
                            }
                            if (bod.Uhel.PouzivaParametr(parametr.Nazev))
                            {
                                poleVysledku.Add(new Vyskyt(
                                    new MistoUdalosti(MistoAplikace.eKonfSchemataEntity, this, entita, bod.Uhel),
                                    TypVyskytu.ePouzitiParametru, parametr));
                            }
                        }

                        foreach (Parametr param in entita.VratParametryProVypocet())
                        {
                            if (param.PouzivaParametr(parametr.Nazev))
                            {
                                poleVysledku.Add(new Vyskyt(
                                    new MistoUdalosti(MistoAplikace.eKonfSchemataEntity, this, entita, param),
                                    TypVyskytu.ePouzitiParametru, parametr));
                            }
                        }
                    }

                    foreach (SchemataRegion region in m_schemataRegiony.SeznamRegionu)
                    {
                        if (region.ParBarva.PouzivaParametr(parametr.Nazev))
                        {
                            poleVysledku.Add(new Vyskyt(
                                new MistoUdalosti(MistoAplikace.eKonfSchemataRegiony, this, region, region.ParBarva),
                                TypVyskytu.ePouzitiParametru, parametr));
                        }
                        if (region.ParNavratoveID.PouzivaParametr(parametr.Nazev))
                        {
                            poleVysledku.Add(new Vyskyt(
                                new MistoUdalosti(MistoAplikace.eKonfSchemataRegiony, this, region, region.ParNavratoveID),
                                TypVyskytu.ePouzitiParametru, parametr));
                        }
                    }
                }
            }

            // Unique-number properties of parts and assemblies: definitions go to the front of the
            // list and uses to the end. The drawing number is considered only when
            // m_strom.bCADvc2DVykresu is true.
            if (evriVanView.DostupnostDatabaseCisel)
            {
                if ((m_typUzlu == TypUzlu.eSestava) || (m_typUzlu == TypUzlu.eDil))
                {
                    if (m_UC_vlastnostPozice == parametr)
                    {
                        poleVysledku.Insert(0, new Vyskyt(
                            new MistoUdalosti(MistoAplikace.eKonfVypoctyVlastnosti, this, m_UC_vlastnostPozice),
                            TypVyskytu.eDefiniceParametru, m_UC_vlastnostPozice));
                    }
                    if (m_UC_vlastnostMnozstvi == parametr)
                    {
                        poleVysledku.Insert(0, new Vyskyt(
                            new MistoUdalosti(MistoAplikace.eKonfVypoctyVlastnosti, this, m_UC_vlastnostMnozstvi),
                            TypVyskytu.eDefiniceParametru, m_UC_vlastnostMnozstvi));
                    }
                    if (m_UC_vlastnostMnozstviMernaJedn == parametr)
                    {
                        poleVysledku.Insert(0, new Vyskyt(
                            new MistoUdalosti(MistoAplikace.eKonfVypoctyVlastnosti, this, m_UC_vlastnostMnozstviMernaJedn),
                            TypVyskytu.eDefiniceParametru, m_UC_vlastnostMnozstviMernaJedn));
                    }
                    if (m_UC_vlastnostCisloModel == parametr)
                    {
                        poleVysledku.Insert(0, new Vyskyt(
                            new MistoUdalosti(MistoAplikace.eKonfVypoctyVlastnosti, this, m_UC_vlastnostCisloModel),
                            TypVyskytu.eDefiniceParametru, m_UC_vlastnostCisloModel));
                    }
                    if (m_strom.bCADvc2DVykresu && (m_UC_vlastnostCisloVykres == parametr))
                    {
                        poleVysledku.Insert(0, new Vyskyt(
                            new MistoUdalosti(MistoAplikace.eKonfVypoctyVlastnosti, this, m_UC_vlastnostCisloVykres),
                            TypVyskytu.eDefiniceParametru, m_UC_vlastnostCisloVykres));
                    }

                    if (parametr.JePouzitelny())
                    {
                        if (m_UC_vlastnostPozice.PouzivaParametr(parametr.Nazev))
                        {
                            poleVysledku.Add(new Vyskyt(
                                new MistoUdalosti(MistoAplikace.eKonfVypoctyVlastnosti, this, m_UC_vlastnostPozice),
                                TypVyskytu.ePouzitiParametru, parametr));
                        }
                        if (m_UC_vlastnostMnozstvi.PouzivaParametr(parametr.Nazev))
                        {
                            poleVysledku.Add(new Vyskyt(
                                new MistoUdalosti(MistoAplikace.eKonfVypoctyVlastnosti, this, m_UC_vlastnostMnozstvi),
                                TypVyskytu.ePouzitiParametru, parametr));
                        }
                        if (m_UC_vlastnostMnozstviMernaJedn.PouzivaParametr(parametr.Nazev))
                        {
                            poleVysledku.Add(new Vyskyt(
                                new MistoUdalosti(MistoAplikace.eKonfVypoctyVlastnosti, this, m_UC_vlastnostMnozstviMernaJedn),
                                TypVyskytu.ePouzitiParametru, parametr));
                        }

                        if (m_strom.bCADvc2DVykresu && m_UC_vlastnostCisloVykres.PouzivaParametr(parametr.Nazev))
                        {
                            poleVysledku.Add(new Vyskyt(
                                new MistoUdalosti(MistoAplikace.eKonfVypoctyVlastnosti, this, m_UC_vlastnostCisloVykres),
                                TypVyskytu.ePouzitiParametru, parametr));
                        }

                        if (m_UC_vlastnostCisloModel.PouzivaParametr(parametr.Nazev))
                        {
                            poleVysledku.Add(new Vyskyt(
                                new MistoUdalosti(MistoAplikace.eKonfVypoctyVlastnosti, this, m_UC_vlastnostCisloModel),
                                TypVyskytu.ePouzitiParametru, parametr));
                        }
                    }
                }
            }

            // The DXF format parameter, and with schematics the Obalka parameters, are checked for
            // every node kind.
            if (evriVanView.DostupnostDXFDokumenty)
            {
                if (m_paramDXFFormat.PouzivaParametr(parametr.Nazev))
                {
                    poleVysledku.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfNastaveniUzlu, this, m_paramDXFFormat), TypVyskytu.ePouzitiParametru, parametr));
                }

                if (evriVanView.DostupnostSchemata)
                {
                    if (m_paramObalkaX1.PouzivaParametr(parametr.Nazev))
                    {
                        poleVysledku.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfNastaveniUzlu, this, m_paramObalkaX1), TypVyskytu.ePouzitiParametru, parametr));
                    }

                    if (m_paramObalkaY1.PouzivaParametr(parametr.Nazev))
                    {
                        poleVysledku.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfNastaveniUzlu, this, m_paramObalkaY1), TypVyskytu.ePouzitiParametru, parametr));
                    }

                    if (m_paramObalkaX2.PouzivaParametr(parametr.Nazev))
                    {
                        poleVysledku.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfNastaveniUzlu, this, m_paramObalkaX2), TypVyskytu.ePouzitiParametru, parametr));
                    }

                    if (m_paramObalkaY2.PouzivaParametr(parametr.Nazev))
                    {
                        poleVysledku.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfNastaveniUzlu, this, m_paramObalkaY2), TypVyskytu.ePouzitiParametru, parametr));
                    }
                }
            }

            // Attachments are checked through their library path, result path, condition and
            // ParamKomentar formulas.
            if (evriVanView.DostupnostPriloh)
            {
                foreach (Priloha priloha in m_prilohy.PolePriloh)
                {
                    if (priloha.ParamCestaVKnihovne.PouzivaParametr(parametr.Nazev))
                    {
                        poleVysledku.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfPrilohy, this, priloha, priloha.ParamCestaVKnihovne), TypVyskytu.ePouzitiParametru, parametr));
                    }
                    if (priloha.ParamVyslednaCesta.PouzivaParametr(parametr.Nazev))
                    {
                        poleVysledku.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfPrilohy, this, priloha, priloha.ParamVyslednaCesta), TypVyskytu.ePouzitiParametru, parametr));
                    }
                    if (priloha.PodminkaPlatnosti.PouzivaParametr(parametr.Nazev))
                    {
                        poleVysledku.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfPrilohy, this, priloha, priloha.PodminkaPlatnosti), TypVyskytu.ePouzitiParametru, parametr));
                    }
                    if (priloha.ParamKomentar.PouzivaParametr(parametr.Nazev))
                    {
                        poleVysledku.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfPrilohy, this, priloha, priloha.ParamKomentar), TypVyskytu.ePouzitiParametru, parametr));
                    }
                }
            }
        }

        /// <summary>
        /// Reports the parameter definitions on this node whose names contain nazev, using
        /// Global.ObsahujeRetezec with the case and whole-word flags. Unlike NajitVyskytParametru,
        /// every hit is appended rather than put at the front, and uses inside formulas are not
        /// searched.
        /// </summary>
        internal void NajitParametryPodleNazvu(string nazev, bool bRozlisovatMalaVelka, bool bCeleSlovo, ref ArrayList vysledky)
        {
            if (m_typUzlu != TypUzlu.eNeurcen)
            {
                if (Global.ObsahujeRetezec(m_podminkaPlatnosti.Nazev, nazev, bRozlisovatMalaVelka, bCeleSlovo))
                {
                    vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfNastaveniUzlu, this, m_podminkaPlatnosti), TypVyskytu.eDefiniceParametru, m_podminkaPlatnosti));
                }
            }

            // Each group searches its own parameter names through NajitParametrPoleNazvu and
            // appends to the same list.
            if (m_parametry != null)
            {
                m_parametry.NajitParametrPoleNazvu(nazev, bRozlisovatMalaVelka, bCeleSlovo, ref vysledky);
            }
            if (m_vlastnosti != null)
            {
                m_vlastnosti.NajitParametrPoleNazvu(nazev, bRozlisovatMalaVelka, bCeleSlovo, ref vysledky);
            }
            if (m_vstupniParamKonstanty != null)
            {
                m_vstupniParamKonstanty.NajitParametrPoleNazvu(nazev, bRozlisovatMalaVelka, bCeleSlovo, ref vysledky);
            }
            if (m_vstupniParamVerejne != null)
            {
                m_vstupniParamVerejne.NajitParametrPoleNazvu(nazev, bRozlisovatMalaVelka, bCeleSlovo, ref vysledky);
            }
            if (m_vystupniParametry != null)
            {
                m_vystupniParametry.NajitParametrPoleNazvu(nazev, bRozlisovatMalaVelka, bCeleSlovo, ref vysledky);
            }
            if (m_navratoveParametry != null)
            {
                m_navratoveParametry.NajitParametrPoleNazvu(nazev, bRozlisovatMalaVelka, bCeleSlovo, ref vysledky);
            }

            // Unique-number properties are matched by name only for parts and assemblies with the
            // database feature on; the drawing number needs bCADvc2DVykresu as well.
            if (evriVanView.DostupnostDatabaseCisel)
            {
                if ((m_typUzlu == TypUzlu.eSestava) || (m_typUzlu == TypUzlu.eDil))
                {
                    if (Global.ObsahujeRetezec(m_UC_vlastnostPozice.Nazev, nazev, bRozlisovatMalaVelka, bCeleSlovo))
                    {
                        vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfVypoctyVlastnosti, this, m_UC_vlastnostPozice), TypVyskytu.eDefiniceParametru, m_UC_vlastnostPozice));
                    }
                    if (Global.ObsahujeRetezec(m_UC_vlastnostMnozstvi.Nazev, nazev, bRozlisovatMalaVelka, bCeleSlovo))
                    {
                        vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfVypoctyVlastnosti, this, m_UC_vlastnostMnozstvi), TypVyskytu.eDefiniceParametru, m_UC_vlastnostMnozstvi));
                    }
                    if (Global.ObsahujeRetezec(m_UC_vlastnostMnozstviMernaJedn.Nazev, nazev, bRozlisovatMalaVelka, bCeleSlovo))
                    {
                        vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfVypoctyVlastnosti, this, m_UC_vlastnostMnozstviMernaJedn), TypVyskytu.eDefiniceParametru, m_UC_vlastnostMnozstviMernaJedn));
                    }

                    if (m_strom.bCADvc2DVykresu && Global.ObsahujeRetezec(m_UC_vlastnostCisloVykres.Nazev, nazev, bRozlisovatMalaVelka, bCeleSlovo))
                    {
                        vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfVypoctyVlastnosti, this, m_UC_vlastnostCisloVykres), TypVyskytu.eDefiniceParametru, m_UC_vlastnostCisloVykres));
                    }

                    if (Global.ObsahujeRetezec(m_UC_vlastnostCisloModel.Nazev, nazev, bRozlisovatMalaVelka, bCeleSlovo))
                    {
                        vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfVypoctyVlastnosti, this, m_UC_vlastnostCisloModel), TypVyskytu.eDefiniceParametru, m_UC_vlastnostCisloModel));
                    }
                }
            }
        }

        /// <summary>
        /// Maps a parameter type to the matching group field of this node. The result is null when
        /// this node has no such group, for example eNavratovyParametr on a node that never got
        /// return parameters. A type with no group here, such as ePodminkaPlatnosti, throws.
        /// </summary>
        internal SkupinaParametru UrcitCilovouSkupinuParametru(TypParametru typ)
        {
            if (typ == TypParametru.eParametr)
            {
                return m_parametry;
            }
            if (typ == TypParametru.eVlastnost)
            {
                return m_vlastnosti;
            }
            if (typ == TypParametru.eVstupniParamKonstanta)
            {
                return m_vstupniParamKonstanty;
            }
            if (typ == TypParametru.eVstupniParamVerejny)
            {
                return m_vstupniParamVerejne;
            }
            if (typ == TypParametru.eVystupniParametr)
            {
                return m_vystupniParametry;
            }
            if (typ == TypParametru.eNavratovyParametr)
            {
                return m_navratoveParametry;
            }

            throw new Exception("Typ parametru nemá skupinu parametrů.");
        }

        #endregion CTECKA+VLOZIT

        #endregion INTERNI METODY

        #endregion **************** INTERNI ********************

        #region **************** POLOSOUKROMY ********************

        #region POLOSOUKROME METODY

        /// <summary>
        /// Name used for display and by ToString: only the name in a schema tree, otherwise '[ID]
        /// name', for example '[12] Frame' for node 12 named Frame.
        /// </summary>
        public string VratitBlizsiNazevUzlu()
        {
            if (m_strom.bSchema)
            {
                return m_nazev;
            }
            else
            {
                return "[" + m_ID + "] " + m_nazev;
            }
        }

        /// <summary>
        /// Builds a MapovaciSouborPolozka from this node's properties and currently valid CAD
        /// files. Properties are picked by their VlastnostTyp name, and if several share a name the
        /// last one wins; missing ones are passed as null. Among CAD files whose condition
        /// evaluates true, the last 3D model or 3D assembly becomes the 3D file and the last 2D
        /// drawing the 2D file. Returns null when neither exists.
        /// </summary>
        public MapovaciSouborPolozka VytvoritMapovaciPolozku()
        {
            Parametr parDBcislo = null;
            Parametr parDBnazev = null;
            Parametr parDBpopis = null;
            Parametr parDBrevize = null;
            Parametr parNazevSlozky = null;

            foreach (Parametr param in m_vlastnosti.Parametry)
            {
                if (param.VlastnostTyp != null)
                {
                    if (param.VlastnostTyp.Nazev == "db_part_no")
                    {
                        parDBcislo = param;
                    }

                    if (param.VlastnostTyp.Nazev == "db_part_name")
                    {
                        parDBnazev = param;
                    }

                    if (param.VlastnostTyp.Nazev == "db_part_desc")
                    {
                        parDBpopis = param;
                    }

                    if (param.VlastnostTyp.Nazev == "db_part_rev")
                    {
                        parDBrevize = param;
                    }

                    if (param.VlastnostTyp.Nazev == "import_folder")
                    {
                        parNazevSlozky = param;
                    }
                }
            }

            CadSoubor s3D = null;
            CadSoubor s2D = null;

            for (int i = 0; i < m_CadSoubory.PoleCadSouboru.Count; i++)
            {
                CadSoubor soub = (CadSoubor)m_CadSoubory.PoleCadSouboru[i];

                // Each file's condition is evaluated now, so the result follows the current
                // calculated values.
                if (soub.PodminkaPlatnosti.HodnotaJakoBoolean())
                {
                    if ((soub.PouzitiCADSouboru == PouzitiCadSouboru.e3Dmodel) || (soub.PouzitiCADSouboru == PouzitiCadSouboru.e3Dsestava))
                    {
                        s3D = soub;
                    }
                    else if (soub.PouzitiCADSouboru == PouzitiCadSouboru.e2Dvykres)
                    {
                        s2D = soub;
                    }
                }
            }

            if ((s3D != null) || (s2D != null))
            {
                return new MapovaciSouborPolozka(s3D, s2D, parDBcislo, parDBnazev, parDBpopis, parDBrevize, parNazevSlozky);
            }

            return null;
        }

        /// <summary>
        /// Gets the usable parameters from the tree's calculation. When unique-number properties
        /// are requested and the database feature is on, it removes CV and CM properties that
        /// UnikatniCisla does not allow for this node's CAD files; other parameters are left alone.
        /// </summary>
        public Dictionary<string, Parametr> VratParametryProCADsoubory_Prirazeni(bool bVcetneVlastnostiCV_CM)
        {
            Dictionary<string, Parametr> dictParam = m_strom.VypocetParametru.NajitPouzitelneParametryProParametr(null, null, TypParametru.eZadny, bVcetneVlastnostiCV_CM);

            if (evriVanView.DostupnostDatabaseCisel)
            {
                if (bVcetneVlastnostiCV_CM)
                {
                    ArrayList seznamVlastPovol = m_strom.UnikatniCisla.VratSeznamDostupnychVlastnostiUCProCadSouboryUzlu(this);

                    // Keys are copied to an array first, because removing from a Dictionary while
                    // enumerating its Keys throws InvalidOperationException.
                    string[] klice = new string[dictParam.Count];

                    dictParam.Keys.CopyTo(klice, 0);

                    foreach (string klic in klice)
                    {
                        Parametr par = dictParam[klic];
                        if (par.TypParam == TypParametru.eVlastnost)
                        {
                            if ((par.VlastnostTyp == UnikatniCislaStrom.TYP_VLASTNOSTI_CV) || (par.VlastnostTyp == UnikatniCislaStrom.TYP_VLASTNOSTI_CM))
                            {
                                if (!seznamVlastPovol.Contains(par))
                                {
                                    dictParam.Remove(klic);
                                    continue;
                                }
                            }
                        }
                    }
                }
            }

            return dictParam;
        }
        /// <summary>
        /// Per-node variant of VratParametryProCADsoubory_Prirazeni. For each part or assembly in
        /// the result, its model number, and its drawing number when bCADvc2DVykresu is true, is
        /// removed by name from that node's inner dictionary unless it is in the allowed list. Only
        /// inner dictionaries change, so enumerating the outer keys stays valid, and Remove on a
        /// missing name just returns false.
        /// </summary>
        public Dictionary<Uzel, Dictionary<string, Parametr>> VratParametryProCADsoubory_Prirazeni_PodleUzlu(bool bVcetneVlastnostiCV_CM)
        {
            Dictionary<Uzel, Dictionary<string, Parametr>> dictParam = m_strom.VypocetParametru.NajitPouzitelneParametryProParametrPodleUzlu(null, null, TypParametru.eZadny, bVcetneVlastnostiCV_CM);

            if (evriVanView.DostupnostDatabaseCisel)
            {
                if (bVcetneVlastnostiCV_CM)
                {
                    ArrayList seznamVlastPovol = m_strom.UnikatniCisla.VratSeznamDostupnychVlastnostiUCProCadSouboryUzlu(this);

                    foreach (Uzel uz in dictParam.Keys)
                    {
                        if ((uz.TypUzlu == TypUzlu.eDil) || (uz.TypUzlu == TypUzlu.eSestava))
                        {
                            if (m_strom.bCADvc2DVykresu)
                            {
                                if (!seznamVlastPovol.Contains(uz.UC_VlastnostCisloVykres))
                                {
                                    dictParam[uz].Remove(uz.UC_VlastnostCisloVykres.Nazev);
                                }
                            }

                            if (!seznamVlastPovol.Contains(uz.UC_VlastnostCisloModel))
                            {
                                dictParam[uz].Remove(uz.UC_VlastnostCisloModel.Nazev);
                            }
                        }
                    }
                }
            }

            return dictParam;
        }

        /// <summary>
        /// Appends definitions of this node's parameters as Vyskyt entries. With bFiltrovatTyp
        /// false every group is listed; with it true, only the group of typParametru. With
        /// bPouzeNepouzite true, only parameters with PocetReferenci 0 are kept, output parameters
        /// use LzeParametrSmazat instead, and the condition is left out.
        /// </summary>
        public void NajitVsechnyParametryUzlu(bool bFiltrovatTyp, bool bPouzeNepouzite, TypParametru typParametru, ref ArrayList vysledky)
        {
            if (m_vstupniParamKonstanty != null)
            {
                if (((bFiltrovatTyp) && (typParametru == TypParametru.eVstupniParamKonstanta)) || (!bFiltrovatTyp))
                {
                    foreach (Parametr param in m_vstupniParamKonstanty.Parametry)
                    {
                        // For example, a parameter with PocetReferenci 2 is skipped when
                        // bPouzeNepouzite is true and listed when it is false.
                        if (((bPouzeNepouzite) && (param.PocetReferenci == 0)) || (!bPouzeNepouzite))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfVazbyVstupniParametry, this, param), TypVyskytu.eDefiniceParametru, param));
                        }
                    }
                }
            }
            if (m_vstupniParamVerejne != null)
            {
                if (((bFiltrovatTyp) && (typParametru == TypParametru.eVstupniParamVerejny)) || (!bFiltrovatTyp))
                {
                    foreach (Parametr param in m_vstupniParamVerejne.Parametry)
                    {
                        if (((bPouzeNepouzite) && (param.PocetReferenci == 0)) || (!bPouzeNepouzite))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfVazbyVstupniParametry, this, param), TypVyskytu.eDefiniceParametru, param));
                        }
                    }
                }
            }
            if (m_typUzlu != TypUzlu.eNeurcen)
            {
                if (((bFiltrovatTyp) && (typParametru == TypParametru.ePodminkaPlatnosti)) || (!bFiltrovatTyp))
                {
                    if (!bPouzeNepouzite)
                    {
                        vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfNastaveniUzlu, this, m_podminkaPlatnosti), TypVyskytu.eDefiniceParametru, m_podminkaPlatnosti));
                    }
                }
            }
            // m_parametry and m_vlastnosti are used without a null test because every constructor
            // creates them.
            if (((bFiltrovatTyp) && (typParametru == TypParametru.eParametr)) || (!bFiltrovatTyp))
            {
                foreach (Parametr param in m_parametry.Parametry)
                {
                    if (((bPouzeNepouzite) && (param.PocetReferenci == 0)) || (!bPouzeNepouzite))
                    {
                        vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfVypoctyParametry, this, param), TypVyskytu.eDefiniceParametru, param));
                    }
                }
            }
            if (m_navratoveParametry != null)
            {
                if (((bFiltrovatTyp) && (typParametru == TypParametru.eNavratovyParametr)) || (!bFiltrovatTyp))
                {
                    foreach (Parametr param in m_navratoveParametry.Parametry)
                    {
                        if (((bPouzeNepouzite) && (param.PocetReferenci == 0)) || (!bPouzeNepouzite))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfVazbyPropojeniStruktur, this, param), TypVyskytu.eDefiniceParametru, param));
                        }
                    }
                }
            }
            if (((bFiltrovatTyp) && (typParametru == TypParametru.eVlastnost)) || (!bFiltrovatTyp))
            {
                // Unique-number properties are added ahead of the ordinary properties and are not
                // filtered by bPouzeNepouzite.
                if (evriVanView.DostupnostDatabaseCisel)
                {
                    if ((m_typUzlu == TypUzlu.eDil) || (m_typUzlu == TypUzlu.eSestava))
                    {
                        vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfVypoctyVlastnosti, this, m_UC_vlastnostPozice), TypVyskytu.eDefiniceParametru, m_UC_vlastnostPozice));
                        vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfVypoctyVlastnosti, this, m_UC_vlastnostMnozstvi), TypVyskytu.eDefiniceParametru, m_UC_vlastnostMnozstvi));
                        vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfVypoctyVlastnosti, this, m_UC_vlastnostMnozstviMernaJedn), TypVyskytu.eDefiniceParametru, m_UC_vlastnostMnozstviMernaJedn));
                        if (m_strom.bCADvc2DVykresu)
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfVypoctyVlastnosti, this, m_UC_vlastnostCisloVykres), TypVyskytu.eDefiniceParametru, m_UC_vlastnostCisloVykres));
                        }
                        vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfVypoctyVlastnosti, this, m_UC_vlastnostCisloModel), TypVyskytu.eDefiniceParametru, m_UC_vlastnostCisloModel));
                    }
                }
                foreach (Parametr param in m_vlastnosti.Parametry)
                {
                    if (((bPouzeNepouzite) && (param.PocetReferenci == 0)) || (!bPouzeNepouzite))
                    {
                        vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfVypoctyVlastnosti, this, param), TypVyskytu.eDefiniceParametru, param));
                    }
                }
            }
            if (m_vystupniParametry != null)
            {
                if (((bFiltrovatTyp) && (typParametru == TypParametru.eVystupniParametr)) || (!bFiltrovatTyp))
                {
                    foreach (Parametr param in m_vystupniParametry.Parametry)
                    {
                        // Output parameters count as unused when their group reports that they can
                        // be deleted.
                        if (((bPouzeNepouzite) && (m_vystupniParametry.LzeParametrSmazat(param))) || (!bPouzeNepouzite))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfVazbyVystupniParametry, this, param), TypVyskytu.eDefiniceParametru, param));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Collects this node's parameters in a Hashtable keyed by name: input groups, the
        /// condition, parameters, return parameters, properties and, for parts and assemblies with
        /// the database feature, the unique-number properties. Output parameters are not included.
        /// Hashtable.Add throws ArgumentException on a repeated key, so names must be unique across
        /// all these groups within one node.
        /// </summary>
        public Hashtable VratPouzitelneParametryUzlu()
        {
            Hashtable seznam = new Hashtable();
            if (m_vstupniParamKonstanty != null)
            {
                foreach (Parametr p in m_vstupniParamKonstanty.Parametry)
                {
                    seznam.Add(p.Nazev, p);
                }
            }
            if (m_vstupniParamVerejne != null)
            {
                foreach (Parametr p in m_vstupniParamVerejne.Parametry)
                {
                    seznam.Add(p.Nazev, p);
                }
            }
            // The condition is keyed by its name, so on non-root nodes it shares one name space
            // with all the parameters.
            if (m_typUzlu != TypUzlu.eNeurcen)
            {
                seznam.Add(m_podminkaPlatnosti.Nazev, m_podminkaPlatnosti);
            }
            foreach (Parametr p in m_parametry.Parametry)
            {
                seznam.Add(p.Nazev, p);
            }
            if (m_navratoveParametry != null)
            {
                foreach (Parametr p in m_navratoveParametry.Parametry)
                {
                    seznam.Add(p.Nazev, p);
                }
            }
            foreach (Parametr p in m_vlastnosti.Parametry)
            {
                seznam.Add(p.Nazev, p);
            }
            if (evriVanView.DostupnostDatabaseCisel)
            {
                if ((m_typUzlu == TypUzlu.eSestava) || (m_typUzlu == TypUzlu.eDil))
                {
                    seznam.Add(m_UC_vlastnostPozice.Nazev, m_UC_vlastnostPozice);
                    seznam.Add(m_UC_vlastnostMnozstvi.Nazev, m_UC_vlastnostMnozstvi);
                    seznam.Add(m_UC_vlastnostMnozstviMernaJedn.Nazev, m_UC_vlastnostMnozstviMernaJedn);
                    if (m_strom.bCADvc2DVykresu)
                    {
                        seznam.Add(m_UC_vlastnostCisloVykres.Nazev, m_UC_vlastnostCisloVykres);
                    }
                    seznam.Add(m_UC_vlastnostCisloModel.Nazev, m_UC_vlastnostCisloModel);
                }
            }
            return seznam;
        }

        /// <summary>
        /// Finds hledanyText in the texts and formulas of this node and appends one Vyskyt per hit.
        /// mistoHledani limits the search to one area, and eNic searches every area. Matching goes
        /// through Global.ObsahujeRetezec with the case and whole-word flags.
        /// </summary>
        internal void HledatText(string hledanyText, bool bRozlisovatMalaVelka,
            bool bCeleSlovo, MistoAplikace mistoHledani, ref ArrayList vysledky)
        {
            // The node name belongs to the tree area, eStrom.
            if ((mistoHledani == MistoAplikace.eNic) || (mistoHledani == MistoAplikace.eStrom))
            {
                if (Global.ObsahujeRetezec(Nazev, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                {
                    vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eStrom, this), Nazev));
                }
            }

            if ((mistoHledani == MistoAplikace.eNic) || (mistoHledani == MistoAplikace.eKonfNastaveniUzlu))
            {
                if (Global.ObsahujeRetezec(m_komentar, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                {
                    vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfNastaveniUzlu, this), m_komentar));
                }

                // Only the first matching part of the condition is reported: its name, else its
                // formula, else its comment.
                if (m_typUzlu != TypUzlu.eNeurcen)
                {
                    if (Global.ObsahujeRetezec(m_podminkaPlatnosti.Nazev, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                    {
                        vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfNastaveniUzlu, this, m_podminkaPlatnosti), m_podminkaPlatnosti.Nazev));
                    }
                    else if (Global.ObsahujeRetezec(m_podminkaPlatnosti.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                    {
                        vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfNastaveniUzlu, this, m_podminkaPlatnosti), m_podminkaPlatnosti.Vzorec));
                    }
                    else if (Global.ObsahujeRetezec(m_podminkaPlatnosti.Komentar, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                    {
                        vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfNastaveniUzlu, this, m_podminkaPlatnosti), m_podminkaPlatnosti.Komentar));
                    }
                }

                // Outside schema trees, the root node also matches on the tree's file name.
                if (!m_strom.bSchema)
                {
                    if (m_typUzlu == TypUzlu.eNeurcen)
                    {
                        if (Global.ObsahujeRetezec(m_strom.JmenoSouboru, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfNastaveniUzlu, this), m_strom.JmenoSouboru));
                        }
                    }
                }

                if (evriVanView.DostupnostDXFDokumenty)
                {
                    if (Global.ObsahujeRetezec(m_DXFDokumentID, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                    {
                        vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfNastaveniUzlu, this), m_DXFDokumentID));
                    }

                    if (Global.ObsahujeRetezec(m_paramDXFFormat.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                    {
                        vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfNastaveniUzlu, this, m_paramDXFFormat), m_paramDXFFormat.Vzorec));
                    }

                    if (evriVanView.DostupnostSchemata)
                    {
                        if (Global.ObsahujeRetezec(m_paramObalkaX1.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfNastaveniUzlu, this, m_paramObalkaX1), m_paramObalkaX1.Vzorec));
                        }

                        if (Global.ObsahujeRetezec(m_paramObalkaY1.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfNastaveniUzlu, this, m_paramObalkaY1), m_paramObalkaY1.Vzorec));
                        }

                        if (Global.ObsahujeRetezec(m_paramObalkaX2.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfNastaveniUzlu, this, m_paramObalkaX2), m_paramObalkaX2.Vzorec));
                        }

                        if (Global.ObsahujeRetezec(m_paramObalkaY2.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfNastaveniUzlu, this, m_paramObalkaY2), m_paramObalkaY2.Vzorec));
                        }
                    }

                }
            }

            // Input groups search themselves, with mistoHledani passed on to them.
            if ((mistoHledani == MistoAplikace.eNic) || (mistoHledani == MistoAplikace.eKonfVazbyVstupniParametry))
            {
                if (m_vstupniParamVerejne != null)
                {
                    m_vstupniParamVerejne.HledatText(hledanyText, bRozlisovatMalaVelka, bCeleSlovo, mistoHledani, ref vysledky);
                }
                if (m_vstupniParamKonstanty != null)
                {
                    m_vstupniParamKonstanty.HledatText(hledanyText, bRozlisovatMalaVelka, bCeleSlovo, mistoHledani, ref vysledky);
                }
            }

            if ((mistoHledani == MistoAplikace.eNic) || (mistoHledani == MistoAplikace.eKonfVypoctyParametry))
            {
                m_parametry.HledatText(hledanyText, bRozlisovatMalaVelka, bCeleSlovo, mistoHledani, ref vysledky);
            }

            if ((mistoHledani == MistoAplikace.eNic) || (mistoHledani == MistoAplikace.eKonfVypoctyVlastnosti))
            {
                m_vlastnosti.HledatText(hledanyText, bRozlisovatMalaVelka, bCeleSlovo, mistoHledani, ref vysledky);

                // Which unique-number texts are searched depends on the settings. The position
                // result is searched only when ZpusobZadani is not eBez, and its formula only
                // under eParametrem. A number formula is searched only under eVzorecem and a
                // database name only under eCisloDB. Evaluated results are compared as text.
                if (evriVanView.DostupnostDatabaseCisel)
                {
                    if ((m_typUzlu == TypUzlu.eDil) || (m_typUzlu == TypUzlu.eSestava))
                    {
                        if (Global.ObsahujeRetezec(m_UC_vlastnostPozice.Nazev, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalosti(Parametr.VratMistoAppPodleTypu(TypParametru.eVlastnost), this, m_UC_vlastnostPozice), m_UC_vlastnostPozice.Nazev));
                        }
                        if (m_UC_vlastnostPozice.ZpusobZadani != ZpusobZadaniPozice.eBez)
                        {
                            if (Global.ObsahujeRetezec(m_UC_vlastnostPozice.VratitVysledekJakoRetezec(), hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                            {
                                vysledky.Add(new Vyskyt(new MistoUdalosti(Parametr.VratMistoAppPodleTypu(TypParametru.eVlastnost), this, m_UC_vlastnostPozice), m_UC_vlastnostPozice.VratitVysledekJakoRetezec()));
                            }
                        }
                        if (m_UC_vlastnostPozice.ZpusobZadani == ZpusobZadaniPozice.eParametrem)
                        {
                            if (Global.ObsahujeRetezec(m_UC_vlastnostPozice.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                            {
                                vysledky.Add(new Vyskyt(new MistoUdalosti(Parametr.VratMistoAppPodleTypu(TypParametru.eVlastnost), this, m_UC_vlastnostPozice), m_UC_vlastnostPozice.Vzorec));
                            }
                        }

                        if (Global.ObsahujeRetezec(m_UC_vlastnostMnozstvi.Nazev, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalosti(Parametr.VratMistoAppPodleTypu(TypParametru.eVlastnost), this, m_UC_vlastnostMnozstvi), m_UC_vlastnostMnozstvi.Nazev));
                        }
                        if (Global.ObsahujeRetezec(m_UC_vlastnostMnozstvi.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalosti(Parametr.VratMistoAppPodleTypu(TypParametru.eVlastnost), this, m_UC_vlastnostMnozstvi), m_UC_vlastnostMnozstvi.Vzorec));
                        }
                        if (Global.ObsahujeRetezec(m_UC_vlastnostMnozstvi.VratitVysledekJakoRetezec(), hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalosti(Parametr.VratMistoAppPodleTypu(TypParametru.eVlastnost), this, m_UC_vlastnostMnozstvi), m_UC_vlastnostMnozstvi.VratitVysledekJakoRetezec()));
                        }

                        if (Global.ObsahujeRetezec(m_UC_vlastnostMnozstviMernaJedn.Nazev, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalosti(Parametr.VratMistoAppPodleTypu(TypParametru.eVlastnost), this, m_UC_vlastnostMnozstviMernaJedn), m_UC_vlastnostMnozstviMernaJedn.Nazev));
                        }
                        if (Global.ObsahujeRetezec(m_UC_vlastnostMnozstviMernaJedn.VratitVysledekJakoRetezec(), hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalosti(Parametr.VratMistoAppPodleTypu(TypParametru.eVlastnost), this, m_UC_vlastnostMnozstviMernaJedn), m_UC_vlastnostMnozstviMernaJedn.VratitVysledekJakoRetezec()));
                        }

                        // Drawing-number texts are searched only when bCADvc2DVykresu is true.
                        if (m_strom.bCADvc2DVykresu)
                        {
                            if (Global.ObsahujeRetezec(m_UC_vlastnostCisloVykres.Nazev, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                            {
                                vysledky.Add(new Vyskyt(new MistoUdalosti(Parametr.VratMistoAppPodleTypu(TypParametru.eVlastnost), this, m_UC_vlastnostCisloVykres), m_UC_vlastnostCisloVykres.Nazev));
                            }

                            if (m_UC_zpusobPrirazenVykres == ZpusobPrirazUnikatnihoCisla.eVzorecem)
                            {
                                if (Global.ObsahujeRetezec(m_UC_vlastnostCisloVykres.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                                {
                                    vysledky.Add(new Vyskyt(new MistoUdalosti(Parametr.VratMistoAppPodleTypu(TypParametru.eVlastnost), this, m_UC_vlastnostCisloVykres), m_UC_vlastnostCisloVykres.Vzorec));
                                }
                            }
                            if (m_UC_zpusobPrirazenVykres == ZpusobPrirazUnikatnihoCisla.eCisloDB)
                            {
                                if (Global.ObsahujeRetezec(m_UC_nazevDBVykres, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                                {
                                    vysledky.Add(new Vyskyt(new MistoUdalosti(Parametr.VratMistoAppPodleTypu(TypParametru.eVlastnost), this, m_UC_vlastnostCisloVykres), m_UC_nazevDBVykres));
                                }
                            }
                            if (Global.ObsahujeRetezec(m_UC_vlastnostCisloVykres.VratitVysledekJakoRetezec(), hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                            {
                                vysledky.Add(new Vyskyt(new MistoUdalosti(Parametr.VratMistoAppPodleTypu(TypParametru.eVlastnost), this, m_UC_vlastnostCisloVykres), m_UC_vlastnostCisloVykres.VratitVysledekJakoRetezec()));
                            }
                        }

                        if (Global.ObsahujeRetezec(m_UC_vlastnostCisloModel.Nazev, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalosti(Parametr.VratMistoAppPodleTypu(TypParametru.eVlastnost), this, m_UC_vlastnostCisloModel), m_UC_vlastnostCisloModel.Nazev));
                        }
                        if (m_UC_zpusobPrirazenModel == ZpusobPrirazUnikatnihoCisla.eVzorecem)
                        {
                            if (Global.ObsahujeRetezec(m_UC_vlastnostCisloModel.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                            {
                                vysledky.Add(new Vyskyt(new MistoUdalosti(Parametr.VratMistoAppPodleTypu(TypParametru.eVlastnost), this, m_UC_vlastnostCisloModel), m_UC_vlastnostCisloModel.Vzorec));
                            }
                        }
                        if (m_UC_zpusobPrirazenModel == ZpusobPrirazUnikatnihoCisla.eCisloDB)
                        {
                            if (Global.ObsahujeRetezec(m_UC_nazevDBModel, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                            {
                                vysledky.Add(new Vyskyt(new MistoUdalosti(Parametr.VratMistoAppPodleTypu(TypParametru.eVlastnost), this, m_UC_vlastnostCisloModel), m_UC_nazevDBModel));
                            }
                        }
                        if (Global.ObsahujeRetezec(m_UC_vlastnostCisloModel.VratitVysledekJakoRetezec(), hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalosti(Parametr.VratMistoAppPodleTypu(TypParametru.eVlastnost), this, m_UC_vlastnostCisloModel), m_UC_vlastnostCisloModel.VratitVysledekJakoRetezec()));
                        }
                    }
                }
            }

            if ((mistoHledani == MistoAplikace.eNic) || (mistoHledani == MistoAplikace.eKonfVazbyPropojeniStruktur))
            {
                if (m_navratoveParametry != null)
                {
                    m_navratoveParametry.HledatText(hledanyText, bRozlisovatMalaVelka, bCeleSlovo, mistoHledani, ref vysledky);
                }
            }

            if ((mistoHledani == MistoAplikace.eNic) || (mistoHledani == MistoAplikace.eKonfVazbyVystupniParametry))
            {
                if (m_vystupniParametry != null)
                {
                    m_vystupniParametry.HledatText(hledanyText, bRozlisovatMalaVelka, bCeleSlovo, mistoHledani, ref vysledky);
                }
            }

            if ((mistoHledani == MistoAplikace.eNic) || (mistoHledani == MistoAplikace.eKonfCAD_3D))
            {
                // For each path, either the direct text or the parameter formula is searched,
                // depending on whether the path is set as ePrimo. A driving table is searched only
                // for 3D models, 2D drawings and 3D assemblies, and only in the form its
                // RidiciTabulkaNastav names.
                foreach (CadSoubor cadSoub in m_CadSoubory.PoleCadSouboru)
                {
                    if (cadSoub.CestaVKnihovneNastaveni == CestaNaSouborNastaveni.ePrimo)
                    {
                        if (Global.ObsahujeRetezec(cadSoub.CestaVcADVKnihovnePrimo, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfCAD_3D, this, cadSoub), cadSoub.CestaVcADVKnihovnePrimo));
                        }
                    }
                    else
                    {
                        if (Global.ObsahujeRetezec(cadSoub.ParamCestaVKnihovne.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfCAD_3D, this, cadSoub, cadSoub.ParamCestaVKnihovne), cadSoub.ParamCestaVKnihovne.Vzorec));
                        }
                    }

                    if (cadSoub.VyslednaCestaNastaveni == CestaNaSouborNastaveni.ePrimo)
                    {
                        if (Global.ObsahujeRetezec(cadSoub.VyslednaCestaPrimo, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfCAD_3D, this, cadSoub), cadSoub.VyslednaCestaPrimo));
                        }
                    }
                    else
                    {
                        if (Global.ObsahujeRetezec(cadSoub.ParamVyslednaCesta.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfCAD_3D, this, cadSoub, cadSoub.ParamVyslednaCesta), cadSoub.ParamVyslednaCesta.Vzorec));
                        }
                    }

                    if (Global.ObsahujeRetezec(cadSoub.PodminkaPlatnosti.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                    {
                        vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfCAD_3D, this, cadSoub), cadSoub.PodminkaPlatnosti.Vzorec));
                    }
                    if (Global.ObsahujeRetezec(cadSoub.PodminkaPlatnosti.Komentar, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                    {
                        vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfCAD_3D, this, cadSoub), cadSoub.PodminkaPlatnosti.Komentar));
                    }
                    if (Global.ObsahujeRetezec(cadSoub.Komentar, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                    {
                        vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfCAD_3D, this, cadSoub), cadSoub.Komentar));
                    }

                    if (cadSoub.PouzitiCADSouboru == PouzitiCadSouboru.e3Dmodel
                        || cadSoub.PouzitiCADSouboru == PouzitiCadSouboru.e2Dvykres
                        || cadSoub.PouzitiCADSouboru == PouzitiCadSouboru.e3Dsestava)
                    {
                        if (cadSoub.RidiciTabulkaNastav == CestaNaSouborNastaveni.ePrimo)
                        {
                            if (Global.ObsahujeRetezec(cadSoub.CestaRidiciTabulkaPrimo, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                            {
                                vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfCAD_3D, this, cadSoub), cadSoub.CestaRidiciTabulkaPrimo));
                            }
                        }
                        else
                        {
                            if (cadSoub.RidiciTabulkaNastav == CestaNaSouborNastaveni.eParametrem)
                            {
                                if (Global.ObsahujeRetezec(cadSoub.ParamCestaRidiciTabulka.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                                {
                                    vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfCAD_3D, this, cadSoub, cadSoub.ParamCestaRidiciTabulka), cadSoub.ParamCestaRidiciTabulka.Vzorec));
                                }
                            }
                        }
                    }
                    // The drawing scale is searched only for 2D drawings when CADTyp is e3D_SE,
                    // the same condition NajitVyskytParametru uses.
                    if ((cadSoub.PouzitiCADSouboru == PouzitiCadSouboru.e2Dvykres) && (m_strom.CadView.CADTyp == CADTyp.e3D_SE))
                    {
                        if (Global.ObsahujeRetezec(cadSoub.SE_paramMeritkoVykres.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfCAD_3D, this, cadSoub, cadSoub.SE_paramMeritkoVykres), cadSoub.SE_paramMeritkoVykres.Vzorec));
                        }
                    }

                    foreach (string nazPriraz in cadSoub.Prirazeni.Keys)
                    {
                        if (Global.ObsahujeRetezec(nazPriraz, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfCAD_3D, this, cadSoub, nazPriraz, null), nazPriraz));
                        }
                        if (Global.ObsahujeRetezec(cadSoub.Prirazeni[nazPriraz].Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfCAD_3D, this, cadSoub, nazPriraz, null), cadSoub.Prirazeni[nazPriraz].Vzorec));
                        }
                    }

                    foreach (string klicDef in cadSoub.SE_DefiniceDiluSestavy.Keys)
                    {
                        if (Global.ObsahujeRetezec(klicDef, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfCAD_3D, this, cadSoub, null, klicDef), klicDef));
                        }
                        CadSouborSestavaDil cssDil = cadSoub.SE_DefiniceDiluSestavy[klicDef];
                        if (Global.ObsahujeRetezec(cssDil.ParPozice.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfCAD_3D, this, cadSoub, null, klicDef), cssDil.ParPozice.Vzorec));
                        }
                        if (Global.ObsahujeRetezec(cssDil.ParOdstranit.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfCAD_3D, this, cadSoub, null, klicDef), cssDil.ParOdstranit.Vzorec));
                        }
                    }
                }
            }

            // Only ePropojeni nodes have an assignment map, so the kind test comes before the map
            // is read. Both input names and assigned parameter names are searched.
            if (m_typUzlu == TypUzlu.ePropojeni)
            {
                if ((mistoHledani == MistoAplikace.eNic) || (mistoHledani == MistoAplikace.eKonfVazbyPropojeniStruktur))
                {
                    foreach (string k in m_mapaPrirazeniDoVstupParam.Keys)
                    {
                        if (Global.ObsahujeRetezec(k, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfVazbyPropojeniStruktur, this, k), k));
                        }
                        if (Global.ObsahujeRetezec(m_mapaPrirazeniDoVstupParam[k].NazevParametru, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfVazbyPropojeniStruktur, this, k), m_mapaPrirazeniDoVstupParam[k].NazevParametru));
                        }
                    }
                }
            }

            // Table groups are searched by name and comment, and each table by library path,
            // comment and condition formula.
            if (evriVanView.DostupnostTabulky)
            {
                if ((mistoHledani == MistoAplikace.eNic) || (mistoHledani == MistoAplikace.eKonfVypoctyTabulky))
                {
                    foreach (SkupinaTabulek sTabulky in m_tabulky.Skupiny)
                    {
                        if (Global.ObsahujeRetezec(sTabulky.Nazev, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfVypoctyTabulky, sTabulky), sTabulky.Nazev));
                        }
                        if (Global.ObsahujeRetezec(sTabulky.Komentar, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfVypoctyTabulky, sTabulky), sTabulky.Komentar));
                        }
                        foreach (TabulkaVeSkupine tabulka in sTabulky.Tabulky)
                        {
                            if (Global.ObsahujeRetezec(tabulka.CestaKTabulceVKnihovne, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                            {
                                vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfVypoctyTabulky, sTabulky, tabulka), tabulka.CestaKTabulceVKnihovne));
                            }
                            if (Global.ObsahujeRetezec(tabulka.Komentar, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                            {
                                vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfVypoctyTabulky, sTabulky, tabulka), tabulka.Komentar));
                            }
                            if (Global.ObsahujeRetezec(tabulka.PodminkaPlatnosti.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                            {
                                vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfVypoctyTabulky, sTabulky, tabulka), tabulka.PodminkaPlatnosti.Vzorec));
                            }
                        }
                    }
                }
            }

            // Graphs are searched through their own texts and formulas, from ParNazevGrafu through
            // the axis and range parameters to ParPoznamka, then every object's ID and formulas
            // and each curve set's condition and coefficients. Vertical objects have no
            // ParSouradniceY searched, and horizontal objects no ParSouradniceX.
            if (evriVanView.DostupnostGrafy)
            {
                if ((mistoHledani == MistoAplikace.eNic) || (mistoHledani == MistoAplikace.eGrafy))
                {
                    foreach (Graf graf in m_grafy.PoleGrafu)
                    {
                        if (Global.ObsahujeRetezec(graf.Nazev, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, this, graf), graf.Nazev));
                        }
                        if (Global.ObsahujeRetezec(graf.Komentar, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, this, graf), graf.Komentar));
                        }
                        if (Global.ObsahujeRetezec(graf.ParNazevGrafu.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, this, graf), graf.ParNazevGrafu.Vzorec));
                        }
                        if (Global.ObsahujeRetezec(graf.ParOsaXNazev.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, this, graf), graf.ParOsaXNazev.Vzorec));
                        }
                        if (Global.ObsahujeRetezec(graf.ParOsaYNazev.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, this, graf), graf.ParOsaYNazev.Vzorec));
                        }

                        if (Global.ObsahujeRetezec(graf.ParOsaY2Nazev.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, this, graf), graf.ParOsaY2Nazev.Vzorec));
                        }


                        if (Global.ObsahujeRetezec(graf.ParOsaXRozsahManualne.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, this, graf), graf.ParOsaXRozsahManualne.Vzorec));
                        }
                        if (Global.ObsahujeRetezec(graf.ParOsaXRozsahManualneMin.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, this, graf), graf.ParOsaXRozsahManualneMin.Vzorec));
                        }
                        if (Global.ObsahujeRetezec(graf.ParOsaXRozsahManualneMax.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, this, graf), graf.ParOsaXRozsahManualneMax.Vzorec));
                        }
                        if (Global.ObsahujeRetezec(graf.ParOsaYRozsahManualne.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, this, graf), graf.ParOsaYRozsahManualne.Vzorec));
                        }
                        if (Global.ObsahujeRetezec(graf.ParOsaYRozsahManualneMin.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, this, graf), graf.ParOsaYRozsahManualneMin.Vzorec));
                        }
                        if (Global.ObsahujeRetezec(graf.ParOsaYRozsahManualneMax.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, this, graf), graf.ParOsaYRozsahManualneMax.Vzorec));
                        }

                        if (Global.ObsahujeRetezec(graf.ParOsaY2RozsahManualne.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, this, graf), graf.ParOsaY2RozsahManualne.Vzorec));
                        }
                        if (Global.ObsahujeRetezec(graf.ParOsaY2RozsahManualneMin.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, this, graf), graf.ParOsaY2RozsahManualneMin.Vzorec));
                        }
                        if (Global.ObsahujeRetezec(graf.ParOsaY2RozsahManualneMax.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, this, graf), graf.ParOsaY2RozsahManualneMax.Vzorec));
                        }


                        if (Global.ObsahujeRetezec(graf.ParPoznamka.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, this, graf), graf.ParPoznamka.Vzorec));
                        }

                        foreach (GrafObjekt gObjekt in graf.Krivky)
                        {
                            if (Global.ObsahujeRetezec(gObjekt.ID, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                            {
                                vysledky.Add(new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, this, graf, gObjekt), gObjekt.ID));
                            }
                            if (Global.ObsahujeRetezec(gObjekt.ParNazev.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                            {
                                vysledky.Add(new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, this, graf, gObjekt), gObjekt.ParNazev.Vzorec));
                            }
                            if (Global.ObsahujeRetezec(gObjekt.Podminka.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                            {
                                vysledky.Add(new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, this, graf, gObjekt), gObjekt.Podminka.Vzorec));
                            }
                            if (Global.ObsahujeRetezec(gObjekt.ParSouradniceX.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                            {
                                vysledky.Add(new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, this, graf, gObjekt), gObjekt.ParSouradniceX.Vzorec));
                            }
                            if (Global.ObsahujeRetezec(gObjekt.ParSouradniceY.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                            {
                                vysledky.Add(new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, this, graf, gObjekt), gObjekt.ParSouradniceY.Vzorec));
                            }
                            if (Global.ObsahujeRetezec(gObjekt.ParPopisekSouradniceX.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                            {
                                vysledky.Add(new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, this, graf, gObjekt), gObjekt.ParPopisekSouradniceX.Vzorec));
                            }
                            if (Global.ObsahujeRetezec(gObjekt.ParPopisekSouradniceY.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                            {
                                vysledky.Add(new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, this, graf, gObjekt), gObjekt.ParPopisekSouradniceY.Vzorec));
                            }
                        }
                        foreach (GrafObjekt gObjekt in graf.Body)
                        {
                            if (Global.ObsahujeRetezec(gObjekt.ID, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                            {
                                vysledky.Add(new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, this, graf, gObjekt), gObjekt.ID));
                            }
                            if (Global.ObsahujeRetezec(gObjekt.ParNazev.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                            {
                                vysledky.Add(new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, this, graf, gObjekt), gObjekt.ParNazev.Vzorec));
                            }
                            if (Global.ObsahujeRetezec(gObjekt.Podminka.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                            {
                                vysledky.Add(new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, this, graf, gObjekt), gObjekt.Podminka.Vzorec));
                            }
                            if (Global.ObsahujeRetezec(gObjekt.ParSouradniceX.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                            {
                                vysledky.Add(new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, this, graf, gObjekt), gObjekt.ParSouradniceX.Vzorec));
                            }
                            if (Global.ObsahujeRetezec(gObjekt.ParSouradniceY.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                            {
                                vysledky.Add(new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, this, graf, gObjekt), gObjekt.ParSouradniceY.Vzorec));
                            }
                            if (Global.ObsahujeRetezec(gObjekt.ParPopisekSouradniceX.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                            {
                                vysledky.Add(new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, this, graf, gObjekt), gObjekt.ParPopisekSouradniceX.Vzorec));
                            }
                            if (Global.ObsahujeRetezec(gObjekt.ParPopisekSouradniceY.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                            {
                                vysledky.Add(new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, this, graf, gObjekt), gObjekt.ParPopisekSouradniceY.Vzorec));
                            }
                        }
                        foreach (GrafObjekt gObjekt in graf.Vertikaly)
                        {
                            if (Global.ObsahujeRetezec(gObjekt.ID, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                            {
                                vysledky.Add(new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, this, graf, gObjekt), gObjekt.ID));
                            }
                            if (Global.ObsahujeRetezec(gObjekt.ParNazev.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                            {
                                vysledky.Add(new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, this, graf, gObjekt), gObjekt.ParNazev.Vzorec));
                            }
                            if (Global.ObsahujeRetezec(gObjekt.Podminka.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                            {
                                vysledky.Add(new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, this, graf, gObjekt), gObjekt.Podminka.Vzorec));
                            }
                            if (Global.ObsahujeRetezec(gObjekt.ParSouradniceX.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                            {
                                vysledky.Add(new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, this, graf, gObjekt), gObjekt.ParSouradniceX.Vzorec));
                            }
                            if (Global.ObsahujeRetezec(gObjekt.ParPopisekSouradniceX.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                            {
                                vysledky.Add(new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, this, graf, gObjekt), gObjekt.ParPopisekSouradniceX.Vzorec));
                            }
                            if (Global.ObsahujeRetezec(gObjekt.ParPopisekSouradniceY.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                            {
                                vysledky.Add(new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, this, graf, gObjekt), gObjekt.ParPopisekSouradniceY.Vzorec));
                            }
                        }
                        foreach (GrafObjekt gObjekt in graf.Horizontaly)
                        {
                            if (Global.ObsahujeRetezec(gObjekt.ID, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                            {
                                vysledky.Add(new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, this, graf, gObjekt), gObjekt.ID));
                            }
                            if (Global.ObsahujeRetezec(gObjekt.ParNazev.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                            {
                                vysledky.Add(new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, this, graf, gObjekt), gObjekt.ParNazev.Vzorec));
                            }
                            if (Global.ObsahujeRetezec(gObjekt.Podminka.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                            {
                                vysledky.Add(new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, this, graf, gObjekt), gObjekt.Podminka.Vzorec));
                            }
                            if (Global.ObsahujeRetezec(gObjekt.ParSouradniceY.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                            {
                                vysledky.Add(new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, this, graf, gObjekt), gObjekt.ParSouradniceY.Vzorec));
                            }
                            if (Global.ObsahujeRetezec(gObjekt.ParPopisekSouradniceX.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                            {
                                vysledky.Add(new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, this, graf, gObjekt), gObjekt.ParPopisekSouradniceX.Vzorec));
                            }
                            if (Global.ObsahujeRetezec(gObjekt.ParPopisekSouradniceY.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                            {
                                vysledky.Add(new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, this, graf, gObjekt), gObjekt.ParPopisekSouradniceY.Vzorec));
                            }
                        }
                        foreach (GrafSouborKrivek soubKri in graf.SouboryKrivek)
                        {
                            if (Global.ObsahujeRetezec(soubKri.Podminka.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                            {
                                vysledky.Add(new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, this, graf, soubKri), soubKri.Podminka.Vzorec));
                            }
                            if (Global.ObsahujeRetezec(soubKri.ParKoefX.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                            {
                                vysledky.Add(new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, this, graf, soubKri), soubKri.ParKoefX.Vzorec));
                            }
                            if (Global.ObsahujeRetezec(soubKri.ParKoefY.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                            {
                                vysledky.Add(new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, this, graf, soubKri), soubKri.ParKoefY.Vzorec));
                            }
                        }
                    }
                }
            }

            // DXF files are searched for eNic, eKonfDXF or eKonfSchemataDefiniceBloku. Hits are
            // labelled eKonfSchemataDefiniceBloku in schema trees and eKonfDXF otherwise,
            // whichever area was asked for.
            if ((mistoHledani == MistoAplikace.eNic)
                || (mistoHledani == MistoAplikace.eKonfDXF)
                || (mistoHledani == MistoAplikace.eKonfSchemataDefiniceBloku))
            {
                MistoAplikace mistoApp = MistoAplikace.eKonfDXF;

                if (m_strom.bSchema)
                {
                    mistoApp = MistoAplikace.eKonfSchemataDefiniceBloku;
                }
                foreach (CadSoubor dxfSoub in m_DXFSoubory.PoleDXFSouboru)
                {
                    if (dxfSoub.CestaVKnihovneNastaveni == CestaNaSouborNastaveni.ePrimo)
                    {
                        if (Global.ObsahujeRetezec(dxfSoub.CestaVcADVKnihovnePrimo, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalosti(mistoApp, this, dxfSoub), dxfSoub.CestaVcADVKnihovnePrimo));
                        }
                    }
                    else
                    {
                        if (Global.ObsahujeRetezec(dxfSoub.ParamCestaVKnihovne.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalosti(mistoApp, this, dxfSoub, dxfSoub.ParamCestaVKnihovne), dxfSoub.ParamCestaVKnihovne.Vzorec));
                        }
                    }

                    if (dxfSoub.VyslednaCestaNastaveni == CestaNaSouborNastaveni.ePrimo)
                    {
                        if (Global.ObsahujeRetezec(dxfSoub.VyslednaCestaPrimo, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalosti(mistoApp, this, dxfSoub), dxfSoub.VyslednaCestaPrimo));
                        }
                    }
                    else
                    {
                        if (Global.ObsahujeRetezec(dxfSoub.ParamVyslednaCesta.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalosti(mistoApp, this, dxfSoub, dxfSoub.ParamVyslednaCesta), dxfSoub.ParamVyslednaCesta.Vzorec));
                        }
                    }

                    if (Global.ObsahujeRetezec(dxfSoub.PodminkaPlatnosti.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                    {
                        vysledky.Add(new Vyskyt(new MistoUdalosti(mistoApp, this, dxfSoub), dxfSoub.PodminkaPlatnosti.Vzorec));
                    }
                    if (Global.ObsahujeRetezec(dxfSoub.PodminkaPlatnosti.Komentar, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                    {
                        vysledky.Add(new Vyskyt(new MistoUdalosti(mistoApp, this, dxfSoub), dxfSoub.PodminkaPlatnosti.Komentar));
                    }
                    if (Global.ObsahujeRetezec(dxfSoub.Komentar, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                    {
                        vysledky.Add(new Vyskyt(new MistoUdalosti(mistoApp, this, dxfSoub), dxfSoub.Komentar));
                    }

                    if (dxfSoub.PouzitiCADSouboru == PouzitiCadSouboru.e3Dmodel
                        || dxfSoub.PouzitiCADSouboru == PouzitiCadSouboru.e2Dvykres
                        || dxfSoub.PouzitiCADSouboru == PouzitiCadSouboru.e3Dsestava)
                    {
                        if (dxfSoub.RidiciTabulkaNastav == CestaNaSouborNastaveni.ePrimo)
                        {
                            if (Global.ObsahujeRetezec(dxfSoub.CestaRidiciTabulkaPrimo, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                            {
                                vysledky.Add(new Vyskyt(new MistoUdalosti(mistoApp, this, dxfSoub), dxfSoub.CestaRidiciTabulkaPrimo));
                            }
                        }
                        else
                        {
                            if (dxfSoub.RidiciTabulkaNastav == CestaNaSouborNastaveni.eParametrem)
                            {
                                if (Global.ObsahujeRetezec(dxfSoub.ParamCestaRidiciTabulka.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                                {
                                    vysledky.Add(new Vyskyt(new MistoUdalosti(mistoApp, this, dxfSoub, dxfSoub.ParamCestaRidiciTabulka), dxfSoub.ParamCestaRidiciTabulka.Vzorec));
                                }
                            }
                        }
                    }

                    if ((dxfSoub.PouzitiCADSouboru == PouzitiCadSouboru.e2Dvykres) && (m_strom.CadView.CADTyp == CADTyp.e3D_SE))
                    {
                        if (Global.ObsahujeRetezec(dxfSoub.SE_paramMeritkoVykres.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalosti(mistoApp, this, dxfSoub, dxfSoub.SE_paramMeritkoVykres), dxfSoub.SE_paramMeritkoVykres.Vzorec));
                        }
                    }
                    if (Global.ObsahujeRetezec(dxfSoub.ParametrPosunX.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                    {
                        vysledky.Add(new Vyskyt(new MistoUdalosti(mistoApp, this, dxfSoub, dxfSoub.ParametrPosunX), dxfSoub.ParametrPosunX.Vzorec));
                    }
                    if (Global.ObsahujeRetezec(dxfSoub.ParametrPosunY.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                    {
                        vysledky.Add(new Vyskyt(new MistoUdalosti(mistoApp, this, dxfSoub, dxfSoub.ParametrPosunY), dxfSoub.ParametrPosunY.Vzorec));
                    }
                    if (Global.ObsahujeRetezec(dxfSoub.ParametrRotace.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                    {
                        vysledky.Add(new Vyskyt(new MistoUdalosti(mistoApp, this, dxfSoub, dxfSoub.ParametrRotace), dxfSoub.ParametrRotace.Vzorec));
                    }
                    foreach (string nazPriraz in dxfSoub.Prirazeni.Keys)
                    {
                        if (Global.ObsahujeRetezec(nazPriraz, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalosti(mistoApp, this, dxfSoub, nazPriraz, null), nazPriraz));
                        }
                        if (Global.ObsahujeRetezec(dxfSoub.Prirazeni[nazPriraz].Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalosti(mistoApp, this, dxfSoub, nazPriraz, null), dxfSoub.Prirazeni[nazPriraz].Vzorec));
                        }
                    }
                    foreach (string klicDef in dxfSoub.SE_DefiniceDiluSestavy.Keys)
                    {
                        if (Global.ObsahujeRetezec(klicDef, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalosti(mistoApp, this, dxfSoub, null, klicDef), klicDef));
                        }
                        CadSouborSestavaDil cssDil = dxfSoub.SE_DefiniceDiluSestavy[klicDef];
                        if (Global.ObsahujeRetezec(cssDil.ParPozice.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalosti(mistoApp, this, dxfSoub, null, klicDef), cssDil.ParPozice.Vzorec));
                        }
                        if (Global.ObsahujeRetezec(cssDil.ParOdstranit.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalosti(mistoApp, this, dxfSoub, null, klicDef), cssDil.ParOdstranit.Vzorec));
                        }
                    }

                    if (Global.ObsahujeRetezec(dxfSoub.ID, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                    {
                        vysledky.Add(new Vyskyt(new MistoUdalosti(mistoApp, this, dxfSoub), dxfSoub.ID));
                    }
                }
            }

            // Attachments are searched whatever DostupnostPriloh says, since the list always
            // exists.
            if ((mistoHledani == MistoAplikace.eNic) || (mistoHledani == MistoAplikace.eKonfPrilohy))
            {
                foreach (Priloha priloha in m_prilohy.PolePriloh)
                {
                    if (priloha.CestaVKnihovneNastaveni == CestaNaSouborNastaveni.ePrimo)
                    {
                        if (Global.ObsahujeRetezec(priloha.CestaVKnihovnePrimo, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfPrilohy, this, priloha), priloha.CestaVKnihovnePrimo));
                        }
                    }
                    else
                    {
                        if (Global.ObsahujeRetezec(priloha.ParamCestaVKnihovne.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfPrilohy, this, priloha, priloha.ParamCestaVKnihovne), priloha.ParamCestaVKnihovne.Vzorec));
                        }
                    }

                    if (priloha.VyslednaCestaNastaveni == CestaNaSouborNastaveni.ePrimo)
                    {
                        if (Global.ObsahujeRetezec(priloha.VyslednaCestaPrimo, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfPrilohy, this, priloha), priloha.VyslednaCestaPrimo));
                        }
                    }
                    else
                    {
                        if (Global.ObsahujeRetezec(priloha.ParamVyslednaCesta.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfPrilohy, this, priloha, priloha.ParamVyslednaCesta), priloha.ParamVyslednaCesta.Vzorec));
                        }
                    }

                    if (Global.ObsahujeRetezec(priloha.PodminkaPlatnosti.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                    {
                        vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfPrilohy, this, priloha), priloha.PodminkaPlatnosti.Vzorec));
                    }
                    if (Global.ObsahujeRetezec(priloha.PodminkaPlatnosti.Komentar, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                    {
                        vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfPrilohy, this, priloha), priloha.PodminkaPlatnosti.Komentar));
                    }

                    if (Global.ObsahujeRetezec(priloha.ParamKomentar.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                    {
                        vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfPrilohy, this, priloha), priloha.ParamKomentar.Vzorec));
                    }
                }
            }

            // Entities are searched only when they exist, which is not the case on copies made
            // with schematics off. Points in ePol are searched by Uhel and Delka, others by X and
            // Y.
            if (((mistoHledani == MistoAplikace.eNic) || (mistoHledani == MistoAplikace.eKonfSchemataEntity)) && (m_schemataGeometrieEntity != null))
            {
                foreach (Entita entita in m_schemataGeometrieEntity.SeznamEntit)
                {
                    if (Global.ObsahujeRetezec(entita.PodminkaPlatnosti.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                    {
                        vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfSchemataEntity, this, entita, entita.PodminkaPlatnosti), entita.PodminkaPlatnosti.Vzorec));
                    }

                    foreach (EntitaBod bod in entita.VratBodyProVypocet())
                    {
                        if (bod.SouradSystem == EntitySouradnicovySystem.ePol)
                        {
                            if (Global.ObsahujeRetezec(bod.Uhel.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                            {
                                vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfSchemataEntity, this, entita, bod.Uhel), bod.Uhel.Vzorec));
                            }
                            if (Global.ObsahujeRetezec(bod.Delka.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                            {
                                vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfSchemataEntity, this, entita, bod.Delka), bod.Delka.Vzorec));
                            }
                        }
                        else
                        {
                            if (Global.ObsahujeRetezec(bod.X.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                            {
                                vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfSchemataEntity, this, entita, bod.X), bod.X.Vzorec));
                            }
                            if (Global.ObsahujeRetezec(bod.Y.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                            {
                                vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfSchemataEntity, this, entita, bod.Y), bod.Y.Vzorec));
                            }
                        }
                    }

                    foreach (Parametr param in entita.VratParametryProVypocet())
                    {
                        if (Global.ObsahujeRetezec(param.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                        {
                            vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfSchemataEntity, this, entita, param), param.Vzorec));
                        }
                    }

                    if (Global.ObsahujeRetezec(entita.Komentar, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                    {
                        vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfSchemataEntity, this, entita), entita.Komentar));
                    }

                    if (Global.ObsahujeRetezec(entita.Region, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                    {
                        vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfSchemataEntity, this, entita), entita.Region));
                    }

                    // Block entities are also matched on their IDBloku.
                    if ((entita is EntitaBlok) && Global.ObsahujeRetezec(((EntitaBlok)entita).IDBloku, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                    {
                        vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfSchemataEntity, this, entita), ((EntitaBlok)entita).IDBloku));
                    }
                }
            }

            // Regions are searched by their ParBarva and ParNavratoveID formulas, comment and
            // name.
            if (((mistoHledani == MistoAplikace.eNic) || (mistoHledani == MistoAplikace.eKonfSchemataRegiony)) && (m_schemataRegiony != null))
            {
                foreach (SchemataRegion region in m_schemataRegiony.SeznamRegionu)
                {
                    if (Global.ObsahujeRetezec(region.ParBarva.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                    {
                        vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfSchemataRegiony, this, region, region.ParBarva), region.ParBarva.Vzorec));
                    }
                    if (Global.ObsahujeRetezec(region.ParNavratoveID.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                    {
                        vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfSchemataRegiony, this, region, region.ParNavratoveID), region.ParNavratoveID.Vzorec));
                    }
                    if (Global.ObsahujeRetezec(region.Komentar, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                    {
                        vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfSchemataRegiony, this, region, (Parametr)null), region.Komentar));
                    }
                    if (Global.ObsahujeRetezec(region.Nazev, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
                    {
                        vysledky.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfSchemataRegiony, this, region, (Parametr)null), region.Nazev));
                    }
                }
            }




        }

        #endregion POLOSOUKROME METODY

        #region POLOSOUKROME VLASTNOSTI

        public TypUzlu TypUzlu
        {
            get { return m_typUzlu; }
        }

        public string Nazev
        {
            get { return m_nazev; }
            set { m_nazev = value; }
        }

        public string Komentar
        {
            get { return m_komentar; }
            set { m_komentar = value; }
        }

        /// <summary>
        /// Returns the live child list, so adding or removing here changes the tree directly, and
        /// the moved node's Parent is not updated.
        /// </summary>
        public ArrayList Nodes
        {
            get { return m_nodes; }
        }

        public Uzel Parent
        {
            get { return m_parent; }
            set { m_parent = value; }
        }

        public Strom Strom
        {
            get { return m_strom; }
        }

        /// <summary>
        /// Setting this does not add the tree to m_strom.Stromy; loading and copying do that
        /// themselves.
        /// </summary>
        public Strom PripojenyStrom
        {
            get { return m_pripojenyStrom; }
            set { m_pripojenyStrom = value; }
        }

        public ParametrPodminkaUzlu PodminkaPlatnosti
        {
            get { return m_podminkaPlatnosti; }
        }

        public int IDuzlu
        {
            get { return m_ID; }
            set { m_ID = value; }
        }

        /// <summary>
        /// Previous sibling, found by a linear reference search of the parent's Nodes. With
        /// siblings A, B, C, B gives A and A gives null. A root, or a node missing from its
        /// parent's list, also gives null.
        /// </summary>
        public Uzel PrevNode
        {
            get
            {
                if (m_parent == null)
                    return null;

                for (int i = 0; i < m_parent.Nodes.Count; i++)
                {
                    if (m_parent.Nodes[i] == this)
                    {
                        if (i == 0)
                            return null;
                        else
                            return (Uzel)m_parent.Nodes[i - 1];
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Next sibling, found the same way: with siblings A, B, C, B gives C and C gives null.
        /// </summary>
        public Uzel NextNode
        {
            get
            {
                if (m_parent == null)
                    return null;

                for (int i = 0; i < m_parent.Nodes.Count; i++)
                {
                    if (m_parent.Nodes[i] == this)
                    {
                        if (i == m_parent.Nodes.Count - 1)
                            return null;
                        else
                            return (Uzel)m_parent.Nodes[i + 1];
                    }
                }
                return null;
            }
        }

        public ZpusobPrirazUnikatnihoCisla UC_ZpusobPrirazeniModel
        {
            get { return m_UC_zpusobPrirazenModel; }
            set { m_UC_zpusobPrirazenModel = value; }
        }

        public ZpusobPrirazUnikatnihoCisla UC_ZpusobPrirazeniVykres
        {
            get { return m_UC_zpusobPrirazenVykres; }
            set { m_UC_zpusobPrirazenVykres = value; }
        }

        public string UC_NazevDBUnikCiselModel
        {
            get { return m_UC_nazevDBModel; }
            set { m_UC_nazevDBModel = value; }
        }

        public string UC_NazevDBUnikCiselVykres
        {
            get { return m_UC_nazevDBVykres; }
            set { m_UC_nazevDBVykres = value; }
        }

        public RezimVypoctuUnikCisla UC_CisloDB_RezimModel
        {
            get { return m_UC_CisloDB_RezimModel; }
            set { m_UC_CisloDB_RezimModel = value; }
        }

        public RezimVypoctuUnikCisla UC_CisloDB_RezimVykres
        {
            get { return m_UC_CisloDB_RezimVykres; }
            set { m_UC_CisloDB_RezimVykres = value; }
        }

        public bool bUC_RezimZGlobNastaveniModel
        {
            get { return m_bUC_RzmCisloDB_zGlobalNastaveniModel; }
            set { m_bUC_RzmCisloDB_zGlobalNastaveniModel = value; }
        }

        public bool bUC_RezimZGlobNastaveniVykres
        {
            get { return m_bUC_RzmCisloDB_zGlobalNastaveniVykres; }
            set { m_bUC_RzmCisloDB_zGlobalNastaveniVykres = value; }
        }

        /// <summary>
        /// Returns the CadView global mode when the node follows the global setting, otherwise its
        /// own model mode; m_strom.CadView is read only in the first case.
        /// </summary>
        public RezimVypoctuUnikCisla UC_VratRezimVypoctuUnikCislaModel()
        {
            if (m_bUC_RzmCisloDB_zGlobalNastaveniModel)
            {
                return m_strom.CadView.UC_globalniRezimVypoctuUnikCisel;
            }
            else
            {
                return m_UC_CisloDB_RezimModel;
            }
        }

        /// <summary>
        /// Same choice for the drawing number, using the drawing flag and the drawing mode.
        /// </summary>
        public RezimVypoctuUnikCisla UC_VratRezimVypoctuUnikCislaVykres()
        {
            if (m_bUC_RzmCisloDB_zGlobalNastaveniVykres)
            {
                return m_strom.CadView.UC_globalniRezimVypoctuUnikCisel;
            }
            else
            {
                return m_UC_CisloDB_RezimVykres;
            }
        }

        public Parametr UC_VlastnostCisloModel
        {
            get { return m_UC_vlastnostCisloModel; }
            set { m_UC_vlastnostCisloModel = value; }
        }

        public Parametr UC_VlastnostCisloVykres
        {
            get { return m_UC_vlastnostCisloVykres; }
            set { m_UC_vlastnostCisloVykres = value; }
        }

        public CadSoubory CADsoubory
        {
            get { return m_CadSoubory; }
        }

        public DXFSoubory DXFSoubory
        {
            get { return m_DXFSoubory; }
        }

        /// <summary>
        /// Null when DostupnostGrafy was off when the node was built or copied.
        /// </summary>
        public Grafy Grafy
        {
            get { return m_grafy; }
        }

        public Parametr DXFDokumentFormat
        {
            get { return m_paramDXFFormat; }
            set { m_paramDXFFormat = value; }
        }

        /// <summary>
        /// May be null: the default constructor creates the Obalka parameters only under
        /// DostupnostSchemata, and the first constructor stores whatever it is given.
        /// </summary>
        public Parametr ObalkaX1
        {
            get { return m_paramObalkaX1; }
            set { m_paramObalkaX1 = value; }
        }

        public Parametr ObalkaY1
        {
            get { return m_paramObalkaY1; }
            set { m_paramObalkaY1 = value; }
        }

        public Parametr ObalkaX2
        {
            get { return m_paramObalkaX2; }
            set { m_paramObalkaX2 = value; }
        }

        public Parametr ObalkaY2
        {
            get { return m_paramObalkaY2; }
            set { m_paramObalkaY2 = value; }
        }




        public string DXFDokumentID
        {
            get { return m_DXFDokumentID; }
            set { m_DXFDokumentID = value; }
        }

        public float DXFMeritkoKresleni
        {
            get { return m_DXFMeritkoKresleni; }
            set { m_DXFMeritkoKresleni = value; }
        }

        public float DXFPozicePocatkuKresleniX
        {
            get { return m_DXFPozicePocatkuKresleniX; }
            set { m_DXFPozicePocatkuKresleniX = value; }
        }

        public float DXFPozicePocatkuKresleniY
        {
            get { return m_DXFPozicePocatkuKresleniY; }
            set { m_DXFPozicePocatkuKresleniY = value; }
        }

        public float SchemataPoziceKresleniX
        {
            get { return m_schemataPozicePocatkuKresleniX; }
            set { m_schemataPozicePocatkuKresleniX = value; }
        }

        public float SchemataPoziceKresleniY
        {
            get { return m_schemataPozicePocatkuKresleniY; }
            set { m_schemataPozicePocatkuKresleniY = value; }
        }

        public SkupinaParametru VstupParamKonstanty
        {
            get { return m_vstupniParamKonstanty; }
        }

        public SkupinaParametru VstupParamVerejne
        {
            get { return m_vstupniParamVerejne; }
        }

        public SkupinaParametru Parametry
        {
            get { return m_parametry; }
        }

        public SkupinaParametru Vlastnosti
        {
            get { return m_vlastnosti; }
        }

        public SkupinaParametru VystupniParametry
        {
            get { return m_vystupniParametry; }
        }

        public SkupinaParametru NavratoveParametry
        {
            get { return m_navratoveParametry; }
        }

        /// <summary>
        /// Null unless this is an ePropojeni node; a copy carries a map only when its source had
        /// one.
        /// </summary>
        public Dictionary<string, Prirazeni> MapaPrirazeniDoVstupnichParam
        {
            get { return m_mapaPrirazeniDoVstupParam; }
        }

        public string CestaStromVPripojen
        {
            get { return m_cestaStromVPripojeni; }
            set { m_cestaStromVPripojeni = value; }
        }

        public Tabulky Tabulky
        {
            get { return m_tabulky; }
        }

        /// <summary>
        /// Evaluates the validity condition on each read. Every constructor sets a condition, so
        /// this works on any node, including the root.
        /// </summary>
        public bool JePlatny
        {
            get
            {
                return m_podminkaPlatnosti.HodnotaJakoBoolean();
            }
        }

        /// <summary>
        /// Position property of a part or assembly; its ZpusobZadani decides which of its texts
        /// HledatText searches.
        /// </summary>
        public ParametrPozice UC_VlastnostPozice
        {
            get { return m_UC_vlastnostPozice; }
            set { m_UC_vlastnostPozice = value; }
        }

        public Parametr UC_VlastnostMnozstvi
        {
            get { return m_UC_vlastnostMnozstvi; }
            set { m_UC_vlastnostMnozstvi = value; }
        }

        public Parametr UC_VlastnostMnozstviMernaJedn
        {
            get { return m_UC_vlastnostMnozstviMernaJedn; }
            set { m_UC_vlastnostMnozstviMernaJedn = value; }
        }

        public UnikatniCislo UC_vykres
        {
            get { return m_UC_vykres; }
            set { m_UC_vykres = value; }
        }

        public UnikatniCislo UC_model
        {
            get { return m_UC_model; }
            set { m_UC_model = value; }
        }

        /// <summary>
        /// Shows the same text as VratitBlizsiNazevUzlu: the name, prefixed with '[ID] ' outside
        /// schema trees.
        /// </summary>
        public override string ToString()
        {
            return VratitBlizsiNazevUzlu();
        }

        public Prilohy Prilohy
        {
            get { return m_prilohy; }
        }

        /// <summary>
        /// Null on copies made while DostupnostSchemata is off.
        /// </summary>
        public SchemataGeometrieEntity SchemataGeometrieEntity
        {
            get { return m_schemataGeometrieEntity; }
        }

        public SchemataRegiony SchemataRegiony
        {
            get { return m_schemataRegiony; }
        }

        #endregion POLOSOUKROME VLASTNOSTI

        #endregion **************** POLOSOUKROMY ********************

        #endregion METODY
    }
}
