/*
 * Keeps the ordered chart list of one tree node and repeats every edit on the same chart in each
 * tree loaded from the same file, so the trees stay in step. Each editing method finds this node's
 * path with VratPoziciUzluVeStromuPodleID and the chart's index in m_poleGrafu. It then walks the
 * trees from NajdiPoleStromuZeStejnehoSouboru and applies the change to the node and chart found
 * at that same path and index. Formula edits run in two phases. Every changed formula is first
 * validated on a copy, and the method returns false with errors before touching anything. Only
 * then are the formulas updated through each tree's calculation, the chart's result parameter is
 * flagged Nespocten, and one recalculation starts from the main tree. The class also reads charts
 * from text lines, writes them out, checks chart names and finds every chart formula that uses a
 * given parameter.
 */
using System;
using System.Collections.Generic;
using System.Text;
using vklSEOvladac;
using vklExterniFunkce;
using System.Drawing;
using ZedGraph;
using System.Windows.Forms;
using System.Collections;

namespace evriVan
{
    /// <summary>
    /// Owns the ordered charts of the node m_uzel. A chart's position in m_poleGrafu is the key
    /// used to find its twin in the matching node of every other tree from the same file. Every
    /// insert, removal or reorder here is therefore repeated at the same index there. If the lists
    /// fall out of step, the index lookups pick the wrong chart or throw.
    /// </summary>
    public class Grafy
    {
        /// <summary>
        /// Written as the first line of the block built by VratInfoProUlozeni, after passing
        /// through Sifrovani.ZasifrujRetezec; UKL_GRAFY_KONEC closes the block. NacistInfoZeSouboru
        /// looks only at the per-chart markers "[GRAF]" and "[KONEC_GRAF]".
        /// </summary>
        public const string UKL_GRAFY_START = "[GRAFY]";
        public const string UKL_GRAFY_KONEC = "[KONEC_GRAFY]";

        /// <summary>
        /// Node these charts belong to. Every method reaches the tree, its calculation
        /// (VypocetParametru) and the node's parameter collection through it. NovyGraf compares its
        /// Strom to decide which new chart to return.
        /// </summary>
        private Uzel m_uzel;
        /// <summary>
        /// Charts of the node in file order. A chart's index here is how its twins in other trees
        /// are found. Each chart is also tied to a ParametrReseniGrafu in the node's parameters,
        /// which the methods below look up by the chart's Nazev.
        /// </summary>
        private List<Graf> m_poleGrafu = new List<Graf>();

        /// <summary>
        /// Starts with no charts; they arrive later through NacistInfoZeSouboru or NovyGraf.
        /// </summary>
        public Grafy(Uzel uzel)
        {
            m_uzel = uzel;
        }

        /// <summary>
        /// Copy for another node. Each chart is rebuilt with this new collection passed as its
        /// owner, so no Graf object is shared with zdroj. The owner is the uzel argument, not
        /// zdroj's node. The chart order of zdroj is kept, which keeps index matching across trees
        /// valid.
        /// </summary>
        public Grafy(Grafy zdroj, Uzel uzel)
        {
            m_uzel = uzel;
            foreach (Graf graf in zdroj.m_poleGrafu) {
                m_poleGrafu.Add(new Graf(this, graf));
            }
        }

        /// <summary>
        /// Removes a chart from the matching node in every tree of the file. It then removes the
        /// chart's result parameter, found by graf.Nazev, from this node's parameters only. graf
        /// must be in this list; otherwise IndexOf yields -1 and the indexed access in the loop
        /// throws.
        /// </summary>
        public void VymazGraf(Graf graf)
        {
            int indexGrafu = m_poleGrafu.IndexOf(graf);
            // Path of this node inside its tree. VratUzelNaPozici follows the same path in each
            // other tree to reach the twin node, so every tree must have the same node layout.
            ArrayList poziceUzlu = m_uzel.Strom.VratPoziciUzluVeStromuPodleID(m_uzel);
            // Nothing outside this loop removes the chart from m_poleGrafu, so this node's own
            // list is cleared only if its tree is among the trees returned for the flag true.
            foreach (Strom strom in m_uzel.Strom.NajdiPoleStromuZeStejnehoSouboru(m_uzel.Strom, true)) {
                Uzel u = strom.VratUzelNaPozici(poziceUzlu);
                Graf g = u.Grafy.m_poleGrafu[indexGrafu];
                // Removal is by index in every tree. The charts after it shift down by one
                // everywhere at once: deleting index 1 of [A,B,C] leaves [A,C], and C's index
                // becomes 1 in each tree.
                u.Grafy.SmazatGraf(indexGrafu);
            }
            // tento parametr nesmi existovat ve slozitejsi struktuře
            Parametr par = m_uzel.Parametry.VratitParametr(graf.Nazev);
            // The lookup by graf.Nazev runs after the loop, but graf still carries its name, so
            // the parameter is found. Only this node's collection loses it; the twin nodes'
            // parameters are not touched here.
            m_uzel.Parametry.OdstranitParametr(par);
            m_uzel.Strom.StromEditovanOdPoslednihoUlozeni = true;
        }

        /// <summary>
        /// Adds goNovy itself to graf, and a fresh copy made by the GrafObjekt copy constructor to
        /// the matching chart in each tree returned for the flag false, so no two trees hold the
        /// same object. TypObjektu selects the list: curves, points, horizontals or verticals. Any
        /// other type adds nothing, but the tree is still marked edited.
        /// </summary>
        public void PridatObjekt(Graf graf, GrafObjekt goNovy)
        {
            // Index of the chart, read before any change, used to find the same chart in every
            // listed tree; graf must belong to this collection.
            int indexGrafu = m_poleGrafu.IndexOf(graf);
            ArrayList poziceUzlu = m_uzel.Strom.VratPoziciUzluVeStromuPodleID(m_uzel);
            // Called with false, while goNovy is placed into graf directly below; only the trees
            // in this list receive copies.
            ArrayList poleStromu = m_uzel.Strom.NajdiPoleStromuZeStejnehoSouboru(m_uzel.Strom, false);

            if (goNovy.TypObjektu == GrafTypObjektu.eKrivka)
                graf.Krivky.Add(goNovy);
            else if (goNovy.TypObjektu == GrafTypObjektu.eBod)
                graf.Body.Add(goNovy);
            else if (goNovy.TypObjektu == GrafTypObjektu.eHorizontala)
                graf.Horizontaly.Add(goNovy);
            else if (goNovy.TypObjektu == GrafTypObjektu.eVertikala)
                graf.Vertikaly.Add(goNovy);

            // Each tree gets its own GrafObjekt copy. If goNovy itself were added, one object
            // would sit in several charts, and an edit made in one tree would show in all of them.
            foreach (Strom strom in poleStromu) {
                Graf g = strom.VratUzelNaPozici(poziceUzlu).Grafy.m_poleGrafu[indexGrafu];
                if (goNovy.TypObjektu == GrafTypObjektu.eKrivka)
                    g.Krivky.Add(new GrafObjekt(goNovy));
                else if (goNovy.TypObjektu == GrafTypObjektu.eBod)
                    g.Body.Add(new GrafObjekt(goNovy));
                else if (goNovy.TypObjektu == GrafTypObjektu.eHorizontala)
                    g.Horizontaly.Add(new GrafObjekt(goNovy));
                else if (goNovy.TypObjektu == GrafTypObjektu.eVertikala)
                    g.Vertikaly.Add(new GrafObjekt(goNovy));
            }
            m_uzel.Strom.StromEditovanOdPoslednihoUlozeni = true;
        }

        /// <summary>
        /// Adds a curve set to graf and registers its three formula parameters, Podminka, ParKoefX
        /// and ParKoefY, in this tree's calculation. Each tree in the list then gets its own copy,
        /// whose parameters are registered in that tree's calculation. As a result, each
        /// calculation holds only the parameter objects of its own tree's set.
        /// </summary>
        public void PridatSouborKrivek(Graf graf, GrafSouborKrivek gsNovy) {
            int indexGrafu = m_poleGrafu.IndexOf(graf);
            ArrayList poziceUzlu = m_uzel.Strom.VratPoziciUzluVeStromuPodleID(m_uzel);
            ArrayList poleStromu = m_uzel.Strom.NajdiPoleStromuZeStejnehoSouboru(m_uzel.Strom, false);

            graf.SouboryKrivek.Add(gsNovy);
            m_uzel.Strom.VypocetParametru.ZaraditNovyParametrDoVypoctu(gsNovy.Podminka, false);
            m_uzel.Strom.VypocetParametru.ZaraditNovyParametrDoVypoctu(gsNovy.ParKoefX, false);
            m_uzel.Strom.VypocetParametru.ZaraditNovyParametrDoVypoctu(gsNovy.ParKoefY, false);

            foreach (Strom strom in poleStromu) {
                Graf g = strom.VratUzelNaPozici(poziceUzlu).Grafy.m_poleGrafu[indexGrafu];
                // The copy is made first so that the parameters handed to strom's calculation
                // belong to the copy and not to gsNovy.
                GrafSouborKrivek gs = new GrafSouborKrivek(gsNovy);
                g.SouboryKrivek.Add(gs);
                strom.VypocetParametru.ZaraditNovyParametrDoVypoctu(gs.Podminka, false);
                strom.VypocetParametru.ZaraditNovyParametrDoVypoctu(gs.ParKoefX, false);
                strom.VypocetParametru.ZaraditNovyParametrDoVypoctu(gs.ParKoefY, false);
            }
            m_uzel.Strom.StromEditovanOdPoslednihoUlozeni = true;
        }

