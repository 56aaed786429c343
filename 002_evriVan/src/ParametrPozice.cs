using System;
using System.Collections.Generic;
using System.Collections;

namespace evriVan
{
    /// <summary>
    /// Tato třída uchovává informace o kořenovém uzlu - dílu v sestavě a umožňuje jeho pozici v sestavě
    /// zadat parametrem.
    /// </summary>
    public class ParametrPozice : Parametr
    {
        private Uzel m_uzelDilu;

        /// <summary>
        /// Uchovává informace o způsobu zadání pozice. Pozice je kladné celé číslo:
        /// automaticky - určí se podle pořadí dílu v sestavě
        /// parametrem - pozice se spočte ze vzorce parametru
        /// bez - díl nemá žádnou pozici
        /// </summary>
        private ZpusobZadaniPozice m_zpusobZadani;

        /// <summary>
        /// Used only by VytvorParametrPozice, which fills the fields itself.
        /// </summary>
        private ParametrPozice()
        {
        }

        public ParametrPozice(Uzel uzel, ZpusobZadaniPozice zpusobZadani)
        {
            m_uzelDilu = uzel;
            m_zpusobZadani = zpusobZadani;
        }

        /// <summary>
        /// Copies the source's state but binds the copy to uzelDef. The used-parameter entries are
        /// added one by one into this object's own map.
        /// </summary>
        public ParametrPozice(ParametrPozice kopie, Uzel uzelDef)
        {
            this.m_typParametru = kopie.m_typParametru;
            this.m_vlastnostTyp = kopie.m_vlastnostTyp;
            this.m_nazev = kopie.m_nazev;
            this.m_vzorec = kopie.m_vzorec;
            this.m_vysledek = kopie.m_vysledek;
            this.m_komentar = kopie.m_komentar;
            this.m_bJeKonstanta = kopie.m_bJeKonstanta;
            this.m_bJeVerejny = kopie.m_bJeVerejny;
            foreach (String s in kopie.m_mapaPouzitychParametru.Keys)
            {
                m_mapaPouzitychParametru.Add(s, kopie.m_mapaPouzitychParametru[s]);
            }
            this.m_pocetReferenci = kopie.m_pocetReferenci;
            this.m_bNespocten = kopie.m_bNespocten;
            this.m_bNespoctenChyba = kopie.m_bNespoctenChyba;
            this.m_bNelzeSpocitat = kopie.m_bNelzeSpocitat;
            this.m_bObsahujeFunkciErr = kopie.m_bObsahujeFunkciErr;
            this.m_bObsahujeFunkciKonst = kopie.m_bObsahujeFunkciKonst;
            m_uzelDilu = uzelDef;
            m_zpusobZadani = kopie.ZpusobZadani;
        }

        /// <summary>
        /// Vraci parametr pozice pro zadany uzel.
        /// </summary>
        /// <param name="uzelDef">definicni uzel</param>
        public static ParametrPozice VytvorParametrPozice(Uzel uzelDef)
        {
            ParametrPozice parPoz = new ParametrPozice();
            // The name is built from the node ID, so node 12 gives "POZ_12".
            parPoz.Nazev = "POZ_" + uzelDef.IDuzlu;
            parPoz.TypParam = TypParametru.eVlastnost;
            parPoz.VlastnostTyp = UnikatniCislaStrom.TYP_VLASTNOSTI_POZ;
            // A new position starts in automatic mode with an empty string-literal formula and an
            // empty result. Aktualizovat later assigns the number.
            parPoz.Vzorec = "\"\"";
            parPoz.Vysledek = "";
            parPoz.m_uzelDilu = uzelDef;
            parPoz.m_zpusobZadani = ZpusobZadaniPozice.eAutomaticky;
            return parPoz;
        }

