using System.Collections.Generic;
using System.Collections;

namespace evriVan
{
    /// <summary>
    /// Tato třída slouží k řešení připojeného podstromu a naplnění návratových parametrů uzlu propojení.
    /// </summary>
    class ParametrReseniPodstromu : Parametr
    {
        private Uzel m_uzelPropojeni;

        public ParametrReseniPodstromu(Uzel uzelPropojeni)
        {
            m_uzelPropojeni = uzelPropojeni;
        }
        /// <summary>
        /// Metoda přepočítá připojený podstrom a poté naplní návratové parametry uzlu propojení
        /// výstupními parametry podřízeného stromu.
        /// </summary>
        /// <param name="stromZmeny">objekt stromu, ve kterém se vyvolala změna</param>
        /// <param name="parametrZmeny">parametr, nad kterým se vyvolala změna</param>
        /// <param name="seznamZmenenychNavratParametru">návratové parametry, jejichž výsledek se změnil</param>
        /// <param name="bVcetneSpocitanych">předává se přepočtu podřízeného stromu</param>
        /// <param name="chyby">seznam chyb</param>
        /// <returns>výsledek přepočtu podřízeného stromu</returns>
        internal bool Aktualizovat(Strom stromZmeny, Parametr parametrZmeny, out ArrayList seznamZmenenychNavratParametru, Chyby chyby, bool bVcetneSpocitanych = false)
        {
            // The out list is always created, even when the method returns false early.
            seznamZmenenychNavratParametru = new ArrayList();

            // With no attached tree, an error is written for the link and for every return
            // parameter. Their old values are left as they are.
            if (m_uzelPropojeni.PripojenyStrom == null)
            {
                chyby.ZapisChybu(new ChybaStrom(RezimVystupu.eRezim1, "V prvku propojení '" + m_uzelPropojeni.VratitBlizsiNazevUzlu() + "' chybí připojená struktura.", MistoAplikace.eStrom, m_uzelPropojeni, TypChyby.eChyba));
                foreach (Parametr p in m_uzelPropojeni.NavratoveParametry.Parametry)
                {
                    chyby.ZapisChybu(new ChybaParametrUzel(RezimVystupu.eRezim1, "Kvůli chybějící připojené struktuře není možné vyhodnotit návratový parametr '" + p.Nazev + "'.", TypChyby.eChyba, p, m_uzelPropojeni));
                }
                return false;
            }
            //klíč je název parametru a hodnota je starý výsledek
            Dictionary<string, object> StaryHodnotyNavratParametru = new Dictionary<string, object>();
            foreach (Parametr p in m_uzelPropojeni.NavratoveParametry.Parametry)
            {
                StaryHodnotyNavratParametru.Add(p.Nazev, p.Vysledek);
            }
            SkupinaParametru spvs = m_uzelPropojeni.PripojenyStrom.Koren.VstupParamVerejne;                
            
            // A missing input parameter is reported only as info, and the recalculation still
            // runs.
            foreach (string s in m_uzelPropojeni.MapaPrirazeniDoVstupnichParam.Keys)
            {
                //kontrola, zda se v podřízené struktuře nachází vstupní parametr, do kterého dosazuje nadřazená struktura
                if (spvs.VratitParametr(s) == null)
                {
                    chyby.ZapisChybu(new ChybaParametrUzel(RezimVystupu.eRezim1,
                    "Nepodařilo se najít vstupní parametr '" + s + "' v podřízené struktuře '" + m_uzelPropojeni.PripojenyStrom.JmenoSouboru + "', do kterého je dosazována hodnota parametru '" + m_uzelPropojeni.MapaPrirazeniDoVstupnichParam[s].NazevParametru + "' z nadřazené struktury '" + m_uzelPropojeni.Strom.JmenoSouboru + "'.",
                        TypChyby.eInfo, m_uzelPropojeni, s));
                }
            }
            // Return parameters are filled whatever the recalculation returns. Its result is only
            // passed on to the caller.
            bool r = m_uzelPropojeni.PripojenyStrom.VypocetParametru.NovyPrepocetNaZakladeZmenyPar(m_uzelPropojeni.MapaPrirazeniDoVstupnichParam, stromZmeny, parametrZmeny, chyby, new Dictionary<string, Parametr>(), bVcetneSpocitanych);            
            NaplnitNavratoveParametry(chyby);
            foreach (Parametr p in m_uzelPropojeni.NavratoveParametry.Parametry)
            {
                // This compares against the value saved before the recalculation. Only parameters
                // whose result changed go to the out list.
                if (!p.VysledekJeShodny(StaryHodnotyNavratParametru[p.Nazev]))
                {
                    seznamZmenenychNavratParametru.Add(p);
                }
            }            
            return r;
        }

        /// <summary>
        /// A return parameter is linked to the output whose name equals its formula text. The first
        /// match wins. If none matches, an error is written and the value stays unchanged.
        /// </summary>
        private void NaplnitNavratoveParametry(Chyby chyby)
        {
            foreach(Parametr npUzlu in m_uzelPropojeni.NavratoveParametry.Parametry)
            {
                bool jeNalezen = false;
                foreach(Parametr vpKmene in m_uzelPropojeni.PripojenyStrom.Koren.VystupniParametry.Parametry)
                {
                    if (npUzlu.Vzorec == vpKmene.Nazev)
                    {
                        npUzlu.DosaditHodnotuParametru(vpKmene);
                        jeNalezen = true;
                        break;
                    }
                }
                if (!jeNalezen)
                {
                    chyby.ZapisChybu(new ChybaParametrUzel(RezimVystupu.eRezim1, "Hodnotu návratového parametru '" + npUzlu.Nazev + "' nebylo možné získat, protože v podřízené struktuře '" + m_uzelPropojeni.PripojenyStrom.JmenoSouboru + "' nebyl nalezen výstupní parametr '" + npUzlu.Vzorec + "'.", TypChyby.eChyba, npUzlu, m_uzelPropojeni));
                }
            }
        }

        /// <summary>
        /// Uzel propojení, ke kterému je připojen podřízený strom.
        /// </summary>
        public Uzel UzelPropojeni
        {
            get { return m_uzelPropojeni; }
        }
    }
}
