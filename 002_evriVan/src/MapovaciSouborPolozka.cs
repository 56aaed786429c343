using System;
using System.IO;

namespace evriVan
{
    /// <summary>
    /// Položka mapovacího souboru, obsahující připojené údaje navázané na CAD soubory
    /// Umožňuje navázat více záznamů
    /// </summary>
    public class MapovaciSouborPolozka
    {
        /// <summary>
        /// Lines always end with CRLF, so the mapping text has Windows line ends.
        /// </summary>
        private const string ENDLINE = "\r\n";
        private const string TAB = "\t";

        //Pracovní CAD soubor modelu nebo DXF dokumentu
        private CadSoubor m_cadSouborModel;
        //Pracovní CAD soubor výkresu (registrujících CAD systémů)
        private CadSoubor m_cadSouborVykres;
        //Parametr nebo vlastnost určující hodnotu db_part_no
        private Parametr m_vlastnost_db_part_no;
        //Parametr nebo vlastnost určující hodnotu db_part_name
        private Parametr m_vlastnost_db_part_name;
        //Parametr nebo vlastnost určující hodnotu db_part_desc
        private Parametr m_vlastnost_db_part_desc;
        //Parametr nebo vlastnost určující hodnotu db_part_rev
        private Parametr m_vlastnost_db_part_rev;
        //Parametr nebo vlastnost určující hodnotu import_folder
        private Parametr m_vlastnost_import_folder;

        /// <summary>
        /// Konstruktor vytvoří novou položku mapovacího souboru
        /// </summary>
        public MapovaciSouborPolozka(CadSoubor csModel, CadSoubor csVykres, Parametr vlastnost_db_part_no, Parametr vlastnost_db_part_name, Parametr vlastnost_db_part_desc, Parametr vlastnost_db_part_rev, Parametr vlastnost_import_folder)
        {
            // Nothing is checked here. Model or drawing may be null, and that file is then
            // skipped. All five properties are read whenever either file is written, so none of
            // them may be null.
            this.m_cadSouborModel = csModel;
            this.m_cadSouborVykres = csVykres;
            this.m_vlastnost_db_part_no = vlastnost_db_part_no;
            this.m_vlastnost_db_part_name = vlastnost_db_part_name;
            this.m_vlastnost_db_part_desc = vlastnost_db_part_desc;
            this.m_vlastnost_db_part_rev = vlastnost_db_part_rev;
            this.m_vlastnost_import_folder = vlastnost_import_folder;
        }

        #region Get metody

        public CadSoubor CadSouborModel
        {
            get
            {
                return m_cadSouborModel;
            }
        }

        public CadSoubor CadSouborVykres
        {
            get
            {
                return m_cadSouborVykres;
            }
        }

        #endregion

        /// <summary>
        /// Vrátí text dané položky
        /// </summary>
        private string VratRetezecProSoubor(CadSoubor cs)
        {
            // The section header holds only the file name of the result path, without its folder.
            string txt = "[" + Path.GetFileName(cs.VyslednaCesta().Replace('\\', Path.DirectorySeparatorChar)) + "]" + ENDLINE;
            // Each value is trimmed and wrapped in double quotes, one key per line.
            txt += "db_part_no=\"" + m_vlastnost_db_part_no.VratitVysledekJakoRetezec().Trim() + "\"" + ENDLINE;
            txt += "db_part_name=\"" + m_vlastnost_db_part_name.VratitVysledekJakoRetezec().Trim() + "\"" + ENDLINE;
            txt += "db_part_desc=\"" + m_vlastnost_db_part_desc.VratitVysledekJakoRetezec().Trim() + "\"" + ENDLINE;
            txt += "db_part_rev=\"" + m_vlastnost_db_part_rev.VratitVysledekJakoRetezec().Trim() + "\"" + ENDLINE;
            txt += "import_folder=\"" + m_vlastnost_import_folder.VratitVysledekJakoRetezec().Trim() + "\"" + ENDLINE;

            // A part number that is blank, or is just two double quotes, marks the file for upload
            // as new (N). Any other value marks an existing file (E).
            if (m_vlastnost_db_part_no.VratitVysledekJakoRetezec().Trim() == "" || m_vlastnost_db_part_no.VratitVysledekJakoRetezec().Trim() == "\"\"")
            {
                // The operation line gets no line end; callers add the separator before the next
                // entry.
                txt += "!operace=N";//nahrát nový soubor
            }
            else
            {
                txt += "!operace=E";//existující soubor
            }
            return txt;
        }

        /// <summary>
        /// Vrací text pro zápis mapovacího souboru pro tuto položku
        /// </summary>
        /// <returns></returns>
        public string VratRetezecProMapSoubor()
        {
            // With both files null the result is empty.
            string retezec = "";
            if (m_cadSouborModel != null)
            {
                retezec += VratRetezecProSoubor(m_cadSouborModel);
            }
            if (m_cadSouborVykres != null)
            {
                // The separator is added only after a model entry, so the drawing header starts on
                // its own line and the text never begins with a line break.
                if (retezec != "") retezec += ENDLINE;
                retezec += VratRetezecProSoubor(m_cadSouborVykres);
            }
            return retezec;
        }

        /// <summary>
        /// Vrací text pro zápis pomocného souboru *_CADSynchro_linked_files_drawings.txt
        /// </summary>
        public string VratRetezecProMapSouborVykresy(string cilovyAdresar)
        {
            if (m_cadSouborVykres == null) return "";
            // With a model, the line is the model file name, a comma and the drawing result path.
            // Without a model, the first field is empty and only the drawing file name follows.
            if (m_cadSouborModel != null)
            {
                return Path.GetFileName(m_cadSouborModel.VyslednaCesta().Replace('\\', Path.DirectorySeparatorChar)) + "," + m_cadSouborVykres.VyslednaCesta();
            }
            else
            {
                return "," + Path.GetFileName(m_cadSouborVykres.VyslednaCesta().Replace('\\', Path.DirectorySeparatorChar));
            }
        }
    }
}
