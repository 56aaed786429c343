/*
 * Represents the solved state of a whole graph as a single public parameter, whose name and
 * comment come from the graph. Aktualizovat goes through the parameters of all the graph's objects
 * and asks the solver to re-solve those that need it. It then folds their outcomes into this
 * parameter's own status flags and result. The result is "OK" only when no recomputed parameter
 * ended in its own error, in an error of a parameter it uses, or uncomputed.
 */
using System.Collections.Generic;

namespace evriVan
{
    public class ParametrReseniGrafu : Parametr
    {
        public const string PREDPONA_PARAM_SKUPINA = "T_";

        private Graf m_graf;

        internal ParametrReseniGrafu(Graf graf)
        {
            m_graf = graf;

            m_nazev = m_graf.Nazev;
            m_vzorec = "Řešení grafu " + m_graf.Nazev;
            m_typParametru = TypParametru.eParametr;

            m_bJeVerejny = true;
        }

        /// <summary>
        /// bDosloKPrepoctu reports whether anything was recomputed. It is also set when this
        /// parameter was already in an error or uncomputed state on entry. Solver errors are
        /// exported into chyby, grouped under a ChybaGrafUzel for the graph's node.
        /// </summary>
        internal void Aktualizovat(Resitel resitel, Dictionary<string, Parametr> mapaZmenenychParametru, Chyby chyby, ref bool bDosloKPrepoctu)
        {
            bDosloKPrepoctu = false;

            if (NespoctenChyba || Nespocten)
            {
                bDosloKPrepoctu = true;
            }

            bool bNespocten = false;
            bool bNespocetlSeChybou = false;
            bool bNespocetlSeLzeChybaVPouzPar = false;
            bool bPrepocitat = false;

            // A parameter is re-solved when it is in error or uncomputed, when any name in its
            // NazvyPouzitychParametru is a key of mapaZmenenychParametru, or when it contains the
            // err or rotation-constant function.
            foreach (Parametr par in m_graf.VratParametryVsechObjektu())
            {
                //Testuje, zda prepocitat param
                if (par.NespoctenChyba || par.Nespocten)
                {
                    bPrepocitat = true;
                }
                else
                {
                    // An empty change map skips the dependency scan entirely.
                    if (mapaZmenenychParametru.Count > 0)
                    {
                        //Testovani zda vypocitat v prepocitat parametru je potreba se podivat na vsechny pouzite parametry
                        foreach (string sJmenoParametru in par.NazvyPouzitychParametru.Keys)
                        {
                            if (mapaZmenenychParametru.ContainsKey(sJmenoParametru))
                            {
                                bPrepocitat = true;
                                break;
                            }
                        }
                    }
                }

                //pokud obsahuje funkci err nebo konst, tak se prepocita vzdy
                if (par.bObsahujeFunkciErr)
                {
                    bPrepocitat = true;
                }
                if (par.bObsahujeFunkciKonstRotace)
                {
                    bPrepocitat = true;
                }

                //deje se vypocet
                if (bPrepocitat)
                {
                    bDosloKPrepoctu = true;

                    resitel.VyresParametr(par, m_graf.Grafy.Uzel.Strom.CadView.bAktualizovatProjektPriZmeneVzorce);

                    // Each recomputed parameter falls into one class. A solver error that does not
                    // come from a used parameter counts as its own error. Otherwise it may be an
                    // error in a used parameter, or uncomputed.
                    if (!resitel.Chyby.JePrazdny && !par.NelzeSpocitatChybaVPouzitemPar)
                    {

                        bNespocetlSeChybou = true;

                        Chyba chyba2 = new ChybaGrafUzel(RezimVystupu.eRezim1, "", TypChyby.eChyba, m_graf.Grafy.Uzel, this.m_graf);
                        resitel.Chyby.ExportovatChyby(chyby, chyba2);

                    }
                    else if (par.NelzeSpocitatChybaVPouzitemPar)
                    {

                        bNespocetlSeLzeChybaVPouzPar = true;

                    }
                    else if (par.Nespocten)
                    {
                        bNespocten = true;
                    }
                }
            }

            // All status is cleared before the flags collected above are applied. At most one flag
            // is set, by priority: own error, then used-parameter error, then uncomputed. For
            // example, one failed parameter and one uncomputed one leave only NespoctenChyba set.
            m_vysledek = null;
            NespoctenChyba = false;
            NelzeSpocitatChybaVPouzitemPar = false;
            Nespocten = false;

            if (bNespocetlSeChybou)
            {
                NespoctenChyba = true;
            }
            else if (bNespocetlSeLzeChybaVPouzPar)
            {
                NelzeSpocitatChybaVPouzitemPar = true;
            }
            else if (bNespocten)
            {
                Nespocten = true;
            }

            // m_vysledek stays null in every failure case.
            if (!bNespocetlSeChybou && !bNespocetlSeLzeChybaVPouzPar && !bNespocten)
            {
                m_vysledek = "OK";
            }
        }

        #region PUBLIC VLASTNOSTI

        public Graf Graf
        {
            get { return m_graf; }
        }

        /// <summary>
        /// Reads and writes go straight to the graph, so editing this comment changes the graph's
        /// comment.
        /// </summary>
        public override string Komentar
        {
            get { return m_graf.Komentar; }
            set { m_graf.Komentar = value; }
        }

        #endregion PUBLIC VLASTNOSTI
    }
}
