/*
 * Manages the ordered parameters of one group type that belong to one node, and keeps them in step
 * with the matching node in every other tree loaded from the same file. Each editing method finds
 * the node's position in its own tree, walks all trees from that file, finds the node at the same
 * position and asks it for the target group of this type. It applies the change at the same list
 * index and then marks the tree as edited. Because edits are mirrored by index, the groups in all
 * those trees must keep the same order and length. Value changes go through each tree's parameter
 * calculation, and a single recalculation starts only after every tree is updated.
 */
using System;
using System.Collections;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;

namespace evriVan
{
  public class SkupinaParametru
  {
    /// <summary>
    /// Left at the enum's default value when a group is read without a valid TYP_SKUPINY line.
    /// </summary>
    TypParametru m_typSkupiny;
    Uzel m_uzel;
    ArrayList m_seznamParametru = new ArrayList();

    /// <summary>
    /// Used by Nacitani, which fills in the type from the saved lines afterwards.
    /// </summary>
    private SkupinaParametru(Uzel uzel)
    {
      m_uzel = uzel;
    }

    public SkupinaParametru(TypParametru typSkupiny, Uzel uzel)
    {
      m_typSkupiny = typSkupiny;
      m_uzel = uzel;
    }

    /// <summary>
    /// Copies the type and each ordinary parameter into a new group for another node; table-group
    /// and graph solution parameters are left out, the same two kinds VratInfoProUlozeni does not
    /// write.
    /// </summary>
    public SkupinaParametru(SkupinaParametru kopie, Uzel uzel)
    {
      m_typSkupiny = kopie.m_typSkupiny;
      m_uzel = uzel;
      foreach (Parametr parametr in kopie.m_seznamParametru)
      {
        if (!(parametr is ParametrReseniSkupinyTab) && ! (parametr is ParametrReseniGrafu))
        {
          m_seznamParametru.Add(new Parametr(parametr));
        }
      }
    }

    /// <summary>
    /// Funkce zařadí nový parametr do seznamu parametrů. Parametr je zařazen před parametr předparametr, je-li předparametr null, zařadí se parametr na konec seznamu parametrů.
    /// Funkce nepromítne změnu do ostatních stromů ze stejného souboru.
    /// </summary>
    public void VlozitParametrPredPouzeTatoInstance(Parametr novyParametr, Parametr predParametr)
    {
      // The index is taken from this group's list but applied to the target group, so predParametr
      // must be in this list; otherwise IndexOf gives -1 and Insert throws.
      int index = (predParametr != null) ? m_seznamParametru.IndexOf(predParametr) : -1;
     
      Uzel vlastniUzel = m_uzel;
      SkupinaParametru cilovaSkupina = vlastniUzel.UrcitCilovouSkupinuParametru(m_typSkupiny);

      if (predParametr == null)
      {
        cilovaSkupina.Parametry.Add(novyParametr);
      }
      else
      {
        cilovaSkupina.Parametry.Insert(index, novyParametr);
      }
      vlastniUzel.Strom.VypocetParametru.ZaraditNovyParametrDoVypoctu(novyParametr, true);
      // Unlike VlozitParametrPred, only this node's tree changes and the unique numbers are not
      // cleared.
      vlastniUzel.Strom.StromEditovanOdPoslednihoUlozeni = true;
    }

