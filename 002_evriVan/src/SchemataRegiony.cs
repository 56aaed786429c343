/*
 * Keeps the ordered list of regions for one node (Uzel) and keeps the node's tree in step when the
 * list changes. Adding a region registers its colour and return-ID parameters with the tree's
 * parameter computation, and removing one deletes those records. Editing passes new values into
 * the region's existing parameters and starts a recomputation. Add, remove and edit each mark the
 * tree as edited since the last save, and the list order is what Posun changes and what is saved.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace evriVan
{
    public class SchemataRegiony
    {
        /// <summary>
        /// These markers surround the whole list; single regions are read between [REGION_START]
        /// and [REGION_KONEC].
        /// </summary>
        public const string UKLADANI_START = "[REGIONY_START]";

        public const string UKLADANI_KONEC = "[REGIONY_KONEC]";

        Uzel m_uzel;

        List<SchemataRegion> m_seznamRegionu = new List<SchemataRegion>();


        public SchemataRegiony(Uzel uzel) 
        {
            m_uzel = uzel;
        }


        /// <summary>
        /// Vrací uzel, jehož schema je toto
        /// </summary>
        public Uzel Uzel
        {
            get { return m_uzel; }
        }


        public List<SchemataRegion> SeznamRegionu
        {
            get { return m_seznamRegionu; }
            set { m_seznamRegionu = value; }
        }


        /// <summary>
        /// Metoda vrací región na základě jeho jména
        /// </summary>
        public SchemataRegion VratRegion(string nazevRegionu)
        {
            // Returns the first region with exactly that name, or null when none matches.
            return m_seznamRegionu.Find(r => r.Nazev == nazevRegionu);
        }


        /// <summary>
        /// Metoda přidá nový region nebo vloží nový region před daný.
        /// </summary>
        public bool PridatRegion(SchemataRegion region, SchemataRegion regionPred)
        {
            // The new region goes just before regionPred when regionPred is in the list, otherwise
            // at the end. Example: [A, B, C] with regionPred B gives [A, new, B, C], and a null or
            // unknown regionPred gives [A, B, C, new].
            if (regionPred != null && m_seznamRegionu.IndexOf(regionPred) >= 0)
            {
                m_seznamRegionu.Insert(m_seznamRegionu.IndexOf(regionPred), region);
            }
            else
            {
                m_seznamRegionu.Add(region);
            }

            // Both parameters are registered after insertion, and the result is true in every
            // case.
            m_uzel.Strom.VypocetParametru.ZaraditNovyParametrDoVypoctu(region.ParBarva, false);
            m_uzel.Strom.VypocetParametru.ZaraditNovyParametrDoVypoctu(region.ParNavratoveID, false);

            m_uzel.Strom.StromEditovanOdPoslednihoUlozeni = true;

            return true;
        }


        /// <summary>
        /// Metoda upraví daný región.
        /// </summary>
        public bool UpravitRegion(SchemataRegion region, string nazev, Parametr parBarva, Boolean bObarvit, Boolean bRozpoznavaniKresliciPlocha,
            Boolean bMazaniPozadi, Parametr parNavratoveID, String komentar)
        {
            region.Nazev = nazev;
            region.ParBarva.DosaditHodnotuParametruVcetneVzorceVcetneReferenci(parBarva, m_uzel.Strom.VypocetParametru);
            region.bMazaniPozadi = bMazaniPozadi;
            region.bRozpoznavaniKresliciPlocha = bRozpoznavaniKresliciPlocha;
            region.bObarvit = bObarvit;
            region.ParNavratoveID.DosaditHodnotuParametruVcetneVzorceVcetneReferenci(parNavratoveID, m_uzel.Strom.VypocetParametru);
            region.Komentar = komentar;
            Chyby chyby = new Chyby();
            // The recomputation starts with an empty assignment dictionary and a fresh Chyby,
            // which is not examined afterwards; true is returned regardless.
            m_uzel.Strom.VypocetParametru.ZahajitNovyPrepocetNaZakladeZmenyPar(new Dictionary<string, Prirazeni>(), null, null, chyby, null, false);
            m_uzel.Strom.StromEditovanOdPoslednihoUlozeni = true;
            return true;
        }


        /// <summary>
        /// Metoda odebere daný region.
        /// </summary>
        public bool OdebratRegion(SchemataRegion region)
        {
            m_seznamRegionu.Remove(region);
            // The parameter records are deleted whether or not the region was in the list.
            m_uzel.Strom.VypocetParametru.VymazatZaznamExistenceParametru(region.ParBarva);
            m_uzel.Strom.VypocetParametru.VymazatZaznamExistenceParametru(region.ParNavratoveID);
            m_uzel.Strom.StromEditovanOdPoslednihoUlozeni = true;
            return true;
        }


        /// <summary>
        /// Metoda posune daný region v seznamu regionů nahoru nebo dolů.
        /// </summary>
        public void Posun(SchemataRegion region, bool bPosunNahoru)
        {
            // The region is removed and reinserted one place over. Example: [A, B, C] with B moved
            // up becomes [A, C], then [B, A, C]. The first region moving up or the last moving
            // down stays put.
            int index = m_seznamRegionu.IndexOf(region);
            if (bPosunNahoru)
            {
                if (index == 0) return;
                m_seznamRegionu.RemoveAt(index);
                m_seznamRegionu.Insert(index - 1, region);
            }
            else
            {
                if (index == m_seznamRegionu.Count - 1) return;
                m_seznamRegionu.RemoveAt(index);
                m_seznamRegionu.Insert(index + 1, region);
            }
        }


        /// <summary>
        /// Metoda vrací regiony pro uložení do souboru
        /// </summary>
        public string VratInfoProUlozeni()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(Sifrovani.ZasifrujRetezec(UKLADANI_START) + "\r\n");

            // Regions are written in list order between the two markers, each followed by an extra
            // CRLF.
            foreach (SchemataRegion objekt in m_seznamRegionu)
            {
                sb.Append(objekt.VratInfoProUlozeni() + "\r\n");
            }

            sb.Append(Sifrovani.ZasifrujRetezec(UKLADANI_KONEC) + "\r\n");
            return sb.ToString();
        }


        /// <summary>
        /// Metoda načte regiony ze souboru.
        /// </summary>
        public void NacistZeSouboru(System.Collections.ArrayList data)
        {
            for (int i = 0; i < data.Count; i++)
            {
                string radek = data[i] + "";
                // Lines from [REGION_START] to [REGION_KONEC] are collected, except those starting
                // with TYP and a tab, and handed to a new region built with an empty name, empty
                // parameters and false flags. Loaded regions are appended to the current list, and
                // a start marker with no end marker is dropped.
                if (radek == "[REGION_START]")
                {
                    System.Collections.ArrayList radkyRegionu = new System.Collections.ArrayList();
                    i++;
                    for (; i < data.Count; i++)
                    {
                        radek = data[i] + "";
                        if (radek.StartsWith("TYP\t"))
                        {
                            // řádek s typem se do dat regionu nezařazuje
                        }

                        else if (radek == "[REGION_KONEC]")
                        {
                            SchemataRegion region = new SchemataRegion("", new Parametr(TypParametru.eParametr, "", "", "", false, false),
                                false, false, false, new Parametr(TypParametru.eParametr, "", "", "", false, false), "");
                            region.NacistZeSouboru(radkyRegionu);
                            // Unlike PridatRegion, this does not register the region's parameters
                            // with the computation or mark the tree as edited.
                            m_seznamRegionu.Add(region);
                            break;
                        }
                        else
                        {
                            radkyRegionu.Add(radek);
                        }
                    }
                }
            }
        }
    }
}
