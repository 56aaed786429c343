/*
 * Describes one attachment: where its file lies in a library, where it is placed in the output,
 * its type, a comment and a condition deciding whether it applies. Each of the two paths is chosen
 * by a CestaNaSouborNastaveni setting, taken either from a direct string or from the computed
 * result of a Parametr formula. VratInfoProUlozeni writes all fields as key–tab–value lines
 * between PRILOHA and KONEC_PRILOHA. NactiPrilohu builds an instance back from a map of those
 * keys. Synchronizace, used after the parameterless constructor, produces an attachment with the
 * settings of another one but with Parametr objects of its own.
 */
using System;
using System.Text;
using System.Collections;
using System.Drawing.Drawing2D;

namespace evriVan {
    public class Priloha {
        public const string UKL_PRILOHA_START = "PRILOHA";
        public const string UKL_PRILOHA_KONEC = "KONEC_PRILOHA";
        /// <summary>
        /// Condition of validity. Prilohy treats the attachment as active only when this evaluates
        /// to true.
        /// </summary>
        private Parametr m_podminka;
        private TypPrilohy m_typPrilohy;
        /// <summary>
        /// Selects whether CestaVKnihovne reads m_cestaVKnihovnePrimo or the result of
        /// m_paramCestaVKnihovne. Both candidates are kept at once, whichever is selected.
        /// </summary>
        private CestaNaSouborNastaveni m_cestaVKnihovneNastaveni;
        private string m_cestaVKnihovnePrimo;
        private Parametr m_paramCestaVKnihovne;
        /// <summary>
        /// Selects between m_vyslednaCestaPrimo and m_paramVyslednaCesta in the same way for the
        /// output path.
        /// </summary>
        private CestaNaSouborNastaveni m_vyslednaCestaNastaveni;
        private string m_vyslednaCestaPrimo;
        private Parametr m_paramVyslednaCesta;
        private Parametr m_paramKomentar;

        internal Priloha(CestaNaSouborNastaveni cestaVKnihovneNastaveni, string cestaVKnihovnePrimo, Parametr paramCestaVKnihovne,
                            CestaNaSouborNastaveni vyslednyCestaNastaveni, string vyslednyCestaPrimo, Parametr paramVyslednaCesta, Parametr podminka, Parametr paramKomentar, TypPrilohy typPrilohy) {
            m_cestaVKnihovneNastaveni = cestaVKnihovneNastaveni;
            m_cestaVKnihovnePrimo = cestaVKnihovnePrimo;
            m_paramCestaVKnihovne = paramCestaVKnihovne;

            m_vyslednaCestaNastaveni = vyslednyCestaNastaveni;
            m_vyslednaCestaPrimo = vyslednyCestaPrimo;
            m_paramVyslednaCesta = paramVyslednaCesta;

            m_podminka = podminka;
            m_paramKomentar = paramKomentar;

            m_typPrilohy = typPrilohy;
        }

        /// <summary>
        /// Leaves every field at its default, so the four Parametr fields stay null until
        /// Synchronizace fills them. VratInfoProUlozeni needs all four to be set.
        /// </summary>
        internal Priloha() {
        }

        /// <summary>
        /// Gives the copy its own Parametr objects built from the source's. The enum and string
        /// fields are taken over directly.
        /// </summary>
        public Priloha(Priloha zdroj) {
            m_cestaVKnihovneNastaveni = zdroj.m_cestaVKnihovneNastaveni;
            m_cestaVKnihovnePrimo = zdroj.m_cestaVKnihovnePrimo;
            m_paramCestaVKnihovne = new Parametr(zdroj.m_paramCestaVKnihovne);

            m_vyslednaCestaNastaveni = zdroj.m_vyslednaCestaNastaveni;
            m_vyslednaCestaPrimo = zdroj.m_vyslednaCestaPrimo;
            m_paramVyslednaCesta = new Parametr(zdroj.m_paramVyslednaCesta);

            m_podminka = new Parametr(zdroj.m_podminka);
            m_paramKomentar = new Parametr(zdroj.m_paramKomentar);

            m_typPrilohy = zdroj.m_typPrilohy;
        }