    public void VlozitParametrPred(Parametr novyParametr, Parametr predParametr)
    {
      // The index from this list is reused in every tree's group, which relies on all of them
      // sharing the same order.
      int index = (predParametr != null) ? m_seznamParametru.IndexOf(predParametr) : -1;
      ArrayList pozice = m_uzel.Strom.VratPoziciUzluVeStromuPodleID(m_uzel);
      foreach (Strom strom in m_uzel.Strom.NajdiPoleStromuZeStejnehoSouboru(m_uzel.Strom,true))
      {
        Uzel vlastniUzel = strom.VratUzelNaPozici(pozice);
        SkupinaParametru cilovaSkupina = vlastniUzel.UrcitCilovouSkupinuParametru(m_typSkupiny);
        // The group this call was made on receives the caller's object; each other tree gets its
        // own copy, so those trees do not share the caller's instance.
        Parametr param = (cilovaSkupina == this) ? novyParametr : new Parametr(novyParametr);
        
        if (predParametr == null)
        {
          cilovaSkupina.Parametry.Add(param);
        }
        else
        {
          cilovaSkupina.Parametry.Insert(index, param);
        }
        strom.VypocetParametru.ZaraditNovyParametrDoVypoctu(param, true);
      }
      m_uzel.Strom.StromEditovanOdPoslednihoUlozeni = true;

      // Here only property groups clear the tree's unique numbers when the number database is
      // available, whereas OdstranitParametr clears them for any group type.
      if (evriVanView.DostupnostDatabaseCisel && m_typSkupiny == TypParametru.eVlastnost)
      {
        m_uzel.Strom.UnikatniCisla.VymazatUnikatniCisla();
      }     
    }

    /// <summary>
    /// Zjistí zda lze parametr mazat (je splněn dotaz tohoto parametru na referenco jako počet používajících) 
    /// </summary>
    public bool LzeParametrSmazat(Parametr parametr)
    {
      // A public input parameter cannot be deleted while any tree from the same file assigns to
      // its name in the connecting node. An output parameter cannot be deleted while any return
      // parameter's formula is exactly its name. Otherwise deletion needs a reference count of
      // zero.
      if (parametr.TypParam == TypParametru.eVstupniParamVerejny && m_uzel.Strom.PropojovaciUzel != null)
      {
        foreach (Strom strom in m_uzel.Strom.NajdiPoleStromuZeStejnehoSouboru(m_uzel.Strom, true))
        {
          if (strom.PropojovaciUzel.MapaPrirazeniDoVstupnichParam.ContainsKey(parametr.Nazev))
          {
            return false;
          }
        }
      }
      else if (parametr.TypParam == TypParametru.eVystupniParametr && m_uzel.Strom.PropojovaciUzel != null)
      {

        foreach (Strom strom in m_uzel.Strom.NajdiPoleStromuZeStejnehoSouboru(m_uzel.Strom, true))
        {
          foreach (Parametr vystParam in strom.PropojovaciUzel.NavratoveParametry.Parametry)
          {
            if (parametr.Nazev == vystParam.Vzorec)
            {
              return false;
            }
          }
        }
      }
    
      return parametr.PocetReferenci == 0;
    }


    public void OdstranitParametr(Parametr parametr)
    {
      // Removal uses the index from this list in every tree and tells each tree's calculation that
      // the parameter no longer exists.
      int index = m_seznamParametru.IndexOf(parametr);
      ArrayList pozice = m_uzel.Strom.VratPoziciUzluVeStromuPodleID(m_uzel);
      foreach (Strom strom in m_uzel.Strom.NajdiPoleStromuZeStejnehoSouboru(m_uzel.Strom,true))
      {
        Uzel vlastniUzel = strom.VratUzelNaPozici(pozice);
        SkupinaParametru cilovaSkupina = vlastniUzel.UrcitCilovouSkupinuParametru(m_typSkupiny);
        Parametr param = (Parametr)cilovaSkupina.Parametry[index];
        cilovaSkupina.Parametry.RemoveAt(index);
        strom.VypocetParametru.VymazatZaznamExistenceParametru(param);
      }
      m_uzel.Strom.StromEditovanOdPoslednihoUlozeni = true;

      if (evriVanView.DostupnostDatabaseCisel)
      {
        m_uzel.Strom.UnikatniCisla.VymazatUnikatniCisla();
      }
    }