        /// <summary>
        /// Changes one curve, point or line in every tree, in two phases. First, each of the six
        /// formulas whose text differs from the object's current one is checked on a copy. The
        /// first failure exports its errors into chyby and returns false before anything is
        /// changed. Then the object at the same index in each tree gets all display settings and
        /// the changed formulas, and a recalculation starts if any formula changed.
        /// </summary>
        public bool UpravitObjekt(
            Graf graf, GrafObjekt go,
            string ID, string vzorecNazev, string vzorecPodminka,
            string vzorecSouradniceX, string vzorecSouradniceY,
            Color barva, Color znackaBoduBarva,
            string znackaBodu, bool bOsaY2, float tloustkaCary,
            float znackaBoduVelikost, bool bKrivkaAproximace,
            bool bSeraditBodyPredKreslenim, string popisekVGrafuStr,
            string vzorecPopisekSouradniceX, string vzorecPopisekSouradniceY,
            Chyby chyby
            ) {
            // Chart index, node path and tree list are gathered up front. The validation below
            // uses only this node; the list is used only in the write phase.
            int indexGrafu = m_poleGrafu.IndexOf(graf);
            ArrayList poziceUzlu = m_uzel.Strom.VratPoziciUzluVeStromuPodleID(m_uzel);
            ArrayList poleStromu = m_uzel.Strom.NajdiPoleStromuZeStejnehoSouboru(m_uzel.Strom, true);

            // Set when at least one formula text differs, and it decides whether the recalculation
            // on the main tree runs at the end. An edit that only changes, say, a colour or line
            // width leaves it false and skips that recalculation.
            bool bTestovatVzajemnouluDefinovatelnost = false;
            if (go.ParNazev.Vzorec != vzorecNazev) {
                bTestovatVzajemnouluDefinovatelnost = true;
                // The chart's result parameter, found by the chart name, is passed to
                // ValidovatNezarazenyParametr together with a copy of the edited formula
                // parameter. The new text is therefore checked without changing go.ParNazev.
                Parametr nezarazenyPar = m_uzel.Parametry.VratitParametr(graf.Nazev);
                Parametr parGrafu = new Parametr(go.ParNazev);
                parGrafu.Vzorec = vzorecNazev;
                ChybyBlok chybyBlok = new ChybyBlok();
                if (!m_uzel.Strom.VypocetParametru.ValidovatNezarazenyParametr(m_uzel, nezarazenyPar, parGrafu, chybyBlok, false, null)) {
                    // Errors collected in the local ChybyBlok go into chyby, wrapped with the copy
                    // and this node. The method returns before any tree is modified, so formulas
                    // that passed earlier are not applied either.
                    chybyBlok.ExportovatChyby(chyby, new ChybaParametrUzel(RezimVystupu.eRezim1, "", TypChyby.eChyba, parGrafu, m_uzel));
                    return false;
                }
            }
            // The condition, coordinate and label formulas follow the same steps: copy, set the
            // new text, validate, and stop with false on failure. They are checked in a fixed
            // order, so only the first failure is reported. If both the condition and X are
            // invalid, only the condition's errors reach chyby.
            if (go.Podminka.Vzorec != vzorecPodminka) {
                bTestovatVzajemnouluDefinovatelnost = true;
                Parametr nezarazenyPar = m_uzel.Parametry.VratitParametr(graf.Nazev);
                Parametr par = new Parametr(go.Podminka);
                par.Vzorec = vzorecPodminka;
                ChybyBlok chybyBlok = new ChybyBlok();
                if (!m_uzel.Strom.VypocetParametru.ValidovatNezarazenyParametr(m_uzel, nezarazenyPar, par, chybyBlok, false, null)) {
                    chybyBlok.ExportovatChyby(chyby, new ChybaParametrUzel(RezimVystupu.eRezim1, "", TypChyby.eChyba, par, m_uzel));
                    return false;
                }
            }
            if (go.ParSouradniceX.Vzorec != vzorecSouradniceX) {
                bTestovatVzajemnouluDefinovatelnost = true;
                Parametr nezarazenyPar = m_uzel.Parametry.VratitParametr(graf.Nazev);
                Parametr par = new Parametr(go.ParSouradniceX);
                par.Vzorec = vzorecSouradniceX;
                ChybyBlok chybyBlok = new ChybyBlok();
                if (!m_uzel.Strom.VypocetParametru.ValidovatNezarazenyParametr(m_uzel, nezarazenyPar, par, chybyBlok, false, null)) {
                    chybyBlok.ExportovatChyby(chyby, new ChybaParametrUzel(RezimVystupu.eRezim1, "", TypChyby.eChyba, par, m_uzel));
                    return false;
                }
            }
            if (go.ParSouradniceY.Vzorec != vzorecSouradniceY) {
                bTestovatVzajemnouluDefinovatelnost = true;
                Parametr nezarazenyPar = m_uzel.Parametry.VratitParametr(graf.Nazev);
                Parametr par = new Parametr(go.ParSouradniceY);
                par.Vzorec = vzorecSouradniceY;
                ChybyBlok chybyBlok = new ChybyBlok();
                if (!m_uzel.Strom.VypocetParametru.ValidovatNezarazenyParametr(m_uzel, nezarazenyPar, par, chybyBlok, false, null)) {
                    chybyBlok.ExportovatChyby(chyby, new ChybaParametrUzel(RezimVystupu.eRezim1, "", TypChyby.eChyba, par, m_uzel));
                    return false;
                }
            }
            // The label coordinate formulas are checked with the values passed in. They are
            // cleared for non-chart label modes only later, in the write phase.
            if (go.ParPopisekSouradniceX.Vzorec != vzorecPopisekSouradniceX)
            {
                bTestovatVzajemnouluDefinovatelnost = true;
                Parametr nezarazenyPar = m_uzel.Parametry.VratitParametr(graf.Nazev);
                Parametr par = new Parametr(go.ParPopisekSouradniceX);
                par.Vzorec = vzorecPopisekSouradniceX;
                ChybyBlok chybyBlok = new ChybyBlok();
                if (!m_uzel.Strom.VypocetParametru.ValidovatNezarazenyParametr(m_uzel, nezarazenyPar, par, chybyBlok, false, null))
                {
                    chybyBlok.ExportovatChyby(chyby, new ChybaParametrUzel(RezimVystupu.eRezim1, "", TypChyby.eChyba, par, m_uzel));
                    return false;
                }
            }
            if (go.ParPopisekSouradniceY.Vzorec != vzorecPopisekSouradniceY)
            {
                bTestovatVzajemnouluDefinovatelnost = true;
                Parametr nezarazenyPar = m_uzel.Parametry.VratitParametr(graf.Nazev);
                Parametr par = new Parametr(go.ParPopisekSouradniceY);
                par.Vzorec = vzorecPopisekSouradniceY;
                ChybyBlok chybyBlok = new ChybyBlok();
                if (!m_uzel.Strom.VypocetParametru.ValidovatNezarazenyParametr(m_uzel, nezarazenyPar, par, chybyBlok, false, null))
                {
                    chybyBlok.ExportovatChyby(chyby, new ChybaParametrUzel(RezimVystupu.eRezim1, "", TypChyby.eChyba, par, m_uzel));
                    return false;
                }
            }

            // Position of go in its typed list of this node's chart. The twin objects in other
            // trees are found by this index, so the typed lists must be in the same order
            // everywhere. If go is not in the list, the index is -1 and the lookups in the loop
            // throw ArgumentOutOfRangeException.
            int indexObjektu = -1;
            if (go.TypObjektu == GrafTypObjektu.eKrivka)
                indexObjektu = graf.Krivky.IndexOf(go);
            else if (go.TypObjektu == GrafTypObjektu.eBod)
                indexObjektu = graf.Body.IndexOf(go);
            else if (go.TypObjektu == GrafTypObjektu.eHorizontala)
                indexObjektu = graf.Horizontaly.IndexOf(go);
            else if (go.TypObjektu == GrafTypObjektu.eVertikala)
                indexObjektu = graf.Vertikaly.IndexOf(go);

            // For each tree: take the twin node, the twin chart at indexGrafu and the twin object
            // at indexObjektu, then copy the settings onto that object.
            foreach (Strom strom in poleStromu) {
                Uzel u = strom.VratUzelNaPozici(poziceUzlu);
                Graf grf = u.Grafy.m_poleGrafu[indexGrafu];
                GrafObjekt g = null;
                if (go.TypObjektu == GrafTypObjektu.eKrivka)
                    g = grf.Krivky[indexObjektu];
                else if (go.TypObjektu == GrafTypObjektu.eBod)
                    g = grf.Body[indexObjektu];
                else if (go.TypObjektu == GrafTypObjektu.eHorizontala)
                    g = grf.Horizontaly[indexObjektu];
                else if (go.TypObjektu == GrafTypObjektu.eVertikala)
                    g = grf.Vertikaly[indexObjektu];

                // Display settings are written in each tree whether or not they changed.
                // znackaBodu and popisekVGrafuStr are strings passed to NastavitZnakuBodu and
                // NastavitPopisekVGrafu rather than assigned directly.
                g.ID = ID;
                g.Barva = barva;
                g.ZnackaBoduBarva = znackaBoduBarva;
                g.NastavitZnakuBodu(znackaBodu);
                g.ZnackaBoduVelikost = znackaBoduVelikost;
                g.OsaY2 = bOsaY2;
                g.TloustkaCary = tloustkaCary;
                g.bKrivkaAproximace = bKrivkaAproximace;
                g.bSeraditBodyPredKreslenim = bSeraditBodyPredKreslenim;
                g.NastavitPopisekVGrafu(popisekVGrafuStr);
                // When the label mode just set is not eGraf, the two label coordinate formulas are
                // emptied before the comparisons below, so the stored label formulas become empty.
                // These are the method's own parameters being overwritten, so every later tree in
                // the loop also sees the emptied values.
                if (g.PopisekVGrafuZpusob != PopisekVGrafu.eGraf)
                {
                    vzorecPopisekSouradniceX = "";
                    vzorecPopisekSouradniceY = "";
                }
                // Each changed formula goes through the tree's own calculation with
                // AktualizovatPouzeJedenZarazenyParametr rather than a direct write to Vzorec. The
                // chart's result parameter in that node is then flagged Nespocten. The comparison
                // is made per tree, so a twin that already holds the new text is left alone.
                if (g.ParNazev.Vzorec != vzorecNazev) {
                    strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(g.ParNazev, vzorecNazev, chyby);
                    u.Parametry.VratitParametr(grf.Nazev).Nespocten = true;
                }
                if (g.Podminka.Vzorec != vzorecPodminka) {
                    strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(g.Podminka, vzorecPodminka, chyby);
                    u.Parametry.VratitParametr(grf.Nazev).Nespocten = true;
                }
                if (g.ParSouradniceX.Vzorec != vzorecSouradniceX) {
                    strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(g.ParSouradniceX, vzorecSouradniceX, chyby);
                    u.Parametry.VratitParametr(grf.Nazev).Nespocten = true;
                }
                if (g.ParSouradniceY.Vzorec != vzorecSouradniceY) {
                    strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(g.ParSouradniceY, vzorecSouradniceY, chyby);
                    u.Parametry.VratitParametr(grf.Nazev).Nespocten = true;
                }
                if (g.ParPopisekSouradniceX.Vzorec != vzorecPopisekSouradniceX)
                {
                    strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(g.ParPopisekSouradniceX, vzorecPopisekSouradniceX, chyby);
                    u.Parametry.VratitParametr(grf.Nazev).Nespocten = true;
                }
                if (g.ParPopisekSouradniceY.Vzorec != vzorecPopisekSouradniceY)
                {
                    strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(g.ParPopisekSouradniceY, vzorecPopisekSouradniceY, chyby);
                    u.Parametry.VratitParametr(grf.Nazev).Nespocten = true;
                }
            }
            // Runs once, after all trees are updated and only if a formula changed. The
            // recalculation starts on the main tree found by NajdiHlavniStrom, with an empty
            // assignment dictionary and null for most other arguments.
            if (bTestovatVzajemnouluDefinovatelnost) {
                m_uzel.Strom.NajdiHlavniStrom().VypocetParametru.ZahajitNovyPrepocetNaZakladeZmenyPar(new Dictionary<string, Prirazeni>(), null, null, chyby, null, false);
            }
            m_uzel.Strom.StromEditovanOdPoslednihoUlozeni = true;
            return true;
        }

