/*
 * Keeps the ordered list of CadSoubor entries for one tree node (Uzel), and keeps the tree's
 * parameter calculation (VypocetParametru) in step as entries are added, removed or synchronized.
 * Entries come from NacistInfoZeSouboru, NovyCadSoubor or the copy constructor, and are written
 * back by VratInfoProUlozeni between two marker lines. Most consumers use only entries whose
 * PodminkaPlatnosti evaluates to true: they check paths and assignments, create output
 * directories, turn static DXF templates into concrete entities and files, and build drawing
 * entities from VCD schemas. Synchronizace copies a node's entries to the node at the same
 * position in every other tree loaded from the same file.
 */
#region Using directives

using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Text;

#endregion

namespace evriVan
{

/// <summary>
/// List order matters: Synchronizace pairs entries by index, PosunSoubor reorders them, and
/// KontrolaChyb and VykopirujAzkonkretizujPlatneSoubory take the first valid entry as the
/// reference.
/// </summary>
public class DXFSoubory
{
    #region konstanty

    /// <summary>
    /// Marker lines that VratInfoProUlozeni writes before and after the serialized entries; both
    /// pass through Sifrovani.ZasifrujRetezec.
    /// </summary>
    public const string UKL_CADSOUBORY_START = "DXFSOUBORY";
    public const string UKL_CADSOUBORY_KONEC = "KONEC_DXFSOUBORY";

    #endregion

    #region promenne

    /// <summary>
    /// Holds only CadSoubor objects, because every reader casts its elements to CadSoubor.
    /// PoleDXFSouboru exposes this list directly.
    /// </summary>
    private ArrayList m_poleDXFSouboru = new ArrayList();

    #endregion

    #region konstruktory

    public DXFSoubory()
    {
    }

    /// <summary>
    /// The new collection gets new CadSoubor objects built from the source entries, so adding,
    /// removing or reordering entries in one list does not affect the other.
    /// </summary>
    public DXFSoubory(DXFSoubory zdroj)
    {
        foreach (CadSoubor dxfSoubor in zdroj.m_poleDXFSouboru)
        {
            this.m_poleDXFSouboru.Add(new CadSoubor(dxfSoubor));
        }
    }

    #endregion

    #region Metody

    /// <summary>
    /// Finds the position of uzelVychozi in its tree, then every other tree loaded from the same
    /// file, and pushes uzelVychozi.DXFSoubory to the node at that same position in each. The
    /// instance this method is called on is not read; the source is always uzelVychozi.DXFSoubory.
    /// The unique-number wipe at the end is skipped when bNemazatUC is true.
    /// </summary>
    public void Synchronizace(Uzel uzelVychozi, bool bNemazatUC = false)
    {
        // 1)  zde je aktualizace všech uzlu ekvivalentních uzlu uzelVychozi

        ArrayList zdrojUzelPoziceVeStromu = uzelVychozi.Strom.VratPoziciUzluVeStromuPodleID(uzelVychozi);
        ArrayList synchroUzly = uzelVychozi.Strom.NajdiPoleStromuZeStejnehoSouboru(uzelVychozi.Strom, false);
        foreach (Strom stromSynchro in synchroUzly)
        {
            // Assumes each tree from the same file has a node at the same position path as the
            // source node.
            Uzel uzelSynchro = stromSynchro.VratUzelNaPozici(zdrojUzelPoziceVeStromu);

            uzelSynchro.DXFSoubory.Synchronizace(uzelSynchro, uzelVychozi.DXFSoubory);
        }

        // pro dělení aktualizace, tj UC se vymážou všechny až na závěr
        if (evriVanView.DostupnostDatabaseCisel && !bNemazatUC)
            uzelVychozi.Strom.UnikatniCisla.VymazatUnikatniCisla();
    }