    /// <summary>
    /// Posune volaný parametr v seznamu parametrů nahoru nebo dolů, dle flagu bNahoru. Vrací index parametru v sadě po posunutí.
    /// </summary>
    public int PosunParametru(Parametr parametr, bool bNahoru)
    {
      // Moving the first item up or the last item down returns the current index and changes
      // nothing, not even the edited flag.
      int indexParamPred = m_seznamParametru.IndexOf(parametr);
      int indexParamZa = indexParamPred;
      if (bNahoru)
      {
        if (indexParamPred == 0)
        {
          return indexParamPred;
        }
        indexParamZa = indexParamPred - 1;
      }
      else
      {
        if (indexParamPred == m_seznamParametru.Count - 1)
        {
          return indexParamPred;
        }
        indexParamZa = indexParamPred + 1;
      }
      // For A, B, C with B moved up, indexParamPred is 1 and indexParamZa is 0. RemoveAt(1) leaves
      // A, C, Insert(0, B) gives B, A, C, and the solve queue swaps B with A.
      ArrayList pozice = m_uzel.Strom.VratPoziciUzluVeStromuPodleID(m_uzel);
      foreach (Strom strom in m_uzel.Strom.NajdiPoleStromuZeStejnehoSouboru(m_uzel.Strom, true))
      {
        Uzel vlastniUzel = strom.VratUzelNaPozici(pozice);
        SkupinaParametru sk = vlastniUzel.UrcitCilovouSkupinuParametru(m_typSkupiny);
        Parametr param = (Parametr) sk.Parametry[indexParamPred];
        Parametr paramZa = (Parametr) sk.Parametry[indexParamZa];
        sk.Parametry.RemoveAt(indexParamPred);
        sk.Parametry.Insert(indexParamZa, param);
        strom.VypocetParametru.ProhoditParametryVeFronteReseni(param, paramZa);

        // When both swapped items are table-group solution parameters, the node's list of table
        // groups shifts by one in the same direction, so it keeps the parameters' order.
        if (param is ParametrReseniSkupinyTab && paramZa is ParametrReseniSkupinyTab)
        {
          ParametrReseniSkupinyTab paramSkupiny = (ParametrReseniSkupinyTab) param;
          int index = vlastniUzel.Tabulky.Skupiny.IndexOf(paramSkupiny.SkupinaTabulek);
          vlastniUzel.Tabulky.Skupiny.RemoveAt(index);

          if (bNahoru)
          {
            vlastniUzel.Tabulky.Skupiny.Insert(index - 1, paramSkupiny.SkupinaTabulek);
          }
          else
          {
            vlastniUzel.Tabulky.Skupiny.Insert(index + 1, paramSkupiny.SkupinaTabulek);
          }
        }
      }
      m_uzel.Strom.StromEditovanOdPoslednihoUlozeni = true;
      return indexParamZa;
    }