        /// <summary>
        /// Always takes the path settings, direct paths and type from zdroj. It creates a Parametr
        /// only where this instance has none, seeding it with the source formula. An existing
        /// Parametr keeps its formula here; Prilohy.Synchronizace compares formulas afterwards and
        /// passes changed ones to the parameter calculation.
        /// </summary>
        internal void Synchronizace(Uzel uzelProTentoCadSoubor, Priloha zdroj) {
            m_cestaVKnihovneNastaveni = zdroj.m_cestaVKnihovneNastaveni;
            if (m_paramCestaVKnihovne == null) {
                // Starts from a formula of two quote marks, that is an empty text, before taking
                // the source formula.
                m_paramCestaVKnihovne = new Parametr(TypParametru.eParametr, "", "\"\"", "", false, false);
                m_paramCestaVKnihovne.Vzorec = zdroj.m_paramCestaVKnihovne.Vzorec;
            }
            m_cestaVKnihovnePrimo = zdroj.m_cestaVKnihovnePrimo;

            m_vyslednaCestaNastaveni = zdroj.m_vyslednaCestaNastaveni;
            if (m_paramVyslednaCesta == null) {
                m_paramVyslednaCesta = new Parametr(TypParametru.eParametr, "", "\"\"", "", false, false);
                m_paramVyslednaCesta.Vzorec = zdroj.m_paramVyslednaCesta.Vzorec;
            }
            m_vyslednaCestaPrimo = zdroj.m_vyslednaCestaPrimo;

            if (m_podminka == null) {
                m_podminka = Parametr.VytvorPlatnouPodminkuPlatnosti();
                m_podminka.Vzorec = zdroj.PodminkaPlatnosti.Vzorec;
            }

            if (m_paramKomentar == null) {
                m_paramKomentar = new Parametr(TypParametru.eParametr, "", "\"\"", "", false, false);
                m_paramKomentar.Vzorec = zdroj.m_paramKomentar.Vzorec;
            }

            m_typPrilohy = zdroj.m_typPrilohy;
        }

        public TypPrilohy TypPrilohy {
            get { return m_typPrilohy; }
            set { m_typPrilohy = value; }
        }

        public CestaNaSouborNastaveni CestaVKnihovneNastaveni {
            get { return m_cestaVKnihovneNastaveni; }
            set { m_cestaVKnihovneNastaveni = value; }
        }

        public string CestaVKnihovnePrimo {
            get { return m_cestaVKnihovnePrimo; }
            set { m_cestaVKnihovnePrimo = value; }
        }

        /// <summary>
        /// Returns the trimmed direct path in ePrimo mode. In eParametrem mode it returns the
        /// trimmed computed result once the formula is fully computed, and an empty string before
        /// that or for any other setting. For example, the direct value " a\b.dwg " gives
        /// "a\b.dwg".
        /// </summary>
        public string CestaVKnihovne() {
            if (m_cestaVKnihovneNastaveni == CestaNaSouborNastaveni.ePrimo) {
                return m_cestaVKnihovnePrimo.Trim();
            } else if (m_cestaVKnihovneNastaveni == CestaNaSouborNastaveni.eParametrem) {
                if (m_paramCestaVKnihovne.JeParametrKompletneSpocten() == true) {
                    return m_paramCestaVKnihovne.VratitVysledekJakoRetezec().Trim();
                } else {
                    return "";
                }
            }

            return "";
        }

        public Parametr ParamCestaVKnihovne {
            get { return m_paramCestaVKnihovne; }
        }

        public CestaNaSouborNastaveni VyslednaCestaNastaveni {
            get { return m_vyslednaCestaNastaveni; }
            set { m_vyslednaCestaNastaveni = value; }
        }

        public string VyslednaCestaPrimo {
            get { return m_vyslednaCestaPrimo; }
            set { m_vyslednaCestaPrimo = value; }
        }

        /// <summary>
        /// Resolved exactly like CestaVKnihovne, but from the output-path fields.
        /// </summary>
        public string VyslednaCesta() {
            if (m_vyslednaCestaNastaveni == CestaNaSouborNastaveni.ePrimo) {
                return m_vyslednaCestaPrimo.Trim();
            } else if (m_vyslednaCestaNastaveni == CestaNaSouborNastaveni.eParametrem) {
                if (m_paramVyslednaCesta.JeParametrKompletneSpocten() == true) {
                    return m_paramVyslednaCesta.VratitVysledekJakoRetezec().Trim();
                } else {
                    return "";
                }
            }

            return "";
        }