        /// <summary>
        /// Moves one object a step up (bNahoru true) or down in its typed list in every tree. With
        /// [A,B,C] and go = B at index 1, moving up removes B and inserts it at 0, giving [B,A,C].
        /// Moving down inserts it at 2, giving [A,C,B].
        /// </summary>
        public void UpraviObjektPoradi(Graf g, GrafObjekt go, bool bNahoru) {
            int indexGrafu = m_poleGrafu.IndexOf(g);
            ArrayList poziceUzlu = m_uzel.
                Strom.VratPoziciUzluVeStromuPodleID(m_uzel);
            ArrayList poleStromu = m_uzel.Strom.
                NajdiPoleStromuZeStejnehoSouboru(m_uzel.Strom, true);
            // The empty list is a fallback. For a type outside the four, IndexOf returns -1 and
            // the method returns without any change.
            List<GrafObjekt> poleObjektu = new List<GrafObjekt>();
            if (go.TypObjektu == GrafTypObjektu.eKrivka)
                poleObjektu = g.Krivky;
            else if (go.TypObjektu == GrafTypObjektu.eBod)
                poleObjektu = g.Body;
            else if (go.TypObjektu == GrafTypObjektu.eVertikala)
                poleObjektu = g.Vertikaly;
            else if (go.TypObjektu == GrafTypObjektu.eHorizontala)
                poleObjektu = g.Horizontaly;

            // The index comes from this node's list and is reused for every tree, which relies on
            // the typed lists matching across trees.
            int indexObjektu = poleObjektu.IndexOf(go);
            if (indexObjektu < 0) return;
            foreach (Strom strom in poleStromu) {
                Graf grf = strom.VratUzelNaPozici(poziceUzlu).Grafy.
                    m_poleGrafu[indexGrafu];
                poleObjektu = new List<GrafObjekt>();
                if (go.TypObjektu == GrafTypObjektu.eKrivka)
                    poleObjektu = grf.Krivky;
                else if (go.TypObjektu == GrafTypObjektu.eBod)
                    poleObjektu = grf.Body;
                else if (go.TypObjektu == GrafTypObjektu.eVertikala)
                    poleObjektu = grf.Vertikaly;
                else if (go.TypObjektu == GrafTypObjektu.eHorizontala)
                    poleObjektu = grf.Horizontaly;
                // The edge checks depend only on the index and, for down, the list length. With
                // matching lists the first tree already returns, so no tree changes, and the early
                // return also skips the edited mark. Moving the first object up, or the last of
                // three (index 2 >= 3 - 1) down, does nothing.
                if (bNahoru) {
                    if (indexObjektu == 0)
                        return;
                    // Remove, then insert one place over. Once the edge checks pass, the insert
                    // index is always within the shortened list: at most its new count, which
                    // List.Insert accepts.
                    GrafObjekt goStrom = poleObjektu[indexObjektu];
                    poleObjektu.RemoveAt(indexObjektu);
                    poleObjektu.Insert(indexObjektu - 1, goStrom);
                } else {
                    if (indexObjektu >= poleObjektu.Count - 1)
                        return;
                    GrafObjekt goStrom = poleObjektu[indexObjektu];
                    poleObjektu.RemoveAt(indexObjektu);
                    poleObjektu.Insert(indexObjektu + 1, goStrom);
                }
            }
            m_uzel.Strom.StromEditovanOdPoslednihoUlozeni = true;
        }

        /// <summary>
        /// Validates each changed formula of the curve set on a copy. Only after all checks pass
        /// are the formulas written into this node's curve set through the calculation, and the
        /// other trees are updated in the loop that follows.
        /// </summary>
        public bool UpravitSouborKrivek(Graf graf, GrafSouborKrivek gs,
            string vzorecPodminka,
            string vzorecKoefX, string vzorecKoefY,
            string cestaSoubor,
            Chyby chyby
            )
        {
            // Index, node path and tree list are collected first. As in UpravitObjekt, gs must be
            // in graf.SouboryKrivek, or the twin lookups below throw.
            int indexGrafu = m_poleGrafu.IndexOf(graf);
            ArrayList poziceUzlu = m_uzel.Strom.VratPoziciUzluVeStromuPodleID(m_uzel);
            ArrayList poleStromu = m_uzel.Strom.NajdiPoleStromuZeStejnehoSouboru(m_uzel.Strom, true);

            // Set when the condition or either coefficient formula differs; it triggers the single
            // recalculation on the main tree at the end.
            bool bTestovatVzajemnouluDefinovatelnost = false;
            if (gs.Podminka.Vzorec != vzorecPodminka)
            {
                bTestovatVzajemnouluDefinovatelnost = true;
                Parametr nezarazenyPar = m_uzel.Parametry.VratitParametr(graf.Nazev);
                Parametr par = new Parametr(gs.Podminka);
                par.Vzorec = vzorecPodminka;
                ChybyBlok chybyBlok = new ChybyBlok();
                if (!m_uzel.Strom.VypocetParametru.ValidovatNezarazenyParametr(m_uzel, nezarazenyPar, par, chybyBlok, false, null))
                {
                    chybyBlok.ExportovatChyby(chyby, new ChybaParametrUzel(RezimVystupu.eRezim1, "", TypChyby.eChyba, par, m_uzel));
                    return false;
                }
            }
            if (gs.ParKoefX.Vzorec != vzorecKoefX)
            {
                bTestovatVzajemnouluDefinovatelnost = true;
                Parametr nezarazenyPar = m_uzel.Parametry.VratitParametr(graf.Nazev);
                Parametr par = new Parametr(gs.ParKoefX);
                par.Vzorec = vzorecKoefX;
                ChybyBlok chybyBlok = new ChybyBlok();
                if (!m_uzel.Strom.VypocetParametru.ValidovatNezarazenyParametr(m_uzel, nezarazenyPar, par, chybyBlok, false, null))
                {
                    chybyBlok.ExportovatChyby(chyby, new ChybaParametrUzel(RezimVystupu.eRezim1, "", TypChyby.eChyba, par, m_uzel));
                    return false;
                }
            }
            if (gs.ParKoefY.Vzorec != vzorecKoefY)
            {
                bTestovatVzajemnouluDefinovatelnost = true;
                Parametr nezarazenyPar = m_uzel.Parametry.VratitParametr(graf.Nazev);
                Parametr par = new Parametr(gs.ParKoefY);
                par.Vzorec = vzorecKoefY;
                ChybyBlok chybyBlok = new ChybyBlok();
                if (!m_uzel.Strom.VypocetParametru.ValidovatNezarazenyParametr(m_uzel, nezarazenyPar, par, chybyBlok, false, null))
                {
                    chybyBlok.ExportovatChyby(chyby, new ChybaParametrUzel(RezimVystupu.eRezim1, "", TypChyby.eChyba, par, m_uzel));
                    return false;
                }
            }

            // cestaSoubor is written to gs here and to every twin in the loop, whether or not any
            // formula changed.
            gs.CestaSoubor = cestaSoubor;
            // After these updates gs already holds the new formulas, so the checks in the loop
            // below find no difference on gs itself.
            if (gs.Podminka.Vzorec != vzorecPodminka)
                m_uzel.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(gs.Podminka, vzorecPodminka, chyby);
            if (gs.ParKoefX.Vzorec != vzorecKoefX)
                m_uzel.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(gs.ParKoefX, vzorecKoefX, chyby);
            if (gs.ParKoefY.Vzorec != vzorecKoefY)
                m_uzel.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(gs.ParKoefY, vzorecKoefY, chyby);

            // Index of gs for the twin lookups. The formula updates above do not change the list
            // order, so reading it here gives the same value as before them.
            int indexObjektu = graf.SouboryKrivek.IndexOf(gs);

            foreach (Strom strom in poleStromu)
            {
                Uzel u = strom.VratUzelNaPozici(poziceUzlu);
                Graf grf = u.Grafy.m_poleGrafu[indexGrafu];
                // The twin set at the same position; a gs missing from the list gives -1 here and
                // the indexer throws.
                GrafSouborKrivek gsGraf = grf.SouboryKrivek[indexObjektu];
                gsGraf.CestaSoubor = cestaSoubor;
                if (gsGraf.Podminka.Vzorec != vzorecPodminka)
                {
                    strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(gsGraf.Podminka, vzorecPodminka, chyby);
                    // A formula change on a twin set also flags that node's chart result parameter
                    // Nespocten, so the chart is computed again.
                    u.Parametry.VratitParametr(grf.Nazev).Nespocten = true;
                }
                if (gsGraf.ParKoefX.Vzorec != vzorecKoefX)
                {
                    strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(gsGraf.ParKoefX, vzorecKoefX, chyby);
                    u.Parametry.VratitParametr(grf.Nazev).Nespocten = true;
                }
                if (gsGraf.ParKoefY.Vzorec != vzorecKoefY)
                {
                    strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(gsGraf.ParKoefY, vzorecKoefY, chyby);
                    u.Parametry.VratitParametr(grf.Nazev).Nespocten = true;
                }
            }
            if (bTestovatVzajemnouluDefinovatelnost)
            {
                m_uzel.Strom.NajdiHlavniStrom().VypocetParametru.ZahajitNovyPrepocetNaZakladeZmenyPar(new Dictionary<string, Prirazeni>(), null, null, chyby, null, false);
            }
            m_uzel.Strom.StromEditovanOdPoslednihoUlozeni = true;
            return true;
        }

        /// <summary>
        /// Moves a curve set one step up or down in every tree, using the same remove-and-insert as
        /// UpraviObjektPoradi. With [S0,S1], moving S0 down passes the check (0 &lt; 1), removes S0
        /// and inserts it at 1, giving [S1,S0].
        /// </summary>
        public void UpravitSouborKrivekPoradi(Graf g, GrafSouborKrivek gs, bool bNahoru)
        {
            int indexGrafu = m_poleGrafu.IndexOf(g);
            ArrayList poziceUzlu = m_uzel.
                Strom.VratPoziciUzluVeStromuPodleID(m_uzel);
            ArrayList poleStromu = m_uzel.Strom.
                NajdiPoleStromuZeStejnehoSouboru(m_uzel.Strom, true);
            
            // A set not found in this node's list ends the method with no change and no edited
            // mark.
            int indexObjektu = g.SouboryKrivek.IndexOf(gs);
            if (indexObjektu < 0) return;
            foreach (Strom strom in poleStromu)
            {
                Graf grf = strom.VratUzelNaPozici(poziceUzlu).Grafy.
                    m_poleGrafu[indexGrafu];
                // The twin is read before removal so the same object can be reinserted one place
                // over.
                GrafSouborKrivek gsGraf = grf.SouboryKrivek[indexObjektu];
                if (bNahoru)
                {
                    if (indexObjektu == 0)
                        return;
                    grf.SouboryKrivek.RemoveAt(indexObjektu);
                    grf.SouboryKrivek.Insert(indexObjektu - 1, gsGraf);
                }
                else
                {
                    // The lower edge is checked against this node's list g.SouboryKrivek. That
                    // equals the twin's count only while the lists match across trees.
                    if (indexObjektu >= g.SouboryKrivek.Count-1)
                        return;
                    grf.SouboryKrivek.RemoveAt(indexObjektu);
                    grf.SouboryKrivek.Insert(indexObjektu + 1, gsGraf);
                }
            }
            m_uzel.Strom.StromEditovanOdPoslednihoUlozeni = true;
        }