    /// <summary>
    /// Funkce pro editování prvků seznamu - pozor, nemění se pole, nové objekty se nevytvářejí, vlastně se ani neprohazují, jen se pracuje s proměnnými
    /// </summary>
    public void UpravitParametr(Parametr parametr, string novyNazev, string novyKomentar, bool bJeKonstanta, bool bJeVerejny, Object novyTyp, string novyVzorec, Chyby chyby)
    {
      // bDoslouchat means something differs and must be written to every tree; bPrepocitat means
      // the formula or property type changed and values must be recalculated afterwards.
      bool bDoslouchat = false;
      bool bPrepocitat = false;
      if (parametr.Vzorec != novyVzorec || (parametr.TypParam == TypParametru.eVlastnost && parametr.VlastnostTyp != novyTyp))
      {
        bDoslouchat = bPrepocitat = true;
      }
      if (parametr.Nazev != novyNazev || parametr.Komentar != novyKomentar || parametr.JeVerejny != bJeVerejny || parametr.JeKonstanta != bJeKonstanta)
      {
        bDoslouchat = true;
      }
      // && binds tighter than ||, so property parameters compare their property type and others
      // compare their parameter type. novyTyp must be a TypVlastnosti for property parameters and
      // a TypParametru otherwise, or the cast throws.
      if (parametr.TypParam == TypParametru.eVlastnost && parametr.VlastnostTyp != (TypVlastnosti)novyTyp || parametr.TypParam != TypParametru.eVlastnost && parametr.TypParam != (TypParametru)novyTyp)
      {
        bDoslouchat = true;
      }
      if (!bDoslouchat)
      {
        return;
      }
      int index = m_seznamParametru.IndexOf(parametr);
      ArrayList pozice = m_uzel.Strom.VratPoziciUzluVeStromuPodleID(m_uzel);
      foreach (Strom strom in m_uzel.Strom.NajdiPoleStromuZeStejnehoSouboru(m_uzel.Strom, true))
      {
        Uzel vlastniUzel = strom.VratUzelNaPozici(pozice);
        SkupinaParametru cilovaSkupina = vlastniUzel.UrcitCilovouSkupinuParametru(m_typSkupiny);
        Parametr param = (Parametr)cilovaSkupina.Parametry[index];

        param.Komentar = novyKomentar;
        param.JeVerejny = bJeVerejny;
        param.JeKonstanta = bJeKonstanta;
        if (param.TypParam == TypParametru.eVlastnost)
        {          
          param.VlastnostTyp = (TypVlastnosti)novyTyp;
        }
        else
        {
          param.TypParam = (TypParametru) novyTyp;
        }
        // The name is compared per tree and changed through that tree's calculation rather than
        // assigned directly.
        if (param.Nazev != novyNazev)
        {
          strom.VypocetParametru.PrejmenovatParametr(param, novyNazev);
        }
        if (bPrepocitat)
        {
          // Formulas are only replaced here, without recalculating; one recalculation follows once
          // all trees are updated.
          strom.VypocetParametru.AktualizatVzorecParametruBezPrepoctu(param, novyVzorec);
        }
      }
      m_uzel.Strom.StromEditovanOdPoslednihoUlozeni = true;
      if (bPrepocitat)
      {
        Chyby chybyPrepocet = new Chyby();
        // The recalculation starts from the main tree with the originating tree and the edited
        // parameter. Its errors are collected separately and then merged into the caller's list.
        m_uzel.Strom.NajdiHlavniStrom().VypocetParametru.ZahajitNovyPrepocetNaZakladeZmenyPar(new Dictionary<string, Prirazeni>(), m_uzel.Strom, parametr, chybyPrepocet, null, false);
        chyby.ZapisChyby(chybyPrepocet);
      }
    }

    public bool UpravitParametrNazev(Parametr parametr, string novyNazev, Chyby chyby)
    {
      // The rename is checked only against this node's own tree before the change is mirrored to
      // the others.
      if (  ! m_uzel.Strom.VypocetParametru.LzeParametrPrejmenovat(parametr, novyNazev, chyby))
      {
        return false;
      }
      // UpravitParametr takes the type as an object: the property type for property parameters and
      // the parameter type otherwise. The wrappers below build it the same way and pass every
      // other field unchanged.
      Object novyTypParam = parametr.TypParam;
      if (parametr.TypParam == TypParametru.eVlastnost)
      {
        novyTypParam = parametr.VlastnostTyp;
      }
      UpravitParametr(parametr, novyNazev, parametr.Komentar, parametr.JeKonstanta, parametr.JeVerejny, novyTypParam, parametr.Vzorec, chyby);
      return true;
    }

