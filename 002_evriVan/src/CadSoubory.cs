using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Text;

namespace evriVan
{
	/// <summary>
	/// Obsahuje informaci o tom, který CAD soubor se má přiřadit vybranému uzlu
	/// </summary>
	public class CadSoubory
	{
		/// <summary>
		/// These markers frame this list in the saved output.
		/// </summary>
		public const string UKL_CADSOUBORY_START = "CADSOUBORY";
		public const string UKL_CADSOUBORY_KONEC = "KONEC_CADSOUBORY";

		/// <summary>
		/// The list is ordered. The order sets the positional pairing in Synchronizace, the save
		/// order and the default insert position.
		/// </summary>
		ArrayList m_poleCadSouboru = new ArrayList();

		public CadSoubory()
		{
		}
        public CadSoubory(CadSoubory zdroj)
        {
            // Each entry becomes a new CadSoubor built from the source entry, so the two lists can
            // be changed independently.
            foreach (CadSoubor soub in zdroj.m_poleCadSouboru)
                m_poleCadSouboru.Add(new CadSoubor(soub));
        }


        #region Metody pro synchronizaci seznamu cadsouborů

        /// <summary>
        /// Postará se o synchronizaci uzlu a jeho master uzlu
        /// </summary>
        /// <param name="uzelVychozi"></param>
        public void Synchronizace(Uzel uzelVychozi, bool bNemazatUC = false)
        {
            // This is the path of the node inside its own tree. The same path finds the matching
            // node in every tree that comes from the same file.
            ArrayList polohaMaster=uzelVychozi.Strom.VratPoziciUzluVeStromuPodleID(uzelVychozi);
            ArrayList instance=uzelVychozi.Strom.NajdiPoleStromuZeStejnehoSouboru(uzelVychozi.Strom,false);
            foreach (Strom strom in instance)
            {
                Uzel aktUzel=strom.VratUzelNaPozici(polohaMaster);
                aktUzel.CADsoubory.Synchronizace(aktUzel, uzelVychozi.CADsoubory);
            }
            // Unique numbers are cleared only when the number database is available and the caller
            // did not ask to keep them.
            if (evriVan.evriVanView.DostupnostDatabaseCisel && !bNemazatUC)
                uzelVychozi.Strom.UnikatniCisla.VymazatUnikatniCisla();
        }

