using System.Collections;

//Soubor: evriVanVsechnyDB.cs
//
//Popis souboru, třídy a metody:
//Správa databází.

namespace evriVan
{
    /// <summary>
    /// Správa databází.
    /// </summary>
    public class dbVsechnyDatabaze
    {
        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="typDb">Typ databáze.</param>
        /// <param name="cadView">Rodičovská komponenta.</param>
        internal dbVsechnyDatabaze(TypDatabaze typDb, evriVanView cadView)
        {
            // eBezSifry keeps neither a worker nor a parent view, so the methods below that use
            // them return early for that type first. Only eTxt creates a worker; for any other
            // type m_dbWork stays null.
            m_typDb = typDb;
            if (typDb == TypDatabaze.eBezSifry)
            {
                return;
            }
            if (typDb == TypDatabaze.eTxt)
            {
                m_dbWork = new dbWorkTxt();
            }
            m_cadView = cadView;
        }

        /// <summary>
        /// Otevřít databáze od zadaného seznamu databází.
        /// </summary>
        /// <param name="cesta">Seznam databází s cestou k danému souboru.</param>
        /// <param name="chyby">Evidence chyb.</param>
        /// <returns>True pokud se povede otevřít zadaný soubor s databázemi.</returns>
        internal bool OtevriDatabazi(string cesta, ref Chyby chyby)
        {
            // Without a worker there is no list file to open, so opening counts as success.
            if (m_typDb == TypDatabaze.eBezSifry)
            {
                return true;
            }

            if (m_dbWork == null)
            {
                chyby.ZapisChybu(new ChybaDB(RezimVystupu.eRezim2, "Nepodařilo se otevřít seznam databází. Neexistující objekt pro práci s databází."
                    , MistoAplikace.eDBUnikatnichCisel, "", TypChyby.eChyba));
                return false;
            }

            if (!m_dbWork.OtevriSeznamDatabazi(cesta, ref chyby))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Vrátí seznam databází vč. jejich názvů.
        /// </summary>
        /// <returns>Seznam názvů databází.</returns>
        public ArrayList VratSeznamDatabazi()
        {
            if (m_typDb == TypDatabaze.eBezSifry || m_dbWork == null)
            {
                return new ArrayList();
            }

            return m_dbWork.VratSeznamDatabazi();
        }

        /// <summary>
        /// Vrátí seznam databází vč. jejich názvů podle určení čísla v databázi.
        /// </summary>
        /// <param name="urceni">Typ čísla v databázi.</param>
        /// <returns>Seznam názvů databází.</returns>
        public ArrayList VratSeznamDatabaziPodleUrceni(UrceniCislaDB urceni)
        {
            if (m_typDb == TypDatabaze.eBezSifry)
            {
                return new ArrayList();
            }

            ArrayList seznam = new ArrayList();
            foreach (string jmenoDb in VratSeznamDatabazi())
            {
                if (VratDatabazi(jmenoDb).UrceniCisla == urceni)
                {
                    seznam.Add(jmenoDb);
                }
            }
            return seznam;
        }

        /// <summary>
        /// Položka databáze s daným názvem.
        /// </summary>
        /// <param name="jmenoDb">Název databáze.</param>
        /// <returns>Databáze s daným názvem.</returns>
        public dbJednaDatabaze VratDatabazi(string jmenoDb)
        {
            // In this mode no list exists, so each call builds a new placeholder that carries only
            // the requested name.
            if (m_typDb == TypDatabaze.eBezSifry)
            {
                return new dbJednaDatabaze(m_typDb) { Nazev = jmenoDb };
            }

            return m_dbWork.VratDatabazi(jmenoDb);
        }

        /// <summary>
        /// Vymaže databázi z evidence, pokud je program nastaven jako podpora databázi.
        /// </summary>
        /// <param name="pachatel">Kdo mění databázi.</param>
        /// <param name="jmenoDb">Název databáze.</param>
        /// <param name="bMazatSouborDB">Má se mazat i příslušný soubor databáze?</param>
        /// <param name="chyby">Evidence chyb.</param>
        /// <returns>False pokud se nepovede vymazat databáze.</returns>
        public bool VymazatDatabazi(string pachatel, string jmenoDb, bool bMazatSouborDB, ref Chyby chyby)
        {
            if (m_typDb == TypDatabaze.eBezSifry)
            {
                return true;
            }

            dbJednaDatabaze db = VratDatabazi(jmenoDb);
            bool jeZamcena = db.JeDbZamcena;
            // Deleting is allowed only when the database is locked and the lock belongs to the
            // caller. An unlocked database and one locked by someone else are both refused.
            if (jeZamcena == false || (jeZamcena == true && pachatel != db.KdoZamkl))
            {
                chyby.ZapisChybu(new ChybaDB(RezimVystupu.eRezim2, "Nelze měnit databázi bez předchozího zamčení přístupu pro ostatní uživatele."
                    , MistoAplikace.eDBUnikatnichCisel, jmenoDb, TypChyby.eChyba));
                return false;
            }

            //Nelze smazat poslední databázi pro modely? - test v rozmezí umožněného počtu databází.
            if (VratSeznamDatabaziPodleUrceni(db.UrceniCisla).Count == 1)
            {
                // The database being deleted is in this list, so a count of one means it is the
                // last of its purpose. At least one model database must always remain. The last
                // drawing database must remain only while the parent view has CAD3Dvc2Dvykresu
                // set.
                if (db.UrceniCisla == UrceniCislaDB.Modely)
                {
                    chyby.ZapisChybu(new ChybaDB(RezimVystupu.eRezim1,
                        string.Format("Databázi '{0}' nelze smazat, protože musí existovat alespoň jedna databáze určena pro modely.", jmenoDb)
                        , MistoAplikace.eDBUnikatnichCisel, jmenoDb, TypChyby.eChyba));
                    return false;
                }

                //Pokud se používají 2D výkresy, pak nelze smazat poslední databázi pro 2D výkresy.
                if (db.UrceniCisla == UrceniCislaDB.Vykresy
                    && m_cadView.CAD3Dvc2Dvykresu)
                {
                    chyby.ZapisChybu(new ChybaDB(RezimVystupu.eRezim1,
                        string.Format("Databázi '{0}' nelze smazat, protože musí existovat alespoň jedna databáze určena pro výkresy, pokud je program nastaven pro projekty s volbou včetně 2D výkresů.", jmenoDb)
                        , MistoAplikace.eDBUnikatnichCisel, jmenoDb, TypChyby.eChyba));
                    return false;
                }                
            }

            // The file is deleted before the list entry, so a failed file deletion leaves the list
            // unchanged. With bMazatSouborDB false, only the list entry goes and the file stays on
            // disk.
            if (bMazatSouborDB == true)
            {
                //Zrušit soubor databáze.
                if (db.VymazatDatabazi(pachatel, ref chyby) == false)
                {                    
                    return false;
                }
            }

            //Zrušit odkaz na databázi ve správě databází.
            if (m_dbWork.VymazatDatabazi(jmenoDb, ref chyby) == false)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Metoda se pokusí otevřít vybranou databázi ze zadané cesty k souboru.
        /// </summary>
        /// <param name="cesta">Cesta k souboru s databází.</param>
        /// <param name="chyby">Evidence chyb.</param>
        /// <returns>Nová databáze s daty načtenými ze souboru zadané cestou.</returns>
        public dbJednaDatabaze ZkusVytvoritNovouDbZeSouboru(string cesta, ref Chyby chyby)
        {
            // The database is opened only to check it and is not added to the list. Null means the
            // file could not be opened.
            dbJednaDatabaze novaDb = new dbJednaDatabaze(m_typDb);
            if (novaDb.OtevriDatabazi(cesta, ref chyby) == false)
            {
                return null;
            }

            return novaDb;
        }

        public TypDatabaze TypDB
        {
            get { return m_typDb; }
        }

        /// <summary>
        /// Metoda se pokusí vyvořit novou databázi a zařadit jí do seznamu databází ze zadané cesty k souboru, nikoliv načítat existující.
        /// </summary>
        /// <param name="cestaKsouboruDb">Cesta k databázovému souboru.</param>
        /// <param name="chyby">Evidence chyb.</param>
        /// <returns>True pokud se podaří correctně založit novou databázi.</returns>
        public bool PridejNovouDatabaziZexistSouboru(string cestaKsouboruDb, ref Chyby chyby)
        {
            // The worker is missing for every type other than eTxt, and then nothing can be
            // recorded.
            if (m_dbWork == null)
            {
                chyby.ZapisChybu(new ChybaDB(RezimVystupu.eRezim2, "Nepodařilo se zařadit novou databázi do seznamu. Neexistující objekt pro práci s databází."
                    , MistoAplikace.eDBUnikatnichCisel, "", TypChyby.eChyba));
                return false;
            }
            return m_dbWork.PridejNovouDatabaziZexistSouboru(cestaKsouboruDb, ref chyby);
        }

        /// <summary>
        /// Vytvoří novou databázi.
        /// </summary>
        public bool VytvorNovouDatabazi(string cesta
            , string nazev
            , int posledniPouziteCislo
            , string typVypoctu
            , UrceniCislaDB urceni
            , int odRozsah
            , int doRozsah
            , ref Chyby chyby)
        {
            // Only the database file is created here. It joins the list only through
            // PridejNovouDatabaziZexistSouboru.
            dbJednaDatabaze novaDb = new dbJednaDatabaze(m_typDb);
            
            return novaDb.VytvorNovouDatabazi(cesta, nazev, posledniPouziteCislo, typVypoctu, urceni, odRozsah, doRozsah, ref  chyby);
        }

        /// <summary>
        /// Vymaže dosavadní priznak dočasnosti čísla.
        /// </summary>
        public void VymazataDocasnaCislaZDatabazi()
        {
            // For eBezSifry the name list is empty, so nothing is cleared. The list is a separate
            // copy of the names, so the loop does not walk the map itself.
            foreach (string jmenoDb in VratSeznamDatabazi())
            {
                dbJednaDatabaze db = VratDatabazi(jmenoDb);
                db.VymazatDocasnaCisla();
            }
        }

        private TypDatabaze m_typDb;
        /// <summary>
        /// Třída pro práci s databázemi.
        /// </summary>
        private IdbWork m_dbWork = null;
                
        /// <summary>
        /// Odkaz na rodičovský objekt pro informace o pracovním prostředí.
        /// </summary>
        private evriVanView m_cadView;
    }
}