    public bool UpravitParametrVzorec(Parametr parametrUpravovany, string vzorec, Chyby chyby)
    {
      Parametr paramPredchozi = null;
      // The parameter listed just before this one is the predecessor used in validation; the first
      // parameter has none unless the case below applies.
      int index = m_seznamParametru.IndexOf(parametrUpravovany);
      if (index > 0)
      {
        paramPredchozi = (Parametr) m_seznamParametru[index - 1];
      }
      // KATALOG: První parametr ve skupině vlastností je můžnost- a lze mu nastavit vzorec , který závisí na vybrané materiálové jednotce.
      // PROTOŽE neexistuje závislost NA, ŽE VLASTNOST MNOŽSTVÍ JE PRVNÍ, UVAŽUJ JI JAKO PREDCHOZI!
      if (paramPredchozi == null && evriVanView.DostupnostDatabaseCisel && m_typSkupiny == TypParametru.eVlastnost)
      {
        if (m_uzel.TypUzlu == TypUzlu.eDil || m_uzel.TypUzlu == TypUzlu.eSestava)
        {
          paramPredchozi = m_uzel.UC_VlastnostMnozstviMernaJedn;
        }
      }
      // The formula is first adjusted for the constant flag and then checked on a temporary copy,
      // so a rejected formula leaves the real parameter untouched.
      vzorec = m_uzel.Strom.VypocetParametru.UpravitVzorecPodleNastaveniKonstanty(vzorec, parametrUpravovany.JeKonstanta);

      Parametr paramDocasny = new Parametr(parametrUpravovany);
      paramDocasny.Vzorec = vzorec;
      ChybyBlok chybyBlok = new ChybyBlok();
      // Output-parameter groups are validated in output mode. On failure the collected errors are
      // exported with this parameter and node as context, and nothing is changed.
      if (!m_uzel.Strom.VypocetParametru.ValidovatNezarazenyParametr(m_uzel, paramPredchozi, paramDocasny, chybyBlok, m_typSkupiny == TypParametru.eVystupniParametr, null))
      {
        chybyBlok.ExportovatChyby(chyby, new ChybaParametrUzel(RezimVystupu.eRezim1, "", TypChyby.eChyba, parametrUpravovany, m_uzel));
        return false;
      }
      Object novyTypParam = parametrUpravovany.TypParam;
      if (parametrUpravovany.TypParam == TypParametru.eVlastnost)
      {
        novyTypParam = parametrUpravovany.VlastnostTyp;
      }
      UpravitParametr(parametrUpravovany, parametrUpravovany.Nazev, parametrUpravovany.Komentar, parametrUpravovany.JeKonstanta, parametrUpravovany.JeVerejny, novyTypParam, vzorec, chyby);
      return true;
    }

    public void UpravitParametrKomentar(Parametr parametr, string komentar, Chyby chyby)
    {
      Object novyTypParam = parametr.TypParam;
      if (parametr.TypParam == TypParametru.eVlastnost)
      {
        novyTypParam = parametr.VlastnostTyp;
      }
      UpravitParametr(parametr, parametr.Nazev, komentar, parametr.JeKonstanta, parametr.JeVerejny, novyTypParam, parametr.Vzorec, chyby);
    }

    public void UpravitParametrKonstanta(Parametr parametr, bool bJeKonstanta, Chyby chyby)
    {
      Object novyTypParam = parametr.TypParam;
      if (parametr.TypParam == TypParametru.eVlastnost)
      {
        novyTypParam = parametr.VlastnostTyp;
      }
      // Toggling the constant flag can rewrite the formula, and in that case UpravitParametr also
      // starts a recalculation.
      string vzorec = m_uzel.Strom.VypocetParametru.UpravitVzorecPodleNastaveniKonstanty(parametr.Vzorec, bJeKonstanta);
      UpravitParametr(parametr, parametr.Nazev, parametr.Komentar, bJeKonstanta, parametr.JeVerejny, novyTypParam, vzorec, chyby);
    }


    public void UpravitParametrVerejeny(Parametr parametr, bool bJeVerejny, Chyby chyby)
    {
      Object novyTypParam = parametr.TypParam;
      if (parametr.TypParam == TypParametru.eVlastnost)
      {
        novyTypParam = parametr.VlastnostTyp;
      }
      UpravitParametr(parametr, parametr.Nazev, parametr.Komentar, parametr.JeKonstanta, bJeVerejny, novyTypParam, parametr.Vzorec, chyby);
    }

    public void UpravitParametrTyp(Parametr parametr, Object typ, Chyby chyby)
    {
      UpravitParametr(parametr, parametr.Nazev, parametr.Komentar, parametr.JeKonstanta, parametr.JeVerejny, typ, parametr.Vzorec, chyby);
    }
    /// <summary>
    /// Lze parametry prohodit? Parametr paramZa (ani podmínky jeho tabulek či parametry jeho grafu) nesmí používat parametr paramPred.
    /// </summary>
    public bool MohouBytParametryProhozeny(Parametr paramPred, Parametr paramZa)
    {
      // Besides paramZa's own used names, a table-group solution parameter also checks each
      // table's validity condition, and a graph solution parameter checks every parameter of its
      // graph objects. Any use of paramPred's name forbids the swap.
      if (paramZa is ParametrReseniSkupinyTab)
      {
        ParametrReseniSkupinyTab parZaTab = (ParametrReseniSkupinyTab) paramZa;
        foreach (TabulkaVeSkupine tabSk in parZaTab.SkupinaTabulek.Tabulky)
        {
          if (tabSk.PodminkaPlatnosti.NazvyPouzitychParametru.ContainsKey(paramPred.Nazev))
          {
            return false;
          }
        }
      }
      else if (paramZa is ParametrReseniGrafu)
      {
        ParametrReseniGrafu parZaGraf = (ParametrReseniGrafu) paramZa;
        foreach (Parametr param in parZaGraf.Graf.VratParametryVsechObjektu())
        {
          if (param.NazvyPouzitychParametru.ContainsKey(paramPred.Nazev))
          {
            return false;
          }
        }
      }
      return ! paramZa.NazvyPouzitychParametru.ContainsKey(paramPred.Nazev);
    }