    /// <summary>
    /// Works in two modes. If the entry counts differ, all own entries are deleted and rebuilt as
    /// copies of the source entries. If the counts match, entries are paired by index and updated
    /// in place. In both modes the tree's VypocetParametru is told about the eight parameters each
    /// entry owns.
    /// </summary>
    private void Synchronizace(Uzel uzelProTytoCadSoubory, DXFSoubory zdroj)
    {
        // A) operace přidání/odebrání
        if (zdroj.m_poleDXFSouboru.Count != m_poleDXFSouboru.Count)
        {
            // Counting down keeps index i pointing at an existing element while each removal
            // shortens the list; with three entries it removes [2], [1], [0].
            for (int i = m_poleDXFSouboru.Count - 1; i >= 0; i--)
            {
                // The error text is discarded. A false result from VymazSoubor is not checked
                // here.
                string chyba = "";
                VymazSoubor((CadSoubor)m_poleDXFSouboru[i], uzelProTytoCadSoubory, out chyba);
            }

            for (int i = 0; i < zdroj.m_poleDXFSouboru.Count; i++)
            {
                CadSoubor zdrojCad = (CadSoubor)zdroj.m_poleDXFSouboru[i];
                // Each new entry is filled from the source entry before it is appended, so the
                // rebuilt list has the source order.
                CadSoubor synchroCad = new CadSoubor();
                synchroCad.Synchronizace(uzelProTytoCadSoubory, zdrojCad);
                // After appending, the entry's eight parameters are registered with the
                // calculation. These are the same eight that VymazSoubor unregisters, so a
                // parameter added to CadSoubor has to be added to both lists.
                m_poleDXFSouboru.Add(synchroCad);

                // inicializace výpočetních prvků
                uzelProTytoCadSoubory.Strom.VypocetParametru.ZaraditNovyParametrDoVypoctu(synchroCad.ParamCestaVKnihovne, false);
                uzelProTytoCadSoubory.Strom.VypocetParametru.ZaraditNovyParametrDoVypoctu(synchroCad.ParamVyslednaCesta, false);
                uzelProTytoCadSoubory.Strom.VypocetParametru.ZaraditNovyParametrDoVypoctu(synchroCad.PodminkaPlatnosti, false);
                uzelProTytoCadSoubory.Strom.VypocetParametru.ZaraditNovyParametrDoVypoctu(synchroCad.ParamCestaRidiciTabulka, false);
                uzelProTytoCadSoubory.Strom.VypocetParametru.ZaraditNovyParametrDoVypoctu(synchroCad.SE_paramMeritkoVykres, false);
                uzelProTytoCadSoubory.Strom.VypocetParametru.ZaraditNovyParametrDoVypoctu(synchroCad.ParametrPosunX, false);
                uzelProTytoCadSoubory.Strom.VypocetParametru.ZaraditNovyParametrDoVypoctu(synchroCad.ParametrPosunY, false);
                uzelProTytoCadSoubory.Strom.VypocetParametru.ZaraditNovyParametrDoVypoctu(synchroCad.ParametrRotace, false);
            }
            // The rebuilt entries already mirror the source, so the in-place update below is
            // skipped.
            return;
        }

        // B) Operace synchronizace
        for (int i = 0; i < zdroj.m_poleDXFSouboru.Count; i++)
        {
            // Pairing by index relies on the equal counts checked above and on both lists being in
            // the same order.
            CadSoubor zdrojCad = (CadSoubor)zdroj.m_poleDXFSouboru[i];
            CadSoubor synchroCad = (CadSoubor)m_poleDXFSouboru[i];

            // The formula checks below run after this copy. Only where a parameter's Vzorec still
            // differs from the source is the new formula passed to
            // AktualizovatPouzeJedenZarazenyParametr, which also updates the calculation.
            synchroCad.Synchronizace(uzelProTytoCadSoubory, zdrojCad);

            // vypočtené a uložené parametry
            if (synchroCad.ParamCestaVKnihovne.Vzorec != zdrojCad.ParamCestaVKnihovne.Vzorec)
                uzelProTytoCadSoubory.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(synchroCad.ParamCestaVKnihovne, zdrojCad.ParamCestaVKnihovne.Vzorec, new Chyby());
            // Each update gets its own new Chyby, which is not kept, so errors from these updates
            // never reach the caller.
            if (synchroCad.ParamVyslednaCesta.Vzorec != zdrojCad.ParamVyslednaCesta.Vzorec)
                uzelProTytoCadSoubory.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(synchroCad.ParamVyslednaCesta, zdrojCad.ParamVyslednaCesta.Vzorec, new Chyby());
            if (synchroCad.PodminkaPlatnosti.Vzorec != zdrojCad.PodminkaPlatnosti.Vzorec)
                uzelProTytoCadSoubory.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(synchroCad.PodminkaPlatnosti, zdrojCad.PodminkaPlatnosti.Vzorec, new Chyby());
            if (synchroCad.ParamCestaRidiciTabulka.Vzorec != zdrojCad.ParamCestaRidiciTabulka.Vzorec)
                uzelProTytoCadSoubory.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(synchroCad.ParamCestaRidiciTabulka, zdrojCad.ParamCestaRidiciTabulka.Vzorec, new Chyby());
            if (synchroCad.SE_paramMeritkoVykres.Vzorec != zdrojCad.SE_paramMeritkoVykres.Vzorec)
                uzelProTytoCadSoubory.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(synchroCad.SE_paramMeritkoVykres, zdrojCad.SE_paramMeritkoVykres.Vzorec, new Chyby());
            if (synchroCad.ParametrPosunX.Vzorec != zdrojCad.ParametrPosunX.Vzorec)
                uzelProTytoCadSoubory.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(synchroCad.ParametrPosunX, zdrojCad.ParametrPosunX.Vzorec, new Chyby());
            if (synchroCad.ParametrPosunY.Vzorec != zdrojCad.ParametrPosunY.Vzorec)
                uzelProTytoCadSoubory.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(synchroCad.ParametrPosunY, zdrojCad.ParametrPosunY.Vzorec, new Chyby());
            if (synchroCad.ParametrRotace.Vzorec != zdrojCad.ParametrRotace.Vzorec)
                uzelProTytoCadSoubory.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(synchroCad.ParametrRotace, zdrojCad.ParametrRotace.Vzorec, new Chyby());
        }
    }

