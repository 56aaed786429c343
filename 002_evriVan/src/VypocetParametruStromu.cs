/*
 * Keeps, for one tree, an ordered solving queue of Parametr objects and a name-keyed map of usable
 * parameters whose PocetReferenci counts how often formulas use them. SestavitFrontuReseni fills
 * the queue by a depth-first walk, and AnalyzovatPouzitiVsechParametru rebuilds the map and counts
 * through the Resitel. A recalculation walks the queue in order, re-solving a parameter when it is
 * flagged or uses a name already in a growing map of changed parameters. It then does the same for
 * parameters owned by files, attachments and schema items. Other methods insert, swap, rename,
 * replace and delete parameters while keeping queue and counts consistent, and answer visibility
 * and dependency queries.
 */
using System;
using System.Collections.Generic;
using System.Collections;


using Microsoft.Win32;
using Excel = Microsoft.Office.Interop.Excel;
using ZedGraph;

namespace evriVan
{
  public class VypocetParametruStromu
  {
    #region DEFINICE SPECIALNICH PARAMETRU

    /// <summary>
    /// Static table from a reserved name prefix to the text quoted in the validation error. It is
    /// shared by every instance. ValidovatNazevParametru walks its keys and looks up the same key
    /// in m_specialniPredponyProTypPar and casts the result to TypParametru. A prefix added here
    /// without a matching entry there would therefore make that cast fail on a null value.
    /// </summary>
    public static Hashtable m_specialniPredpony = new Hashtable();
    /// <summary>
    /// Static table from the same reserved prefix to the one TypParametru allowed to carry it. It
    /// must hold exactly the keys of m_specialniPredpony.
    /// </summary>
    public static Hashtable m_specialniPredponyProTypPar = new Hashtable();
    /// <summary>
    /// Runs once, before the first use of the class. It leaves exactly one reserved prefix, "P_",
    /// bound to ePodminkaPlatnosti. LzeParametrPrejmenovat separately demands that every validity
    /// condition name starts with this same prefix.
    /// </summary>
    static VypocetParametruStromu()
    {
      m_specialniPredpony.Clear();
      m_specialniPredponyProTypPar.Clear();
      m_specialniPredpony.Add("P_", "Jedinečné názvy podmínky platnosti prvků.");
      m_specialniPredponyProTypPar.Add("P_", TypParametru.ePodminkaPlatnosti);
    }

    #endregion

    #region ATRIBUTY

    /// <summary>
    /// Solver shared by every analysis and solve call of this instance. It is created in the
    /// constructor over m_mapaPouzitelnychParametru. Its Chyby collection is read after each
    /// VyresParametr call to decide whether errors must be located and exported.
    /// </summary>
    private Resitel m_resitel = null;
    /// <summary>
    /// Tree whose root and nodes supply every parameter in the queue. Its CadView flags decide
    /// whether edits trigger solving at all.
    /// </summary>
    private Strom m_stromReseny; //Instance stromu, který je vypočítáván.
    /// <summary>
    /// Read only by the AktualizaceProvedena property.
    /// </summary>
    private bool m_bAktualizaceProvedena = false;

    /// <summary>
    /// Udává tabulku všech známých parametrů dostupných v aktuální struktuře a v celé 
    /// podřízené struktuře (přístup k parametrům je umožněn i v podřízených strukturách).
    /// POZNÁMKA: parametrů může být znatelně více než parametrů dosažitelných z jednoho místa, 
    /// protože některé pododstruktury mohou být připojeny na více místech. Dále může být v jedné 
    /// pododstruktuře více referencí stejných parametrů, z nichž některé mohou být dosažitelné jen 
    /// na jednom místě a jiné na více místech.
    /// </summary>
    private Dictionary<string, Parametr> m_mapaPouzitelnychParametru = new Dictionary<string, Parametr>();

    /// <summary>
    /// Obsahuje všechny parametry vyřešené v posledním přepočtu
    /// </summary>
    private List<Parametr> m_frontaVyresenychParametru = new List<Parametr>();

    #endregion

    #region INICIALIZACE

    /// <summary>
    /// The map handed to the solver here is still empty, and the queue stays empty until
    /// SestavitFrontuReseni runs. Queue-dependent calls such as ZaraditNovyParametrDoVypoctu or
    /// ProhoditParametryVeFronteReseni therefore need that build first.
    /// </summary>
    internal VypocetParametruStromu(Strom s)
    {
      m_stromReseny = s;
      m_resitel = new Resitel(m_mapaPouzitelnychParametru, evriVanView.DostupnostTabulky, m_stromReseny);
    }

    #endregion

    #region SESTAVENI FRONTY PRVKU PRO VYPOCET

    /// <summary>
    /// Builds the solving order from scratch: root constants, root public inputs, all node contents
    /// depth-first, then the special database numbers of every assembly or part, then root outputs
    /// last. A parameter can only use parameters placed earlier. ZaraditNovyParametrDoVypoctu
    /// relies on the outputs forming the tail of the queue, so that new non-output items can be
    /// slotted just in front of them.
    /// </summary>
    internal void SestavitFrontuReseni(Chyby chyby)
    {
      // Clearing first makes repeated builds produce the same queue instead of appending
      // duplicates.
      m_frontaVyresenychParametru.Clear();
      foreach (Parametr par in m_stromReseny.Koren.VstupParamKonstanty.Parametry)
      {
        m_frontaVyresenychParametru.Add(par);
      }
      foreach (Parametr par in m_stromReseny.Koren.VstupParamVerejne.Parametry)
      {
        m_frontaVyresenychParametru.Add(par);
      }
      // The root is walked like any other node, so its validity condition and own parameters
      // follow the root inputs directly.
      PripojitDoFrontyReseniParametryUzlu(m_stromReseny.Koren);
      // A second, separate tree pass places every drawing-number and model-number property after
      // all ordinary node contents, whatever the depth of its node.
      if (evriVanView.DostupnostDatabaseCisel)
      {
        PripojitDoFrontyReseniSpecialniVlasnosti(m_stromReseny.Koren);
      }
      foreach (Parametr par in m_stromReseny.Koren.VystupniParametry.Parametry)
      {
        m_frontaVyresenychParametru.Add(par);
      }
      // The map can only be rebuilt after the queue exists, because analysis registers names in
      // queue order. A reference counts only when it points to a name registered earlier.
      AnalyzovatPouzitiVsechParametru(chyby);
    }

    /// <summary>
    /// Připojí rekurzivně parametry, jejich vlastnosti a podminky od daného uzlu
    /// </summary>
    /// <param name="uzel"></param>
    private bool PripojitDoFrontyReseniParametryUzlu(Uzel uzel)
    {
      // Per node, the order is: validity condition, own parameters, all children recursively, the
      // subtree placeholder of a link node, database properties, user properties, then DXF items.
      // Example: root R with one child A gives R.cond, R.params, A.cond, A.params, A.props,
      // R.props. So a node's properties come after everything of its descendants.
      // NajitParametrPred and VymazatParametryUzlu find a link node's placeholder at (index of its
      // condition + number of its parameters + 1), so nothing may be queued between those
      // parameters and the placeholder.
      m_frontaVyresenychParametru.Add(uzel.PodminkaPlatnosti);
      foreach (Parametr param in uzel.Parametry.Parametry)
      {
        m_frontaVyresenychParametru.Add(param);
      }
      // Recursion here places every descendant after its parent's own parameters but before the
      // parent's properties.
      foreach (Uzel dite in uzel.Nodes)
      {
        PripojitDoFrontyReseniParametryUzlu(dite);
      }
      // A new ParametrReseniPodstromu object is created on every build and stands in the queue for
      // the whole attached subtree. NovyPrepocetNaZakladeZmenyPar calls its Aktualizovat and
      // collects the changed return parameters it reports.
      if (uzel.TypUzlu == TypUzlu.ePropojeni)
      {
        //Do fronty se pridaji s parametrem jednoho 
        //deti => nersi se v rekurzích	
        m_frontaVyresenychParametru.Add(new ParametrReseniPodstromu(uzel));
      }
      // The three database properties are queued before the user properties and in the same fixed
      // order that NajitPouzitelneParametryProParamVUzlu and NajitParametrPred use. This keeps
      // visibility, predecessor search and solving order aligned.
      if (evriVanView.DostupnostDatabaseCisel)
      {
        if (uzel.TypUzlu == TypUzlu.eSestava || uzel.TypUzlu == TypUzlu.eDil)
        {
          m_frontaVyresenychParametru.Add(uzel.UC_VlastnostPozice);
          m_frontaVyresenychParametru.Add(uzel.UC_VlastnostMnozstvi);
          m_frontaVyresenychParametru.Add(uzel.UC_VlastnostMnozstviMernaJedn);
        }
      }
      // User properties of every node type are queued here, after the node's children.
      foreach (Parametr param in uzel.Vlastnosti.Parametry)
      {
        m_frontaVyresenychParametru.Add(param);
      }
      // The DXF format parameter is queued for assemblies, parts and the root file. The four
      // envelope coordinates are added only when schemas are also available.
      if (evriVanView.DostupnostDXFDokumenty)
      {
        if (uzel.TypUzlu == TypUzlu.eSestava || uzel.TypUzlu == TypUzlu.eDil || uzel.TypUzlu == TypUzlu.eKorenovySoubor)
        {
          m_frontaVyresenychParametru.Add(uzel.DXFDokumentFormat);
          if (evriVanView.DostupnostSchemata)
          {
            m_frontaVyresenychParametru.Add(uzel.ObalkaX1);
            m_frontaVyresenychParametru.Add(uzel.ObalkaY1);
            m_frontaVyresenychParametru.Add(uzel.ObalkaX2);
            m_frontaVyresenychParametru.Add(uzel.ObalkaY2);
          }
        }
      }
      // Every path ends here, so callers get true whatever the node held.
      return true;
    }

    /// <summary>
    /// Second depth-first pass that queues the drawing-number and model-number properties of
    /// assemblies and parts. It is called only when database numbers are available.
    /// </summary>
    private void PripojitDoFrontyReseniSpecialniVlasnosti(Uzel uzel)
    {
      if (uzel.TypUzlu == TypUzlu.eSestava || uzel.TypUzlu == TypUzlu.eDil)
      {
        m_frontaVyresenychParametru.Add(uzel.UC_VlastnostCisloVykres);
        m_frontaVyresenychParametru.Add(uzel.UC_VlastnostCisloModel);
      }
      // Children are visited after the node's own pair, so the pairs follow a pre-order of the
      // tree.
      foreach (Uzel dite in uzel.Nodes)
      {
        PripojitDoFrontyReseniSpecialniVlasnosti(dite);
      }
    }

    /// <summary>
    /// Rebuilds the usable-name map and every reference count by walking the queue in solving
    /// order. Each item first gets its used names refreshed and its own count reset to zero, and is
    /// then registered, adding its uses to names already registered. Example: queue [a, b = a + a]
    /// gives a count of 2 for a, while a formula using a name registered only later adds nothing.
    /// Parameters owned by files, attachments and schema items come last, so they can count uses of
    /// every queued name.
    /// </summary>
    internal void AnalyzovatPouzitiVsechParametru(Chyby chyby)
    {
      // Clearing before the walk ensures stale names of deleted or renamed parameters do not
      // survive the rebuild.
      m_mapaPouzitelnychParametru.Clear();
      foreach (Parametr param in m_frontaVyresenychParametru)
      {
        // A subtree placeholder is never put in the map itself. Its link node's return parameters
        // take its place with counts reset to zero, and their used names are not re-analysed here.
        if (param is ParametrReseniPodstromu)
        {
          //podstrom je nahrazen svými návratovými parametry,
          // s tím, že si zachová počet referencí, aby ho bylo možné kontrolovat,
          // pokud dojde ke zrušení vazby
          foreach (Parametr p in ((ParametrReseniPodstromu)param).UzelPropojeni.NavratoveParametry.Parametry)
          {
            // Reset before registration, so only references registered after this point count
            // toward it.
            p.PocetReferenci = 0;
            ZaznamenatExistenciParametru(p);
          }
        }
        else if (param is ParametrReseniSkupinyTab)
        {
          //bylo by možné analyzovat podmínky všech tabulek ve skupině, ale tím
          // by se příliš duplikovaly používané parametry (jsou ve všech tabulkách stejné)
          foreach (TabulkaVeSkupine tab in ((ParametrReseniSkupinyTab)param).SkupinaTabulek.Tabulky)
          {
            // The table conditions are not queue items themselves, so they are registered here,
            // just before the group parameter that owns them.
            AnalyzovatPouzitiParametru(tab.PodminkaPlatnosti);
            //Parametry v hlavičkách sloupců nejsou analyzovány, protože 
            // se vyskytují jen ve výstupní tabulce,
            // která není vázána na CAD soubor.
          }
          // The group parameter is registered after its tables' conditions, under its own name.
          AnalyzovatPouzitiParametru(param);
        }
        else if (param is ParametrReseniGrafu)
        {
          //grafy a tabulky jsou nezávislé na stromu, takže mohou využívat
          // či být rušeny jen z úrovně parametru, nikoliv uzlu (proto se neřeší
          // problém s nastavováním referencí jako u podstromu)
          if (evriVanView.DostupnostGrafy)
          {
            // Without graph availability, neither the graph nor its object parameters are
            // registered. Formulas naming the graph then find no entry to count against.
            AnalyzovatParametryGrafu(param);
          }
        }
        else
        {
          // Any other queue item, including validity conditions, properties, outputs and position
          // parameters, is analysed and registered the same way.
          AnalyzovatPouzitiParametru(param);
        }
      }
      // Walks the tree after the whole queue, so every queued name is already registered before
      // file, attachment, schema and link-assignment uses are counted.
      AnalyzovatPouzitiOstatnichParametru(m_stromReseny.Koren, chyby);
    }

    /// <summary>
    /// Registers a graph's object parameters before the graph parameter itself. A formula inside
    /// the graph that names another object is counted only when that object was registered earlier
    /// in this list.
    /// </summary>
    private void AnalyzovatParametryGrafu(Parametr par)
    {
      // Guard for callers passing another kind of parameter, which then registers nothing.
      if (!(par is ParametrReseniGrafu)) return;
      foreach (Parametr param in ((ParametrReseniGrafu)par).Graf.VratParametryVsechObjektu())
      {
        AnalyzovatPouzitiParametru(param);
      }
      AnalyzovatPouzitiParametru(par);
      return;
    }

    /// <summary>
    /// Order matters: the solver first refreshes par.NazvyPouzitychParametru from its formula, a
    /// name-to-occurrence-count table. The count reset and registration that follow read that fresh
    /// table, so swapping these steps would count the previous formula's names.
    /// </summary>
    private void AnalyzovatPouzitiParametru(Parametr par)
    {
      // Ke každému vzorci se vypočítá identifikátor - tím se získají parametry, 
      // které jsou ho použity (na jejich nalezení ve vzorci se CAD Panel nespoléhá),
      // parametry jsou identifikovány jejich názvy
      // POZNÁMKA : Během analýzy nejsou parametry vyřešeny
      m_resitel.AnalyzovatPouzitePromenneParam(par);
      // Reset so that re-analysis does not add to a count left over from an earlier build.
      par.PocetReferenci = 0;
      // Adds the parameter to the map if usable and its name is new, then raises the counts of the
      // registered names it uses.
      ZaznamenatExistenciParametru(par);
    }

    /// <summary>
    /// Depth-first pass over the parameters that are not queue items: CAD file fields, DXF file
    /// fields, attachments and schema entities and regions. It also binds each link node's input
    /// assignments to real parameters. The parent's items are handled before its children's.
    /// </summary>
    private void AnalyzovatPouzitiOstatnichParametru(Uzel uzel, Chyby chyby)
    {
      // CAD files are analysed without an availability check, unlike DXF files, attachments and
      // schemas.
      foreach (CadSoubor cadSoubor in uzel.CADsoubory.PoleCadSouboru)
      {
        AnalyzovatPouzitiParametru(cadSoubor.PodminkaPlatnosti);
        AnalyzovatPouzitiParametru(cadSoubor.ParamCestaVKnihovne);
        AnalyzovatPouzitiParametru(cadSoubor.ParamVyslednaCesta);
        AnalyzovatPouzitiParametru(cadSoubor.ParamCestaRidiciTabulka);
        AnalyzovatPouzitiParametru(cadSoubor.SE_paramMeritkoVykres);
        foreach (Parametr p in cadSoubor.Prirazeni.Values)
        {
          AnalyzovatPouzitiParametru(p);
        }
        foreach (CadSouborSestavaDil dil in cadSoubor.SE_DefiniceDiluSestavy.Values)
        {
          AnalyzovatPouzitiParametru(dil.ParPozice);
          AnalyzovatPouzitiParametru(dil.ParOdstranit);
        }
      }
      // DXF files reuse the CadSoubor type and add the X and Y shift and the rotation parameters
      // to the CAD set.
      if (evriVanView.DostupnostDXFDokumenty)
      {
        foreach (CadSoubor dxfSoubor in uzel.DXFSoubory.PoleDXFSouboru)
        {
          AnalyzovatPouzitiParametru(dxfSoubor.PodminkaPlatnosti);
          AnalyzovatPouzitiParametru(dxfSoubor.ParamCestaVKnihovne);
          AnalyzovatPouzitiParametru(dxfSoubor.ParamVyslednaCesta);
          AnalyzovatPouzitiParametru(dxfSoubor.ParamCestaRidiciTabulka);
          AnalyzovatPouzitiParametru(dxfSoubor.SE_paramMeritkoVykres);
          AnalyzovatPouzitiParametru(dxfSoubor.ParametrPosunX);
          AnalyzovatPouzitiParametru(dxfSoubor.ParametrPosunY);
          AnalyzovatPouzitiParametru(dxfSoubor.ParametrRotace);
          foreach (Parametr p in dxfSoubor.Prirazeni.Values)
          {
            AnalyzovatPouzitiParametru(p);
          }
          foreach (CadSouborSestavaDil dil in dxfSoubor.SE_DefiniceDiluSestavy.Values)
          {
            AnalyzovatPouzitiParametru(dil.ParPozice);
            AnalyzovatPouzitiParametru(dil.ParOdstranit);
          }
        }
      }
      // Attachments carry four formula-bearing parameters each: condition, library path, result
      // path and comment.
      if (evriVanView.DostupnostPriloh)
      {
        foreach (Priloha priloha in uzel.Prilohy.PolePriloh)
        {
          AnalyzovatPouzitiParametru(priloha.PodminkaPlatnosti);
          AnalyzovatPouzitiParametru(priloha.ParamCestaVKnihovne);
          AnalyzovatPouzitiParametru(priloha.ParamVyslednaCesta);
          AnalyzovatPouzitiParametru(priloha.ParamKomentar);
        }
      }
      // Analýza přiřazení do vstupních parametrů podstromu
      // Provádí se zde, aby se testovalo, zda byly nalezeny nadřazené parametry (což dříve nebylo možné)
      if (uzel.TypUzlu == TypUzlu.ePropojeni)
      {
        // Computes what a link node's return parameters could see. This includes the root inputs,
        // everything earlier in the walk, the link node's condition and parameters, and its
        // children's contents. The walk stops at this node, and no return parameter is added
        // because parametrPred is null.
        Dictionary<string, Parametr> mapaDostupnychParam =
          NajitPouzitelneParametryProParametr(uzel, null, TypParametru.eNavratovyParametr);
        foreach (string iDvst in uzel.MapaPrirazeniDoVstupnichParam.Keys)
        {
          // Each key is the name of an input parameter of the attached tree.
          // Prirazeni.NazevParametru is the name, in this tree, of the parameter whose value is
          // fed into it.
          Prirazeni prirazeni = uzel.MapaPrirazeniDoVstupnichParam[iDvst];
          // Visibility is tested against the local map, but the bound object comes from the
          // whole-tree map under the same name. The map holds one object per name, so both lookups
          // resolve the same name.
          if (mapaDostupnychParam.ContainsKey(prirazeni.NazevParametru))
          {
            // Binding the assignment lets later recalculations copy the bound parameter's result
            // into the attached tree's input.
            prirazeni.Parametr = m_mapaPouzitelnychParametru[prirazeni.NazevParametru];
            // The assignment counts as one more use, which OveritMoznostSmazaniUzlu matches when
            // it adds one per assignment of a link node.
            prirazeni.Parametr.PocetReferenci++;
          }
          else
          {
            // When no tree is attached, a bracketed placeholder text stands in for its file name
            // in the message. The missing name yields only a warning, eVarovani, and the
            // assignment stays unbound.
            string nazevPodrizeneho = uzel.PripojenyStrom != null ? uzel.PripojenyStrom.JmenoSouboru : "[NEBYLA NALEZENA]";
            chyby.ZapisChybu(new ChybaParametrUzel(RezimVystupu.eRezim1,
              "Nepodařilo se najít parametr '" + prirazeni.NazevParametru + "' v nadřazené struktuře '" + uzel.Strom.JmenoSouboru + "',"
              + " který je dosazován do vstupního parametru '" + iDvst + "' v podřízené struktuře '" + nazevPodrizeneho + "'.",
              TypChyby.eVarovani, uzel, iDvst));
          }
        }
      }

      //analyzuji se jen prvky, které nemají přímo výpočet (podstromy a navratové parametry se tu neřeší)
      if (evriVanView.DostupnostSchemata)
      {
        // Entity conditions, each point's four coordinates and the entity's extra parameters are
        // analysed. Link placeholders and return parameters are not handled here.
        foreach (Entita p in uzel.SchemataGeometrieEntity.SeznamEntit)
        {
          AnalyzovatPouzitiParametru(p.PodminkaPlatnosti);
          // VratBodyProVypocet supplies the points whose X, Y, length and angle are
          // formula-driven.
          foreach (EntitaBod bod in p.VratBodyProVypocet())
          {
            AnalyzovatPouzitiParametru(bod.X);
            AnalyzovatPouzitiParametru(bod.Y);
            AnalyzovatPouzitiParametru(bod.Delka);
            AnalyzovatPouzitiParametru(bod.Uhel);
          }
          foreach (Parametr par in p.VratParametryProVypocet())
          {
            AnalyzovatPouzitiParametru(par);
          }
        }
        // Regions contribute their colour and return-ID parameters.
        foreach (SchemataRegion p in uzel.SchemataRegiony.SeznamRegionu)
        {
          AnalyzovatPouzitiParametru(p.ParBarva);
          AnalyzovatPouzitiParametru(p.ParNavratoveID);
        }
      }
      // Recursion after the node's own items keeps the pre-order used by the other tree walks.
      foreach (Uzel dite in uzel.Nodes)
      {
        AnalyzovatPouzitiOstatnichParametru(dite, chyby);
      }
    }

    #endregion

    #region NALEZANI POUZITELNYCH PARAMETRU

    /// <summary>
	  /// Vrátí mapu parametrů, které jsou dostupné (tj. jsou definovány dříve než se předloží 
	  /// atribut parametrPred, pokud je nastaven) pro další přepočítávání vzorce, v aktuální 
    /// editované struktuře v Exploreru (provozuje vstupní metodu NajitPouzitelneParametryProParamVUzlu()).
    /// Asociativní tabulka má formát &lt;nazev_parametru, reference_na_parametr&gt;.
    /// </summary>
    public Dictionary<string, Parametr> NajitPouzitelneParametryProParametr(Uzel uzEditovany, Parametr parametrPred, TypParametru proParamTypu, bool bVcetneSpecialnichVlastnosti = false)
    {
      // Builds a fresh flat map of names visible from a point in the tree. Root constants and
      // public inputs are visible everywhere, so they are added first. The walk then adds the rest
      // in queue order and stops at the edited point. Dictionary.Add is used throughout, so two
      // visible parameters with one name make it throw; ValidovatNazevParametru keeps names
      // unique.
      Dictionary<string, Parametr> mapaPouzitelnychParam = new Dictionary<string, Parametr>();
      m_stromReseny.Koren.VstupParamKonstanty.DoplnitMapuParametru(mapaPouzitelnychParam);
      m_stromReseny.Koren.VstupParamVerejne.DoplnitMapuParametru(mapaPouzitelnychParam);

      // The per-node map argument is null, so the walker fills only the flat map.
      NajitPouzitelneParametryProParamVUzlu(m_stromReseny.Koren, uzEditovany,
        parametrPred, proParamTypu, true, bVcetneSpecialnichVlastnosti, mapaPouzitelnychParam, null);

      // A new dictionary on every call, so callers may change it freely.
      return mapaPouzitelnychParam;
    }


    /// <summary>
    /// Vrátí mapu parametrů, které jsou dostupné v každém uzlu stromu (tj. jsou definovány dříve než se předloží 
    /// atribut parametrPred, pokud je nastaven) pro další přepočítávání vzorce, v aktuální 
    /// editované struktuře v Exploreru (provozuje vstupní metodu NajitPouzitelneParametryProParamVUzlu()).
    /// Asociativní tabulka má formát &lt;uzel, &lt;nazev_parametru, reference_na_parametr&gt;&gt;.
    /// </summary>
    public Dictionary<Uzel, Dictionary<string, Parametr>> NajitPouzitelneParametryProParametrPodleUzlu(Uzel uzEditovany,
      Parametr parametrPred, TypParametru proParamTypu, bool bVcetneSpecialnichVlastnosti = false)
    {
      // Same walk as NajitPouzitelneParametryProParametr, but the result is grouped by the node
      // that defines each name. The root inputs are stored under the root node.
      Dictionary<Uzel, Dictionary<string, Parametr>> mapaPouzitelnychParam = new 
        Dictionary<Uzel, Dictionary<string, Parametr>>();
      Dictionary<string, Parametr> mapaParKoreneStromu = new Dictionary<string, Parametr>();
      m_stromReseny.Koren.VstupParamKonstanty.DoplnitMapuParametru(mapaParKoreneStromu);
      m_stromReseny.Koren.VstupParamVerejne.DoplnitMapuParametru(mapaParKoreneStromu);
      // Seeding the root entry is required. The root has no validity condition to create its
      // entry, and the walker indexes the per-node map directly for the root's parameters, which
      // would throw a KeyNotFoundException without this entry.
      mapaPouzitelnychParam.Add(m_stromReseny.Koren, mapaParKoreneStromu);
      // The flat map argument is null, so only the per-node map is filled.
      NajitPouzitelneParametryProParamVUzlu(m_stromReseny.Koren, uzEditovany,
        parametrPred, proParamTypu, true, bVcetneSpecialnichVlastnosti, null, mapaPouzitelnychParam);

      return mapaPouzitelnychParam;
    }

    /// <summary>
    /// Creates a node's inner map on its first parameter. The inner Add throws if two parameters of
    /// one node share a name.
    /// </summary>
    private void PridatParametrDoMapyParametruPodleUzlu(Uzel uzel, Parametr param, Dictionary<Uzel, Dictionary<string, Parametr>> mapaPouzitelnychParamtruPodleUzlu)
    {
      if (mapaPouzitelnychParamtruPodleUzlu.ContainsKey(uzel))
      {
        mapaPouzitelnychParamtruPodleUzlu[uzel].Add(param.Nazev, param);
      }
      else
      {
        // First parameter of this node: a new inner map is made and registered under the node.
        Dictionary<string, Parametr> mapaParametru = new Dictionary<string, Parametr>();
        mapaParametru.Add(param.Nazev, param);
        mapaPouzitelnychParamtruPodleUzlu.Add(uzel, mapaParametru);
      }
    }

