using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;

//Soubor: evriVanDbWorkTxt.cs
//
//Popis souboru, třídy a metody:
//Třída pro správu databází v textových souborech. Správa seznamu databází.

namespace evriVan
{
    /// <summary>
    /// Třída pro správu databází v textových souborech. Správa seznamu databází.
    /// </summary>
    internal class dbWorkTxt : IdbWork
    {
        /// <summary>
        /// Otevřít databáze od zadaného seznamu databází.
        /// </summary>
        /// <param name="cesta">Seznam databází s cestou k danému souboru.</param>
        /// <param name="chyby">Evidence chyb.</param>
        /// <returns>True pokud se povede otevřít zadaný soubor s databázemi.</returns>
        public bool OtevriSeznamDatabazi(string cesta, ref Chyby chyby)
        {
            // Path.GetDirectoryName throws on an invalid path. The directory is needed because
            // every listed database file is resolved relative to it.
            try
            {
                m_cesta = cesta;
                m_adresarSdaty = Path.GetDirectoryName(cesta);
            }
            catch (Exception)
            {
                ChybaDB chyba = new ChybaDB(RezimVystupu.eRezim2, "Nepodařilo se otevřít soubor se seznamem databází: Cesta na soubor '" + cesta + "' není validní."
                    , MistoAplikace.eDBUnikatnichCisel, "", TypChyby.eChyba);
                chyby.ZapisChybu(chyba);

                return false;
            }

            // The list file is an encrypted table. Its selectors are the database file names,
            // relative to the directory of the list file.
            Tabulka tblPlosin = new Tabulka(1, cesta);
            string vratChybu = "";
            if (tblPlosin.OtevriTabulkuSeSifrou(true, out vratChybu) == false)
            {
                ChybaDB chyba = new ChybaDB(RezimVystupu.eRezim2, "Nepodařilo se otevřít soubor se seznamem databází: " + vratChybu + ".\nUjistěte se, že rozcestník obsahuje alespoň jednu databázi unikátních čísel pro modely."
                    , MistoAplikace.eDBUnikatnichCisel, "", TypChyby.eChyba);
                chyby.ZapisChybu(chyba);
                return false;
            }

            ArrayList plosiny = new ArrayList();
            tblPlosin.VratPoleSelectoru(ref plosiny);

            string jmenoDb = "";
            dbJednaDatabaze novaDb;
            for (int i = 0; i < plosiny.Count; i++)
            {
                jmenoDb = plosiny[i].ToString();
                novaDb = new dbJednaDatabaze(TypDatabaze.eTxt);
                // Any database that cannot be opened stops loading of the whole list.
                if (novaDb.OtevriDatabazi(Path.Combine(m_adresarSdaty, jmenoDb), ref chyby) == false)
                {
                    return false;
                }

                string nazevDb = novaDb.Nazev;
                // Uniqueness is checked on the name stored inside each database, not on its file
                // name. Two files carrying the same name are rejected.
                if (m_mapaDatabazi.ContainsKey(nazevDb))
                {
                    ChybaDB chyba = new ChybaDB(RezimVystupu.eRezim2, "Duplicitní výskyt databází se jménem " + nazevDb
                        , MistoAplikace.eDBUnikatnichCisel, nazevDb, TypChyby.eChyba);
                    chyby.ZapisChybu(chyba);

                    return false;
                }
                
                m_mapaDatabazi.Add(nazevDb, novaDb);
            }

            return true;
        }

        /// <summary>
        /// Vrátí seznam databází vč. jejich názvů.
        /// </summary>
        /// <returns>Seznam názvů databází.</returns>
        public ArrayList VratSeznamDatabazi()
        {
            // This returns a new list, so callers may remove databases while iterating over it.
            ArrayList seznam = new ArrayList();
            IDictionaryEnumerator enumerator
                = m_mapaDatabazi.GetEnumerator();
            while (enumerator.MoveNext())
            {
                seznam.Add(enumerator.Key);
            }

            return seznam;
        }