    /// <summary>
    /// Returns false with a message when the entry is not in the list. Otherwise it removes the
    /// entry, unregisters its eight parameters, and lowers the PocetReferenci of every node
    /// parameter that the entry's assignments and assembly-part definitions use.
    /// </summary>
    public bool VymazSoubor(CadSoubor cadSoubor, Uzel uzel, out string chyba)
    {
        chyba = "";
        int pozice = this.m_poleDXFSouboru.IndexOf(cadSoubor);
        if (pozice < 0)
        {
            chyba = "Nepodařilo se vymazat CAD soubor, protože nebyl nalezen v seznamu.";
            return false;
        }
        // The entry leaves the list before any counts are adjusted. A second call for the same
        // entry then fails the IndexOf check, so its references are subtracted only once.
        this.m_poleDXFSouboru.RemoveAt(pozice);

        uzel.Strom.VypocetParametru.VymazatZaznamExistenceParametru(cadSoubor.ParamCestaVKnihovne);
        uzel.Strom.VypocetParametru.VymazatZaznamExistenceParametru(cadSoubor.ParamVyslednaCesta);
        uzel.Strom.VypocetParametru.VymazatZaznamExistenceParametru(cadSoubor.PodminkaPlatnosti);
        uzel.Strom.VypocetParametru.VymazatZaznamExistenceParametru(cadSoubor.ParamCestaRidiciTabulka);
        uzel.Strom.VypocetParametru.VymazatZaznamExistenceParametru(cadSoubor.SE_paramMeritkoVykres);
        uzel.Strom.VypocetParametru.VymazatZaznamExistenceParametru(cadSoubor.ParametrPosunX);
        uzel.Strom.VypocetParametru.VymazatZaznamExistenceParametru(cadSoubor.ParametrPosunY);
        uzel.Strom.VypocetParametru.VymazatZaznamExistenceParametru(cadSoubor.ParametrRotace);

        // korekce indexu o matici a UID z výslovně volaných parametru
        Dictionary<string, Parametr> mapaParametru = uzel.VratParametryProCADsoubory_Prirazeni(evriVanView.DostupnostDatabaseCisel);
        foreach (string kljmc in cadSoubor.Prirazeni.Keys)
        {
            // The stored value is a usage count. If assignment "A" uses parameter "L" twice, the
            // entry holds 2 and the PocetReferenci of L drops by 2.
            foreach (string nazevParCAD in cadSoubor.Prirazeni[kljmc].NazvyPouzitychParametru.Keys)
                mapaParametru[nazevParCAD].PocetReferenci -= cadSoubor.Prirazeni[kljmc].NazvyPouzitychParametru[nazevParCAD]; // uprava indexu
        }
        // korekce indexu z dilu sestavy
        foreach (string kljmc in cadSoubor.SE_DefiniceDiluSestavy.Keys)
        {
            // Each assembly-part definition carries two expressions, ParPozice and ParOdstranit,
            // and the references of both are subtracted.
            foreach (string nazevParCAD in cadSoubor.SE_DefiniceDiluSestavy[kljmc].ParPozice.NazvyPouzitychParametru.Keys)
                mapaParametru[nazevParCAD].PocetReferenci -= cadSoubor.SE_DefiniceDiluSestavy[kljmc].ParPozice.NazvyPouzitychParametru[nazevParCAD]; // uprava indexu
            foreach (string nazevParCAD in cadSoubor.SE_DefiniceDiluSestavy[kljmc].ParOdstranit.NazvyPouzitychParametru.Keys)
                mapaParametru[nazevParCAD].PocetReferenci -= cadSoubor.SE_DefiniceDiluSestavy[kljmc].ParOdstranit.NazvyPouzitychParametru[nazevParCAD]; // uprava indexu
        }
        
        return true;
    }

    /// <summary>
    /// Builds the entry from the arguments and inserts it at posice. The new entry is returned so
    /// the caller can work with it further.
    /// </summary>
    public CadSoubor NovyCadSoubor(CestaNaSouborNastaveni cestaVcadKnihovneNastaveni, string cestaVcadKnihovnePrimo, Parametr paramCestaVKnihovne, CestaNaSouborNastaveni vyslednaCestaNastaveni, string vyslednaCestaPrimo, Parametr paramVyslednaCesta, Parametr podminka, bool bOvlivnujeCisloModelu, bool bOvlivnujeCisloVykresu, string komentar, bool bPriraditVsechnyParametryZeSouboru, PouzitiCadSouboru pouzitiCadSouboru, TypPracovnihoCadSouboru typPracovnihoCadSouboru, CestaNaSouborNastaveni ridiciTabulkaPrimo, string cestaRidiciTabulkaPrimo, Parametr paramRidiciTabulka, bool SE_bAktualizovatSestavu, Parametr SE_paramMeritkoVykres, Parametr parametrPosunX, Parametr parametrPosunY, Parametr parametrRotace, string ID, int posice)
    {
        CadSoubor dxf = new CadSoubor(cestaVcadKnihovneNastaveni, cestaVcadKnihovnePrimo, paramCestaVKnihovne, vyslednaCestaNastaveni, vyslednaCestaPrimo, paramVyslednaCesta, podminka, bOvlivnujeCisloModelu, bOvlivnujeCisloVykresu, komentar, bPriraditVsechnyParametryZeSouboru, pouzitiCadSouboru, typPracovnihoCadSouboru, ridiciTabulkaPrimo, cestaRidiciTabulkaPrimo, paramRidiciTabulka, SE_bAktualizovatSestavu, SE_paramMeritkoVykres,  parametrPosunX,  parametrPosunY,  parametrRotace, ID);

        // With three entries, posice 1 inserts at index 1 and shifts the old entries 1 and 2 to 2
        // and 3. A posice of 3, -1 or any other out-of-range value appends at the end.
        if (posice < 0 || posice >= this.m_poleDXFSouboru.Count)
            this.m_poleDXFSouboru.Add(dxf);
        else
            this.m_poleDXFSouboru.Insert(posice, dxf);

        return dxf;
    }

    // pro potřeby aplikační části sloužících pro tvorbu výstupů
    public ArrayList VratPlatneDXFSoubory()
    {
        // Keeps list order and returns an empty list when no entry's condition evaluates to true.
        ArrayList seznam = new ArrayList();

        for (int i = 0; i < this.m_poleDXFSouboru.Count; i++)
        {
            CadSoubor dxf = (CadSoubor)this.m_poleDXFSouboru[i];
            if (dxf.PodminkaPlatnosti.HodnotaJakoBoolean() == true)
                seznam.Add(dxf);
        }

        return seznam;
    }

    /// <summary>
    /// Uses CRLF line endings. An empty collection produces only the two marker lines. Each entry's
    /// text is appended as CadSoubor returns it.
    /// </summary>
    public string VratInfoProUlozeni()
    {
        StringBuilder info = new StringBuilder();

        info.Append(Sifrovani.ZasifrujRetezec(UKL_CADSOUBORY_START) + "\r\n");
        foreach (CadSoubor dxf in this.m_poleDXFSouboru)
            info.Append(dxf.VratInfoProUlozeni());
        info.Append(Sifrovani.ZasifrujRetezec(UKL_CADSOUBORY_KONEC) + "\r\n");

        return info.ToString();
    }