    # region Získávání a nacitani
    public TypParametru TypSkupiny
    {
      get
      {
        return m_typSkupiny;
      }
    }

    public ArrayList Parametry
    {
      get
      {
        return m_seznamParametru;
      }
    }

    public Uzel Uzel
    {
      get
      {
        return m_uzel;
      }
    }

    /// <summary>
    /// Marker lines that delimit the saved group and its parameter block; callers may pass another
    /// start and end pair to VratInfoProUlozeni.
    /// </summary>
    public const string UKLADANI_START = "[SKUPINA_PAR]";
    public const string UKLADANI_KONEC = "[KONEC_SKUPINA_PAR]";
    public const string UKLADANI_PARAMETRY_START = "[PARAMETRY]";
    public const string UKLADANI_PARAMETRY_KONEC = "[KONEC_PARAMETRY]";
    public const string UKLADANI_VSTUPVEREJNE_START = "[VSTUPVEREJNEPARAMETRY]";
    public const string UKLADANI_VSTUPVEREJNE_KONEC = "[KONEC_VSTUPVEREJNEPARAMETRY]";
    public const string UKLADANI_VSTUPKONSTANTY_START = "[VSTUPKONSTANTYPARAMETRY]";
    public const string UKLADANI_VSTUPKONSTANTY_KONEC = "[KONEC_VSTUPKONSTANTYPARAMETRY]";

    internal string VratInfoProUlozeni(string znackaStart = UKLADANI_START, string znackaKonec = UKLADANI_KONEC)
    {
      StringBuilder infoUzel = new StringBuilder();
      // Each marker line and the TYP_SKUPINY line go through Sifrovani.ZasifrujRetezec and end
      // with CRLF; parameter blocks are appended exactly as Parametr.VratInfoProUlozeni returns
      // them.
      infoUzel.Append(Sifrovani.ZasifrujRetezec(znackaStart) + "\r\n");

      infoUzel.Append(Sifrovani.ZasifrujRetezec(string.Format("{0}{1}{2}", "TYP_SKUPINY", "\t", m_typSkupiny.ToString())));
      infoUzel.Append("\r\n");

      infoUzel.Append(Sifrovani.ZasifrujRetezec(UKLADANI_PARAMETRY_START) + "\r\n");
      foreach (Parametr parametr in m_seznamParametru)
      {
        if ( ! (parametr is ParametrReseniSkupinyTab) && !(parametr is ParametrReseniGrafu )) //Parametry reseni skupin tabulek se nenacitaji pomoci tohoto postupu ale pomoci postupu pro tabulky
        {
          infoUzel.Append(parametr.VratInfoProUlozeni());
        }
      }
      infoUzel.Append(Sifrovani.ZasifrujRetezec(UKLADANI_PARAMETRY_KONEC) + "\r\n");
      infoUzel.Append(Sifrovani.ZasifrujRetezec(znackaKonec) + "\r\n");
      return infoUzel.ToString();
    }