    /// <summary>
    /// Pre-order walk that mirrors the queue order. It returns true as soon as the edited point has
    /// been handled, and every enclosing loop then returns too, so nothing after that point is
    /// added. Either map may be null and each add is guarded. The stop rules depend on
    /// proParamTypu: conditions stop before anything of the edited node, parameters after
    /// parametrPred among the node's parameters, return parameters after the link node's children,
    /// properties after parametrPred among the database and user properties. Any other type never
    /// stops the walk, so the whole tree is added and false is returned.
    /// </summary>
    private bool NajitPouzitelneParametryProParamVUzlu(Uzel uzProhledavany, Uzel uzEditovany, Parametr parametrPred, TypParametru proParamTypu, 
    bool bProhledavatPotomky, bool bVcetneSpecialnichVlastnosti, Dictionary<string, Parametr> mapaPouzitelnychParametru, Dictionary<Uzel, Dictionary<string, Parametr>> mapaPouzitelnychParametruPodleUzlu)
    {
      //Zjistěna definice podminky platnosti se provádí v uzlu POUZE, pokud je parametr (podminka) pro něj (v něm)
      //definován, nebo pod ním (tedy i v jeho potomcích / pod-stromech).
      if (uzProhledavany == uzEditovany && proParamTypu == TypParametru.ePodminkaPlatnosti) return true;

      //Získání parametrů, které budou použity v případě, že je prohledáván jiný uzel než uzel s editovaným parametrem
      //POZOR: odtud je získána reference parametru, NELZE z ní získávat více informací (v metodě jsou dalšími prvky
      //nastavovány referenční prvky, které jsou nutné jen v některých částech, ostatní by byly kvůli vzájemným vazbám
      //rekumulativně nastaveny)

      //specialni parametr uzlu je dostupny
      if (uzProhledavany.TypUzlu != TypUzlu.eKorenovySoubor)
      {
        // Non-root nodes contribute their validity condition first. For the per-node map this
        // first add also creates the node's entry, which the direct indexing further down relies
        // on.
        if (mapaPouzitelnychParametru != null)
          mapaPouzitelnychParametru.Add(uzProhledavany.PodminkaPlatnosti.Nazev, uzProhledavany.PodminkaPlatnosti);
        // Goes through the helper because this is the node's first entry and the inner map may not
        // exist yet.
        if (mapaPouzitelnychParametruPodleUzlu != null)
          this.PridatParametrDoMapyParametruPodleUzlu(uzProhledavany, uzProhledavany.PodminkaPlatnosti, mapaPouzitelnychParametruPodleUzlu);
      }

      // Editing a parameter of this node. Example: parameters a1, a2, a3 with parametrPred = a2
      // add a1 and a2 and stop. a3, the children and the properties stay invisible. With
      // parametrPred null, none of the node's own parameters are added.
      if (uzProhledavany == uzEditovany && proParamTypu == TypParametru.eParametr)
      {
        //fyzikálně daný parametr dostupný je, kdyz není nastaven parametrPred nebo zde dojdu než k tomuto prohledávanému parametru
        if (parametrPred != null)
        {
          // Adds in declaration order, so only parameters declared up to parametrPred become
          // visible.
          foreach (Parametr par in uzProhledavany.Parametry.Parametry)
          {
            if (mapaPouzitelnychParametru != null)
              mapaPouzitelnychParametru.Add(par.Nazev, par);
            if (mapaPouzitelnychParametruPodleUzlu != null)
              this.PridatParametrDoMapyParametruPodleUzlu(uzProhledavany, par, mapaPouzitelnychParametruPodleUzlu);
            // The break comes after the add, so parametrPred itself is included.
            if (par == parametrPred) break;
          }
        }
        // Stops the whole walk: children and later siblings follow the edited parameter in the
        // queue.
        return true;
      }
      else
      {
        //fyzikálně daný parametr dostupný je
        if (mapaPouzitelnychParametru != null)
          uzProhledavany.Parametry.DoplnitMapuParametru( mapaPouzitelnychParametru );
        // Every other node visited before the stop contributes all its parameters.
        if (mapaPouzitelnychParametruPodleUzlu != null)
          uzProhledavany.Parametry.DoplnitMapuParametru( mapaPouzitelnychParametruPodleUzlu[uzProhledavany]);
      }
      if (bProhledavatPotomky)
      {
        // Both shown callers pass true for bProhledavatPotomky. A child reporting true means the
        // edited point lay in its subtree, so the search ends there.
        foreach (Uzel dite in uzProhledavany.Nodes)
        {
          //Propojovaci uzel je preskocen implicitně - pokud by existoval, uz by nebyl povolen takový přístup do jeho potomků
          //(ale ne navratové parametry). Pokud jsou existující přístupny, uz by u tohoto uzlu b (nad tímto volání) byly povoleny
          if (NajitPouzitelneParametryProParamVUzlu(dite, uzEditovany, parametrPred, proParamTypu, bProhledavatPotomky,
            bVcetneSpecialnichVlastnosti, mapaPouzitelnychParametru, mapaPouzitelnychParametruPodleUzlu))
            return true;
        }
      }
      // Editing a return parameter of this link node. It is handled after the children, matching
      // the placeholder's position after them in the queue. With parametrPred null, as in
      // AnalyzovatPouzitiOstatnichParametru, nothing of the return set is added.
      if (uzProhledavany == uzEditovany && uzProhledavany.TypUzlu == TypUzlu.ePropojeni && proParamTypu == TypParametru.eNavratovyParametr)
      {
        //fyzikalně daný parametr dostupný je - podstrom završen, parametr je dostupný pro navázní z vyšší struktury
        if (parametrPred != null)
        {
          // Adds return parameters up to and including parametrPred, in declaration order.
          foreach (Parametr par in uzProhledavany.NavratoveParametry.Parametry)
          {
            if (mapaPouzitelnychParametru != null)
              mapaPouzitelnychParametru.Add(par.Nazev, par);
            if (mapaPouzitelnychParametruPodleUzlu != null)
              this.PridatParametrDoMapyParametruPodleUzlu(uzProhledavany, par, mapaPouzitelnychParametruPodleUzlu);
            if (par == parametrPred) break;
          }
        }
        // Stops the walk: return parameters of this link are the edited point.
        return true;
      }
      else if (uzProhledavany.TypUzlu == TypUzlu.ePropojeni)
      {
        //fyzikalně daný parametr dostupný je
        if (mapaPouzitelnychParametru != null)
          uzProhledavany.NavratoveParametry.DoplnitMapuParametru(mapaPouzitelnychParametru);
        // A link node passed before the edited point exposes all its return parameters to
        // everything that follows it in pre-order.
        if (mapaPouzitelnychParametruPodleUzlu != null)
          uzProhledavany.NavratoveParametry.DoplnitMapuParametru(mapaPouzitelnychParametruPodleUzlu[uzProhledavany]);
        
      }
      // Editing a property of this node. The database properties come first in the fixed order
      // position, quantity, quantity unit, and the walk stops at whichever equals parametrPred.
      // The user properties follow, up to parametrPred.
      if (uzProhledavany == uzEditovany && proParamTypu == TypParametru.eVlastnost)
      {
        //fyzikálně daný parametr dostupný je, pokud není nastaven parametrPred nebo zde dojdu než k tomuto prohledávanému parametru
        if (parametrPred != null)
        {
          // Database properties exist only for assemblies and parts. The root never reaches the
          // direct per-node indexing here, because its type is the root-file type.
          if (evriVanView.DostupnostDatabaseCisel)
          {
            if (uzProhledavany.TypUzlu == TypUzlu.eSestava || uzProhledavany.TypUzlu == TypUzlu.eDil)
            {
              if (mapaPouzitelnychParametru != null)
                mapaPouzitelnychParametru.Add(uzProhledavany.UC_VlastnostPozice.Nazev, uzProhledavany.UC_VlastnostPozice);
              if (mapaPouzitelnychParametruPodleUzlu != null)
                mapaPouzitelnychParametruPodleUzlu[uzProhledavany].Add(uzProhledavany.UC_VlastnostPozice.Nazev, uzProhledavany.UC_VlastnostPozice);
              // Returning here, rather than breaking, also skips the user properties, which come
              // after the database properties in the queue.
              if (uzProhledavany.UC_VlastnostPozice == parametrPred) return true;
              if (mapaPouzitelnychParametru != null)
                mapaPouzitelnychParametru.Add(uzProhledavany.UC_VlastnostMnozstvi.Nazev, uzProhledavany.UC_VlastnostMnozstvi);
              if (mapaPouzitelnychParametruPodleUzlu != null)
                mapaPouzitelnychParametruPodleUzlu[uzProhledavany].Add(uzProhledavany.UC_VlastnostMnozstvi.Nazev, uzProhledavany.UC_VlastnostMnozstvi);
              if (uzProhledavany.UC_VlastnostMnozstvi == parametrPred) return true;
              if (mapaPouzitelnychParametru != null)
                mapaPouzitelnychParametru.Add(uzProhledavany.UC_VlastnostMnozstviMernaJedn.Nazev, uzProhledavany.UC_VlastnostMnozstviMernaJedn);
              if (mapaPouzitelnychParametruPodleUzlu != null)
                mapaPouzitelnychParametruPodleUzlu[uzProhledavany].Add(uzProhledavany.UC_VlastnostMnozstviMernaJedn.Nazev, uzProhledavany.UC_VlastnostMnozstviMernaJedn);
              if (uzProhledavany.UC_VlastnostMnozstviMernaJedn == parametrPred) return true;
            }
          }
          // Reached only when parametrPred is not one of the database properties. The user
          // properties are then added up to and including it.
          foreach (Parametr par in uzProhledavany.Vlastnosti.Parametry)
          {
            if (mapaPouzitelnychParametru != null)
              mapaPouzitelnychParametru.Add(par.Nazev, par);
            if (mapaPouzitelnychParametruPodleUzlu != null)
              this.PridatParametrDoMapyParametruPodleUzlu(uzProhledavany, par, mapaPouzitelnychParametruPodleUzlu);
            if (par == parametrPred) break;
          }
        }
        // The edited property's node is the end of the visible region whichever branch ran.
        return true;
      }
      else
      {
        // A node passed before the edited point contributes its database properties, then all user
        // properties.
        if (evriVanView.DostupnostDatabaseCisel)
        {
          if (uzProhledavany.TypUzlu == TypUzlu.eSestava || uzProhledavany.TypUzlu == TypUzlu.eDil)
          {
            // Direct indexing is valid because the node's inner map was created by its condition
            // earlier in this call.
            if (mapaPouzitelnychParametru != null)
              mapaPouzitelnychParametru.Add(uzProhledavany.UC_VlastnostPozice.Nazev, uzProhledavany.UC_VlastnostPozice);
            if (mapaPouzitelnychParametruPodleUzlu != null)
              mapaPouzitelnychParametruPodleUzlu[uzProhledavany].Add(uzProhledavany.UC_VlastnostPozice.Nazev, uzProhledavany.UC_VlastnostPozice);
            //speciální vlastnosti (systémové) - víceméně pouze pro čtení
            if (mapaPouzitelnychParametru != null)
              mapaPouzitelnychParametru.Add(uzProhledavany.UC_VlastnostMnozstvi.Nazev, uzProhledavany.UC_VlastnostMnozstvi);
            if (mapaPouzitelnychParametruPodleUzlu != null)
              mapaPouzitelnychParametruPodleUzlu[uzProhledavany].Add(uzProhledavany.UC_VlastnostMnozstvi.Nazev, uzProhledavany.UC_VlastnostMnozstvi);
            if (mapaPouzitelnychParametru != null)
              mapaPouzitelnychParametru.Add(uzProhledavany.UC_VlastnostMnozstviMernaJedn.Nazev, uzProhledavany.UC_VlastnostMnozstviMernaJedn);
            if (mapaPouzitelnychParametruPodleUzlu != null)
              mapaPouzitelnychParametruPodleUzlu[uzProhledavany].Add(uzProhledavany.UC_VlastnostMnozstviMernaJedn.Nazev, uzProhledavany.UC_VlastnostMnozstviMernaJedn);
          }
        }
        //fyzikálně dané vlastnosti dostupné jsou
        if (mapaPouzitelnychParametru != null)
          uzProhledavany.Vlastnosti.DoplnitMapuParametru(mapaPouzitelnychParametru);
        if (mapaPouzitelnychParametruPodleUzlu != null)
          uzProhledavany.Vlastnosti.DoplnitMapuParametru(mapaPouzitelnychParametruPodleUzlu[uzProhledavany]);
        // The drawing-number and model-number properties are added only on request. The drawing
        // number is added only when the tree has bCADvc2DVykresu set.
        if (bVcetneSpecialnichVlastnosti && evriVanView.DostupnostDatabaseCisel)
        {
          if (uzProhledavany.TypUzlu == TypUzlu.eSestava || uzProhledavany.TypUzlu == TypUzlu.eDil)
          {
            if (mapaPouzitelnychParametru != null)
            {
              // Direct Add into the flat map, so a name clash with an earlier visible parameter
              // throws here.
              if (m_stromReseny.bCADvc2DVykresu) mapaPouzitelnychParametru.Add(uzProhledavany.UC_VlastnostCisloVykres.Nazev, uzProhledavany.UC_VlastnostCisloVykres);
              mapaPouzitelnychParametru.Add(uzProhledavany.UC_VlastnostCisloModel.Nazev, uzProhledavany.UC_VlastnostCisloModel);
            }
            if (mapaPouzitelnychParametruPodleUzlu != null)
            {
              if (m_stromReseny.bCADvc2DVykresu) this.PridatParametrDoMapyParametruPodleUzlu(uzProhledavany, uzProhledavany.UC_VlastnostCisloVykres, mapaPouzitelnychParametruPodleUzlu);
              this.PridatParametrDoMapyParametruPodleUzlu(uzProhledavany, uzProhledavany.UC_VlastnostCisloModel, mapaPouzitelnychParametruPodleUzlu);
            }
          }
        }
      }
      // The edited point was not found in this subtree, so the caller goes on with the next
      // sibling.
      return false;
    }

    #endregion

    #region VALIDACE NAZVU PARAMETRU