        /// <summary>
        /// Postará se o synchronizaci tohoto objektu a zadaného vzoru, nově vytvářené CAD soubory přidá do proměnných stromu
        /// </summary>
        /// <param name="objektVzor"></param>
        private void Synchronizace(Uzel uzelProTytoCadSoubory, CadSoubory zdroj)
        {
            CadSoubor csZdroj;
            CadSoubor csDoKopie;


            //pokud neobsahuje stejný počet cadsouborů 
            if (zdroj.m_poleCadSouboru.Count != m_poleCadSouboru.Count)
            {
                //vymažu veškeré cadsoubory a následně je nahradím novými

                //odeberu ze všech cad souborů záznam v parametrech
                for (int i = m_poleCadSouboru.Count - 1; i >= 0; i--)
                {
                    string chyba;
                    VymazSoubor((CadSoubor)m_poleCadSouboru[i], uzelProTytoCadSoubory, out chyba);
                }

                //pro každý prvek synchronizačního objektu
                for (int i = 0; i < zdroj.m_poleCadSouboru.Count; i++)
                {
                    //získám cadsoubory z synchronizačního objektu
                    csZdroj = (CadSoubor)zdroj.m_poleCadSouboru[i];
                    //vytvořím prázdný cadsoubor
                    csDoKopie = new CadSoubor();
                    //synchronizuji s cadsouborem synchronizačního objektu
                    csDoKopie.Synchronizace(uzelProTytoCadSoubory, csZdroj);
                    //přidám do seznamu
                    m_poleCadSouboru.Add(csDoKopie);

                    //přidám do parametrů záznam o novém parametru
                    uzelProTytoCadSoubory.Strom.VypocetParametru.ZaraditNovyParametrDoVypoctu(csDoKopie.ParamCestaVKnihovne, false);
                    uzelProTytoCadSoubory.Strom.VypocetParametru.ZaraditNovyParametrDoVypoctu(csDoKopie.ParamVyslednaCesta, false);
                    uzelProTytoCadSoubory.Strom.VypocetParametru.ZaraditNovyParametrDoVypoctu(csDoKopie.PodminkaPlatnosti, false);
                    uzelProTytoCadSoubory.Strom.VypocetParametru.ZaraditNovyParametrDoVypoctu(csDoKopie.ParamCestaRidiciTabulka, false);
                    uzelProTytoCadSoubory.Strom.VypocetParametru.ZaraditNovyParametrDoVypoctu(csDoKopie.SE_paramMeritkoVykres, false);
                }
            }
            else
            {
                //synchronizace pomocí porovnávání obrázků a následného dosazování nového vzorce do existujícího parametru, zachování referencí
                for (int i = 0; i < zdroj.m_poleCadSouboru.Count; i++)
                {
                    //CAD soubory ze synchronizačního objektu a z tohoto objektu
                    csZdroj = (CadSoubor)zdroj.m_poleCadSouboru[i];
                    csDoKopie = (CadSoubor)m_poleCadSouboru[i];
                    csDoKopie.Synchronizace(uzelProTytoCadSoubory, csZdroj);

                    //1. parametr
                    if (csDoKopie.ParamCestaVKnihovne.Vzorec != csZdroj.ParamCestaVKnihovne.Vzorec)
                    {
                       uzelProTytoCadSoubory.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(csDoKopie.ParamCestaVKnihovne, csZdroj.ParamCestaVKnihovne.Vzorec, new Chyby());
                    }

                    //2.
                    if (csDoKopie.ParamVyslednaCesta.Vzorec != csZdroj.ParamVyslednaCesta.Vzorec)
                    {
                        uzelProTytoCadSoubory.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(csDoKopie.ParamVyslednaCesta, csZdroj.ParamVyslednaCesta.Vzorec, new Chyby());
                    }

                    //3.
                    if (csDoKopie.PodminkaPlatnosti.Vzorec != csZdroj.PodminkaPlatnosti.Vzorec)
                    {
                        uzelProTytoCadSoubory.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(csDoKopie.PodminkaPlatnosti,csZdroj.PodminkaPlatnosti.Vzorec, new Chyby());
                    }

                    //4.
                    if (csDoKopie.ParamCestaRidiciTabulka.Vzorec != csZdroj.ParamCestaRidiciTabulka.Vzorec)
                    {
                        uzelProTytoCadSoubory.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(csDoKopie.ParamCestaRidiciTabulka, csZdroj.ParamCestaRidiciTabulka.Vzorec, new Chyby());
                    }

                    //5.
                    if (csDoKopie.SE_paramMeritkoVykres.Vzorec != csZdroj.SE_paramMeritkoVykres.Vzorec)
                    {
                        uzelProTytoCadSoubory.Strom.VypocetParametru.AktualizovatPouzeJedenZarazenyParametr(csDoKopie.SE_paramMeritkoVykres, csZdroj.SE_paramMeritkoVykres.Vzorec, new Chyby());
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Vymaže soubor ze seznamu
        /// </summary>
        /// <param name="cadSoubor"></param>
        /// <returns></returns>
        public bool VymazSoubor(CadSoubor cadSoubor, Uzel uzel, out string chyba)
        {
            chyba = "";
            int i = this.m_poleCadSouboru.IndexOf(cadSoubor);
            if (i < 0)
            {
                chyba = "Nepodařilo se vymazat CAD soubor, protože nebyl nalezen v seznamu.";
                return false;
            }

            //odstraním ze seznamu
            m_poleCadSouboru.RemoveAt(i);
            //odeberu záznam v seznamu parametrů
            uzel.Strom.VypocetParametru.VymazatZaznamExistenceParametru(cadSoubor.ParamCestaVKnihovne);
            uzel.Strom.VypocetParametru.VymazatZaznamExistenceParametru(cadSoubor.ParamVyslednaCesta);
            uzel.Strom.VypocetParametru.VymazatZaznamExistenceParametru(cadSoubor.PodminkaPlatnosti);
            uzel.Strom.VypocetParametru.VymazatZaznamExistenceParametru(cadSoubor.ParamCestaRidiciTabulka);
            uzel.Strom.VypocetParametru.VymazatZaznamExistenceParametru(cadSoubor.SE_paramMeritkoVykres);

            //odeberu referencí v definicích tohoto CAD souboru
            Dictionary<string, Parametr> promenne = uzel.VratParametryProCADsoubory_Prirazeni(evriVan.evriVanView.DostupnostDatabaseCisel);

            //v přiřazeních
            foreach (string s1 in cadSoubor.Prirazeni.Keys)
            {
                foreach (string s2 in cadSoubor.Prirazeni[s1].NazvyPouzitychParametru.Keys)
                {
                    //lokalni prirazeni
                    promenne[s2].PocetReferenci -= cadSoubor.Prirazeni[s1].NazvyPouzitychParametru[s2];
                }
            }
            //v definicich diluu sestavy
            foreach (string s1 in cadSoubor.SE_DefiniceDiluSestavy.Keys)
            {
                foreach (string s2 in cadSoubor.SE_DefiniceDiluSestavy[s1].ParPozice.NazvyPouzitychParametru.Keys)
                {
                    //lokalni prirazeni
                    promenne[s2].PocetReferenci -= cadSoubor.SE_DefiniceDiluSestavy[s1].ParPozice.NazvyPouzitychParametru[s2];
                }
                foreach (string s2 in cadSoubor.SE_DefiniceDiluSestavy[s1].ParOdstranit.NazvyPouzitychParametru.Keys)
                {
                    //lokalni prirazeni
                    promenne[s2].PocetReferenci -= cadSoubor.SE_DefiniceDiluSestavy[s1].ParOdstranit.NazvyPouzitychParametru[s2];
                }
            }

            return true;
        }


		/// <summary>
		/// Vytvoří CAD soubor z uvedených parametrů
		/// </summary>
		/// <param name="cestaVcadKnihovneNastaveni"></param>
		/// <param name="cestaVcadKnihovnePrimo"></param>
		/// <param name="paramCestaVKnihovne"></param>
		/// <param name="vyslednaCestaNastaveni"></param>
		/// <param name="vyslednaCestaPrimo"></param>
		/// <param name="paramVyslednaCesta"></param>
		/// <param name="bOvlivnujeCisloModelu"></param>
		/// <param name="bOvlivnujeCisloVykresu"></param>
		/// <param name="komentar"></param>
		/// <param name="bPriraditVsechnyParametryZeSouboru"></param>
		/// <param name="pouzitiCadSouboru"></param>
		/// <returns></returns>
		public CadSoubor NovyCadSoubor(CestaNaSouborNastaveni cestaVcadKnihovneNastaveni, string cestaVcadKnihovnePrimo, Parametr paramCestaVKnihovne,
									   CestaNaSouborNastaveni vyslednaCestaNastaveni, string vyslednaCestaPrimo, Parametr paramVyslednaCesta,
									   Parametr podminka, bool bOvlivnujeCisloModelu, bool bOvlivnujeCisloVykresu, string komentar, 
                                       bool bPriraditVsechnyParametryZeSouboru, PouzitiCadSouboru pouzitiCadSouboru, TypPracovnihoCadSouboru typPracovnihoCadSouboru,
                                       CestaNaSouborNastaveni ridiciTabulkaPrimo, string cestaRidiciTabulkaPrimo, Parametr paramRidiciTabulka,
                                       bool SE_bAktualizovatSestavu, Parametr SE_paramMeritkoVykres, Parametr paramPosunX, Parametr paramPosunY, Parametr paramRotace, int posice)
		{
            CadSoubor cs = new CadSoubor(cestaVcadKnihovneNastaveni, cestaVcadKnihovnePrimo, paramCestaVKnihovne, vyslednaCestaNastaveni, vyslednaCestaPrimo,
                                       paramVyslednaCesta, 
									   podminka, bOvlivnujeCisloModelu, bOvlivnujeCisloVykresu, komentar, bPriraditVsechnyParametryZeSouboru,
									   pouzitiCadSouboru, typPracovnihoCadSouboru, ridiciTabulkaPrimo, cestaRidiciTabulkaPrimo, paramRidiciTabulka,
                                       SE_bAktualizovatSestavu, SE_paramMeritkoVykres, paramPosunX, paramPosunY, paramRotace, "");

            // Any position outside 0..Count-1 appends the file, including -1 and Count. A valid
            // position inserts before the file now there.
            if (posice < 0 || posice >= m_poleCadSouboru.Count)
                this.m_poleCadSouboru.Add(cs);
            else
                m_poleCadSouboru.Insert(posice, cs);

			return cs;
		}

		/// <summary>
		/// Vrací pole soubor obsahující jen prvky použití pro zadané použití
		/// </summary>
		/// <param name="pouziti"></param>
		/// <returns></returns>
		public ArrayList VratCadSoubory(PouzitiCadSouboru pouziti)
		{
			ArrayList polecs=new ArrayList();

			foreach(CadSoubor cs in this.m_poleCadSouboru)
			{
				// eVsechny returns every file whatever its usage.
				if (pouziti==PouzitiCadSouboru.eVsechny || pouziti == cs.PouzitiCADSouboru)
				{
					polecs.Add(cs);
				}
			}

			return polecs;
		}

        /// <summary>
        /// Vrací pole soubor obsahující jen prvky použití pro zadané použití
        /// </summary>
        /// <param name="pouziti"></param>
        /// <returns></returns>
        public ArrayList VratCadSoubory(bool bJePro3DmodelyAsestavy, bool bJePro2Dvykresy, bool bJeProRidiciTabulky)
        {
            ArrayList polecs = new ArrayList();

            foreach (CadSoubor cs in this.m_poleCadSouboru)
            {
                if ( ((cs.PouzitiCADSouboru==PouzitiCadSouboru.e3Dmodel) && bJePro3DmodelyAsestavy)  ||
                     ((cs.PouzitiCADSouboru == PouzitiCadSouboru.e3Dsestava) && bJePro3DmodelyAsestavy) ||
                     ((cs.PouzitiCADSouboru == PouzitiCadSouboru.e2Dvykres) && bJePro2Dvykresy) ||
                     ((cs.PouzitiCADSouboru == PouzitiCadSouboru.eXLSridiciTabulka) && bJeProRidiciTabulky)   )
                {
                    polecs.Add(cs);
                }
            }

            return polecs;
        }

		/// <summary>
		/// Vrací informace pro uložení
		/// </summary>
		/// <returns></returns>
		public string VratInfoProUlozeni()
		{
			StringBuilder sb=new StringBuilder();

            // The start and end markers are passed through Sifrovani.ZasifrujRetezec. Each file
            // writes its own lines between them, in list order.
            sb.Append(Sifrovani.ZasifrujRetezec(UKL_CADSOUBORY_START) + "\r\n");

			foreach(CadSoubor cs in this.m_poleCadSouboru)
			{
				sb.Append(cs.VratInfoProUlozeni());
			}

            sb.Append(Sifrovani.ZasifrujRetezec(UKL_CADSOUBORY_KONEC) + "\r\n");

			return sb.ToString();
		}

		/// <summary>
		/// Načte informace ze souboru
		/// </summary>
		/// <param name="poleRadek"></param>
		/// <returns></returns>
		public void NacistInfoZeSouboru(ArrayList poleRadek, Uzel uz, Chyby chyby)
		{
			Hashtable hash=new Hashtable();
			bool bSbiratInformace=false;
			for(int i=0; i<poleRadek.Count; i++)
			{
				string radek = poleRadek[i].ToString();
				if (radek == "PRIRAZENI")
				{
					ArrayList pole = new ArrayList();
                    i++;
					for (; i < poleRadek.Count; i++)
					{
						radek = poleRadek[i].ToString();
						if (radek == "KONEC_PRIRAZENI")
							break;

                        pole.Add(poleRadek[i]);
					}
					hash.Add("PRIRAZENI", pole);
				}
                else if (radek == "SE_SESTAVA_DILY")
                {
                    ArrayList pole = new ArrayList();
                    // The i++ skips the opening token. The inner loop stops with i on the closing
                    // token, and the outer loop then steps past it. With no closing token the
                    // block runs to the end of the input.
                    i++;
                    for (; i < poleRadek.Count; i++)
                    {
                        radek = poleRadek[i].ToString();
                        // This block ends at the next line that equals the same token
                        // "SE_SESTAVA_DILY", and it is stored under the key "SESTAVADILY".
                        if (radek == "SE_SESTAVA_DILY")
                            break;

                        pole.Add(poleRadek[i]);
                    }
                    hash.Add("SESTAVADILY", pole);
                }
				else if (radek == "CADSOUBOR")
				{
					bSbiratInformace = true;
				}
				else if (radek == "KONEC_CADSOUBOR")
				{
					// Everything gathered since the last file goes into this file. The table is
					// then cleared so that no key or block carries over to the next file.
					m_poleCadSouboru.Add(CadSoubor.NactiCadSoubor(hash, uz, chyby));					
					hash.Clear();
					bSbiratInformace = false;
				}
				else if (bSbiratInformace)
				{
					string[] pole = radek.Split('\t');
					// Lines with fewer than two tab-separated fields are ignored. If a key
					// repeats, the first value is kept.
					if (pole.Length >= 2 && !hash.ContainsKey(pole[0]))
					{
						hash.Add(pole[0], pole[1]);
					}
				}
			}
		}

        /// <summary>
        /// Posune soubor a vrací pravdivou hodnotu pokud se to povedlo
        /// </summary>
        /// <param name="soubor"></param>
        /// <param name="bNahoru"></param>
        /// <returns></returns>
        public bool PosunSoubor(CadSoubor soubor, bool bNahoru, ref int novaPosice)
        {
            int index = -1;
            CadSoubor pomCS=null;
            for (int i = 0; i < this.m_poleCadSouboru.Count; i++)
            {
                pomCS = (CadSoubor)m_poleCadSouboru[i];
                if (soubor == pomCS)
                {
                    index = i;
                    break;
                }
            }

            if (index < 0)
                return false;

            // Moving the first file up or the last file down changes nothing and returns false.
            if (bNahoru && index == 0)
                return false;

            if (!bNahoru && index == this.m_poleCadSouboru.Count - 1)
                return false;

            int nIndex;
            if (bNahoru)
                nIndex = index - 1;
            else
                nIndex = index + 1;

            //provedu prohození
            CadSoubor posun = (CadSoubor)m_poleCadSouboru[nIndex];

            this.m_poleCadSouboru[nIndex] = pomCS;
            m_poleCadSouboru[index] = posun;
            // The returned position is one-based. For example, moving index 2 up gives nIndex 1
            // and novaPosice 2.
            novaPosice = nIndex + 1;
            return true;
        }

        /// <summary>
        /// Probehne kontrola dat
        /// </summary>
        /// <param name="chyby"></param>
        /// <param name="cestaDoCADknihovny"></param>
        /// <param name="uzel"></param>
        /// <param name="bJePro3DmodelyAsestavy"></param>
        /// <param name="bJePro2Dvykresy"></param>
        /// <param name="bJeProRidiciTabulky"></param>
        /// <returns></returns>
        public bool KontrolaChyb(Uzel uzel, string cestaDoCADknihovny, bool bJePro3DmodelyAsestavy, bool bJePro2Dvykresy, bool bJeProRidiciTabulky,
                             bool bVcetneOteviraniSouboru, Microsoft.Office.Interop.Excel.Application excAplikace, ref Hashtable mapaVyslednychCestProKontrolu,
                             ref Hashtable mapaJmenVyslednychSouboru, ref Hashtable mapaPotrebnychRidicichTab, SeznamTypuVlastnosti typyVlastnosti, 
                             bool bKontrolovatDuplicitniCiloveCesty, ref Chyby chyby)
        {
            // Some messages below, such as the invalid-path and control-table ones, do not change
            // this result.
            bool bBezChyb = true;

            //Budu kontrolovat jen pro dané cad soubory
            ArrayList platneCadSoubory = VratCadSoubory(bJePro3DmodelyAsestavy, bJePro2Dvykresy, bJeProRidiciTabulky);


            CadSoubor cs;
            string cestaVAdresari;

            bool bObsazenModelem=false;
            bool bObsazenVykresem=false;
            for (int i = 0; i < platneCadSoubory.Count; i++)
            {
                cs = (CadSoubor)platneCadSoubory[i];

                cestaVAdresari = cestaDoCADknihovny + Path.DirectorySeparatorChar + cs.CestaVcADVKnihovne();

                //zjistím, zda existuje tento soubor v CAD knihovně
                if (!File.Exists(cestaVAdresari))
				{
                    ChybaCadSoubor chyba = new ChybaCadSoubor(RezimVystupu.eRezim1, "Prvek '" + uzel.VratitBlizsiNazevUzlu() + "': V CAD knihovně neexistuje tento CAD soubor: " + cestaVAdresari, TypChyby.eVarovani, uzel, cs);
					chyby.ZapisChybu(chyba);
					bBezChyb=false;
				}

                //budu kontrolovat pouze soubory, které mají platnou podmínku
                if (cs.PodminkaPlatnosti.HodnotaJakoBoolean())
                {
                    //načtu výslednou cestu, kterou budu dále již jenom potřebovat a zároveň ji převedu na malá písmena
                    string vyslednaCesta = cs.VyslednaCesta().ToLower().Replace('/', '\\');

                    //Kontroluji, zda je vygenerovaná cesta k souboru v pořádku


                    //pokud soubor nemá vyplněnou výslední cestu, upozorním uživatele
                    if (vyslednaCesta.Trim() == "")
                    {
                        chyby.ZapisChybu(new ChybaCadSoubor(RezimVystupu.eRezim1, "Prvek '" + uzel.VratitBlizsiNazevUzlu() + "': CAD soubor, který se nachází v CAD knihovně na cestě '" + cs.CestaVcADVKnihovne() + "' má prázdnou výslednou cestu.", TypChyby.eChyba, uzel, cs));
                    }
                    //zkontroluji duplicitu cílové cesty, to se týká pouze custom souborů (ne výstupních tabulek)
                    //hodnota zaškrtnutí potlačí kontrolu duplicitních cest k souborům
                    else if (bKontrolovatDuplicitniCiloveCesty)
                    {
                        //pokud soubor obsahuje již daný klíč, znamená to, že soubor se jménem již existuje ve stromu
                        if (mapaVyslednychCestProKontrolu.Contains(vyslednaCesta))
                        {
                            //pokud už už je poprvé vypisováno, vypíšu i upozornění na tento uzel
                            if (mapaVyslednychCestProKontrolu[vyslednaCesta] != null)
                            {
                                evriVan.MistoUdalosti misto = (evriVan.MistoUdalosti)mapaVyslednychCestProKontrolu[vyslednaCesta];
                                // The first file that claimed this path is reported only on the
                                // second hit, because until then it is not yet a duplicate.
                                ChybaCadSoubor chyba2 = new ChybaCadSoubor(RezimVystupu.eRezim1, "Prvek '" + misto.Uzel.VratitBlizsiNazevUzlu() + "': Následující CAD soubor má duplicitní cílovou cestu: " + cs.VyslednaCesta(), TypChyby.eChyba, misto.Uzel, misto.CadSoubor);
                                chyby.ZapisChybu(chyba2);
                                // The null left here marks that the first holder of this path has
                                // already been reported, so a third or later duplicate reports
                                // only its own node and the first one is not listed again.
                                mapaVyslednychCestProKontrolu[vyslednaCesta] = null;
                                bBezChyb = false;
                            }

                            //vypíšu chybující uzel
                            ChybaCadSoubor chyba = new ChybaCadSoubor(RezimVystupu.eRezim1, "Prvek '" + uzel.VratitBlizsiNazevUzlu() + "': Následující CAD soubor má duplicitní cílovou cestu: " + cs.VyslednaCesta(), TypChyby.eChyba, uzel, cs);
                            chyby.ZapisChybu(chyba);
                        }
                        else  //pokud hashtable neobsahuje daný klíč, přidám klíč i s daty
                        {
                            mapaVyslednychCestProKontrolu.Add(vyslednaCesta, new evriVan.MistoUdalosti(evriVan.MistoAplikace.eKonfCAD_3D, uzel, cs));
                        }
                    }


                    //kontroluji, zda má mít tento soubor parametrem nastavenou cestu na řídící tabulku
                    if (cs.PouzitiCADSouboru == PouzitiCadSouboru.eXLSridiciTabulka)
                    {
                        if (!mapaPotrebnychRidicichTab.ContainsKey(vyslednaCesta))
                            mapaPotrebnychRidicichTab.Add(vyslednaCesta, true);
                        else
                            mapaPotrebnychRidicichTab[vyslednaCesta] = true;
                    }
                    else
                    {
                        //pokud je zadána cesta na řídící tabulku, zaznamenám, že je ji potřeba předat
                        if (cs.CestaNaRidiciTabulku() != "")
                        {
                            string keyRidTab = cs.CestaNaRidiciTabulku().ToLower().Replace('/', '\\');

                            if (!mapaPotrebnychRidicichTab.ContainsKey(keyRidTab))
                            {
                                ArrayList pole = new ArrayList();
                                pole.Add(new evriVan.CadSouborUzel(cs, uzel));
                                mapaPotrebnychRidicichTab.Add(keyRidTab, pole);
                            }
                            else
                            {
                                if (mapaPotrebnychRidicichTab[keyRidTab] is ArrayList)
                                    ((ArrayList)mapaPotrebnychRidicichTab[keyRidTab]).Add(new evriVan.CadSouborUzel(cs, uzel));
                            }
                        }
                    }
                }


                //Kontroluji cad soubory, zda mají všechny definovaná přiřazení
                IDictionaryEnumerator enumPrir = cs.Prirazeni.GetEnumerator();
                while (enumPrir.MoveNext())
                {
                    //pokud obsahuje prázdné přiřazení, vypíšu chybu
                    if (enumPrir.Value == null)
                    {
                        ChybaCadSoubor chyba = new ChybaCadSoubor(RezimVystupu.eRezim1, "Prvek '" + uzel.VratitBlizsiNazevUzlu() + "': Následující CAD soubor nemá definována všechna přiřazení: " + cs.VyslednaCesta(), TypChyby.eVarovani, uzel, cs);
                        chyby.ZapisChybu(chyba);
                        bBezChyb = false;

                        break;
                    }
                }

                //pokud chce uživatel kontrolu souborů do hloubky (otevírat a kontrolovat soubory), kontroluji dále zda v definici nezapomněl na něco, co soubor obsahuje nebo/a naopak definoval něco navíc, co ve skutečnosti v souboru není
                if (cs.PriraditVsechnyParametryZeSouboru)
                {
                    if (cs.TypPracCadSouboru == TypPracovnihoCadSouboru.eBlok)
                    {
                        FileInfo infoSouboru = new FileInfo(cestaVAdresari);

                        //pokud jsou to soubory programu 3DS, otevřu soubor a prohlédnu si definice vlastností
                        if (bVcetneOteviraniSouboru && (uzel.Strom.CadView.CADTyp == evriVan.CADTyp.e3D_SE && (infoSouboru.Extension == ".par" || infoSouboru.Extension == ".asm" || infoSouboru.Extension == ".psm")))
                        {
                            uzel.Strom.CadView.NovaUdalost(evriVan.UdalostProjekt.ePrubehVystupInfo, "Kontrola CAD souboru '" + cs.VyslednaCesta() + "'");

                            solderoSEOvladac.SEDokument dokument = new solderoSEOvladac.SEDokument(cestaVAdresari);
                            ArrayList zpravy = new ArrayList();
                            Hashtable mapaVlastnosti = dokument.VratPromenneZVlastnosti(zpravy);

                            //pokud se nepřečetly všechny proměnné
                            if (zpravy.Count > 0)
                            {
                                foreach (string zprava in zpravy)
                                {
                                    ChybaCadSoubor chyba = new ChybaCadSoubor(RezimVystupu.eRezim1, zprava, TypChyby.eChyba, uzel, cs);
                                    chyby.ZapisChybu(chyba);
                                }

                                bBezChyb = false;
                            }
                            else
                            {
                                //kontroluji, zda je počet stejný, pokud ne, meu se v definicích vyskytují proměnné,které nejsou v souboru použity
                                if (mapaVlastnosti.Count != cs.Prirazeni.Count)
                                {
                                    ChybaCadSoubor chyba = new ChybaCadSoubor(RezimVystupu.eRezim1, "Prvek '" + uzel.VratitBlizsiNazevUzlu() + "': Následující CAD soubor má definována přiřazení mimo rámec obsahu souboru: " + cs.VyslednaCesta(), TypChyby.eVarovani, uzel, cs);
                                    chyby.ZapisChybu(chyba);
                                    bBezChyb = false;
                                }
                                else
                                {
                                    //zkontroluji, zda mají tyto prvky stejné názvy
                                    foreach (string nazev in mapaVlastnosti.Keys)
                                    {
                                        //jeden z parametrů se v kolekci přiřazení nevykytuje --> chyba
                                        if (!cs.Prirazeni.ContainsKey(nazev))
                                        {
                                            ChybaCadSoubor chyba = new ChybaCadSoubor(RezimVystupu.eRezim1, "Prvek '" + uzel.VratitBlizsiNazevUzlu() + "': Následující CAD soubor má definována přiřazení mimo rámec obsahu souboru: " + cs.VyslednaCesta(), TypChyby.eVarovani, uzel, cs);
                                            chyby.ZapisChybu(chyba);
                                            bBezChyb = false;
                                            break;
                                        }
                                    }
                                }
                            }

                        }
                    }
                    else if (cs.TypPracCadSouboru == TypPracovnihoCadSouboru.eXls)
                    {
                        //pokud chce uživatel kontrolu do hloubky, otevřu soubor a uložím všechny proměnné, které se v něm používají
                        if (bVcetneOteviraniSouboru)
                        {
                            uzel.Strom.CadView.NovaUdalost(evriVan.UdalostProjekt.ePrubehVystupInfo, "Kontrola XLS '" + cs.VyslednaCesta() + "'");

                            jsXls zkuSoubVS = new jsXls(cestaVAdresari);
                            zkuSoubVS.Otevri(excAplikace, "");
                            Hashtable promenne = zkuSoubVS.m_mapaPromennych;

                            //kontroluji, zda je počet stejný, pokud ne, meu se v definicích vyskytují proměnné,které nejsou v souboru použity
                            if (promenne.Count != cs.Prirazeni.Count)
                            {
                                ChybaCadSoubor chyba = new ChybaCadSoubor(RezimVystupu.eRezim1, "Prvek '" + uzel.VratitBlizsiNazevUzlu() + "': Následující CAD soubor má definována přiřazení mimo rámec obsahu souboru: " + cs.VyslednaCesta(), TypChyby.eVarovani, uzel, cs);
                                chyby.ZapisChybu(chyba);
                                bBezChyb = false;
                            }
                            else
                            {
                                IDictionaryEnumerator prom = promenne.GetEnumerator();
                                while (prom.MoveNext())
                                {
                                    //jeden z parametrů se v kolekci přiřazení nevykytuje --> chyba
                                    if (!cs.Prirazeni.ContainsKey(prom.Key.ToString()))
                                    {
                                        ChybaCadSoubor chyba = new ChybaCadSoubor(RezimVystupu.eRezim1, "Prvek '" + uzel.VratitBlizsiNazevUzlu() + "': Následující CAD soubor má definována přiřazení mimo rámec obsahu souboru: " + cs.VyslednaCesta(), TypChyby.eVarovani, uzel, cs);
                                        chyby.ZapisChybu(chyba);
                                        bBezChyb = false;
                                        break;
                                    }
                                }
                            }

                            // The workbook is closed only after both checks, and it is opened in
                            // the Excel instance the caller passed in.
                            zkuSoubVS.Zavri();
                        }
                    }
                }


                //je-li zadaná cesta na řídící tabulku, kontroluji, zda je tam platná cesta na soubor
                if (cs.CestaNaRidiciTabulku() != "")
                {
                    // A FileInfo is built only to check the path. Its constructor throws on
                    // characters or formats that are not allowed in a path, and the object itself
                    // is discarded.
                    string cestaVProjektu = uzel.Strom.CadView.CestaCADPracAdresar + Path.DirectorySeparatorChar + cs.CestaNaRidiciTabulku();

                    //kontroulije, jestli je cesta na tabulku platná.
                    try
                    {
                        FileInfo posouval = new FileInfo(cestaVProjektu);
                    }
                    catch
                    {
                        ChybaCadSoubor chyba = new ChybaCadSoubor(RezimVystupu.eRezim1, "Výsledná cesta na řídící tabulku '" + cs.CestaNaRidiciTabulku() + "' není validní v CAD souboru '" + cs.VyslednaCesta() + "' v prvku '" + uzel.VratitBlizsiNazevUzlu() + "', obsahuje zakázané symboly.", TypChyby.eChyba, uzel, cs);
                        chyby.ZapisChybu(chyba);
                    }
                }

                //kontroluji, zda je cesta v pořádku
                string cestaVPrac = uzel.Strom.CadView.CestaCADPracAdresar + Path.DirectorySeparatorChar + cs.VyslednaCesta();

                // The result path is checked for every file in the selected usages, whatever its
                // validity condition says.
                try
                {
                    FileInfo infoSoub = new FileInfo(cestaVPrac);
                }
                catch
                {
                    ChybaCadSoubor chyba = new ChybaCadSoubor(RezimVystupu.eRezim1, "Výsledná cesta CAD souboru '" + cs.VyslednaCesta() + "' není validní v prvku '" + uzel.VratitBlizsiNazevUzlu() + "', obsahuje zakázané symboly.", TypChyby.eChyba, uzel, cs);
                    chyby.ZapisChybu(chyba);
                }




                //jedná se o CAD soubor typu sestava nebo model, kontroluji zda není zadaná řídící tabulka
                if (cs.PouzitiCADSouboru == PouzitiCadSouboru.e3Dsestava || cs.PouzitiCADSouboru == PouzitiCadSouboru.e3Dmodel || cs.PouzitiCADSouboru == PouzitiCadSouboru.e2Dvykres)
                {
                    if (cs.CestaNaRidiciTabulku() == "")
                    {
                        //pokud je ji zadána pomocí parametru, kontroluji, zda jsou všechny svázané parametry vypočítané
                        if (cs.RidiciTabulkaNastav == CestaNaSouborNastaveni.eParametrem && !cs.ParamCestaRidiciTabulka.JeParametrKompletneSpocten())
                        {
                            ChybaCadSoubor chyba = new ChybaCadSoubor(RezimVystupu.eRezim1, "Cesta na řídící tabulku '" + cs.CestaNaRidiciTabulku() + "' je v CAD souboru '" + cs.VyslednaCesta() + "' v prvku '" + uzel.VratitBlizsiNazevUzlu() + "' zadávána parametrem, který v tuto chvíli nelze spočítat.", TypChyby.eChyba, uzel, cs);
                            chyby.ZapisChybu(chyba);
                        }
                        else if (cs.RidiciTabulkaNastav != CestaNaSouborNastaveni.eZadna)  //pokud je cesta kompletně spočítána, upozorním uživatele
                        {
                            ChybaCadSoubor chyba = new ChybaCadSoubor(RezimVystupu.eRezim1, "CAD soubor '" + cs.VyslednaCesta()  + "' v prvku '" + uzel.VratitBlizsiNazevUzlu() + "' nemá nastavenou cestu na řídící tabulku.", TypChyby.eInfo, uzel, cs);
                            chyby.ZapisChybu(chyba);
                        }
                    }
                }





                //jedná se o CAD soubor typu sestava nebo model, musím ošetřit, aby se pokud nejedná o generovaný soubor, nevyskytoval v projektu více než jednou           
                if (cs.PodminkaPlatnosti.HodnotaJakoBoolean())
                {
                    if (cs.PouzitiCADSouboru == PouzitiCadSouboru.e3Dsestava || cs.PouzitiCADSouboru == PouzitiCadSouboru.e3Dmodel)
                    {
                        //Místo použití JEN VE STARÝCH VERZÍCH, kde se mohl soubor generovat pouze jeden
                        if (evriVanView.DostupnostGenMapSouboru)
                        {
                            //pokud jsem už jeden soubor někdy dřív našel, vypíšu chybu, ještě by tam mohla být šance, že přiřadím modelu vlastnosti od sestavy (nebo naopak)
                            if (bObsazenModelem)
                            {
                                ChybaCadSoubor chyba = new ChybaCadSoubor(RezimVystupu.eRezim1, "Prvek '" + uzel.VratitBlizsiNazevUzlu() + "' smí obsahovat pouze jeden platný CAD soubor typu 3D model nebo 3D sestava.", TypChyby.eChyba, uzel, cs);
                                chyby.ZapisChybu(chyba);
                                bBezChyb = false;
                            }
                        }
                        bObsazenModelem = true;
                    }
                    else if (cs.PouzitiCADSouboru == PouzitiCadSouboru.e2Dvykres)
                    {
 						//Místo použití JEN VE STARÝCH VERZÍCH, kde se mohl soubor generovat pouze jeden
						if (evriVanView.DostupnostGenMapSouboru)
						{
							//pokud jsem už jeden soubor někdy dřív našel, vypíšu chybu, já nechci, aby se tam vyskytovaly dva spustitelné soubory
							if (bObsazenVykresem) 
							{
								ChybaCadSoubor chyba = new ChybaCadSoubor(RezimVystupu.eRezim1, "Prvek '" + uzel.VratitBlizsiNazevUzlu() + "' smí obsahovat pouze jeden platný CAD soubor typu 2D výkres.", TypChyby.eChyba, uzel, cs);
								chyby.ZapisChybu(chyba);
								bBezChyb = false;
							}
						}
					    bObsazenVykresem = true;
                    }
                }


                //jestliže přidávám CAD soubor, jehož jméno jsem už kdysi generoval, zaznamenám si to, pokud jsem soubor v DB zmodifikoval, tak si tuto informaci také pečlivě zapamatuji
                if (evriVanView.DostupnostGenMapSouboru && cs.PodminkaPlatnosti.HodnotaJakoBoolean())
                {
                    //jen pro CAD soubory typu model, sestava, výkres
                    if (cs.PouzitiCADSouboru == PouzitiCadSouboru.e3Dsestava || cs.PouzitiCADSouboru == PouzitiCadSouboru.e3Dmodel || cs.PouzitiCADSouboru == PouzitiCadSouboru.e2Dvykres)
                    {
                        // Only the file name is compared, lower-cased, so "a\x.par" and "b\X.par"
                        // collide. As with target paths, null marks a first holder that has
                        // already been reported.
                        string nazSoub = System.IO.Path.GetFileName(cs.VyslednaCesta()).ToLower();

                        //pokud soubor obsahuje již daný klíč, znamená to, že soubor se jménem již existuje ve stromu
                        if (mapaJmenVyslednychSouboru.ContainsKey(nazSoub))
                        {
                            //pokud už už je poprvé vypisováno, vypíšu i upozornění na tento uzel
                            if (mapaJmenVyslednychSouboru[nazSoub] != null)
                            {
                                evriVan.MistoUdalosti misto = (evriVan.MistoUdalosti)mapaJmenVyslednychSouboru[nazSoub];
                                ChybaCadSoubor chyba2 = new ChybaCadSoubor(RezimVystupu.eRezim1, "Prvek '" + misto.Uzel.VratitBlizsiNazevUzlu() + "' obsahuje CAD soubor s názvem '" + System.IO.Path.GetFileName(cs.VyslednaCesta()) + "', který již používá jiný generovaný CAD soubor.", TypChyby.eChyba, misto.Uzel, misto.CadSoubor);
                                chyby.ZapisChybu(chyba2);
                                mapaJmenVyslednychSouboru[nazSoub] = null;
                                bBezChyb = false;
                            }

                            //vypíšu chybující uzel
                            ChybaCadSoubor chyba = new ChybaCadSoubor(RezimVystupu.eRezim1, "Prvek '" + uzel.VratitBlizsiNazevUzlu() + "' obsahuje CAD soubor s názvem '" + System.IO.Path.GetFileName(cs.VyslednaCesta()) + "', který již používá jiný generovaný CAD soubor.", TypChyby.eChyba, uzel, cs);
                            chyby.ZapisChybu(chyba);
                        }
                        else  //pokud hashtable neobsahuje daný klíč, přidám tento klíč i s daty
                        {
                            mapaJmenVyslednychSouboru.Add(nazSoub, new evriVan.MistoUdalosti(evriVan.MistoAplikace.eKonfCAD_3D, uzel, cs));
                        }
                    }
                }
            }


			//pokud je to pro generování (proto ovlivnujecislo) a postrádá CAD soubor typu model nebo sestava, vypisu o tom chybu (soubor s číslem kresleného výkresu)
			if (!bObsazenVykresem && !bObsazenModelem)
			{
				// The warning is skipped when either unique-number mode, for drawing or for model,
				// is one of the two eBez values.
				if (uzel.UC_ZpusobPrirazeniVykres != ZpusobPrirazUnikatnihoCisla.eBezNeovlivnujeCSestavy && uzel.UC_ZpusobPrirazeniModel != ZpusobPrirazUnikatnihoCisla.eBezNeovlivnujeCSestavy
                    && uzel.UC_ZpusobPrirazeniVykres != ZpusobPrirazUnikatnihoCisla.eBezOvlivnujeCSestavy && uzel.UC_ZpusobPrirazeniModel != ZpusobPrirazUnikatnihoCisla.eBezOvlivnujeCSestavy)
				{
                    ChybaStrom chyba = new ChybaStrom(RezimVystupu.eRezim1, "Prvek '" + uzel.VratitBlizsiNazevUzlu() + "' neobsahuje žádný platný CAD model, sestavu nebo výkres.", evriVan.MistoAplikace.eKonfCAD_3D, uzel, TypChyby.eVarovani);
					chyby.ZapisChybu(chyba);
				}
			}

			//místo se kontroluje jen ve staré verzi programu, v níž mohl existovat jen jeden platný spustitelný soubor
			if (evriVanView.DostupnostGenMapSouboru)
			{
				//pokud není platný žádný soubor typu sestava nebo model a zároveň je platný výkres, je to podezřelé
				if (bObsazenVykresem && !bObsazenModelem)
				{
                    ChybaStrom chyba = new ChybaStrom(RezimVystupu.eRezim1, "Prvek '" + uzel.VratitBlizsiNazevUzlu() + "' obsahuje platný 2D výkres, ale žádný platný CAD model nebo sestavu.", evriVan.MistoAplikace.eKonfCAD_3D, uzel, TypChyby.eVarovani);
					chyby.ZapisChybu(chyba);
				}
			}

			return bBezChyb;
		}

        /// <summary>
        /// Vytvoří adresářovou strukturu
        /// </summary>
        /// <param name="pracovniAdresar"></param>
        /// <param name="bJePro3DmodelyAsestavy"></param>
        /// <param name="bJePro2Dvykresy"></param>
        /// <param name="bJeProRidiciTabulky"></param>
        public void VytvorAdresarovouStrukturu(string pracovniAdresar, bool bJePro3DmodelyAsestavy, bool bJePro2Dvykresy, bool bJeProRidiciTabulky, ArrayList provedeneAkce, Uzel uzel)
        {
            //Budu kontrolovat jen pro dané cad soubory
            ArrayList platneCadSoubory = VratCadSoubory(bJePro3DmodelyAsestavy, bJePro2Dvykresy, bJeProRidiciTabulky);

            for (int i = 0; i < platneCadSoubory.Count; i++)
            {
                CadSoubor cs = (CadSoubor)platneCadSoubory[i];

                //pokud má adresář platnou podmínku, vytvoří se
                if (cs.PodminkaPlatnosti.HodnotaJakoBoolean())
                {
                    // '\' and '/' separate folders. The last segment is the file name and is
                    // not created. For "a\b\c.par" this creates work\a and then work\a\b, if they
                    // are missing.
                    string[] jednotliveAdr = cs.VyslednaCesta().Split('\\', '/');


                    string cestaZatim = pracovniAdresar;

                    for (int j = 0; j < jednotliveAdr.Length - 1; j++)
                    {
                        cestaZatim += Path.DirectorySeparatorChar;
                        cestaZatim += jednotliveAdr[j];

                        // Only folders created in this call are recorded, so already existing ones
                        // are left out of provedeneAkce.
                        if (!Directory.Exists(cestaZatim))
                        {
                            Directory.CreateDirectory(cestaZatim);
                            provedeneAkce.Add(new VystupPolozka(cestaZatim, uzel, cs));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Vyhledá všechny šablony výkresů a vrací je v seznamu
        /// </summary>
        /// <param name="provedeneAkce"></param>
        /// <param name="uzel"></param>
        public void NajitVsechnySablonyVykresu(ArrayList provedeneAkce, Uzel uzel)
        {
            //Budu kontrolovat jen pro výkresy
            ArrayList soubory2D = VratCadSoubory(PouzitiCadSouboru.e2Dvykres);

            for (int i = 0; i < soubory2D.Count; i++)
            {
                CadSoubor cs = (CadSoubor)soubory2D[i];

                // Every drawing template is listed, valid or not.
                provedeneAkce.Add(new VystupPolozka(cs, cs.CestaVcADVKnihovne(), uzel));
            }
        }

        /// <summary>
        /// Vyhledá platné definice šablon pro výkres a uloží je do seznamu úkonů
        /// </summary>
        /// <param name="provedeneAkce"></param>
        /// <param name="uzel"></param>
        public void NajitPlatneSablonyVykresu(ArrayList provedeneAkce, Uzel uzel)
        {
            //Budu kontrolovat jen pro výkresy
            ArrayList soubory2D = VratCadSoubory(PouzitiCadSouboru.e2Dvykres);

            for (int i = 0; i < soubory2D.Count; i++)
            {
                CadSoubor cs = (CadSoubor)soubory2D[i];

                //budu kontrolovat už jen soubory které mají platnou podmínku
                if (cs.PodminkaPlatnosti.HodnotaJakoBoolean())
                    provedeneAkce.Add(new VystupPolozka(cs, cs.CestaVcADVKnihovne(), uzel));
            }
        }




        /// <summary>
        /// V pracovním adresáři udělá kopie neurčených souborů (jen používané šablony výkresu)
        /// </summary>
        public void VykopirovatPlatneSablonyVykresu(string cestaDoCadKnihovny, string pracovniAdresar, Hashtable mapaJizVygenerovanychSablonVykresu, ArrayList provedeneAkce, Uzel uzel, ref Chyby chyby)
        {
            //Budu kontrolovat jen pro výkresy
            ArrayList soubory2D = VratCadSoubory(PouzitiCadSouboru.e2Dvykres);

            for (int i = 0; i < soubory2D.Count; i++)
            {
                CadSoubor cs = (CadSoubor)soubory2D[i];

                //budu kontrolovat už jen soubory které mají platnou podmínku
                if (cs.PodminkaPlatnosti.HodnotaJakoBoolean())
                {
                    // The target folder comes from the result path, but the file keeps the
                    // template's library name. For example, "out\v1.dft" with template "sab.dft"
                    // becomes "out\sab.dft". String.Replace changes every occurrence of the name
                    // within the path, not only the last segment.
                    string vyslednaCesta = cs.VyslednaCesta().Replace('\\', Path.DirectorySeparatorChar);
                    vyslednaCesta = vyslednaCesta.Replace(new FileInfo(vyslednaCesta).Name, new FileInfo(cs.CestaVcADVKnihovne()).Name);

                    //pokud jiz uzel v tomhle prvku vytvoril, neobtezuju se tim
                    if (!mapaJizVygenerovanychSablonVykresu.ContainsKey(cs.CestaVcADVKnihovne()))
                    {
                        try
                        {
                            // If the target already exists, nothing is copied and no key is added,
                            // but the file is still listed in provedeneAkce below.
                            if (!File.Exists(Path.Combine(pracovniAdresar, vyslednaCesta)))
                            {
                                File.Copy(Path.Combine(cestaDoCadKnihovny, cs.CestaVcADVKnihovne()), Path.Combine(pracovniAdresar, vyslednaCesta));
                                mapaJizVygenerovanychSablonVykresu.Add(cs.CestaVcADVKnihovne(), null);
                            }
                        }
                        catch (System.Exception ex)
                        {
                            ChybaCadSoubor chyba = new ChybaCadSoubor(RezimVystupu.eRezim1, "Prvek '" + uzel.VratitBlizsiNazevUzlu() + "': Nepodařilo se vykopírovat soubor: " + cestaDoCadKnihovny + "\\" + cs.CestaVcADVKnihovne() + ". " + ex.Message, TypChyby.eChyba, uzel, cs);
                            chyby.ZapisChybu(chyba);
                            continue;
                        }

                        //vložím informaci o dalším souboru k tvoření
                        provedeneAkce.Add(new VystupPolozka(cs, vyslednaCesta, uzel));
                    }
                }
            }
        }

        /// <summary>
        /// V pracovním adresáři udělá kopie souborů, které se budou upravovat a následně je upraví na konkrétní podobu
        /// </summary>
        public bool VykopirujAzkonkretizujPlatneSoubory(string cestaDoCadKnihovny, string pracovniAdresar, bool bJePro3DmodelyAsestavy, bool bJePro2Dvykresy, bool bJeProRidiciTabulky, ArrayList provedeneAkce, Uzel uzel, ref Chyby chyby)
        {
            bool bSuspesne = true;

            //Budu kontrolovat jen pro dané cad soubory
            ArrayList platneCadSoubory = VratCadSoubory(bJePro3DmodelyAsestavy, bJePro2Dvykresy, bJeProRidiciTabulky);

            // Files whose type is neither eBlok nor eXls are still copied when valid, but they get
            // no entry in provedeneAkce.
            for (int i = 0; i < platneCadSoubory.Count; i++)
            {
                CadSoubor cs = (CadSoubor)platneCadSoubory[i];
                // the result path in the work folder, '\' or '/' between its folders
                string cilovaCesta = Path.Combine(pracovniAdresar, cs.VyslednaCesta().Replace('\\', Path.DirectorySeparatorChar));

                //budu kontrolovat už jen soubory které mají platnou podmínku
                if (cs.PodminkaPlatnosti.HodnotaJakoBoolean())
                {
                    try
                    {
                        // File.Copy is called without overwrite, so an existing target or a
                        // missing library file throws. The exception is reported, and the file
                        // gets no further processing and no entry in provedeneAkce.
                        File.Copy(Path.Combine(cestaDoCadKnihovny, cs.CestaVcADVKnihovne()), cilovaCesta);
                    }
                    catch(System.Exception ex)
                    {
                        ChybaCadSoubor chyba = new ChybaCadSoubor(RezimVystupu.eRezim1, "Prvek '" + uzel.VratitBlizsiNazevUzlu() + "': Nepodařilo se vykopírovat soubor: " + cestaDoCadKnihovny + "\\" + cs.CestaVcADVKnihovne() + ". " + ex.Message, TypChyby.eChyba, uzel, cs);
                        chyby.ZapisChybu(chyba);
                        continue;
                    }

                    //Pro CAD soubory typy blok budu nastavovat hodnoty proměnných
                    if (cs.TypPracCadSouboru == TypPracovnihoCadSouboru.eBlok)
                    {
                        FileInfo info = new FileInfo(Path.Combine(cestaDoCadKnihovny, cs.CestaVcADVKnihovne()));


                        //pokud je to SE soubor a má zadaná přiřazení
                        if (cs.Prirazeni.Count > 0 && uzel.Strom.CadView.CADTyp == CADTyp.e3D_SE)
                        {
                            // Here the extension is compared after lower-casing. The check in
                            // KontrolaChyb compares ".par", ".asm" and ".psm" with their case as
                            // given.
                            if (info.Extension.ToLower() == ".par" || info.Extension.ToLower() == ".asm" ||  info.Extension.ToLower() == ".psm")
                            {
                                uzel.Strom.CadView.NovaUdalost(evriVan.UdalostProjekt.ePrubehVystupInfo, "Tvorba souboru '" + cs.VyslednaCesta() + "'"); 

                                //otevřu CAD soubor
								solderoSEOvladac.SEDokument dokument = new solderoSEOvladac.SEDokument(cilovaCesta);

                                //načtu přiřazení
                                Hashtable mapaPrirazeni = new Hashtable();
                                string prirazeniPar;
                                foreach (string prir in cs.Prirazeni.Keys)
                                {
                                    // An assignment without a definition is written as an empty
                                    // string, so every key still reaches the model.
                                    if (cs.Prirazeni[prir] == null)
                                        prirazeniPar = "";
                                    else
                                        prirazeniPar = cs.Prirazeni[prir].VratitVysledekJakoRetezec();

                                    mapaPrirazeni.Add(prir, prirazeniPar);
                                }

                                //zadávám do modelu hodnoty
                                ArrayList zpravy = new ArrayList();
                                if (!dokument.KonkretizovatVlastnosti(mapaPrirazeni, zpravy))
                                {
                                    foreach (string zprava in zpravy)
                                    {
                                        ChybaCadSoubor chyba = new ChybaCadSoubor(RezimVystupu.eRezim1, "Prvek '" + uzel.VratitBlizsiNazevUzlu() + "', dosazení do vlastností v modelu: " + zprava, TypChyby.eChyba, uzel, cs);
                                        chyby.ZapisChybu(chyba);
                                    }
                                    // If writing properties fails, the file stays copied in the
                                    // work folder but is not listed as an output.
                                    continue;
                                }
                            }
                        }

                        //vložím informaci o dalším souboru k tvoření
                        provedeneAkce.Add(new VystupPolozka(cs, cilovaCesta, uzel));
                    }

                    //Pro CAD soubory typu XLS budu nastavovat hodnoty proměnných v XLSu
                    else if (cs.TypPracCadSouboru == TypPracovnihoCadSouboru.eXls)
                    {
                        Microsoft.Office.Interop.Excel.Application excApp = uzel.Strom.CadView.VratInstanciExcelApp();

                        if (excApp == null)
                        {
                            ChybaCadSoubor chyba = new ChybaCadSoubor(RezimVystupu.eRezim1, "Prvek '" + uzel.VratitBlizsiNazevUzlu() + "': Pro soubor '" + pracovniAdresar + "\\" + cs.VyslednaCesta() + "' se nepodařilo otevřít aplikaci MS EXCEL. Ujistěte se, že je tato aplikace na počítači dostupná.", TypChyby.eChyba, uzel, cs);
                            chyby.ZapisChybu(chyba);
                        }
                        else
                        {
                            jsXls soubor2D = new jsXls(cilovaCesta);
                            if (!soubor2D.Otevri(excApp, ""))
                            {
                                ChybaCadSoubor chyba = new ChybaCadSoubor(RezimVystupu.eRezim1, "Prvek '" + uzel.VratitBlizsiNazevUzlu() + "': Nepodařilo se otevřít soubor: " + pracovniAdresar + "\\" + cs.VyslednaCesta(), TypChyby.eChyba, uzel, cs);
                                chyby.ZapisChybu(chyba);
                            }
                            else
                            {
                                uzel.Strom.CadView.NovaUdalost(evriVan.UdalostProjekt.ePrubehVystupInfo, "Tvorba souboru '" + cs.VyslednaCesta() + "'"); 

                                //načtu přiřazení
                                string chybaZkonkret = "";
                                Hashtable mapaPrirazeni = new Hashtable();
                                foreach (string prir in cs.Prirazeni.Keys)
                                {
                                    mapaPrirazeni.Add(prir, cs.Prirazeni[prir] == null ? "" : cs.Prirazeni[prir].VratitVysledekJakoRetezec());
                                }

                                if (!soubor2D.Zkonkretizuj(mapaPrirazeni, ref chybaZkonkret))
                                {
                                    ChybaCadSoubor chyba = new ChybaCadSoubor(RezimVystupu.eRezim1, "Prvek '" + uzel.VratitBlizsiNazevUzlu() + "': Nepodařilo se doplnit hodnoty parametrů do souboru: " + pracovniAdresar + "\\" + cs.VyslednaCesta() + ". " + chybaZkonkret, TypChyby.eChyba, uzel, cs);
                                    chyby.ZapisChybu(chyba);
                                }
                                else
                                {
                                    //někdy se musí do šablon průběžně zapisovat grafy - teď se uloží zbývající šablony
                                    jsXlsSablony sablony = new jsXlsSablony();
                                    // The file is closed and listed only when filling and saving
                                    // both succeed. On any earlier failure the copied workbook
                                    // stays in the work folder without an entry.
                                    if (!sablony.Uloz(soubor2D, cilovaCesta))
                                    {
                                        ChybaCadSoubor chyba = new ChybaCadSoubor(RezimVystupu.eRezim1, "Prvek '" + uzel.VratitBlizsiNazevUzlu() + "': Nepodařilo se uložit zkonkretizovanou šablonu do souboru: " + pracovniAdresar + "\\" + cs.VyslednaCesta() + ". " + chybaZkonkret, TypChyby.eChyba, uzel, cs);
                                        chyby.ZapisChybu(chyba);
                                    }
                                    else
                                    {
                                        //ukončím komunikaci s XLS tabulkou
                                        soubor2D.Zavri();

                                        //vložím informaci o dalším souboru k tvoření
                                        provedeneAkce.Add(new VystupPolozka(cs, cilovaCesta, uzel));
                                    }
                                }
                            }
                        }
                    }




                }
            }

            return bSuspesne;
        }



        /// <summary>
        /// Vrací pole CAD souborů, které jsou platné
        /// </summary>
        /// <param name="bVykres"></param>
        /// <returns></returns>
        public ArrayList VratPolePlatnychCADSouboru(bool bVykres)
        {
            ArrayList polecs = new ArrayList();

            foreach (CadSoubor cs in this.m_poleCadSouboru)
            {
                if (cs.PodminkaPlatnosti.HodnotaJakoBoolean())
                {
                    // bVykres chooses whether the drawing-number or the model-number flag decides.
                    // Only files whose validity condition holds are returned.
                    if ((bVykres && cs.OvlivnujeCisloVykresu) || (!bVykres && cs.OvlivnujeCisloModelu))
                    {
                        polecs.Add(cs);
                    }
                }
            }

            return polecs;
        }
        public bool ObsahujeCAD2DVykres()
        {
            // Drawings count here even when their validity condition is false.
            foreach (CadSoubor cad in this.m_poleCadSouboru)
            {
                if (cad.PouzitiCADSouboru==PouzitiCadSouboru.e2Dvykres)
                    return true;
            }
            return false;
        }

		#region GET - SET


		/// <summary>
		/// Poskytuje pole CAD souborů, které jsou evidovány pro tento uzel
		/// </summary>
		public ArrayList PoleCadSouboru
		{
			get
			{
				// This is the list field itself, so changes made through it change this object.
				return m_poleCadSouboru;
			}
		}
		#endregion
	}
}
