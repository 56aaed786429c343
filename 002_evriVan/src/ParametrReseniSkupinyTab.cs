/*
 * Works out which table of a table group currently applies and gives its library path as the
 * result of an internal public parameter. Aktualizovat re-solves the validity conditions of the
 * member tables that need it, then ValidovatPodminkyTabulek requires exactly one of them to be
 * true. Errors from the resolver are copied into the caller's error list. The state flags
 * inherited from Parametr record why no path was produced.
 */
using System.Collections.Generic;

namespace evriVan
{
    /// <summary>
    /// Interní parametr pro řešení výstupů ze skupiny tabulek.
    /// </summary>
    public class ParametrReseniSkupinyTab : Parametr
    {
        public const string PREDPONA_PARAM_SKUPINA = "T_";

        /// <summary>
        /// Odkaz na skupinu tabulek, ke které je tento interní parametr připojen.
        /// </summary>
        private SkupinaTabulek m_skupinaTabulek;

        /// <summary>
        /// The name comes from the group, and the formula is only descriptive text, so the result
        /// is never computed from the formula.
        /// </summary>
        internal ParametrReseniSkupinyTab(SkupinaTabulek skupina)
        {
            m_skupinaTabulek = skupina;
            m_nazev = m_skupinaTabulek.NazevParametruSkupiny;
            m_vzorec = "Řešení skupiny tabulek " + m_skupinaTabulek.Nazev;
            m_typParametru = TypParametru.eParametr;
            m_bJeVerejny = true;
        }

        /// <summary>
        /// The value passed in bDosloKPrepoctu is discarded; it comes out true if the parameter was
        /// uncomputed, if any condition was re-solved, or if validation failed.
        /// </summary>
        internal void Aktualizovat(Resitel resitel, Dictionary<string, Parametr> mapaZmenenychParametru, Chyby chyby,
            ref bool bDosloKPrepoctu)
        {
            bDosloKPrepoctu = false;

            //pokud parametr dosud nebyl spočten, dojde k přepočtu
            if (NespoctenChyba || Nespocten)
            {
                bDosloKPrepoctu = true;
            }

            // These three outcomes are collected across all tables and reduced to at most one
            // state flag after validation, with jeAktivniPrepocetNespocitane taking priority.
            bool jeAktivniPrepocetNespocitane = false;
            bool vyskytlaSeChybaSpocitanaChybou = false;
            bool jsouVeVzorciPouzityNelzeSpocitatChybou = false;
            foreach (TabulkaVeSkupine tab in m_skupinaTabulek.Tabulky)
            {
                //podmínka platnosti se řeší, pokud není spočtena nebo je ovlivněna změněným parametrem
                bool bVyresPodminkaPlatnosti = false;
                // A condition is re-solved if it is uncomputed, if any parameter name it uses is a
                // key of mapaZmenenychParametru, or if it contains the err or konst rotation
                // functions, which are re-solved on every call.
                if (tab.PodminkaPlatnosti.NespoctenChyba || tab.PodminkaPlatnosti.Nespocten)
                {
                    bVyresPodminkaPlatnosti = true;
                }
                else if (mapaZmenenychParametru.Count > 0)
                {
                    //ověřuje se, jestli je výpočet tohoto parametru ovlivněn změněným parametrem
                    foreach (string s in tab.PodminkaPlatnosti.NazvyPouzitychParametru.Keys)
                    {
                        if (mapaZmenenychParametru.ContainsKey(s))
                        {
                            bVyresPodminkaPlatnosti = true;
                            break;
                        }
                    }
                }
                //podmínka platnosti s funkcí err nebo konst se řeší vždy
                if (tab.PodminkaPlatnosti.bObsahujeFunkciErr)
                {
                    bVyresPodminkaPlatnosti = true;
                }
                if (tab.PodminkaPlatnosti.bObsahujeFunkciKonstRotace)
                {
                    bVyresPodminkaPlatnosti = true;
                }

                if (bVyresPodminkaPlatnosti)
                {
                    bDosloKPrepoctu = true;
                    resitel.VyresParametr(tab.PodminkaPlatnosti, m_skupinaTabulek.ObjektVsechSkupin.Uzel.Strom.CadView.bAktualizovatProjektPriZmeneVzorce);
                    // Resolver errors are exported under a table-level error only when the
                    // condition is not already marked as failing because of an error in a
                    // parameter it uses; that case gets its own flag instead.
                    if (!resitel.Chyby.JePrazdny && !tab.PodminkaPlatnosti.NelzeSpocitatChybaVPouzitemPar)
                    {
                        //chyby z řešení podmínky platnosti se exportují do předaných chyb
                        jeAktivniPrepocetNespocitane = true;
                        Chyba chyba = new ChybaTabulkaUzel(RezimVystupu.eRezim1, "", TypChyby.eChyba, m_skupinaTabulek.ObjektVsechSkupin.Uzel, 
                            m_skupinaTabulek, tab);
                        resitel.Chyby.ExportovatChyby(chyby, chyba);
                    }
                    else if (tab.PodminkaPlatnosti.NelzeSpocitatChybaVPouzitemPar)
                    {
                        jsouVeVzorciPouzityNelzeSpocitatChybou = true;
                    }
                    else if (tab.PodminkaPlatnosti.Nespocten)
                    {
                        vyskytlaSeChybaSpocitanaChybou = true;
                    }
                }
            }
            // If validation fails, only NespoctenChyba is set and the method returns before
            // m_vysledek is reset, so the previous result stays in place.
            if (!ValidovatPodminkyTabulek(chyby))
            {
                NespoctenChyba = true;
                bDosloKPrepoctu = true;
                return;
            }
            // Clears the result and all state flags before setting at most one of them, so flags
            // from an earlier call do not carry over.
            m_vysledek = null;
            NespoctenChyba = false;
            NelzeSpocitatChybaVPouzitemPar = false;
            Nespocten = false;

            if (jeAktivniPrepocetNespocitane)
            {
                NespoctenChyba = true;
            }
            else if (jsouVeVzorciPouzityNelzeSpocitatChybou)
            {
                NelzeSpocitatChybaVPouzitemPar = true;
            }
            else if(vyskytlaSeChybaSpocitanaChybou)
            {
                Nespocten = true;
            }

            // A path is set only when every re-solved condition succeeded; otherwise m_vysledek
            // stays null.
            if (!jeAktivniPrepocetNespocitane && !jsouVeVzorciPouzityNelzeSpocitatChybou && !vyskytlaSeChybaSpocitanaChybou)
            {
                TabulkaVeSkupine tabulka = m_skupinaTabulek.VratPlatnouTabulku();
                if (tabulka != null)
                {
                    //nastavuju výsledek tohoto parametru, aby odkazoval na cestu k platné tabulce
                    m_vysledek = System.IO.Path.Combine(m_skupinaTabulek.ObjektVsechSkupin.Uzel.Strom.CadView.CestaTabulkyKnihovna, tabulka.CestaKTabulceVKnihovne);
                }
            }
        }