    /// <summary>
    /// Appends entries to the current list without clearing it. Lines between CADSOUBOR and
    /// KONEC_CADSOUBOR are tab-separated key/value pairs. A PRIRAZENI block and an SE_SESTAVA_DILY
    /// block are stored as raw line lists under "PRIRAZENI" and "SESTAVADILY". At KONEC_CADSOUBOR,
    /// the collected Hashtable goes to CadSoubor.NactiCadSoubor and is then cleared for the next
    /// entry.
    /// </summary>
    public void NacistInfoZeSouboru(ArrayList poleRadek, Uzel uz, Chyby chyby)
    {
        Hashtable hash = new Hashtable();

        bool bNacitatParamatrPlatnosti = false; //zapina a vypina nacitani parametru dxf souboru
        for (int i = 0; i < poleRadek.Count; ++i)
        {
            string row = poleRadek[i].ToString();

            // This block is collected whether or not a CADSOUBOR line came first. It may appear
            // only once per entry, because Hashtable.Add throws on a duplicate key.
            if (row == "PRIRAZENI")
            {
                ArrayList l = new ArrayList();
                // Skips the opening marker. The inner loop stops with i on the end marker, and the
                // outer ++i then steps past it. A missing end marker makes the block swallow the
                // rest of the input.
                ++i;
                while (i < poleRadek.Count)
                {
                    row = poleRadek[i].ToString();
                    if (row == "KONEC_PRIRAZENI")
                        break;
                    l.Add(poleRadek[i]);

                    ++i;
                }
                hash.Add("PRIRAZENI", l);
                continue;
            }

            // This block runs until the next line that equals its own opening marker, and it is
            // stored under the key "SESTAVADILY" rather than under the marker text.
            if (row == "SE_SESTAVA_DILY")
            {
                ArrayList l = new ArrayList();
                ++i;
                while (i < poleRadek.Count)
                {
                    row = poleRadek[i].ToString();
                    if (row == "SE_SESTAVA_DILY")
                        break;
                    l.Add(poleRadek[i]);

                    ++i;
                }
                hash.Add("SESTAVADILY", l);
                continue;
            }

            if (row == "CADSOUBOR")
            {
                bNacitatParamatrPlatnosti = true;
                // The opening line only turns on key/value collection and is not stored itself.
                continue;
            }

            if (row == "KONEC_CADSOUBOR")
            {
                // The entry is built even when no CADSOUBOR line came first; in that case it gets
                // only the blocks collected so far.
                this.m_poleDXFSouboru.Add(CadSoubor.NactiCadSoubor(hash, uz, chyby));
                hash.Clear();
                bNacitatParamatrPlatnosti = false;
            }
            else if (bNacitatParamatrPlatnosti == true)
            {
                // "NAZEV\tHODNOTA" stores HODNOTA under NAZEV. With "A\tB\tC" only B is kept.
                // Lines without a tab are ignored, and for a repeated key the first value wins.
                string[] hodnoty = row.Split(new string[] { "\t" }, StringSplitOptions.None);
                if (hodnoty.Length >= 2 && hash.ContainsKey(hodnoty[0]) == false)
                    hash.Add(hodnoty[0], hodnoty[1]);
            }
        }
    }

    // bNahoru určuje směr posunu souboru o jednu pozici
    // nahoře je soubor v seznamu s menším indexem, dole s větším indexem
    public bool PosunSoubor(CadSoubor soubor, bool bNahoru, ref int novaPosice)
    {
        // The entry is found with ==. The method returns false, leaving novaPosice unchanged, when
        // the entry is missing, already first when moving up, or already last when moving down.
        // Otherwise it swaps the entry with its neighbour.
        int pozice = -1;
        CadSoubor sb = null;
        for (int i = 0; i < this.m_poleDXFSouboru.Count; i++)
        {
            sb = (CadSoubor)this.m_poleDXFSouboru[i];
            if (soubor == sb)
            {
                pozice = i;
                break;
            }
        }

        if (pozice < 0)
            return false;

        if (bNahoru == true && pozice == 0)
            return false;

        if (bNahoru == false && pozice == this.m_poleDXFSouboru.Count - 1)
            return false;

        int novaPoz = -1;
        if (bNahoru == true)
            novaPoz = pozice - 1;
        else
            novaPoz = pozice + 1;

        CadSoubor zamenaSoubor = (CadSoubor)this.m_poleDXFSouboru[novaPoz];
        // sb still holds the found entry because the search breaks right after the match.
        this.m_poleDXFSouboru[novaPoz] = sb;
        this.m_poleDXFSouboru[pozice] = zamenaSoubor;

        // Reported as 1-based. With four entries, moving index 2 down swaps it with index 3, and
        // novaPosice becomes 4.
        novaPosice = novaPoz + 1;
        return true;
    }