        /// <summary>
        /// Deletes an object from its typed list in every tree. It then drops the calculation's
        /// records for the object's six formula parameters through VymazatZaznamExistenceParametru.
        /// The method returns true whenever it completes; a go missing from graf makes the index
        /// lookups throw.
        /// </summary>
        public bool VymazObjekt(Graf graf, GrafObjekt go) {
            int indexGrafu = m_poleGrafu.IndexOf(graf);
            ArrayList poziceUzlu = m_uzel.Strom.VratPoziciUzluVeStromuPodleID(m_uzel);
            ArrayList poleStromu = m_uzel.Strom.NajdiPoleStromuZeStejnehoSouboru(m_uzel.Strom, true);
            int indexObjektu = -1;
            if (go.TypObjektu == GrafTypObjektu.eKrivka) {
                indexObjektu = graf.Krivky.IndexOf(go);
            } else if (go.TypObjektu == GrafTypObjektu.eBod) {
                indexObjektu = graf.Body.IndexOf(go);
            } else if (go.TypObjektu == GrafTypObjektu.eHorizontala) {
                indexObjektu = graf.Horizontaly.IndexOf(go);
            } else if (go.TypObjektu == GrafTypObjektu.eVertikala) {
                indexObjektu = graf.Vertikaly.IndexOf(go);
            }

            foreach (Strom strom in poleStromu) {
                Uzel u = strom.VratUzelNaPozici(poziceUzlu);
                Graf grf = u.Grafy.m_poleGrafu[indexGrafu];
                // The twin object is read before RemoveAt so its parameters are still available
                // for the record removal below.
                GrafObjekt g = null;
                if (go.TypObjektu == GrafTypObjektu.eKrivka)
                    g = grf.Krivky[indexObjektu];
                else if (go.TypObjektu == GrafTypObjektu.eBod)
                    g = grf.Body[indexObjektu];
                else if (go.TypObjektu == GrafTypObjektu.eHorizontala)
                    g = grf.Horizontaly[indexObjektu];
                else if (go.TypObjektu == GrafTypObjektu.eVertikala)
                    g = grf.Vertikaly[indexObjektu];
                if (go.TypObjektu == GrafTypObjektu.eKrivka) {
                    grf.Krivky.RemoveAt(indexObjektu);
                } else if (go.TypObjektu == GrafTypObjektu.eBod) {
                    grf.Body.RemoveAt(indexObjektu);
                } else if (go.TypObjektu == GrafTypObjektu.eHorizontala) {
                    grf.Horizontaly.RemoveAt(indexObjektu);
                } else if (go.TypObjektu == GrafTypObjektu.eVertikala) {
                    grf.Vertikaly.RemoveAt(indexObjektu);
                }
                // smazat odpovídající parametry
                strom.VypocetParametru.VymazatZaznamExistenceParametru(g.ParNazev);
                strom.VypocetParametru.VymazatZaznamExistenceParametru(g.Podminka);
                strom.VypocetParametru.VymazatZaznamExistenceParametru(g.ParSouradniceX);
                strom.VypocetParametru.VymazatZaznamExistenceParametru(g.ParSouradniceY);
                strom.VypocetParametru.VymazatZaznamExistenceParametru(g.ParPopisekSouradniceX);
                strom.VypocetParametru.VymazatZaznamExistenceParametru(g.ParPopisekSouradniceY);
            }
            m_uzel.Strom.StromEditovanOdPoslednihoUlozeni = true;
            return true;
        }
        
        /// <summary>
        /// Works like VymazObjekt but for a curve set: the set at the same index leaves each tree's
        /// list, and the records of its three parameters, Podminka, ParKoefX and ParKoefY, are
        /// removed from that tree's calculation.
        /// </summary>
        public bool VymazSouborGraf(Graf graf, GrafSouborKrivek gs)
        {
            int indexGrafu = m_poleGrafu.IndexOf(graf);
            ArrayList poziceUzlu = m_uzel.Strom.VratPoziciUzluVeStromuPodleID(m_uzel);
            ArrayList poleStromu = m_uzel.Strom.NajdiPoleStromuZeStejnehoSouboru(m_uzel.Strom, true);
            int indexObjektu = -1;
            
            indexObjektu = graf.SouboryKrivek.IndexOf(gs);

            foreach (Strom strom in poleStromu)
            {
                Uzel u = strom.VratUzelNaPozici(poziceUzlu);
                Graf grf = u.Grafy.m_poleGrafu[indexGrafu];
                GrafSouborKrivek gsGraf = null;
                // Read before RemoveAt so the removed set's parameters can still be passed to the
                // calculation.
                gsGraf = grf.SouboryKrivek[indexObjektu];
                grf.SouboryKrivek.RemoveAt(indexObjektu);
                    
                // smazat odpovídající parametry
                strom.VypocetParametru.VymazatZaznamExistenceParametru(gsGraf.Podminka);
                strom.VypocetParametru.VymazatZaznamExistenceParametru(gsGraf.ParKoefX);
                strom.VypocetParametru.VymazatZaznamExistenceParametru(gsGraf.ParKoefY);
            }
            m_uzel.Strom.StromEditovanOdPoslednihoUlozeni = true;
            return true;
        }

        /// <summary>
        /// VymazGraf calls this on each twin collection; private members are reachable across
        /// instances of the same class. It only removes the chart by index, and the caller handles
        /// the result parameter.
        /// </summary>
        private void SmazatGraf(int indexGrafu) {
            Graf graf = m_poleGrafu[indexGrafu];
            m_poleGrafu.RemoveAt(indexGrafu);
        }

        /// <summary>
        /// Builds a chart from grafZdroj in the matching node of each tree and places it at pozice
        /// or at the end. Each node gets a ParametrReseniGrafu for it, and all of the chart's
        /// formula parameters are registered in that tree's calculation. Returns the chart made for
        /// this node's tree, or null if that tree is not in the list. With two charts, pozice 1
        /// inserts between them; 2 or -1 appends.
        /// </summary>
        public Graf NovyGraf(Graf grafZdroj, int pozice) {
            ArrayList poziceUzlu = m_uzel.Strom.VratPoziciUzluVeStromuPodleID(m_uzel);
            ArrayList poleStromu = m_uzel.Strom.NajdiPoleStromuZeStejnehoSouboru(m_uzel.Strom, true);
            Graf novyGraf = null;

            foreach (Strom strom in poleStromu) {
                Uzel u = strom.VratUzelNaPozici(poziceUzlu);

                // Each tree gets its own chart with that tree's collection as owner, so one Graf
                // is never shared between trees.
                Graf g = new Graf(u.Grafy, grafZdroj);
                // pokud se jmena grafu neliší, může vracet null
                if (strom == this.Uzel.Strom) {
                    novyGraf = g;
                }

                // Positions out of range append instead of throwing. For example, pozice -1, or
                // pozice equal to the current chart count, places the chart last.
                if (pozice < 0 ||
                    pozice >= u.Grafy.m_poleGrafu.Count) {
                    u.Grafy.m_poleGrafu.Add(g);
                } else {
                    u.Grafy.m_poleGrafu.Insert(pozice, g);
                }
                // kvůli požadavku ukládat informace o grafu do vypočteného uzlu je nutné vytvořit parametr grafu na úrovni uzlu s předpokládanou maximální velikostí
                Parametr parGrafu = new ParametrReseniGrafu(g);

                // Added to this twin node's parameters only. The other methods find this parameter
                // by the chart's Nazev, and UpravitGrafHlavniUdaje casts it back to
                // ParametrReseniGrafu.
                u.Parametry.VlozitParametrPredPouzeTatoInstance(parGrafu, null);
                // je treba prepocitat parametry
                foreach (Parametr par in g.VratParametryVsechObjektu()) {
                    strom.VypocetParametru.ZaraditNovyParametrDoVypoctu(par, false);
                }
                u.Strom.StromEditovanOdPoslednihoUlozeni = true;
            }
            return novyGraf;
        }

        /// <summary>
        /// Sets the comment and, when the name differs, validates and renames the chart in every
        /// tree. An invalid name returns false before any tree changes.
        /// </summary>
        public bool UpravitGrafHlavniUdaje(Graf g, 
            string noveJmenoGrafu,
            string komentar,
            Chyby chyby)
        {
            int indexGrafu = m_poleGrafu.IndexOf(g);
            ArrayList poziceUzlu = m_uzel.Strom.VratPoziciUzluVeStromuPodleID(m_uzel);
            ArrayList poleStromu = m_uzel.Strom.NajdiPoleStromuZeStejnehoSouboru(m_uzel.Strom, true);

            // The name is validated only when it differs from this node's chart name; on failure
            // ValidovatNazevGrafu has already written the reason to chyby. If the current chart is
            // GRAF1, passing GRAF2 triggers validation, while passing GRAF1 again only updates the
            // comment.
            if (noveJmenoGrafu != g.Nazev && !ValidovatNazevGrafu(noveJmenoGrafu,chyby))
                return false;

            foreach (Strom strom in poleStromu)
            {
                Graf gas = strom.VratUzelNaPozici(poziceUzlu).Grafy.m_poleGrafu[indexGrafu];
                gas.Komentar = komentar;
                // zkontrolovat zmenu jména grafu
                if (noveJmenoGrafu != gas.Nazev) {
                    ParametrReseniGrafu par = (ParametrReseniGrafu)gas.Grafy.Uzel.Parametry.VratitParametr(gas.Nazev);

                    // The rename goes through the tree's calculation with PrejmenovatParametr.
                    // After it, the chart name and the result parameter's formula text follow the
                    // new name.
                    strom.VypocetParametru.PrejmenovatParametr(par,noveJmenoGrafu);
                    gas.Nazev = noveJmenoGrafu;
                    // nové vzorce - je nutné provést kvůli možnosti vyvolání ValidovatDefiniciGrafuNaUzlu (string název se nemění)
                    par.Vzorec = "Řešení grafu " + gas.Nazev;
                }
            }
            return true;
        }