        public Parametr ParamVyslednaCesta {
            get { return m_paramVyslednaCesta; }
        }

        public Parametr PodminkaPlatnosti {
            get { return m_podminka; }
            set { m_podminka = value; }
        }

        public Parametr ParamKomentar {
            get { return m_paramKomentar; }
            set { m_paramKomentar = value; }
        }

        /// <summary>
        /// Czech label for the type. eNeznamy and any value not listed give "Neznámý typ".
        /// </summary>
        public string PopisTypuPrilohy {
            get {
                string typ = "Neznámý typ";
                if (m_typPrilohy == TypPrilohy.e2DVykres) {
                    typ = "2D výkres";
                } else if (m_typPrilohy == TypPrilohy.e3DModel) {
                    typ = "3D model";
                } else if (m_typPrilohy == TypPrilohy.eDokument) {
                    typ = "Dokument";
                }
                return typ;
            }
        }

        /// <summary>
        /// Připraví informace určené k uložení do CAD souboru
        /// </summary>
        public string VratInfoProUlozeni() {

            // Both the direct path and its formula are written whatever the setting, and enums are
            // written by name. The keys are the ones NactiPrilohu reads back. All four Parametr
            // fields must be non-null here.
            StringBuilder fullData = new StringBuilder();

            fullData.Append(Sifrovani.ZasifrujRetezec(UKL_PRILOHA_START) + "\r\n");
            fullData.Append(Sifrovani.ZasifrujRetezec("CESTA_KNIHOVNA_NASTAVENI" + "\t" + m_cestaVKnihovneNastaveni.ToString()));
            fullData.Append("\r\n");
            fullData.Append(Sifrovani.ZasifrujRetezec("CESTA_KNIHOVNA" + "\t" + m_cestaVKnihovnePrimo));
            fullData.Append("\r\n");
            fullData.Append(Sifrovani.ZasifrujRetezec("CESTA_KNIHOVNA_VZOREC" + "\t" + m_paramCestaVKnihovne.Vzorec));
            fullData.Append("\r\n");
            fullData.Append(Sifrovani.ZasifrujRetezec("CESTA_VYSLEDNA_NASTAVENI" + "\t" + m_vyslednaCestaNastaveni.ToString()));
            fullData.Append("\r\n");
            fullData.Append(Sifrovani.ZasifrujRetezec("CESTA_VYSLEDNA" + "\t" + m_vyslednaCestaPrimo));
            fullData.Append("\r\n");
            fullData.Append(Sifrovani.ZasifrujRetezec("CESTA_VYSLEDNA_VZOREC" + "\t" + m_paramVyslednaCesta.Vzorec));
            fullData.Append("\r\n");            
            fullData.Append(Sifrovani.ZasifrujRetezec("KOMENTAR_VZOREC" + "\t" + m_paramKomentar.Vzorec));
            fullData.Append("\r\n");
            fullData.Append(Sifrovani.ZasifrujRetezec("TYP_SOUBORU" + "\t" + m_typPrilohy.ToString()));
            fullData.Append("\r\n");
            fullData.Append(Sifrovani.ZasifrujRetezec("PODM_PLATNOSTI" + "\t" + m_podminka.Vzorec));
            fullData.Append("\r\n");
            fullData.Append(Sifrovani.ZasifrujRetezec(UKL_PRILOHA_KONEC) + "\r\n");

            return fullData.ToString();
        }