    /// <summary>
    /// Checks every entry. A missing library template gives a warning. For each valid entry it
    /// checks for an empty target path, target paths that other nodes already use, a target path
    /// that differs from the node's first one, unset assignments, assignments that do not match the
    /// file's variables, and a target path that cannot be formed. mapaVyslednychCestProKontrolu is
    /// shared between calls, so duplicates are found across nodes. All findings go to chyby.
    /// </summary>
    public bool KontrolaChyb(Uzel uzel, string cestaDoCADknihovny, bool bVcetneOteviraniSouboru, ref Hashtable mapaVyslednychCestProKontrolu, ref Hashtable mapaJmenVyslednychSouboru, bool bKontrolovatDuplicitniCiloveCesty, ref Chyby chyby)
    {
        bool bValid = true;

        CadSoubor dxf = null;
        string cesta = "";
        string vyslCesta = "";
        string prvniVyslCesta = "";
        for (int i = 0; i < this.m_poleDXFSouboru.Count; i++)
        {
            dxf = (CadSoubor)this.m_poleDXFSouboru[i];

            // Joins the library root and the relative template path with the platform separator.
            cesta = cestaDoCADknihovny + Path.DirectorySeparatorChar + dxf.CestaVcADVKnihovne();
            if (System.IO.File.Exists(cesta) == false)
            {
                ChybaDXFSoubor chDXF = new ChybaDXFSoubor(RezimVystupu.eRezim1, "Prvek '" + uzel.VratitBlizsiNazevUzlu() + "': V CAD knihovně neexistuje tato DXF šablona: " + cesta, TypChyby.eVarovani, uzel, dxf);
                chyby.ZapisChybu(chDXF);
                // A missing template marks the result invalid, but the remaining checks still run
                // for this entry.
                bValid = false;
            }

            if (dxf.PodminkaPlatnosti.HodnotaJakoBoolean() == true)
            {
                // Lower-casing and turning forward slashes into backslashes makes "Out/A.dxf" and
                // "out\a.dxf" count as the same target.
                vyslCesta = dxf.VyslednaCesta().ToLower().Replace('/', '\\'); // pro test duplicity cest
                if (vyslCesta.Trim() == "")
                {
                    chyby.ZapisChybu(new ChybaDXFSoubor(RezimVystupu.eRezim1, "Prvek '" + uzel.VratitBlizsiNazevUzlu() + "': DXF šablona, která se nachází v CAD knihovně na cestě '" + dxf.CestaVcADVKnihovne() + "' má prázdnou výslednou cestu.", TypChyby.eChyba, uzel, dxf));
                    continue;
                }

                // Map values are the MistoUdalosti list of the node that first claimed a path, or
                // null once that duplicate has been reported. Suppose N1 holds "x\a.dxf" and N2
                // arrives: N1's entries and N2 are each reported, and the value becomes null. A
                // later N3 is then reported alone. A repeat from N1 itself falls through to the
                // checks within the node.
                if (bKontrolovatDuplicitniCiloveCesty == true && mapaVyslednychCestProKontrolu.Contains(vyslCesta) == true)
                {
                    MistoUdalosti mistoUd = null;
                    if (mapaVyslednychCestProKontrolu[vyslCesta] != null)
                        mistoUd = (MistoUdalosti)((ArrayList)mapaVyslednychCestProKontrolu[vyslCesta])[0];

                    if (mistoUd == null || mistoUd.Uzel != uzel) // podmínka zamezující doplňování duplicit z jednoho uzlu
                    {
                        if (mistoUd != null && mistoUd.Uzel != uzel)
                        {
                            foreach (MistoUdalosti mustm in (ArrayList)mapaVyslednychCestProKontrolu[vyslCesta])
                            {
                                ChybaDXFSoubor ch1 = new ChybaDXFSoubor(RezimVystupu.eRezim1, "Prvek '" + mustm.Uzel.VratitBlizsiNazevUzlu() + "': Následující DXF šablona má duplicitní cílovou cestu: " + dxf.VyslednaCesta(), TypChyby.eChyba, mustm.Uzel, mustm.CadSoubor);
                                chyby.ZapisChybu(ch1);
                                mapaVyslednychCestProKontrolu[vyslCesta] = null;
                                bValid = false;
                            }
                        }

                        ChybaDXFSoubor ch = new ChybaDXFSoubor(RezimVystupu.eRezim1, "Prvek '" + uzel.VratitBlizsiNazevUzlu() + "': Následující DXF šablona soubor má duplicitní cílovou cestu: " + dxf.VyslednaCesta(), TypChyby.eChyba, uzel, dxf);
                        chyby.ZapisChybu(ch);

                        // A reported duplicate skips the remaining checks for this entry.
                        continue;
                    }
                }

                // The first valid, non-empty target path in this node becomes the reference. Every
                // later valid entry must match it.
                if (prvniVyslCesta == "")
                    prvniVyslCesta = vyslCesta;

                if (prvniVyslCesta != vyslCesta)
                {
                    ChybaDXFSoubor ch = new ChybaDXFSoubor(RezimVystupu.eRezim1, "Prvek '" + uzel.VratitBlizsiNazevUzlu() + "': DXF šablona " + cesta + " má rozdílnou cílovou cestu od jiné platné šablony v uzlu: " + dxf.VyslednaCesta(), TypChyby.eChyba, uzel, dxf);
                    chyby.ZapisChybu(ch);
                }
                else
                {
                    // The map entry is created on first use. A path whose value is null, because
                    // it was already reported as a duplicate, is not registered again.
                    if (mapaVyslednychCestProKontrolu.ContainsKey(prvniVyslCesta) == false)
                        mapaVyslednychCestProKontrolu.Add(prvniVyslCesta, new ArrayList());
                    if (mapaVyslednychCestProKontrolu[prvniVyslCesta] != null)
                        ((ArrayList)mapaVyslednychCestProKontrolu[prvniVyslCesta]).Add(new MistoUdalosti(MistoAplikace.eKonfDXF, uzel, dxf));

                    IDictionaryEnumerator en = dxf.Prirazeni.GetEnumerator();
                    while (en.MoveNext() == true)
                    {
                        // The check stops at the first unset assignment, so each entry gets at
                        // most one warning for this.
                        if (en.Value == null)
                        {
                            ChybaDXFSoubor ch = new ChybaDXFSoubor(RezimVystupu.eRezim1, "Prvek '" + uzel.VratitBlizsiNazevUzlu() + "': Následující DXF šablona nemá definována všechna přiřazení: " + dxf.VyslednaCesta(), TypChyby.eVarovani, uzel, dxf);
                            chyby.ZapisChybu(ch);
                            bValid = false;
                            break;
                        }
                    }

                    // kontrola, zda přiřazení odpovídají proměnným obsaženým v souboru
                    if (dxf.PriraditVsechnyParametryZeSouboru == true)
                    {
                        // Runs only when the entry asks for all of the file's parameters and the
                        // caller allows opening files. A static DXF lists its variables through
                        // Dxf. A VCD schema is loaded as a tree, and the public input parameters
                        // of its root are listed. For any other usage the list stays empty. Equal
                        // counts plus every variable having an assignment mean the sets match:
                        // variables {A,B} against assignments {A,C} pass the count check but fail
                        // on B.
                        if (bVcetneOteviraniSouboru == true)
                        {
                            uzel.Strom.CadView.NovaUdalost(UdalostProjekt.ePrubehVystupInfo, "Kontrola přiřazení '" + dxf.VyslednaCesta() + "'");

                            ArrayList seznamPromennych = new ArrayList();
                            if (dxf.PouzitiCADSouboru == PouzitiCadSouboru.eDXFStaticky)
                            {
                                Dxf dxfSablona = new Dxf(cesta, 1L);
                                string chybaOtevreni = "";
                                if (dxfSablona.OtevriDxf(out chybaOtevreni) == false)
                                {
                                    ChybaDXFSoubor ch = new ChybaDXFSoubor(RezimVystupu.eRezim1, "Prvek '" + uzel.VratitBlizsiNazevUzlu() + "': " + chybaOtevreni, TypChyby.eVarovani, uzel, dxf);
                                    chyby.ZapisChybu(ch);
                                    bValid = false;
                                    // Failing to open the file skips the target path check below
                                    // for this entry.
                                    continue;
                                }
                                dxfSablona.VratSeznamPromennych(ref seznamPromennych);
                            }
                            else if (dxf.PouzitiCADSouboru == PouzitiCadSouboru.eVCDSchema)
                            {
                                foreach (Parametr par in Strom.NactiStromZeSouboruSchemaVCD(cesta, uzel.Strom.CadView.VytvoritKopiiObjektu(), chyby).Koren.VstupParamVerejne.Parametry)
                                    seznamPromennych.Add(par.Nazev);
                            }

                            if (seznamPromennych.Count != dxf.Prirazeni.Count)
                            {
                                ChybaDXFSoubor ch = new ChybaDXFSoubor(RezimVystupu.eRezim1, "Prvek '" + uzel.VratitBlizsiNazevUzlu() + "': Následující DXF šablona má definována přiřazení mimo rámec obsahu souboru: " + dxf.VyslednaCesta(), TypChyby.eVarovani, uzel, dxf);
                                chyby.ZapisChybu(ch);
                                bValid = false;
                            }
                            else
                            {
                                foreach (string nazevPromenne in seznamPromennych)
                                {
                                    if (dxf.Prirazeni.ContainsKey(nazevPromenne) == false)
                                    {
                                        ChybaDXFSoubor ch = new ChybaDXFSoubor(RezimVystupu.eRezim1, "Prvek '" + uzel.VratitBlizsiNazevUzlu() + "': Následující DXF šablona má definována přiřazení mimo rámec obsahu souboru: " + dxf.VyslednaCesta(), TypChyby.eVarovani, uzel, dxf);
                                        chyby.ZapisChybu(ch);
                                        bValid = false;
                                        break;
                                    }
                                }
                            }
                        }
                    }

                    // kontrola zda lze platně načíst výraz definující cílovou cestu CAD souborů, jinak hrozí v aplikační části chyby...
                    try
                    {
                        // The FileInfo object is discarded; only whether its constructor throws on
                        // the combined path is tested.
                        System.IO.FileInfo fi = new System.IO.FileInfo(Path.Combine(uzel.Strom.CadView.CestaCADPracAdresar, dxf.VyslednaCesta()));
                    }
                    catch
                    {
                        ChybaDXFSoubor ch = new ChybaDXFSoubor(RezimVystupu.eRezim1, "Výsledná cesta DXF souboru '" + dxf.VyslednaCesta() + "' není validní v prvku '" + uzel.VratitBlizsiNazevUzlu() + "', obsahuje zakázané symboly.", TypChyby.eChyba, uzel, dxf);
                        chyby.ZapisChybu(ch);
                    }
                }
            }
        }

        return bValid;
    }