    /// <summary>
    /// Checks a proposed name and writes each failure as an eRezim3 error. Apart from the empty
    /// case, it collects every failing rule before returning, so a name can yield several errors.
    /// Returns true only when no rule failed.
    /// </summary>
    public bool ValidovatNazevParametru(string nazev, TypParametru proTypParam, TypVlastnosti vlastnostTyp, Chyby chyby)
    {
      bool vyskytlaChyba = false;
      // Whitespace-only names count as empty and end the check at once, since the later rules
      // would only repeat the complaint.
      if (nazev.Trim() == "")
      {
        chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim3, "Není vyplněn název parametru.", MistoAplikace.eNic, TypChyby.eChyba));
        return false;
      }
      // Identifier form is judged by Global.JeVhodnyIdentifikator. The error text speaks of
      // forbidden characters or a first character that is not a letter.
      if (!Global.JeVhodnyIdentifikator(nazev))
      {
        chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim3, "Název '" + nazev + "' nelze použít,"
          + " protože obsahuje zakázané znaky nebo nezačíná písmenem.", MistoAplikace.eNic, TypChyby.eChyba));
        vyskytlaChyba = true;
      }
      
      // Names of built-in functions are refused so a formula reference cannot be confused with a
      // call. The message quotes the function's Popis.
      if (Resitel.MapaZnamychFunkci.ContainsKey(nazev))
      {
        chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim3, "Název '" + nazev + "' nelze použít,"
        + " protože se jedná o název jedné z předdefinovaných funkcí: "
        + ((Funkce)Resitel.MapaZnamychFunkci[nazev]).Popis, MistoAplikace.eNic, TypChyby.eChyba));
        vyskytlaChyba = true;
      }
      // Same rule for built-in constants, quoting the constant's Popis.
      if (Resitel.MapaZnamychKonstant.ContainsKey(nazev))
      {
        chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim3, "Název '" + nazev + "' nelze použít,"
        + " protože se jedná o název jedné z předdefinovaných konstant: "
        + ((Konstanta)Resitel.MapaZnamychKonstant[nazev]).Popis, MistoAplikace.eNic, TypChyby.eChyba));
        vyskytlaChyba = true;
      }

      // A name starting with a reserved prefix is accepted only when the requested type is the one
      // registered for that prefix and vlastnostTyp is non-null with Kod equal to the prefix.
      // Example: "P_X" requested as ePodminkaPlatnosti with vlastnostTyp null is refused.
      foreach (string sPredpona in m_specialniPredpony.Keys)
      {
        if (nazev.StartsWith(sPredpona))
        {
          // The cast relies on the same prefix key being present in m_specialniPredponyProTypPar.
          if ((TypParametru)m_specialniPredponyProTypPar[sPredpona] != proTypParam
            || vlastnostTyp == null || (vlastnostTyp != null && vlastnostTyp.Kod != sPredpona))
          {
            chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim3, "Název začíná předponou '" + sPredpona
            + "', která je určena pro speciální účely (" + m_specialniPredpony[sPredpona] + ").", MistoAplikace.eNic, TypChyby.eChyba));
            vyskytlaChyba = true;
            // At most one prefix error is written per call.
            break;
          }
        }
      }
      // Non-output names must be free both in the whole-tree map and among the root outputs.
      // Outputs are not stored in that map under a name that blocks inputs, so both places are
      // checked.
      if (proTypParam != TypParametru.eVystupniParametr)
      {
        // The whole-tree map holds every registered name, including names reachable only from
        // other points of the tree. A name is refused even when the clashing parameter would not
        // be visible from where the new one is defined.
        if (m_mapaPouzitelnychParametru.ContainsKey(nazev) || m_stromReseny.Koren.VystupniParametry.VratitParametr(nazev) != null)
        {
          chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim3, "Název '" + nazev + "' nelze použít,"
            + " protože ho již používá jiný parametr.", MistoAplikace.eNic, TypChyby.eChyba));
          vyskytlaChyba = true;
        }
      }
      // Outputs clash only with other outputs, so an output may reuse a name found in the map,
      // such as the name of the parameter it exposes.
      if (proTypParam == TypParametru.eVystupniParametr && m_stromReseny.Koren.VystupniParametry.VratitParametr(nazev) != null)
      {
        chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim3, "Výstupní parametr '" + nazev + "' se zadaným názvem již existuje.", MistoAplikace.eNic, TypChyby.eChyba));
        vyskytlaChyba = true;
      }
      // The flag accumulates across the rules, so one boolean answers for all of them.
      return !vyskytlaChyba;
    }

    #endregion

    #region VALIDACE PARAMETRU

    /// <summary>
    /// Checks a parameter that is not queued yet. Return parameters only need the attached tree's
    /// root to have an output named by their formula. Others are analysed, checked against the
    /// names visible from uzel and parametrPred, then solved. Errors go to blokChyb, and the
    /// parameter is never registered or queued here.
    /// </summary>
    public bool ValidovatNezarazenyParametr(Uzel uzel, Parametr parametrPred, Parametr paramValidovany, ChybyBlok blokChyb, 
      bool bVcSpecialnichVlastnosti = false, Dictionary<string, Parametr> mapaDostupnychParametru = null)
    {
      // For a return parameter the Vzorec holds the name of an output of the attached tree, not an
      // expression.
      if (paramValidovany.TypParam == TypParametru.eNavratovyParametr)
      {
        // No attached tree, or no output of that name, gives one error and false without any
        // analysis.
        if (uzel.PripojenyStrom == null || uzel.PripojenyStrom.Koren.VystupniParametry.VratitParametr(paramValidovany.Vzorec) == null)
        {
          blokChyb.ZapisChybu("V podřízené struktuře neexistuje výstupní parametr '" + paramValidovany.Vzorec + "'.", TypChyby.eChyba);
          return false;
        }
        return true;
      }

      // Kontrola předepsaného názvu podmínky platnosti a názvu systémových vlastností nemá smysl,
      // parametry jsou předepsány tak, že ani omylem sem nemohou poslat špatný název

      // identifikace parametru
      m_resitel.AnalyzovatPouzitePromenneParam(paramValidovany);

      // Callers checking many parameters at one point can pass a precomputed map and skip the tree
      // walk. Otherwise the visible names come from NajitPouzitelneParametryProParametr.
      Dictionary<string, Parametr> mapaDostupnychParam = mapaDostupnychParametru != null ? mapaDostupnychParametru :
      NajitPouzitelneParametryProParametr(uzel, parametrPred, paramValidovany.TypParam, bVcSpecialnichVlastnosti);
      // Any used name outside the visible map stops validation before solving.
      // ExistujiParametryProVypocetParam then also sets NespoctenChyba on the parameter.
      if (!ExistujiParametryProVypocetParam(paramValidovany, mapaDostupnychParam, blokChyb))
        return false;

      bool vyresenParam = true;
      {
        // Solving goes through the shared solver. The second argument passes the tree's
        // auto-update flag on unchanged.
        vyresenParam = m_resitel.VyresParametr(paramValidovany, m_stromReseny.CadView.bAktualizovatProjektPriZmeneVzorce);

        // A formula using the error function counts as valid when it solved, or when it failed but
        // still left a result. The solver's errors are then not copied into blokChyb.
        if (!vyresenParam && paramValidovany.bObsahujeFunkciErr && paramValidovany.Vysledek != null
          || (vyresenParam && paramValidovany.bObsahujeFunkciErr))
          return true;
        // In every other case the solver's errors are copied, and the result is whether solving
        // succeeded.
        blokChyb.PridatChyby(m_resitel.Chyby);
        return vyresenParam;
      }
    }

    /// <summary>
    /// Evaluates a free-standing formula against a given map of names. It wraps the formula in a
    /// temporary unnamed parameter of type eZadny, which is never registered or queued. It returns
    /// that parameter, with its result, or null when names are missing or solving failed.
    /// </summary>
    public Parametr SpocitatHodnotuVzorce(string vzorec, Dictionary<string, Parametr> mapaDostupnychParametru, ChybyBlok blokChyb)
    {
      Parametr par = new Parametr(TypParametru.eZadny, "", vzorec, "", false, false);
      // Analysis fills the temporary parameter's used names, which the availability check then
      // reads.
      m_resitel.AnalyzovatPouzitePromenneParam(par);

      // A missing name gives an error in blokChyb and null before anything is solved.
      if (!ExistujiParametryProVypocetParam(par, mapaDostupnychParametru, blokChyb))
        return null;

      bool vyresenParam = true;
      // A separate solver over the given map, so names resolve within that map rather than through
      // this tree's own solver.
      Resitel r = new Resitel(mapaDostupnychParametru, evriVanView.DostupnostTabulky, m_stromReseny);
      vyresenParam = r.VyresParametr(par, m_stromReseny.CadView.bAktualizovatProjektPriZmeneVzorce);

      // Same error-function rule as in ValidovatNezarazenyParametr: such a formula is returned
      // without copying errors when solving succeeded or still left a result.
      if (!vyresenParam && par.bObsahujeFunkciErr && par.Vysledek != null
        || (vyresenParam && par.bObsahujeFunkciErr))
        return par;
      blokChyb.PridatChyby(r.Chyby);
      // A failed solve of an ordinary formula returns null after its errors were copied.
      if (!vyresenParam) return null;

      return par;
    }

    #endregion

    #region ZARAZENI NOVEHO PARAMETRU

    /// <summary>
    /// Metoda je provozována, pokud se do struktury Uzlu přidá validní nový prvek 
    /// (Metoda je používána pouze tam, kde se vyžaduje okamžité vyřešení nového parametru 
    /// a pokutě se používá parametr NavazeniStromuPokracovat v metodě Start, která se stará 
    /// o standartní přepočet celého stromu).
    /// Přidá na konec fronty parametrů - fronty reprezentující pořadí, ve kterém se řeší
    /// výpočet celé soustavy parametrů.
    /// POZNÁMKA: Parametr je zařazen k vypočtení automaticky podle jeho závislostí na ostatních parametrech.
    /// </summary>
    public void ZaraditNovyParametrDoVypoctu(Parametr paramNovy, bool bZaraditDoFrontyParametru = true)
    {
      // Return parameters are only registered. They are not analysed, solved or given a queue
      // slot, because the subtree placeholder carries them through the queue.
      if (paramNovy.TypParam == TypParametru.eNavratovyParametr)
      {
        ZaznamenatExistenciParametru(paramNovy);
        return;
      }

      // Analysis must come before registration, because registration adds the uses read from the
      // freshly analysed names.
      m_resitel.AnalyzovatPouzitePromenneParam(paramNovy);
      ZaznamenatExistenciParametru(paramNovy);

      // Table groups and graphs are refreshed with an empty changed map and throwaway error
      // collections, so their errors are not reported from here. Subtree placeholders are not
      // solved at all at this point.
      if (paramNovy is ParametrReseniSkupinyTab)
      {
        bool bChybaVTabulce = false;
        //bude pouzito při konstruktoru
        ((ParametrReseniSkupinyTab)paramNovy).Aktualizovat(m_resitel, new Dictionary<string, Parametr>(), new Chyby(), ref bChybaVTabulce);
      }
      else if (paramNovy is ParametrReseniGrafu)
      {
        bool bChybaVGrafu = false;
        ((ParametrReseniGrafu)paramNovy).Aktualizovat(m_resitel, new Dictionary<string, Parametr>(), new Chyby(), ref bChybaVGrafu);
      }
      else if (!(paramNovy is ParametrReseniPodstromu))
      {
        // Ordinary parameters are solved at once with the shared solver, using the names already
        // registered.
        m_resitel.VyresParametr(paramNovy, m_stromReseny.CadView.bAktualizovatProjektPriZmeneVzorce);
      }
      //Zaneseni do fronty se provadi pouze je-li uzel platny, při cyklickém testu vazeb
      // projektů zde dojde ke stejnému zaznamu parametrů několikrát!!!
      if (bZaraditDoFrontyParametru)
      {
        // The new item is placed right after its tree predecessor as found by NajitParametrPred.
        // With no predecessor, for the very first root constant, it goes to the front. Items not
        // found in the tree go just before the first root output.
        Parametr parametrPred = null;
        // NajitParametrPred updates parametrPred through ref as it walks, so the value left when
        // the search returns true is the last item passed before the new one.
        if (NajitParametrPred(m_stromReseny.Koren, paramNovy, ref parametrPred))
        {
          if (parametrPred != null)
          {
            int index = m_frontaVyresenychParametru.IndexOf(parametrPred);
            // A predecessor that is in the tree but not in the queue means queue and tree are out
            // of step, so the method stops with an exception rather than guess a slot.
            if (index == -1) throw new Exception("Ve frontě řešení nebyl nalezen očekávaná parametr '" + parametrPred.Nazev + "'!");
            m_frontaVyresenychParametru.Insert(index + 1, paramNovy);
          }
          else
          {
            // No predecessor means the new item precedes everything in the queue.
            m_frontaVyresenychParametru.Insert(0, paramNovy);
          }
        }
        else
        {
          // Default slot is the end of the queue. Root outputs go there, which keeps the outputs
          // together as the tail.
          int index = m_frontaVyresenychParametru.Count;
          // výstupní parametry by se neměly zařazovat za sebe
          // (není-li konec, nebyl by dodržen princip zařazování z poslední pozice do fronty)
          if (paramNovy.TypParam != TypParametru.eVystupniParametr)
          {
            // Scanning downward overwrites index at every output, so it ends at the lowest output
            // index. Example: [a, b, o1, o2] gives index 2 and [a, b, x, o1, o2]. With no outputs,
            // the new item is appended.
            for (int i = m_frontaVyresenychParametru.Count - 1; i >= 0; i--)
            {
              if (m_frontaVyresenychParametru[i].TypParam == TypParametru.eVystupniParametr)
              {
                index = i;
              }
            }
          }
          // Insert at Count is the same as appending, so the default slot needs no separate
          // branch.
          m_frontaVyresenychParametru.Insert(index, paramNovy); //zaradi se do fronty bezprostredne na konec
        }
      }
    }

    /// <summary>
    /// Walks the tree in the queue's order and records every item passed in parametrPred, stopping
    /// when param is reached. Order per node: root inputs, condition, own parameters, children, the
    /// link placeholder, database properties, user properties. Returns false when param is none of
    /// these.
    /// </summary>
    private bool NajitParametrPred(Uzel uzelProhled, Parametr param, ref Parametr parametrPred)
    {
      //POZNÁMKA: U propojovacího uzlu netřeba zkoumat jeho strom, protože do něj 
      //se parametry jedině dosazují, parametry z něj jsou pouze navratove (a potomci
      //z principu nebudou odkazování -a ani nemehou probíhat ani cyklicke vazby,
      // protože je vylučuje MSTree

      if (uzelProhled.VstupParamKonstanty != null)
        foreach (Parametr par in uzelProhled.VstupParamKonstanty.Parametry)
        {
          // Reference equality is used throughout, so a different object with the same name does
          // not match.
          if (par == param) return true;
          parametrPred = par;
        }
      if (uzelProhled.VstupParamVerejne != null)
        foreach (Parametr par in uzelProhled.VstupParamVerejne.Parametry)
        {
          if (par == param) return true;
          parametrPred = par;
        }
      // The condition of every node, root included, precedes its parameters in the queue, so it
      // becomes the predecessor before they are scanned.
      if (param == uzelProhled.PodminkaPlatnosti)
        return true;
      else
        parametrPred = uzelProhled.PodminkaPlatnosti;

      // Own parameters follow the condition, each one becoming the predecessor of the next.
      foreach (Parametr par in uzelProhled.Parametry.Parametry)
      {
        if (par == param) return true;
        parametrPred = par;
      }
      // Children come before the link placeholder and the properties, as in the queue, and a find
      // in any child ends the search.
      foreach (Uzel dite in uzelProhled.Nodes)
      {
        if (NajitParametrPred(dite, param, ref parametrPred))
          return true;
      }
      //najde tak i další podstromy (jelikož jsou všechny pod jedním propojovacím uzlem)
      if (uzelProhled.TypUzlu == TypUzlu.ePropojeni && uzelProhled.PripojenyStrom != null)
      {
        // The placeholder of this very link node is the item searched for, so parametrPred already
        // holds the last item before it.
        if (param is ParametrReseniPodstromu && ((ParametrReseniPodstromu)param).UzelPropojeni == uzelProhled)
          return true;

        // The placeholder is not a tree member, so it is read from the queue. Example: condition
        // at index 10 with three parameters puts the placeholder at 14, which assumes the link
        // node has nothing queued from children in between. The cast throws if that slot holds
        // another kind of item.
        int iPosledniParamUzlu = m_frontaVyresenychParametru.IndexOf(uzelProhled.PodminkaPlatnosti);
        parametrPred = (ParametrReseniPodstromu)m_frontaVyresenychParametru[iPosledniParamUzlu + uzelProhled.Parametry.Parametry.Count + 1];
      }
      // Database properties of assemblies and parts follow the placeholder position, in the same
      // fixed order as in the queue.
      if (evriVanView.DostupnostDatabaseCisel)
      {
        if (uzelProhled.TypUzlu == TypUzlu.eDil || uzelProhled.TypUzlu == TypUzlu.eSestava)
        {
          if (param == uzelProhled.UC_VlastnostPozice) return true;
          parametrPred = uzelProhled.UC_VlastnostPozice;
          if (param == uzelProhled.UC_VlastnostMnozstvi) return true;
          parametrPred = uzelProhled.UC_VlastnostMnozstvi;
          if (param == uzelProhled.UC_VlastnostMnozstviMernaJedn) return true;
          parametrPred = uzelProhled.UC_VlastnostMnozstviMernaJedn;
        }
      }
      // User properties are last for the node.
      foreach (Parametr par in uzelProhled.Vlastnosti.Parametry)
      {
        if (par == param) return true;
        parametrPred = par;
      }
      // Not found here or below. parametrPred keeps its value, so the caller's walk goes on from
      // it.
      return false;
    }

    /// <summary>
    /// Metoda je provozována, pokud se z DlgParametr provede přiřazení nového 
    /// vzorce nově vytvářenému parametru do struktury (Metoda je používána
    /// pouze tam, kde se vyžaduje okamžité vyřešení nového parametru 
    /// a pokutě se používá parametr NavazeniStromuPokracovat v metodě Start, 
    /// která se stará o standartní přepočet celého stromu).
    /// Akce vykonána pouze v platném nebo navazovacím stromě (nikoliv v nezařaditelném).
    /// POZNÁMKA: Parametr není zařazen k vypočtení automaticky podle jeho závislostí na ostatních parametrech.
    /// Je nezbytné zařadit jej pomocí metody "ZaraditNovyParametrDoVypoctu()".
    /// Z důvodu efektivity návrhu probíhá ověřování celistvosti vazeb v navazovacím stromě z Exploreru
    /// a zpětně se pak proklikávají všechny parametry, i ty, které by zvýšením referenčního počtu ohrozily smazaní 
    /// daného parametru => ale přece jen omezeno na platný n. navazovací strom.
    /// </summary>
    /// <param name="paramMeneny">měněný parametr</param>
    /// <param name="novyVzorec">nový vzorec v měněném parametru</param>
    public bool AktualizovatPouzeJedenZarazenyParametr(Parametr paramMeneny, string novyVzorec, Chyby chyby)
    {
      // Installs the new formula and moves the reference counts from the old used names to the new
      // ones, without solving. When auto-update is off, the call returns true at once and leaves
      // the parameter marked Nespocten for a later full recalculation. Otherwise only this
      // parameter is solved, and any solver errors are exported with a header naming where it is
      // defined.
      AktualizatVzorecParametruBezPrepoctu(paramMeneny, novyVzorec);

      //v prípadě těchto režimů se do struktury zavádí prvek (v rámci navazovacího režimu pouze 
      //na konci generování stromu na samém konci metody GenerovatStrom()
      //Start()); pokud se přiřazuje platný vzorec měněnému parametru, vypočte se jeho výsledek (a výsledek
      //celého screeneru), ale už se nepřepočítávají ostatní parametry aplikace (to se provádí na závěr generování stromu)
      //podobně se na závěr generované stromu provádí ověřování
      //celistvosti s ostatním prvkama v prvku nacachovaných
      //pokud vzorec obsahuje Par("nazev"), kde nazev odkazuje na prvek
      //ještě prozatím nezařazený do aktuálního stromu (tím, že patří do vftree.Nodes
      //získám/ vygeneruji index prvku v navazovacím stromu
      if (!m_stromReseny.CadView.bAktualizovatProjektPriZmeneVzorce) return true;

      // Only this parameter is solved here. Parameters that use it are left for a later full
      // recalculation.
      bool vyresen = m_resitel.VyresParametr(paramMeneny, m_stromReseny.CadView.bAktualizovatProjektPriZmeneVzorce);

      //vyhodnoceni chyb
      if (!m_resitel.Chyby.JePrazdny)
      {
        // Locates the owner so the exported errors name their place. When no owner is found, a
        // plain Chyba with MistoAplikace.eNic is used.
        Uzel uzelMistoChyby = null;
        CadSoubor cadSouborMistoChyb = null;
        CadSoubor dxfSouborMistoChyb = null;
        string nazevCadSoubor = null;
        string nazevDilSestavy = null;
        Priloha priloha = null;
        Entita entita = null;
        SchemataRegion region = null;
        // All eight ref arguments start as null, and only those matching the owner are filled, so
        // the null checks below tell which kind of owner was found.
        NajitVlastnikaParametru(paramMeneny, ref uzelMistoChyby, ref cadSouborMistoChyb, ref dxfSouborMistoChyb, ref nazevCadSoubor, ref nazevDilSestavy, ref priloha, ref entita, ref region);
        
        // první řádek popisu bude vždy toto místo - nelze ho však načíst, protože řeší se vždy, jen pokud je chyba
        // za prvním prvkem ho umístni - zde je chyba, pokud konstruktor vrací hodnotu
        // za problém je ale zodpovědný ten předcházející
        Chyba chyba = new Chyba(RezimVystupu.eRezim1, "", MistoAplikace.eNic, TypChyby.eChyba);
        // The error subclass is chosen by precedence: attachment, DXF file, schema entity, plain
        // node parameter when no CAD file was found, CAD assignment name, CAD assembly part, and
        // finally a plain CAD file field.
        if(uzelMistoChyby != null)
        {
          if (priloha != null)
          {
            chyba = new ChybaPriloha(RezimVystupu.eRezim1, "",
              TypChyby.eChyba, uzelMistoChyby, priloha);
          }
          else if (dxfSouborMistoChyb != null)
          {
            chyba = new ChybaParametrUzel(RezimVystupu.eRezim1, "",
              TypChyby.eChyba, uzelMistoChyby, dxfSouborMistoChyb, nazevCadSoubor, nazevDilSestavy);
          }
          else if (entita != null)
          {
            chyba = new ChybaEntita(RezimVystupu.eRezim1, "", TypChyby.eChyba,
              uzelMistoChyby, entita, paramMeneny);
          }
          else if (cadSouborMistoChyb == null)
          {
            chyba = new ChybaParametrUzel(RezimVystupu.eRezim1, "", TypChyby.eChyba, 
              paramMeneny, uzelMistoChyby);
          }
          else if (nazevCadSoubor != null)
          {
            chyba = new ChybaParametrUzel(RezimVystupu.eRezim1, "", TypChyby.eChyba,
              uzelMistoChyby, cadSouborMistoChyb, nazevCadSoubor, (string)null);
          }
          else if (nazevDilSestavy != null)
          {
            chyba = new ChybaParametrUzel(RezimVystupu.eRezim1, "", TypChyby.eChyba,
              uzelMistoChyby, cadSouborMistoChyb, (string)null, nazevDilSestavy);
          }
          else
          {
            chyba = new ChybaParametrUzel(RezimVystupu.eRezim1, "", TypChyby.eChyba,
              uzelMistoChyby, cadSouborMistoChyb);
          }
        }
        // The solver's errors are handed to chyby together with the located header error.
        m_resitel.Chyby.ExportovatChyby(chyby, chyba);
      }
      // The return value reflects the solve only, whatever errors were exported.
      return vyresen;
    }

    /// <summary>
    /// Přepočítá jeden parametr
    /// </summary>
    public bool ZahajitNovyPrepocetNaZakladeZmenyPar(Dictionary<string, Prirazeni> mapaPrirazeniVstupnichParametru, Strom stromZmeny, 
      Parametr parametrZmeny, Chyby chyby, Dictionary<string, Parametr> mapaJizZmenenychParametru = null,
      bool bVcetneSpocitanych = false)
    {
      // Entry point of a full recalculation. With auto-update off it only raises an event asking
      // for one and returns false, leaving every parameter and error untouched.
      if (!m_stromReseny.CadView.bAktualizovatProjektPriZmeneVzorce)
      {
        m_stromReseny.CadView.NovaUdalost(UdalostProjekt.ePozadavekNaNovyPrepocetPriVypnuteAktualizaci, "");
        return false;
      }
      //POZNÁMKA: parametry obsahující chyby nejsou jednoznačně definovány (jediný spolehlivý zdroj této info jsou jejich závislosti),
      //proto je potřeba řešit VŠECHNY parametry, které chyby obsahují, nemohu je vynechat

      chyby.SmazatChyby( );
      // Errors are cleared before the start event, so the counts taken next measure what this run
      // adds.
      m_stromReseny.CadView.NovaUdalost(UdalostProjekt.eNovyPrepocetZahajen, "Zahájen nový přepočet projektu...");

      // Baseline counts of errors, warnings and messages. The final event reports differences from
      // them.
      int pocetChyb = chyby.PocetChyb();
      int pocetVarovani = chyby.PocetVarovani();
      int pocetZprav = chyby.PocetZprav();
      m_stromReseny.CadView.bKritickaChybaProjekt = false;
      m_stromReseny.CadView.bUCJsouUrcena = false;
      
      // Unique numbers are cleared before solving, because relatively defined numbers are computed
      // during solving and that computation depends on whether they were already set.
      if (evriVanView.DostupnostDatabaseCisel)
      {
        //POZOR: vyčistit UC je důležité zde, ještě před výpočtem, protože pokud jsou UC definována
        //relativně, pak dojde k jejich vypočtením (na základě korekce), která závisí na tom, zda už
        //není jednou vypočtena
        m_stromReseny.UnikatniCisla.VymazatUnikatniCisla();
      }

      // A copy, so the caller's dictionary of already changed parameters is not modified by this
      // run.
      Dictionary<string, Parametr> mapaZmenenychParam = mapaJizZmenenychParametru != null ? 
        new Dictionary<string, Parametr>(mapaJizZmenenychParametru) : new Dictionary<string, Parametr>();

      // Runs the queue-ordered recalculation. The flag it returns becomes the method's result.
      bool bByloVyresenoAlesponNeco = NovyPrepocetNaZakladeZmenyPar(mapaPrirazeniVstupnichParametru, stromZmeny, parametrZmeny, 
        chyby, mapaZmenenychParam, bVcetneSpocitanych);

      //Overeni, ze definovane vlastnosti existuji v databazi a nastaveni KontrolkaUzivVstup.CZvlastnostNeexistuje
      if (evriVanView.DostupnostDatabaseCisel)
      {
        // With database numbers and unique-number updating on, CAD checks run on the parts list
        // from the unique-number store. Otherwise they run on the standard parts list with the
        // check flag off.
        if (m_stromReseny.CadView.bAktualizovatUnikatniCislaPriAktualizaci)
          m_stromReseny.KontrolaChybCad(m_stromReseny.UnikatniCisla.ZiskatPoleDiluPlatneSestavy(chyby),
            true, chyby);
        else
          m_stromReseny.KontrolaChybCad(m_stromReseny.ZiskatPoleDiluPlatneSestavyStandard(chyby),
            false, chyby);
      }
      else
      {
        // Without database numbers, CAD checks run on the standard parts list with the flag on.
        m_stromReseny.KontrolaChybCad(m_stromReseny.ZiskatPoleDiluPlatneSestavyStandard(chyby),
          true, chyby);
      }
      //Overeni, ze definice DXF dokumentu v CADu existuji v databazi a nastaveni KontrolkaUzivVstup.DXFDokumentNeexistuje,
      // ProverKn maji byt vyhodnoceny az pred vytvorenim vlastnosti k jednotlivym Kn prvkum
      if (evriVanView.DostupnostDXFDokumenty)
      {
        // Schema trees check block definitions. Other trees check DXF documents against the
        // standard parts list.
        if (m_stromReseny.bSchema)
          m_stromReseny.KontrolaChybSchemaDefiniceBloku(chyby);
        else
          m_stromReseny.KontrolaChybDXFDokumenty(m_stromReseny.ZiskatPoleDiluPlatneSestavyStandard(chyby), true, chyby);
      }
      // Attachments are checked for the currently valid nodes only.
      if (evriVanView.DostupnostPriloh)
      {
          m_stromReseny.KontrolaChybPrilohy(m_stromReseny.ZiskatPolePlatnychUzlu(), true, chyby);
      }

      // The final message is chosen by precedence: new errors, then new warnings, then new
      // messages, then a clean run. Only the error case marks the project as critically failed.
      // Example: baseline 0/0/0 and afterwards 2 errors and 1 warning gives the error event with
      // counts 2 and 1.
      if (chyby.PocetChyb() != pocetChyb)
      {
        m_stromReseny.CadView.bKritickaChybaProjekt = true;
        string zbytekHlaseni = "";
        if (chyby.PocetVarovani() != pocetVarovani)
          zbytekHlaseni += ", varováními (" + (chyby.PocetVarovani() - pocetVarovani) + ")";
        if (chyby.PocetZprav() != pocetZprav)
          zbytekHlaseni += ", zprávami (" + (chyby.PocetZprav() - pocetZprav) + ")";
        m_stromReseny.CadView.NovaUdalost(UdalostProjekt.ePrepocetDokoncenSChybou,
          "Přepočet byl dokončen s chybami (" + (chyby.PocetChyb() - pocetChyb) + ") " + zbytekHlaseni);
      }
      else if (chyby.PocetVarovani() != pocetVarovani)
      {
        string zbytekHlaseni = "";
        if (chyby.PocetZprav() != pocetZprav)
          zbytekHlaseni += ", zprávami (" + (chyby.PocetZprav() - pocetZprav) + ")";
        // New warnings alone still count as a successful finish, only with a different text.
        m_stromReseny.CadView.NovaUdalost(UdalostProjekt.ePrepocetDokoncenOK,
          "Přepočet dokončen s varováními (" + (chyby.PocetVarovani() - pocetVarovani) + ") " + zbytekHlaseni);
      }
      else if (chyby.PocetZprav() != pocetZprav)
      {
        // New messages alone also finish with the success event.
        m_stromReseny.CadView.NovaUdalost(UdalostProjekt.ePrepocetDokoncenOK,
          "Přepočet dokončen se zprávami (" + (chyby.PocetZprav() - pocetZprav) + ")");
      }
      else
      {
        // No new entries of any kind.
        m_stromReseny.CadView.NovaUdalost(UdalostProjekt.ePrepocetDokoncenOK,
          "Přepočet dokončen bez chyby.");
      }

      // Reports whether anything was re-solved, not whether the run was free of errors.
      return bByloVyresenoAlesponNeco;
    }

    internal void NovyPrepocetFunkceKonst(double meritko, double rotaceGlobal, Chyby chyby)
    {
      // Saves the solver's scale and global rotation so they can be restored after this temporary
      // recalculation.
      double mPov = m_resitel.MeritkoProPrepocet;
      double pr = m_resitel.RotaceGlobalni;
      // The given scale and rotation are in force only while the schema parameters below are
      // re-solved.
      m_resitel.MeritkoProPrepocet = meritko;
      m_resitel.RotaceGlobalni = rotaceGlobal;

      // With an empty changed map, only schema parameters that are flagged unsolved, or that
      // contain the error or rotation-constant functions, are re-solved. Those are the ones
      // sensitive to the temporary scale and rotation.
      PrepocitatOstatniParametrySchemata(m_stromReseny.Koren, new Dictionary<string, Parametr>(), chyby);

      // Restores the previous values, so later solves use the old scale and rotation.
      m_resitel.MeritkoProPrepocet = mPov;
      m_resitel.RotaceGlobalni = pr;
    }

    /// <summary>
    /// Metoda, která je určena pro kreaci nového vzorce pro parametr a následnou aktualizaci struktury.
    /// </summary>
    internal bool NovyPrepocetNaZakladeZmenyPar(Dictionary<string, Prirazeni> mapaPrirazeniVstupnichParametru, Strom stromZmeny, Parametr parametrZmeny, 
      Chyby chyby, Dictionary<string, Parametr> mapaJizZmenenychParametru, bool bVcetneSpocitanych = false)
    {
      // Re-solves this tree after a change. Public root inputs take their values from the parent's
      // assignments, then the queue is walked in order. Each item is re-solved when it or a name
      // it uses has changed, and re-solved items join the changed map so their dependants follow.
      // Finally, the non-queued parameters and the unique numbers are handled. Returns true when
      // anything was re-solved or reported as changed.
      m_stromReseny.CadView.NovaUdalost(UdalostProjekt.ePrubehAktualizaceInfo,
        "Aktualizace struktury " + m_stromReseny.NazevStromu(false));
      bool vysledek = false;

      // A local copy, so the dictionary passed in by ZahajitNovyPrepocetNaZakladeZmenyPar stays as
      // it was.
      Dictionary<string, Parametr> mapaZmenenychParam = new Dictionary<string, Parametr>(mapaJizZmenenychParametru);

      // Nejprve se vyřeší vstupní verejne parametry - total okopírovaní - neřeší se chyby -chyby
      // budou vždy na podřízeném uzlu
      foreach (Parametr par in m_stromReseny.Koren.VstupParamVerejne.Parametry)
      {
        // An input with a bound assignment in the parent copies the parent parameter's value, and
        // is marked changed only when the value differs. An unchanged copy therefore triggers no
        // dependants.
        if (mapaPrirazeniVstupnichParametru.ContainsKey(par.Nazev)
          && mapaPrirazeniVstupnichParametru[par.Nazev].Parametr != null)
        {
          Parametr pReseny = mapaPrirazeniVstupnichParametru[par.Nazev].Parametr;
          // Results are compared with VysledekJeShodny before copying, so an equal value leaves
          // the input untouched.
          if (!par.VysledekJeShodny( pReseny.Vysledek ))
          {
            par.DosaditHodnotuParametru( pReseny );
            mapaZmenenychParam.Add(par.Nazev, par);
          }
        }
        else
        {
          //navzdory tomu by se měla provest aktualizace (parametr v zadaném stromu neexistuje)
          object puvodniHodnota = par.Vysledek;
          // An input with no usable assignment is solved from its own formula. It counts as
          // changed only if the result differs from before.
          m_resitel.VyresParametr(par, m_stromReseny.CadView.bAktualizovatProjektPriZmeneVzorce);
          if (!par.VysledekJeShodny(puvodniHodnota))
          {
            mapaZmenenychParam.Add(par.Nazev, par);
          }
        }
      }

      //Pomocná promena (z důvodu, že reference stromZmeny může stromZmeny zničit
      bool bZmenenStromJeStejnehoSouboru = m_stromReseny.JeStromZeStejnehoSouboru(stromZmeny);
      // The queue order guarantees every item comes after the items it may use. By the time an
      // item is tested, all its possible changed inputs are already in the map.
      foreach (Parametr param in m_frontaVyresenychParametru)
      {
        // SKUPINA TABULEK
        if (param is ParametrReseniSkupinyTab)
        {
          // A table group is added to the changed map only when its refresh reports the flag
          // through the ref argument.
          ParametrReseniSkupinyTab prst = (ParametrReseniSkupinyTab)param;
          bool bChybaVTabulce = false;
          // The changed map is passed in, so the group can decide itself what to refresh.
          prst.Aktualizovat(m_resitel, mapaZmenenychParam, chyby, ref bChybaVTabulce);
          if (bChybaVTabulce)
          {
            vysledek = true;
            mapaZmenenychParam.Add(param.Nazev, param);
          }
        }
        else if (param is ParametrReseniGrafu)
        {
          ParametrReseniGrafu prg = (ParametrReseniGrafu)param;
          bool bChybaVGrafu = false;
          prg.Aktualizovat(m_resitel, mapaZmenenychParam, chyby, ref bChybaVGrafu);
          if (bChybaVGrafu)
          {
            vysledek = true;
            mapaZmenenychParam.Add(param.Nazev, param);
          }
        }
        // PODSTROM
        else if (param is ParametrReseniPodstromu)
        {
          // The subtree placeholder updates the attached tree and returns the return parameters it
          // reports as changed.
          ParametrReseniPodstromu parPodstrom = (ParametrReseniPodstromu)param;
          // When the link node's own condition changed, the attached tree's root condition is
          // marked unsolved so the subtree recomputes it.
          if (mapaZmenenychParam.ContainsKey(parPodstrom.UzelPropojeni.PodminkaPlatnosti.Nazev))
          {
            if (parPodstrom.UzelPropojeni.PripojenyStrom != null)
              parPodstrom.UzelPropojeni.PripojenyStrom.Koren.PodminkaPlatnosti.Nespocten = true;
          }

          // Filled through the out argument. Every returned parameter is added to the changed map
          // so later items using it are re-solved.
          ArrayList navratoveParametry = new ArrayList();
          // The flag from Aktualizovat marks this run as having solved something, independently of
          // the returned list.
          if (parPodstrom.Aktualizovat(stromZmeny, parametrZmeny, out navratoveParametry, chyby, true))
            vysledek = true;
          foreach (Parametr param2 in navratoveParametry)
          {
            mapaZmenenychParam.Add(param2.Nazev, param2);
          }
        }
        // ANALYZA PODMINEK PRO DLG POZICE
        else if (param is ParametrPozice)
        {
          // Position parameters report through the out flag whether they must count as changed.
          bool puvodniPodminkaPlatDlgPozice;
          ((ParametrPozice)param).Aktualizovat(mapaZmenenychParam, chyby, out puvodniPodminkaPlatDlgPozice);
          if (puvodniPodminkaPlatDlgPozice)
          {
            vysledek = true;
            mapaZmenenychParam.Add(param.Nazev, param);
          }

        }
        else if (!param.JePouzitelny() || !mapaZmenenychParam.ContainsKey(param.Nazev))
        {
          // Reached for items that are unusable or not yet in the changed map, which also prevents
          // adding a name twice. Re-solving is forced by bVcetneSpocitanych, by being the edited
          // parameter of the same file, by an unsolved flag, or by using a changed name. It is
          // also forced for a node condition whose parent's condition changed, or for the error or
          // rotation-constant functions.
          bool bPotrebujeViceInfoPokudPouzitProTovarnaCisla = bVcetneSpocitanych;
          // Names are compared, not objects, because the changed tree may be another instance
          // loaded from the same file.
          if (bZmenenStromJeStejnehoSouboru && parametrZmeny != null && param.Nazev == parametrZmeny.Nazev)
          {
            bPotrebujeViceInfoPokudPouzitProTovarnaCisla = true;
          }
          else if (param.NespoctenChyba || param.Nespocten)
          {
            // Parameters left unsolved or in error by earlier runs are always re-solved, since
            // their state cannot be trusted.
            bPotrebujeViceInfoPokudPouzitProTovarnaCisla = true;
          }
          else if (mapaZmenenychParam.Count > 0)
          {
            // One changed used name is enough, so the loop breaks at the first hit.
            foreach (string nazevParam in param.NazvyPouzitychParametru.Keys)
            {
              if (mapaZmenenychParam.ContainsKey(nazevParam))
              {
                bPotrebujeViceInfoPokudPouzitProTovarnaCisla = true;
                break;
              }
            }
            // A node condition is re-solved when its parent's condition changed, even if its
            // formula does not name that condition.
            if (param is ParametrPodminkaUzlu)
            {
              ParametrPodminkaUzlu parPodminkaUzlu = (ParametrPodminkaUzlu)param;
              Uzel uzDef = parPodminkaUzlu.UzelDefinice;
              if (uzDef.Parent != null && mapaZmenenychParam.ContainsKey(uzDef.Parent.PodminkaPlatnosti.Nazev))
              {
                bPotrebujeViceInfoPokudPouzitProTovarnaCisla = true;
              }
            }
          }
          // Formulas with the error function or the rotation-constant function are re-solved on
          // every pass, whatever changed.
          if (param.bObsahujeFunkciErr) bPotrebujeViceInfoPokudPouzitProTovarnaCisla = true;
          if (param.bObsahujeFunkciKonstRotace) bPotrebujeViceInfoPokudPouzitProTovarnaCisla = true;

          // Any re-solve marks the whole run as having done something.
          if (bPotrebujeViceInfoPokudPouzitProTovarnaCisla)
          {
            vysledek = true;
          }

          if (bPotrebujeViceInfoPokudPouzitProTovarnaCisla)
          {
            // Solving uses the shared solver. Its Chyby are read right after.
            m_resitel.VyresParametr(param, m_stromReseny.CadView.bAktualizovatProjektPriZmeneVzorce);

            //Pokud je zmeneny parametr locked (ma chybu ovsahu v souboru na CAD tabuli), nastaví se mu príznak chyby v kontrolce
            if (param.KontrolkaUzivatelskyVstup != null && param.NelzeSpocitatChybaVPouzitemPar)
            {
              // Marks the bound user-input control as faulty when this parameter could not be
              // solved because a used parameter failed.
              param.KontrolkaUzivatelskyVstup.Chyba = true;
            }
            //*************************************************************************
            if (!m_resitel.Chyby.JePrazdny && !param.NelzeSpocitatChybaVPouzitemPar)
            {
              //Definice infomací, které se mají připojit k chybě jako poslední řádek
              Uzel uzelMistoChyby = null;
              CadSoubor cadSouborMistoChyb = null;
              CadSoubor dxfSouborMistoChyb = null;
              string nazevCadSoubor = null;
              string nazevDilSestavy = null;
              Priloha priloha = null;
              Entita entita = null;
              SchemataRegion region = null;
              NajitVlastnikaParametru(param, ref uzelMistoChyby, ref cadSouborMistoChyb, ref dxfSouborMistoChyb, ref nazevCadSoubor, ref nazevDilSestavy, ref priloha, ref entita, ref region);

              // první řádek popisu bude vždy toto místo - nelze ho však načíst, protože řeší se vždy, jen pokud je chyba
              // za prvním prvkem ho umístni - zde je chyba, pokud konstruktor vrací hodnotu
              // za problém je ale zodpovědný ten předcházející
              Chyba chyba = new Chyba(RezimVystupu.eRezim1, "", MistoAplikace.eNic, TypChyby.eChyba);
              // Same owner-to-error mapping as in AktualizovatPouzeJedenZarazenyParametr, with
              // schema regions added after entities.
              if(uzelMistoChyby != null)
              {
                if (priloha != null)
                {
                  chyba = new ChybaPriloha(RezimVystupu.eRezim1, "",
                    TypChyby.eChyba, uzelMistoChyby, priloha);
                }
                else if (dxfSouborMistoChyb != null)
                {
                  chyba = new ChybaParametrUzel(RezimVystupu.eRezim1, "",
                    TypChyby.eChyba, uzelMistoChyby, dxfSouborMistoChyb, nazevCadSoubor, nazevDilSestavy);
                }
                else if (entita != null)
                {
                  chyba = new ChybaEntita(RezimVystupu.eRezim1, "", TypChyby.eChyba,
                    uzelMistoChyby, entita, param);
                }
                else if (region != null)
                {
                  chyba = new ChybaRegion(RezimVystupu.eRezim1, "", TypChyby.eChyba,
                    uzelMistoChyby, region, param);
                }
                else if (cadSouborMistoChyb == null)
                {
                  chyba = new ChybaParametrUzel(RezimVystupu.eRezim1, "", TypChyby.eChyba,
                    param, uzelMistoChyby);
                }
                else if (nazevCadSoubor != null)
                {
                  chyba = new ChybaParametrUzel(RezimVystupu.eRezim1, "", TypChyby.eChyba,
                    uzelMistoChyby, cadSouborMistoChyb, nazevCadSoubor, (string)null);
                }
                else if (nazevDilSestavy != null)
                {
                  chyba = new ChybaParametrUzel(RezimVystupu.eRezim1, "", TypChyby.eChyba,
                    uzelMistoChyby, cadSouborMistoChyb, (string)null, nazevDilSestavy);
                }
                else
                {
                  chyba = new ChybaParametrUzel(RezimVystupu.eRezim1, "", TypChyby.eChyba,
                    uzelMistoChyby, cadSouborMistoChyb);
                }
              }
              // Errors are exported only when the parameter's NelzeSpocitatChybaVPouzitemPar flag
              // is false.
              m_resitel.Chyby.ExportovatChyby(chyby, chyba);
            }
            //*************************************************************************
          }
          // Re-solved parameters join the changed map whether or not their value moved, so all
          // later dependants are re-solved as well.
          if (bPotrebujeViceInfoPokudPouzitProTovarnaCisla && param.JePouzitelny())
          {
            mapaZmenenychParam.Add(param.Nazev, param);
          }
          //Pokud se výstupní parametr jmenuje jinak než jemu přiřazený parametr, zapíše se informace
          if (param.TypParam == TypParametru.eVystupniParametr
            && param.Nazev != param.Vzorec)
          {
            // An output whose name differs from its formula, which names the parameter it exposes,
            // gets an informational entry. The owner lookup supplies the node for the message.
            Uzel uzelMistoChyby = null;
            CadSoubor cadSouborMistoChyb = null;
            CadSoubor dxfSouborMistoChyb = null;
            string nazevCadSoubor = null;
            string nazevDilSestavy = null;
            Priloha priloha = null;
            Entita entita = null;
            SchemataRegion region = null;
            NajitVlastnikaParametru(param, ref uzelMistoChyby, ref cadSouborMistoChyb, ref dxfSouborMistoChyb, ref nazevCadSoubor, ref nazevDilSestavy, ref priloha, ref entita, ref region);

            // eInfo, so this entry does not raise the error or warning counts used for the final
            // event.
            chyby.ZapisChybu(new ChybaParametrUzel(RezimVystupu.eRezim1, "Výstupní parametr '" + param + "'"
              + " se jmenuje jinak než parametr '" + param.Vzorec + "', který mu je přiřazen.",
              TypChyby.eInfo, param, uzelMistoChyby));
          }
        }
      }
      //výpočet dalších prvků - daných stromem

      if (PrepocitatOstatniParametry(m_stromReseny.Koren, mapaZmenenychParam, chyby))
      {
        // Non-queued parameters that were re-solved also count as work done.
        vysledek = true;
      }
      // Unique numbers are handled after all parameters, since their definitions are checked
      // against solved values.
      if (evriVanView.DostupnostDatabaseCisel)
      {
        // Error count taken before the check and update, so bUCJsouUrcena becomes true only when
        // neither adds an error.
        int iPocetChyb = chyby.PocetChyb();
        m_stromReseny.UnikatniCisla.KontrolaDefiniceUnikatnichCisel(chyby);
        if (m_stromReseny.CadView.bAktualizovatUnikatniCislaPriAktualizaci)
        {
          // Recomputed only when the view asks for unique numbers on every update.
          m_stromReseny.UnikatniCisla.AktualizovatUnikatniCisla(chyby);
          m_stromReseny.CadView.bUCJsouUrcena = (iPocetChyb == chyby.PocetChyb());
        }
        // Parameters tied to unique numbers are re-solved afterwards, with a null changed map, so
        // all of them are re-solved.
        m_stromReseny.VypocetParametru.AktualizovatParametryZavisleNaUC(chyby);
      }

      return vysledek;
    }

    /// <summary>
    /// Metoda, která vyřeší nově vzniklé parametry stromu - závisející
    /// na uživatelsky dodefinovaných parametrech na prvcích.
    /// </summary>
    private bool PrepocitatOstatniParametry(Uzel uzel, Dictionary<string, Parametr> mapaZmenenychParametru, Chyby chyby)
    {
      // Depth-first pass over parameters owned by CAD files, DXF files, attachments and schema
      // items, none of which are in the queue. Each is re-solved by PrepocitatOstatniParametr's
      // rules, and the result is true if any was.
      bool vysledek = false;
      // CAD files are processed without an availability check.
      foreach (CadSoubor cadSoubor in uzel.CADsoubory.PoleCadSouboru)
      {
        if (PrepocitatOstatniParametr(cadSoubor.PodminkaPlatnosti, mapaZmenenychParametru, chyby))
          vysledek = true;
        if (PrepocitatOstatniParametr(cadSoubor.ParamCestaVKnihovne, mapaZmenenychParametru, chyby))
          vysledek = true;
        if (PrepocitatOstatniParametr(cadSoubor.ParamCestaRidiciTabulka, mapaZmenenychParametru, chyby))
          vysledek = true;
        if (PrepocitatOstatniParametr(cadSoubor.ParamVyslednaCesta, mapaZmenenychParametru, chyby))
          vysledek = true;
        if (PrepocitatOstatniParametr(cadSoubor.SE_paramMeritkoVykres, mapaZmenenychParametru, chyby))
          vysledek = true;
        foreach (Parametr par in cadSoubor.Prirazeni.Values)
        {
          if (PrepocitatOstatniParametr(par, mapaZmenenychParametru, chyby))
            vysledek = true;
        }
        foreach (CadSouborSestavaDil dil in cadSoubor.SE_DefiniceDiluSestavy.Values)
        {
          if (PrepocitatOstatniParametr(dil.ParPozice, mapaZmenenychParametru, chyby))
            vysledek = true;
          if (PrepocitatOstatniParametr(dil.ParOdstranit, mapaZmenenychParametru, chyby))
            vysledek = true;
        }
      }
      // DXF files add the shift and rotation parameters to the CAD set.
      if (evriVanView.DostupnostDXFDokumenty)
      {
        foreach (CadSoubor dxfSoubor in uzel.DXFSoubory.PoleDXFSouboru)
        {
          if (PrepocitatOstatniParametr(dxfSoubor.PodminkaPlatnosti, mapaZmenenychParametru, chyby))
            vysledek = true;
          if (PrepocitatOstatniParametr(dxfSoubor.ParamCestaVKnihovne, mapaZmenenychParametru, chyby))
            vysledek = true;
          if (PrepocitatOstatniParametr(dxfSoubor.ParamCestaRidiciTabulka, mapaZmenenychParametru, chyby))
            vysledek = true;
          if (PrepocitatOstatniParametr(dxfSoubor.ParamVyslednaCesta, mapaZmenenychParametru, chyby))
            vysledek = true;
          if (PrepocitatOstatniParametr(dxfSoubor.ParametrPosunX, mapaZmenenychParametru, chyby))
            vysledek = true;
          if (PrepocitatOstatniParametr(dxfSoubor.ParametrPosunY, mapaZmenenychParametru, chyby))
            vysledek = true;
          if (PrepocitatOstatniParametr(dxfSoubor.ParametrRotace, mapaZmenenychParametru, chyby))
            vysledek = true;
          foreach (Parametr par in dxfSoubor.Prirazeni.Values)
          {
            if (PrepocitatOstatniParametr(par, mapaZmenenychParametru, chyby))
              vysledek = true;
          }
        }
      }
      if (evriVanView.DostupnostPriloh)
      {
        foreach (Priloha priloha in uzel.Prilohy.PolePriloh)
        {
          if (PrepocitatOstatniParametr(priloha.PodminkaPlatnosti, mapaZmenenychParametru, chyby))
            vysledek = true;
          if (PrepocitatOstatniParametr(priloha.ParamCestaVKnihovne, mapaZmenenychParametru, chyby))
            vysledek = true;
          if (PrepocitatOstatniParametr(priloha.ParamVyslednaCesta, mapaZmenenychParametru, chyby))
            vysledek = true;
          if (PrepocitatOstatniParametr(priloha.ParamKomentar, mapaZmenenychParametru, chyby))
            vysledek = true;
        }
      }
      // Schema items are processed only at the root call, because
      // PrepocitatOstatniParametrySchemata walks the whole subtree itself. Each node's schema
      // items are therefore solved once.
      if (evriVanView.DostupnostSchemata && uzel == m_stromReseny.Koren)
      {
        if (PrepocitatOstatniParametrySchemata(uzel, mapaZmenenychParametru, chyby))
          vysledek = true;
      }
      // Children are processed after the node's own items.
      foreach (Uzel dite in uzel.Nodes)
      {
        if (PrepocitatOstatniParametry(dite, mapaZmenenychParametru, chyby))
          vysledek = true;
      }
      return vysledek;
    }

    private bool PrepocitatOstatniParametrySchemata(Uzel uzel, Dictionary<string, Parametr> mapaZmenenychParametru, Chyby chyby)
    {
      // Re-solves entity conditions, point coordinates, extra entity parameters and region
      // parameters throughout the subtree. Returns true if any was re-solved.
      bool vysledek = false;
      foreach (Entita pe in uzel.SchemataGeometrieEntity.SeznamEntit)
      {
        // The local constant is always true, so any re-solve sets the result to true.
        const bool pozadavekNaVysledek = true;
        if (PrepocitatOstatniParametr(pe.PodminkaPlatnosti, mapaZmenenychParametru, chyby))
          vysledek = pozadavekNaVysledek;
        foreach (EntitaBod bod in pe.VratBodyProVypocet())
        {
          if (PrepocitatOstatniParametr(bod.X, mapaZmenenychParametru, chyby))
            vysledek = pozadavekNaVysledek;
          if (PrepocitatOstatniParametr(bod.Y, mapaZmenenychParametru, chyby))
            vysledek = pozadavekNaVysledek;
          if (PrepocitatOstatniParametr(bod.Delka, mapaZmenenychParametru, chyby))
            vysledek = pozadavekNaVysledek;
          if (PrepocitatOstatniParametr(bod.Uhel, mapaZmenenychParametru, chyby))
            vysledek = pozadavekNaVysledek;
        }
        foreach (Parametr par in pe.VratParametryProVypocet())
        {
          if(PrepocitatOstatniParametr(par, mapaZmenenychParametru, chyby))
              vysledek = pozadavekNaVysledek;
        }
      }
      // Regions are handled after all entities of the node.
      foreach (SchemataRegion pe in uzel.SchemataRegiony.SeznamRegionu)
      {
        const bool pozadavekNaVysledek = true;
        if (PrepocitatOstatniParametr(pe.ParBarva, mapaZmenenychParametru, chyby))
          vysledek = pozadavekNaVysledek;
        if (PrepocitatOstatniParametr(pe.ParNavratoveID, mapaZmenenychParametru, chyby))
          vysledek = pozadavekNaVysledek;
      }
      // Recursion covers every descendant from the root call in PrepocitatOstatniParametry or
      // NovyPrepocetFunkceKonst.
      foreach (Uzel dite in uzel.Nodes)
      {
        if (PrepocitatOstatniParametrySchemata(dite, mapaZmenenychParametru, chyby))
          vysledek = true;
      }
      return vysledek;
    }

    internal void AktualizovatParametryZavisleNaUC(Chyby chyby)
    {
      // Passing a null changed map makes PrepocitatOstatniParametr re-solve every parameter
      // visited: CAD and DXF result paths and their assignments across the tree.
      AktualizovatParametryZavisleNaUCUzel(m_stromReseny.Koren, chyby);
      // Root outputs are forced to unsolved first, then re-solved the same way.
      foreach (Parametr par in m_stromReseny.Koren.VystupniParametry.Parametry)
      {
        par.Nespocten = true;
        PrepocitatOstatniParametr(par, null, chyby);
      }
    }

    private void AktualizovatParametryZavisleNaUCUzel(Uzel uzel, Chyby chyby)
    {
      // Only the result path and the assignments of each CAD file are re-solved here.
      foreach (CadSoubor cadSoubor in uzel.CADsoubory.PoleCadSouboru)
      {
        PrepocitatOstatniParametr(cadSoubor.ParamVyslednaCesta, null, chyby);
        foreach (Parametr par in cadSoubor.Prirazeni.Values)
        {
          PrepocitatOstatniParametr(par, null, chyby);
        }
      }
      // DXF files get the same two kinds of parameters, and only when DXF documents are available.
      if (evriVanView.DostupnostDXFDokumenty)
      {
        foreach (CadSoubor dxfSoubor in uzel.DXFSoubory.PoleDXFSouboru)
        {
          PrepocitatOstatniParametr(dxfSoubor.ParamVyslednaCesta, null, chyby);
          foreach (Parametr par in dxfSoubor.Prirazeni.Values)
          {
            PrepocitatOstatniParametr(par, null, chyby);
          }
        }
      }
      foreach (Uzel dite in uzel.Nodes)
      {
        AktualizovatParametryZavisleNaUCUzel(dite, chyby);
      }
    }

    private bool PrepocitatOstatniParametr(Parametr par, Dictionary<string, Parametr> mapaZmenenychParametru, Chyby chyby)
    {
      // Decides whether one non-queued parameter must be re-solved, does it, and reports errors
      // with their location. Triggers: unsolved flags, a null changed map, a used name found in
      // the changed map, or the error or rotation-constant functions. Example: an empty map and no
      // flags leave the parameter unsolved and return false.
      bool vysledek = false;
      bool bProvedTenParam = false;
      
      //Jestliže par obsahuje chybu z dřívějšího parametru v paměti programu až do té doby, než se tento parametr přepočítá      
      if (par.NespoctenChyba || par.Nespocten)
        bProvedTenParam = true;
      //Jestliže měněný parametr je NULL (zde znamená, že struktura je editována, takže se všechny EĎ parametry
      //mapaZmenenychParametru nevstupnuju do této metody, takže se řeší všechny parametry ve výpočtový frontě
      else if (mapaZmenenychParametru == null) bProvedTenParam = true;
      //Pokud jsou do této procedury vstupujíci mapa paramatrů (Nazev parametru, reference na parametr)
      else if (mapaZmenenychParametru.Count > 0)
      {
        // One changed used name is enough, so the loop breaks at the first hit.
        foreach (string nazevParam in par.NazvyPouzitychParametru.Keys)
        {
          if (mapaZmenenychParametru.ContainsKey(nazevParam))
          {
            bProvedTenParam = true;
            break;
          }
        }
      }
      // These function flags force a re-solve even when nothing it uses changed.
      if (par.bObsahujeFunkciErr) bProvedTenParam = true;
      if (par.bObsahujeFunkciKonstRotace) bProvedTenParam = true;

      // The return value is simply whether this parameter was re-solved.
      if (bProvedTenParam)
        vysledek = true;

      if (bProvedTenParam)
      {
        // Uses the shared solver, whose error list is read right after.
        m_resitel.VyresParametr(par, m_stromReseny.CadView.bAktualizovatProjektPriZmeneVzorce);
        if (!m_resitel.Chyby.JePrazdny && !par.NelzeSpocitatChybaVPouzitemPar)
        {
          Uzel uzelMistoChyby = null;
          CadSoubor cadSouborMistoChyb = null;
          CadSoubor dxfSouborMistoChyb = null;
          string nazevCadSoubor = null;
          string nazevDilSestavy = null;
          Priloha priloha = null;
          Entita entita = null;
          SchemataRegion region = null;
          NajitVlastnikaParametru(par, ref uzelMistoChyby, ref cadSouborMistoChyb, ref dxfSouborMistoChyb, ref nazevCadSoubor, ref nazevDilSestavy, ref priloha, ref entita, ref region);

          // první řádek popisu bude vždy toto místo - nelze ho však načíst, protože řeší se vždy, jen pokud je chyba
          // za prvním prvkem ho umístni - zde je chyba, pokud konstruktor vrací hodnotu
          // za problém je ale zodpovědný ten předcházející
          Chyba chyba = new Chyba(RezimVystupu.eRezim1, "", MistoAplikace.eNic, TypChyby.eChyba);
          // Unlike the queue loop, DXF files, attachments, entities and regions keep the generic
          // Chyba and only set its MistoVzniku. Node and CAD owners get ChybaParametrUzel.
          if(uzelMistoChyby != null)
          {
            // The DXF owner is checked before the attachment owner here.
            if (dxfSouborMistoChyb != null)
            {
              chyba.MistoVzniku = new MistoUdalosti(MistoAplikace.eKonfDXF, uzelMistoChyby, dxfSouborMistoChyb, nazevCadSoubor, (string)null);
            }
            else if (priloha != null)
            {
              chyba.MistoVzniku = new MistoUdalosti(MistoAplikace.eKonfPrilohy, uzelMistoChyby, priloha);
            }
            else if (entita != null)
            {
              chyba.MistoVzniku = new MistoUdalosti(MistoAplikace.eKonfSchemataEntity, uzelMistoChyby, entita, par);
            }
            else if (region != null)
            {
              chyba.MistoVzniku = new MistoUdalosti(MistoAplikace.eKonfSchemataRegiony, uzelMistoChyby, region, par);
            }
            else if (cadSouborMistoChyb == null)
            {
              chyba = new ChybaParametrUzel(RezimVystupu.eRezim1, "", TypChyby.eChyba,
                par, uzelMistoChyby);
            }
            else if (nazevCadSoubor != null)
            {
              chyba = new ChybaParametrUzel(RezimVystupu.eRezim1, "", TypChyby.eChyba,
                uzelMistoChyby, cadSouborMistoChyb, nazevCadSoubor, (string)null);
            }
            else if (nazevDilSestavy != null)
            {
              chyba = new ChybaParametrUzel(RezimVystupu.eRezim1, "", TypChyby.eChyba,
                uzelMistoChyby, cadSouborMistoChyb, (string)null, nazevDilSestavy);
            }
            else
            {
              chyba = new ChybaParametrUzel(RezimVystupu.eRezim1, "", TypChyby.eChyba,
                uzelMistoChyby, cadSouborMistoChyb);
            }
          }
          // With no owner found, the errors go out under the generic header.
          m_resitel.Chyby.ExportovatChyby(chyby, chyba);
        }
      }
      return vysledek;
    }

    private bool ExistujiParametryProVypocetParam(Parametr pocitanyPar,
      Dictionary<string, Parametr> mapaPouzitelnychParametru, ChybyBlok blokChyb)
    {
      // Checks each used name of the formula against the given map and reports every missing one,
      // not just the first. Example: a formula using a and b with only a visible gives one error,
      // for b, and false.
      bool vyskytlaChyba = false;
      foreach (string nazevPouzityPar in pocitanyPar.NazvyPouzitychParametru.Keys)
      {
        if (!mapaPouzitelnychParametru.ContainsKey(nazevPouzityPar))
        {
          // Marks the parameter so a later recalculation treats it as unsolved and re-solves it.
          pocitanyPar.NespoctenChyba = true;
          blokChyb.ZapisChybu("Parametr '" + nazevPouzityPar + "' není dostupný"
            + " nebo se jedná o neznámý symbol ve vzorci '" + pocitanyPar.Vzorec + "'.", TypChyby.eChyba);
          vyskytlaChyba = true;
        }
      }
      // True when every used name was found.
      return !vyskytlaChyba;
    }

    #endregion

    #region MAZANI A UPRAVY PARAMETRU

    public bool OveritMoznostSmazaniUzlu(Uzel uzelMazany, bool bVcetnePotomku)
    {
      // The root can never be deleted.
      if (uzelMazany.TypUzlu == TypUzlu.eKorenovySoubor) return false;
      // Maps each name defined in the part being deleted to the number of uses of that name coming
      // from the same part.
      Dictionary<string, int> mapaMazanychParametruSPoctemRef = new Dictionary<string, int>();

      // Node parameters are collected before file and attachment parameters, as in the queue. A
      // name is entered before the formulas that use it are counted; uses counted before a name is
      // entered are lost.
      PridatParametryMazanehoUzluDoMapy(uzelMazany, bVcetnePotomku, ref mapaMazanychParametruSPoctemRef);
      PridatCadParametryMazanehoUzluDoMapy(uzelMazany, bVcetnePotomku, ref mapaMazanychParametruSPoctemRef);
      PridatDXFParametryMazanehoUzluDoMapy(uzelMazany, bVcetnePotomku, ref mapaMazanychParametruSPoctemRef);
      PridatPrilohyMazanehoUzluDoMapy(uzelMazany, bVcetnePotomku, ref mapaMazanychParametruSPoctemRef);

      //Porovnání získané tabulky s referencemi ve stromě, kde se maže
      foreach (string nazev in mapaMazanychParametruSPoctemRef.Keys)
      {
        // Deletion is allowed only when every deleted name's registered count equals its uses from
        // inside the deleted part, so nothing outside uses it. Example: x used twice inside and
        // once elsewhere gives 2 against 3, so false. The whole-tree map must be current for this
        // to hold.
        if (mapaMazanychParametruSPoctemRef[nazev] != m_mapaPouzitelnychParametru[nazev].PocetReferenci)
        {
          return false;
        }
      }
      return true;
    }

    private void PridatParametryMazanehoUzluDoMapy(Uzel uzelMazany, bool bVcetnePotomku, ref Dictionary<string, int> mapaMazanychParametruSPoctemRef)
    {
      // The root has no deletable condition, so only other nodes enter theirs.
      if (uzelMazany.TypUzlu != TypUzlu.eKorenovySoubor)
      {
        ZaznamenatParametrAPoctyRefNaVybrane(uzelMazany.PodminkaPlatnosti, ref mapaMazanychParametruSPoctemRef);
      }

      // konstanty a vstupni parametry nemohou jit mazat, uplatni se zde WillReturn na false
      foreach (Parametr param in uzelMazany.Parametry.Parametry)
      {
        // Own parameters of the node are entered in queue order.
        ZaznamenatParametrAPoctyRefNaVybrane(param, ref mapaMazanychParametruSPoctemRef);
      }
      if (bVcetnePotomku)
      {
        foreach (Uzel potomek in uzelMazany.Nodes)
        {
          PridatParametryMazanehoUzluDoMapy(potomek, bVcetnePotomku, ref mapaMazanychParametruSPoctemRef);
        }
      }
      // For a link node, its return parameters are entered, and each bound input assignment adds
      // one use of its parameter. This matches the one count AnalyzovatPouzitiOstatnichParametru
      // added when binding it.
      if (uzelMazany.TypUzlu == TypUzlu.ePropojeni)
      {
        foreach (Parametr param in uzelMazany.NavratoveParametry.Parametry)
        {
          ZaznamenatParametrAPoctyRefNaVybrane(param, ref mapaMazanychParametruSPoctemRef);
        }
        foreach (Prirazeni prir in uzelMazany.MapaPrirazeniDoVstupnichParam.Values)
        {
          // Only assignments bound to usable parameters already entered in the map are counted.
          if (prir.Parametr != null && prir.Parametr.JePouzitelny() && mapaMazanychParametruSPoctemRef.ContainsKey(prir.Parametr.Nazev))
            mapaMazanychParametruSPoctemRef[prir.Parametr.Nazev]++;
        }
      }
      if (evriVanView.DostupnostDatabaseCisel)
      {
        if (uzelMazany.TypUzlu == TypUzlu.eSestava || uzelMazany.TypUzlu == TypUzlu.eDil)
        {
          ZaznamenatParametrAPoctyRefNaVybrane(uzelMazany.UC_VlastnostPozice, ref mapaMazanychParametruSPoctemRef);
          ZaznamenatParametrAPoctyRefNaVybrane(uzelMazany.UC_VlastnostMnozstvi, ref mapaMazanychParametruSPoctemRef);
          ZaznamenatParametrAPoctyRefNaVybrane(uzelMazany.UC_VlastnostMnozstviMernaJedn, ref mapaMazanychParametruSPoctemRef);
        }
      }
      foreach (Parametr param in uzelMazany.Vlastnosti.Parametry)
      {
        ZaznamenatParametrAPoctyRefNaVybrane(param, ref mapaMazanychParametruSPoctemRef);
      }
      // Only the tables' validity conditions are entered.
      if (evriVanView.DostupnostTabulky)
      {
        foreach (object skupTabu in uzelMazany.Tabulky.Skupiny)
        {
          foreach (TabulkaVeSkupine tabulka in ((SkupinaTabulek)skupTabu).Tabulky)
          {
            // Column-header parameters are not counted, since only the output table holds them.
            ZaznamenatParametrAPoctyRefNaVybrane(tabulka.PodminkaPlatnosti, ref mapaMazanychParametruSPoctemRef);
            //Parametry v záhlaví sloupců se přidávají jen do výstupní tabulky, ostatní tabulky mohou být odmazány
          }
        }
      }
      if (evriVanView.DostupnostDatabaseCisel)
      {
        if (uzelMazany.TypUzlu == TypUzlu.eSestava || uzelMazany.TypUzlu == TypUzlu.eDil)
        {
          ZaznamenatParametrAPoctyRefNaVybrane(uzelMazany.UC_VlastnostCisloModel, ref mapaMazanychParametruSPoctemRef);
          ZaznamenatParametrAPoctyRefNaVybrane(uzelMazany.UC_VlastnostCisloVykres, ref mapaMazanychParametruSPoctemRef);
        }
      }
    }

    private void PridatCadParametryMazanehoUzluDoMapy(Uzel uzelMazany, bool bVcetnePotomku, ref Dictionary<string, int> mapaMazanychParametruSPoctemRef)
    {
      // Every field and assignment of every CAD file in the node, and in its descendants when
      // requested.
      foreach (CadSoubor cadSoubor in uzelMazany.CADsoubory.PoleCadSouboru)
      {
        ZaznamenatParametrAPoctyRefNaVybrane(cadSoubor.PodminkaPlatnosti, ref mapaMazanychParametruSPoctemRef);
        ZaznamenatParametrAPoctyRefNaVybrane(cadSoubor.ParamCestaVKnihovne, ref mapaMazanychParametruSPoctemRef);
        ZaznamenatParametrAPoctyRefNaVybrane(cadSoubor.ParamVyslednaCesta, ref mapaMazanychParametruSPoctemRef);
        ZaznamenatParametrAPoctyRefNaVybrane(cadSoubor.ParamCestaRidiciTabulka, ref mapaMazanychParametruSPoctemRef);
        ZaznamenatParametrAPoctyRefNaVybrane(cadSoubor.SE_paramMeritkoVykres, ref mapaMazanychParametruSPoctemRef);
        foreach (Parametr parametr in cadSoubor.Prirazeni.Values)
        {
          ZaznamenatParametrAPoctyRefNaVybrane(parametr, ref mapaMazanychParametruSPoctemRef);
        }
        foreach (CadSouborSestavaDil dil in cadSoubor.SE_DefiniceDiluSestavy.Values)
        {
          ZaznamenatParametrAPoctyRefNaVybrane(dil.ParPozice, ref mapaMazanychParametruSPoctemRef);
          ZaznamenatParametrAPoctyRefNaVybrane(dil.ParOdstranit, ref mapaMazanychParametruSPoctemRef);
        }
      }
      if (bVcetnePotomku)
      {
        foreach (Uzel potomek in uzelMazany.Nodes)
        {
          PridatCadParametryMazanehoUzluDoMapy(potomek, bVcetnePotomku, ref mapaMazanychParametruSPoctemRef);
        }
      }
    }

    private void PridatDXFParametryMazanehoUzluDoMapy(Uzel uzelMazany, bool bVcetnePotomku, ref Dictionary<string, int> mapaMazanychParametruSPoctemRef)
    {
      // Same set for DXF files, plus their shift and rotation parameters.
      foreach (CadSoubor dxfSoubor in uzelMazany.DXFSoubory.PoleDXFSouboru)
      {
        ZaznamenatParametrAPoctyRefNaVybrane(dxfSoubor.PodminkaPlatnosti, ref mapaMazanychParametruSPoctemRef);
        ZaznamenatParametrAPoctyRefNaVybrane(dxfSoubor.ParamCestaVKnihovne, ref mapaMazanychParametruSPoctemRef);
        ZaznamenatParametrAPoctyRefNaVybrane(dxfSoubor.ParamVyslednaCesta, ref mapaMazanychParametruSPoctemRef);
        ZaznamenatParametrAPoctyRefNaVybrane(dxfSoubor.ParamCestaRidiciTabulka, ref mapaMazanychParametruSPoctemRef);
        ZaznamenatParametrAPoctyRefNaVybrane(dxfSoubor.SE_paramMeritkoVykres, ref mapaMazanychParametruSPoctemRef);
        ZaznamenatParametrAPoctyRefNaVybrane(dxfSoubor.ParametrPosunX, ref mapaMazanychParametruSPoctemRef);
        ZaznamenatParametrAPoctyRefNaVybrane(dxfSoubor.ParametrPosunY, ref mapaMazanychParametruSPoctemRef);
        ZaznamenatParametrAPoctyRefNaVybrane(dxfSoubor.ParametrRotace, ref mapaMazanychParametruSPoctemRef);
        foreach (Parametr parametr in dxfSoubor.Prirazeni.Values)
        {
          ZaznamenatParametrAPoctyRefNaVybrane(parametr, ref mapaMazanychParametruSPoctemRef);
        }
        foreach (CadSouborSestavaDil dil in dxfSoubor.SE_DefiniceDiluSestavy.Values)
        {
          ZaznamenatParametrAPoctyRefNaVybrane(dil.ParPozice, ref mapaMazanychParametruSPoctemRef);
          ZaznamenatParametrAPoctyRefNaVybrane(dil.ParOdstranit, ref mapaMazanychParametruSPoctemRef);
        }
      }
      if (bVcetnePotomku)
      {
        foreach (Uzel potomek in uzelMazany.Nodes)
        {
          PridatDXFParametryMazanehoUzluDoMapy(potomek, bVcetnePotomku, ref mapaMazanychParametruSPoctemRef);
        }
      }
    }

    private void PridatPrilohyMazanehoUzluDoMapy(Uzel uzelMazany, bool bVcetnePotomku, ref Dictionary<string, int> mapaMazanychParametruSPoctemRef)
    {
      // The four attachment parameters of the node, and of its descendants when requested.
      foreach (Priloha priloha in uzelMazany.Prilohy.PolePriloh)
      {
        ZaznamenatParametrAPoctyRefNaVybrane(priloha.PodminkaPlatnosti, ref mapaMazanychParametruSPoctemRef);
        ZaznamenatParametrAPoctyRefNaVybrane(priloha.ParamCestaVKnihovne, ref mapaMazanychParametruSPoctemRef);
        ZaznamenatParametrAPoctyRefNaVybrane(priloha.ParamVyslednaCesta, ref mapaMazanychParametruSPoctemRef);
        ZaznamenatParametrAPoctyRefNaVybrane(priloha.ParamKomentar, ref mapaMazanychParametruSPoctemRef);
      }
      if (bVcetnePotomku)
      {
        foreach (Uzel potomek in uzelMazany.Nodes)
        {
          PridatPrilohyMazanehoUzluDoMapy(potomek, bVcetnePotomku, ref mapaMazanychParametruSPoctemRef);
        }
      }
    }

    private void ZaznamenatParametrAPoctyRefNaVybrane(Parametr parametr,
      ref Dictionary<string, int> mapaReferenci)
    {
      //Přidání parametru rušeného (pokud je použitelný) do mapy rušených parametrů (pokud je tam už obsažen, seknutí v inicializaci)
      if (parametr.JePouzitelny() && !mapaReferenci.ContainsKey(parametr.Nazev))
        mapaReferenci.Add(parametr.Nazev, 0);
      //Nastavení z parametrů odkazovaných parametrem pro mazaní 
      foreach (string nazevOdkazovaneho in parametr.NazvyPouzitychParametru.Keys)
      {
        // Only names already entered are counted, so a use of something outside the deleted part
        // is ignored.
        if (mapaReferenci.ContainsKey(nazevOdkazovaneho))
        {
          // Adds the number of occurrences, not one per formula. A formula naming x twice adds 2.
          mapaReferenci[nazevOdkazovaneho] += parametr.NazvyPouzitychParametru[nazevOdkazovaneho];
        }
      }
    }

      /// <summary>
      /// Metoda provozovaná v metodě SmazatUzlyVybranyUzelMsTree, pokud jsou z dané struktury
      /// mazány uzly (nebo jeden uzel)
      /// POZNÁMKA: Parametry jsou pouze vymazány z databáze, nejsou dosud uvolněny
      /// (čímž dojde k násobení smazaných parametrů s aktuálně platnými => je to ovšem zanedbatelné)
      /// </summary>
      /// <param name="uzelMazany">uzel, kde se bude zjišťovat, které parametry budou zrušeny a které ne</param>
      internal void VymazatParametryUzlu(Uzel uzelMazany, bool bVcetnePodrizenych)
      {
        // parametry propojovacího uzlu se odstraní přímo z FilteredTree, pokud není propojen, jsou rovnou odstraněny
        // pokud je propojen, jsou pouze nastaveny na neaktualizované, 
        // vlastní vymazání se provede po stisku tlačítka OK 
        if (uzelMazany.TypUzlu == TypUzlu.ePropojeni)
        {
          // The placeholder is located before the node's condition is removed from the queue
          // further down, because its slot is computed from the condition's index plus the
          // parameter count plus one.
          int iPosledniParamUzlu = m_frontaVyresenychParametru.IndexOf(uzelMazany.PodminkaPlatnosti);
          // Removes the subtree placeholder directly from the queue.
          m_frontaVyresenychParametru.RemoveAt(iPosledniParamUzlu + uzelMazany.Parametry.Parametry.Count + 1);
          // Return parameters are unregistered, and the counts of the names they use are lowered.
          foreach (Parametr par in uzelMazany.NavratoveParametry.Parametry)
          {
            VymazatZaznamExistenceParametru(par);
          }
          // Each bound input assignment gives back the use it added when it was bound.
          foreach (Prirazeni priraz in uzelMazany.MapaPrirazeniDoVstupnichParam.Values)
          {
            if (priraz.Parametr != null)
              priraz.Parametr.PocetReferenci--;
          }
        }

        // Removing a parameter also lowers the counts of the names it used and takes it out of
        // both map and queue.
        if (uzelMazany.TypUzlu != TypUzlu.eKorenovySoubor)
        {
          // The root has no validity condition to remove.
          VymazatZaznamExistenceParametru(uzelMazany.PodminkaPlatnosti);
        }

        // vlastni mazani parametru tohoto uzlu
        if (evriVanView.DostupnostDXFDokumenty)
        {
          if (uzelMazany.TypUzlu == TypUzlu.eSestava || uzelMazany.TypUzlu == TypUzlu.eDil || uzelMazany.TypUzlu == TypUzlu.eKorenovySoubor)
          {
            VymazatZaznamExistenceParametru(uzelMazany.DXFDokumentFormat);
            if (evriVanView.DostupnostSchemata)
            {
              VymazatZaznamExistenceParametru(uzelMazany.ObalkaX1);
              VymazatZaznamExistenceParametru(uzelMazany.ObalkaY1);
              VymazatZaznamExistenceParametru(uzelMazany.ObalkaX2);
              VymazatZaznamExistenceParametru(uzelMazany.ObalkaY2);
            }
          }
        }
        // Own parameters are removed before the children, mirroring the queue.
        foreach (Parametr param in uzelMazany.Parametry.Parametry)
        {
          VymazatZaznamExistenceParametru(param);
        }

        // případné mazání parametrů v podřízených prvcích
        if (bVcetnePodrizenych)
        {
          // Descendants are removed only when requested, recursively with the same rules.
          foreach (Uzel dite in uzelMazany.Nodes)
          {
            VymazatParametryUzlu(dite, bVcetnePodrizenych);
          }
        }

        // Database properties of assemblies and parts, then user properties, then the special
        // number properties.
        if (evriVanView.DostupnostDatabaseCisel)
        {
          if (uzelMazany.TypUzlu == TypUzlu.eSestava || uzelMazany.TypUzlu == TypUzlu.eDil)
          {
            VymazatZaznamExistenceParametru(uzelMazany.UC_VlastnostPozice);
            VymazatZaznamExistenceParametru(uzelMazany.UC_VlastnostMnozstvi);
            VymazatZaznamExistenceParametru(uzelMazany.UC_VlastnostMnozstviMernaJedn);
          }
        }
        foreach (Parametr par in uzelMazany.Vlastnosti.Parametry)
        {
          VymazatZaznamExistenceParametru(par);
        }
        if (evriVanView.DostupnostDatabaseCisel)
        {
          if (uzelMazany.TypUzlu == TypUzlu.eSestava || uzelMazany.TypUzlu == TypUzlu.eDil)
          {
            VymazatZaznamExistenceParametru(uzelMazany.UC_VlastnostCisloVykres);
            VymazatZaznamExistenceParametru(uzelMazany.UC_VlastnostCisloModel);
          }
        }
        // CAD file parameters are not queued, so removing them mainly lowers the counts of the
        // names they used.
        foreach (CadSoubor cadSoubor in uzelMazany.CADsoubory.PoleCadSouboru)
        {
          VymazatZaznamExistenceParametru(cadSoubor.PodminkaPlatnosti);
          VymazatZaznamExistenceParametru(cadSoubor.ParamVyslednaCesta);
          VymazatZaznamExistenceParametru(cadSoubor.ParamCestaVKnihovne);
          VymazatZaznamExistenceParametru(cadSoubor.ParamCestaRidiciTabulka);
          VymazatZaznamExistenceParametru(cadSoubor.SE_paramMeritkoVykres);
          foreach (Parametr par in cadSoubor.Prirazeni.Values)
          {
            VymazatZaznamExistenceParametru(par);
          }
          foreach (CadSouborSestavaDil dil in cadSoubor.SE_DefiniceDiluSestavy.Values)
          {
            VymazatZaznamExistenceParametru(dil.ParPozice);
            VymazatZaznamExistenceParametru(dil.ParOdstranit);
          }
        }
        // DXF files repeat the CAD set plus shift and rotation.
        if (evriVanView.DostupnostDXFDokumenty)
        {
          foreach (CadSoubor dxfSoubor in uzelMazany.DXFSoubory.PoleDXFSouboru)
          {
            VymazatZaznamExistenceParametru(dxfSoubor.PodminkaPlatnosti);
            VymazatZaznamExistenceParametru(dxfSoubor.ParamVyslednaCesta);
            VymazatZaznamExistenceParametru(dxfSoubor.ParamCestaVKnihovne);
            VymazatZaznamExistenceParametru(dxfSoubor.ParamCestaRidiciTabulka);
            VymazatZaznamExistenceParametru(dxfSoubor.SE_paramMeritkoVykres);
            VymazatZaznamExistenceParametru(dxfSoubor.ParametrPosunX);
            VymazatZaznamExistenceParametru(dxfSoubor.ParametrPosunY);
            VymazatZaznamExistenceParametru(dxfSoubor.ParametrRotace);
            foreach (Parametr par in dxfSoubor.Prirazeni.Values)
            {
              VymazatZaznamExistenceParametru(par);
            }
            foreach (CadSouborSestavaDil dil in dxfSoubor.SE_DefiniceDiluSestavy.Values)
            {
              VymazatZaznamExistenceParametru(dil.ParPozice);
              VymazatZaznamExistenceParametru(dil.ParOdstranit);
            }
          }
        }
        // Schema entity points and extra parameters, then region parameters.
        if (evriVanView.DostupnostSchemata)
        {
          foreach (Entita pe in uzelMazany.SchemataGeometrieEntity.SeznamEntit)
          {
            VymazatZaznamExistenceParametru(pe.PodminkaPlatnosti);
            foreach (EntitaBod bod in pe.VratBodyProVypocet())
            {
              VymazatZaznamExistenceParametru(bod.X);
              VymazatZaznamExistenceParametru(bod.Y);
              VymazatZaznamExistenceParametru(bod.Uhel);
              VymazatZaznamExistenceParametru(bod.Delka);
            }
            foreach (Parametr par in pe.VratParametryProVypocet())
            {
              VymazatZaznamExistenceParametru(par);
            }
          }
          foreach (SchemataRegion pe in uzelMazany.SchemataRegiony.SeznamRegionu)
          {
            VymazatZaznamExistenceParametru(pe.ParBarva);
            VymazatZaznamExistenceParametru(pe.ParNavratoveID);
          }
        }
        // Attachment parameters, the last group removed for the node.
        if (evriVanView.DostupnostPriloh)
        {
          foreach (Priloha priloha in uzelMazany.Prilohy.PolePriloh)
          {
            VymazatZaznamExistenceParametru(priloha.PodminkaPlatnosti);
            VymazatZaznamExistenceParametru(priloha.ParamVyslednaCesta);
            VymazatZaznamExistenceParametru(priloha.ParamCestaVKnihovne);
            VymazatZaznamExistenceParametru(priloha.ParamKomentar);
          }
        }
      }

    /// <summary>
    /// The first registration of a name wins; a later usable parameter with the same name is not
    /// added. Uses are added only to names already in the map, so registration order decides what
    /// counts. Example: a registered with count 0 and x using a twice raises a to 2. Return
    /// parameters add no uses.
    /// </summary>
    internal void ZaznamenatExistenciParametru(Parametr param)
    {
      //Přidání parametru definovaného (pokud je použitelný) do mapy závislostí (pokud je tam už obsažen, seknutí v inicializaci)
      if (param.JePouzitelny() && !m_mapaPouzitelnychParametru.ContainsKey(param.Nazev))
        m_mapaPouzitelnychParametru.Add(param.Nazev, param);
      //Připočtení z parametrů odkazovaných prvkem
      if(param.TypParam != TypParametru.eNavratovyParametr)
      foreach (string nazevOdkazovaneho in param.NazvyPouzitychParametru.Keys)
      {
        // Names not yet registered, including built-ins or names defined later in the queue, are
        // skipped without error.
        if (m_mapaPouzitelnychParametru.ContainsKey(nazevOdkazovaneho))
        {
          // Adds the occurrence count, so one formula can add more than one use.
          m_mapaPouzitelnychParametru[nazevOdkazovaneho].PocetReferenci +=
            param.NazvyPouzitychParametru[nazevOdkazovaneho];
        }
      }
    }

    internal void VymazatZaznamExistenceParametru(Parametr param)
    {
      // Lowers the counts first, while the parameter's used names still describe the uses that
      // were added.
      VymazatReferenceParametru(param);
      //Vymazání z Exploreru, editované v daném bodu
      if (param.JePouzitelny() && m_mapaPouzitelnychParametru.ContainsKey(param.Nazev))
        m_mapaPouzitelnychParametru.Remove(param.Nazev);
      //Vymazání z fronty řešení, pokud lze nalézt
      if(m_frontaVyresenychParametru.Contains(param))
        m_frontaVyresenychParametru.Remove(param);
    }

    /// <summary>
    /// Metoda provede odstranění vyhledávací mapy (hashtable) ze všech referencí prvků své skupiny (objektu pole Prvky)
    /// Metoda je redundantní pro metodu VymazatZaznamExistenceParametru a implicitně pro metodu VymazatVsechnyParametry
    /// </summary>
    internal void VymazatReferenceParametru(Parametr param)
    {
      // Lowers the counts of every name the parameter uses, including those of a table group's
      // conditions or a graph's object parameters. Nothing is removed from the map or the queue,
      // so AktualizatVzorecParametruBezPrepoctu can call it before a formula changes.
      if (param is ParametrReseniSkupinyTab)
      {
        foreach (TabulkaVeSkupine tab in ((ParametrReseniSkupinyTab)param).SkupinaTabulek.Tabulky)
        {
          VymazatReferenceParametru(tab.PodminkaPlatnosti);
        }
      }
      else if (param is ParametrReseniGrafu)
      {
        foreach (Parametr par in ((ParametrReseniGrafu)param).Graf.VratParametryVsechObjektu())
        {
          VymazatReferenceParametru(par);
        }
      }
      // Names no longer registered are skipped, so removals in any order do not throw here.
      foreach (string nazevOdkazPolePrvky in param.NazvyPouzitychParametru.Keys)
      {
        if (m_mapaPouzitelnychParametru.ContainsKey(nazevOdkazPolePrvky))
        {
          m_mapaPouzitelnychParametru[nazevOdkazPolePrvky].PocetReferenci -=
            param.NazvyPouzitychParametru[nazevOdkazPolePrvky];
        }
      }
    }

    /// <summary>
    /// Returns the given name if free, otherwise the name with "_" and the first free number
    /// appended. Example: "Delka" taken gives "Delka_1", and if that is also taken "Delka_2". Only
    /// the whole-tree map is consulted, so output names are not checked.
    /// </summary>
    public string VratNepouzityNazev(string defaultniID)
    {
      string defID = defaultniID;
      string nepouzitelneId = defID;
      // Numbering starts at 1 and the underscore is added only once, before the first numbered
      // try.
      int i = 1;
      while (m_mapaPouzitelnychParametru.ContainsKey(nepouzitelneId))
      {
        if (i == 1) defID += "_";
        nepouzitelneId = defID + i++;
      }
      return nepouzitelneId;
    }

    #endregion

    #region POMOCNE METODY

    /// <summary>
    /// Vrací mapu všech známých parametrů, které mohou být použity ve zprávách.
    /// POZOR: není to totéž jako nashromáždění všech parametrů ze ZvoleneStromy!
    ///        v ZvoleneStromy je mapa parametrů připojené struktury, která je dosažitelná
    ///        z nějakého konkrétního místa - ta ve VypocetParametruStromu je mapa všech 
    ///        použitelných parametrů pro statistické účely.
    /// </summary>
    public Dictionary<string, Parametr> MapaVsechPouzitelnychParametruVeStromu
    {
      get
      {
        // Returns the live map itself, so callers see later changes and could alter it.
        return m_mapaPouzitelnychParametru;
      }
    }

    /// <summary>
    /// Vrací vzorec s korektním zápisem konstanty - pokud se jedná o konstantu
    /// (týká se to name = Par(")
    /// </summary>
    /// <param name="vzorec"></param>
    /// <param name="bJeKonstanta"></param>
    /// <returns></returns>
    public string UpravitVzorecPodleNastaveniKonstanty(string vzorec, bool bJeKonstanta)
    {
      // Only constants are passed to the solver's string validation; other formulas come back
      // unchanged.
      return bJeKonstanta ? m_resitel.ValidovatRetezecKonstanty(vzorec) : vzorec;
    }

    internal bool NajitVlastnikaParametru(Parametr param, ref Uzel uzelVlastnik, ref CadSoubor cadSouborVlastnik, ref CadSoubor dxfSouborVlastnik, ref string promSouboru,
      ref string nazevDiluSestavy, ref Priloha priloha, ref Entita entita, ref SchemataRegion region)
    {
      // Root inputs and outputs are matched by type and membership first. All others are searched
      // for in the tree. The ref arguments are written only for what is found, so callers must
      // start them as null and read the filled ones. Returns false, leaving them untouched, when
      // no owner exists.
      if (param.TypParam == TypParametru.eVstupniParamKonstanta && m_stromReseny.Koren.VstupParamKonstanty.Parametry.Contains(param))
      {
        uzelVlastnik = m_stromReseny.Koren;
        return true;
      }
      if (param.TypParam == TypParametru.eVstupniParamVerejny && m_stromReseny.Koren.VstupParamVerejne.Parametry.Contains(param))
      {
        uzelVlastnik = m_stromReseny.Koren;
        return true;
      }
      if (param.TypParam == TypParametru.eVystupniParametr && m_stromReseny.Koren.VystupniParametry.Parametry.Contains(param))  // NedostupnyUzel ma .Count = 0, takze mozny problem
      {
        uzelVlastnik = m_stromReseny.Koren;
        return true;
      }
      // Falls back to a tree search from the root.
      return NajitVlastnikaParametruVUzlu(param, m_stromReseny.Koren, ref uzelVlastnik, ref cadSouborVlastnik, 
        ref dxfSouborVlastnik, ref promSouboru, ref nazevDiluSestavy, ref priloha, ref entita, ref region);
    }

    internal bool NajitVlastnikaParametruVUzlu(Parametr param, Uzel uzel, ref Uzel uzelVlastnik, ref CadSoubor cadSouborVlastnik, 
      ref CadSoubor dxfSouborVlastnik, ref string promSouboru, ref string nazevDiluSestavy, ref Priloha priloha, ref Entita entita, ref SchemataRegion region)
    {
      // Within one node, the order is: condition, parameters or user properties, database
      // properties, return parameters, CAD files, DXF files, attachments, schema entities,
      // regions, then children. The first match wins.
      if (param.TypParam == TypParametru.ePodminkaPlatnosti && uzel.PodminkaPlatnosti == param)
      {
        uzelVlastnik = uzel;
        return true;
      }
      // Membership is checked only in the list matching the parameter's type, so a parameter with
      // an unexpected type is not found there.
      if ((param.TypParam == TypParametru.eParametr && uzel.Parametry.Parametry.Contains(param))
       || (param.TypParam == TypParametru.eVlastnost && uzel.Vlastnosti.Parametry.Contains(param)))
      {
        uzelVlastnik = uzel;
        return true;
      }
      // Database properties are matched by identity regardless of their TypParam.
      if (evriVanView.DostupnostDatabaseCisel)
      {
        if (param == uzel.UC_VlastnostPozice
        || param == uzel.UC_VlastnostMnozstvi
        || param == uzel.UC_VlastnostMnozstviMernaJedn
        || param == uzel.UC_VlastnostCisloModel
        || param == uzel.UC_VlastnostCisloVykres)
        {
          uzelVlastnik = uzel;
          return true;
        }
      }
      // test na existenci navratového parametru, hleda se pouze tam, kde si je tím už 
      // jistý (Aktuální MSTree určen pro editaci neobsahuje)
      // navratové parametry pouze v uzlu, nikde jinde se totiž nemohou vyskytnout
      if (uzel.TypUzlu == TypUzlu.ePropojeni && param.TypParam == TypParametru.eNavratovyParametr)
      {
        // Return parameters are searched for only on link nodes.
        if (uzel.NavratoveParametry.Parametry.Contains(param))
        {
          uzelVlastnik = uzel;
          return true;
        }
      }
      // CAD files are searched only when CAD is available.
      if (evriVanView.DostupnostCAD)
      {
        // The file, plus the assignment key or the part name, is reported so error locations can
        // name the exact field.
        foreach (CadSoubor cadSoubor in uzel.CADsoubory.PoleCadSouboru)
        {
          if (cadSoubor.PodminkaPlatnosti == param
          || cadSoubor.ParamCestaRidiciTabulka == param
          || cadSoubor.ParamCestaVKnihovne == param
          || cadSoubor.ParamVyslednaCesta == param
          || cadSoubor.SE_paramMeritkoVykres == param)
          {
            uzelVlastnik = uzel;
            cadSouborVlastnik = cadSoubor;
            return true;
          }
          // An assignment owner also reports the assignment's key through promSouboru.
          foreach (string nazevParSouboru in cadSoubor.Prirazeni.Keys)
          {
            if (cadSoubor.Prirazeni[nazevParSouboru] == param)
            {
              uzelVlastnik = uzel;
              cadSouborVlastnik = cadSoubor;
              promSouboru = nazevParSouboru;
              return true;
            }
          }
          // An assembly-part owner reports the part's key through nazevDiluSestavy.
          foreach (string nazevDiluSestavyKolekce in cadSoubor.SE_DefiniceDiluSestavy.Keys)
          {
            CadSouborSestavaDil dilSestavy = cadSoubor.SE_DefiniceDiluSestavy[nazevDiluSestavyKolekce];
            if (dilSestavy.ParPozice == param)
            {
              uzelVlastnik = uzel;
              cadSouborVlastnik = cadSoubor;
              nazevDiluSestavy = nazevDiluSestavyKolekce;
              return true;
            }
            if (dilSestavy.ParOdstranit == param)
            {
              uzelVlastnik = uzel;
              cadSouborVlastnik = cadSoubor;
              nazevDiluSestavy = nazevDiluSestavyKolekce;
              return true;
            }
          }
        }
      }
      // DXF files report through dxfSouborVlastnik, not cadSouborVlastnik, which lets callers tell
      // the two apart.
      if (evriVanView.DostupnostDXFDokumenty)
      {
        foreach (CadSoubor dxfSoubor in uzel.DXFSoubory.PoleDXFSouboru)
        {
          if (dxfSoubor.PodminkaPlatnosti == param
          || dxfSoubor.ParamCestaRidiciTabulka == param
          || dxfSoubor.ParamCestaVKnihovne == param
          || dxfSoubor.ParamVyslednaCesta == param
          || dxfSoubor.SE_paramMeritkoVykres == param
          || dxfSoubor.ParametrPosunX == param
          || dxfSoubor.ParametrPosunY == param
          || dxfSoubor.ParametrRotace == param)
          {
            uzelVlastnik = uzel;
            dxfSouborVlastnik = dxfSoubor;
            return true;
          }
          foreach (string nazevParSouboru in dxfSoubor.Prirazeni.Keys)
          {
            if (dxfSoubor.Prirazeni[nazevParSouboru] == param)
            {
              uzelVlastnik = uzel;
              dxfSouborVlastnik = dxfSoubor;
              promSouboru = nazevParSouboru;
              return true;
            }
          }
          foreach (string nazevDiluSestavyKolekce in dxfSoubor.SE_DefiniceDiluSestavy.Keys)
          {
            CadSouborSestavaDil dilSestavy = dxfSoubor.SE_DefiniceDiluSestavy[nazevDiluSestavyKolekce];
            if (dilSestavy.ParPozice == param)
            {
              uzelVlastnik = uzel;
              dxfSouborVlastnik = dxfSoubor;
              nazevDiluSestavy = nazevDiluSestavyKolekce;
              return true;
            }
            if (dilSestavy.ParOdstranit == param)
            {
              uzelVlastnik = uzel;
              dxfSouborVlastnik = dxfSoubor;
              nazevDiluSestavy = nazevDiluSestavyKolekce;
              return true;
            }
          }
        }
      }
      // Attachments report the attachment object.
      if (evriVanView.DostupnostPriloh)
      {
        foreach (Priloha auxPriloha in uzel.Prilohy.PolePriloh)
        {
          if (auxPriloha.PodminkaPlatnosti == param
          || auxPriloha.ParamCestaVKnihovne == param
          || auxPriloha.ParamVyslednaCesta == param
          || auxPriloha.ParamKomentar == param)
          {
            uzelVlastnik = uzel;
            priloha = auxPriloha;
            return true;
          }
        }
      }
      // Entities and regions report the object. For entities, points and extra parameters are
      // matched too.
      if (evriVanView.DostupnostSchemata)
      {
        foreach (Entita auxEntita in uzel.SchemataGeometrieEntity.SeznamEntit)
        {
          if (auxEntita.PodminkaPlatnosti == param)
          {
            uzelVlastnik = uzel;
            entita = auxEntita;
            return true;
          }
          // The list from VratParametryProVypocet is built anew for the check, and Contains
          // compares by reference.
          if (auxEntita.VratParametryProVypocet().Contains(param))
          {
            uzelVlastnik = uzel;
            entita = auxEntita;
            return true;
          }
          foreach (EntitaBod bod in auxEntita.VratBodyProVypocet())
          {
            if (bod.X == param || bod.Y == param
              || bod.Delka == param || bod.Uhel == param)
            {
              uzelVlastnik = uzel;
              entita = auxEntita;
              return true;
            }
          }
        }
        foreach (SchemataRegion auxRegion in uzel.SchemataRegiony.SeznamRegionu)
        {
          if (auxRegion.ParBarva == param)
          {
            uzelVlastnik = uzel;
            region = auxRegion;
            return true;
          }
          if (auxRegion.ParNavratoveID == param)
          {
            uzelVlastnik = uzel;
            region = auxRegion;
            return true;
          }
        }
      }
      // Children are searched only after everything of this node. The first child subtree with a
      // match ends the search.
      foreach (Uzel potomek in uzel.Nodes)
      {
        if (NajitVlastnikaParametruVUzlu(param, potomek, ref uzelVlastnik, 
          ref cadSouborVlastnik, ref dxfSouborVlastnik, ref promSouboru, 
          ref nazevDiluSestavy, ref priloha, ref entita, ref region))
          return true;
      }
      return false;
    }

    /// <summary>
    /// Metoda je provozována, pokud se uživatel rozhodne prohodit ve stromě dva platné parametry.
    /// Tato dvě pole (prvky) si vymění místa (při provedeném vypočtu ve stromu se pak vypočtou sami
    /// a pošlou data do vlastností dle aktuálně platného stromu (tak se zjišťuje, zda jsou v každém uzlu pouze
    /// údaje jím použité).
    /// POZNÁMKA: Pokud budou prohozeny i tyto prvky (parametry), musí se vygenerovat nový výpočet, tato
    /// akce metody je redundantní s akcí "AktualizovatPouzeJedenZarazenyParametr(...)", protože vytvoří nový vzorec,
    /// v tomto případě a prohodí místa parametrů. Obě metody je nepřeskakují ve fronte výpočtů (ani je
    /// nezařazují do fronty ihned v tomto případě).
    /// </summary>
    /// <param name="par1">první přehazovaný parametr</param>
    /// <param name="par2">druhý přehazovaný parametr</param>
    internal void ProhoditParametryVeFronteReseni(Parametr par1, Parametr par2)
    {
      // Both items must be in the queue and distinct, or an exception is thrown.
      int iFronty1 = m_frontaVyresenychParametru.IndexOf(par1);
      int iFronty2 = m_frontaVyresenychParametru.IndexOf(par2);
      if (iFronty1 == -1 || iFronty2 == -1 || iFronty1 == iFronty2)
        throw new Exception("Ve frontě řešení nebyl nalezen jeden z prohazovaných parametru nebo se jedná o stejné parametry.");
      // The higher index is removed first so the lower index stays valid, then the lower slot is
      // filled before the higher one so the higher index is again correct. Example: [a, b, c, d]
      // swapping d (3) and b (1) gives [a, c], then [a, d, c], then [a, d, c, b].
      if (iFronty1 > iFronty2)
      {
        m_frontaVyresenychParametru.RemoveAt(iFronty1);
        m_frontaVyresenychParametru.RemoveAt(iFronty2);
        m_frontaVyresenychParametru.Insert(iFronty2, par1);
        m_frontaVyresenychParametru.Insert(iFronty1, par2);
      }
      else
      {
        // Mirror case with the second item at the higher index.
        m_frontaVyresenychParametru.RemoveAt(iFronty2);
        m_frontaVyresenychParametru.RemoveAt(iFronty1);
        m_frontaVyresenychParametru.Insert(iFronty1, par2);
        m_frontaVyresenychParametru.Insert(iFronty2, par1);
      }
    }

    internal void AktualizatVzorecParametruBezPrepoctu(Parametr par, string novyVzorec)
    {
      // Old uses are subtracted while the old formula's names are still recorded. Return
      // parameters skip this because they never added uses.
      if(par.TypParam != TypParametru.eNavratovyParametr)
        VymazatReferenceParametru(par);
      // The result is cleared and the parameter marked unsolved, so the next recalculation
      // re-solves it whatever its dependencies did.
      par.Vzorec = novyVzorec;
      par.Vysledek = "";
      par.Nespocten = true;
      par.NelzeSpocitatChybaVPouzitemPar = false;
      par.NespoctenChyba = false;
      // New uses are added only after the names are re-analysed from the new formula, keeping the
      // counts equal to the current formulas.
      if (par.TypParam != TypParametru.eNavratovyParametr)
      {
        m_resitel.AnalyzovatPouzitePromenneParam(par);
        ZaznamenatExistenciParametru(par);
      }
    }

    internal bool JeParametrDefinovan(string nazev)
    {
      // Checks only the whole-tree map, so root output names not registered there report false.
      return m_mapaPouzitelnychParametru.ContainsKey(nazev);
    }
    #endregion
    #region PREJMENOVAVANI
    public bool AktualizaceProvedena
    {
      get
      {
        return m_bAktualizaceProvedena;
      }
    }

    public bool LzeParametrPrejmenovat(Parametr paramPrejmen, string novyNazev, Chyby chyby)
    {
      // Applies the general name rules first. The checks below add the rename-specific rules.
      if (!ValidovatNazevParametru(novyNazev, paramPrejmen.TypParam, paramPrejmen.VlastnostTyp, chyby)) return false;
      // An output may not take the name of another output.
      if (paramPrejmen.TypParam == TypParametru.eVystupniParametr)
      {
        //Pro výstupní parametr nelze zadat název již existujícího parametru ve struktuře, 
        if (m_stromReseny.Koren.VystupniParametry.VratitParametr(novyNazev) != null)
        {
          chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim1, "Nový název '" + novyNazev + "' nelze použít"
            + " pro výstupní parametr '" + paramPrejmen.Nazev + "',"
            + " protože již existuje výstupní parametr s tímto názvem v aktuální struktuře.", MistoAplikace.eNic, TypChyby.eChyba));
          return false;
        }
        else
        {
          //pokud se použije jen v případě uživatelského pojmenování výstupního atributu, ale důležité je,
          //že nebude tentýž parametr pojmenovat jako parametr, který sám nepojmenovává

          //Nelze tedy pojmenovat výstupní parametr (sám jím definovanýV pojmenovávacím vzorci právě daného parametru)
          if (paramPrejmen.Vzorec != novyNazev)
          {
            // An output may take a name already in use only when that name is its own formula, the
            // parameter it exposes.
            if (m_mapaPouzitelnychParametru.ContainsKey(novyNazev))
            {
              chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim1, "Nelze pojmenovat výstupní parametr '" + paramPrejmen.Nazev + "'"
              + " jako jeden z použitelných parametrů '" + novyNazev + "', pokud mu není tento parametr přiřazen.", MistoAplikace.eNic, TypChyby.eChyba));
              return false;
            }
          }
        }
      }
      // Validity condition names must keep the "P_" prefix.
      if (paramPrejmen.TypParam == TypParametru.ePodminkaPlatnosti && !novyNazev.StartsWith("P_"))
      {
        chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim1, "Názvy podmínek platnosti vždy musí začínat řetězcem 'P_'.", MistoAplikace.eNic, TypChyby.eChyba));
        return false;
      }
      return true;
    }
    /// <summary>
    /// Metoda provedena v ButPrejmenovatPar_Click wrapper aplikace
    /// </summary>
    internal void PrejmenovatParametr(Parametr paramPrejmen, string novyNazev)
    {
      // Outputs are renamed without touching the map. Return parameters of the link node that
      // attaches this tree follow, because their formula is the output's name.
      string staryNazev = paramPrejmen.Nazev;
      if (paramPrejmen.TypParam == TypParametru.eVystupniParametr)
      {
        paramPrejmen.Nazev = novyNazev;

        //Ve výstupním parametru stačí přejmenovat jeho název a název v něm obsažený
        if (m_stromReseny.PropojovaciUzel != null)
        {
          // Every return parameter whose formula equals the old output name is rewritten to the
          // new name.
          foreach (Parametr par in m_stromReseny.PropojovaciUzel.NavratoveParametry.Parametry)
          {
            if (par.Vzorec == staryNazev)
            {
              par.Vzorec = novyNazev;
            }
          }
        }
      }
      else
      {

        // Other parameters are re-keyed in the map: removed under the old name and added under the
        // new one, since a dictionary key cannot be changed in place.
        if (m_mapaPouzitelnychParametru.ContainsKey(staryNazev))
        {
          m_mapaPouzitelnychParametru.Remove(staryNazev);
          paramPrejmen.Nazev = novyNazev;
          m_mapaPouzitelnychParametru.Add(paramPrejmen.Nazev, paramPrejmen);
        }

        // Rewrites every formula and assignment naming the old name, without resetting results or
        // counts, since the same parameter is still referenced.
        NahraditVyskytParametruVeVzorcich_Prirazenich(staryNazev, novyNazev, true);
      }

    }
    private void NahraditVyskytParametruVeVzorcich_Prirazenich(string staryNazev, string novyNazev, bool bPouzePrejmenovani)
    {
      // Rewrites every use of staryNazev to novyNazev in queued formulas, link assignments, and
      // file, attachment and schema parameters. In pure-rename mode only text and keys change. In
      // replacement mode every rewritten parameter is reset to unsolved with a null result so the
      // next recalculation re-solves it, and assignments move their use to the new parameter.
      foreach (Parametr param in m_frontaVyresenychParametru)
      {
        // Only the tables' conditions are rewritten. In replacement mode the whole group is reset
        // so it refreshes.
        if (param is ParametrReseniSkupinyTab)
        {
          foreach (TabulkaVeSkupine tab in ((ParametrReseniSkupinyTab)param).SkupinaTabulek.Tabulky)
          {
            if (tab.PodminkaPlatnosti.NazvyPouzitychParametru.ContainsKey(staryNazev))
            {
              m_resitel.NahraditParametrVeVzorci(tab.PodminkaPlatnosti, staryNazev, novyNazev, bPouzePrejmenovani);
              if (!bPouzePrejmenovani)
              {
                param.NelzeSpocitatChybaVPouzitemPar = false;
                param.NespoctenChyba = false;
                param.Nespocten = true;
                param.Vysledek = null;
              }
            }
          }
        }
        else if (param is ParametrReseniGrafu)
        {
          // In a graph both the object parameter and the graph parameter are reset, so the graph
          // is refreshed as a whole.
          foreach (Parametr par in ((ParametrReseniGrafu)param).Graf.VratParametryVsechObjektu())
          {
            if (par.NazvyPouzitychParametru.ContainsKey(staryNazev))
            {
              m_resitel.NahraditParametrVeVzorci(par, staryNazev, novyNazev, bPouzePrejmenovani);
              if (!bPouzePrejmenovani)
              {
                par.NelzeSpocitatChybaVPouzitemPar = false;
                par.NespoctenChyba = false;
                par.Nespocten = true;
                par.Vysledek = null;

                param.NelzeSpocitatChybaVPouzitemPar = false;
                param.NespoctenChyba = false;
                param.Nespocten = true;
                param.Vysledek = null;
              }
            }
          }
        }
        else if (param is ParametrReseniPodstromu)
        {
          // Assignments feeding attached subtrees store names, so the stored name is rewritten.
          foreach (Prirazeni prir in ((ParametrReseniPodstromu)param).UzelPropojeni.MapaPrirazeniDoVstupnichParam.Values)
          {
            // Exact name match; assignments naming other parameters are left alone.
            if (prir.NazevParametru == staryNazev)
            {
              prir.NazevParametru = novyNazev;
              //pokud ne, volá se buď na konci procedury prejmenování (kdy -jestliže je určena proceďuře
              //RegenerovatStrom, pak dojde na konci procedury k stabilizaci paramaterů (jejich závislost ve vplyvu na měněný parametr))
              if (!bPouzePrejmenovani)
              {
                // The old parameter gives back its use before the new one takes it, keeping both
                // counts right.
                if (prir.Parametr != null)
                  prir.Parametr.PocetReferenci--;
                // The indexer requires novyNazev to be registered.
                // NahraditVyskytParametruVeVzorciJinym checks that before calling.
                prir.Parametr = m_mapaPouzitelnychParametru[novyNazev];
                if (prir.Parametr != null)
                  prir.Parametr.PocetReferenci++;
              }
            }
          }
        }
        else if (param.NazvyPouzitychParametru.ContainsKey(staryNazev))
        {
          m_resitel.NahraditParametrVeVzorci(param, staryNazev, novyNazev, bPouzePrejmenovani);
          if (!bPouzePrejmenovani)
          {
            param.NelzeSpocitatChybaVPouzitemPar = false;
            param.NespoctenChyba = false;
            param.Nespocten = true;
            param.Vysledek = null;
          }
        }
      }
      //upraví přiřazený název v databází k parametru do vstupu
      //Jelikož není parametr uložený, musí se to provést až na konci procedury
      if (bPouzePrejmenovani)
      {
        // In rename mode, the assignment in the link node that attaches this tree is keyed by this
        // tree's input name, so that key must follow the rename.
        if(m_stromReseny.PropojovaciUzel != null )
          if (m_stromReseny.PropojovaciUzel.MapaPrirazeniDoVstupnichParam.ContainsKey(staryNazev))
          {
            // A dictionary cannot change a key in place or be changed while its keys are
            // enumerated, so a new map is built and then copied back.
            Dictionary<string, Prirazeni> mapaNova = new Dictionary<string, Prirazeni>();
            foreach (string klic in m_stromReseny.PropojovaciUzel.MapaPrirazeniDoVstupnichParam.Keys)
            {
              if (klic == staryNazev)
              {
                mapaNova.Add(novyNazev, m_stromReseny.PropojovaciUzel.MapaPrirazeniDoVstupnichParam[klic]);
              }
              else mapaNova.Add(klic, m_stromReseny.PropojovaciUzel.MapaPrirazeniDoVstupnichParam[klic]);
            }
            // The link node keeps its dictionary instance; only its contents are replaced.
            m_stromReseny.PropojovaciUzel.MapaPrirazeniDoVstupnichParam.Clear();
            foreach (string klic in mapaNova.Keys)
            {
              m_stromReseny.PropojovaciUzel.MapaPrirazeniDoVstupnichParam.Add(klic, mapaNova[klic]);
            }
          }
      }
      // Non-queued parameters are rewritten throughout the tree, each group only when its feature
      // is available, except CAD files, which are always processed.
      NahraditParametrVCADSouborech(m_stromReseny.Koren, staryNazev, novyNazev, bPouzePrejmenovani);
      if (evriVanView.DostupnostDXFDokumenty)
        NahraditParametrVDXFSouborech(m_stromReseny.Koren, staryNazev, novyNazev, bPouzePrejmenovani);
      if (evriVanView.DostupnostPriloh)
        NahraditParametrVPrilohach(m_stromReseny.Koren, staryNazev, novyNazev, bPouzePrejmenovani);
      if (evriVanView.DostupnostSchemata)
        NahraditParametrVeSchematech(m_stromReseny.Koren, staryNazev, novyNazev, bPouzePrejmenovani);
    }

    private void NahraditParametrVCADSouborech(Uzel uzel, string staryNazev, string novyNazev, bool bPouzePrejmenovani)
    {
      // Each CAD field is rewritten only when its used names contain the old name, so unrelated
      // formulas are untouched.
      if (uzel.CADsoubory != null)
        foreach (CadSoubor CADsoubor in uzel.CADsoubory.PoleCadSouboru)
        {
          // Pattern for every field below: rewrite through the solver, then in replacement mode
          // clear the error flags, mark it unsolved and drop the result.
          if (CADsoubor.PodminkaPlatnosti.NazvyPouzitychParametru.ContainsKey(staryNazev))
          {
            m_resitel.NahraditParametrVeVzorci(CADsoubor.PodminkaPlatnosti, staryNazev, novyNazev, bPouzePrejmenovani);
            if (!bPouzePrejmenovani)
            {
              CADsoubor.PodminkaPlatnosti.NelzeSpocitatChybaVPouzitemPar = false;
              CADsoubor.PodminkaPlatnosti.NespoctenChyba = false;
              CADsoubor.PodminkaPlatnosti.Nespocten = true;
              CADsoubor.PodminkaPlatnosti.Vysledek = null;
            }
          }
          if (CADsoubor.ParamCestaVKnihovne.NazvyPouzitychParametru.ContainsKey(staryNazev))
          {
            m_resitel.NahraditParametrVeVzorci(CADsoubor.ParamCestaVKnihovne, staryNazev, novyNazev, bPouzePrejmenovani);
            if (!bPouzePrejmenovani)
            {
              CADsoubor.ParamCestaVKnihovne.NelzeSpocitatChybaVPouzitemPar = false;
              CADsoubor.ParamCestaVKnihovne.NespoctenChyba = false;
              CADsoubor.ParamCestaVKnihovne.Nespocten = true;
              CADsoubor.ParamCestaVKnihovne.Vysledek = null;
            }
          }
          if (CADsoubor.ParamCestaRidiciTabulka.NazvyPouzitychParametru.ContainsKey(staryNazev))
          {
            m_resitel.NahraditParametrVeVzorci(CADsoubor.ParamCestaRidiciTabulka, staryNazev, novyNazev, bPouzePrejmenovani);
            if (!bPouzePrejmenovani)
            {
              CADsoubor.ParamCestaRidiciTabulka.NelzeSpocitatChybaVPouzitemPar = false;
              CADsoubor.ParamCestaRidiciTabulka.NespoctenChyba = false;
              CADsoubor.ParamCestaRidiciTabulka.Nespocten = true;
              CADsoubor.ParamCestaRidiciTabulka.Vysledek = null;
            }
          }
          if (CADsoubor.ParamVyslednaCesta.NazvyPouzitychParametru.ContainsKey(staryNazev))
          {
            m_resitel.NahraditParametrVeVzorci(CADsoubor.ParamVyslednaCesta, staryNazev, novyNazev, bPouzePrejmenovani);
            if (!bPouzePrejmenovani)
            {
              CADsoubor.ParamVyslednaCesta.NelzeSpocitatChybaVPouzitemPar = false;
              CADsoubor.ParamVyslednaCesta.NespoctenChyba = false;
              CADsoubor.ParamVyslednaCesta.Nespocten = true;
              CADsoubor.ParamVyslednaCesta.Vysledek = null;
            }
          }
          if (CADsoubor.SE_paramMeritkoVykres.NazvyPouzitychParametru.ContainsKey(staryNazev))
          {
            m_resitel.NahraditParametrVeVzorci(CADsoubor.SE_paramMeritkoVykres, staryNazev, novyNazev, bPouzePrejmenovani);
            if (!bPouzePrejmenovani)
            {
              CADsoubor.SE_paramMeritkoVykres.NelzeSpocitatChybaVPouzitemPar = false;
              CADsoubor.SE_paramMeritkoVykres.NespoctenChyba = false;
              CADsoubor.SE_paramMeritkoVykres.Nespocten = true;
              CADsoubor.SE_paramMeritkoVykres.Vysledek = null;
            }
          }
          // Assignments and assembly-part parameters follow the same pattern.
          foreach (Parametr param in CADsoubor.Prirazeni.Values)
          {
            if (param.NazvyPouzitychParametru.ContainsKey(staryNazev))
            {
              m_resitel.NahraditParametrVeVzorci(param, staryNazev, novyNazev, bPouzePrejmenovani);
              if (!bPouzePrejmenovani)
              {
                param.NelzeSpocitatChybaVPouzitemPar = false;
                param.NespoctenChyba = false;
                param.Nespocten = true;
                param.Vysledek = null;
              }
            }
          }
          foreach (CadSouborSestavaDil dil in CADsoubor.SE_DefiniceDiluSestavy.Values)
          {
            if (dil.ParPozice.NazvyPouzitychParametru.ContainsKey(staryNazev))
            {
              m_resitel.NahraditParametrVeVzorci(dil.ParPozice, staryNazev, novyNazev, bPouzePrejmenovani);
              if (!bPouzePrejmenovani)
              {
                dil.ParPozice.NelzeSpocitatChybaVPouzitemPar = false;
                dil.ParPozice.NespoctenChyba = false;
                dil.ParPozice.Nespocten = true;
                dil.ParPozice.Vysledek = null;
              }
            }
            if (dil.ParOdstranit.NazvyPouzitychParametru.ContainsKey(staryNazev))
            {
              m_resitel.NahraditParametrVeVzorci(dil.ParOdstranit, staryNazev, novyNazev, bPouzePrejmenovani);
              if (!bPouzePrejmenovani)
              {
                dil.ParOdstranit.NelzeSpocitatChybaVPouzitemPar = false;
                dil.ParOdstranit.NespoctenChyba = false;
                dil.ParOdstranit.Nespocten = true;
                dil.ParOdstranit.Vysledek = null;
              }
            }
          }
        }
      // Recursion covers every descendant's CAD files.
      foreach (Uzel dite in uzel.Nodes)
      {
        NahraditParametrVCADSouborech(dite, staryNazev, novyNazev, bPouzePrejmenovani);
      }
    }

    private void NahraditParametrVDXFSouborech(Uzel uzel, string staryNazev, string novyNazev, bool bPouzePrejmenovani)
    {
      // DXF files follow the CAD pattern, with shift and rotation added.
      if (uzel.DXFSoubory != null)
        foreach (CadSoubor dxfSoubor in uzel.DXFSoubory.PoleDXFSouboru)
        {
          if (dxfSoubor.PodminkaPlatnosti.NazvyPouzitychParametru.ContainsKey(staryNazev))
          {
            m_resitel.NahraditParametrVeVzorci(dxfSoubor.PodminkaPlatnosti, staryNazev, novyNazev, bPouzePrejmenovani);
            if (!bPouzePrejmenovani)
            {
              dxfSoubor.PodminkaPlatnosti.NelzeSpocitatChybaVPouzitemPar = false;
              dxfSoubor.PodminkaPlatnosti.NespoctenChyba = false;
              dxfSoubor.PodminkaPlatnosti.Nespocten = true;
              dxfSoubor.PodminkaPlatnosti.Vysledek = null;
            }
          }
          if (dxfSoubor.ParamCestaVKnihovne.NazvyPouzitychParametru.ContainsKey(staryNazev))
          {
            m_resitel.NahraditParametrVeVzorci(dxfSoubor.ParamCestaVKnihovne, staryNazev, novyNazev, bPouzePrejmenovani);
            if (!bPouzePrejmenovani)
            {
              dxfSoubor.ParamCestaVKnihovne.NelzeSpocitatChybaVPouzitemPar = false;
              dxfSoubor.ParamCestaVKnihovne.NespoctenChyba = false;
              dxfSoubor.ParamCestaVKnihovne.Nespocten = true;
              dxfSoubor.ParamCestaVKnihovne.Vysledek = null;
            }
          }
          if (dxfSoubor.ParamCestaRidiciTabulka.NazvyPouzitychParametru.ContainsKey(staryNazev))
          {
            m_resitel.NahraditParametrVeVzorci(dxfSoubor.ParamCestaRidiciTabulka, staryNazev, novyNazev, bPouzePrejmenovani);
            if (!bPouzePrejmenovani)
            {
              dxfSoubor.ParamCestaRidiciTabulka.NelzeSpocitatChybaVPouzitemPar = false;
              dxfSoubor.ParamCestaRidiciTabulka.NespoctenChyba = false;
              dxfSoubor.ParamCestaRidiciTabulka.Nespocten = true;
              dxfSoubor.ParamCestaRidiciTabulka.Vysledek = null;
            }
          }
          if (dxfSoubor.ParamVyslednaCesta.NazvyPouzitychParametru.ContainsKey(staryNazev))
          {
            m_resitel.NahraditParametrVeVzorci(dxfSoubor.ParamVyslednaCesta, staryNazev, novyNazev, bPouzePrejmenovani);
            if (!bPouzePrejmenovani)
            {
              dxfSoubor.ParamVyslednaCesta.NelzeSpocitatChybaVPouzitemPar = false;
              dxfSoubor.ParamVyslednaCesta.NespoctenChyba = false;
              dxfSoubor.ParamVyslednaCesta.Nespocten = true;
              dxfSoubor.ParamVyslednaCesta.Vysledek = null;
            }
          }
          if (dxfSoubor.SE_paramMeritkoVykres.NazvyPouzitychParametru.ContainsKey(staryNazev))
          {
            m_resitel.NahraditParametrVeVzorci(dxfSoubor.SE_paramMeritkoVykres, staryNazev, novyNazev, bPouzePrejmenovani);
            if (!bPouzePrejmenovani)
            {
              dxfSoubor.SE_paramMeritkoVykres.NelzeSpocitatChybaVPouzitemPar = false;
              dxfSoubor.SE_paramMeritkoVykres.NespoctenChyba = false;
              dxfSoubor.SE_paramMeritkoVykres.Nespocten = true;
              dxfSoubor.SE_paramMeritkoVykres.Vysledek = null;
            }
          }
          if (dxfSoubor.ParametrPosunX.NazvyPouzitychParametru.ContainsKey(staryNazev))
          {
            m_resitel.NahraditParametrVeVzorci(dxfSoubor.ParametrPosunX, staryNazev, novyNazev, bPouzePrejmenovani);
            if (!bPouzePrejmenovani)
            {
              dxfSoubor.ParametrPosunX.NelzeSpocitatChybaVPouzitemPar = false;
              dxfSoubor.ParametrPosunX.NespoctenChyba = false;
              dxfSoubor.ParametrPosunX.Nespocten = true;
              dxfSoubor.ParametrPosunX.Vysledek = null;
            }
          }
          if (dxfSoubor.ParametrPosunY.NazvyPouzitychParametru.ContainsKey(staryNazev))
          {
            m_resitel.NahraditParametrVeVzorci(dxfSoubor.ParametrPosunY, staryNazev, novyNazev, bPouzePrejmenovani);
            if (!bPouzePrejmenovani)
            {
              dxfSoubor.ParametrPosunY.NelzeSpocitatChybaVPouzitemPar = false;
              dxfSoubor.ParametrPosunY.NespoctenChyba = false;
              dxfSoubor.ParametrPosunY.Nespocten = true;
              dxfSoubor.ParametrPosunY.Vysledek = null;
            }
          }
          if (dxfSoubor.ParametrRotace.NazvyPouzitychParametru.ContainsKey(staryNazev))
          {
            m_resitel.NahraditParametrVeVzorci(dxfSoubor.ParametrRotace, staryNazev, novyNazev, bPouzePrejmenovani);
            if (!bPouzePrejmenovani)
            {
              dxfSoubor.ParametrRotace.NelzeSpocitatChybaVPouzitemPar = false;
              dxfSoubor.ParametrRotace.NespoctenChyba = false;
              dxfSoubor.ParametrRotace.Nespocten = true;
              dxfSoubor.ParametrRotace.Vysledek = null;
            }
          }
          foreach (Parametr param in dxfSoubor.Prirazeni.Values)
          {
            if (param.NazvyPouzitychParametru.ContainsKey(staryNazev))
            {
              m_resitel.NahraditParametrVeVzorci(param, staryNazev, novyNazev, bPouzePrejmenovani);
              if (!bPouzePrejmenovani)
              {
                param.NelzeSpocitatChybaVPouzitemPar = false;
                param.NespoctenChyba = false;
                param.Nespocten = true;
                param.Vysledek = null;
              }
            }
          }
          foreach (CadSouborSestavaDil dil in dxfSoubor.SE_DefiniceDiluSestavy.Values)
          {
            if (dil.ParPozice.NazvyPouzitychParametru.ContainsKey(staryNazev))
            {
              m_resitel.NahraditParametrVeVzorci(dil.ParPozice, staryNazev, novyNazev, bPouzePrejmenovani);
              if (!bPouzePrejmenovani)
              {
                dil.ParPozice.NelzeSpocitatChybaVPouzitemPar = false;
                dil.ParPozice.NespoctenChyba = false;
                dil.ParPozice.Nespocten = true;
                dil.ParPozice.Vysledek = null;
              }
            }
            if (dil.ParOdstranit.NazvyPouzitychParametru.ContainsKey(staryNazev))
            {
              m_resitel.NahraditParametrVeVzorci(dil.ParOdstranit, staryNazev, novyNazev, bPouzePrejmenovani);
              if (!bPouzePrejmenovani)
              {
                dil.ParOdstranit.NelzeSpocitatChybaVPouzitemPar = false;
                dil.ParOdstranit.NespoctenChyba = false;
                dil.ParOdstranit.Nespocten = true;
                dil.ParOdstranit.Vysledek = null;
              }
            }
          }
        }
      foreach (Uzel dite in uzel.Nodes)
      {
        NahraditParametrVDXFSouborech(dite, staryNazev, novyNazev, bPouzePrejmenovani);
      }
    }

    /// <summary>
    /// The four attachment parameters follow the same pattern.
    /// </summary>
    private void NahraditParametrVPrilohach(Uzel uzel, string staryNazev, string novyNazev, bool bPouzePrejmenovani)
    {
      if (uzel.Prilohy != null)
        foreach (Priloha priloha in uzel.Prilohy.PolePriloh)
        {
          if (priloha.PodminkaPlatnosti.NazvyPouzitychParametru.ContainsKey(staryNazev))
          {
            m_resitel.NahraditParametrVeVzorci(priloha.PodminkaPlatnosti, staryNazev, novyNazev, bPouzePrejmenovani);
            if (!bPouzePrejmenovani)
            {
              priloha.PodminkaPlatnosti.NelzeSpocitatChybaVPouzitemPar = false;
              priloha.PodminkaPlatnosti.NespoctenChyba = false;
              priloha.PodminkaPlatnosti.Nespocten = true;
              priloha.PodminkaPlatnosti.Vysledek = null;
            }
          }
          if (priloha.ParamCestaVKnihovne.NazvyPouzitychParametru.ContainsKey(staryNazev))
          {
            m_resitel.NahraditParametrVeVzorci(priloha.ParamCestaVKnihovne, staryNazev, novyNazev, bPouzePrejmenovani);
            if (!bPouzePrejmenovani)
            {
              priloha.ParamCestaVKnihovne.NelzeSpocitatChybaVPouzitemPar = false;
              priloha.ParamCestaVKnihovne.NespoctenChyba = false;
              priloha.ParamCestaVKnihovne.Nespocten = true;
              priloha.ParamCestaVKnihovne.Vysledek = null;
            }
          }
          if (priloha.ParamVyslednaCesta.NazvyPouzitychParametru.ContainsKey(staryNazev))
          {
            m_resitel.NahraditParametrVeVzorci(priloha.ParamVyslednaCesta, staryNazev, novyNazev, bPouzePrejmenovani);
            if (!bPouzePrejmenovani)
            {
              priloha.ParamVyslednaCesta.NelzeSpocitatChybaVPouzitemPar = false;
              priloha.ParamVyslednaCesta.NespoctenChyba = false;
              priloha.ParamVyslednaCesta.Nespocten = true;
              priloha.ParamVyslednaCesta.Vysledek = null;
            }
          }
          if (priloha.ParamKomentar.NazvyPouzitychParametru.ContainsKey(staryNazev))
          {
            m_resitel.NahraditParametrVeVzorci(priloha.ParamKomentar, staryNazev, novyNazev, bPouzePrejmenovani);
            if (!bPouzePrejmenovani)
            {
              priloha.ParamKomentar.NelzeSpocitatChybaVPouzitemPar = false;
              priloha.ParamKomentar.NespoctenChyba = false;
              priloha.ParamKomentar.Nespocten = true;
              priloha.ParamKomentar.Vysledek = null;
            }
          }
        }
      foreach (Uzel dite in uzel.Nodes)
      {
        NahraditParametrVPrilohach(dite, staryNazev, novyNazev, bPouzePrejmenovani);
      }
    }

    /// <summary>
    /// Entity conditions, entity parameters, point coordinates and region parameters follow the
    /// same pattern.
    /// </summary>
    private void NahraditParametrVeSchematech(Uzel uzel, string staryNazev, string novyNazev, bool bPouzePrejmenovani)
    {
      if (uzel.SchemataGeometrieEntity != null)
        foreach (Entita entita in uzel.SchemataGeometrieEntity.SeznamEntit)
        {
          if (entita.PodminkaPlatnosti.NazvyPouzitychParametru.ContainsKey(staryNazev))
          {
            m_resitel.NahraditParametrVeVzorci(entita.PodminkaPlatnosti, staryNazev, novyNazev, bPouzePrejmenovani);
            if (!bPouzePrejmenovani)
            {
              entita.PodminkaPlatnosti.NelzeSpocitatChybaVPouzitemPar = false;
              entita.PodminkaPlatnosti.NespoctenChyba = false;
              entita.PodminkaPlatnosti.Nespocten = true;
              entita.PodminkaPlatnosti.Vysledek = null;
            }
          }
          // Entity parameters and the four values of every point are gathered into one list so a
          // single loop handles them.
          List<Parametr> paramEntity = new List<Parametr>();
          paramEntity.AddRange(entita.VratParametryProVypocet());
          foreach (EntitaBod bod in entita.VratBodyProVypocet())
          {
            paramEntity.Add(bod.X);
            paramEntity.Add(bod.Y);
            paramEntity.Add(bod.Uhel);
            paramEntity.Add(bod.Delka);
          }
          foreach (Parametr param in paramEntity)
          {
            if (param.NazvyPouzitychParametru.ContainsKey(staryNazev))
            {
              m_resitel.NahraditParametrVeVzorci(param, staryNazev, novyNazev, bPouzePrejmenovani);
              if (!bPouzePrejmenovani)
              {
                param.NelzeSpocitatChybaVPouzitemPar = false;
                param.NespoctenChyba = false;
                param.Nespocten = true;
                param.Vysledek = null;
              }
            }
          }
        }
      // Regions are checked for colour and return ID.
      if (uzel.SchemataRegiony != null)
        foreach (SchemataRegion region in uzel.SchemataRegiony.SeznamRegionu)
        {
          if (region.ParBarva.NazvyPouzitychParametru.ContainsKey(staryNazev))
          {
            m_resitel.NahraditParametrVeVzorci(region.ParBarva, staryNazev, novyNazev, bPouzePrejmenovani);
            if (!bPouzePrejmenovani)
            {
              region.ParBarva.NelzeSpocitatChybaVPouzitemPar = false;
              region.ParBarva.NespoctenChyba = false;
              region.ParBarva.Nespocten = true;
              region.ParBarva.Vysledek = null;
            }
          }
          if (region.ParNavratoveID.NazvyPouzitychParametru.ContainsKey(staryNazev))
          {
            m_resitel.NahraditParametrVeVzorci(region.ParNavratoveID, staryNazev, novyNazev, bPouzePrejmenovani);
            if (!bPouzePrejmenovani)
            {
              region.ParNavratoveID.NelzeSpocitatChybaVPouzitemPar = false;
              region.ParNavratoveID.NespoctenChyba = false;
              region.ParNavratoveID.Nespocten = true;
              region.ParNavratoveID.Vysledek = null;
            }
          }
        }
      foreach (Uzel dite in uzel.Nodes)
      {
        NahraditParametrVeSchematech(dite, staryNazev, novyNazev, bPouzePrejmenovani);
      }
    }
    #endregion

    #region POMOCNE METODY
    /// <summary>
    /// Metoda vrací místo definice předaného parametru.
    /// </summary>
    /// <param name="parametr">Parametr, kterého místo definice se určuje.</param>
    /// <returns>Místo definice parametru nebo null.</returns>
    public MistoUdalosti NajitMistoDefiniceParametru(Parametr parametr)
    {
      // Finds the owner, then builds a location for the specific field. CAD and DXF parameters
      // name the field, the assignment key or the part name. Attachments name the field, entities
      // and regions take the parameter, and anything else gets a place derived from its type.
      // Returns null when no owner is found.
      Uzel uzelVlastnik = null;
      CadSoubor cadSoubor = null;
      CadSoubor dxfSoubor = null;
      string nazevCadSoubor = null;
      string nazevDiluSestavy = null;
      Priloha priloha = null;
      Entita entita = null;
      SchemataRegion region = null;
      // The ref outputs start as null; only the one matching the owner kind is filled.
      if (NajitVlastnikaParametru(parametr, ref uzelVlastnik, ref cadSoubor, ref dxfSoubor, 
        ref nazevCadSoubor, ref nazevDiluSestavy, ref priloha, ref entita, ref region))
      {
        // The CAD branch is checked first, and the field tests repeat those of the owner search to
        // pick the matching constructor.
        if (cadSoubor != null)
        {
          if (cadSoubor.PodminkaPlatnosti == parametr)
          return new MistoUdalosti(MistoAplikace.eKonfCAD_3D, uzelVlastnik, cadSoubor, cadSoubor.PodminkaPlatnosti);
          if (cadSoubor.ParamCestaRidiciTabulka == parametr)
            return new MistoUdalosti(MistoAplikace.eKonfCAD_3D, uzelVlastnik, cadSoubor, cadSoubor.ParamCestaRidiciTabulka);
          if (cadSoubor.ParamCestaVKnihovne == parametr)
            return new MistoUdalosti(MistoAplikace.eKonfCAD_3D, uzelVlastnik, cadSoubor, cadSoubor.ParamCestaVKnihovne);
          if (cadSoubor.ParamVyslednaCesta == parametr)
            return new MistoUdalosti(MistoAplikace.eKonfCAD_3D, uzelVlastnik, cadSoubor, cadSoubor.ParamVyslednaCesta);
          if (cadSoubor.SE_paramMeritkoVykres == parametr)
            return new MistoUdalosti(MistoAplikace.eKonfCAD_3D, uzelVlastnik, cadSoubor, cadSoubor.SE_paramMeritkoVykres);
          foreach (string nazevParSoubor in cadSoubor.Prirazeni.Keys)
          {
            if (cadSoubor.Prirazeni[nazevParSoubor] == parametr)
              return new MistoUdalosti(MistoAplikace.eKonfCAD_3D, uzelVlastnik, cadSoubor, nazevParSoubor, null);
          }
          foreach (CadSouborSestavaDil dil in cadSoubor.SE_DefiniceDiluSestavy.Values)
          {
            if (dil.ParPozice == parametr || dil.ParOdstranit == parametr)
              return new MistoUdalosti(MistoAplikace.eKonfCAD_3D, uzelVlastnik, cadSoubor, null, dil.Nazev);
          }
        }
        else if (dxfSoubor != null)
        {
          if (dxfSoubor.PodminkaPlatnosti == parametr)
            return new MistoUdalosti(MistoAplikace.eKonfDXF, uzelVlastnik, dxfSoubor, dxfSoubor.PodminkaPlatnosti);
          if (dxfSoubor.ParamCestaRidiciTabulka == parametr)
            return new MistoUdalosti(MistoAplikace.eKonfDXF, uzelVlastnik, dxfSoubor, dxfSoubor.ParamCestaRidiciTabulka);
          if (dxfSoubor.ParamCestaVKnihovne == parametr)
            return new MistoUdalosti(MistoAplikace.eKonfDXF, uzelVlastnik, dxfSoubor, dxfSoubor.ParamCestaVKnihovne);
          if (dxfSoubor.ParamVyslednaCesta == parametr)
            return new MistoUdalosti(MistoAplikace.eKonfDXF, uzelVlastnik, dxfSoubor, dxfSoubor.ParamVyslednaCesta);
          if (dxfSoubor.SE_paramMeritkoVykres == parametr)
            return new MistoUdalosti(MistoAplikace.eKonfDXF, uzelVlastnik, dxfSoubor, dxfSoubor.SE_paramMeritkoVykres);
          if (dxfSoubor.ParametrPosunX == parametr)
            return new MistoUdalosti(MistoAplikace.eKonfDXF, uzelVlastnik, dxfSoubor, dxfSoubor.ParametrPosunX);
          if (dxfSoubor.ParametrPosunY == parametr)
            return new MistoUdalosti(MistoAplikace.eKonfDXF, uzelVlastnik, dxfSoubor, dxfSoubor.ParametrPosunY);
          if (dxfSoubor.ParametrRotace == parametr)
            return new MistoUdalosti(MistoAplikace.eKonfDXF, uzelVlastnik, dxfSoubor, dxfSoubor.ParametrRotace);
          foreach (string nazevParSoubor in dxfSoubor.Prirazeni.Keys)
          {
            if (dxfSoubor.Prirazeni[nazevParSoubor] == parametr)
              return new MistoUdalosti(MistoAplikace.eKonfDXF, uzelVlastnik, dxfSoubor, nazevParSoubor, null);
          }
          foreach (CadSouborSestavaDil dil in dxfSoubor.SE_DefiniceDiluSestavy.Values)
          {
            if (dil.ParPozice == parametr || dil.ParOdstranit == parametr)
              return new MistoUdalosti(MistoAplikace.eKonfDXF, uzelVlastnik, dxfSoubor, null, dil.Nazev);
          }
        }
        else if (priloha != null)
        {
          if (priloha.PodminkaPlatnosti == parametr)
            return new MistoUdalosti(MistoAplikace.eKonfPrilohy, uzelVlastnik, priloha, priloha.PodminkaPlatnosti);
          if (priloha.ParamVyslednaCesta == parametr)
            return new MistoUdalosti(MistoAplikace.eKonfPrilohy, uzelVlastnik, priloha, priloha.ParamVyslednaCesta);
          if (priloha.ParamCestaVKnihovne == parametr)
            return new MistoUdalosti(MistoAplikace.eKonfPrilohy, uzelVlastnik, priloha, priloha.ParamCestaVKnihovne);
          if (priloha.ParamKomentar == parametr)
            return new MistoUdalosti(MistoAplikace.eKonfPrilohy, uzelVlastnik, priloha, priloha.ParamKomentar);
        }
        else if (entita != null)
        {
          // Entities and regions take the parameter itself, whichever of their fields it is.
          return new MistoUdalosti(MistoAplikace.eKonfSchemataEntity,
            uzelVlastnik, entita, parametr);
        }
        else if (region != null)
        {
          return new MistoUdalosti(MistoAplikace.eKonfSchemataRegiony,
            uzelVlastnik, region, parametr);
        }
        else
        {
          // Node parameters, properties, conditions, root inputs and outputs, and return
          // parameters land here.
          return new MistoUdalosti(Parametr.VratMistoAppPodleTypu(parametr.TypParam), uzelVlastnik, parametr);
        }
      }
      // Only reached when no owner was found.
      return null;
    }
  #endregion

    #region NAHRAZOVANI Parametru
    /// <summary>
    /// Metoda, zjišťující jaké názvy parametrů jsou daný parametr
    /// </summary>
    /// <returns>Asociativní pole s názvy parametrů, které mají 
    /// být vráceny. Nejsou v něm duplicity.</returns>
    public Dictionary<string, Parametr> NajitMozneParametryProNahrazeni(string nazevNahrazovaneho)
    {
      // Collects the names that may replace nazevNahrazovaneho. It walks the queue in solving
      // order and returns at the first item that uses that name, so only items defined before its
      // first use qualify. Example: queue [a, b, c uses x, d] replacing x gives {a, b}.
      Dictionary<string, Parametr> mapaTechParametru = new Dictionary<string, Parametr>();

      for (int i = 0; i < m_frontaVyresenychParametru.Count; i++)
      {
        // Queue order stands for definition order here.
        Parametr par = m_frontaVyresenychParametru[i];

        //Pri zápisu čísla tovární, model nelze nahrazovat parametry, které používají pro své odvozené atributy
        // (unikatni cislo vykresu, unikatni cislo modelu)
        if (evriVanView.DostupnostDatabaseCisel && par.TypParam == TypParametru.eVlastnost
        && (par.VlastnostTyp == UnikatniCislaStrom.TYP_VLASTNOSTI_CV || par.VlastnostTyp == UnikatniCislaStrom.TYP_VLASTNOSTI_CM))
          continue;

        //vstupní parametry jako podmínka platnosti kořenového uzlu nemohou být vráceny
        if (par == m_stromReseny.Koren.PodminkaPlatnosti) continue;

        // A subtree placeholder is a stop point when one of its assignments feeds the replaced
        // name into the subtree. Otherwise its return parameters become candidates.
        if (par is ParametrReseniPodstromu)
        {
          foreach (Prirazeni prir in ((ParametrReseniPodstromu)par).UzelPropojeni.MapaPrirazeniDoVstupnichParam.Values)
          {
            if (prir.NazevParametru == nazevNahrazovaneho)
            {
              return mapaTechParametru;
            }
          }
          // Return parameters become visible at the placeholder's queue position.
          foreach (Parametr p in ((ParametrReseniPodstromu)par).UzelPropojeni.NavratoveParametry.Parametry)
          {
            if (p.Nazev != nazevNahrazovaneho)
              mapaTechParametru.Add(p.Nazev, p);
          }
        }
        else if (par is ParametrReseniSkupinyTab)
        {
          // A table group stops the walk when any table condition uses the name. Otherwise the
          // group itself is a candidate.
          foreach (object tabulka in ((ParametrReseniSkupinyTab)par).SkupinaTabulek.Tabulky)
          {
            if (((TabulkaVeSkupine)tabulka).PodminkaPlatnosti.NazvyPouzitychParametru.ContainsKey(nazevNahrazovaneho))
            {
              return mapaTechParametru;
            }
          }
          //parametry v záhlaví sloupců se do podmínek neobjevují
          mapaTechParametru.Add(par.Nazev, par);
        }
        else if (par is ParametrReseniGrafu)
        {
          // Same rule for graphs, using their object parameters.
          foreach (Parametr p in ((ParametrReseniGrafu)par).Graf.VratParametryVsechObjektu())
          {
            if (p.NazvyPouzitychParametru.ContainsKey(nazevNahrazovaneho))
            {
              return mapaTechParametru;
            }
          }
          //parametry grafu se do podmínek neobjevují
          mapaTechParametru.Add(par.Nazev, par);
        }
        else
        {
          // nahrazovat se smí jen dříve definovaným parametrem
          if (par.NazvyPouzitychParametru.ContainsKey(nazevNahrazovaneho))
          {
            return mapaTechParametru;
          }
          else if (par.JePouzitelny() && par.Nazev != nazevNahrazovaneho)
          {
            // Only usable parameters other than the replaced one are candidates.
            mapaTechParametru.Add(par.Nazev, par);
          }
        }
      }
      // Reached when the name is never used in the queue, so every usable item qualifies.
      return mapaTechParametru;
    }

    internal bool NahraditVyskytParametruVeVzorciJinym(string nazevNahrazovaneho, string nazevVkladaneho, Chyby chyby)
    {
      // Both names must be registered. The later assignment rewrite indexes the map by the
      // inserted name and needs it.
      if (!m_mapaPouzitelnychParametru.ContainsKey(nazevNahrazovaneho))
      {
        chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim1, "Parametr '" + nazevNahrazovaneho + "' neexistuje.", MistoAplikace.eNic, TypChyby.eChyba));
        return false;
      }
      if (!m_mapaPouzitelnychParametru.ContainsKey(nazevVkladaneho))
      {
        chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim1, "Parametr '" + nazevVkladaneho + "' neexistuje.", MistoAplikace.eNic, TypChyby.eChyba));
        return false;
      }
      // Replacing a name by itself is refused.
      if (nazevNahrazovaneho == nazevVkladaneho)
      {
        chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim1, "Názvy parametrů jsou shodné.", MistoAplikace.eNic, TypChyby.eChyba));
        return false;
      }
      // A parameter using the replaced name cannot be its replacement, or its formula would end up
      // using itself.
      if (m_mapaPouzitelnychParametru[nazevVkladaneho].NazvyPouzitychParametru.ContainsKey(nazevNahrazovaneho))
      {
        chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim1, "Nelze provést nahrazení, protože parametr '" + nazevVkladaneho + "'"
        + " používá parametr '" + nazevNahrazovaneho + "'.", MistoAplikace.eNic, TypChyby.eChyba));
        return false;
      }

      // The replacement must be defined before the first use of the replaced name, as computed by
      // NajitMozneParametryProNahrazeni.
      if (!NajitMozneParametryProNahrazeni(nazevNahrazovaneho).ContainsKey(nazevVkladaneho))
      {
        chyby.ZapisChybu(new Chyba(RezimVystupu.eRezim1, "Nelze provést nahrazení, protože parametr '"
          + nazevVkladaneho + "' je definován až po prvním použití parametru '" + nazevNahrazovaneho + "'.", MistoAplikace.eNic, TypChyby.eChyba));
        return false;
      }
      // Replacement mode: rewritten formulas are reset to unsolved, and assignment uses move to
      // the new parameter. No recalculation is started here.
      NahraditVyskytParametruVeVzorcich_Prirazenich(nazevNahrazovaneho, nazevVkladaneho, false);
      return true;
    }
    #endregion
    #region STROM ZAVISLOSTI PARAMETRU
    public ZavislostNaParametru UrcitStromZavislostiNaParametru(Parametr par, MistoUdalosti mistoDef)
    {
      // Prvni parametr se vytvari mimo cyklus
      ZavislostNaParametru zavislostPar = new ZavislostNaParametru(par, mistoDef);
      // Hash slouzi k rychlemu vyhledavani v kolekci
      // Kolekce = mapa parametru, ktere zavisi na predanem parametru spocteny prvek
      // Obsahuje i nekoreny prvek strom prvku ovlivnenych uzivatelem
      // Format: <nazev_ovlivnovaneho_param, strom_zavislosti>
      Hashtable mapaOvlivnenychParametru = new Hashtable();
      // Maps each affected name to its node in the result tree. It starts with par and grows as
      // dependants are found, so dependants of dependants are attached under the right node.
      mapaOvlivnenychParametru.Add(par.Nazev, zavislostPar);

      // Only items after par in the queue can depend on it, so general dependants are collected
      // only once this flag is set.
      bool parNalezen = false;
      // Example: a, then b = a + 1, then c = b * 2. b uses a and joins under a, c uses b and joins
      // under b, giving the chain a, b, c.
      for (int i = 0; i < m_frontaVyresenychParametru.Count; i++)
      {
        // parametry zavisle na podstromu jsou urceny implicitne v podstromu .. je proto nutno
        // jen zjistit, zda existuje, a pokud ano, zda neleze v jeho navratovych param..
        if (m_frontaVyresenychParametru[i] is ParametrReseniPodstromu)
        {
          // zkoumány jsou pouze navratové parametry podstromu,
          // protože s dalšími parametry nemůže nikdo urči sdílet => nejsou závislé
          if (par.TypParam == TypParametru.eNavratovyParametr)
          {
            // For a return parameter, par is counted as found at the placeholder of the link node
            // exposing a return parameter of that name. Later items are tested from then on.
            if (((ParametrReseniPodstromu)m_frontaVyresenychParametru[i]).UzelPropojeni.NavratoveParametry.VratitParametr(par.Nazev) != null)
              parNalezen = true;
          }
          // Placeholders themselves never become dependants.
          continue;
        }

        // parametry zavisle na tabulce jsou implicitne ve jine parametru tabulky
        // musim je jen propojit, pokud je do vkladam
        if (m_frontaVyresenychParametru[i] is ParametrReseniSkupinyTab)
        {
          // Tables are tested at every queue position. A condition using an affected name is
          // attached under it, but is not added to the map, so nothing is found as depending on
          // it.
          SkupinaTabulek skupinaTabulek = ((ParametrReseniSkupinyTab)m_frontaVyresenychParametru[i]).SkupinaTabulek;
          foreach (TabulkaVeSkupine tab in skupinaTabulek.Tabulky)
          {
            foreach (string nazevPouzitehoParam in tab.PodminkaPlatnosti.NazvyPouzitychParametru.Keys)
            {
              // Přidání objevené tabulky do stromu závislostí pro daný parametr - je-li nalezeno puvodnim prvkem
              if (mapaOvlivnenychParametru.ContainsKey(nazevPouzitehoParam))
              {
                // The location names the table group and the table for display.
                MistoUdalosti mistoOvliv = new
                  MistoUdalosti(MistoAplikace.eKonfVypoctyTabulky, skupinaTabulek, tab);

                ZavislostNaParametru zavislostPar2 = new ZavislostNaParametru(tab.PodminkaPlatnosti, mistoOvliv);
                ((ZavislostNaParametru)mapaOvlivnenychParametru[nazevPouzitehoParam]).Zavislosti.Add(zavislostPar2);
              }              
            }
          }
          // Table groups are never tested as general dependants below.
          continue;
        }
        else if (m_frontaVyresenychParametru[i] is ParametrReseniGrafu)
        {
          // Graph object parameters using an affected name are attached under it, located by their
          // owning object in the graph. The graph parameter itself then falls through to the
          // general test below.
          Graf graf = ((ParametrReseniGrafu)m_frontaVyresenychParametru[i]).Graf;
          foreach (Parametr par2 in graf.VratParametryVsechObjektu())
          {
            foreach (string nazevPouzitehoParam in par2.NazvyPouzitychParametru.Keys)
            {
              if (mapaOvlivnenychParametru.ContainsKey(nazevPouzitehoParam))
              {
                // The graph resolves which of its objects owns the parameter, for the location.
                object vlastnik = graf.NajitVlastnikaParametru(par2);
                MistoUdalosti mistoOvliv = new
                  MistoUdalostiGraf(MistoAplikace.eGrafy,
                    graf.Grafy.Uzel, graf, vlastnik);
                ZavislostNaParametru zavislostPar2 = new ZavislostNaParametru(par2, mistoOvliv);
                ((ZavislostNaParametru)mapaOvlivnenychParametru[nazevPouzitehoParam]).Zavislosti.Add(zavislostPar2);
              }
            }
          }
        }

        // Pokud nebyl analyzovaný parametr nalezen, lze ho jen v případě, že je analyzovaný i pozdější
        // parametr nalezen => mějž jej někdo odkaz
        else if (!parNalezen && par == m_frontaVyresenychParametru[i])
        {
          // par itself is skipped; testing starts with the next item.
          parNalezen = true;
          continue;
        }
        if (parNalezen)
        {

          // Every later queue item is tested against all names found so far.
          Parametr paramTest = m_frontaVyresenychParametru[i];
          foreach (string nazevPouzitehoParam in paramTest.NazvyPouzitychParametru.Keys)
          {
            // Přidání objeveného parametru do stromu závislostí pro daný parametr - je-li nalezeno puvodnim prvkem
            if (mapaOvlivnenychParametru.ContainsKey(nazevPouzitehoParam))
            {
              // Each dependant is located by a full tree search for its owner.
              MistoUdalosti mistoOvliv = NajitMistoDefiniceParametru(paramTest);
              ZavislostNaParametru zavislostPar2 = new ZavislostNaParametru(paramTest, mistoOvliv);
              ((ZavislostNaParametru)mapaOvlivnenychParametru[nazevPouzitehoParam]).Zavislosti.Add(zavislostPar2);
              // A usable dependant is added to the map the first time it is seen, so items using
              // it later are attached under it. A name already present keeps its first node.
              if (paramTest.JePouzitelny() && !mapaOvlivnenychParametru.ContainsKey(paramTest.Nazev))
                mapaOvlivnenychParametru.Add(paramTest.Nazev, zavislostPar2);
            }
          }
        }
      }
      // Podnikani analyzy propojeni prirazenych parametru, v tomto okamziku
      // jiz existuje hash ovlivnenych parametru - pokud je parametr v hashi,
      // je duvod parametr za ovlivneny prohlasit
      ArrayList propojovaciUzly = new ArrayList();
      // Collects the link nodes of the tree to follow assignments into attached trees.
      m_stromReseny.NajitPropojovaciUzlyVeStromu(m_stromReseny.Koren, true, false, ref propojovaciUzly);
      foreach (Uzel prop in propojovaciUzly)
      {

        // Each assignment is keyed by the attached tree's input name and points at a parameter of
        // this tree.
        foreach (string klic in prop.MapaPrirazeniDoVstupnichParam.Keys)
        {
          // Only assignments bound to an affected parameter are followed.
          if (prop.MapaPrirazeniDoVstupnichParam[klic].Parametr != null
            && mapaOvlivnenychParametru.Contains(prop.MapaPrirazeniDoVstupnichParam[klic].Parametr.Nazev))
          {
            // do každého propojeného vstupu je nutno zjistit vliv pouzitych parametru
            // pro kohoot připojeneho stromu (v připojeném stromě se tento parametr dělá v
            // jinych souřadnicích Strom.Parametry ad.)
            Parametr parPropVstupniParam = prop.PripojenyStrom.VypocetParametru.MapaVsechPouzitelnychParametruVeStromu[klic];
            ZavislostNaParametru zavislostPar2 = prop.PripojenyStrom.VypocetParametru.UrcitStromZavislostiNaParametru
              (parPropVstupniParam, new MistoUdalosti(MistoAplikace.eKonfVazbyVstupniParametry, prop.PripojenyStrom.Koren, parPropVstupniParam));
            ((ZavislostNaParametru)mapaOvlivnenychParametru[prop.MapaPrirazeniDoVstupnichParam[klic].Parametr.Nazev]).Zavislosti.Add(zavislostPar2);
          }
        }
      }
      // je dostupná hashtable prvků, které už byly ovlivněny
      // projití cad oblastí a zjištění můsleků
      if (evriVanView.DostupnostCAD)
      {
        // Non-queued items are attached as leaves after the queue walk, so every affected name is
        // known when they are tested. Each feature is processed only when available.
        UrcitZavislaPrirazeniDoCADSouboru(m_stromReseny.Koren, mapaOvlivnenychParametru);
      }
      if (evriVanView.DostupnostDXFDokumenty)
      {
        UrcitZavislaPrirazeniDXFSoubory(m_stromReseny.Koren, mapaOvlivnenychParametru);
      }
      if (evriVanView.DostupnostPriloh)
      {
        UrcitZavislaPrirazeniPrilohy(m_stromReseny.Koren, mapaOvlivnenychParametru);
      }
      if (evriVanView.DostupnostSchemata)
      {
        UrcitZavislaPrirazeniSchemata(m_stromReseny.Koren, mapaOvlivnenychParametru);
      }
      return zavislostPar;
    }

    /// <summary>
    /// CAD dependants are leaves and never join the map. Field dependants take the parameter,
    /// assignments take their key with a null parameter, and assembly parts take their part name.
    /// </summary>
    private void UrcitZavislaPrirazeniDoCADSouboru(Uzel uzel, Hashtable mapaOvlivnenychParametru)
    {
      // Nodes without a CAD file collection are skipped, and recursion continues to their
      // children.
      if (uzel.CADsoubory != null)
        foreach (CadSoubor cadSoubor in uzel.CADsoubory.PoleCadSouboru)
        {
          foreach (string param in cadSoubor.ParamCestaVKnihovne.NazvyPouzitychParametru.Keys)
          {
            if (mapaOvlivnenychParametru.ContainsKey(param))
            {
              ((ZavislostNaParametru)mapaOvlivnenychParametru[param]).Zavislosti.Add(
                new ZavislostNaParametru(cadSoubor.ParamCestaVKnihovne, 
                new MistoUdalosti(MistoAplikace.eKonfCAD_3D, uzel, cadSoubor, cadSoubor.ParamCestaVKnihovne)));
            }
          }
          foreach (string param in cadSoubor.ParamVyslednaCesta.NazvyPouzitychParametru.Keys)
          {
            if (mapaOvlivnenychParametru.ContainsKey(param))
            {
              ((ZavislostNaParametru)mapaOvlivnenychParametru[param]).Zavislosti.Add(
                new ZavislostNaParametru(cadSoubor.ParamVyslednaCesta,
                new MistoUdalosti(MistoAplikace.eKonfCAD_3D, uzel, cadSoubor, cadSoubor.ParamVyslednaCesta)));
            }
          }
          foreach (string param in cadSoubor.ParamCestaRidiciTabulka.NazvyPouzitychParametru.Keys)
          {
            if (mapaOvlivnenychParametru.ContainsKey(param))
            {
              ((ZavislostNaParametru)mapaOvlivnenychParametru[param]).Zavislosti.Add(
                new ZavislostNaParametru(cadSoubor.ParamCestaRidiciTabulka,
                new MistoUdalosti(MistoAplikace.eKonfCAD_3D, uzel, cadSoubor, cadSoubor.ParamCestaRidiciTabulka)));
            }
          }
          foreach (string param in cadSoubor.SE_paramMeritkoVykres.NazvyPouzitychParametru.Keys)
          {
            if (mapaOvlivnenychParametru.ContainsKey(param))
            {
              ((ZavislostNaParametru)mapaOvlivnenychParametru[param]).Zavislosti.Add(
                new ZavislostNaParametru(cadSoubor.SE_paramMeritkoVykres, 
                new MistoUdalosti(MistoAplikace.eKonfCAD_3D, uzel, cadSoubor, cadSoubor.SE_paramMeritkoVykres)));
            }
          }
          // An assignment is identified by its key, not its parameter, so the location can name
          // the file variable.
          foreach (string nazevParSoubor in cadSoubor.Prirazeni.Keys)
          {
            foreach (string param in cadSoubor.Prirazeni[nazevParSoubor].NazvyPouzitychParametru.Keys)
            {
              if (mapaOvlivnenychParametru.ContainsKey(param))
              {
                ((ZavislostNaParametru)mapaOvlivnenychParametru[param]).Zavislosti.
                  Add(new ZavislostNaParametru(nazevParSoubor, null,
                  new MistoUdalosti(MistoAplikace.eKonfCAD_3D, uzel, cadSoubor, nazevParSoubor, null)));
              }
            }
          }
          // Both the position and the removal parameter of a part attach an entry with the part's
          // name, so a part using the name in both appears twice.
          foreach (string nazevDiluSestavyKolekce in cadSoubor.SE_DefiniceDiluSestavy.Keys)
          {
            CadSouborSestavaDil dilSestavy = cadSoubor.SE_DefiniceDiluSestavy[nazevDiluSestavyKolekce];
            foreach (string param in dilSestavy.ParPozice.NazvyPouzitychParametru.Keys)
            {
              if (mapaOvlivnenychParametru.ContainsKey(param))
              {
                ((ZavislostNaParametru)mapaOvlivnenychParametru[param]).Zavislosti.
                  Add(new ZavislostNaParametru(null, nazevDiluSestavyKolekce,
                  new MistoUdalosti(MistoAplikace.eKonfCAD_3D, uzel, cadSoubor, null, nazevDiluSestavyKolekce)));
              }
            }
            foreach (string param in dilSestavy.ParOdstranit.NazvyPouzitychParametru.Keys)
            {
              if (mapaOvlivnenychParametru.ContainsKey(param))
              {
                ((ZavislostNaParametru)mapaOvlivnenychParametru[param]).Zavislosti.
                  Add(new ZavislostNaParametru(null, nazevDiluSestavyKolekce,
                  new MistoUdalosti(MistoAplikace.eKonfCAD_3D, uzel, cadSoubor, null, nazevDiluSestavyKolekce)));
              }
            }
          }
        }
      foreach (Uzel dite in uzel.Nodes)
      {
        UrcitZavislaPrirazeniDoCADSouboru(dite, mapaOvlivnenychParametru);
      }
    }

    /// <summary>
    /// Same pattern for DXF files, with shift and rotation included.
    /// </summary>
    private void UrcitZavislaPrirazeniDXFSoubory(Uzel uzel, Hashtable mapaOvlivnenychParametru)
    {
      if (uzel.DXFSoubory != null)
        foreach (CadSoubor dxfSoubor in uzel.DXFSoubory.PoleDXFSouboru)
        {
          foreach (string param in dxfSoubor.ParamCestaVKnihovne.NazvyPouzitychParametru.Keys)
          {
            if (mapaOvlivnenychParametru.ContainsKey(param))
            {
              ((ZavislostNaParametru)mapaOvlivnenychParametru[param]).Zavislosti.Add(
                new ZavislostNaParametru(dxfSoubor.ParamCestaVKnihovne,
                new MistoUdalosti(MistoAplikace.eKonfDXF, uzel, dxfSoubor, dxfSoubor.ParamCestaVKnihovne)));
            }
          }
          foreach (string param in dxfSoubor.ParamVyslednaCesta.NazvyPouzitychParametru.Keys)
          {
            if (mapaOvlivnenychParametru.ContainsKey(param))
            {
              ((ZavislostNaParametru)mapaOvlivnenychParametru[param]).Zavislosti.Add(
                new ZavislostNaParametru(dxfSoubor.ParamVyslednaCesta,
                new MistoUdalosti(MistoAplikace.eKonfDXF, uzel, dxfSoubor, dxfSoubor.ParamVyslednaCesta)));
            }
          }
          foreach (string param in dxfSoubor.ParamCestaRidiciTabulka.NazvyPouzitychParametru.Keys)
          {
            if (mapaOvlivnenychParametru.ContainsKey(param))
            {
              ((ZavislostNaParametru)mapaOvlivnenychParametru[param]).Zavislosti.Add(
                new ZavislostNaParametru(dxfSoubor.ParamCestaRidiciTabulka,
                new MistoUdalosti(MistoAplikace.eKonfDXF, uzel, dxfSoubor, dxfSoubor.ParamCestaRidiciTabulka)));
            }
          }
          foreach (string param in dxfSoubor.SE_paramMeritkoVykres.NazvyPouzitychParametru.Keys)
          {
            if (mapaOvlivnenychParametru.ContainsKey(param))
            {
              ((ZavislostNaParametru)mapaOvlivnenychParametru[param]).Zavislosti.Add(
                new ZavislostNaParametru(dxfSoubor.SE_paramMeritkoVykres,
                new MistoUdalosti(MistoAplikace.eKonfDXF, uzel, dxfSoubor, dxfSoubor.SE_paramMeritkoVykres)));
            }
          }
          foreach (string param in dxfSoubor.ParametrPosunX.NazvyPouzitychParametru.Keys)
          {
            if (mapaOvlivnenychParametru.ContainsKey(param))
            {
              ((ZavislostNaParametru)mapaOvlivnenychParametru[param]).Zavislosti.Add(
                new ZavislostNaParametru(dxfSoubor.ParametrPosunX,
                new MistoUdalosti(MistoAplikace.eKonfDXF, uzel, dxfSoubor, dxfSoubor.ParametrPosunX)));
            }
          }
          foreach (string param in dxfSoubor.ParametrPosunY.NazvyPouzitychParametru.Keys)
          {
            if (mapaOvlivnenychParametru.ContainsKey(param))
            {
              ((ZavislostNaParametru)mapaOvlivnenychParametru[param]).Zavislosti.Add(
                new ZavislostNaParametru(dxfSoubor.ParametrPosunY,
                new MistoUdalosti(MistoAplikace.eKonfDXF, uzel, dxfSoubor, dxfSoubor.ParametrPosunY)));
            }
          }
          foreach (string param in dxfSoubor.ParametrRotace.NazvyPouzitychParametru.Keys)
          {
            if (mapaOvlivnenychParametru.ContainsKey(param))
            {
              ((ZavislostNaParametru)mapaOvlivnenychParametru[param]).Zavislosti.Add(
                new ZavislostNaParametru(dxfSoubor.ParametrRotace,
                new MistoUdalosti(MistoAplikace.eKonfDXF, uzel, dxfSoubor, dxfSoubor.ParametrRotace)));
            }
          }
          // DXF assignments are also identified by key.
          foreach (string nazevParSoubor in dxfSoubor.Prirazeni.Keys)
          {
            foreach (string param in dxfSoubor.Prirazeni[nazevParSoubor].NazvyPouzitychParametru.Keys)
            {
              if (mapaOvlivnenychParametru.ContainsKey(param))
              {
                ((ZavislostNaParametru)mapaOvlivnenychParametru[param]).Zavislosti.
                  Add(new ZavislostNaParametru(nazevParSoubor, null,
                  new MistoUdalosti(MistoAplikace.eKonfDXF, uzel, dxfSoubor, nazevParSoubor, null)));
              }
            }
          }
          foreach (string nazevDiluSestavyKolekce in dxfSoubor.SE_DefiniceDiluSestavy.Keys)
          {
            CadSouborSestavaDil dilSestavy = dxfSoubor.SE_DefiniceDiluSestavy[nazevDiluSestavyKolekce];
            foreach (string param in dilSestavy.ParPozice.NazvyPouzitychParametru.Keys)
            {
              if (mapaOvlivnenychParametru.ContainsKey(param))
              {
                ((ZavislostNaParametru)mapaOvlivnenychParametru[param]).Zavislosti.
                  Add(new ZavislostNaParametru(null, nazevDiluSestavyKolekce,
                  new MistoUdalosti(MistoAplikace.eKonfDXF, uzel, dxfSoubor, null, nazevDiluSestavyKolekce)));
              }
            }
            foreach (string param in dilSestavy.ParOdstranit.NazvyPouzitychParametru.Keys)
            {
              if (mapaOvlivnenychParametru.ContainsKey(param))
              {
                ((ZavislostNaParametru)mapaOvlivnenychParametru[param]).Zavislosti.
                  Add(new ZavislostNaParametru(null, nazevDiluSestavyKolekce,
                  new MistoUdalosti(MistoAplikace.eKonfDXF, uzel, dxfSoubor, null, nazevDiluSestavyKolekce)));
              }
            }
          }
        }
      foreach (Uzel dite in uzel.Nodes)
      {
        UrcitZavislaPrirazeniDXFSoubory(dite, mapaOvlivnenychParametru);
      }
    }

    /// <summary>
    /// Attachment parameters are attached with the attachment's location.
    /// </summary>
    private void UrcitZavislaPrirazeniPrilohy(Uzel uzel, Hashtable mapaOvlivnenychParametru)
    {
      if (uzel.Prilohy != null)
        foreach (Priloha priloha in uzel.Prilohy.PolePriloh)
        {
          foreach (string param in priloha.ParamCestaVKnihovne.NazvyPouzitychParametru.Keys)
          {
            if (mapaOvlivnenychParametru.ContainsKey(param))
            {
              ((ZavislostNaParametru)mapaOvlivnenychParametru[param]).Zavislosti.Add(
                new ZavislostNaParametru(priloha.ParamCestaVKnihovne,
                new MistoUdalosti(MistoAplikace.eKonfPrilohy, uzel, priloha, priloha.ParamCestaVKnihovne)));
            }
          }
          foreach (string param in priloha.ParamVyslednaCesta.NazvyPouzitychParametru.Keys)
          {
            if (mapaOvlivnenychParametru.ContainsKey(param))
            {
              ((ZavislostNaParametru)mapaOvlivnenychParametru[param]).Zavislosti.Add(
                new ZavislostNaParametru(priloha.ParamVyslednaCesta,
                new MistoUdalosti(MistoAplikace.eKonfPrilohy, uzel, priloha, priloha.ParamVyslednaCesta)));
            }
          }
          foreach (string param in priloha.PodminkaPlatnosti.NazvyPouzitychParametru.Keys)
          {
            if (mapaOvlivnenychParametru.ContainsKey(param))
            {
              ((ZavislostNaParametru)mapaOvlivnenychParametru[param]).Zavislosti.Add(
                new ZavislostNaParametru(priloha.PodminkaPlatnosti,
                new MistoUdalosti(MistoAplikace.eKonfPrilohy, uzel, priloha, priloha.PodminkaPlatnosti)));
            }
          }
          foreach (string param in priloha.ParamKomentar.NazvyPouzitychParametru.Keys)
          {
            if (mapaOvlivnenychParametru.ContainsKey(param))
            {
              ((ZavislostNaParametru)mapaOvlivnenychParametru[param]).Zavislosti.Add(
                new ZavislostNaParametru(priloha.ParamKomentar,
                new MistoUdalosti(MistoAplikace.eKonfPrilohy, uzel, priloha, priloha.ParamKomentar)));
            }
          }
        }
      foreach (Uzel dite in uzel.Nodes)
      {
        UrcitZavislaPrirazeniPrilohy(dite, mapaOvlivnenychParametru);
      }
    }

    /// <summary>
    /// Entity and region parameters are attached with the entity or region location.
    /// </summary>
    private void UrcitZavislaPrirazeniSchemata(Uzel uzel, Hashtable mapaOvlivnenychParametru)
    {
      if (uzel.SchemataGeometrieEntity != null)
        foreach (Entita entita in uzel.SchemataGeometrieEntity.SeznamEntit)
        {
          foreach (string param in entita.PodminkaPlatnosti.NazvyPouzitychParametru.Keys)
          {
            if (mapaOvlivnenychParametru.ContainsKey(param))
            {
              ((ZavislostNaParametru)mapaOvlivnenychParametru[param]).Zavislosti.Add(
                new ZavislostNaParametru(entita.PodminkaPlatnosti,
                new MistoUdalosti(MistoAplikace.eKonfSchemataEntity, uzel, entita, entita.PodminkaPlatnosti)));
            }
          }
          // The extra entity parameters are checked first, then every point's four values.
          foreach (Parametr par in entita.VratParametryProVypocet())
          {
            foreach (string param in par.NazvyPouzitychParametru.Keys)
            {
              if (mapaOvlivnenychParametru.ContainsKey(param))
              {
                ((ZavislostNaParametru)mapaOvlivnenychParametru[param]).Zavislosti.Add(
                  new ZavislostNaParametru(par,
                  new MistoUdalosti(MistoAplikace.eKonfSchemataEntity, uzel, entita, par)));
              }
            }
          }
          // Each point coordinate, length and angle is checked separately.
          foreach (EntitaBod bod in entita.VratBodyProVypocet())
          {
            foreach (string param in bod.X.NazvyPouzitychParametru.Keys)
            {
              if (mapaOvlivnenychParametru.ContainsKey(param))
              {
                ((ZavislostNaParametru)mapaOvlivnenychParametru[param]).Zavislosti.Add(
                  new ZavislostNaParametru(bod.X,
                  new MistoUdalosti(MistoAplikace.eKonfSchemataEntity, uzel, entita, bod.X)));
              }
            }
            foreach (string param in bod.Y.NazvyPouzitychParametru.Keys)
            {
              if (mapaOvlivnenychParametru.ContainsKey(param))
              {
                ((ZavislostNaParametru)mapaOvlivnenychParametru[param]).Zavislosti.Add(
                  new ZavislostNaParametru(bod.Y,
                  new MistoUdalosti(MistoAplikace.eKonfSchemataEntity, uzel, entita, bod.Y)));
              }
            }
            foreach (string param in bod.Delka.NazvyPouzitychParametru.Keys)
            {
              if (mapaOvlivnenychParametru.ContainsKey(param))
              {
                ((ZavislostNaParametru)mapaOvlivnenychParametru[param]).Zavislosti.Add(
                  new ZavislostNaParametru(bod.Delka,
                  new MistoUdalosti(MistoAplikace.eKonfSchemataEntity, uzel, entita, bod.Delka)));
              }
            }
            foreach (string param in bod.Uhel.NazvyPouzitychParametru.Keys)
            {
              if (mapaOvlivnenychParametru.ContainsKey(param))
              {
                ((ZavislostNaParametru)mapaOvlivnenychParametru[param]).Zavislosti.Add(
                  new ZavislostNaParametru(bod.Uhel,
                  new MistoUdalosti(MistoAplikace.eKonfSchemataEntity, uzel, entita, bod.Uhel)));
              }
            }
          }
        }
      // Regions are checked for colour and return ID.
      if (uzel.SchemataRegiony != null)
        foreach (SchemataRegion region in uzel.SchemataRegiony.SeznamRegionu)
        {
          foreach (string param in region.ParBarva.NazvyPouzitychParametru.Keys)
          {
            if (mapaOvlivnenychParametru.ContainsKey(param))
            {
              ((ZavislostNaParametru)mapaOvlivnenychParametru[param]).Zavislosti.Add(
                new ZavislostNaParametru(region.ParBarva,
                new MistoUdalosti(MistoAplikace.eKonfSchemataRegiony, uzel, region, region.ParBarva)));
            }
          }
          foreach (string param in region.ParNavratoveID.NazvyPouzitychParametru.Keys)
          {
            if (mapaOvlivnenychParametru.ContainsKey(param))
            {
              ((ZavislostNaParametru)mapaOvlivnenychParametru[param]).Zavislosti.Add(
                new ZavislostNaParametru(region.ParNavratoveID,
                new MistoUdalosti(MistoAplikace.eKonfSchemataRegiony, uzel, region, region.ParNavratoveID)));
            }
          }
        }
      foreach (Uzel dite in uzel.Nodes)
      {
        UrcitZavislaPrirazeniSchemata(dite, mapaOvlivnenychParametru);
      }
    }
    #endregion
    #region UZIVATELSKE VSTUPY
    public void NajitUzivatelskeVstupy(Dictionary<int, List<uiUzivVstup>> mapaUzivVstupu)
    {
      // Collected in evaluation order first, then distributed into groups, so each group's list
      // keeps that order.
      List<uiUzivVstup> tempPole = new List<uiUzivVstup>();
      NajitUzivatelskeVstupyVPoradiVyhodnoceni(tempPole);
      // Lists already in the caller's map are extended, not replaced.
      foreach (uiUzivVstup uzivVstup in tempPole)
      {
        // A group's list is created the first time one of its inputs appears.
        if (!mapaUzivVstupu.ContainsKey(uzivVstup.Skupina))
        {
          //libovolný seznam zřízen v mapě tabulek
          mapaUzivVstupu.Add(uzivVstup.Skupina, new List<uiUzivVstup>());
        }
        // Key is the control's Skupina value.
        mapaUzivVstupu[uzivVstup.Skupina].Add(uzivVstup);
      }
    }

    public void NajitUzivatelskeVstupyVPoradiVyhodnoceni(List<uiUzivVstup> seznamUzivVstupu)
    {
      // uživatelské vstupy se hledají ve frontě řešení a v připojených podstromech
      foreach (Parametr param in m_frontaVyresenychParametru)
      {
        // Tables and graphs carry no user-input controls here.
        if (param is ParametrReseniSkupinyTab || param is ParametrReseniGrafu) continue;

        // An attached tree's inputs are inserted at the placeholder's position, which is where the
        // subtree is solved.
        if (param is ParametrReseniPodstromu)
        {
          ParametrReseniPodstromu paramPodstrom = (ParametrReseniPodstromu)param;
          // Unattached links contribute nothing.
          if (paramPodstrom.UzelPropojeni.PripojenyStrom != null)
            paramPodstrom.UzelPropojeni.PripojenyStrom.VypocetParametru.NajitUzivatelskeVstupyVPoradiVyhodnoceni(seznamUzivVstupu);
          continue;
        }

        // Position parameters are skipped.
        if (param is ParametrPozice) continue;
        // Only parameters with a bound control contribute.
        if (param.KontrolkaUzivatelskyVstup != null)
        {
          // Refreshes the control's error flag from the parameter's state as a side effect of the
          // search.
          param.KontrolkaUzivatelskyVstup.Chyba = param.NespoctenChyba;
          seznamUzivVstupu.Add(param.KontrolkaUzivatelskyVstup);
        }
      }
    }

    public object VratHodnotuKonstantyBezZmenyParametru(Parametr konstanta)
    {
      // Delegates to the solver, which evaluates the constant without modifying the parameter
      // passed in.
      return m_resitel.VratHodnotuKonstantyBezZmenyVParametru(konstanta);
    }
    #endregion

    #region Veci co nenachazi jinde

    /// <summary>
    /// Static solver tables exposed through the instance for callers that hold only this object.
    /// </summary>
    public Hashtable MapaZnamychFunkci
    {
      get
      {
        // Returns the static Hashtable itself, shared by every instance.
        return Resitel.MapaZnamychFunkci;
      }
    }

    public Hashtable MapaZnamychKonstant
    {
      get
      {
        return Resitel.MapaZnamychKonstant;
      }
    }

    public Hashtable MapaZnamychOperatoru
    {
      get
      {
        return Resitel.MapaZnamychOperatoru;
      }
    }
    #endregion
  }
}