    /// <summary>
    /// Nacitani VCD souboru - zacatek i konec odpovidá standardnímu nacitani, pouze se z nich nevybere asociativní strnuktura, ale přidava se do skCil
    /// </summary>
    internal static void NacitaniVCD(ArrayList radky, Uzel uzel, SkupinaParametru skCil, Chyby chyby)
    {

      // Parses with a fresh, empty property-type list and appends every parsed parameter to skCil.
      // The temporary group is discarded, but parsing still registers the parameters in the node's
      // tree calculation.
      foreach (Parametr param in Nacitani(radky, uzel, new SeznamTypuVlastnosti(), chyby).Parametry)
      {
          skCil.Parametry.Add(param);       
      }
    }


    internal static SkupinaParametru Nacitani(ArrayList radky, Uzel uzel, SeznamTypuVlastnosti seznamTypuVlastnosti, Chyby chyby)
    {
      SkupinaParametru skupParametru = new SkupinaParametru(uzel);
      // Lines are compared verbatim with the plain markers. The TYP_SKUPINY line is recognised
      // wherever it appears in radky.
      for (int i = 0; i < radky.Count; i++)
      {
        string radek = radky[i].ToString();
        if (radek == UKLADANI_PARAMETRY_START)
        {
          ArrayList radkyParametru = null;
          // From the [PARAMETRY] line the inner loop runs to the end of radky instead of stopping
          // at the end marker. It collects the lines between each [PARAMETR] and [KONEC_PARAMETR]
          // pair and ignores lines outside such a pair.
          for (int j = i + 1; j < radky.Count; j++)
          {
            radek = radky[j].ToString();
            if (radek == "[PARAMETR]")
            {
              radkyParametru = new ArrayList();
            }
            else if (radek == "[KONEC_PARAMETR]" && radkyParametru != null)
            {
              Parametr parametr = Parametr.Nacitani(radkyParametru, seznamTypuVlastnosti);
              if (parametr != null)
              {
                skupParametru.Parametry.Add(parametr);
                // Output parameters skip the duplicate check and are always registered. Other
                // parameters are registered only if their name is not yet defined; otherwise a
                // critical error is recorded while the parameter stays in the group.
                if (parametr.TypParam != TypParametru.eVystupniParametr && uzel.Strom.VypocetParametru.JeParametrDefinovan(parametr.Nazev))
                {
                  chyby.ZapisChybu( new ChybaParametrUzel(RezimVystupu.eRezim1, "KRITICKÁ CHYBA: ve struktuře existují dva parametry se shodným jménem '" + parametr.Nazev + "'.", TypChyby.eChyba, parametr, uzel));
                }
                else
                {
                  uzel.Strom.VypocetParametru.ZaznamenatExistenciParametru(parametr);
                }
              }
              radkyParametru = null;
            }
            else if (radkyParametru != null)
            {
              radkyParametru.Add(radek);
            }
          }
        }
        else if (radek.StartsWith("TYP_SKUPINY"))
        {
          string[] parDva = radek.Split(new string[] { "\t" }, StringSplitOptions.None);
          // The line must split on the tab into exactly two parts, and the second must be an
          // exact, case-sensitive enum name; otherwise the type keeps its default.
          if (parDva.Length == 2 && Enum.IsDefined(typeof(TypParametru), parDva[1]))
          {
            skupParametru.m_typSkupiny = (TypParametru)Enum.Parse(typeof(TypParametru), parDva[1]);
          }
        }
      }
      return skupParametru;
    }

    internal void NajitVyskytParametru(Parametr parametr, ref ArrayList poleVysledku)
    {
      foreach (Parametr param in m_seznamParametru)
      {
        // The defining entry is inserted at the front of the results and uses are appended, so the
        // definition always comes first.
        if (param == parametr) // už není potřeba kontrolovat název - hledám podle odkazu
        {
          poleVysledku.Insert(0, new Vyskyt(new MistoUdalosti(Parametr.VratMistoAppPodleTypu(param.TypParam), m_uzel, param), TypVyskytu.eDefiniceParametru, parametr));
        }
        else if (parametr.JePouzitelny() && param.PouzivaParametr(parametr.Nazev)) //mohl by se referencovávat i jisty parametr své skupiny
        {
          poleVysledku.Add(new Vyskyt(new MistoUdalosti(Parametr.VratMistoAppPodleTypu(param.TypParam), m_uzel, param), TypVyskytu.ePouzitiParametru, parametr));
        }
        // The table validity conditions of a table-group solution parameter are searched too, but
        // only when parametr is usable.
        if (parametr.JePouzitelny() && param is ParametrReseniSkupinyTab)
        {//PARAMETR REŠENÍ SKUPINY TABULKA
          foreach (TabulkaVeSkupine tabulka in ((ParametrReseniSkupinyTab)param).SkupinaTabulek.Tabulky)
          {
            if (tabulka.PodminkaPlatnosti.PouzivaParametr(parametr.Nazev))
            {
              poleVysledku.Add(new Vyskyt(new MistoUdalosti(MistoAplikace.eKonfVypoctyTabulky, ((ParametrReseniSkupinyTab)param).SkupinaTabulek, tabulka), TypVyskytu.ePouzitiParametru, tabulka.PodminkaPlatnosti));
            }
          }
        }
      }
    }