    /// <summary>
    /// For each valid entry, creates under pracovniAdresar every missing directory on its target
    /// path, leaving out the last segment, which is the file name. "a/b/c.dxf" under W creates W\a
    /// and W\a\b. Only directories actually created are logged in provedeneAkce.
    /// </summary>
    public void VytvorAdresarovouStrukturu(string pracovniAdresar, ArrayList provedeneAkce, Uzel uzel)
    {
        CadSoubor dxf = null;
        string cesta = "";
        for (int i = 0; i < this.m_poleDXFSouboru.Count; i++)
        {
            dxf = (CadSoubor)this.m_poleDXFSouboru[i];
            if (dxf.PodminkaPlatnosti.HodnotaJakoBoolean() == false)
                continue;

            string[] castiCesty = dxf.VyslednaCesta().Replace("/", "\\").Split(new string[] { "\\" }, StringSplitOptions.None);
            cesta = pracovniAdresar;
            for (int j = 0; j < castiCesty.Length - 1; j++)
            {
                cesta += Path.DirectorySeparatorChar;
                cesta += castiCesty[j];
                if (Directory.Exists(cesta) == false)
                {
                    Directory.CreateDirectory(cesta);
                    provedeneAkce.Add(new VystupPolozka(cesta, uzel, dxf));
                }
            }
        }
    }

