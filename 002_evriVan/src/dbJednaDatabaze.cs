using System;
using System.Collections;

namespace evriVan
{
    /// <summary>
    /// Reprezentuje jednu databázi v sadě databází dbSadaDatabazi.
    /// </summary>
    public class dbJednaDatabaze : Object
    {
        private string m_nazev;                  // Název databáze.
        private TypDatabaze m_typDb;             // Typ databáze.
        private IjednaDbWork m_dbJednaWork;      // Objekt pro práci s databází
        private string m_cesta = "";             // Cesta k databázi.

        /// <summary>
        /// Kept in ascending order of Cislo, since entries are only appended and each one lies
        /// above the previous. VytvoritDalsiDocasneCislo relies on the last entry being the
        /// highest. DocasnaCisla hands out this same list, so changes made through it affect that
        /// order.
        /// </summary>
        private ArrayList m_poleCiselDocasnych = new ArrayList();    //Seznam unikátních čísel (objektů UnikatniCislo), které jsou zatím dočasné a není jisté, že se zapíšou do databáze.

        internal dbJednaDatabaze(TypDatabaze typDb)
        {
            m_typDb = typDb;
            // Only eTxt gets a worker; for eNeznamyTyp and any other type m_dbJednaWork stays
            // null. The properties then fall back to last used -1, an empty calculation type,
            // Nezname, locked with an empty holder name, and the current time.
            if (typDb == TypDatabaze.eNeznamyTyp) return;
            if (typDb == TypDatabaze.eTxt) m_dbJednaWork = new dbJednaWorkTxt();
        }

        // Vrací cestu k databázi.
        public string Cesta { get { return m_cesta; } }