        /// <summary>
        /// Edits the chart-level settings in every tree. Each changed formula is validated first on
        /// a copy, as in UpravitObjekt: the title, the X, Y and Y2 axis titles, the ParOsa…Rozsah…
        /// formulas with their Min and Max for each axis, and ParPoznamka. The first failure
        /// returns false with nothing changed. UpravitGrafAS then applies formulas and appearance
        /// to the twin chart in each tree, and a recalculation follows if any formula changed.
        /// </summary>
        public bool UpravitGraf(Graf g, 
            string vzorecNazev, 
            string vzorecOsaXNazev,
            Color osaXBarvaNadpis,
            Color osaXBarva,
            string vzorecOsaYNazev,
            Color osaYBarvaNadpis,
            Color osaYBarva,
            bool osaY2,
            string vzorecOsaY2Nazev,
            Color osaY2BarvaNadpis,
            Color osaY2Barva,
            Color pozadiBarva1,
            Color pozadiBarva2,
            int pozadiGradient,
            Color pozadiGrafuBarva1,
            Color pozadiGrafuBarva2,
            int pozadiGrafuGradient,
            bool osaXMrizka,
            Color osaXMrizkaBarva,
            float osaXMrizkaCarkaDelka,
            float osaXMrizkaMezeraDelka,
            bool osaYMrizka,
            Color osaYMrizkaBarva,
            float osaYMrizkaCarkaDelka,
            float osaYMrizkaMezeraDelka,
            bool osaY2Mrizka,
            Color osaY2MrizkaBarva,
            float osaY2MrizkaCarkaDelka,
            float osaY2MrizkaMezeraDelka,
            bool legenda,
            Color legendaBarvaPozadi1,
            Color legendaBarvaPozadi2,
            Color legendaBarvaText,
            int legendaGradient,
            string poziceLegenda,
            Cursor cursor,
            string vzorecOsaXRozsahManualne,
            string vzorecOsaXRozsahManualneMin,
            string vzorecOsaXRozsahManualneMax,
            string vzorecOsaYRozsahManualne,
            string vzorecOsaYRozsahManualneMin,
            string vzorecOsaYRozsahManualneMax,
            string vzorecOsaY2RozsahManualne,
            string vzorecOsaY2RozsahManualneMin,
            string vzorecOsaY2RozsahManualneMax,
            string vzorecPoznamka,
            Chyby chyby)
        {
            int indexGrafu = m_poleGrafu.IndexOf(g);
            ArrayList poziceUzlu = m_uzel.Strom.VratPoziciUzluVeStromuPodleID(m_uzel);
            ArrayList poleStromu = m_uzel.Strom.NajdiPoleStromuZeStejnehoSouboru(m_uzel.Strom, true);

            // Same role as in UpravitObjekt: any changed formula triggers the single recalculation
            // at the end.
            bool bTestovatVzajemnouluDefinovatelnost = false;
            if (g.ParNazevGrafu.Vzorec != vzorecNazev) {
                bTestovatVzajemnouluDefinovatelnost = true;
                // Each edited formula is checked on a copy against the chart's result parameter
                // found by g.Nazev, so g keeps its current texts if any check fails.
                Parametr nezarazenyPar = m_uzel.Parametry.VratitParametr(g.Nazev);
                Parametr parGrafu = new Parametr(g.ParNazevGrafu);
                parGrafu.Vzorec = vzorecNazev;
                ChybyBlok chybyBlok = new ChybyBlok();
                if (!m_uzel.Strom.VypocetParametru.ValidovatNezarazenyParametr(m_uzel, nezarazenyPar, parGrafu, chybyBlok, false, null)) {
                    chybyBlok.ExportovatChyby(chyby, new ChybaParametrUzel(RezimVystupu.eRezim1, "", TypChyby.eChyba, parGrafu, m_uzel));
                    return false;
                }
            }
            if (g.ParOsaXNazev.Vzorec != vzorecOsaXNazev) {
                bTestovatVzajemnouluDefinovatelnost = true;
                Parametr nezarazenyPar = m_uzel.Parametry.VratitParametr(g.Nazev);
                Parametr par = new Parametr(g.ParOsaXNazev);
                par.Vzorec = vzorecOsaXNazev;
                ChybyBlok chybyBlok = new ChybyBlok();
                if (!m_uzel.Strom.VypocetParametru.ValidovatNezarazenyParametr(m_uzel, nezarazenyPar, par, chybyBlok, false, null)) {
                    chybyBlok.ExportovatChyby(chyby, new ChybaParametrUzel(RezimVystupu.eRezim1, "", TypChyby.eChyba, par, m_uzel));
                    return false;
                }
            }
            if (g.ParOsaYNazev.Vzorec != vzorecOsaYNazev) {
                bTestovatVzajemnouluDefinovatelnost = true;
                Parametr nezarazenyPar = m_uzel.Parametry.VratitParametr(g.Nazev);
                Parametr par = new Parametr(g.ParOsaYNazev);
                par.Vzorec = vzorecOsaYNazev;
                ChybyBlok chybyBlok = new ChybyBlok();
                if (!m_uzel.Strom.VypocetParametru.ValidovatNezarazenyParametr(m_uzel, nezarazenyPar, par, chybyBlok, false, null)) {
                    chybyBlok.ExportovatChyby(chyby, new ChybaParametrUzel(RezimVystupu.eRezim1, "", TypChyby.eChyba, par, m_uzel));
                    return false;
                }
            }
            if (g.ParOsaY2Nazev.Vzorec != vzorecOsaY2Nazev) {
                bTestovatVzajemnouluDefinovatelnost = true;
                Parametr nezarazenyPar = m_uzel.Parametry.VratitParametr(g.Nazev);
                Parametr par = new Parametr(g.ParOsaY2Nazev);
                par.Vzorec = vzorecOsaY2Nazev;
                ChybyBlok chybyBlok = new ChybyBlok();
                if (!m_uzel.Strom.VypocetParametru.ValidovatNezarazenyParametr(m_uzel, nezarazenyPar, par, chybyBlok, false, null)) {
                    chybyBlok.ExportovatChyby(chyby, new ChybaParametrUzel(RezimVystupu.eRezim1, "", TypChyby.eChyba, par, m_uzel));
                    return false;
                }
            }
            if (g.ParOsaXRozsahManualne.Vzorec != vzorecOsaXRozsahManualne) {
                bTestovatVzajemnouluDefinovatelnost = true;
                Parametr nezarazenyPar = m_uzel.Parametry.VratitParametr(g.Nazev);
                Parametr par = new Parametr(g.ParOsaXRozsahManualne);
                par.Vzorec = vzorecOsaXRozsahManualne;
                ChybyBlok chybyBlok = new ChybyBlok();
                if (!m_uzel.Strom.VypocetParametru.ValidovatNezarazenyParametr(m_uzel, nezarazenyPar, par, chybyBlok, false, null)) {
                    chybyBlok.ExportovatChyby(chyby, new ChybaParametrUzel(RezimVystupu.eRezim1, "", TypChyby.eChyba, par, m_uzel));
                    return false;
                }
            }
            if (g.ParOsaXRozsahManualneMin.Vzorec != vzorecOsaXRozsahManualneMin) {
                bTestovatVzajemnouluDefinovatelnost = true;
                Parametr nezarazenyPar = m_uzel.Parametry.VratitParametr(g.Nazev);
                Parametr par = new Parametr(g.ParOsaXRozsahManualneMin);
                par.Vzorec = vzorecOsaXRozsahManualneMin;
                ChybyBlok chybyBlok = new ChybyBlok();
                if (!m_uzel.Strom.VypocetParametru.ValidovatNezarazenyParametr(m_uzel, nezarazenyPar, par, chybyBlok, false, null)) {
                    chybyBlok.ExportovatChyby(chyby, new ChybaParametrUzel(RezimVystupu.eRezim1, "", TypChyby.eChyba, par, m_uzel));
                    return false;
                }
            }
            if (g.ParOsaXRozsahManualneMax.Vzorec != vzorecOsaXRozsahManualneMax) {
                bTestovatVzajemnouluDefinovatelnost = true;
                Parametr nezarazenyPar = m_uzel.Parametry.VratitParametr(g.Nazev);
                Parametr par = new Parametr(g.ParOsaXRozsahManualneMax);
                par.Vzorec = vzorecOsaXRozsahManualneMax;
                ChybyBlok chybyBlok = new ChybyBlok();
                if (!m_uzel.Strom.VypocetParametru.ValidovatNezarazenyParametr(m_uzel, nezarazenyPar, par, chybyBlok, false, null)) {
                    chybyBlok.ExportovatChyby(chyby, new ChybaParametrUzel(RezimVystupu.eRezim1, "", TypChyby.eChyba, par, m_uzel));
                    return false;
                }
            }
            if (g.ParOsaYRozsahManualne.Vzorec != vzorecOsaYRozsahManualne) {
                bTestovatVzajemnouluDefinovatelnost = true;
                Parametr nezarazenyPar = m_uzel.Parametry.VratitParametr(g.Nazev);
                Parametr par = new Parametr(g.ParOsaYRozsahManualne);
                par.Vzorec = vzorecOsaYRozsahManualne;
                ChybyBlok chybyBlok = new ChybyBlok();
                if (!m_uzel.Strom.VypocetParametru.ValidovatNezarazenyParametr(m_uzel, nezarazenyPar, par, chybyBlok, false, null)) {
                    chybyBlok.ExportovatChyby(chyby, new ChybaParametrUzel(RezimVystupu.eRezim1, "", TypChyby.eChyba, par, m_uzel));
                    return false;
                }
            }
            if (g.ParOsaYRozsahManualneMin.Vzorec != vzorecOsaYRozsahManualneMin) {
                bTestovatVzajemnouluDefinovatelnost = true;
                Parametr nezarazenyPar = m_uzel.Parametry.VratitParametr(g.Nazev);
                Parametr par = new Parametr(g.ParOsaYRozsahManualneMin);
                par.Vzorec = vzorecOsaYRozsahManualneMin;
                ChybyBlok chybyBlok = new ChybyBlok();
                if (!m_uzel.Strom.VypocetParametru.ValidovatNezarazenyParametr(m_uzel, nezarazenyPar, par, chybyBlok, false, null)) {
                    chybyBlok.ExportovatChyby(chyby, new ChybaParametrUzel(RezimVystupu.eRezim1, "", TypChyby.eChyba, par, m_uzel));
                    return false;
                }
            }
            if (g.ParOsaYRozsahManualneMax.Vzorec != vzorecOsaYRozsahManualneMax) {
                bTestovatVzajemnouluDefinovatelnost = true;
                Parametr nezarazenyPar = m_uzel.Parametry.VratitParametr(g.Nazev);
                Parametr par = new Parametr(g.ParOsaYRozsahManualneMax);
                par.Vzorec = vzorecOsaYRozsahManualneMax;
                ChybyBlok chybyBlok = new ChybyBlok();
                if (!m_uzel.Strom.VypocetParametru.ValidovatNezarazenyParametr(m_uzel, nezarazenyPar, par, chybyBlok, false, null)) {
                    chybyBlok.ExportovatChyby(chyby, new ChybaParametrUzel(RezimVystupu.eRezim1, "", TypChyby.eChyba, par, m_uzel));
                    return false;
                }
            }
            if (g.ParOsaY2RozsahManualne.Vzorec != vzorecOsaY2RozsahManualne) {
                bTestovatVzajemnouluDefinovatelnost = true;
                Parametr nezarazenyPar = m_uzel.Parametry.VratitParametr(g.Nazev);
                Parametr par = new Parametr(g.ParOsaY2RozsahManualne);
                par.Vzorec = vzorecOsaY2RozsahManualne;
                ChybyBlok chybyBlok = new ChybyBlok();
                if (!m_uzel.Strom.VypocetParametru.ValidovatNezarazenyParametr(m_uzel, nezarazenyPar, par, chybyBlok, false, null))
                {
                    chybyBlok.ExportovatChyby(chyby, new ChybaParametrUzel(RezimVystupu.eRezim1, "", TypChyby.eChyba, par, m_uzel));
                    return false;
                }
            }
            if (g.ParOsaY2RozsahManualneMin.Vzorec != vzorecOsaY2RozsahManualneMin) {
                bTestovatVzajemnouluDefinovatelnost = true;
                Parametr nezarazenyPar = m_uzel.Parametry.VratitParametr(g.Nazev);
                Parametr par = new Parametr(g.ParOsaY2RozsahManualneMin);
                par.Vzorec = vzorecOsaY2RozsahManualneMin;
                ChybyBlok chybyBlok = new ChybyBlok();
                if (!m_uzel.Strom.VypocetParametru.ValidovatNezarazenyParametr(m_uzel, nezarazenyPar, par, chybyBlok, false, null))
                {
                    chybyBlok.ExportovatChyby(chyby, new ChybaParametrUzel(RezimVystupu.eRezim1, "", TypChyby.eChyba, par, m_uzel));
                    return false;
                }
            }
            if (g.ParOsaY2RozsahManualneMax.Vzorec != vzorecOsaY2RozsahManualneMax) {
                bTestovatVzajemnouluDefinovatelnost = true;
                Parametr nezarazenyPar = m_uzel.Parametry.VratitParametr(g.Nazev);
                Parametr par = new Parametr(g.ParOsaY2RozsahManualneMax);
                par.Vzorec = vzorecOsaY2RozsahManualneMax;
                ChybyBlok chybyBlok = new ChybyBlok();
                if (!m_uzel.Strom.VypocetParametru.ValidovatNezarazenyParametr(m_uzel, nezarazenyPar, par, chybyBlok, false, null))
                {
                    chybyBlok.ExportovatChyby(chyby, new ChybaParametrUzel(RezimVystupu.eRezim1, "", TypChyby.eChyba, par, m_uzel));
                    return false;
                }
            }
            if (g.ParPoznamka.Vzorec != vzorecPoznamka)
            {
                bTestovatVzajemnouluDefinovatelnost = true;
                Parametr nezarazenyPar = m_uzel.Parametry.VratitParametr(g.Nazev);
                Parametr par = new Parametr(g.ParPoznamka);
                par.Vzorec = vzorecPoznamka;
                ChybyBlok chybyBlok = new ChybyBlok();
                if (!m_uzel.Strom.VypocetParametru.ValidovatNezarazenyParametr(m_uzel, nezarazenyPar, par, chybyBlok, false, null))
                {
                    chybyBlok.ExportovatChyby(chyby, new ChybaParametrUzel(RezimVystupu.eRezim1, "", TypChyby.eChyba, par, m_uzel));
                    return false;
                }
            }

            // UpravitGrafAS is called on grf.Grafy, the twin chart's own collection, not on this.
            // Inside it, m_uzel is the twin node, so the formula updates, the Nespocten flag and
            // the edited mark all land in that tree. Its return value is not read.
            foreach (Strom strom in poleStromu) {
                Graf grf = strom.VratUzelNaPozici(poziceUzlu).Grafy.m_poleGrafu[indexGrafu];
                grf.Grafy.UpravitGrafAS(grf, vzorecNazev,
                    vzorecOsaXNazev,
                    osaXBarvaNadpis,
                    osaXBarva,
                    vzorecOsaYNazev,
                    osaYBarvaNadpis,
                    osaYBarva,
                    osaY2,
                    vzorecOsaY2Nazev, 
                    osaY2BarvaNadpis,
                    osaY2Barva,
                    pozadiBarva1,
                    pozadiBarva2,
                    pozadiGradient,
                    pozadiGrafuBarva1,
                    pozadiGrafuBarva2,
                    pozadiGrafuGradient,
                    osaXMrizka,
                    osaXMrizkaBarva,
                    osaXMrizkaCarkaDelka,
                    osaXMrizkaMezeraDelka,
                    osaYMrizka,
                    osaYMrizkaBarva,
                    osaYMrizkaCarkaDelka,
                    osaYMrizkaMezeraDelka,
                    osaY2Mrizka,
                    osaY2MrizkaBarva,
                    osaY2MrizkaCarkaDelka,
                    osaY2MrizkaMezeraDelka,
                    legenda,
                    legendaBarvaPozadi1,
                    legendaBarvaPozadi2,
                    legendaBarvaText,
                    legendaGradient,
                    poziceLegenda,
                    cursor,
                    vzorecOsaXRozsahManualne,
                    vzorecOsaXRozsahManualneMin,
                    vzorecOsaXRozsahManualneMax,
                    vzorecOsaYRozsahManualne,
                    vzorecOsaYRozsahManualneMin,
                    vzorecOsaYRozsahManualneMax,
                    vzorecOsaY2RozsahManualne,
                    vzorecOsaY2RozsahManualneMin,
                    vzorecOsaY2RozsahManualneMax,
                    vzorecPoznamka,
                    chyby);
                }
            // One recalculation from the main tree after every tree has been updated. The method
            // sets no edited mark itself; UpravitGrafAS does that per tree.
            if (bTestovatVzajemnouluDefinovatelnost) {
                m_uzel.Strom.NajdiHlavniStrom().VypocetParametru.ZahajitNovyPrepocetNaZakladeZmenyPar(new Dictionary<string, Prirazeni>(), null, null, chyby, null, false);
            }
            return true;
        }

