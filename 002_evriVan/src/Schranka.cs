/*
 * Keeps an in-memory box of SchrankaObjekt items of one TypSchranky, writes it to a Unicode text
 * file and reads it back. Vlozit is the single entry point for adding items, both from callers and
 * from NacistZeSouboru: it applies the one-record rule and drops items that the type-specific
 * Jsou...Shodne comparison finds equal to one already held. On disk a box is a section opened and
 * closed by a marker pair, each passed through Sifrovani; inside it, every item is written by
 * SchrankaObjekt.VratRetezecProUlozeni. Loading is two calls in order: the static
 * NacistObsahSouboru reads and converts the file's lines, then NacistZeSouboru on a box of the
 * wanted type picks out its own section and rebuilds the items.
 */
using System;
using System.Text;
using System.Collections;

namespace evriVan
{
    public class Schranka
    {
        /// <summary>
        /// Each box type has a start and end marker pair. The writer passes them through
        /// Sifrovani.ZasifrujRetezec, while the reader compares lines from NacistObsahSouboru
        /// against these plain values.
        /// </summary>
        const string UKLADANI_PARAMETRY_START = "SCHRANKA_PARAMETRY";
        const string UKLADANI_PARAMETRY_KONEC = "KONEC_SCHRANKA_PARAMETRY";
        const string UKLADANI_VLASTNOSTI_START = "SCHRANKA_VLASTNOSTI";
        const string UKLADANI_VLASTNOSTI_KONEC = "KONEC_SCHRANKA_VLASTNOSTI";
        const string UKLADANI_CADSOUBORY_START = "SCHRANKA_CADSOUBORY";
        const string UKLADANI_CADSOUBORY_KONEC = "KONEC_SCHRANKA_CADSOUBORY";
        const string UKLADANI_TABULKY_START = "SCHRANKA_TABULKY";
        const string UKLADANI_TABULKY_KONEC = "KONEC_SCHRANKA_TABULKY";
        const string UKLADANI_GRAFY_START = "SCHRANKA_GRAFY";
        const string UKLADANI_GRAFY_KONEC = "KONEC_SCHRANKA_GRAFY";
        const string UKLADANI_DXFSOUBORY_START = "SCHRANKA_DXFSOUBORY";
        const string UKLADANI_DXFSOUBORY_KONEC = "KONEC_SCHRANKA_DXFSOUBORY";
        const string UKLADANI_PRILOHY_START = "SCHRANKA_PRILOHY";
        const string UKLADANI_PRILOHY_KONEC = "KONEC_SCHRANKA_PRILOHY";
        const string UKLADANI_ENTITY_START = "SCHRANKA_ENTITY";
        const string UKLADANI_ENTITY_KONEC = "KONEC_SCHRANKA_ENTITY";
        const string UKLADANI_REGIONY_START = "SCHRANKA_REGIONY";
        const string UKLADANI_REGIONY_KONEC = "KONEC_SCHRANKA_REGIONY";

        /// <summary>
        /// When true, Vlozit empties the list before adding, so the box holds at most one item: the
        /// most recently inserted one.
        /// </summary>
        bool m_bPouze1Zaznam;
        /// <summary>
        /// Fixed at construction; it selects the duplicate test in Vlozit, the markers used by
        /// UlozitDoSouboru and NacistZeSouboru, and the loader used in
        /// SchrankaObjekt.VytvoritInstanciZeSouboru.
        /// </summary>
        TypSchranky m_typSchranky;
        /// <summary>
        /// Holds SchrankaObjekt items in insertion order; PrvniPolozka and PoleObjektu read from it
        /// directly.
        /// </summary>
        ArrayList m_poleObjektu;

        public Schranka(TypSchranky typSchranky, bool bPouze1Zaznam)
        {
            m_bPouze1Zaznam = bPouze1Zaznam;
            m_typSchranky = typSchranky;
            m_poleObjektu = new ArrayList();
        }