        /// <summary>
        /// Checks that exactly one table in the group has a true validity condition. For example,
        /// values false, true, true report "more valid tables" at the third table and return false.
        /// An empty group, or all false, reports "no valid table". Only one error is written per
        /// call.
        /// </summary>
        public bool ValidovatPodminkyTabulek(Chyby chyby)
        {
            bool bPlatnostNastavena = false;
            foreach(TabulkaVeSkupine tab in m_skupinaTabulek.Tabulky)
            {
                if (tab.PodminkaPlatnosti.HodnotaJakoBoolean())
                {
                    if (bPlatnostNastavena)
                    {
                        chyby.ZapisChybu(new ChybaTabulkaUzel(RezimVystupu.eRezim1,
                            "Skupina tabulek '" + m_skupinaTabulek.Nazev + "' obsahuje více platných tabulek zároveň.",
                            TypChyby.eChyba, m_skupinaTabulek.ObjektVsechSkupin.Uzel, m_skupinaTabulek));
                        return false;
                    }
                    bPlatnostNastavena = true;
                }
            }
            if (!bPlatnostNastavena)
            {
                chyby.ZapisChybu(new ChybaTabulkaUzel(RezimVystupu.eRezim1,
                            "Skupina tabulek '" + m_skupinaTabulek.Nazev + "' neobsahuje žádnou platnou tabulku.",
                            TypChyby.eChyba, m_skupinaTabulek.ObjektVsechSkupin.Uzel, m_skupinaTabulek));
                return false;
            }
            return true;
        }

        public SkupinaTabulek SkupinaTabulek
        {
            get { return m_skupinaTabulek; }
        }

        /// <summary>
        /// The comment is read from and written to the table group itself, so editing it here
        /// changes the group's comment.
        /// </summary>
        public override string Komentar
        {
            get { return m_skupinaTabulek.Komentar; }
            set { m_skupinaTabulek.Komentar = value; }
        }        
    }
}