    /// <summary>
    /// Gets the concrete entities of all valid static DXF entries and writes them together into one
    /// file at the target path of the first valid entry, using the CestaDXFModul_Vzor template.
    /// With no entities it does nothing and returns true. Failures are logged to chyby and return
    /// false.
    /// </summary>
    public bool VykopirujAzkonkretizujPlatneSoubory(string cestaDoCadKnihovny, string pracovniAdresar, ArrayList provedeneAkce, Uzel uzel, ref Chyby chyby)
    {
        bool bValid = true;

        CadSoubor dxf = null;
        string cesta = "";

        string typLogu = "";

        // The list holds one element for each valid static DXF entry whose template opened.
        ArrayList entityDxf = VratPoleEntitDXFProVykresleni(cestaDoCadKnihovny, uzel, ref chyby);
        if (entityDxf.Count > 0)
        {
            // zde bude nalezen pouze jeden platný soubor - metoda  HodnotaJakoBoolean  tuto skutečnost zajišťuje
            CadSoubor cadSoubor = null;
            // A non-empty entity list means at least one entry had a true condition, so this
            // search finds one.
            for (int i = 0; i < this.m_poleDXFSouboru.Count; i++)
            {
                dxf = (CadSoubor)this.m_poleDXFSouboru[i];
                if (dxf.PodminkaPlatnosti.HodnotaJakoBoolean() == true)
                {
                    cadSoubor = dxf;
                    break;
                }
            }

            // Backslashes become the platform separator before the working directory and the
            // target path are combined.
            cesta = Path.Combine(pracovniAdresar, cadSoubor.VyslednaCesta().Replace('\\', Path.DirectorySeparatorChar));
            // The action is recorded before the write is attempted, so it stays in the list even
            // when saving fails.
            provedeneAkce.Add(new VystupPolozka(cadSoubor, cesta, uzel));

            if (System.IO.File.Exists(uzel.Strom.CadView.CestaDXFModul_Vzor) == false)
            {
                ChybaCadSoubor ch = new ChybaCadSoubor(RezimVystupu.eRezim1, "Prvek '" + uzel.VratitBlizsiNazevUzlu() + "': Nepodařilo se uložit zkonkretizovanou šablonu do souboru: " + cesta + ". Vzorová šablona neexistuje." + typLogu, TypChyby.eChyba, uzel, cadSoubor);
                chyby.ZapisChybu(ch);
                return false;
            }

            // v dalším kroku se vytvoří DXF šablona a uloží se
            DxfSablony db = new DxfSablony(uzel.Strom.CadView.CestaDXFModul_Vzor, new Hashtable());
            // All entity arrays go in as one list, so every valid template lands in the single
            // output file.
            if (db.Uloz(true, entityDxf, new ArrayList(), cesta) == false)
            {
                ChybaCadSoubor ch = new ChybaCadSoubor(RezimVystupu.eRezim1, "Prvek '" + uzel.VratitBlizsiNazevUzlu() + "': Nepodařilo se uložit zkonkretizovanou šablonu do souboru: " + cesta + ". " + typLogu, TypChyby.eChyba, uzel, cadSoubor);
                chyby.ZapisChybu(ch);
                return false;
            }
        }

        return bValid;
    }

    /// <summary>
    /// For each valid static DXF entry, opens the library template, fills it with the assignment
    /// results, offset X/Y and rotation, plus the view's dictionary and selected language, and
    /// collects the transformed entities. An entry whose template fails to open is reported and
    /// skipped. Valid entries of other usages add nothing.
    /// </summary>
    public ArrayList VratPoleEntitDXFProVykresleni(string cestaDoCadKnihovny, Uzel uzel, ref Chyby chyby)
    {
        CadSoubor dxf = null;
        ArrayList poleEntitDxf = new ArrayList();
        for (int i = 0; i < this.m_poleDXFSouboru.Count; i++)
        {
            dxf = (CadSoubor)this.m_poleDXFSouboru[i];
            if (dxf.PodminkaPlatnosti.HodnotaJakoBoolean() == false)
                continue;

            uzel.Strom.CadView.VytvoritKopiiObjektu();

            if (dxf.PouzitiCADSouboru == PouzitiCadSouboru.eDXFStaticky)
            {
                Hashtable hash = new Hashtable();
                // Maps each assignment name to its evaluated result as a string, which is the form
                // the template filling takes.
                foreach (string kljmc in dxf.Prirazeni.Keys)
                    hash.Add(kljmc, dxf.Prirazeni[kljmc].VratitVysledekJakoRetezec());

                Dxf dx = new Dxf(Path.Combine(cestaDoCadKnihovny, dxf.CestaVcADVKnihovne()), 0L);
                string ch = "";
                if (dx.OtevriDxf(out ch) == false)
                {
                    ChybaCadSoubor chrror = new ChybaCadSoubor(RezimVystupu.eRezim1, "Prvek '" + uzel.VratitBlizsiNazevUzlu() + "': " + ch, TypChyby.eChyba, uzel, dxf);
                    chyby.ZapisChybu(chrror);
                    continue;
                }

                dx.ZkonkretizujDxfSpecial(new ArrayList(), Global.ToDouble(dxf.ParametrPosunX.VratitVysledekJakoRetezec()), Global.ToDouble(dxf.ParametrPosunY.VratitVysledekJakoRetezec()), Global.ToDouble(dxf.ParametrRotace.VratitVysledekJakoRetezec()), hash, uzel.Strom.CadView.Slovnik, uzel.Strom.CadView.SlovnikVybranyJazyk);

                poleEntitDxf.Add(dx.VratTransformovaneEntity());
                uzel.Strom.CadView.NovaUdalost(UdalostProjekt.ePrubehVystupInfo, "Tvorba souboru '" + dxf.VyslednaCesta() + "' ze šablony '" + dxf.CestaVcADVKnihovne() + "'");
            }
        }
        return poleEntitDxf;
    }