        /// <summary>
        /// Adds objekt unless an equal item is already held. The wrapped object must match the box
        /// type, for example a Graf for eGrafy, because each comparison casts both objects to that
        /// type.
        /// </summary>
        public void Vlozit(SchrankaObjekt objekt)
        {
            if (m_bPouze1Zaznam)
            {
                // After this clear the loop below has nothing to compare, so in a one-record box
                // the new item always replaces the old one, even an equal one.
                m_poleObjektu.Clear();
            }
            // Walks existing items and returns early on the first match. eEntity has an empty
            // branch, so entities never match and every one is appended. eParametry, eVlastnosti
            // and any other type fall to the final branch, which compares as Parametr.
            foreach (SchrankaObjekt schraPar in m_poleObjektu)
            {
                if (m_typSchranky == TypSchranky.eTabulky)
                {
                    if (!JsouTabulkyShodne((TabulkaVeSkupine)(schraPar.Objekt), (TabulkaVeSkupine)objekt.Objekt))
                    {
                        continue;
                    }
                    else
                    {
                        return;
                    }
                }
                else if (m_typSchranky == TypSchranky.eCADSoubory)
                {
                    if (!JsouCADSouboryShodne((CadSoubor)(schraPar.Objekt), (CadSoubor)objekt.Objekt))
                    {
                        continue;
                    }
                    else
                    {
                        return;
                    }
                }
                else if (m_typSchranky == TypSchranky.eGrafy)
                {
                    if (!JsouGrafyShodne((Graf)(schraPar.Objekt), (Graf)objekt.Objekt))
                    {
                        continue;
                    }
                    else
                    {
                        return;
                    }
                }
                else if (m_typSchranky == TypSchranky.eDXFSoubory)
                {
                    if (!JsouDXFSouboryShodne((CadSoubor)(schraPar.Objekt), (CadSoubor)objekt.Objekt))
                    {
                        continue;
                    }
                    else
                    {
                        return;
                    }
                }
                else if (m_typSchranky == TypSchranky.ePrilohy)
                {
                    if (!JsouPrilohyShodne((Priloha)(schraPar.Objekt), (Priloha)objekt.Objekt))
                    {
                        continue;
                    }
                    else
                    {
                        return;
                    }
                }
                else if (m_typSchranky == TypSchranky.eEntity)
                {
                }
                else if (m_typSchranky == TypSchranky.eRegiony)
                {
                    if (!JsouRegionyShodne((SchemataRegion)(schraPar.Objekt), (SchemataRegion)objekt.Objekt))
                    {
                        continue;
                    }
                    else
                    {
                        return;
                    }
                }
                else if (JsouParametryShodne((Parametr)(schraPar.Objekt), (Parametr)objekt.Objekt))
                {
                    // An equal parameter is already present, so the new one is discarded without
                    // replacing it.
                    return;
                }
            }
            // Reached only when no held item matched. For example, inserting a Graf with Nazev "A"
            // and Komentar "x" twice leaves one entry.
            m_poleObjektu.Add(objekt);
        }

        /// <summary>
        /// Empties the box; the type and the one-record setting stay unchanged.
        /// </summary>
        public void VycistitSchranku()
        {
            m_poleObjektu.Clear();
        }

        public SchrankaObjekt PrvniPolozka
        {
            get
            {
                // Returns null for an empty box rather than throwing, so callers must test the
                // result.
                if (m_poleObjektu.Count > 0)
                {
                    return (SchrankaObjekt)m_poleObjektu[0];
                }
                return null;
            }
        }

        public ArrayList PoleObjektu
        {
            get
            {
                // Returns the list held by the box itself, so changes a caller makes through it
                // bypass the checks in Vlozit.
                return m_poleObjektu;
            }
        }