    internal void NajitParametrPoleNazvu(string nazev, bool bRozlisovatMalaVelka, bool bCeleSlovo, ref ArrayList vysledky)
    {
      foreach (Parametr param in m_seznamParametru)
      {
        // Only names are matched here, with the case and whole-word options passed straight
        // through.
        if (Global.ObsahujeRetezec(param.Nazev, nazev, bRozlisovatMalaVelka, bCeleSlovo))
        {
          vysledky.Add(new Vyskyt(new MistoUdalosti(Parametr.VratMistoAppPodleTypu(param.TypParam), m_uzel, param), TypVyskytu.eDefiniceParametru, param));
        }
      }
    }

    internal void HledatText(string hledanyText, bool bRozlisovatMalaVelka, bool bCeleSlovo, MistoAplikace mistoHledani, ref ArrayList vysledky)
    {
      foreach (Parametr param in m_seznamParametru)
      {
        // Name, formula and comment are tested separately, so one parameter can give up to three
        // results. The location comes from the group type, not from the parameter's own type.
        if (Global.ObsahujeRetezec(param.Nazev, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
        {
          vysledky.Add(new Vyskyt(new MistoUdalosti(Parametr.VratMistoAppPodleTypu(m_typSkupiny), m_uzel, param), param.Nazev));
        }
        if (Global.ObsahujeRetezec(param.Vzorec, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
        {
          vysledky.Add(new Vyskyt(new MistoUdalosti(Parametr.VratMistoAppPodleTypu(m_typSkupiny), m_uzel, param), param.Vzorec));
        }
        if (Global.ObsahujeRetezec(param.Komentar, hledanyText, bRozlisovatMalaVelka, bCeleSlovo))
        {
          vysledky.Add(new Vyskyt(new MistoUdalosti(Parametr.VratMistoAppPodleTypu(m_typSkupiny), m_uzel, param), param.Komentar));
        }

      }
    }

    internal void DoplnitMapuParametru(Dictionary<string, Parametr> mapaParametru)
    {
      foreach (Parametr param in m_seznamParametru)
      {
        // Dictionary.Add throws on a name already in the map, so names must be unique across all
        // groups merged into one map.
        mapaParametru.Add(param.Nazev, param);
      }
    }

    /// <summary>
    /// Funkce vrací parametr, pokud je v seznamu obsažen parametr, jehož název je uveden v argumentu 'nazevPar'. Není-li nalezen, vrací null.
    /// </summary>
    public Parametr VratitParametr(string nazevPar)
    {
      foreach (Parametr par in m_seznamParametru)
      {
        // The comparison is exact and case-sensitive, and the first match wins.
        if (par.Nazev == nazevPar)
        {
          return par;
        }
      }
      return null;
    }

    /// <summary>
    /// Funkce vrací index parametru v poli parametrů, jehož název je uveden v argumentu 'nazevPar'. Není-li nalezen, vrací -1.
    /// </summary>
    public int VratitIndexParametru(string nazevPar)
    {
      for (int i=0; i<m_seznamParametru.Count; i++)
      {
        Parametr par = (Parametr)m_seznamParametru[i];
        if (par.Nazev == nazevPar)
        {
          return i;
        }
      }
      return -1;
    }
    #endregion Získávání a nacitani
  }

}