        /// <summary>
        /// chyby jsou vyjímka: Pokud jsou v poli chyby, pak funkce načte pouze ty informace, které jdou načíst
        /// </summary>
        public static Priloha NactiPrilohu(Hashtable mapaUdaju, Uzel uz, Chyby chyby) {
            // The keys match those written by VratInfoProUlozeni. Each lookup carries its own
            // default: ePrimo for the two settings, an empty-text formula for the two path
            // formulas, and an empty string for the rest.
            string nast_cestaVKnihovneNastaveni = Global.VybratHodnotuZMapy(mapaUdaju, "CESTA_KNIHOVNA_NASTAVENI", CestaNaSouborNastaveni.ePrimo.ToString()).ToString();
            string cestaVKnihovnePrimo = Global.VybratHodnotuZMapy(mapaUdaju, "CESTA_KNIHOVNA", "").ToString();
            string parCestaVKnihovne = Global.VybratHodnotuZMapy(mapaUdaju, "CESTA_KNIHOVNA_VZOREC", "\"\"").ToString();
            string nast_vyslednaCestaNastaveni = Global.VybratHodnotuZMapy(mapaUdaju, "CESTA_VYSLEDNA_NASTAVENI", CestaNaSouborNastaveni.ePrimo.ToString()).ToString();
            string vyslednaCestaPrimo = Global.VybratHodnotuZMapy(mapaUdaju, "CESTA_VYSLEDNA", "").ToString();
            string parVyslednaCesta = Global.VybratHodnotuZMapy(mapaUdaju, "CESTA_VYSLEDNA_VZOREC", "\"\"").ToString();
            string parKomentar = Global.VybratHodnotuZMapy(mapaUdaju, "KOMENTAR_VZOREC", "").ToString();
            string txtTypSouboru = Global.VybratHodnotuZMapy(mapaUdaju, "TYP_SOUBORU", "").ToString();
            string parPodminka = Global.VybratHodnotuZMapy(mapaUdaju, "PODM_PLATNOSTI", "").ToString();
            CestaNaSouborNastaveni cestaVKnihovneNast = CestaNaSouborNastaveni.ePrimo;
            CestaNaSouborNastaveni vyslednaCestaNast = CestaNaSouborNastaveni.ePrimo;
            // Enum.IsDefined with a string matches only an exact, case-sensitive member name.
            // Misspelled or numeric text therefore keeps ePrimo instead of reaching Enum.Parse.
            if (Enum.IsDefined(typeof(CestaNaSouborNastaveni), nast_cestaVKnihovneNastaveni)) {
                cestaVKnihovneNast = (CestaNaSouborNastaveni)Enum.Parse(typeof(CestaNaSouborNastaveni), nast_cestaVKnihovneNastaveni);
            }
            if (Enum.IsDefined(typeof(CestaNaSouborNastaveni), nast_vyslednaCestaNastaveni)) {
                vyslednaCestaNast = (CestaNaSouborNastaveni)Enum.Parse(typeof(CestaNaSouborNastaveni), nast_vyslednaCestaNastaveni);
            }

            // In ePrimo mode the path formula is reset to an empty-text formula. For example, a
            // saved CESTA_KNIHOVNA_VZOREC is dropped when CESTA_KNIHOVNA_NASTAVENI reads ePrimo.
            if (cestaVKnihovneNast == CestaNaSouborNastaveni.ePrimo) {
                parCestaVKnihovne = "\"\"";
            }

            if (vyslednaCestaNast == CestaNaSouborNastaveni.ePrimo) {
                parVyslednaCesta = "\"\"";
            }

            TypPrilohy typPrilohy = TypPrilohy.eNeznamy;
            // Unknown type text, including an empty one, leaves eNeznamy.
            if (Enum.IsDefined(typeof(TypPrilohy), txtTypSouboru)) {
                typPrilohy = (TypPrilohy)Enum.Parse(typeof(TypPrilohy), txtTypSouboru);
            }

            // Only the condition is created with the ePodminkaPlatnosti type and a null name; the
            // other three are plain eParametr values.
            Priloha p = new Priloha(cestaVKnihovneNast, cestaVKnihovnePrimo, new Parametr(TypParametru.eParametr, "", parCestaVKnihovne, "", false, false), 
                                vyslednaCestaNast, vyslednaCestaPrimo, new Parametr(TypParametru.eParametr, "", parVyslednaCesta, "", false, false), 
                                new Parametr(TypParametru.ePodminkaPlatnosti, null, parPodminka, "", false, false), 
                                new Parametr(TypParametru.eParametr, "", parKomentar, "", false, false), typPrilohy);

            return p;
        }

    }
}