        /// <summary>
        /// Writes the box as one section: a start marker, each item's text, then an end marker.
        /// bPouzePripojit is passed as StreamWriter's append flag, so true adds the section after
        /// existing content, which lets several boxes share one file, and false overwrites the
        /// file. Returns false if opening or writing fails.
        /// </summary>
        public bool UlozitDoSouboru(string cesta, bool bPouzePripojit)
        {
            string pomStr = "";
            // Selects the start marker before the file is opened.
            if (m_typSchranky == TypSchranky.eParametry)
            {
                pomStr = Sifrovani.ZasifrujRetezec(UKLADANI_PARAMETRY_START) + "\r\n";
            }
            else if (m_typSchranky == TypSchranky.eVlastnosti)
            {
                pomStr = Sifrovani.ZasifrujRetezec(UKLADANI_VLASTNOSTI_START) + "\r\n";
            }
            else if (m_typSchranky == TypSchranky.eCADSoubory)
            {
                pomStr = Sifrovani.ZasifrujRetezec(UKLADANI_CADSOUBORY_START) + "\r\n";
            }
            else if (m_typSchranky == TypSchranky.eTabulky)
            {
                pomStr = Sifrovani.ZasifrujRetezec(UKLADANI_TABULKY_START) + "\r\n";
            }
            else if (m_typSchranky == TypSchranky.eGrafy)
            {
                pomStr = Sifrovani.ZasifrujRetezec(UKLADANI_GRAFY_START) + "\r\n";
            }
            else if (m_typSchranky == TypSchranky.eDXFSoubory)
            {
                pomStr = Sifrovani.ZasifrujRetezec(UKLADANI_DXFSOUBORY_START) + "\r\n";
            }
            else if (m_typSchranky == TypSchranky.ePrilohy)
            {
                pomStr = Sifrovani.ZasifrujRetezec(UKLADANI_PRILOHY_START) + "\r\n";
            }
            else if (m_typSchranky == TypSchranky.eEntity)
            {
                pomStr = Sifrovani.ZasifrujRetezec(UKLADANI_ENTITY_START) + "\r\n";
            }
            else if (m_typSchranky == TypSchranky.eRegiony)
            {
                pomStr = Sifrovani.ZasifrujRetezec(UKLADANI_REGIONY_START) + "\r\n";
            }
            else
            {
                // This throw comes before the try, so an unknown type reaches the caller as an
                // exception instead of a false result, and the file is never touched.
                throw new Exception("Neznámý typ schránky");
            }

            try
            {
                // Unicode is UTF-16, the same encoding NacistObsahSouboru reads with.
                using (System.IO.StreamWriter writer = new System.IO.StreamWriter(cesta, bPouzePripojit, System.Text.Encoding.Unicode))
                {
                    // pomStr already ends in "\r\n", so WriteLine adds a second line break and an
                    // empty line follows the marker.
                    writer.WriteLine(pomStr);
                    foreach (SchrankaObjekt schraPar in m_poleObjektu)
                    {
                        // Each item brings its own object markers and trailing line break, so
                        // items follow one another as blocks.
                        writer.WriteLine(schraPar.VratRetezecProUlozeni());
                    }
                    // Uses the same type chain as the header; at this point the type is known to
                    // be valid, because unknown types threw earlier.
                    if (m_typSchranky == TypSchranky.eParametry)
                    {
                        pomStr = Sifrovani.ZasifrujRetezec(UKLADANI_PARAMETRY_KONEC) + "\r\n";
                    }
                    else if (m_typSchranky == TypSchranky.eVlastnosti)
                    {
                        pomStr = Sifrovani.ZasifrujRetezec(UKLADANI_VLASTNOSTI_KONEC) + "\r\n";
                    }
                    else if (m_typSchranky == TypSchranky.eCADSoubory)
                    {
                        pomStr = Sifrovani.ZasifrujRetezec(UKLADANI_CADSOUBORY_KONEC) + "\r\n";
                    }
                    else if (m_typSchranky == TypSchranky.eTabulky)
                    {
                        pomStr = Sifrovani.ZasifrujRetezec(UKLADANI_TABULKY_KONEC) + "\r\n";
                    }
                    else if (m_typSchranky == TypSchranky.eGrafy)
                    {
                        pomStr = Sifrovani.ZasifrujRetezec(UKLADANI_GRAFY_KONEC) + "\r\n";
                    }
                    else if (m_typSchranky == TypSchranky.eDXFSoubory)
                    {
                        pomStr = Sifrovani.ZasifrujRetezec(UKLADANI_DXFSOUBORY_KONEC) + "\r\n";
                    }
                    else if (m_typSchranky == TypSchranky.ePrilohy)
                    {
                        pomStr = Sifrovani.ZasifrujRetezec(UKLADANI_PRILOHY_KONEC) + "\r\n";
                    }
                    else if (m_typSchranky == TypSchranky.eEntity)
                    {
                        pomStr = Sifrovani.ZasifrujRetezec(UKLADANI_ENTITY_KONEC) + "\r\n";
                    }
                    else if (m_typSchranky == TypSchranky.eRegiony)
                    {
                        pomStr = Sifrovani.ZasifrujRetezec(UKLADANI_REGIONY_KONEC) + "\r\n";
                    }
                    writer.WriteLine(pomStr);
                }
            }
            catch
            {
                // Any exception while opening or writing lands here; a section may already be
                // partly written to the file.
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Expects lines from NacistObsahSouboru. Pass one keeps only lines inside this box type's
        /// section; pass two groups them into object blocks and inserts each rebuilt item through
        /// Vlozit. Items are added to whatever the box already holds; nothing is cleared first.
        /// </summary>
        internal bool NacistZeSouboru(ArrayList poleRozsifRadek, SeznamTypuVlastnosti seznamTypuVlasnosti)
        {
            ArrayList arr = new ArrayList();
            bool bZapisovat = false;
            // A start marker opens collection only when it matches m_typSchranky. Lines of other
            // boxes' sections are skipped, so one file can hold sections of several types.
            foreach (string orsRadek in poleRozsifRadek)
            {
                if ((orsRadek == UKLADANI_PARAMETRY_START) && (m_typSchranky == TypSchranky.eParametry))
                {
                    bZapisovat = true;
                }
                else if ((orsRadek == UKLADANI_VLASTNOSTI_START) && (m_typSchranky == TypSchranky.eVlastnosti))
                {
                    bZapisovat = true;
                }
                else if ((orsRadek == UKLADANI_CADSOUBORY_START) && (m_typSchranky == TypSchranky.eCADSoubory))
                {
                    bZapisovat = true;
                }
                else if ((orsRadek == UKLADANI_DXFSOUBORY_START) && (m_typSchranky == TypSchranky.eDXFSoubory))
                {
                    bZapisovat = true;
                }
                else if ((orsRadek == UKLADANI_TABULKY_START) && (m_typSchranky == TypSchranky.eTabulky))
                {
                    bZapisovat = true;
                }
                else if ((orsRadek == UKLADANI_GRAFY_START) && (m_typSchranky == TypSchranky.eGrafy))
                {
                    bZapisovat = true;
                }
                else if ((orsRadek == UKLADANI_PRILOHY_START) && (m_typSchranky == TypSchranky.ePrilohy))
                {
                    bZapisovat = true;
                }
                else if ((orsRadek == UKLADANI_ENTITY_START) && (m_typSchranky == TypSchranky.eEntity))
                {
                    bZapisovat = true;
                }
                else if ((orsRadek == UKLADANI_REGIONY_START) && (m_typSchranky == TypSchranky.eRegiony))
                {
                    bZapisovat = true;
                }
                else if (orsRadek == UKLADANI_PARAMETRY_KONEC)
                {
                    // Any end marker closes collection, whatever its type. A section of another
                    // type nested inside this one would therefore end it early.
                    bZapisovat = false;
                }
                else if (orsRadek == UKLADANI_VLASTNOSTI_KONEC)
                {
                    bZapisovat = false;
                }
                else if (orsRadek == UKLADANI_CADSOUBORY_KONEC)
                {
                    bZapisovat = false;
                }
                else if (orsRadek == UKLADANI_DXFSOUBORY_KONEC)
                {
                    bZapisovat = false;
                }
                else if (orsRadek == UKLADANI_TABULKY_KONEC)
                {
                    bZapisovat = false;
                }
                else if (orsRadek == UKLADANI_GRAFY_KONEC)
                {
                    bZapisovat = false;
                }
                else if (orsRadek == UKLADANI_PRILOHY_KONEC)
                {
                    bZapisovat = false;
                }
                else if (orsRadek == UKLADANI_ENTITY_KONEC)
                {
                    bZapisovat = false;
                }
                else if (orsRadek == UKLADANI_REGIONY_KONEC)
                {
                    bZapisovat = false;
                }
                else if (bZapisovat)
                {
                    // The markers themselves are never stored, only the lines between them. If
                    // several sections of this type occur, all their lines are collected together.
                    arr.Add(orsRadek);
                }
            }

            // Pass two: lines between the OBJEKT_SCHRANKY markers of SchrankaObjekt form one
            // item's data. Lines outside these markers, such as the empty line written after a
            // section marker, are ignored.
            ArrayList poleSchr = new ArrayList();
            bool bJeParametrR = false;
            foreach (string orsRadek in arr)
            {
                if (orsRadek == SchrankaObjekt.UKLADANI_OBJ_SCHRANKY_START)
                {
                    bJeParametrR = true;
                }
                else if (orsRadek == SchrankaObjekt.UKLADANI_OBJ_SCHRANKY_KONEC)
                {
                    bJeParametrR = false;
                    // A block with no closing marker is never reached here, so it is dropped.
                    SchrankaObjekt sch = SchrankaObjekt.VytvoritInstanciZeSouboru(poleSchr, m_typSchranky, seznamTypuVlasnosti);
                    if (sch != null)
                    {
                        // Inserting through Vlozit means loaded duplicates are dropped, and in a
                        // one-record box only the last loaded item stays.
                        this.Vlozit(sch);
                    }
                    // Cleared, not reallocated; this is safe only because
                    // VytvoritInstanciZeSouboru reads the lines during the call.
                    poleSchr.Clear();
                }
                else if (bJeParametrR)
                {
                    poleSchr.Add(orsRadek);
                }
            }
            // Returns true even when no section or item was found; an empty box after the call is
            // the only sign of that.
            return true;
        }

        /// <summary>
        /// Reads every line of the file and passes each one through Sifrovani.RozsifrujRetezec, in
        /// file order. The result is shared input: one call can feed NacistZeSouboru on several
        /// boxes of different types.
        /// </summary>
        static internal bool NacistObsahSouboru(string cesta, out ArrayList poleRozsifRadek)
        {
            // Assigned before the try, so after a failure the out list holds the lines read up to
            // that point, and it is never null.
            poleRozsifRadek = new ArrayList();
            try
            {
                // Must match the UTF-16 encoding used by UlozitDoSouboru, or the lines would not
                // come back as written.
                using (System.IO.StreamReader reader = new System.IO.StreamReader(cesta, System.Text.Encoding.Unicode))
                {
                    while (!reader.EndOfStream)
                    {
                        string radek = reader.ReadLine();
                        string orsRadek = Sifrovani.RozsifrujRetezec(radek);
                        poleRozsifRadek.Add(orsRadek);
                    }
                }
            }
            catch
            {
                // A missing or unreadable file gives false rather than an exception.
                return false;
            }
            return true;
        }

        /// <summary>
        /// Two nulls count as equal and one null as different. Otherwise seven fields must all
        /// match, so parameters that differ only in, say, Komentar are both kept.
        /// </summary>
        static bool JsouParametryShodne(Parametr par1, Parametr par2)
        {
            if ((par1 == null) && (par2 == null))
            {
                return true;
            }
            else if ((par1 == null) || (par2 == null))
            {
                return false;
            }
            if (
                  (par1.TypParam == par2.TypParam) &&
                  (par1.Nazev == par2.Nazev) &&
                  (par1.VlastnostTyp == par2.VlastnostTyp) &&
                  (par1.Vzorec == par2.Vzorec) &&
                  (par1.Komentar == par2.Komentar) &&
                  (par1.JeKonstanta == par2.JeKonstanta) &&
                  (par1.JeVerejny == par2.JeVerejny))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Equal when the paths, flags, comment, file-type label, usage and validity-condition
        /// formula all match and Prirazeni holds the same keys, each mapped to a parameter with the
        /// same Vzorec.
        /// </summary>
        static bool JsouCADSouboryShodne(CadSoubor cs1, CadSoubor cs2)
        {
            if ((cs1 == null) && (cs2 == null))
            {
                return true;
            }
            else if ((cs1 == null) || (cs2 == null))
            {
                return false;
            }

            if ((
                    (cs1.CestaVcADVKnihovne() == cs2.CestaVcADVKnihovne()) &&
                    (cs1.VyslednaCesta() == cs2.VyslednaCesta()) &&
                    (cs1.OvlivnujeCisloModelu == cs2.OvlivnujeCisloModelu) &&
                    (cs1.OvlivnujeCisloVykresu == cs2.OvlivnujeCisloVykresu) &&
                    (cs1.Komentar == cs2.Komentar) &&
                    (cs1.PriraditVsechnyParametryZeSouboru == cs2.PriraditVsechnyParametryZeSouboru) &&
                    (cs1.PouzitiCADSouboru == cs2.PouzitiCADSouboru) &&
                    (cs1.PopisTypuSouboru == cs2.PopisTypuSouboru) &&
                    (cs1.PodminkaPlatnosti.Vzorec == cs2.PodminkaPlatnosti.Vzorec) &&
                    (cs1.Prirazeni.Count == cs2.Prirazeni.Count)) == false)
            {
                return false;
            }

            // Because the counts are already equal and every key of cs1 is found in cs2, both maps
            // hold the same keys. For example, {a:"1", b:"2"} against {a:"1", c:"2"} fails on b.
            // Only Vzorec is compared for the assigned parameters.
            foreach (string klic in cs1.Prirazeni.Keys)
            {
                if (cs2.Prirazeni.ContainsKey(klic) == false)
                {
                    return false;
                }
                Parametr par1 = cs1.Prirazeni[klic];
                Parametr par2 = cs2.Prirazeni[klic];
                if (par1.Vzorec != par2.Vzorec)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Used for eDXFSoubory boxes; it checks exactly the same fields and assignment map as
        /// JsouCADSouboryShodne.
        /// </summary>
        static bool JsouDXFSouboryShodne(CadSoubor cs1, CadSoubor cs2)
        {
            if ((cs1 == null) && (cs2 == null))
            {
                return true;
            }
            else if ((cs1 == null) || (cs2 == null))
            {
                return false;
            }

            if ((
                    (cs1.CestaVcADVKnihovne() == cs2.CestaVcADVKnihovne()) &&
                    (cs1.VyslednaCesta() == cs2.VyslednaCesta()) &&
                    (cs1.OvlivnujeCisloModelu == cs2.OvlivnujeCisloModelu) &&
                    (cs1.OvlivnujeCisloVykresu == cs2.OvlivnujeCisloVykresu) &&
                    (cs1.Komentar == cs2.Komentar) &&
                    (cs1.PriraditVsechnyParametryZeSouboru == cs2.PriraditVsechnyParametryZeSouboru) &&
                    (cs1.PouzitiCADSouboru == cs2.PouzitiCADSouboru) &&
                    (cs1.PopisTypuSouboru == cs2.PopisTypuSouboru) &&
                    (cs1.PodminkaPlatnosti.Vzorec == cs2.PodminkaPlatnosti.Vzorec) &&
                    (cs1.Prirazeni.Count == cs2.Prirazeni.Count)) == false)
            {
                return false;
            }

            foreach (string klic in cs1.Prirazeni.Keys)
            {
                if (cs2.Prirazeni.ContainsKey(klic) == false)
                {
                    return false;
                }
                Parametr par1 = cs1.Prirazeni[klic];
                Parametr par2 = cs2.Prirazeni[klic];
                if (par1.Vzorec != par2.Vzorec)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Attachments match on library path, resulting path, comment formula, attachment type and
        /// validity-condition formula.
        /// </summary>
        static bool JsouPrilohyShodne(Priloha pr1, Priloha pr2)
        {
            if ((pr1 == null) && (pr2 == null))
            {
                return true;
            }
            else if ((pr1 == null) || (pr2 == null))
            {
                return false;
            }

            if (
                    (pr1.CestaVKnihovne() == pr2.CestaVKnihovne()) &&
                    (pr1.VyslednaCesta() == pr2.VyslednaCesta()) &&
                    (pr1.ParamKomentar.Vzorec == pr2.ParamKomentar.Vzorec) &&
                    (pr1.TypPrilohy == pr2.TypPrilohy) &&
                    (pr1.PodminkaPlatnosti.Vzorec == pr2.PodminkaPlatnosti.Vzorec))
            {
                return true;
            }
            return false;
        }
        
        /// <summary>
        /// Tables match on library path, comment and validity-condition formula; nothing else about
        /// the table is compared.
        /// </summary>
        static bool JsouTabulkyShodne(TabulkaVeSkupine tab1, TabulkaVeSkupine tab2)
        {
            if ((tab1 == null) && (tab2 == null))
            {
                return true;
            }
            else if ((tab1 == null) || (tab2 == null))
            {
                return false;
            }

            if (
                    (tab1.CestaKTabulceVKnihovne == tab2.CestaKTabulceVKnihovne) &&
                    (tab1.Komentar == tab2.Komentar) &&
                    (tab1.PodminkaPlatnosti.Vzorec == tab2.PodminkaPlatnosti.Vzorec))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Graphs match on Komentar and Nazev only, so two graphs with the same name and comment
        /// but different content count as duplicates.
        /// </summary>
        static bool JsouGrafyShodne(Graf graf1, Graf graf2)
        {
            if ((graf1 == null) && (graf2 == null))
            {
                return true;
            }
            else if ((graf1 == null) || (graf2 == null))
            {
                return false;
            }

            if (
                    (graf1.Komentar == graf2.Komentar) &&
                    (graf1.Nazev == graf2.Nazev))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Regions match on Nazev alone, so a second region with an existing name is never added.
        /// </summary>
        static bool JsouRegionyShodne(SchemataRegion reg1, SchemataRegion reg2)
        {
            if ((reg1 == null) && (reg2 == null))
            {
                return true;
            }
            else if ((reg1 == null) || (reg2 == null))
            {
                return false;
            }

            if (reg1.Nazev == reg2.Nazev)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Read-only; the type cannot change after construction.
        /// </summary>
        public TypSchranky TypSchranky
        {
            get { return m_typSchranky; }
        }
    }
}