        /// <summary>
        /// Applies one chart's new settings within this collection's node and tree. It must be
        /// called on the collection that owns graf, as UpravitGraf does, because every calculation
        /// and parameter access goes through m_uzel. It does no validation of its own, since
        /// UpravitGraf checks the formulas before calling it, and it returns true whenever it
        /// completes.
        /// </summary>
        private bool UpravitGrafAS(Graf graf, 
            string novyVzorecNazev,
            string vzorecOsaXNazev,
            Color osaXBarvaNadpis,
            Color osaXBarva,
            string vzorecOsaYNazev,
            Color osaYBarvaNadpis,
            Color osaYBarva,
            bool osaY2,
            string vzorecOsaY2Nazev,
            Color osaY2BarvaNadpis,
            Color osaY2Barva,
            Color pozadiBarva1,
            Color pozadiBarva2,
            int pozadiGradient,
            Color pozadiGrafuBarva1,
            Color pozadiGrafuBarva2,
            int pozadiGrafuGradient,
            bool osaXMrizka,
            Color osaXMrizkaBarva,
            float osaXMrizkaCarkaDelka,
            float osaXMrizkaMezeraDelka,
            bool osaYMrizka,
            Color osaYMrizkaBarva,
            float osaYMrizkaCarkaDelka,
            float osaYMrizkaMezeraDelka,
            bool osaY2Mrizka,
            Color osaY2MrizkaBarva,
            float osaY2MrizkaCarkaDelka,
            float osaY2MrizkaMezeraDelka,
            bool legenda,
            Color legendaBarvaPozadi1,
            Color legendaBarvaPozadi2,
            Color legendaBarvaText,
            int legendaGradient,
            string poziceLegenda,
            Cursor cursor,
            string vzorecOsaXRozsahManualne,
            string vzorecOsaXRozsahManualneMin,
            string vzorecOsaXRozsahManualneMax,
            string vzorecOsaYRozsahManualne,
            string vzorecOsaYRozsahManualneMin,
            string vzorecOsaYRozsahManualneMax,
            string vzorecOsaY2RozsahManualne,
            string vzorecOsaY2RozsahManualneMin,
            string vzorecOsaY2RozsahManualneMax,
            string vzorecPoznamka,
            Chyby chyby)
        {
            // Each formula whose text differs is updated through this tree's calculation, and the
            // chart's result parameter in m_uzel is flagged Nespocten. Unchanged formulas are left
            // alone, so saving identical settings flags nothing.
            if (graf.ParNazevGrafu.Vzorec != novyVzorecNazev) {
                m_uzel.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(graf.ParNazevGrafu, novyVzorecNazev, chyby);
                m_uzel.Parametry.VratitParametr(graf.Nazev).
                    Nespocten = true;
            }
            if (graf.ParOsaXNazev.Vzorec != vzorecOsaXNazev) {
                m_uzel.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(graf.ParOsaXNazev, vzorecOsaXNazev, chyby);
                m_uzel.Parametry.VratitParametr(graf.Nazev).
                    Nespocten = true;
            }
            if (graf.ParOsaYNazev.Vzorec != vzorecOsaYNazev) {
                m_uzel.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(graf.ParOsaYNazev, vzorecOsaYNazev, chyby);
                m_uzel.Parametry.VratitParametr(graf.Nazev).
                    Nespocten = true;
            }
            if (graf.ParOsaY2Nazev.Vzorec != vzorecOsaY2Nazev) {
                m_uzel.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(graf.ParOsaY2Nazev, vzorecOsaY2Nazev, chyby);
                m_uzel.Parametry.VratitParametr(graf.Nazev).
                    Nespocten = true;
            }

            if (graf.ParOsaXRozsahManualne.Vzorec != vzorecOsaXRozsahManualne) {
                m_uzel.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(graf.ParOsaXRozsahManualne, vzorecOsaXRozsahManualne, chyby);
                m_uzel.Parametry.VratitParametr(graf.Nazev).
                    Nespocten = true;
            }
            if (graf.ParOsaXRozsahManualneMin.Vzorec != vzorecOsaXRozsahManualneMin) {
                m_uzel.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(graf.ParOsaXRozsahManualneMin, vzorecOsaXRozsahManualneMin, chyby);
                m_uzel.Parametry.VratitParametr(graf.Nazev).
                    Nespocten = true;
            }
            if (graf.ParOsaXRozsahManualneMax.Vzorec != vzorecOsaXRozsahManualneMax) {
                m_uzel.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(graf.ParOsaXRozsahManualneMax, vzorecOsaXRozsahManualneMax, chyby);
                m_uzel.Parametry.VratitParametr(graf.Nazev).
                    Nespocten = true;
            }

            if (graf.ParOsaYRozsahManualne.Vzorec != vzorecOsaYRozsahManualne) {
                m_uzel.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(graf.ParOsaYRozsahManualne, vzorecOsaYRozsahManualne, chyby);
                m_uzel.Parametry.VratitParametr(graf.Nazev).
                    Nespocten = true;
            }
            if (graf.ParOsaYRozsahManualneMin.Vzorec != vzorecOsaYRozsahManualneMin) {
                m_uzel.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(graf.ParOsaYRozsahManualneMin, vzorecOsaYRozsahManualneMin, chyby);
                m_uzel.Parametry.VratitParametr(graf.Nazev).
                    Nespocten = true;
            }
            if (graf.ParOsaYRozsahManualneMax.Vzorec != vzorecOsaYRozsahManualneMax) {
                m_uzel.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(graf.ParOsaYRozsahManualneMax, vzorecOsaYRozsahManualneMax, chyby);
                m_uzel.Parametry.VratitParametr(graf.Nazev).
                    Nespocten = true;
            }

            if (graf.ParOsaY2RozsahManualne.Vzorec != vzorecOsaY2RozsahManualne) {
                m_uzel.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(graf.ParOsaY2RozsahManualne, vzorecOsaY2RozsahManualne, chyby);
                m_uzel.Parametry.VratitParametr(graf.Nazev).
                    Nespocten = true;
            }
            if (graf.ParOsaY2RozsahManualneMin.Vzorec != vzorecOsaY2RozsahManualneMin) {
                m_uzel.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(graf.ParOsaY2RozsahManualneMin, vzorecOsaY2RozsahManualneMin, chyby);
                m_uzel.Parametry.VratitParametr(graf.Nazev).
                    Nespocten = true;
            }
            if (graf.ParOsaY2RozsahManualneMax.Vzorec != vzorecOsaY2RozsahManualneMax) {
                m_uzel.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(graf.ParOsaY2RozsahManualneMax, vzorecOsaY2RozsahManualneMax, chyby);
                m_uzel.Parametry.VratitParametr(graf.Nazev).
                    Nespocten = true;
            }

            if (graf.ParPoznamka.Vzorec != vzorecPoznamka) {
                m_uzel.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(graf.ParPoznamka, vzorecPoznamka, chyby);
                m_uzel.Parametry.VratitParametr(graf.Nazev).
                    Nespocten = true;
            }

            // Colours, gradient values, grid dash and gap lengths, legend settings and the cursor
            // are copied as given, with no range checks.
            graf.OsaXBarvaNadpis = osaXBarvaNadpis;
            graf.OsaXBarva = osaXBarva;
            graf.OsaYBarvaNadpis = osaYBarvaNadpis;
            graf.OsaYBarva = osaYBarva;
            graf.OsaY2 = osaY2;
            graf.OsaY2BarvaNadpis = osaY2BarvaNadpis;
            graf.OsaY2Barva = osaY2Barva;
            graf.PozadiBarva1 = pozadiBarva1;
            graf.PozadiBarva2 = pozadiBarva2;
            graf.PozadiGradient = pozadiGradient;
            graf.PozadiGrafuBarva1 = pozadiGrafuBarva1;
            graf.PozadiGrafuBarva2 = pozadiGrafuBarva2;
            graf.PozadiGrafuGradient = pozadiGrafuGradient;
            graf.OsaXMrizka = osaXMrizka;
            graf.OsaXMrizkaBarva = osaXMrizkaBarva;
            graf.OsaXMrizkaCarkaDelka = osaXMrizkaCarkaDelka;
            graf.OsaXMrizkaMezeraDelka = osaXMrizkaMezeraDelka;
            graf.OsaYMrizka = osaYMrizka;
            graf.OsaYMrizkaBarva = osaYMrizkaBarva;
            graf.OsaYMrizkaCarkaDelka = osaYMrizkaCarkaDelka;
            graf.OsaYMrizkaMezeraDelka = osaYMrizkaMezeraDelka;
            graf.OsaY2Mrizka = osaY2Mrizka;
            graf.OsaY2MrizkaBarva = osaY2MrizkaBarva;
            graf.OsaY2MrizkaCarkaDelka = osaY2MrizkaCarkaDelka;
            graf.OsaY2MrizkaMezeraDelka = osaY2MrizkaMezeraDelka;
            graf.Legenda = legenda;
            graf.LegendaBarvaPozadi1 = legendaBarvaPozadi1;
            graf.LegendaBarvaPozadi2 = legendaBarvaPozadi2;
            graf.LegendaBarvaText = legendaBarvaText;
            graf.LegendaGradient = legendaGradient;
            // The legend position arrives as a string and is handed to NastavitPoziciLegendy
            // instead of being assigned directly.
            graf.NastavitPoziciLegendy(poziceLegenda);
            graf.Cursor = cursor;

            m_uzel.Strom.StromEditovanOdPoslednihoUlozeni = true;
            return true;
        }