        /// <summary>
        /// Položka databáze s daným názvem.
        /// </summary>
        /// <param name="jmenoDb">Název databáze.</param>
        /// <returns>Databáze s daným názvem nebo null.</returns>
        public dbJednaDatabaze VratDatabazi(string jmenoDb)
        {
            // An unknown name gives null, not an exception.
            dbJednaDatabaze db = null;
            if (m_mapaDatabazi.ContainsKey(jmenoDb))
            {
                db = (dbJednaDatabaze)m_mapaDatabazi[jmenoDb];
            }

            return db;
        }

        /// <summary>
        /// Vymaže databázi z evidence
        /// </summary>
        /// <param name="jmenoDb">Název databáze.</param>
        /// <param name="chyby">Evidence chyb.</param>
        /// <returns>False pokud se nepovede vymazat databáze.</returns>
        public bool VymazatDatabazi(string jmenoDb, ref Chyby chyby)
        {
            //Načíst řádky ze souboru.
            if (System.IO.File.Exists(m_cesta) == false)
            {
                ChybaDB chyba = new ChybaDB(RezimVystupu.eRezim2, "Nepodařilo se vymazat databázi. " + string.Format("Soubor '{0}' pro databázi '{1}' nebyl nalezen.", m_cesta, jmenoDb)
                    , MistoAplikace.eDBUnikatnichCisel, jmenoDb, TypChyby.eChyba);
                chyby.ZapisChybu(chyba);
                return false;
            }

            // The list file is UTF-16 (Encoding.Unicode) with one encrypted line per entry. Each
            // line is decrypted here and encrypted again when written back.
            ArrayList cestyKdb = new ArrayList();
            System.Text.Encoding encoding = System.Text.Encoding.Unicode;

            try
            {
                // Create an instance of StreamReader to read from a file.
                // The using statement also closes the StreamReader.
                using (StreamReader sr = new StreamReader(m_cesta, encoding))
                {
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        //Přečíst i cestu k databázi ze souboru, která se mu musí porovnat s databází zadanou k vymazání.
                        cestyKdb.Add(Sifrovani.RozsifrujRetezec(line));
                    }
                }
            }
            catch (Exception ex)
            {
                ChybaDB chyba = new ChybaDB(RezimVystupu.eRezim2, "Nepodařilo se vymazat databázi. " + string.Format("Nepodařilo se načíst databázi ze souboru '{0}'. {1}", m_cesta, ex.Message)
                    , MistoAplikace.eDBUnikatnichCisel, jmenoDb, TypChyby.eChyba);
                chyby.ZapisChybu(chyba);
                return false;
            }

            string cestaKsouboruSdb = "";
            if (m_mapaDatabazi.ContainsKey(jmenoDb))
            {
                // This turns the stored full path back into the form written in the list file by
                // cutting off the directory and its backslash. It is lower-cased for a
                // case-insensitive match. Example: directory C:\Data and path C:\Data\Modely.db
                // give modely.db.
                cestaKsouboruSdb = ((dbJednaDatabaze)m_mapaDatabazi[jmenoDb]).Cesta.ToLower().Substring(m_adresarSdaty.Length + 1);
            }

            //Zasifrovat cely obsah souboru pro seznam databazi do jednoho pole.
            string crlf = "\r\n";
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // The first two lines are the header written by PridejNovouDatabaziZexistSouboru and
            // are always kept. The file is expected to hold both.
            string radek = cestyKdb[0].ToString();
            sb.Append(Sifrovani.ZasifrujRetezec(radek));
            sb.Append(crlf);
            radek = cestyKdb[1].ToString();
            sb.Append(Sifrovani.ZasifrujRetezec(radek));
            sb.Append(crlf);
            for (int i = 2; i < cestyKdb.Count; i++)
            {
                //Nastavit seznam databazi jinak bez databáze vybrané k vymazání.
                radek = cestyKdb[i].ToString();
                // Every line matching the path is dropped, so duplicate entries for the same file
                // are removed together.
                if (radek.ToLower() != cestaKsouboruSdb)
                {
                    sb.Append(Sifrovani.ZasifrujRetezec(radek));
                    sb.Append(crlf);
                }
            }