    /// <summary>
    /// For each valid VCD schema entry, gets an opened view, applies the entry's assignments,
    /// recomputes with meritkoKonst and rotace, and generates drawing entities through the
    /// transformation matrices. The results of all entries are concatenated in list order.
    /// </summary>
    public List<jsEntBase> VratPoleEntitVCDProVykresleni(string cestaDoCadKnihovny, Uzel uzel, List<Entita> vybraneEntity, double Px, double Py, double rotace, double meritko, double meritkoKonst, Hashtable mapaHladin, Dictionary<string, evriVanView> mapaOtevrenychVCD, ref Chyby chyby)
    {
        CadSoubor dxf = null;
        List<jsEntBase> poveKresliciLatky = new List<jsEntBase>();

        for (int i = 0; i < this.m_poleDXFSouboru.Count; i++)
        {
            dxf = (CadSoubor)this.m_poleDXFSouboru[i];
            if (dxf.PodminkaPlatnosti.HodnotaJakoBoolean() == false || dxf.PouzitiCADSouboru != PouzitiCadSouboru.eVCDSchema)
                continue;

            evriVanView vcd = null;

            string cadSoubor = Path.Combine(cestaDoCadKnihovny, dxf.CestaVcADVKnihovne());
            // Views are cached by lower-cased full path, so paths that differ only in case share
            // one view, and the cache is shared across entries and calls. A schema that fails to
            // open is not cached and is skipped.
            if (mapaOtevrenychVCD.ContainsKey(cadSoubor.ToLower()))
                vcd = mapaOtevrenychVCD[cadSoubor.ToLower()];
            else
            {
                vcd = uzel.Strom.CadView.VytvoritKopiiObjektu();

                if (!vcd.OtevritSouborSchemaVCD(cadSoubor, ref chyby, false))
                    continue;

                mapaOtevrenychVCD.Add(cadSoubor.ToLower(), vcd);
            }

            Dictionary<string, string> prirazeni = new Dictionary<string, string>();
            foreach (string kljmc in dxf.Prirazeni.Keys)
                prirazeni.Add(kljmc, dxf.Prirazeni[kljmc].VratitVysledekJakoRetezec());

            // A cached view keeps its state between uses, so each entry's assignments are applied
            // just before its entities are generated.
            vcd.Aktualizovat(prirazeni, chyby);

            vcd.Strom.VypocetParametru.NovyPrepocetFunkceKonst(meritkoKonst, rotace, chyby);

            List<Entita> vstupPuvodni = vcd.Strom.Koren.SchemataGeometrieEntity.VratPlatneEntity(new List<Entita>());
            List<EntitaMatice> matice = new List<EntitaMatice>();

            // napolohování sestavy podle zadané pozice a následně podle jejího parametrického natočení
            if (Global.ToDouble(dxf.ParametrPosunX.Vysledek) != 0 || Global.ToDouble(dxf.ParametrPosunY.Vysledek) != 0 || Global.ToDouble(dxf.ParametrRotace.Vysledek) != 0)
            {
                Parametr px = Parametr.VytvorParametrKonstanta(Global.ToDouble(dxf.ParametrPosunX.Vysledek));
                Parametr py = Parametr.VytvorParametrKonstanta(Global.ToDouble(dxf.ParametrPosunY.Vysledek));
                Parametr r = Parametr.VytvorParametrKonstanta(Global.ToDouble(dxf.ParametrRotace.Vysledek));

                // A matrix is added only when some value is non-zero.
                matice.Insert(0, new EntitaMatice(px, py, r, true, Parametr.VytvorPlatnouPodminkuPlatnosti(), ""));
            }

            // natočení podle parametrického zadání
            if (Px != 0 || Py != 0 || rotace != 0)
            {
                Parametr px = Parametr.VytvorParametrKonstanta(Px);
                Parametr py = Parametr.VytvorParametrKonstanta(Py);
                Parametr r = Parametr.VytvorParametrKonstanta(rotace);

                // Inserting at index 0 puts the caller's matrix ahead of the entry's own. With
                // entry offset (10,0,0) and caller values (0,0,90), the list becomes [(0,0,90),
                // (10,0,0)].
                matice.Insert(0, new EntitaMatice(px, py, r, true, Parametr.VytvorPlatnouPodminkuPlatnosti(), ""));
            }

            List<string> idcka_povolovani_tematu = new List<string>();
            // The identifier is the upper-cased library path with forward slashes, so
            // "Sub\Plan.vcd" becomes "SUB/PLAN.VCD".
            idcka_povolovani_tematu.Add(dxf.CestaVcADVKnihovne().ToUpper().Replace("\\", "/"));
            List<jsEntBase> poveKres = vcd.Strom.Koren.SchemataGeometrieEntity.GenerovatEntityKresleni(vstupPuvodni, matice, (float)meritko, (float)meritkoKonst, (float)rotace, vybraneEntity, mapaHladin, idcka_povolovani_tematu, mapaOtevrenychVCD, chyby, null);
            poveKresliciLatky.AddRange(poveKres);
        }
        return poveKresliciLatky;
    }

    /// <summary>
    /// Returns valid entries filtered by OvlivnujeCisloVykresu when bVykres is true, or by
    /// OvlivnujeCisloModelu when it is false. A valid entry that affects only the model number is
    /// returned for false and left out for true.
    /// </summary>
    public ArrayList VratPolePlatnychCADSouboru(bool bVykres)
    {
        ArrayList poleVratek = new ArrayList();

        foreach (CadSoubor dxf in this.m_poleDXFSouboru)
        {
            if (dxf.PodminkaPlatnosti.HodnotaJakoBoolean() == false)
                continue;
            if (bVykres == true && dxf.OvlivnujeCisloVykresu == false)
                continue;
            if (bVykres == false && dxf.OvlivnujeCisloModelu == false)
                continue;
            poleVratek.Add(dxf);
        }
        return poleVratek;
    }

    /// <summary>
    /// Ignores the validity conditions: any static or dynamic DXF entry counts. A list that is
    /// empty or holds only VCD schemas gives false.
    /// </summary>
    public bool ObsahujeCAD2DVykres()
    {
        foreach (CadSoubor cad in this.m_poleDXFSouboru)
        {
            if (cad.PouzitiCADSouboru == PouzitiCadSouboru.eDXFStaticky ||
                cad.PouzitiCADSouboru == PouzitiCadSouboru.eDXFDynamicky)
                return true;
        }
        return false;
    }
    #endregion

    #region Vlastnosti

    /// <summary>
    /// Returns the live list. Changes made through it bypass the parameter bookkeeping that
    /// VymazSoubor and Synchronizace perform.
    /// </summary>
    public ArrayList PoleDXFSouboru
    {
        get { return this.m_poleDXFSouboru; }
    }

    #endregion
}
}