        // nacte grafy ze souboru
        public void NacistInfoZeSouboru(ArrayList poleRadek, Uzel uz, Chyby chyby) {
            // Lines of the chart currently being read; filled between the two markers and cleared
            // after each chart is built.
            ArrayList poleRadekGrafu = new ArrayList();
            // True between "[GRAF]" and "[KONEC_GRAF]". Lines outside any block, and the marker
            // lines themselves, are not collected.
            bool bGrafNactenInfo = false;

            // Sorted so the result parameters are inserted below in ascending position. If two
            // charts report the same position, only the first keeps it here, though both still
            // join m_poleGrafu.
            SortedDictionary<int, Graf> poleOdkazuNaGraf = new SortedDictionary<int, Graf>();
            for (int i = 0; i < poleRadek.Count; i++) {
                string str = poleRadek[i].ToString();
                // nacitani grafu
                if (str == "[GRAF]") {
                    bGrafNactenInfo = true;
                } else if (str == "[KONEC_GRAF]") {
                    // A chart is created only at the end marker, from the lines collected since
                    // the start marker; a block with no end marker yields no chart.
                    Graf g = new Graf(this);
                    // musim si to zapamatovat v datove strukture kde klicem je uklada pozice v kolekci a hodnotou je Graf
                    int index = Graf.Nacitani(g, poleRadekGrafu);
                    if (!poleOdkazuNaGraf.ContainsKey(index))
                        poleOdkazuNaGraf.Add(index, g);
                    // Charts join m_poleGrafu in file order, which sets the index later used to
                    // match them across trees.
                    m_poleGrafu.Add(g);
                    poleRadekGrafu.Clear();
                    bGrafNactenInfo = false;
                } else if (bGrafNactenInfo) {
                    poleRadekGrafu.Add(str);
                }
            }
            // je nutne pridat parametry,
            // ktere predstavuji umisteni grafu v kolekci a odpovidaji umisteni v poli grafu
            // je nutne to udelat tak, aby se neprepisovaly parametry, ktere jiz v kolekci existuji ! viz. Parametry.NactiParametryZaZalohovanimi
            foreach (int index in poleOdkazuNaGraf.Keys) {
                // Ascending order makes each recorded position final. With parameters [a,b,c,d]
                // and charts at 1 and 3, inserting at 1 gives [a,G1,b,c,d], then inserting at 3
                // gives [a,G1,b,G3,c,d]. A position below 0 or above the count appends; one equal
                // to the count inserts at the end.
                if (index < 0 || index > m_uzel.Parametry.Parametry.Count)
                    m_uzel.Parametry.Parametry.Add(new ParametrReseniGrafu(poleOdkazuNaGraf[index]));
                else
                    m_uzel.Parametry.Parametry.Insert(index, new ParametrReseniGrafu(poleOdkazuNaGraf[index]));
            }
        }

        /// <summary>
        /// Builds the save block in three parts. First comes the start marker passed through
        /// Sifrovani.ZasifrujRetezec, followed by each chart's own text from
        /// Graf.VratInfoProUlozeni in list order, and last the end marker. Each marker line ends
        /// with CRLF. An empty chart list still yields the two marker lines.
        /// </summary>
        public string VratInfoProUlozeni() {
            StringBuilder sbRet = new StringBuilder();
            sbRet.Append(Sifrovani.ZasifrujRetezec(UKL_GRAFY_START) + "\r\n");
            foreach (Graf graf in m_poleGrafu) {
                sbRet.Append(graf.VratInfoProUlozeni());
            }
            sbRet.Append(Sifrovani.ZasifrujRetezec(UKL_GRAFY_KONEC) + "\r\n");
            return sbRet.ToString();
        }

        /// <summary>
        /// Returns the live list, not a copy. Changes made through it are not mirrored to the other
        /// trees the way this class's methods mirror them.
        /// </summary>
        public List<Graf> PoleGrafu
        {
            get { return m_poleGrafu; }
        }

        public Uzel Uzel {
            get { return m_uzel; }
        }