        /// <summary>
        /// Reads the mode from the node's UC_VlastnostPozice, not from m_zpusobZadani.
        /// bDosloKPrepoctu becomes true only when the position parameter is rewritten, except that
        /// the no-position branch always sets it.
        /// </summary>
        internal void Aktualizovat(Dictionary<string, Parametr> mapaZmenenychParametru, Chyby chyby, out bool bDosloKPrepoctu)
        {
            bDosloKPrepoctu = false;
            //pokud uzel není díl ani sestava, tak se parametr neaktualizuje
            if (m_uzelDilu.TypUzlu != TypUzlu.eDil && m_uzelDilu.TypUzlu != TypUzlu.eSestava)
            {
                return;
            }
            // A part with no position, or with both drawing and model assignment set to
            // eBezNeovlivnujeCSestavy, is cleared to an empty string. This happens even if it is
            // already empty.
            if (m_uzelDilu.UC_VlastnostPozice.ZpusobZadani == ZpusobZadaniPozice.eBez ||
                (m_uzelDilu.UC_ZpusobPrirazeniVykres == ZpusobPrirazUnikatnihoCisla.eBezNeovlivnujeCSestavy &&
                 m_uzelDilu.UC_ZpusobPrirazeniModel == ZpusobPrirazUnikatnihoCisla.eBezNeovlivnujeCSestavy)
               )
            {
                m_uzelDilu.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(
                    m_uzelDilu.UC_VlastnostPozice, "\"\"", chyby);
                bDosloKPrepoctu = true;
                return;
            }
            // For an invalid node, only an automatic position that holds a number above zero is
            // cleared. A position given by parameter keeps its value.
            if (!m_uzelDilu.JePlatny)
            {
                //neplatný uzel s automaticky určenou pozicí o svou pozici přijde
                if (m_uzelDilu.UC_VlastnostPozice.ZpusobZadani == ZpusobZadaniPozice.eAutomaticky &&
                    Global.ToInt(m_uzelDilu.UC_VlastnostPozice.Vysledek) > 0)
                {
                    m_uzelDilu.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(
                        m_uzelDilu.UC_VlastnostPozice, "\"\"", chyby);
                    bDosloKPrepoctu = true;
                }
                return;
            }
            //najdu kořenovou sestavu
            Uzel uzelSestava = UnikatniCislaStrom.VratNadrazenouSestavu(m_uzelDilu, true);
            // Without a parent assembly the position is cleared only if it is not already empty,
            // so no recalculation is reported needlessly.
            if (uzelSestava == null)
            {
                if (m_uzelDilu.UC_VlastnostPozice.VratitVysledekJakoRetezec() != "")
                {
                    m_uzelDilu.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(
                        m_uzelDilu.UC_VlastnostPozice, "\"\"", chyby);
                    bDosloKPrepoctu = true;
                }
                return;
            }
            //najdu všechny části sestavy - díly a sestavy
            ArrayList seznamCastiSestavy = UnikatniCislaStrom.NajitVsechnyCastiSestavy(uzelSestava, true);
            if (m_uzelDilu.UC_VlastnostPozice.ZpusobZadani == ZpusobZadaniPozice.eParametrem)
            {
                // The formula is evaluated first, so the checks below see the new result.
                m_uzelDilu.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(
                    m_uzelDilu.UC_VlastnostPozice, m_uzelDilu.UC_VlastnostPozice.Vzorec, chyby);
                bDosloKPrepoctu = true;

                int hodnotaPozice = Global.ToInt(m_uzelDilu.UC_VlastnostPozice.Vysledek);
                //zkontroluju, zda výstup parametru pozice je celé číslo
                if ((hodnotaPozice == 0 && m_uzelDilu.UC_VlastnostPozice.VratitVysledekJakoRetezec().Trim() != "0") ||
                    (m_uzelDilu.UC_VlastnostPozice.Vysledek is double &&
                    hodnotaPozice != ((double)m_uzelDilu.UC_VlastnostPozice.Vysledek)) || hodnotaPozice <= 0)
                {
                    chyby.ZapisChybu(new ChybaParametrUzel(RezimVystupu.eRezim1,
                        "Není možné určit všechna čísla pozic kořenových dílů v sestavě '" + uzelSestava.VratitBlizsiNazevUzlu() +
                        "', protože v dílu '" + m_uzelDilu.VratitBlizsiNazevUzlu() + "' parametrem zadaná pozice neobsahuje celé číslo nebo číslo je menší než 1.",
                         TypChyby.eChyba, m_uzelDilu.UC_VlastnostPozice, m_uzelDilu));
                    return;
                }
                //zkontroluju, zda předchozí díly v sestavě mají nižší čísla pozice než tento uzel
                //pro kontrolu stačí zjistit pozice jen předchozích kořenových dílů, protože pokud kontroluju všechny, tak
                //kontroluju každou dvojici 2x.
                for (int index = seznamCastiSestavy.IndexOf(m_uzelDilu) - 1; index >= 0; index--)
                {
                    Uzel n = (Uzel)seznamCastiSestavy[index];
                    //pokud má předchozí díl pozici a její číslo je větší nebo rovno pozici kontrolovaného dílu, tak se zapíše chyba
                    if (n.UC_VlastnostPozice.ZpusobZadani != ZpusobZadaniPozice.eBez &&
                        hodnotaPozice <= Global.ToInt(n.UC_VlastnostPozice.Vysledek))
                    {
                        chyby.ZapisChybu(new ChybaParametrUzel(RezimVystupu.eRezim1,
                                        "Není možné určit všechna čísla pozic kořenových dílů v sestavě '" + uzelSestava.VratitBlizsiNazevUzlu() +
                                        "', protože v dílu '" + m_uzelDilu.VratitBlizsiNazevUzlu() + "' parametrem zadaná pozice obsahuje číslo, které je menší nebo rovno číslu pozice předchozího dílu.",
                         TypChyby.eChyba, m_uzelDilu.UC_VlastnostPozice, m_uzelDilu));
                    }
                }
                return;
            }
            // In automatic mode the part gets the last number used by a valid, positioned part
            // before it, plus one. Earlier positions 3, none, 7 give 8. With no such part the
            // result is 1.
            int cisloPoz = 0;
            //projdu všechny části sestavy
            foreach (Uzel uzel in seznamCastiSestavy)
            {
                //pokud se jedná o jiný uzel než aktualizovaný, tak hledám jen poslední použité číslo
                if (uzel != m_uzelDilu)
                {
                    //pokud není uzel platný nebo nemá pozici, tak ho přeskakuji
                    if (uzel.JePlatny && uzel.UC_VlastnostPozice.ZpusobZadani != ZpusobZadaniPozice.eBez)
                    {
                        // This takes the last preceding value, not the largest one, so an earlier
                        // position given by parameter sets the base.
                        cisloPoz = Global.ToInt(uzel.UC_VlastnostPozice.Vysledek);
                    }
                }
                else
                {
                    //zvedám první volné číslo
                    cisloPoz = cisloPoz + 1;
                    //kontroluju, zda získané číslo odpovídá dříve určenému
                    if (Global.ToInt(m_uzelDilu.UC_VlastnostPozice.Vysledek) == cisloPoz)
                    {
                        break;
                    }
                    else //nastavím aktuální pozici 
                    {
                        m_uzelDilu.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(
                            m_uzelDilu.UC_VlastnostPozice, cisloPoz.ToString(), chyby);
                        bDosloKPrepoctu = true;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Udava zpusob zadani pozice.
        /// </summary>
        public ZpusobZadaniPozice ZpusobZadani
        {
            get { return m_zpusobZadani; }
            set { m_zpusobZadani = value; }
        }
    }
}
