/*
 * Keeps a database of unique numbers in a Unicode text file in which every line is passed through
 * Sifrovani on its own and holds tab-separated fields grouped into bracketed sections.
 * OtevriDatabazi has to run first: it stores the path and fills the in-memory header fields, the
 * range map and the map of written numbers together with their files and nested parts. Each change
 * method then rereads the whole file, replaces or inserts the affected lines, and writes the whole
 * file back. Only after a successful write does it update the matching in-memory field. Failures
 * are reported as ChybaDB entries added to the caller's Chyby together with a false return.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.IO;

namespace evriVan
{
    /// <summary>
    /// One instance works on one file, whose path OtevriDatabazi stores in m_cesta.
    /// VytvorNovouDatabazi writes a file at the path it is given but does not store that path or
    /// load anything, so a new database still has to be opened before the other methods can use it.
    /// </summary>
    class dbJednaWorkTxt : IjednaDbWork
    {
        // struktura souboru (kazdy radek zasifrovan, polozky oddeleny tabulatorem)
        // [DB]
        // NAZEV
        // ID
        // POSLEDNI_CISLO
        // TYP_VYPOCTU
        // URCENI
        // ZAMCENO (0/1)
        // ZAMKL
        // CAS_ZAMCENI
        // [KONEC_DB]
        // 
        // [ROZSAHY]
        // Od    Do
        // [KONEC_ROZSAHY]
        // 
        // [CISLA]
        // cislo   celeCislo   S/D   klic   hodnota ...
        // [KONEC_CISLA]
        // 
        // [SOUBORY]
        // cislo   nazevSouboru   klic   hodnota ...
        // [KONEC_SOUBORY]
        // 
        // [VNORENESCISLEM]
        // cislo   klic   hodnota ...
        // [KONEC_VNORENESCISLEM]
        // 
        // [VNORENEBEZCISLA]
        // cislo   klic   hodnota ...
        // [KONEC_VNORENEBEZCISLA]

        #region klice

        const string m_uklInfoOdb = "[DB]";
        /// <summary>
        /// Section markers are compared with whole decrypted lines by exact equality everywhere
        /// except JeDbZamcena, which uses StartsWith. A marker line with extra spaces or other
        /// characters is therefore treated as a data line.
        /// </summary>
        const string m_uklInfoOdbKonec = "[KONEC_DB]";

        /// <summary>
        /// A ranges section holds one "Od&lt;TAB&gt;Do" row per range; the map stores these rows
        /// keyed by the Od value.
        /// </summary>
        const string m_uklRozsahy = "[ROZSAHY]";
        const string m_uklRozsahyKonec = "[KONEC_ROZSAHY]";

        /// <summary>
        /// A numbers section row is "cislo&lt;TAB&gt;celeCislo&lt;TAB&gt;S or D", followed by
        /// key/value pairs.
        /// </summary>
        const string m_uklCisla = "[CISLA]";
        const string m_uklCislaKonec = "[KONEC_CISLA]";

        /// <summary>
        /// A files section row is "cislo&lt;TAB&gt;file name", followed by key/value pairs. The row
        /// is attached to an already loaded number.
        /// </summary>
        const string m_uklSoubory = "[SOUBORY]";
        const string m_uklSouboryKonec = "[KONEC_SOUBORY]";

        /// <summary>
        /// The two nested sections share one row layout, "cislo", followed by key/value pairs. Each
        /// row is loaded into one Hashtable.
        /// </summary>
        const string m_uklVnoreneScislem = "[VNORENESCISLEM]";
        const string m_uklVnoreneScislemKonec = "[KONEC_VNORENESCISLEM]";

        const string m_uklVnoreneBezCisla = "[VNORENEBEZCISLA]";
        const string m_uklVnoreneBezCislaKonec = "[KONEC_VNORENEBEZCISLA]";
        #endregion

        /// <summary>
        /// Path of the opened file. OtevriDatabazi sets it even when the file does not exist, and
        /// every read-modify-write method reads and overwrites this path.
        /// </summary>
        string m_cesta;

        /// <summary>
        /// Taken from the NAZEV header row and passed as the database name in error reports.
        /// </summary>
        internal string m_jmenoDb;

        // mapa rozsahu
        // key: odRozsahu (int), value: doRozsahu (int)
        private Dictionary<int, int> m_rozsahy = new Dictionary<int, int>();

        // mapa cisel ze souboru 
        // KEY: cislo (int), VALUE: unikatni cislo
        private Hashtable m_mapaCiselZapsanych = new Hashtable();

        /// <summary>
        /// Loaded from POSLEDNI_CISLO and changed afterwards only by a successful
        /// NastavPosledniPouziteCislo.
        /// </summary>
        private int m_posledniObsazeneCislo;
        internal string m_typVypoctu;
        internal UrceniCislaDB m_urceniCislaDB;
        /// <summary>
        /// Set at load, by JeDbZamcena, which rereads the file, and by a successful Zamek.
        /// </summary>
        internal bool m_bZamceno;
        internal string m_zamkl;
        internal DateTime m_casZamceni;

        
        
        #region IDataDB

        /// <summary>
        /// Reads and decrypts every line before parsing, so a read error returns false before any
        /// field changes. The loaded rows are added to the existing maps rather than replacing
        /// them. Opening a second time on the same instance therefore meets keys that are already
        /// present, and Add throws ArgumentException; the parse loop is outside the try, so that
        /// exception leaves the method.
        /// </summary>
        public bool OtevriDatabazi(string cesta, ref Chyby chyby)
        {
            // The path is stored before the existence check, so after a false return m_cesta still
            // names the missing file.
            m_cesta = cesta;
            if (!File.Exists(cesta))
            {
                // soubor neexistuje
                ChybaDB ch = new ChybaDB(RezimVystupu.eRezim1, string.Format("Nepodařilo se otevřít databázi. Soubor '{0}' pro databázi nebyl nalezen.", cesta), MistoAplikace.eDBUnikatnichCisel, "", TypChyby.eChyba);
                chyby.ZapisChybu(ch);
                return false;
            }

            // nacteni celeho souboru 
            ArrayList arrRadkyDb = new ArrayList();
            // UTF-16 little-endian. Every reader and writer in this class uses the same encoding,
            // which is required for the files it writes to read back correctly.
            Encoding encodingCteni = System.Text.Encoding.Unicode;
            try
            {
                using (StreamReader sr = new StreamReader(cesta, encodingCteni))
                {
                    String line;

                    while ((line = sr.ReadLine()) != null)
                    {
                        // Lines are decrypted one by one, so the list holds plain text that is
                        // compared directly with the section markers below.
                        arrRadkyDb.Add(Sifrovani.RozsifrujRetezec(line));
                    }
                }
            }
            catch (Exception e)
            {
                ChybaDB ch = new ChybaDB(RezimVystupu.eRezim1, "Nepodařilo se načíst databázi ze souboru '" + cesta + "'. " + e.Message, MistoAplikace.eDBUnikatnichCisel, "", TypChyby.eChyba);
                chyby.ZapisChybu(ch);
                return false;
            }

            // priznaky s kterymi se pracuje tady
            bool bInfoOdb = false;
            // At most one of these flags is true at a time. A start marker sets its own flag and
            // clears the others, and an end marker clears them all. Lines outside any section,
            // such as the blank lines written between sections, match no branch and are skipped.
            bool bRozsahy = false;
            bool bCislaDB = false;
            bool bSouboryDB = false;
            bool bVnoreneScislem = false;
            bool bVnoreneBezCisla = false;

            // Stays empty when the header has no ID row, in which case the compatibility check at
            // the end is skipped.
            string idDatabaze = "";
            for (int i = 0; i < arrRadkyDb.Count; i++)
            {
                String dataRadek = (String)arrRadkyDb[i];
                // Each marker line ends its iteration with continue, so the marker text itself is
                // never parsed as data.
                if (dataRadek == m_uklInfoOdb)
                {
                    bInfoOdb = true;
                    bRozsahy = false;
                    bCislaDB = false;
                    bSouboryDB = false;
                    bVnoreneScislem = false;
                    bVnoreneBezCisla = false;
                    continue;
                }
                if (dataRadek == m_uklInfoOdbKonec)
                {
                    bInfoOdb = false;
                    bRozsahy = false;
                    bCislaDB = false;
                    bSouboryDB = false;
                    bVnoreneScislem = false;
                    bVnoreneBezCisla = false;
                    continue;
                }
                if (dataRadek == m_uklRozsahy)
                {
                    bInfoOdb = false;
                    bRozsahy = true;
                    bCislaDB = false;
                    bSouboryDB = false;
                    bVnoreneScislem = false;
                    bVnoreneBezCisla = false;
                    continue;
                }
                if (dataRadek == m_uklRozsahyKonec)
                {
                    bInfoOdb = false;
                    bRozsahy = false;
                    bCislaDB = false;
                    bSouboryDB = false;
                    bVnoreneScislem = false;
                    bVnoreneBezCisla = false;
                    continue;
                }
                if (dataRadek == m_uklCisla)
                {
                    bInfoOdb = false;
                    bRozsahy = false;
                    bCislaDB = true;
                    bSouboryDB = false;
                    bVnoreneScislem = false;
                    bVnoreneBezCisla = false;
                    continue;
                }
                if (dataRadek == m_uklCislaKonec)
                {
                    bInfoOdb = false;
                    bRozsahy = false;
                    bCislaDB = false;
                    bSouboryDB = false;
                    bVnoreneScislem = false;
                    bVnoreneBezCisla = false;
                    continue;
                }
                if (dataRadek == m_uklSoubory)
                {
                    bInfoOdb = false;
                    bRozsahy = false;
                    bCislaDB = false;
                    bSouboryDB = true;
                    bVnoreneScislem = false;
                    bVnoreneBezCisla = false;
                    continue;
                }
                if (dataRadek == m_uklSouboryKonec)
                {
                    bInfoOdb = false;
                    bRozsahy = false;
                    bCislaDB = false;
                    bSouboryDB = false;
                    bVnoreneScislem = false;
                    bVnoreneBezCisla = false;
                    continue;
                }
                if (dataRadek == m_uklVnoreneScislem)
                {
                    bInfoOdb = false;
                    bRozsahy = false;
                    bCislaDB = false;
                    bSouboryDB = false;
                    bVnoreneScislem = true;
                    bVnoreneBezCisla = false;
                    continue;
                }
                if (dataRadek == m_uklVnoreneScislemKonec)
                {
                    bInfoOdb = false;
                    bRozsahy = false;
                    bCislaDB = false;
                    bSouboryDB = false;
                    bVnoreneScislem = false;
                    bVnoreneBezCisla = false;
                    continue;
                }
                if (dataRadek == m_uklVnoreneBezCisla)
                {
                    bInfoOdb = false;
                    bRozsahy = false;
                    bCislaDB = false;
                    bSouboryDB = false;
                    bVnoreneScislem = false;
                    bVnoreneBezCisla = true;
                    continue;
                }
                if (dataRadek == m_uklVnoreneBezCislaKonec)
                {
                    bInfoOdb = false;
                    bRozsahy = false;
                    bCislaDB = false;
                    bSouboryDB = false;
                    bVnoreneScislem = false;
                    bVnoreneBezCisla = false;
                    continue;
                }


                // zapis do sekci
                if (bInfoOdb)
                {
                    // StringSplitOptions.None keeps empty fields, so "ZAMKL<TAB>" gives ["ZAMKL",
                    // ""] and m_zamkl becomes an empty string. A header line with no tab has no
                    // index 1 and throws IndexOutOfRangeException here, outside the try.
                    string[] arrNastaveni = dataRadek.Split(new string[] { "\t" }, StringSplitOptions.None);
                    if (arrNastaveni[0] == "NAZEV")
                        m_jmenoDb = arrNastaveni[1];
                    // Header keys not named in this chain are ignored. When a key appears twice,
                    // the later row wins.
                    if (arrNastaveni[0] == "ID") // verze programu/databaze
                        idDatabaze = arrNastaveni[1];
                    else if (arrNastaveni[0] == "POSLEDNI_CISLO")
                        m_posledniObsazeneCislo = Global.ToInt(arrNastaveni[1]);
                    else if (arrNastaveni[0] == "TYP_VYPOCTU")
                        m_typVypoctu = arrNastaveni[1];
                    else if (arrNastaveni[0] == "URCENI")
                        m_urceniCislaDB = PrevedUrceni(arrNastaveni[1]);
                    else if (arrNastaveni[0] == "ZAMCENO")
                    {
                        // Only the exact text "0" means unlocked; "1", an empty value or anything
                        // else counts as locked. JeDbZamcena reads the value the same way.
                        if (arrNastaveni[1] == "0")
                            m_bZamceno = false;
                        else
                            m_bZamceno = true;

                    }
                    else if (arrNastaveni[0] == "ZAMKL")
                        m_zamkl = arrNastaveni[1];
                    else if (arrNastaveni[0] == "CAS_ZAMCENI")
                        m_casZamceni = Global.VytvorDatumZinternihoFormatuShodinami(arrNastaveni[1]);
                }
                else if (bRozsahy)
                {
                    // For example, the row "100<TAB>199" gives m_rozsahy[100] = 199. A second row
                    // with the same Od throws ArgumentException from Dictionary.Add.
                    string[] arrRadekRozsahu = dataRadek.Split(new string[] { "\t" }, StringSplitOptions.None);
                    int odRozsah = Global.ToInt(arrRadekRozsahu[0]);
                    int doRozsah = Global.ToInt(arrRadekRozsahu[1]);
                    m_rozsahy.Add(odRozsah, doRozsah);
                }
                else if (bCislaDB)
                {
                    // Field 0 is the number, field 1 the full number, field 2 the type, and pairs
                    // start at index 3.
                    string[] arrRadekUC = dataRadek.Split(new string[] { "\t" }, StringSplitOptions.None);
                    
                    TypUzlu typUzlu = TypUzlu.eSestava;
                    // Only the exact letter "D" gives eDil; "S" or any other value leaves
                    // eSestava.
                    if (arrRadekUC[2] == "D")
                        typUzlu = TypUzlu.eDil;

                    int cislo = Global.ToInt(arrRadekUC[0]);
                    Hashtable mapaVlastností = new Hashtable();
                    // The loop reads the pairs (3,4), (5,6) and so on. For example,
                    // "12<TAB>A-12<TAB>D<TAB>mat<TAB>ocel" gives the properties {mat: ocel}. A
                    // trailing key with no value is dropped, because j would pass the last index,
                    // and a repeated key throws from Hashtable.Add.
                    if (arrRadekUC.Length >= 5)
                    {
                        for (int j = 4; j < arrRadekUC.Length; j += 2)
                        {
                            mapaVlastností.Add(arrRadekUC[j - 1], arrRadekUC[j]);
                        }
                    }
                    // Starts with empty file and nested collections. The sections below fill them,
                    // but only when their rows come after this one in the file.
                    UnikatniCislo uc = new UnikatniCislo(true, typUzlu, cislo, arrRadekUC[1], mapaVlastností, new Hashtable(), new ArrayList(), new ArrayList());
                    // Keyed by field 0, the number. A duplicate number in the file throws
                    // ArgumentException.
                    m_mapaCiselZapsanych.Add(cislo, uc);
                }
                else if (bSouboryDB)
                {
                    // Pairs start at index 2. Rows whose number was not loaded from the numbers
                    // section are silently skipped.
                    string[] arrRadekSouboru = dataRadek.Split(new string[] { "\t" }, StringSplitOptions.None);
                    int cislo = Global.ToInt(arrRadekSouboru[0]);
                    if (m_mapaCiselZapsanych.Contains(cislo))
                    {
                        UnikatniCislo cisloZDatabaze = (UnikatniCislo)m_mapaCiselZapsanych[cislo];
                        string nazev = arrRadekSouboru[1];
                        ArrayList arrDatSouboruVlastnich = null;
                        // Several rows with the same file name for one number share a single list,
                        // so their pairs accumulate.
                        if (cisloZDatabaze.m_mapaVlastnichSouboru.Contains(nazev))
                        {
                            arrDatSouboruVlastnich = (ArrayList)cisloZDatabaze.m_mapaVlastnichSouboru[nazev];
                        }
                        else
                        {
                            arrDatSouboruVlastnich = new ArrayList();
                            cisloZDatabaze.m_mapaVlastnichSouboru.Add(nazev, arrDatSouboruVlastnich);
                        }
                        // Each pair becomes its own one-entry Hashtable in the list. For example,
                        // "12<TAB>dil.prt<TAB>a<TAB>1<TAB>b<TAB>2" appends {a:1} and then {b:2}. A
                        // row with only a number and a name leaves the list empty but still
                        // registers the name.
                        if (arrRadekSouboru.Length >= 4)
                        {
                            for (int j = 3; j < arrRadekSouboru.Length; j += 2)
                            {
                                Hashtable dat = new Hashtable();
                                dat.Add(arrRadekSouboru[j - 1], arrRadekSouboru[j]);
                                arrDatSouboruVlastnich.Add(dat);
                            }
                        }
                    }
                }
                else if (bVnoreneScislem)
                {
                    // Pairs start at index 1, and the whole row becomes one Hashtable. For
                    // example, "12<TAB>a<TAB>1<TAB>b<TAB>2" gives {a:1, b:2}. A row with only the
                    // number adds an empty Hashtable.
                    string[] arrRadekVnorene = dataRadek.Split(new string[] { "\t" }, StringSplitOptions.None);
                    int cislo = Global.ToInt(arrRadekVnorene[0]);
                    if (m_mapaCiselZapsanych.Contains(cislo))
                    {
                        UnikatniCislo cisloZDatabaze = (UnikatniCislo)m_mapaCiselZapsanych[cislo];
                        Hashtable dat = new Hashtable();
                        if (arrRadekVnorene.Length >= 3)
                        {
                            for (int j = 2; j < arrRadekVnorene.Length; j += 2)
                            {
                                dat.Add(arrRadekVnorene[j - 1], arrRadekVnorene[j]);
                            }
                        }
                        cisloZDatabaze.m_poleVnorenychDiluScislem.Add(dat);
                    }
                }
                else if (bVnoreneBezCisla)
                {
                    // Same layout and parsing as the section above, but the result goes to the
                    // list of nested parts without a number.
                    string[] arrRadekVnorene = dataRadek.Split(new string[] { "\t" }, StringSplitOptions.None);
                    int cislo = Global.ToInt(arrRadekVnorene[0]);
                    if (m_mapaCiselZapsanych.Contains(cislo))
                    {
                        UnikatniCislo cisloZDatabaze = (UnikatniCislo)m_mapaCiselZapsanych[cislo];
                        Hashtable dat = new Hashtable();
                        if (arrRadekVnorene.Length >= 3)
                        {
                            for (int j = 2; j < arrRadekVnorene.Length; j += 2)
                            {
                                dat.Add(arrRadekVnorene[j - 1], arrRadekVnorene[j]);
                            }
                        }
                        cisloZDatabaze.m_poleVnorenychDiluBezCisla.Add(dat);
                    }
                }
            }
            // The ID is compared with evriVanView.IDFirmaUkladani without regard to case. A
            // mismatch is accepted when IDFirmaUkladani equals the fixed literal below. The ranges
            // and numbers loaded so far are not cleared when this check returns false.
            if (idDatabaze != "")
            {
                if (idDatabaze.ToLower() != evriVanView.IDFirmaUkladani.ToLower() && evriVanView.IDFirmaUkladani != "SYLAVIO")
                {
                    ChybaDB ch = new ChybaDB(RezimVystupu.eRezim1, "Databáze ze souboru '" + cesta + "' není kompatibilní s touto verzí programu. ", MistoAplikace.eDBUnikatnichCisel, "", TypChyby.eChyba);
                    chyby.ZapisChybu(ch);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Compares with the enum member names that VytvorNovouDatabazi writes through
        /// urceni.ToString(). The comparison is case-sensitive, so any other text, including a name
        /// in different case, gives Nezname.
        /// </summary>
        private UrceniCislaDB PrevedUrceni(string strUrceni)
        {
            UrceniCislaDB urc = UrceniCislaDB.Nezname;
            if (strUrceni == UrceniCislaDB.Modely.ToString())
                urc = UrceniCislaDB.Modely;
            else if (strUrceni == UrceniCislaDB.Vykresy.ToString())
                urc = UrceniCislaDB.Vykresy;
            
            return urc;
        }

        /// <summary>
        /// Refuses to delete when the in-memory map holds any number, which reflects what was
        /// loaded or written through this instance rather than the file's current content. After a
        /// successful delete, the in-memory fields keep their values.
        /// </summary>
        public bool VymazatDatabazi(ref Chyby chyby)
        {
            // kontrola jestli nejsou v databazi zapsana cisla
            if (m_mapaCiselZapsanych.Count != 0)
            {
                ChybaDB ch = new ChybaDB(RezimVystupu.eRezim2, string.Format("Nepodařilo se vymazat databázi. Soubor '{0}' obsahuje unikátní čísla. Nemůže být vymazán.", m_cesta), MistoAplikace.eDBUnikatnichCisel, m_jmenoDb, TypChyby.eChyba);
                chyby.ZapisChybu(ch);
                return false;
            }
            // smazani souboru
            try
            {
                // File.Delete does not throw when the file is already gone, so a missing file
                // still counts as success.
                File.Delete(m_cesta);
            }
            catch (Exception e)
            {
                ChybaDB ch = new ChybaDB(RezimVystupu.eRezim2, "Nepodařilo se vymazat databázi. " + e.Message, MistoAplikace.eDBUnikatnichCisel, m_jmenoDb, TypChyby.eChyba);
                chyby.ZapisChybu(ch);
                return false;
            }
            return true;
        }

        /// <summary>
        /// These getters return values cached at open or after the last successful update; they
        /// never reread the file.
        /// </summary>
        public int VratPosledniObsazeneCislo()
        {
            return m_posledniObsazeneCislo;
        }
        public string VratTypVypoctuCisla()
        {
            return m_typVypoctu;
        }
        public UrceniCislaDB VratUrceniCisla()
        {
            return m_urceniCislaDB;
        }

        /// <summary>
        /// Rereads the file so that a lock written by another instance or process since opening is
        /// seen, and stores the result in m_bZamceno. If no ZAMCENO row lies inside the header, the
        /// cached value is returned. Any exception is treated as locked and is not reported to
        /// Chyby.
        /// </summary>
        public bool JeDbZamcena()
        {
            // nacteni bool hodnoty ZAMCENO
            try
            {
                Encoding encodingCteni = System.Text.Encoding.Unicode;
                using (StreamReader sr = new StreamReader(m_cesta, encodingCteni))
                {
                    String line;
                    string text;
                    bool bDbInfo = false;
                    // The tab in the prefix means only the ZAMCENO key itself matches, not another
                    // key that merely begins with the same letters.
                    const string zamceno = "ZAMCENO\t";

                    while ((line = sr.ReadLine()) != null)
                    {
                        text = Sifrovani.RozsifrujRetezec(line);
                        if (text.StartsWith(m_uklInfoOdb))
                        {
                            bDbInfo = true;
                            
                        }
                        if (text.StartsWith(m_uklInfoOdbKonec))
                        {
                            bDbInfo = false;
                        }
                        // The start marker line itself is inside the block when tested, but it
                        // cannot start with the key prefix, so only real header rows are checked.
                        if (bDbInfo)
                        {
                            if (text.StartsWith(zamceno))
                            {
                                string[] arrZamc = text.Split(new string[] { "\t" }, StringSplitOptions.None);
                                // Same reading as at load: "0" unlocks and anything else locks.
                                // The break stops at the first ZAMCENO row in the header.
                                if (arrZamc[1] == "0")
                                {
                                    m_bZamceno = false;
                                    break;
                                }
                                else
                                {
                                    m_bZamceno = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                
                // A file that cannot be read is reported as locked, so a caller that checks this
                // value before writing stays away from the file.
                return true;
            }
            return m_bZamceno;
        }

        public string VratTohoKdoZamkl()
        {
            return m_zamkl;
        }

        public DateTime VratCasZamceni()
        {
            return m_casZamceni;
        }

        /// <summary>
        /// Null until OtevriDatabazi has read a NAZEV row.
        /// </summary>
        public string VratNazev()
        {
            return m_jmenoDb;
        }

        /// <summary>
        /// Uses the read-modify-write pattern that the later change methods repeat: read every
        /// decrypted line into arrDatabaze, substituting the target, and abort with an error if the
        /// target was never seen. Then encrypt every line again, join the lines with CRLF and
        /// overwrite the file. The in-memory value changes only at the end.
        /// </summary>
        public bool NastavTypVypoctuCisla(string typVypoctu, ref Chyby chyby)
        {
            bool bNalezenyOddil = false;
            ArrayList arrDatabaze = new ArrayList();
            // prvni se odrika nacteni souboru
            Encoding encodingStr = System.Text.Encoding.Unicode;
            try
            {
                using (StreamReader sr = new StreamReader(m_cesta, encodingStr))
                {
                    String line;
                    string text;
                    bool bDbInfo = false;
                    const string Typ = "TYP_VYPOCTU\t";

                    while ((line = sr.ReadLine()) != null)
                    {
                        text = Sifrovani.RozsifrujRetezec(line);
                        if (text == m_uklInfoOdb)
                        {
                            bDbInfo = true;
                        }
                        if (text == m_uklInfoOdbKonec)
                        {
                            bDbInfo = false;
                        }
                        if (bDbInfo)
                        {
                            // Every TYP_VYPOCTU row inside the header is replaced; identical text
                            // outside the header is copied unchanged.
                            if (text.StartsWith(Typ))
                            {
                                bNalezenyOddil = true;
                                text = Typ + typVypoctu;
                            }
                        }
                        arrDatabaze.Add(text);
                    }
                }
            }
            catch (Exception e)
            {
                ChybaDB ch = new ChybaDB(RezimVystupu.eRezim2, "Nepodařilo se upravit záznam o databázi (typ výpočtu finálního čísla). Nepodařilo se načíst databázi ze souboru '" + m_cesta + "'. " + e.Message, MistoAplikace.eDBUnikatnichCisel, m_jmenoDb, TypChyby.eChyba);
                chyby.ZapisChybu(ch);
                return false;
            }

            // Nothing is written when the key is missing, so the file stays as it was.
            if (!bNalezenyOddil)
            {
                ChybaDB ch = new ChybaDB(RezimVystupu.eRezim2, "Nepodařilo se upravit záznam o typu výpočtu finálního čísla. V souboru databáze zřejmě není klíč TYP_VYPOCTU.", MistoAplikace.eDBUnikatnichCisel, m_jmenoDb, TypChyby.eChyba);
                chyby.ZapisChybu(ch);
                return false;
            }

            // nyni ulozeni souboru
            StringBuilder sb = new StringBuilder();
            // CRLF follows every line, including the last. ReadLine returns null after that final
            // break, so no extra empty line appears on the next read.
            const string separ = "\r\n";

            for (int i = 0; i < arrDatabaze.Count; i++)
            {
                string radek = Sifrovani.ZasifrujRetezec(arrDatabaze[i].ToString());
                sb.Append(radek);
                sb.Append(separ);
            }
            try
            {
                // The second argument false overwrites the file instead of appending to it.
                using (StreamWriter sw = new StreamWriter(m_cesta, false, encodingStr))
                {
                    sw.Write(sb.ToString());
                    sw.Close();
                }
            }
            catch (Exception e)
            {
                ChybaDB ch = new ChybaDB(RezimVystupu.eRezim2, "Nepodařilo se upravit záznam o databázi (typ výpočtu finálního čísla). " + e.Message, MistoAplikace.eDBUnikatnichCisel, m_jmenoDb, TypChyby.eChyba);
                chyby.ZapisChybu(ch);
                return false;
            }
            // Reached only after the write succeeded, so any earlier failure leaves the cached
            // value unchanged.
            m_typVypoctu = typVypoctu;
            return true;
        }

        /// <summary>
        /// Both bounds must be positive and od must not exceed do. For example, (1,1) and (100,199)
        /// pass, while (0,10) and (50,10) are rejected. An existing file is never overwritten. The
        /// new header is unlocked, has an empty ZAMKL and the current time as CAS_ZAMCENI, and
        /// contains the one range row. All four data sections are written empty.
        /// </summary>
        public bool VytvorNovouDatabazi(string cesta, string nazev, int posledniPouziteCislo, string typVypoctu, UrceniCislaDB urceni, int odRozsah, int doRozsah, ref Chyby chyby)
        {
            if (odRozsah > doRozsah || odRozsah <= 0 || doRozsah <= 0) 
            {
                ChybaDB ch = new ChybaDB(RezimVystupu.eRezim2, "Nepodařilo se vytvořit novou databázi. Chybně zadaný rozsah čísel.", MistoAplikace.eDBUnikatnichCisel, nazev, TypChyby.eChyba);
                chyby.ZapisChybu(ch);
                return false;
            }

            if (File.Exists(cesta))
            {
                ChybaDB ch = new ChybaDB(RezimVystupu.eRezim2, "Nepodařilo se vytvořit novou databázi. Databáze nebyla vytvořena, protože následující soubor již existuje: " + cesta, MistoAplikace.eDBUnikatnichCisel, nazev, TypChyby.eChyba);
                chyby.ZapisChybu(ch);
                return false;
            }

            // priprava obsahu pro ulozeni do souboru
            StringBuilder sb = new StringBuilder();

            VlozRadekRouboru(m_uklInfoOdb, ref sb);
            VlozRadekRouboru(String.Format("{0}\t{1}", "NAZEV", nazev), ref sb);
            // Writes the current IDFirmaUkladani, so OtevriDatabazi running with the same setting
            // passes its compatibility check.
            VlozRadekRouboru(String.Format("{0}\t{1}", "ID", evriVanView.IDFirmaUkladani), ref sb);
            VlozRadekRouboru(String.Format("{0}\t{1}", "POSLEDNI_CISLO", posledniPouziteCislo), ref sb);
            VlozRadekRouboru(String.Format("{0}\t{1}", "TYP_VYPOCTU", typVypoctu), ref sb);
            VlozRadekRouboru(String.Format("{0}\t{1}", "URCENI", urceni.ToString()), ref sb);
            VlozRadekRouboru(String.Format("{0}\t{1}", "ZAMCENO", "0"), ref sb);
            VlozRadekRouboru(String.Format("{0}\t{1}", "ZAMKL", ""), ref sb);
            VlozRadekRouboru(String.Format("{0}\t{1}", "CAS_ZAMCENI", Global.PrevedDatumNaInterniFormatShodinami(System.DateTime.Now)), ref sb);
            VlozRadekRouboru(m_uklInfoOdbKonec, ref sb);
            // An encrypted empty line separates the sections; at load it falls outside every
            // section and is ignored.
            VlozRadekRouboru("", ref sb);

            // The range is written only here, not added to m_rozsahy, because this method does not
            // load the file into the instance.
            VlozRadekRouboru(m_uklRozsahy, ref sb);
            VlozRadekRouboru(String.Format("{0}\t{1}", odRozsah.ToString(), doRozsah.ToString()), ref sb);
            VlozRadekRouboru(m_uklRozsahyKonec, ref sb);
            VlozRadekRouboru("", ref sb);

            // Empty sections are still written with both markers, because the change methods
            // insert their rows just before the end markers and fail without them.
            VlozRadekRouboru(m_uklCisla, ref sb);
            VlozRadekRouboru(m_uklCislaKonec, ref sb);
            VlozRadekRouboru("", ref sb);

            VlozRadekRouboru(m_uklSoubory, ref sb);
            VlozRadekRouboru(m_uklSouboryKonec, ref sb);
            VlozRadekRouboru("", ref sb);

            VlozRadekRouboru(m_uklVnoreneScislem, ref sb);
            VlozRadekRouboru(m_uklVnoreneScislemKonec, ref sb);
            VlozRadekRouboru("", ref sb);

            VlozRadekRouboru(m_uklVnoreneBezCisla, ref sb);
            // The last section has no blank line after it; its end marker is followed only by the
            // CRLF that VlozRadekRouboru appends.
            VlozRadekRouboru(m_uklVnoreneBezCislaKonec, ref sb);
            // ulozeni do souboru
            Encoding encodingStr = System.Text.Encoding.Unicode;
            try
            {
                using (StreamWriter sw = new StreamWriter(cesta, false, encodingStr))
                {
                    sw.Write(sb.ToString());
                    sw.Close();
                }
            }
            catch (Exception e)
            {
                ChybaDB ch = new ChybaDB(RezimVystupu.eRezim2, "Nepodařilo se vytvořit novou databázi. " + e.Message, MistoAplikace.eDBUnikatnichCisel, nazev, TypChyby.eChyba);
                chyby.ZapisChybu(ch);
                return false;
            }

            // ulozeni probehlo spravne, db byla vytvorena
            return true;
        }

        // obalovaci metoda pro VytvorNovouDatabazi
        private void VlozRadekRouboru(String radek, ref StringBuilder sb)
        {
            // Encrypts one line and appends CRLF, the same line format the rewrite loops in the
            // other methods produce.
            const string separ = "\r\n";
            string radekSif = Sifrovani.ZasifrujRetezec(radek);
            sb.Append(radekSif);
            sb.Append(separ);
        }
        

        /// <summary>
        /// Returns the field itself, so changes the caller makes to it affect this instance. After
        /// EditRozsah replaces m_rozsahy, a reference obtained earlier no longer tracks it.
        /// </summary>
        public Dictionary<int, int> VratRozsahy()
        {
            return m_rozsahy;
        }

        /// <summary>
        /// Appends the new row after the existing rows, just before the end marker of the ranges
        /// section. No check is made for overlap with other ranges or for od not exceeding do. If
        /// odRozsah is already a key, the file is still written and the Add after it throws
        /// ArgumentException.
        /// </summary>
        public bool NovyRozsah(int odRozsah, int doRozsah, ref Chyby chyby)
        {
            bool bNalezenyOddil = false;
            ArrayList arrDatabaze = new ArrayList();
            // prvni se odrika nacteni souboru
            Encoding encodingStr = System.Text.Encoding.Unicode;
            try
            {
                using (StreamReader sr = new StreamReader(m_cesta, encodingStr))
                {
                    String line;
                    string text;
                    bool bRozsahy = false;

                    while ((line = sr.ReadLine()) != null)
                    {
                        text = Sifrovani.RozsifrujRetezec(line);
                        if (text == m_uklRozsahy)
                        {
                            bRozsahy = true;
                        }
                        // The end marker counts only after a start marker has been seen, so a
                        // stray end marker cannot receive the new row.
                        if (bRozsahy && text == m_uklRozsahyKonec)
                        {
                            bRozsahy = false;
                            bNalezenyOddil = true;
                            // Added before the marker line, which the next statement appends, so
                            // the row stays inside the section.
                            arrDatabaze.Add(string.Format("{0}\t{1}", odRozsah, doRozsah));
                        }
                        arrDatabaze.Add(text);
                    }
                }
            }
            catch (Exception e)
            {
                ChybaDB ch = new ChybaDB(RezimVystupu.eRezim2, "Nepodařilo se uložit data pro rozsah čísel do databáze. Nepodařilo se načíst databázi ze souboru '" + m_cesta + "'. " + e.Message, MistoAplikace.eDBUnikatnichCisel, m_jmenoDb, TypChyby.eChyba);
                chyby.ZapisChybu(ch);
                return false;
            }

            // When no ranges section exists, nothing is written and m_rozsahy is unchanged.
            if (!bNalezenyOddil)
            {
                ChybaDB ch = new ChybaDB(RezimVystupu.eRezim2, "Nepodařilo se uložit data pro rozsah čísel do databáze. V souboru databáze zřejmě není oddíl [ROZSAHY].", MistoAplikace.eDBUnikatnichCisel, m_jmenoDb, TypChyby.eChyba);
                chyby.ZapisChybu(ch);
                return false;
            }

            // nyni ulozeni souboru
            StringBuilder sb = new StringBuilder();
            const string separ = "\r\n";

            for (int i = 0; i < arrDatabaze.Count; i++)
            {
                string radek = Sifrovani.ZasifrujRetezec(arrDatabaze[i].ToString());
                sb.Append(radek);
                sb.Append(separ);
            }
            try
            {
                using (StreamWriter sw = new StreamWriter(m_cesta, false, encodingStr))
                {
                    sw.Write(sb.ToString());
                    sw.Close();
                }
            }
            catch (Exception e)
            {
                ChybaDB ch = new ChybaDB(RezimVystupu.eRezim2, "Nepodařilo se uložit data pro rozsah čísel do databáze. " + e.Message, MistoAplikace.eDBUnikatnichCisel, m_jmenoDb, TypChyby.eChyba);
                chyby.ZapisChybu(ch);
                return false;
            }

            // ulozeni probehlo spravne, do db byl pridan dany rozsah
            m_rozsahy.Add(odRozsah, doRozsah);
            return true;
        }

        /// <summary>
        /// In the file, every row inside the ranges section whose text equals
        /// "odOld&lt;TAB&gt;doOld" is replaced. In memory, the entry is found by its Od key alone
        /// and doRozsahOld is not compared. For example, editing (100,199) to (100,249) turns the
        /// row "100&lt;TAB&gt;199" into "100&lt;TAB&gt;249" and sets m_rozsahy[100] to 249.
        /// </summary>
        public bool EditRozsah(int odRozsahOld, int doRozsahOld, int odRozsahNovy, int doRozsahNovy, ref Chyby chyby)
        {
            bool bNalezenyOddil = false;
            ArrayList arrDatabaze = new ArrayList();
            // prvni se odrika nacteni souboru
            string staryRozsah = String.Format("{0}\t{1}", odRozsahOld, doRozsahOld);
            // The match is on exact text, so a row written with extra spaces or leading zeros,
            // such as "0100<TAB>199", is not found and the method fails.
            Encoding encodingStr = System.Text.Encoding.Unicode;
            try
            {
                using (StreamReader sr = new StreamReader(m_cesta, encodingStr))
                {
                    String line;
                    string text;
                    bool bRozsahy = false;

                    while ((line = sr.ReadLine()) != null)
                    {
                        text = Sifrovani.RozsifrujRetezec(line);
                        if (text == m_uklRozsahy)
                        {
                            bRozsahy = true;
                        }
                        // Clearing the flag on the end marker keeps identical rows in other
                        // sections from being replaced.
                        if (text == m_uklRozsahyKonec)
                        {
                            bRozsahy = false;
                        }
                        if (bRozsahy && text == staryRozsah)
                        {
                            bNalezenyOddil = true;
                            arrDatabaze.Add(String.Format("{0}\t{1}", odRozsahNovy, doRozsahNovy));
                            // continue skips adding the old row, so the new row takes its place at
                            // the same position.
                            continue;
                        }
                        arrDatabaze.Add(text);
                    }
                }
            }
            catch (Exception e)
            {
                ChybaDB ch = new ChybaDB(RezimVystupu.eRezim1, "Nepodařilo se uložit data pro změnu rozsahu čísel do databáze. Nepodařilo se načíst databázi ze souboru '" + m_cesta + "'. " + e.Message, MistoAplikace.eDBUnikatnichCisel, m_jmenoDb, TypChyby.eChyba);
                chyby.ZapisChybu(ch);
                return false;
            }

            if (!bNalezenyOddil)
            {
                ChybaDB ch = new ChybaDB(RezimVystupu.eRezim1, "Nepodařilo se uložit data pro změnu rozsahu čísel do databáze. V souboru databáze zřejmě není v oddílu [ROZSAHY] následující záznam: " + staryRozsah, MistoAplikace.eDBUnikatnichCisel, m_jmenoDb, TypChyby.eChyba);
                chyby.ZapisChybu(ch);
                return false;
            }

            // nyni ulozeni souboru
            StringBuilder sb = new StringBuilder();
            const string separ = "\r\n";

            for (int i = 0; i < arrDatabaze.Count; i++)
            {
                string radek = Sifrovani.ZasifrujRetezec(arrDatabaze[i].ToString());
                sb.Append(radek);
                sb.Append(separ);
            }
            try
            {
                using (StreamWriter sw = new StreamWriter(m_cesta, false, encodingStr))
                {
                    sw.Write(sb.ToString());
                    sw.Close();
                }
            }
            catch (Exception e)
            {
                ChybaDB ch = new ChybaDB(RezimVystupu.eRezim1, "Nepodařilo se uložit data pro změnu rozsahu čísel do databáze. " + e.Message, MistoAplikace.eDBUnikatnichCisel, m_jmenoDb, TypChyby.eChyba);
                chyby.ZapisChybu(ch);
                return false;
            }

            // ulozeni probehlo spravne, v db byl zmenen dany rozsah
            IDictionaryEnumerator myEnumerator = m_rozsahy.GetEnumerator();
            Dictionary<int, int> rozsahyEdit = new Dictionary<int, int>();
            while (myEnumerator.MoveNext())
            {
                // Rebuilding the dictionary keeps the remaining entries in their order. If the new
                // Od equals another existing key, the Add throws ArgumentException after the file
                // was already written.
                if (odRozsahOld == (int)myEnumerator.Key)
                {
                    rozsahyEdit.Add(odRozsahNovy, doRozsahNovy);
                }
                else
                {
                    rozsahyEdit.Add((int)myEnumerator.Key, (int)myEnumerator.Value);
                }
            }
            // This assignment replaces the dictionary object, not its content, which is why
            // references returned earlier by VratRozsahy keep the old entries.
            m_rozsahy = rozsahyEdit;
            return true;
        }

        /// <summary>
        /// Drops every row inside the ranges section whose text equals "od&lt;TAB&gt;do". In
        /// memory, the entry is removed by its Od key alone, and Remove does nothing when that key
        /// is absent.
        /// </summary>
        public bool VymazRozsah(int odRozsah, int doRozsah, ref Chyby chyby)
        {
            bool bNalezenyOddil = false;
            ArrayList arrDatabaze = new ArrayList();
            // prvni se odrika nacteni souboru
            string staryRozsah = String.Format("{0}\t{1}", odRozsah, doRozsah);
            Encoding encodingStr = System.Text.Encoding.Unicode;
            try
            {
                using (StreamReader sr = new StreamReader(m_cesta, encodingStr))
                {
                    String line;
                    string text;
                    bool bRozsahy = false;

                    while ((line = sr.ReadLine()) != null)
                    {
                        text = Sifrovani.RozsifrujRetezec(line);
                        if (text == m_uklRozsahy)
                        {
                            bRozsahy = true;
                        }
                        if (text == m_uklRozsahyKonec)
                        {
                            bRozsahy = false;
                        }
                        if (bRozsahy && text == staryRozsah)
                        {
                            bNalezenyOddil = true;
                            // Skipping the row is the whole removal; every other line is copied
                            // unchanged.
                            continue;
                        }
                        arrDatabaze.Add(text);
                    }
                }
            }
            catch (Exception e)
            {
                ChybaDB ch = new ChybaDB(RezimVystupu.eRezim2, "Nepodařilo se vymazat data pro rozsah čísel z databáze. Nepodařilo se načíst databázi ze souboru '" + m_cesta + "'. " + e.Message, MistoAplikace.eDBUnikatnichCisel, m_jmenoDb, TypChyby.eChyba);
                chyby.ZapisChybu(ch);
                return false;
            }

            if (!bNalezenyOddil)
            {
                ChybaDB ch = new ChybaDB(RezimVystupu.eRezim2, "Nepodařilo se vymazat data pro rozsah čísel z databáze. V souboru databáze zřejmě není v oddílu [ROZSAHY] následující záznam: " + staryRozsah, MistoAplikace.eDBUnikatnichCisel, m_jmenoDb, TypChyby.eChyba);
                chyby.ZapisChybu(ch);
                return false;
            }

            // nyni ulozeni souboru
            StringBuilder sb = new StringBuilder();
            const string separ = "\r\n";

            for (int i = 0; i < arrDatabaze.Count; i++)
            {
                string radek = Sifrovani.ZasifrujRetezec(arrDatabaze[i].ToString());
                sb.Append(radek);
                sb.Append(separ);
            }
            try
            {
                using (StreamWriter sw = new StreamWriter(m_cesta, false, encodingStr))
                {
                    sw.Write(sb.ToString());
                    sw.Close();
                }
            }
            catch (Exception e)
            {
                ChybaDB ch = new ChybaDB(RezimVystupu.eRezim2, "Nepodařilo se vymazat data pro rozsah čísel z databáze. " + e.Message, MistoAplikace.eDBUnikatnichCisel, m_jmenoDb, TypChyby.eChyba);
                chyby.ZapisChybu(ch);
                return false;
            }

            // smazani na zaklade uspesneho zapisu do souboru databaze
            m_rozsahy.Remove(odRozsah);
            return true;
        }

        /// <summary>
        /// Writes the ZAMCENO, ZAMKL and CAS_ZAMCENI rows for both locking and unlocking, so
        /// unlocking also records the name and the current time. It does not consult the lock state
        /// already in the file; JeDbZamcena serves that purpose. Unlike the other change methods, a
        /// missing key is not an error.
        /// </summary>
        public bool Zamek(bool bZamknout, string zamkl, ref Chyby chyby)
        {
            // One timestamp is taken, so the file and m_casZamceni get the same value.
            DateTime casZamceni = System.DateTime.Now;

            bool bRadekZAMCENONalezen = false;
            bool bRadekZAMKLNalezen = false;
            bool bRadekCAS_ZAMCENINalezen = false;
            ArrayList arrDatabaze = new ArrayList();
            // prvni se odrika nacteni souboru
            Encoding encodingStr = System.Text.Encoding.Unicode;
            try
            {
                using (StreamReader sr = new StreamReader(m_cesta, encodingStr))
                {
                    String line;
                    string text;
                    bool bDb = false;
                    // The prefixes include the tab, so only rows with exactly these keys are
                    // replaced.
                    const string strZAMCENO = "ZAMCENO\t";
                    const string strZAMKL = "ZAMKL\t";
                    const string strCAS_ZAMCENI = "CAS_ZAMCENI\t";
                    

                    while ((line = sr.ReadLine()) != null)
                    {
                        text = Sifrovani.RozsifrujRetezec(line);
                        if (text == m_uklInfoOdb)
                        {
                            bDb = true;
                        }
                        // Keys that did not appear in the header are inserted before the end
                        // marker, which is added afterwards, so they stay inside the section.
                        // Without a header end marker nothing is inserted, yet the file is still
                        // rewritten and the in-memory fields still change.
                        if (text == m_uklInfoOdbKonec)
                        {
                            if (!bRadekZAMCENONalezen)
                            {
                                arrDatabaze.Add(strZAMCENO + (bZamknout ? "1" : "0"));
                            }
                            if (!bRadekZAMKLNalezen)
                            {
                                arrDatabaze.Add(strZAMKL + zamkl);
                            }
                            if (!bRadekCAS_ZAMCENINalezen)
                            {
                                arrDatabaze.Add(strCAS_ZAMCENI + Global.PrevedDatumNaInterniFormatShodinami(casZamceni));
                            }
                            bDb = false;
                        }
                        // Each key row found inside the header is replaced with the new value;
                        // rows outside the header are copied unchanged.
                        if (bDb)
                        {
                            if (text.StartsWith(strZAMCENO))
                            {
                                bRadekZAMCENONalezen = true;
                                text = strZAMCENO + (bZamknout ? "1" : "0"); // uprava na novou hodnotu    
                            }
                            if (text.StartsWith(strZAMKL))
                            {
                                bRadekZAMKLNalezen = true;
                                text = strZAMKL + zamkl; // uprava na novou hodnotu
                            }
                            if (text.StartsWith(strCAS_ZAMCENI))
                            {
                                bRadekCAS_ZAMCENINalezen = true;
                                text = strCAS_ZAMCENI + Global.PrevedDatumNaInterniFormatShodinami(casZamceni); // uprava na novou hodnotu
                            }
                        }
                        arrDatabaze.Add(text);
                    }
                }
            }
            catch (Exception e)
            {
                ChybaDB ch = new ChybaDB(RezimVystupu.eRezim2, "Nepodařilo se uložit informace pro zamčení/odemčení do databáze. Nepodařilo se načíst databázi ze souboru '" + m_cesta + "'. " + e.Message, MistoAplikace.eDBUnikatnichCisel, m_jmenoDb, TypChyby.eChyba);
                chyby.ZapisChybu(ch);
                return false;
            }

            

            // nyni ulozeni souboru
            StringBuilder sb = new StringBuilder();
            const string separ = "\r\n";

            for (int i = 0; i < arrDatabaze.Count; i++)
            {
                string radek = Sifrovani.ZasifrujRetezec(arrDatabaze[i].ToString());
                sb.Append(radek);
                sb.Append(separ);
            }
            try
            {
                using (StreamWriter sw = new StreamWriter(m_cesta, false, encodingStr))
                {
                    sw.Write(sb.ToString());
                    sw.Close();
                }
            }
            catch (Exception e)
            {
                ChybaDB ch = new ChybaDB(RezimVystupu.eRezim2, "Nepodařilo se uložit informace pro zamčení/odemčení do databáze. " + e.Message, MistoAplikace.eDBUnikatnichCisel, m_jmenoDb, TypChyby.eChyba);
                chyby.ZapisChybu(ch);
                return false;
            }

            // ulozeni probehlo spravne, doslo k aktualizaci hodnot
            m_bZamceno = bZamknout;
            // Reached only after a successful write, so the cached lock fields match what the file
            // now holds.
            m_zamkl = zamkl;
            m_casZamceni = casZamceni;
            return true;
        }

        /// <summary>
        /// Replaces every POSLEDNI_CISLO row in the header. The value is not checked against the
        /// stored ranges; the caller decides which number is next.
        /// </summary>
        public bool NastavPosledniPouziteCislo(int iCislo, ref Chyby chyby)
        {
            bool bNalezenyOddil = false;
            ArrayList arrDatabaze = new ArrayList();
            // prvni se odrika nacteni souboru
            Encoding encodingStr = System.Text.Encoding.Unicode;
            try
            {
                using (StreamReader sr = new StreamReader(m_cesta, encodingStr))
                {
                    String line;
                    string text;
                    bool bDbInfo = false;
                    const string strPouziteCislo = "POSLEDNI_CISLO\t";

                    while ((line = sr.ReadLine()) != null)
                    {
                        text = Sifrovani.RozsifrujRetezec(line);
                        if (text == m_uklInfoOdb)
                        {
                            bDbInfo = true;
                        }
                        if (text == m_uklInfoOdbKonec)
                        {
                            bDbInfo = false;
                        }
                        if (bDbInfo)
                        {
                            // The tab in the prefix means only the POSLEDNI_CISLO key matches, and
                            // its value is replaced with the new number.
                            if (text.StartsWith(strPouziteCislo))
                            {
                                bNalezenyOddil = true;
                                text = strPouziteCislo + iCislo.ToString(); // uprava na novou hodnotu
                            }
                        }
                        arrDatabaze.Add(text);
                    }
                }
            }
            catch (Exception e)
            {
                ChybaDB ch = new ChybaDB(RezimVystupu.eRezim2, "Nepodařilo se načíst databázi ze souboru '" + m_cesta + "'. " + e.Message, MistoAplikace.eDBUnikatnichCisel, m_jmenoDb, TypChyby.eChyba);
                chyby.ZapisChybu(ch);
                return false;
            }

            // Nothing is written when the key is missing, and m_posledniObsazeneCislo keeps its
            // value.
            if (!bNalezenyOddil)
            {
                ChybaDB ch = new ChybaDB(RezimVystupu.eRezim2, "Nepodařilo se upravit záznam o posledním použitém čísle. V souboru databáze zřejmě není klíč POSLEDNI_CISLO.", MistoAplikace.eDBUnikatnichCisel, m_jmenoDb, TypChyby.eChyba);
                chyby.ZapisChybu(ch);
                return false;
            }

            // nyni ulozeni souboru
            StringBuilder sb = new StringBuilder();
            const string separ = "\r\n";

            for (int i = 0; i < arrDatabaze.Count; i++)
            {
                string radek = Sifrovani.ZasifrujRetezec(arrDatabaze[i].ToString());
                sb.Append(radek);
                sb.Append(separ);
            }
            try
            {
                using (StreamWriter sw = new StreamWriter(m_cesta, false, encodingStr))
                {
                    sw.Write(sb.ToString());
                    sw.Close();
                }
            }
            catch (Exception e)
            {
                ChybaDB ch = new ChybaDB(RezimVystupu.eRezim2, e.Message, MistoAplikace.eDBUnikatnichCisel, m_jmenoDb, TypChyby.eChyba);
                chyby.ZapisChybu(ch);
                return false;
            }

            // ulozeni probehlo spravne, doslo k aktualizaci hodnoty
            m_posledniObsazeneCislo = iCislo;
            // By this point m_posledniObsazeneCislo matches the file, so VratPosledniObsazeneCislo
            // returns the new number.
            return true;
        }
        

        // metoda pro zapsani cisla do db, zapisem do databaze a zaroven ho pridam do hashtable
        public bool ZapisCisloDoDatabaze(UnikatniCislo cislo, ref Chyby chyby)
        {
            // Builds the rows for one number in the layouts OtevriDatabazi parses, then inserts
            // each group just before its section's end marker. Keys and values are written with
            // ToString and are not escaped, so a tab or line break inside one would shift the
            // fields when the file is next loaded.
            string typPrvku = "S";
            if (cislo.TypPrvku == TypUzlu.eDil)
                typPrvku = "D";

            // 1) -------------------------------------------------------- radek [cisla]
            string radekCislaDb = String.Format("{1}{0}{2}{0}{3}", "\t", cislo.Cislo, cislo.CeleCislo, typPrvku);
            IDictionaryEnumerator vlastnosti = cislo.m_mapaVlastnichVlastnosti.GetEnumerator();
            while (vlastnosti.MoveNext())
            {
                radekCislaDb += String.Format("{0}{1}{0}{2}", "\t", vlastnosti.Key.ToString(), vlastnosti.Value.ToString());
            }

            // 2) -------------------------------------------------------- radek [soubory]
            ArrayList arrRadkyVlastnichSouboru = new ArrayList();
            // Writes one row per file name, with the name lowercased, so after a reload the keys
            // are lowercase.
            IDictionaryEnumerator enumerator = cislo.m_mapaVlastnichSouboru.GetEnumerator();
            
            while (enumerator.MoveNext())
            {
                string nazevSouboru;
                ArrayList arrDat = (ArrayList)enumerator.Value;
                // An empty list still produces a row with just the number and the name. At load,
                // that row registers the name with an empty list.
                if (arrDat.Count == 0)
                {
                    nazevSouboru = String.Format("{1}{0}{2}", "\t", cislo.Cislo, enumerator.Key.ToString().ToLower());
                    arrRadkyVlastnichSouboru.Add(nazevSouboru);
                }
                else
                {
                    // All Hashtables in the list are flattened into a single row. The list [{a:1,
                    // b:2}] is written as "12<TAB>dil.prt<TAB>a<TAB>1<TAB>b<TAB>2" and reads back
                    // as [{a:1}, {b:2}].
                    nazevSouboru = String.Format("{1}{0}{2}", "\t", cislo.Cislo, enumerator.Key.ToString().ToLower());
                    for (int i = 0; i < arrDat.Count; i++)
                    {
                        IDictionaryEnumerator vl = ((Hashtable)arrDat[i]).GetEnumerator();
                        while (vl.MoveNext())
                        {
                            nazevSouboru += String.Format("{0}{1}{0}{2}", "\t", vl.Key.ToString(), vl.Value.ToString());
                        }
                    }
                    arrRadkyVlastnichSouboru.Add(nazevSouboru);
                }
            }

            // 3) -------------------------------------------------------- radek [vnorene s cislem]
            ArrayList arrVnorene = new ArrayList();
            // Writes one row per Hashtable, starting with the number. An empty Hashtable gives a
            // row holding only the number, which reloads as an empty Hashtable.
            for (int i = 0; i < cislo.m_poleVnorenychDiluScislem.Count; i++)
            {
                Hashtable vnoreny = (Hashtable) cislo.m_poleVnorenychDiluScislem[i];
                string vnorenyStr = cislo.Cislo.ToString();
                IDictionaryEnumerator vl = vnoreny.GetEnumerator();
                while (vl.MoveNext())
                {
                    vnorenyStr += String.Format("{0}{1}{0}{2}", "\t", vl.Key.ToString(), vl.Value.ToString());
                }
                arrVnorene.Add(vnorenyStr);
            }

            // 4) -------------------------------------------------------- radek [vnorene bez cisla]
            ArrayList arrVnoAleBezCisla = new ArrayList();
            // Same layout as the rows above, but these rows go to the section for nested parts
            // without a number.
            for (int i = 0; i < cislo.m_poleVnorenychDiluBezCisla.Count; i++)
            {
                Hashtable vnoreny = (Hashtable)cislo.m_poleVnorenychDiluBezCisla[i];
                string vnorenyStr = cislo.Cislo.ToString();
                IDictionaryEnumerator vl = vnoreny.GetEnumerator();
                while (vl.MoveNext())
                {
                    vnorenyStr += String.Format("{0}{1}{0}{2}", "\t", vl.Key.ToString(), vl.Value.ToString());
                }
                arrVnoAleBezCisla.Add(vnorenyStr);
            }

            // --------------------------------------------------------- provedeni zapisu
            // nacteni starych dat

            bool bNalezenyOddil = false;
            // Collects the whole rewritten file; the new rows are placed in front of each end
            // marker as the loop reaches it.
            ArrayList arrDatabaze = new ArrayList();
            // prvni se odrika nacteni souboru
            Encoding encodingStr = System.Text.Encoding.Unicode;
            try
            {
                using (StreamReader sr = new StreamReader(m_cesta, encodingStr))
                {
                    String line;
                    string text;
                    // Each flag is set by its start marker and checked at its end marker, so rows
                    // are inserted only into a section that actually opened first.
                    bool bCisla = false, bSoubory = false, bVnoreneScislem = false, bVnoreneBezCisla = false;

                    while ((line = sr.ReadLine()) != null)
                    {
                        text = Sifrovani.RozsifrujRetezec(line);
                        if (text == m_uklCisla)
                        {
                            bCisla = true;
                        }
                        if (text == m_uklCislaKonec)
                        {
                            if (bCisla)
                            {
                                // Success depends only on the numbers section. If another section
                                // is missing, its rows are not written and no error is raised.
                                bNalezenyOddil = true;
                                arrDatabaze.Add(radekCislaDb);
                            }
                            bCisla = false;
                        }
                        if (text == m_uklSoubory)
                        {
                            bSoubory = true;
                        }
                        // All file rows go in before the end marker in the order they were built,
                        // after any rows already stored for other numbers.
                        if (text == m_uklSouboryKonec)
                        {
                            if (bSoubory)
                            {
                                for (int i = 0; i < arrRadkyVlastnichSouboru.Count; i++)
                                {
                                    string nazevSouboru = arrRadkyVlastnichSouboru[i].ToString();
                                    arrDatabaze.Add(nazevSouboru);
                                }
                                
                            }
                            bSoubory = false;
                        }
                        if (text == m_uklVnoreneScislem)
                        {
                            bVnoreneScislem = true;
                        }
                        if (text == m_uklVnoreneScislemKonec)
                        {
                            if (bVnoreneScislem)
                            {
                                for (int i = 0; i < arrVnorene.Count; i++)
                                {
                                    string vnoreny = arrVnorene[i].ToString();
                                    arrDatabaze.Add(vnoreny);
                                }
                            }
                            bVnoreneScislem = false;
                        }
                        if (text == m_uklVnoreneBezCisla)
                        {
                            bVnoreneBezCisla = true;
                        }
                        if (text == m_uklVnoreneBezCislaKonec)
                        {
                            if (bVnoreneBezCisla)
                            {
                                for (int i = 0; i < arrVnoAleBezCisla.Count; i++)
                                {
                                    string vnoreny = arrVnoAleBezCisla[i].ToString();
                                    arrDatabaze.Add(vnoreny);
                                }
                            }
                            bVnoreneBezCisla = false;
                        }
                        // Every original line, including each end marker, is kept after any rows
                        // inserted in front of it.
                        arrDatabaze.Add(text);
                    }
                }
            }
            catch (Exception e)
            {
                ChybaDB ch = new ChybaDB(RezimVystupu.eRezim2, "Nepodařilo se načíst databázi ze souboru '" + m_cesta + "'. " + e.Message, MistoAplikace.eDBUnikatnichCisel, m_jmenoDb, TypChyby.eChyba);
                chyby.ZapisChybu(ch);
                return false;
            }

            // Without a numbers section nothing is written and the in-memory map is unchanged.
            if (!bNalezenyOddil)
            {
                ChybaDB ch = new ChybaDB(RezimVystupu.eRezim2, "Nepodařilo se uložit záznam o novém čísle. V souboru databáze zřejmě není oddíl [CISLA].", MistoAplikace.eDBUnikatnichCisel, m_jmenoDb, TypChyby.eChyba);
                chyby.ZapisChybu(ch);
                return false;
            }

            // nyni ulozeni souboru
            StringBuilder sb = new StringBuilder();
            const string separ = "\r\n";

            for (int i = 0; i < arrDatabaze.Count; i++)
            {
                string radek = Sifrovani.ZasifrujRetezec(arrDatabaze[i].ToString());
                sb.Append(radek);
                sb.Append(separ);
            }
            try
            {
                using (StreamWriter sw = new StreamWriter(m_cesta, false, encodingStr))
                {
                    sw.Write(sb.ToString());
                    sw.Close();
                }
            }
            catch (Exception e)
            {
                ChybaDB ch = new ChybaDB(RezimVystupu.eRezim2, e.Message, MistoAplikace.eDBUnikatnichCisel, m_jmenoDb, TypChyby.eChyba);
                chyby.ZapisChybu(ch);
                return false;
            }

            // ulozeni probehlo spravne, cislo se prida do mapy
            m_mapaCiselZapsanych.Add(cislo.CeleCislo, cislo);
            // By this point the number is in both the file and the map, so VymazatDatabazi now
            // refuses to delete the database.
            return true;
        }

        /// <summary>
        /// Copies the values into a new list, but the UnikatniCislo objects are shared with the
        /// map, so changing one changes the cached entry.
        /// </summary>
        public ArrayList VratPoleCiselZapsanychVdatabazi()
        {
            ArrayList karty = new ArrayList();
            // The list follows Hashtable enumeration order, which is neither the order in the file
            // nor the order of insertion.
            IDictionaryEnumerator enumeratorCisel = m_mapaCiselZapsanych.GetEnumerator();
            while (enumeratorCisel.MoveNext())
            {
                karty.Add(enumeratorCisel.Value);
            }
            return karty;
        }

        #endregion
        
    }
}