        /// <summary>
        /// Accepts a name only if Global.JeVhodnyIdentifikator allows it, it is already upper case,
        /// and no usable parameter of that name exists in the tree. "Graf_1" fails the case test
        /// because its ToUpper result differs; "GRAF_1" passes when unused. Each failure writes one
        /// error to chyby and returns false.
        /// </summary>
        public bool ValidovatNazevGrafu(string nazev, Chyby chyby) {
            if (!Global.JeVhodnyIdentifikator(nazev) || nazev.ToUpper() != nazev) {
                chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim1, "Název grafu může obsahovat pouze znaky podtržítko, písmena A-Z a číslice. " +
                    "Může začínat pouze podtržítkem nebo písmenem.", MistoAplikace.eKonfVypoctyTabulky, TypChyby.eChyba));
                return false;
            }
            // nesmi se opakovat nazev grafu ve stromu
            if (m_uzel.Strom.VypocetParametru.MapaVsechPouzitelnychParametruVeStromu.ContainsKey(nazev)) {
                chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim1, "Ve struktuře již existuje objekt s názvem '" + nazev + "'", MistoAplikace.eGrafy, TypChyby.eChyba));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Appends one Vyskyt for every chart formula whose PouzivaParametr reports the parameter's
        /// name. Within each chart, the chart-level formulas come first, then curves, points,
        /// verticals, horizontals and curve sets. poleVysledku is only appended to, never cleared,
        /// so results from several calls accumulate.
        /// </summary>
        internal void NajitVyskytParametru(Parametr parametr, ref ArrayList poleVysledku) {
            foreach (Graf graf in m_poleGrafu) {
                // parametr grafu
                if (graf.ParNazevGrafu.PouzivaParametr(parametr.Nazev))
                    poleVysledku.Add(
                        new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, m_uzel, graf,
                            graf.ParNazevGrafu), TypVyskytu.ePouzitiParametru, parametr));
                if (graf.ParOsaXNazev.PouzivaParametr(parametr.Nazev))
                    poleVysledku.Add(
                        new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, m_uzel, graf,
                            graf.ParOsaXNazev), TypVyskytu.ePouzitiParametru, parametr));
                if (graf.ParOsaYNazev.PouzivaParametr(parametr.Nazev))
                    poleVysledku.Add(
                        new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, m_uzel, graf,
                            graf.ParOsaYNazev), TypVyskytu.ePouzitiParametru, parametr));
                if (graf.ParOsaY2Nazev.PouzivaParametr(parametr.Nazev))
                    poleVysledku.Add(
                        new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, m_uzel, graf,
                            graf.ParOsaY2Nazev), TypVyskytu.ePouzitiParametru, parametr));
                if (graf.ParOsaXRozsahManualne.PouzivaParametr(parametr.Nazev))
                    poleVysledku.Add(
                        new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, m_uzel, graf,
                            graf.ParOsaXRozsahManualne), TypVyskytu.ePouzitiParametru, parametr));
                if (graf.ParOsaXRozsahManualneMin.PouzivaParametr(parametr.Nazev))
                    poleVysledku.Add(
                        new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, m_uzel, graf,
                            graf.ParOsaXRozsahManualneMin), TypVyskytu.ePouzitiParametru, parametr));
                if (graf.ParOsaXRozsahManualneMax.PouzivaParametr(parametr.Nazev))
                    poleVysledku.Add(
                        new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, m_uzel, graf,
                            graf.ParOsaXRozsahManualneMax), TypVyskytu.ePouzitiParametru, parametr));
                if (graf.ParOsaYRozsahManualne.PouzivaParametr(parametr.Nazev))
                    poleVysledku.Add(
                        new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, m_uzel, graf,
                            graf.ParOsaYRozsahManualne), TypVyskytu.ePouzitiParametru, parametr));
                if (graf.ParOsaYRozsahManualneMin.PouzivaParametr(parametr.Nazev))
                    poleVysledku.Add(
                        new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, m_uzel, graf,
                            graf.ParOsaYRozsahManualneMin), TypVyskytu.ePouzitiParametru, parametr));
                if (graf.ParOsaYRozsahManualneMax.PouzivaParametr(parametr.Nazev))
                    poleVysledku.Add(
                        new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, m_uzel, graf,
                            graf.ParOsaYRozsahManualneMax), TypVyskytu.ePouzitiParametru, parametr));
                if (graf.ParOsaY2RozsahManualne.PouzivaParametr(parametr.Nazev))
                    poleVysledku.Add(
                        new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, m_uzel, graf,
                            graf.ParOsaY2RozsahManualne), TypVyskytu.ePouzitiParametru, parametr));
                if (graf.ParOsaY2RozsahManualneMin.PouzivaParametr(parametr.Nazev))
                    poleVysledku.Add(
                        new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, m_uzel, graf,
                            graf.ParOsaY2RozsahManualneMin), TypVyskytu.ePouzitiParametru, parametr));
                if (graf.ParOsaY2RozsahManualneMax.PouzivaParametr(parametr.Nazev))
                    poleVysledku.Add(
                        new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, m_uzel, graf,
                            graf.ParOsaY2RozsahManualneMax), TypVyskytu.ePouzitiParametru, parametr));
                if (graf.ParPoznamka.PouzivaParametr(parametr.Nazev))
                    poleVysledku.Add(
                        new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, m_uzel, graf,
                            graf.ParPoznamka), TypVyskytu.ePouzitiParametru, parametr));

                // Curves and points check all six formulas, in the same order as UpravitObjekt
                // validates them.
                foreach (GrafObjekt go in graf.Krivky)
                {
                    if (go.ParNazev.PouzivaParametr(parametr.Nazev))
                        poleVysledku.Add(
                            new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, m_uzel, graf, go,
                                go.ParNazev), TypVyskytu.ePouzitiParametru, parametr));
                    if (go.Podminka.PouzivaParametr(parametr.Nazev))
                        poleVysledku.Add(
                            new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, m_uzel, graf, go,
                                go.Podminka), TypVyskytu.ePouzitiParametru, parametr));
                    if (go.ParSouradniceX.PouzivaParametr(parametr.Nazev))
                        poleVysledku.Add(
                            new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, m_uzel, graf, go,
                                go.ParSouradniceX), TypVyskytu.ePouzitiParametru, parametr));
                    if (go.ParSouradniceY.PouzivaParametr(parametr.Nazev))
                        poleVysledku.Add(
                            new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, m_uzel, graf, go,
                                go.ParSouradniceY), TypVyskytu.ePouzitiParametru, parametr));
                    if (go.ParPopisekSouradniceX.PouzivaParametr(parametr.Nazev))
                        poleVysledku.Add(
                            new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, m_uzel, graf, go,
                                go.ParPopisekSouradniceX), TypVyskytu.ePouzitiParametru, parametr));
                    if (go.ParPopisekSouradniceY.PouzivaParametr(parametr.Nazev))
                        poleVysledku.Add(
                            new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, m_uzel, graf, go,
                                go.ParPopisekSouradniceY), TypVyskytu.ePouzitiParametru, parametr));
                }
                foreach (GrafObjekt go in graf.Body) {
                    if (go.ParNazev.PouzivaParametr(parametr.Nazev))
                        poleVysledku.Add(
                            new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, m_uzel, graf, go,
                                go.ParNazev), TypVyskytu.ePouzitiParametru, parametr));
                    if (go.Podminka.PouzivaParametr(parametr.Nazev))
                        poleVysledku.Add(
                            new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, m_uzel, graf, go,
                                go.Podminka), TypVyskytu.ePouzitiParametru, parametr));
                    if (go.ParSouradniceX.PouzivaParametr(parametr.Nazev))
                        poleVysledku.Add(
                            new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, m_uzel, graf, go,
                                go.ParSouradniceX), TypVyskytu.ePouzitiParametru, parametr));
                    if (go.ParSouradniceY.PouzivaParametr(parametr.Nazev))
                        poleVysledku.Add(
                            new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, m_uzel, graf, go,
                                go.ParSouradniceY), TypVyskytu.ePouzitiParametru, parametr));
                    if (go.ParPopisekSouradniceX.PouzivaParametr(parametr.Nazev))
                        poleVysledku.Add(
                            new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, m_uzel, graf, go,
                                go.ParPopisekSouradniceX), TypVyskytu.ePouzitiParametru, parametr));
                    if (go.ParPopisekSouradniceY.PouzivaParametr(parametr.Nazev))
                        poleVysledku.Add(
                            new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, m_uzel, graf, go,
                                go.ParPopisekSouradniceY), TypVyskytu.ePouzitiParametru, parametr));
                }
                // Verticals skip ParSouradniceY and horizontals skip ParSouradniceX, so a use of
                // the parameter in the skipped coordinate is not reported.
                foreach (GrafObjekt go in graf.Vertikaly) {
                    if (go.ParNazev.PouzivaParametr(parametr.Nazev))
                        poleVysledku.Add(
                            new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, m_uzel, graf, go,
                                go.ParNazev), TypVyskytu.ePouzitiParametru, parametr));
                    if (go.Podminka.PouzivaParametr(parametr.Nazev))
                        poleVysledku.Add(
                            new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, m_uzel, graf, go,
                                go.Podminka), TypVyskytu.ePouzitiParametru, parametr));
                    if (go.ParSouradniceX.PouzivaParametr(parametr.Nazev))
                        poleVysledku.Add(
                            new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, m_uzel, graf, go,
                                go.ParSouradniceX), TypVyskytu.ePouzitiParametru, parametr));
                    if (go.ParPopisekSouradniceX.PouzivaParametr(parametr.Nazev))
                        poleVysledku.Add(
                            new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, m_uzel, graf, go,
                                go.ParPopisekSouradniceX), TypVyskytu.ePouzitiParametru, parametr));
                    if (go.ParPopisekSouradniceY.PouzivaParametr(parametr.Nazev))
                        poleVysledku.Add(
                            new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, m_uzel, graf, go,
                                go.ParPopisekSouradniceY), TypVyskytu.ePouzitiParametru, parametr));
                }
                foreach (GrafObjekt go in graf.Horizontaly) {
                    if (go.ParNazev.PouzivaParametr(parametr.Nazev))
                        poleVysledku.Add(
                            new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, m_uzel, graf, go,
                                go.ParNazev), TypVyskytu.ePouzitiParametru, parametr));
                    if (go.Podminka.PouzivaParametr(parametr.Nazev))
                        poleVysledku.Add(
                            new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, m_uzel, graf, go,
                                go.Podminka), TypVyskytu.ePouzitiParametru, parametr));
                    if (go.ParSouradniceY.PouzivaParametr(parametr.Nazev))
                        poleVysledku.Add(
                            new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, m_uzel, graf, go,
                                go.ParSouradniceY), TypVyskytu.ePouzitiParametru, parametr));
                    if (go.ParPopisekSouradniceX.PouzivaParametr(parametr.Nazev))
                        poleVysledku.Add(
                            new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, m_uzel, graf, go,
                                go.ParPopisekSouradniceX), TypVyskytu.ePouzitiParametru, parametr));
                    if (go.ParPopisekSouradniceY.PouzivaParametr(parametr.Nazev))
                        poleVysledku.Add(
                            new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, m_uzel, graf, go,
                                go.ParPopisekSouradniceY), TypVyskytu.ePouzitiParametru, parametr));
                }

                // Curve sets are reported through the MistoUdalostiGraf overload that takes the
                // set, for their three formulas: Podminka, ParKoefX and ParKoefY.
                foreach (GrafSouborKrivek gs in graf.SouboryKrivek)
                {
                    if (gs.Podminka.PouzivaParametr(parametr.Nazev))
                        poleVysledku.Add(
                            new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, m_uzel, graf, gs,
                                gs.Podminka), TypVyskytu.ePouzitiParametru, parametr));
                    if (gs.ParKoefX.PouzivaParametr(parametr.Nazev))
                        poleVysledku.Add(
                            new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, m_uzel, graf, gs,
                                gs.ParKoefX), TypVyskytu.ePouzitiParametru, parametr));
                    if (gs.ParKoefY.PouzivaParametr(parametr.Nazev))
                        poleVysledku.Add(
                            new Vyskyt(new MistoUdalostiGraf(MistoAplikace.eGrafy, m_uzel, graf, gs,
                                gs.ParKoefY), TypVyskytu.ePouzitiParametru, parametr));
                }
            }
        }
    }
}
