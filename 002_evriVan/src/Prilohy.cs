/*
 * Keeps the ordered attachments of one node and handles them as a group: editing the list, saving
 * and loading it, checking it and writing the files out. Each attachment owns four Parametr
 * objects tied to the tree's calculation (Strom.VypocetParametru). Removing attachments
 * unregisters those parameters, and synchronising registers or updates them. Synchronizace copies
 * the list from one node to the node at the same position in every tree found for the same file.
 * For output, KontrolaChyb reports problems into chyby, VytvorAdresarovouStrukturu creates target
 * folders and VykopirujPlatneSoubory copies library files into them; the last two act only on
 * attachments whose condition is true.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.IO;

namespace evriVan {
    public class Prilohy {
        /// <summary>
        /// Holds Priloha objects only. Its order is the order of saving and of PosunSoubor, and
        /// PolePriloh hands out this same list.
        /// </summary>
        private ArrayList m_polePriloh = new ArrayList();
        public const string UKL_PRILOHY_START = "PRILOHY";
        public const string UKL_PRILOHY_KONEC = "KONEC_PRILOHY";

        public Prilohy() {
        }

        /// <summary>
        /// Each attachment is duplicated through the Priloha copy constructor, so the new list can
        /// be reordered or shortened without changing zdroj's list.
        /// </summary>
        public Prilohy(Prilohy zdroj) {
            foreach (Priloha p in zdroj.m_polePriloh) {
                m_polePriloh.Add(new Priloha(p));
            }
        }

        /// <summary>
        /// Provede synhronizaci s tímto objektem - protože je to objekt, který může být nažloučení a duplikován.
        /// </summary>
        /// <param name="uzelVychozi"></param>
        public void Synchronizace(Uzel uzelVychozi) {
            // Position of the source node as a path of indices. VratUzelNaPozici uses it to reach
            // the node at the same place in each tree.
            ArrayList alPociatokUzla = uzelVychozi.Strom.VratPoziciUzluVeStromuPodleID(uzelVychozi);
            ArrayList stromy = uzelVychozi.Strom.NajdiPoleStromuZeStejnehoSouboru(uzelVychozi.Strom, false);
            foreach (Strom s in stromy) {
                Uzel uz = s.VratUzelNaPozici(alPociatokUzla);
                // Each found node rebuilds or updates its own attachments from the source node's
                // list.
                uz.Prilohy.Synchronizace(uz, uzelVychozi.Prilohy);
            }
        }

        private void Synchronizace(Uzel uzelProTytoPrilohy, Prilohy zdroj) {
            // With differing counts the list is rebuilt; for example, a source with 3 attachments
            // and a target with 2 removes both and adds 3 new ones. With equal counts, attachments
            // are matched by index and only changed formulas are updated.
            if (zdroj.m_polePriloh.Count != m_polePriloh.Count) {
                //Pokud se nerovná počet příloh, pak se vymažou všechny a znovu se vložily
                for (int iP = m_polePriloh.Count - 1; iP >= 0; iP--) {
                    Priloha cs = (Priloha)m_polePriloh[iP];
                    string chybaPriVymazu;
                    VymazSoubor(cs, uzelProTytoPrilohy, out chybaPriVymazu);
                }

                //B) Zkopírovat jednotlivé přílohy
                for (int iP = 0; iP < zdroj.m_polePriloh.Count; iP++) {
                    Priloha cs1 = (Priloha)zdroj.m_polePriloh[iP];
                    // An empty Priloha has null Parametr fields, so Synchronizace creates fresh
                    // ones from the source formulas instead of sharing the source's objects.
                    Priloha cs2 = new Priloha();
                    cs2.Synchronizace(uzelProTytoPrilohy, cs1);
                    m_polePriloh.Add(cs2);

                    // Registers the four fresh parameters with the tree's calculation, matching
                    // the unregistering done in VymazSoubor.
                    uzelProTytoPrilohy.Strom.VypocetParametru.ZaraditNovyParametrDoVypoctu(cs2.ParamCestaVKnihovne, false);
                    uzelProTytoPrilohy.Strom.VypocetParametru.ZaraditNovyParametrDoVypoctu(cs2.ParamVyslednaCesta, false);
                    uzelProTytoPrilohy.Strom.VypocetParametru.ZaraditNovyParametrDoVypoctu(cs2.PodminkaPlatnosti, false);
                    uzelProTytoPrilohy.Strom.VypocetParametru.ZaraditNovyParametrDoVypoctu(cs2.ParamKomentar, false);
                }
            } else {
                for (int iP = 0; iP < zdroj.m_polePriloh.Count; iP++) {
                    Priloha cs1 = (Priloha)zdroj.m_polePriloh[iP];
                    Priloha cs2 = (Priloha)m_polePriloh[iP];

                    // Takes settings and direct paths but leaves existing formulas alone; the
                    // comparisons below carry formula changes over.
                    cs2.Synchronizace(uzelProTytoPrilohy, cs1);

                    //Duplikovat, ale nezkopírovat hodnotu parametru - bude se dopočítávat
                    if (cs2.ParamCestaVKnihovne.Vzorec != cs1.ParamCestaVKnihovne.Vzorec) {
                        // Formula updates pass through the calculation. Their errors go into a new
                        // Chyby that is not kept.
                        uzelProTytoPrilohy.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(cs2.ParamCestaVKnihovne, cs1.ParamCestaVKnihovne.Vzorec, new Chyby());
                    }

                    if (cs2.ParamVyslednaCesta.Vzorec != cs1.ParamVyslednaCesta.Vzorec) {
                        uzelProTytoPrilohy.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(cs2.ParamVyslednaCesta, cs1.ParamVyslednaCesta.Vzorec, new Chyby());
                    }

                    if (cs2.PodminkaPlatnosti.Vzorec != cs1.PodminkaPlatnosti.Vzorec) {
                        uzelProTytoPrilohy.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(cs2.PodminkaPlatnosti, cs1.PodminkaPlatnosti.Vzorec, new Chyby());
                    }

                    if (cs2.ParamKomentar.Vzorec != cs1.ParamKomentar.Vzorec) {
                        uzelProTytoPrilohy.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(cs2.ParamKomentar, cs1.ParamKomentar.Vzorec, new Chyby());
                    }
                }
            }
        }

        /// <param name="chyba">Obsahuje popis chyby, pokud vrací false</param>
        public bool VymazSoubor(Priloha priloha, Uzel uzel, out string chyba) {
            // Finds the attachment by reference, because Priloha does not override Equals. When it
            // is not found, the list and the calculation are left untouched.
            chyba = "";
            int poz = m_polePriloh.IndexOf(priloha);
            if (poz < 0) {
                chyba = "Nepodařilo se vymazat přílohu, protože nebyl nalezen v seznamu.";
                return false;
            }

            m_polePriloh.RemoveAt(poz);
            // All four parameters of the removed attachment are dropped from the calculation,
            // matching the registration done in Synchronizace.
            uzel.Strom.VypocetParametru.VymazatZaznamExistenceParametru(priloha.ParamCestaVKnihovne);
            uzel.Strom.VypocetParametru.VymazatZaznamExistenceParametru(priloha.ParamVyslednaCesta);
            uzel.Strom.VypocetParametru.VymazatZaznamExistenceParametru(priloha.PodminkaPlatnosti);
            uzel.Strom.VypocetParametru.VymazatZaznamExistenceParametru(priloha.ParamKomentar);

            return true;
        }

        public Priloha NovyPriloha(CestaNaSouborNastaveni cestaVKnihovneNastaveni, string cestaVKnihovnePrimo, Parametr paramCestaVKnihovne, CestaNaSouborNastaveni vyslednaCestaNastaveni, string vyslednaCestaPrimo, Parametr paramVyslednaCesta, Parametr podminka, Parametr paramKomentar, TypPrilohy typPrilohy, int posice) {
            Priloha p = new Priloha(cestaVKnihovneNastaveni, cestaVKnihovnePrimo, paramCestaVKnihovne, vyslednaCestaNastaveni, vyslednaCestaPrimo, paramVyslednaCesta, podminka, paramKomentar, typPrilohy);
            // A position outside 0..Count-1 appends; otherwise the attachment is inserted before
            // the one at posice. For example, with 3 attachments posice 1 makes it second, while
            // posice 3 or -1 makes it last.
            if ((posice < 0) || (posice >= m_polePriloh.Count)) {
                m_polePriloh.Add(p);
            } else {
                m_polePriloh.Insert(posice, p);
            }          
            return p;
        }

        /// <summary>
        /// Vrací platné přílohy, ale podle filtru typu přílohy
        /// </summary>
        public ArrayList VratPlatnePrilohy(List<TypPrilohy> typyPrilohFiltr) {
            // Keeps list order, and an empty filter means every type. For example, a filter of
            // just e2DVykres keeps only valid 2D drawings.
            ArrayList al = new ArrayList();

            for (int iP = 0; iP < m_polePriloh.Count; iP++) {
                Priloha p = (Priloha)m_polePriloh[iP];
                // Attachments whose condition is not true are left out whatever their type.
                if (p.PodminkaPlatnosti.HodnotaJakoBoolean() == true) {
                    if ((typyPrilohFiltr.Count == 0) || (typyPrilohFiltr.Contains(p.TypPrilohy))) {
                        al.Add(p);
                    }
                }
            }

            return al;
        }

        /// <summary>
        /// Připraví informace určené k uložení do CAD souboru
        /// </summary>
        public string VratInfoProUlozeni() {
            // Wraps the blocks of all attachments between PRILOHY and KONEC_PRILOHY. With no
            // attachments, only these two lines are written.
            StringBuilder fullData = new StringBuilder();
            fullData.Append(Sifrovani.ZasifrujRetezec(UKL_PRILOHY_START) + "\r\n");

            foreach (Priloha p in m_polePriloh) {
                fullData.Append(p.VratInfoProUlozeni());
            }

            fullData.Append(Sifrovani.ZasifrujRetezec(UKL_PRILOHY_KONEC) + "\r\n");
            return fullData.ToString();
        }

        public void NacistInfoZeSouboru(ArrayList poleRadek, Uzel uz, Chyby chyby) {
            Hashtable mapaVstup = new Hashtable();
            // Unlike in HladinyVCD, the map is not reset at PRILOHA; it is cleared after each
            // KONEC_PRILOHA. Lines between blocks, including the outer PRILOHY markers, are
            // skipped.
            bool bJeVStartu = false;

            for (int iR = 0; iR < poleRadek.Count; iR++) {
                string sRadek = poleRadek[iR].ToString();
                if (sRadek == "PRILOHA") {
                    bJeVStartu = true;
                } else if (sRadek == "KONEC_PRILOHA") {
                    // Each KONEC_PRILOHA appends one attachment, built from the keys gathered so
                    // far or from defaults if there were none. Loaded attachments are added after
                    // whatever the list already holds.
                    m_polePriloh.Add(Priloha.NactiPrilohu(mapaVstup, uz, chyby));
                    // NactiPrilohu has already read every value out of the map, so it can be
                    // emptied for the next block.
                    mapaVstup.Clear();
                    bJeVStartu = false;
                } else {
                    if (!bJeVStartu) {
                        continue;
                    }

                    // The value is the text between the first and second tab. The first occurrence
                    // of a key wins.
                    string[] aItem = sRadek.Split(new string[] { "\t" }, StringSplitOptions.None);
                    if (aItem.Length >= 2) {
                        if (!mapaVstup.ContainsKey(aItem[0])) {
                            mapaVstup.Add(aItem[0], aItem[1]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Swaps the attachment with its neighbour above (bNahoru) or below. Returns false and
        /// leaves novaPosice unchanged when the attachment is not in the list or is already first
        /// or last.
        /// </summary>
        public bool PosunSoubor(Priloha soubor, bool bNahoru, ref int novaPosice) {
            int iO = -1;
            Priloha c = null;
            for (int iC = 0; iC < m_polePriloh.Count; iC++) {
                c = (Priloha)m_polePriloh[iC];
                if (soubor == c) {
                    iO = iC;
                    break;
                }
            }
            if (iO < 0) {
                return false;
            }

            if (bNahoru) {
                if (iO == 0) {
                    return false;
                }
            } else {
                if (iO == (m_polePriloh.Count - 1)) {
                    return false;
                }
            }

            int iD;
            if (bNahoru) {
                iD = iO - 1;
            } else {
                iD = iO + 1;
            }

            Priloha cilova = (Priloha)m_polePriloh[iD];
            m_polePriloh[iD] = c;
            m_polePriloh[iO] = cilova;

            // Reports the new place counted from 1. For example, moving the third of three up
            // gives iD 1 and novaPosice 2.
            novaPosice = iD + 1;

            return true;
        }

        /// <summary>
        /// Kontroluje chyby. Pokud ano, pak je zapisuje do proměnné chyby.
        /// </summary>
        public bool KontrolaChyb(Uzel uzel, string cestaDoKnihovny, ref Hashtable mapaVyslednychCestProKontrolu, ref Hashtable mapaJmenVyslednychSouboru, bool bKontrolovatDuplicitniCiloveCesty, ref Chyby chyby) {
            // Turns false on a missing library file or on the first report of a duplicate target
            // path. The other findings are only written to chyby.
            bool kontrola = true;

            for (int iP = 0; iP < m_polePriloh.Count; iP++) {
                Priloha p = (Priloha)m_polePriloh[iP];

                //A) Kontrola, zda přílohy existují v knihovně
                string existujeleVKnihovne = Path.Combine(cestaDoKnihovny, p.CestaVKnihovne());
                if (!File.Exists(existujeleVKnihovne)) {
                    Chyba c = new ChybaPriloha(RezimVystupu.eRezim1, "Prvek '" + uzel.VratitBlizsiNazevUzlu() + "': V knihovně neexistuje tato příloha: " + existujeleVKnihovne, TypChyby.eVarovani, uzel, p);
                    chyby.ZapisChybu(c);
                    kontrola = false;
                }

                //B, C) Kontrola, zda maji výsledné cesty platnost v cílovém souborovém systému
                if (p.PodminkaPlatnosti.HodnotaJakoBoolean() == true) {
                    // Lower-cased, with forward slashes turned into backslashes, so "A/b.PDF" and
                    // "a\B.pdf" count as the same target.
                    string vyslCesta = p.VyslednaCesta().ToLower().Replace('/', '\\');
                    if (vyslCesta.Trim() == "") {
                        chyby.ZapisChybu(new ChybaPriloha(RezimVystupu.eRezim1, "Prvek '" + uzel.VratitBlizsiNazevUzlu() + "': příloha, která se nachází v knihovně na cestě '" + p.CestaVKnihovne() + "' má prázdnou výslednou cestu.", TypChyby.eChyba, uzel, p));
                    } else {
                        if (bKontrolovatDuplicitniCiloveCesty) {
                            // The caller passes the same map in across calls, so duplicates are
                            // found across nodes. The first holder of a path is stored. On the
                            // second hit, both that holder and the current attachment are reported
                            // and the entry becomes null, so a third hit reports only itself.
                            // Three attachments with the target a\b.pdf therefore give three
                            // errors.
                            if (mapaVyslednychCestProKontrolu.Contains(vyslCesta)) {
                                if (mapaVyslednychCestProKontrolu[vyslCesta] != null) {
                                    MistoUdalosti mustr = (MistoUdalosti)mapaVyslednychCestProKontrolu[vyslCesta];
                                    ChybaPriloha nch = new ChybaPriloha(RezimVystupu.eRezim1, "Prvek '" + mustr.Uzel.VratitBlizsiNazevUzlu() + "': Následující příloha má duplicitní cílovou cestu: " + p.VyslednaCesta(), TypChyby.eChyba, mustr.Uzel, mustr.Priloha);
                                    chyby.ZapisChybu(nch);
                                    mapaVyslednychCestProKontrolu[vyslCesta] = null;
                                    kontrola = false;
                                }

                                ChybaPriloha ch = new ChybaPriloha(RezimVystupu.eRezim1, "Prvek '" + uzel.VratitBlizsiNazevUzlu() + "': Následující příloha má duplicitní cílovou cestu: " + p.VyslednaCesta(), TypChyby.eChyba, uzel, p);
                                chyby.ZapisChybu(ch);
                            } else {
                                mapaVyslednychCestProKontrolu.Add(vyslCesta, new MistoUdalosti(MistoAplikace.eKonfPrilohy, uzel, p));
                            }
                        }
                    }
                }

                //D) Cílová cesta nesmí obsahovat neplatnou syntaxi
                string celaVlSoucelVyslCesta = uzel.Strom.CadView.CestaKnihovnaPrilohPracAdresar + Path.DirectorySeparatorChar + p.VyslednaCesta();
                FileInfo info;
                try {
                    info = new FileInfo(celaVlSoucelVyslCesta);
                } catch {
                    ChybaPriloha ch = new ChybaPriloha(RezimVystupu.eRezim1, "Výsledná cesta přílohy '" + p.VyslednaCesta() + "' není validní v prvku '" + uzel.VratitBlizsiNazevUzlu() + "', obsahuje zakázané symboly.", TypChyby.eChyba, uzel, p);
                    chyby.ZapisChybu(ch);
                }
            }

            return kontrola;
        }

        public void VytvorAdresarovouStrukturu(string pracovniAdresar, List<TypPrilohy> typPrilohyFiltr, ArrayList provedeneAkce, Uzel uzel) {
            // Filtered to valid attachments of the wanted types. This must run before
            // VykopirujPlatneSoubory with the same filter, because File.Copy there needs the
            // target folders to exist.
            ArrayList platnePrilohy = VratPlatnePrilohy(typPrilohyFiltr);

            for (int iP = 0; iP < platnePrilohy.Count; iP++) {
                Priloha p = (Priloha)platnePrilohy[iP];

                if (p.PodminkaPlatnosti.HodnotaJakoBoolean() == true) {
                    // Targets that resolve outside pracovniAdresar, for example through "..\", are
                    // skipped altogether.
                    if (!JeCestaUvnitrAdresare(pracovniAdresar, pracovniAdresar + Path.DirectorySeparatorChar + p.VyslednaCesta().Replace('\\', Path.DirectorySeparatorChar))) {
                        continue;
                    }
                    // Every segment but the last one, the file name, becomes a folder. For
                    // example, "vykresy\2D\a.pdf" creates pracovniAdresar\vykresy and then
                    // pracovniAdresar\vykresy\2D.
                    string[] polePodadr = p.VyslednaCesta().Split(new string[] { "\\", "/" }, StringSplitOptions.None);
                    string cesta = pracovniAdresar;
                    for (int iPA = 0; iPA < polePodadr.Length - 1; iPA++) {
                        cesta = cesta + Path.DirectorySeparatorChar;
                        cesta = cesta + polePodadr[iPA];

                        // Each partial path is checked again before a folder is created for it.
                        if (!JeCestaUvnitrAdresare(pracovniAdresar, cesta)) {
                            break;
                        }

                        if (!Directory.Exists(cesta)) {
                            Directory.CreateDirectory(cesta);
                            // Only folders created here are recorded, not ones that already
                            // existed.
                            provedeneAkce.Add(new VystupPolozkaPriloha(cesta, uzel, p));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Kopíruje přílohy ze zdrojové do cílové cesty.
        /// </summary>
        /// <param name="cestaDoKnihovny"></param>
        /// <param name="pracovniAdresar"></param>
        /// <param name="provedeneAkce">Do tohoto pole se zapisují akce, které se povedly provést</param>
        public bool VykopirujPlatneSoubory(string cestaDoKnihovny, string pracovniAdresar, List<TypPrilohy> typPrilohy, ArrayList provedeneAkce, Uzel uzel, ref Chyby chyby) {
            bool kontrola = true;
            ArrayList platnePrilohy = VratPlatnePrilohy(typPrilohy);

            for (int iP = 0; iP < platnePrilohy.Count; iP++) {
                Priloha p = (Priloha)platnePrilohy[iP];
                if (p.PodminkaPlatnosti.HodnotaJakoBoolean() == true) {
                    // The source must resolve inside the library and the target inside the working
                    // folder. Otherwise an error is recorded and the attachment is skipped.
                    if (!JeCestaUvnitrAdresare(cestaDoKnihovny, cestaDoKnihovny + Path.DirectorySeparatorChar + p.CestaVKnihovne()) ||
                        !JeCestaUvnitrAdresare(pracovniAdresar, pracovniAdresar + Path.DirectorySeparatorChar + p.VyslednaCesta().Replace('\\', Path.DirectorySeparatorChar))) {
                        ChybaPriloha cm = new ChybaPriloha(RezimVystupu.eRezim1, "Prvek '" + uzel.VratitBlizsiNazevUzlu() + "': Nepodařilo se vykopírovat soubor: " + cestaDoKnihovny + "\\" + p.CestaVKnihovne() + ". Cesta přílohy vede mimo svůj adresář.", TypChyby.eChyba, uzel, p);
                        chyby.ZapisChybu(cm);
                        continue;
                    }
                    try {
                        // File.Copy without the overwrite flag throws if the target already exists
                        // or its folder is missing. The exception's message becomes part of the
                        // recorded error.
                        File.Copy(Path.Combine(cestaDoKnihovny, p.CestaVKnihovne()), Path.Combine(pracovniAdresar, p.VyslednaCesta().Replace('\\', Path.DirectorySeparatorChar)));
                        // Only successful copies are recorded, together with the full target path.
                        provedeneAkce.Add(new VystupPolozkaPriloha(p, Path.Combine(pracovniAdresar, p.VyslednaCesta().Replace('\\', Path.DirectorySeparatorChar)), uzel));
                    } catch(Exception ex) {
                        ChybaPriloha cs = new ChybaPriloha(RezimVystupu.eRezim1, "Prvek '" + uzel.VratitBlizsiNazevUzlu() + "': Nepodařilo se vykopírovat soubor: " + cestaDoKnihovny + "\\" + p.CestaVKnihovne() + ". " + ex.Message, TypChyby.eChyba, uzel, p);
                        chyby.ZapisChybu(cs);
                    }
                }
            }

            return kontrola;
        }

        public ArrayList PolePriloh {
            get { return m_polePriloh; }
        }

        /// <summary>
        /// Both paths are made absolute, which resolves ".." segments. The separator added to the
        /// base keeps C:\w from matching C:\w2\x. For example, base C:\w with C:\w\..\x.txt gives
        /// C:\x.txt, which is outside. Case is ignored, and any path GetFullPath rejects counts as
        /// outside.
        /// </summary>
        private static bool JeCestaUvnitrAdresare(string zaklad, string cesta) {
            try {
                string koren = Path.GetFullPath(zaklad + Path.DirectorySeparatorChar);
                string cela = Path.GetFullPath(cesta);
                return cela.StartsWith(koren, StringComparison.OrdinalIgnoreCase);
            } catch {
                return false;
            }
        }
    }

    /// <summary>
    /// Pairs an attachment with a node.
    /// </summary>
    class PrilohaUzel {
        public Priloha cs;
        public Uzel uzel;

        public PrilohaUzel(Priloha cs, Uzel uzel) {
            this.cs = cs;
            this.uzel = uzel;
        }
    }
}