        /// <summary>
        /// Otevře databázi, která je umístěna na zadané cestě.
        /// </summary>
        /// <param name="cesta">Cesta do databáze (nebo k databázi, pokud se jedná o Excel).</param>
        /// <param name="chyby">Výstupní hlášení o chybách..</param>
        /// <returns>True v případě úspěchu.</returns>
        internal bool OtevriDatabazi(string cesta, ref Chyby chyby)
        {
            m_cesta = cesta;
            // For eNeznamyTyp only the path is kept and opening counts as success. Any type other
            // than eTxt and eNeznamyTyp fails, although the path is still stored.
            if (m_typDb == TypDatabaze.eNeznamyTyp) return true;

            if (m_typDb == TypDatabaze.eTxt)
            {
                if (!m_dbJednaWork.OtevriDatabazi(cesta, ref chyby)) return false;
                // The name is taken from the opened store and replaces any earlier value.
                m_nazev = m_dbJednaWork.VratNazev();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Vymaže (resetuje) vybranou databázi. Nastaví posledně použité číslo na nulu. Zachová jméno a rozsahy čísel.
        /// </summary>
        /// <param name="pachatel">Jméno toho, kdo žádá o vymazání databáze.</param>
        /// <param name="chyby">Výstupní hlášení o chybách..</param>
        /// <returns>True v případě úspěchu.</returns>
        internal bool VymazatDatabazi(string pachatel, ref Chyby chyby)
        {
            bool bZamkl = JeDbZamcena;
            // Changes are allowed only when the store is locked and the caller's name equals
            // KdoZamkl exactly, using ordinal, case-sensitive comparison. The same check guards
            // every method that changes the store.
            if (!bZamkl || (bZamkl && pachatel != KdoZamkl))
            {
                ChybaDB chyba = new ChybaDB(RezimVystupu.eRezim2, "Nepodařilo se vymazat databázi. Nelze měnit databázi bez předchozího zamčení přístupu pro ostatní uživatele.", MistoAplikace.eDBUnikatnichCisel, m_nazev, TypChyby.eChyba);
                chyby.ZapisChybu(chyba);
                return false;
            }

            return m_dbJednaWork.VymazatDatabazi(ref chyby);
        }

        // Název databáze.
        public string Nazev { get { return m_nazev; } set { m_nazev = value; } }

        // Poslední obsazené číslo v databázi
        public int PosledniObsazeneCislo { get { if (m_dbJednaWork == null) return -1; return m_dbJednaWork.VratPosledniObsazeneCislo(); } }

        /// <summary>
        /// Typ výpočtu čísla.
        ///Je to typ výpočtu finálního čísla v objektu IDprvku (prefix), ze kterého pochází.
        ///Popisuje, jak se na základě tohoto typu výpočtu vypočte finální číslo ve vztahu k číslu v databázi.
        /// </summary>
        public string TypVypoctuCisla { get { if (m_dbJednaWork == null) return ""; return m_dbJednaWork.VratTypVypoctuCisla(); } }

        /// <summary>
        /// Nastaví typ výpočtu čísla.
        ///Je to typ výpočtu finálního čísla v objektu IDprvku (prefix), ze kterého pochází.
        ///Popisuje, jak se na základě tohoto typu výpočtu vypočte finální číslo ve vztahu k číslu v databázi.
        /// </summary>
        /// <param name="pachatel">Jméno toho, kdo žádá o editaci.</param>
        /// <param name="typVypoctu">Jméno typu výpočtu čísla. Např.: "KBKBK".</param>
        /// <param name="chyby">Výstupní hlášení o chybách.</param>
        /// <returns>True v případě úspěchu.</returns>
        public bool NastavTypVypoctuCisla(string pachatel, string typVypoctu, ref Chyby chyby)
        {
            if (m_dbJednaWork == null)
            {
                ChybaDB chyba = new ChybaDB(RezimVystupu.eRezim2, "Nepodařilo se nastavit typ výpočtu finálního čísla.", MistoAplikace.eDBUnikatnichCisel, m_nazev, TypChyby.eChyba);
                chyby.ZapisChybu(chyba);
                return false;
            }

            bool bZamkl = JeDbZamcena;
            if (!bZamkl || (bZamkl && pachatel != KdoZamkl))
            {
                ChybaDB chyba = new ChybaDB(RezimVystupu.eRezim2, "Nepodařilo se upravit záznam o databázi (typ výpočtu finálního čísla). Nelze měnit databázi bez předchozího zamčení přístupu pro ostatní uživatele.", MistoAplikace.eDBUnikatnichCisel, m_nazev, TypChyby.eChyba);
                chyby.ZapisChybu(chyba);
                return false;
            }

            return m_dbJednaWork.NastavTypVypoctuCisla(typVypoctu, ref chyby);
        }

        // Jedná se o databázi modelů nebo výkresů.
        public UrceniCislaDB UrceniCisla { get { if (m_dbJednaWork == null) return UrceniCislaDB.Nezname; return m_dbJednaWork.VratUrceniCisla(); } }

        // Vrací true, pokud je databáze zamčena nebo pokud neexistuje objekt m_dbJednaWork.
        public bool JeDbZamcena { get { if (m_dbJednaWork == null) return true; return m_dbJednaWork.JeDbZamcena(); } }

        // Textový řetězec s informacemi o uživatelském jménu toho, kdo zamknul databázi. Nepoužívá se v případě, že je databáze nezamčená (odemčená).
        public string KdoZamkl { get { if (m_dbJednaWork == null) return ""; return m_dbJednaWork.VratTohoKdoZamkl(); } }

        // Vrací čas zamknutí.
        public DateTime CasZamceni { get { if (m_dbJednaWork == null) return DateTime.Now; return m_dbJednaWork.VratCasZamceni(); } }

        /// <summary>
        /// Vytvoří novou databázi (v paměti). K úplnému vytvoření databáze pak musí být uložena pomocí UlozDatabazi().
        /// </summary>
        /// <param name="cesta">Cesta, kam má být databáze uložena v budoucnu.</param>
        /// <param name="nazev">Název databáze.</param>
        /// <param name="posledniPouziteCislo">Poslední použité číslo ze vstupních informací (nepoužívá se vždy a pro vše - někdy se počítá).</param>
        /// <param name="typVypoctu">Udává, jaký je typ výpočtu čísla v databázi. Udává vzor určování čísla.</param>
        /// <param name="urceni">Informace k čemu slouží čísla v databázi: k určení modelů, nebo k určení výkresů.</param>
        /// <param name="odRozsah">Číslo dolní meze rozsahu (číslo ze seznamu čísel).</param>
        /// <param name="doRozsah">Číslo horní meze rozsahu (číslo ze seznamu čísel).</param>
        /// <param name="chyby">Výstupní hlášení o chybách.</param>
        /// <returns>True v případě úspěchu.</returns>
        public bool VytvorNovouDatabazi(string cesta, string nazev, int posledniPouziteCislo, string typVypoctu, UrceniCislaDB urceni, int odRozsah, int doRozsah, ref Chyby chyby)
        {
            if (m_dbJednaWork == null) 
            {
                ChybaDB chyba = new ChybaDB(RezimVystupu.eRezim2, "Nepodařilo se vytvořit novou databázi. Neexistující objekt pro práci s databází.", MistoAplikace.eDBUnikatnichCisel, nazev, TypChyby.eChyba);
                chyby.ZapisChybu(chyba);
                return false; 
            }

            return m_dbJednaWork.VytvorNovouDatabazi(cesta, nazev, posledniPouziteCislo, typVypoctu, urceni, odRozsah, doRozsah, ref chyby);
        }

        // Vrací rozsahy z datábaze jako kolekci objektů Dictionary, ve které jsou uloženy dvojice ( KeyValuePair<int,int> ) - spodní rozsah, horní rozsah.
        public System.Collections.Generic.Dictionary<int, int> VratRozsahy()
        {
            if (m_dbJednaWork == null) return null;
            return m_dbJednaWork.VratRozsahy();
        }

        /// <summary>
        /// Vytvoří nový rozsah čísel v databázi a uloží jej do struktury dat v paměti a databáze.
        /// </summary>
        /// <param name="pachatel">Jméno toho, kdo žádá o vytvoření nového rozsahu.</param>
        /// <param name="odRozsah">Číslo dolní meze rozsahu (číslo ze seznamu čísel).</param>
        /// <param name="doRozsah">Číslo horní meze rozsahu (číslo ze seznamu čísel).</param>
        /// <param name="chyby">Výstupní hlášení o chybách.</param>
        /// <returns>True v případě úspěchu.</returns>
        public bool NovyRozsah(string pachatel, int odRozsah, int doRozsah, ref Chyby chyby)
        {
            // Both bounds must be positive and the lower bound must not exceed the upper one. A
            // one-number range such as 7–7 passes.
            if (odRozsah > doRozsah || odRozsah <= 0 || doRozsah <= 0)
            {
                ChybaDB chyba = new ChybaDB(RezimVystupu.eRezim2, "Nepodařilo se uložit data pro rozsah čísel do databáze. Chybně zadaný rozsah čísel.", MistoAplikace.eDBUnikatnichCisel, m_nazev, TypChyby.eChyba);
                chyby.ZapisChybu(chyba);
                return false;
            }

            // Without a worker, a validated range is accepted as a no-op before the lock check.
            // EditRozsah and VymazRozsah behave the same way.
            if (m_dbJednaWork == null) { return true; }

            // Pokud není databáze zamčená, což je požadavek, tak ukonči s chybou.
            bool bZamkl = JeDbZamcena;
            if (!bZamkl || (bZamkl && pachatel != KdoZamkl))
            {
                ChybaDB chyba = new ChybaDB(RezimVystupu.eRezim2, "Nepodařilo se uložit data pro rozsah čísel do databáze. Nelze měnit databázi bez předchozího zamčení přístupu pro ostatní uživatele.", MistoAplikace.eDBUnikatnichCisel, m_nazev, TypChyby.eChyba);
                chyby.ZapisChybu(chyba);
                return false;
            }

            // Pokud nový rozsah koliduje se stávajícím, tak ukonči s chybou.
            int odR, doR;
            IDictionaryEnumerator myEnumerator = VratRozsahy().GetEnumerator();
            while (myEnumerator.MoveNext())
            {
                odR = Global.ToInt(myEnumerator.Key);
                doR = Global.ToInt(myEnumerator.Value);
                // An existing range conflicts when any of its bounds is at or above either new
                // bound. A new range is therefore accepted only if it lies wholly above every
                // stored range without touching it. Example: with 1–100 stored, 101–200 passes,
                // but 50–60 and 100–200 fail. With 201–300 stored, 1–100 also fails, because
                // ranges can only be added upward.
                if (odR >= odRozsah || odR >= doRozsah || doR >= odRozsah || doR >= doRozsah)
                {
                    ChybaDB chyba = new ChybaDB(RezimVystupu.eRezim2, "Nepodařilo se uložit data pro rozsah čísel do databáze. Chybně zadaný rozsah čísel. V tomto rozsahu již čísla v databázi existují.", MistoAplikace.eDBUnikatnichCisel, m_nazev, TypChyby.eChyba);
                    chyby.ZapisChybu(chyba);
                    return false;
                }
            }

            return m_dbJednaWork.NovyRozsah(odRozsah, doRozsah, ref chyby);
        }

        /// <summary>
        /// Změní existující rozsah čísel. Zároveň uloží do struktury dat v paměti a databáze.
        /// </summary>
        /// <param name="pachatel">Jméno toho, kdo žádá o editaci údajů v databázi.</param>
        /// <param name="odRozsahOld">Číslo dolní meze původního rozsahu (číslo ze seznamu čísel).</param>
        /// <param name="doRozsahOld">Číslo horní meze původního rozsahu (číslo ze seznamu čísel).</param>
        /// <param name="odRozsahNovy">Číslo dolní meze nového rozsahu (číslo ze seznamu čísel).</param>
        /// <param name="doRozsahNovy">Číslo horní meze nového rozsahu (číslo ze seznamu čísel).</param>
        /// <param name="chyby">Výstupní hlášení o chybách.</param>
        /// <returns>True v případě úspěchu.</returns>
        public bool EditRozsah(string pachatel, int odRozsahOld, int doRozsahOld, int odRozsahNovy, int doRozsahNovy, ref Chyby chyby)
        {
            // An unchanged range succeeds at once, before bound validation and before the lock
            // check.
            if (odRozsahNovy == odRozsahOld && doRozsahNovy == doRozsahOld) { return true; }

            if (odRozsahNovy > doRozsahNovy || odRozsahNovy <= 0 || doRozsahNovy <= 0)
            {
                ChybaDB chyba = new ChybaDB(RezimVystupu.eRezim1, "Nepodařilo se uložit data pro změnu rozsahu čísel do databáze. Chybně zadaný rozsah čísel.", MistoAplikace.eDBUnikatnichCisel, m_nazev, TypChyby.eChyba);
                chyby.ZapisChybu(chyba);
                return false;
            }

            if (m_dbJednaWork == null) { return true; }

            // Pokud není databáze zamčená, což je požadavek, tak ukonči s chybou.
            bool bZamkl = JeDbZamcena;
            if (!bZamkl || (bZamkl && pachatel != KdoZamkl))
            {
                ChybaDB chyba = new ChybaDB(RezimVystupu.eRezim1, "Nepodařilo se uložit data pro změnu rozsahu čísel do databáze. Nelze měnit databázi bez předchozího zamčení přístupu pro ostatní uživatele.", MistoAplikace.eDBUnikatnichCisel, m_nazev, TypChyby.eChyba);
                chyby.ZapisChybu(chyba);
                return false;
            }

            // Prověř správnost nového rozsahu.
            int odR, doR;
            IDictionaryEnumerator myEnumerator = VratRozsahy().GetEnumerator();
            bool bJinyRozsah = true;
            while (myEnumerator.MoveNext())
            {
                odR = Global.ToInt(myEnumerator.Key);
                doR = Global.ToInt(myEnumerator.Value);

                if (odR == odRozsahOld && doR == doRozsahOld) { bJinyRozsah = false; continue; }

                // Ranges met before the edited one, in enumeration order, must lie wholly below
                // the new bounds. Once the old pair has been passed, every later range must lie
                // wholly above them. This holds only if VratRozsahy lists ranges in ascending
                // order. If the old pair is never found, every range is checked as a lower one.
                if (bJinyRozsah) // Pro jiné rozsahy.
                {
                    if (odR >= odRozsahNovy || odR >= doRozsahNovy || doR >= odRozsahNovy || doR >= doRozsahNovy)
                    {
                        ChybaDB chyba = new ChybaDB(RezimVystupu.eRezim1, "Nepodařilo se uložit data pro změnu rozsahu čísel do databáze. Chybně zadaný rozsah čísel. V tomto rozsahu již čísla v databázi existují.", MistoAplikace.eDBUnikatnichCisel, m_nazev, TypChyby.eChyba);
                        chyby.ZapisChybu(chyba);
                        return false;
                    }
                }
                else // Pro rozsahy za právě editovaným rozsahem.
                {
                    if (odR <= odRozsahNovy || odR <= doRozsahNovy || doR <= odRozsahNovy || doR <= doRozsahNovy)
                    {
                        ChybaDB chyba = new ChybaDB(RezimVystupu.eRezim1, "Nepodařilo se uložit data pro změnu rozsahu čísel do databáze. Chybně zadaný rozsah čísel. V tomto rozsahu již čísla v databázi existují.", MistoAplikace.eDBUnikatnichCisel, m_nazev, TypChyby.eChyba);
                        chyby.ZapisChybu(chyba);
                        return false;
                    }
                }
            }

            // Prověř poslední obsazené číslo vůči původnímu a novému rozsahu.
            int iPosledniObsazeneCislo = this.PosledniObsazeneCislo;
            // The lower bound may move only while the last used number is below the old lower
            // bound, meaning nothing in this range or any later one has been handed out. Example:
            // old 1–100 with last used 0 may become 5–100, but with last used 1 it may not.
            if (iPosledniObsazeneCislo >= odRozsahOld && odRozsahOld != odRozsahNovy)
            {
                ChybaDB chyba = new ChybaDB(RezimVystupu.eRezim1, "Nepodařilo se uložit data pro změnu rozsahu čísel do databáze. Chybně zadaný rozsah čísel. Nelze měnit spodní mez rozsahu, protože již byla obsazena čísly.", MistoAplikace.eDBUnikatnichCisel, m_nazev, TypChyby.eChyba);
                chyby.ZapisChybu(chyba);
                return false;
            }

            // A range filled exactly to its upper bound may be widened but not shortened. Example:
            // old 1–100 with last used 100 may become 1–150, not 1–90.
            if (iPosledniObsazeneCislo == doRozsahOld && doRozsahNovy < doRozsahOld)
            {
                ChybaDB chyba = new ChybaDB(RezimVystupu.eRezim1, "Nepodařilo se uložit data pro změnu rozsahu čísel do databáze. Chybně zadaný rozsah čísel. Nelze snižovat horní mez rozsahu, protože již byla obsazena čísly.", MistoAplikace.eDBUnikatnichCisel, m_nazev, TypChyby.eChyba);
                chyby.ZapisChybu(chyba);
                return false;
            }

            // Once numbering has moved past this range into a later one, the range is fixed.
            // Lower-bound changes were already refused above, so any remaining edit of such a
            // range fails here.
            if (iPosledniObsazeneCislo > doRozsahOld)
            {
                ChybaDB chyba = new ChybaDB(RezimVystupu.eRezim1, "Nepodařilo se uložit data pro změnu rozsahu čísel do databáze. Chybně zadaný rozsah čísel. Nelze měnit horní mez rozsahu, protože již byla obsazena čísly.", MistoAplikace.eDBUnikatnichCisel, m_nazev, TypChyby.eChyba);
                chyby.ZapisChybu(chyba);
                return false;
            }

            // Example: old 1–100 with last used 40 may become 1–50 but not 1–30.
            if (iPosledniObsazeneCislo > doRozsahNovy)
            {
                ChybaDB chyba = new ChybaDB(RezimVystupu.eRezim1, "Nepodařilo se uložit data pro změnu rozsahu čísel do databáze. Chybně zadaný rozsah čísel. Nelze měnit horní mez rozsahu pod poslední obsazené číslo.", MistoAplikace.eDBUnikatnichCisel, m_nazev, TypChyby.eChyba);
                chyby.ZapisChybu(chyba);
                return false;
            }

            return m_dbJednaWork.EditRozsah(odRozsahOld, doRozsahOld, odRozsahNovy, doRozsahNovy, ref chyby);
        }

        /// <summary>
        /// Vymaže rozsah čísel v databázi. Změní data v paměti a uloží do databáze.
        /// </summary>
        /// <param name="pachatel">Jméno toho, kdo žádá o vymazání rozsahu čísel.</param>
        /// <param name="odRozsah">Číslo dolní meze rozsahu (číslo ze seznamu čísel).</param>
        /// <param name="doRozsah">Číslo horní meze rozsahu (číslo ze seznamu čísel).</param>
        /// <param name="chyby">Výstupní hlášení o chybách.</param>
        /// <returns>True v případě úspěchu.</returns>
        public bool VymazRozsah(string pachatel, int odRozsah, int doRozsah, ref Chyby chyby)
        {
            if (m_dbJednaWork == null) { return true; }

            // Pokud není databáze zamčená, což je požadavek, tak ukonči s chybou.
            bool bZamkl = JeDbZamcena;
            if (!bZamkl || (bZamkl && pachatel != KdoZamkl))
            {
                ChybaDB chyba = new ChybaDB(RezimVystupu.eRezim2, "Nepodařilo se vymazat data pro rozsah čísel z databáze. Nelze měnit databázi bez předchozího zamčení přístupu pro ostatní uživatele.", MistoAplikace.eDBUnikatnichCisel, m_nazev, TypChyby.eChyba);
                chyby.ZapisChybu(chyba);
                return false;
            }

            // Pokud je rozsah použit, tak ukonči s chybou.
            if (this.PosledniObsazeneCislo >= odRozsah)
            {
                ChybaDB chyba = new ChybaDB(RezimVystupu.eRezim2, "Nepodařilo se vymazat data pro rozsah čísel z databáze. Rozsah nelze vymazat, protože alespoň část čísel je již použita.", MistoAplikace.eDBUnikatnichCisel, m_nazev, TypChyby.eChyba);
                chyby.ZapisChybu(chyba);
                return false;
            }

            // Pokud zbývá jediný rozsah, tak ukonči s chybou (vždy musí existovat alespoň jeden rozsah).
            if (this.VratRozsahy().Count == 1)
            {
                ChybaDB chyba = new ChybaDB(RezimVystupu.eRezim2, "Nepodařilo se vymazat data pro rozsah čísel z databáze. Rozsah nelze vymazat, protože v každé databázi musí zbýt alespoň jeden.", MistoAplikace.eDBUnikatnichCisel, m_nazev, TypChyby.eChyba);
                chyby.ZapisChybu(chyba);
                return false;
            }

            return m_dbJednaWork.VymazRozsah(odRozsah, doRozsah, ref chyby);
        }

        /// <summary>
        /// Zapíše, dle hodnoty bZamknout, hodnotu - je, či není databáze zamčena. Zároveň nastaví, kdo databázi zamkl. Uloží.
        /// </summary>
        /// <param name="bZamknout">False-odemkni, True-zamkni.</param>
        /// <param name="zamkl">Jméno toho, kdo má zámek nastavit.</param>
        /// <param name="chyby">Výstupní hlášení o chybách.</param>
        /// <returns>True v případě úspěchu.</returns>
        public bool Zamek(bool bZamknout, string zamkl, Chyby chyby)
        {
            // zamkl must not be null, because Trim is called on it. The empty-name check runs
            // before the missing-worker check, so it fails even when there is no worker.
            if (zamkl.Trim() == "") { ChybaDB chyba1 = new ChybaDB(RezimVystupu.eRezim2, string.Format("Uživatel s nevyplněným jménem v nastavení programu nemůže stav zamčení databáze.", zamkl), MistoAplikace.eDBUnikatnichCisel, m_nazev, TypChyby.eChyba); chyby.ZapisChybu(chyba1); return false; };

            // Without a worker the lock request reports success without doing anything.
            if (m_dbJednaWork == null) { return true; }

            // Prověří čas od posledního zamčení.
            TimeSpan dif = DateTime.Now - CasZamceni;
            int iPovolenyInterval = 2;  // Povolený interval (v hodinách) od posledního zamčení. Nelze měnit dle zámku, pokud je interval kratší.
            // Another user may take over a lock only once it is at least two hours old. The holder
            // may change it at any time, and an unlocked store can be locked by anyone. Example: a
            // lock set 1.5 hours ago by someone else is refused, while one set 2.0 hours ago is
            // allowed.
            if (JeDbZamcena && zamkl != KdoZamkl && dif.TotalHours < iPovolenyInterval)
            {
                ChybaDB chyba1 = new ChybaDB(RezimVystupu.eRezim2, string.Format("Nepodařilo se uložit informace pro zamčení/odemčení do databáze. Databáze {1}: Nelze změnit zámek, protože poslední zamčení proběhlo před méně než následujícím počtem hodin: {0}.", iPovolenyInterval, Nazev), MistoAplikace.eDBUnikatnichCisel, m_nazev, TypChyby.eChyba);
                chyby.ZapisChybu(chyba1);
                return false;
            }

            return m_dbJednaWork.Zamek(bZamknout, zamkl, ref chyby);
        }

        /// <summary>
        /// Zapíše jedno číslo na jako nejbližší volné v databázi i do objektu UnikatniCislo. Změní nastavení databáze i ukládá do databáze.
        /// </summary>
        /// <param name="pachatel">Jméno toho, kdo žádá o vytvoření nového rozsahu.</param>
        /// <param name="uc">Unikátní číslo</param>
        /// <param name="seznamTypuVypoctuCiselVdb">Objekt se seznamem typů výpočtu čísla.</param>
        /// <param name="chyby">Výstupní hlášení o chybách.</param>
        /// <returns>True v případě úspěchu.</returns>
        public bool ZapisJednoCisloDoDatabazePodPrvnimVolnymCislem(string pachatel, UnikatniCislo uc, SeznamTypuVypoctuCiselVdb seznamTypuVypoctuCiselVdb, ref Chyby chyby)
        {
            // Pokud není databáze zamčená, což je požadavek, tak ukonči s chybou.
            bool bZamkl = JeDbZamcena;
            if (!bZamkl || (bZamkl && pachatel != KdoZamkl))
            {
                ChybaDB chyba = new ChybaDB(RezimVystupu.eRezim2, "Nelze měnit databázi bez předchozího zamčení přístupu pro ostatní uživatele.", MistoAplikace.eDBUnikatnichCisel, m_nazev, TypChyby.eChyba);
                chyby.ZapisChybu(chyba);
                return false;
            }

            // Určí cislo.
            int iPosledniObsazeneCislo = PosledniObsazeneCislo;
            // The free number is derived from written numbers only, and temporary numbers are not
            // consulted. A result of -2 means no range holds a higher number.
            int iPrvniVolne = VratPrvniNasledujiciCisloZrozsahu(iPosledniObsazeneCislo);
            if (iPrvniVolne < iPosledniObsazeneCislo)
            {
                ChybaDB chyba = new ChybaDB(RezimVystupu.eRezim1, string.Format("Nedostatek volných čísel v databázi '{0}'. Přidejte, prosím, nový rozsah čísel.", m_nazev), MistoAplikace.eDBUnikatnichCisel, m_nazev, TypChyby.eChyba);
                chyby.ZapisChybu(chyba);
                return false;
            }

            // The full number is built from the store's TypVypoctuCisla and the element's
            // TypPrvku. uc is updated before the write, so if the write fails it keeps the new
            // Cislo and CeleCislo while JeZapsaneVdb stays as it was.
            string celeCislo = seznamTypuVypoctuCiselVdb.UrciCeleCislo(iPrvniVolne, TypVypoctuCisla, uc.TypPrvku);
            // Přidá číslo do objektu UnikatniCislo.
            uc.Cislo = iPrvniVolne;
            uc.CeleCislo = celeCislo;

            return ZapisCisloDoDatabaze(pachatel, uc, ref chyby);
        }

        /// <summary>
        /// Zapíše všechna dočasná čísla do databáze. Na konci se vyprázdní seznam dočasných čísel.
        /// </summary>
        /// <param name="pachatel">Jméno toho, kdo žádá o zapsání.</param>
        /// <param name="chyby">Výstupní hlášení o chybách.</param>
        /// <returns>True v případě úspěchu.</returns>
        public bool ZapisDocasnaCislaDoDatabaze(string pachatel, Chyby chyby)
        {
            // Pokud není databáze zamčená, což je požadavek, tak ukonči s chybou.
            bool bZamkl = JeDbZamcena;
            if (!bZamkl || (bZamkl && pachatel != KdoZamkl))
            {
                ChybaDB chyba = new ChybaDB(RezimVystupu.eRezim2, "Nelze měnit databázi bez předchozího zamčení přístupu pro ostatní uživatele.", MistoAplikace.eDBUnikatnichCisel, m_nazev, TypChyby.eChyba);
                chyby.ZapisChybu(chyba);
                return false;
            }

            UnikatniCislo uc;
            int iCount = m_poleCiselDocasnych.Count;
            // Entries are written in list order. Each write must exceed the last used number, and
            // the ascending list ensures this. On the first failure the loop stops: entries
            // already written stay written and flagged JeZapsaneVdb, and the list is not cleared.
            for (int i = 0; i < iCount; i++)
            {
                uc = (UnikatniCislo)m_poleCiselDocasnych[i];
                if (!ZapisCisloDoDatabaze(pachatel, uc, ref chyby)) { return false; }
            }

            // Vyprázdnění dočasných čísel.
            m_poleCiselDocasnych.Clear();

            return true;
        }

        /// <summary>
        /// Zapíše jedno číslo na jako nejbližší volné v databázi (za poslední obsazené). Změní nastavení databáze i ukládá do databáze.
        /// </summary>
        /// <param name="pachatel">Jméno toho, kdo žádá o vytvoření nového rozsahu.</param>
        /// <param name="cislo">Odpovídající objekt UnikatniCislo, které se má ukládat do databáze.</param>
        /// <param name="chyby">Výstupní hlášení o chybách.</param>
        /// <returns>True v případě úspěchu.</returns>
        private bool ZapisCisloDoDatabaze(string pachatel, UnikatniCislo cislo, ref Chyby chyby)
        {
            // Pokud není objekt pro práci s databází přítomen ukonči.
            if (m_dbJednaWork == null)
            {
                ChybaDB chyba = new ChybaDB(RezimVystupu.eRezim2, string.Format("{0}: Databáze není přístupná.", m_nazev), MistoAplikace.eDBUnikatnichCisel, m_nazev, TypChyby.eChyba);
                chyby.ZapisChybu(chyba);
                return false;
            }

            // Pokud poslední použité číslo v databázi je větší nebo rovno číslu prvku, pak ukonči s chybou.
            if (cislo.Cislo <= this.PosledniObsazeneCislo)
            {
                ChybaDB chyba = new ChybaDB(RezimVystupu.eRezim2, string.Format("{0}: Nelze zapsat do již použitého čísla v databázi.", m_nazev), MistoAplikace.eDBUnikatnichCisel, m_nazev, TypChyby.eChyba);
                chyby.ZapisChybu(chyba);
                return false;
            }

            // Kept so the counter can be set back if the record write fails.
            int iPosledniCislo = this.PosledniObsazeneCislo;

            // The last used number is advanced before the record is written. If the record write
            // fails, the counter is set back to the previous value. The result of that rollback is
            // not checked, and the rollback also passes the lock check.
            if (!NastavPosledniPouziteCislo(pachatel, cislo.Cislo, ref chyby)) { return false; }

            bool bUspech = m_dbJednaWork.ZapisCisloDoDatabaze(cislo, ref chyby);
            if (!bUspech)
            {
                NastavPosledniPouziteCislo(pachatel, iPosledniCislo, ref chyby);
                return false;
            }

            // The flag is set only after both the counter update and the record write have
            // succeeded.
            cislo.JeZapsaneVdb = true;

            return true;
        }

        /// <summary>
        /// Nastaví poslední použité číslo v paměti i databázi. Uloží.
        /// </summary>
        /// <param name="pachatel">Jméno toho, kdo žádá o editaci.</param>
        /// <param name="iCislo">poslední použité číslo</param>
        /// <param name="chyby">Výstupní hlášení o chybách.</param>
        /// <returns>True v případě úspěchu.</returns>
        private bool NastavPosledniPouziteCislo(string pachatel, Int32 iCislo, ref Chyby chyby)
        {
            // Pokud není objekt pro práci s databází přítomen ukonči.
            if (m_dbJednaWork == null)
            {
                ChybaDB chyba = new ChybaDB(RezimVystupu.eRezim2, string.Format("{0}: Nepodařilo se nastavit poslední použité číslo.", m_nazev), MistoAplikace.eDBUnikatnichCisel, m_nazev, TypChyby.eChyba);
                chyby.ZapisChybu(chyba);
                return false;
            }

            // Pokud není databáze zamčená, což je požadavek, tak ukonči s chybou.
            bool bZamkl = JeDbZamcena;
            // The lock is checked here as well, so the rollback in ZapisCisloDoDatabaze also needs
            // the caller to hold the lock.
            if (!bZamkl || (bZamkl && pachatel != KdoZamkl))
            {
                ChybaDB chyba = new ChybaDB(RezimVystupu.eRezim2, string.Format("{0}: Nelze měnit databázi bez předchozího zamčení přístupu pro ostatní uživatele.", m_nazev), MistoAplikace.eDBUnikatnichCisel, m_nazev, TypChyby.eChyba);
                chyby.ZapisChybu(chyba);
                return false;
            }

            return m_dbJednaWork.NastavPosledniPouziteCislo(iCislo, ref chyby);
        }

        /// <summary>
        /// Kolekce objektů UnikatniCislo, které jsou zapsané v databázi
        /// </summary>
        public ArrayList PoleCiselZapsanychVdatabazi
        {
            get 
            {
                if (m_dbJednaWork == null) { return new ArrayList(); }
                return m_dbJednaWork.VratPoleCiselZapsanychVdatabazi();                
            }
        }

        /// <summary>
        /// Kolekce všech objektů UnikatniCislo, které dočasné i zapsané v databázi
        /// </summary>
        public ArrayList PoleVsechCisel
        {
            get 
            {
                // Written numbers come first, followed by temporaries in creation order. With no
                // worker, only the temporaries are returned.
                ArrayList PoleCisel = PoleCiselZapsanychVdatabazi;
                int iStop = m_poleCiselDocasnych.Count;
                for (int i = 0; i < iStop; i++)
                {
                    PoleCisel.Add(m_poleCiselDocasnych[i]);
                }
                return PoleCisel;
            }
        }

        /// <summary>
        /// Vymaže obsah proměnné Array m_poleCiselDocasnych.
        /// </summary>
        public void VymazatDocasnaCisla()
        {
            m_poleCiselDocasnych.Clear();
        }

        /// <summary>
        /// Vytvoří další dočasné nejbližší volné číslo (za poslední obsazené). Změní nastavení databáze.
        /// </summary>
        /// <param name="typUzlu">Typ uzlu, ze kterého pochází vkládané číslo.</param>
        /// <param name="mapaVlastnichVlastnosti">Hashtable vlastnich vlastností daného prvku. 
        /// Prvotní generování mapy je prováděno v konstruktoru každého prvku pro každý typ zvlášť (například Hashtable Vlastni_vlastnosti_mapa_jedinecna_soucast).</param>
        /// <param name="mapaVlastnichSouboru">Hashtable vlastnich souboru daného prvku. 
        /// Prvotní generování mapy je prováděno v konstruktoru každého prvku pro každý typ zvlášť (například Hashtable Soubory_mapa_jedinecna_soucast).</param>
        /// <param name="poleVnorenychDiluScislem">Kolekce cisel vnorenych dilu.</param>
        /// <param name="poleVnorenychDiluBezCisla">Kolekce jmen vnorenych dilu bez cisla.</param>
        /// <param name="seznamTypuVypoctuCiselVdb">Objekt se seznamem typů výpočtu čísla.</param>
        /// <param name="chyby">Výstupní hlášení o chybách.</param>
        /// <returns>Objekt ji UnikatniCislo nebo null v případě chyby.</returns>
        public UnikatniCislo VytvoritDalsiDocasneCislo(TypUzlu typUzlu, Hashtable mapaVlastnichVlastnosti, Hashtable mapaVlastnichSouboru, ArrayList poleVnorenychDiluScislem, ArrayList poleVnorenychDiluBezCisla, SeznamTypuVypoctuCiselVdb seznamTypuVypoctuCiselVdb, ref Chyby chyby)
        {
            // Temporary numbers count as occupied. The next one follows the last entry in
            // m_poleCiselDocasnych, which is the highest because entries are only appended in
            // ascending order.
            int iPosledniObsazeneCislo = PosledniObsazeneCislo;

            // Pokud existuje poslední dočasné číslo, tak iPosledniObsazeneCislo nastav na něj.
            if (m_poleCiselDocasnych.Count > 0)
            {
                iPosledniObsazeneCislo = ((UnikatniCislo)m_poleCiselDocasnych[m_poleCiselDocasnych.Count - 1]).Cislo;
            }

            int iPrvniVolne = VratPrvniNasledujiciCisloZrozsahu(iPosledniObsazeneCislo);
            // A result of -2 (no range holds a higher number), or any value not above the base,
            // means the ranges are exhausted and no temporary is created.
            if (iPrvniVolne <= iPosledniObsazeneCislo)
            {
                ChybaDB chyba = new ChybaDB(RezimVystupu.eRezim1, string.Format("Nedostatek volných čísel v databázi '{0}'. Přidejte, prosím, nový rozsah čísel.", m_nazev), MistoAplikace.eDBUnikatnichCisel, m_nazev, TypChyby.eChyba);
                chyby.ZapisChybu(chyba);
                return null;
            }

            string celeCislo = seznamTypuVypoctuCiselVdb.UrciCeleCislo(iPrvniVolne, TypVypoctuCisla, typUzlu);
            UnikatniCislo uc = new UnikatniCislo(false, typUzlu, iPrvniVolne, celeCislo, mapaVlastnichVlastnosti, mapaVlastnichSouboru, poleVnorenychDiluScislem, poleVnorenychDiluBezCisla);
            // Nothing is written to the store and no lock is required here. The number stays
            // temporary until ZapisDocasnaCislaDoDatabaze writes it.
            m_poleCiselDocasnych.Add(uc);

            return uc;
        }

        /// <summary>
        /// Vytvoří další dočasné nejbližší volné číslo (za poslední obsazené). Změní nastavení databáze. Pokud již existuje, nevytvoří a vrací odkaz na existující.
        /// </summary>
        /// <param name="typUzlu">Typ uzlu, ze kterého je vkládané číslo.</param>
        /// <param name="bPouzeVDocasnychHledat">true-prohledej jen dočasná čísla, false-prohledej dočasné a zapsaná v databázi čísla.</param>
        /// <param name="mapaVlastnichVlastnosti">Hashtable vlastnich vlastností daného prvku. 
        /// Prvotní generování mapy je prováděno v konstruktoru každého prvku pro každý typ zvlášť (například Hashtable Vlastni_vlastnosti_mapa_jedinecna_soucast).</param>
        /// <param name="mapaVlastnichSouboru">Hashtable vlastnich souboru daného prvku. 
        /// Prvotní generování mapy je prováděno v konstruktoru každého prvku pro každý typ zvlášť (například Hashtable Soubory_mapa_jedinecna_soucast).</param>
        /// <param name="poleVnorenychDiluScislem">Kolekce cisel vnorenych dilu.</param>
        /// <param name="poleVnorenychDiluBezCisla">Kolekce jmen vnorenych dilu bez cisla.</param>
        /// <param name="seznamTypuVypoctuCiselVdb">Objekt se seznamem typů výpočtu čísla.</param>
        /// <param name="chyby">Výstupní hlášení o chybách.</param>
        /// <returns>Objekt ji UnikatniCislo nebo null v případě chyby.</returns>
        public UnikatniCislo NajitNeboVytvoritDalsiDocasneCislo(TypUzlu typUzlu, bool bPouzeVDocasnychHledat, Hashtable mapaVlastnichVlastnosti, Hashtable mapaVlastnichSouboru, ArrayList poleVnorenychDiluScislem, ArrayList poleVnorenychDiluBezCisla, SeznamTypuVypoctuCiselVdb seznamTypuVypoctuCiselVdb, ref Chyby chyby)
        {
            ArrayList PoleCiselzDb = PoleCiselZapsanychVdatabazi;
            UnikatniCislo uc;

            // Written numbers are searched before temporaries, and the first match is returned. An
            // existing written number therefore wins over a temporary one with the same
            // parameters.
            if (!bPouzeVDocasnychHledat) // Pokud se ma hledat vse (vcetne zapsanych v DB), tak prohledej zapsane.
            {
                int iPocet = PoleCiselzDb.Count;
                for (int i = 0; i < iPocet; i++)
                {
                    uc = (UnikatniCislo)PoleCiselzDb[i];
                    if (uc.MaCisloShodneParametry(typUzlu, mapaVlastnichVlastnosti, mapaVlastnichSouboru, poleVnorenychDiluScislem, poleVnorenychDiluBezCisla)) return uc;
                }
            }

            // Zbývá prohledat dočasné (případně všechny, pokud zapsané nebyly shodné).

            int iPocet2 = m_poleCiselDocasnych.Count;
            // If nothing matches, a new temporary is created. The result can be null when the
            // ranges are exhausted.
            for (int i = 0; i < iPocet2; i++)
            {
                uc = (UnikatniCislo)m_poleCiselDocasnych[i];
                if (uc.MaCisloShodneParametry(typUzlu, mapaVlastnichVlastnosti, mapaVlastnichSouboru, poleVnorenychDiluScislem, poleVnorenychDiluBezCisla)) return uc;
            }

            // Pokud nebylo nalezeno ani jedno, tak se vytvoří nové třeba v dočasných.
            return this.VytvoritDalsiDocasneCislo(typUzlu, mapaVlastnichVlastnosti, mapaVlastnichSouboru, poleVnorenychDiluScislem, poleVnorenychDiluBezCisla, seznamTypuVypoctuCiselVdb, ref chyby);
        }


        // Z rozsahů vrátí nejbližší vyšší číslo vůči zadanému. Pokud není nejbližší vyšší číslo nalezeno, tak se vrací -2. Z toho plyne, že není povolen rozsah z nekonečna do číslo.
        private int VratPrvniNasledujiciCisloZrozsahu(int cislo)
        {
            // Ranges are read in enumeration order and the first hit wins, so the result is
            // correct only for ascending, non-overlapping ranges. Example with 1–100 and 201–300:
            // 0 gives 1, 50 gives 51, 100 gives 201, and 300 gives -2.
            int iVysledek = -2;
            System.Collections.Generic.Dictionary<int, int> rozsahy = VratRozsahy();
            if (rozsahy == null) return iVysledek;
            IDictionaryEnumerator myEnumerator = rozsahy.GetEnumerator();
            while (myEnumerator.MoveNext())
            {
                int odCislo = (int)myEnumerator.Key;
                // The upper bound is inclusive. A value equal to Value does not step inside its
                // own range, so 100 in 1–100 moves on to the start of the next range.
                if ((int)myEnumerator.Value > cislo && cislo >= odCislo)
                {
                    iVysledek = cislo + 1;
                    break;
                }
                else if (odCislo > cislo)
                {
                    iVysledek = odCislo;
                    break;
                }
            }

            return iVysledek;
        }
        
        /// <summary>
        /// Vrací nejbližší volné (ještě nepoužité) celé číslo.
        /// </summary>
        /// <param name="seznamTypuVypoctuCiselVdb">Objekt se seznamem typů výpočtu čísla.</param>
        /// <param name="typUzlu">Typ uzlu, ze kterého je vkládané číslo.</param>
        /// <returns>Textový řetězec celého čísla nebo 'PLNÁ DB', pokud nelze určit volné číslo.</returns>
        public string VratNasledujiciVolneCislo(SeznamTypuVypoctuCiselVdb seznamTypuVypoctuCiselVdb, TypUzlu typUzlu)
        {
            int iPosledniObsazeneCislo = PosledniObsazeneCislo;
            int iPrvniVolne = VratPrvniNasledujiciCisloZrozsahu(iPosledniObsazeneCislo);
            // This is a preview only: nothing is reserved and temporaries are ignored. Repeated
            // calls return the same number until a number is written.
            if (iPrvniVolne < iPosledniObsazeneCislo) { return "PLNÁ DB"; }
            string celeCislo = seznamTypuVypoctuCiselVdb.UrciCeleCislo(iPrvniVolne, TypVypoctuCisla, typUzlu);
            return celeCislo;
        }

        /// <summary>
        /// Převede UrceniCislaDB na řetězec.
        /// </summary>
        /// <param name="urceni">Pro jaké čislo je určena databáze.</param>
        /// <returns>Výsledný řetězec.</returns>
        public static string UrceniDB(UrceniCislaDB urceni)
        {
            if (urceni == UrceniCislaDB.Vykresy) { return "výkresy"; }
            if (urceni == UrceniCislaDB.Modely) { return "modely"; }
            return "neznámé";
        }

        /// <summary>
        /// Pole dočasných čísel.
        /// </summary>
        public ArrayList DocasnaCisla { get { return m_poleCiselDocasnych; } }
    }
}