            //Přepsat soubor v kódování Unicode.
            using (StreamWriter sw = new StreamWriter(m_cesta, false, encoding))
            {
                // The list file is overwritten, not appended to. This happens before the entry
                // leaves the map, so the map changes only after the file no longer names the
                // database.
                sw.Write(sb.ToString());
                sw.Close();
            }

            //Vymazat databázi v evidenci databází.
            if (m_mapaDatabazi.ContainsKey(jmenoDb))
            {
                m_mapaDatabazi.Remove(jmenoDb);
            }

            return true;
        }

        /// <summary>
        /// Metoda se pokusí vyvořit novou databázi a zařadit jí do seznamu databází ze zadané cesty k souboru, nikoliv načítat existující.
        /// </summary>
        /// <param name="cestaKsouboruDb">Cesta k databázovému souboru.</param>
        /// <param name="chyby">Evidence chyb.</param>
        /// <returns>True pokud se podaří correctně založit novou databázi.</returns>
        public bool PridejNovouDatabaziZexistSouboru(string cestaKsouboruDb, ref Chyby chyby)
        {
            dbJednaDatabaze novaDb = new dbJednaDatabaze(TypDatabaze.eTxt);
            // Opening the file first both checks it and supplies the name used as the map key.
            if (novaDb.OtevriDatabazi(Path.Combine(m_adresarSdaty, cestaKsouboruDb), ref chyby) == false)
            {
                return false;
            }

            // The duplicate check comes before any write, so a rejected database leaves the list
            // file untouched.
            if (m_mapaDatabazi.ContainsKey(novaDb.Nazev))
            {
                ChybaDB chyba = new ChybaDB(RezimVystupu.eRezim2, string.Format("Nepodařilo se zařadit novou databázi do seznamu. Databáze s názvem '{0}' již existuje.", novaDb.Nazev)
                    , MistoAplikace.eDBUnikatnichCisel, novaDb.Nazev, TypChyby.eChyba);
                chyby.ZapisChybu(chyba);
                return false;
            }

            //Zasifrovat cestu k souboru databáze.
            string zasifrovanaCesta = Sifrovani.ZasifrujRetezec(cestaKsouboruDb);

            // An empty map means a fresh list file, which is overwritten and given the two header
            // lines that VymazatDatabazi keeps. Otherwise the new line is appended to the file.
            System.Text.Encoding encoding = System.Text.Encoding.Unicode;

            //Zapsat cestu do souboru se seznamem databází v kódování Unicode.
            using (StreamWriter sw = new StreamWriter(m_cesta, m_mapaDatabazi.Count != 0, encoding))
            {
                //Pokud vkládáme do prázdného souboru, pak zajistit i záhlaví seznamu.
                if (m_mapaDatabazi.Count == 0)
                {
                    sw.WriteLine(Sifrovani.ZasifrujRetezec("CESTA"));
                    sw.WriteLine(Sifrovani.ZasifrujRetezec("CESTA"));
                }
                //Zapsat novou databázi.
                sw.WriteLine(zasifrovanaCesta);
                sw.Close();
            }

            //Lze uložit novou databázi do evidence databází.
            m_mapaDatabazi.Add(novaDb.Nazev, novaDb);

            return true;
        }

        /// <summary>
        /// Cesta k souboru se seznamem databází.
        /// </summary>
        private string m_cesta;

        /// <summary>
        /// Adresář se soubory databází.
        /// </summary>
        private string m_adresarSdaty;

        /// <summary>
        /// Evidence dalších členů třídy - proměnné.
        /// </summary>
        /// <remarks>
        /// Seznam jednotlivých databází.
        /// </remarks>
        private Dictionary<string, dbJednaDatabaze> m_mapaDatabazi = new Dictionary<string, dbJednaDatabaze>();
    }
}
