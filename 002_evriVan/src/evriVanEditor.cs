/*
 * Builds an editor on top of evriVanView that creates new drawing trees, saves trees to disk,
 * writes unique numbers into open databases and opens new databases. Instances come only from
 * VytvoritObjekt, which checks the executable folder, stores both paths and then passes the object
 * to evriVanView.NastavitObjekt. The new-file and save methods share the m_strom field: the
 * new-file methods replace it, and the save methods ask it to check before writing.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.IO;

namespace evriVan
{
    public class evriVanEditor : evriVanView
    {
        /// <summary>
        /// Private, so every instance goes through VytvoritObjekt and its folder check and setup.
        /// </summary>
        private evriVanEditor() : base() { }

        static public evriVanEditor VytvoritObjekt(String cestaExeSouboru, String cestaINI, ref Chyby chyby)
        {
            // The folder path is joined straight to the file names, so it must end with a
            // separator; "C:\App" would test "C:\Approtk.exe". If none of the six files exists, a
            // message is shown and the process ends.
            if (!File.Exists(cestaExeSouboru + @"solderoCAD.exe") && !File.Exists(cestaExeSouboru + @"rtk.exe") &&
                !File.Exists(cestaExeSouboru + @"bradelix.exe") && !File.Exists(cestaExeSouboru + @"CADKonfWebServer.exe")
                && !File.Exists(cestaExeSouboru + @"dalvatro_projektant_sp.exe") 
                && !File.Exists(cestaExeSouboru + @"fanDesigner.exe")
            )
            {
                MessageBox.Show("Neoprávněný pokus o spuštění knihovny evriVan!");
                System.Environment.Exit(0);
                return null;
            }

            evriVanEditor cadEditor = new evriVanEditor();
            cadEditor.m_cestaExeSouboru = cestaExeSouboru;
            cadEditor.m_cestaINI = cestaINI;

            // Both paths are assigned before this call, so they are already set on the object
            // NastavitObjekt receives.
            evriVanView.NastavitObjekt(cadEditor, cestaINI, chyby);

            return cadEditor;
        }

        /// <summary>
        /// Prázdný strom do éteru
        /// </summary>
        /// <param name="cesta">adresáø + jméno souboru .vck</param>
        public void NovySouborVck(string cesta)
        {
            // Replaces the current tree, passing this view and the current m_cadTyp and
            // m_cad3Dvc2Dvykresu, then refreshes with a fresh error list that is not kept.
            m_strom = Strom.NovyStrom(cesta, null, this, m_cadTyp, m_cad3Dvc2Dvykresu);
            Aktualizovat(new Chyby(), false);
        }

        /// <summary>
        /// Prázdnı výkres schémat do éteru
        /// </summary>
        /// <param name="cesta">adresáø + jméno souboru .vcd</param>
        public void NovySouborVcd(string cesta)
        {
            m_strom = Strom.NovyStrom(cesta, null, this, m_cadTyp, m_cad3Dvc2Dvykresu);
            // Like NovySouborVck, but the root's document-format formula becomes the quoted text
            // "A4" and the tree is flagged as a schema before the refresh.
            m_strom.Koren.DXFDokumentFormat.Vzorec = "\"A4\"";
            m_strom.bSchema = true;
            Aktualizovat(new Chyby(), false);
        }

        public ArrayList VratPoleStromuProUlozeni()
        {
            ArrayList seznamNeulozenychVC = new ArrayList();

            // The list is filled through the ref parameter, starting from the root tree m_strom.
            Strom.NajdiNeulozeneStromy(m_strom, ref seznamNeulozenychVC);

            return seznamNeulozenychVC;
        }

        /// <summary>
        /// Pokusí se zapsat otevøené soubory na pevný disk
        /// </summary>
        /// <returns>False pokud nemohlo uložit, true pokud uloží</returns>
        public bool UlozOtevrenyVck(Chyby chyby)
        {
            // Saving has two steps: the check runs first, including subordinate trees, and writing
            // happens only if it passes; problems go into chyby.
            if (!m_strom.JeMozneStromUlozit(true, chyby))
                return false;

            return m_strom.UlozStromDoSouboru(true, chyby);
        }

        public bool UlozStromDoSouboruJakoSchemaVCD(Chyby chyby)
        {
            if (!m_strom.JeMozneStromUlozit(true, chyby))
                return false;

            return m_strom.UlozStromDoSouboruJakoSchemaVCD(true, chyby);
        }

        /// <summary>
        /// Pokusí se zapsat vybranı soubor na pevný disk
        /// </summary>
        /// <returns>False pokud nemohlo uložit, true pokud uloží</returns>
        public bool UlozVybranyStrom(Strom vybranyStrom, bool bVcetnePodrizenych, Chyby chyby)
        {
            // The same two steps on the given tree, with the caller choosing whether subordinate
            // trees are included.
            if (!vybranyStrom.JeMozneStromUlozit(bVcetnePodrizenych, chyby))
                return false;

            return vybranyStrom.UlozStromDoSouboru(bVcetnePodrizenych, chyby);
        }

        /// <summary>
        /// Pokusí se zapsat unikátni èisla vzkresù do každé otevøené databáze
        /// </summary>
        public void ZapsatUnikatniCislaDoDB(Chyby chyby)
        {
            // For each open database path, the matching unique-number database is taken from the
            // tree's view and its temporary numbers are written for m_uzivatel.
            foreach (string cestaDB in m_databaze.VratSeznamDatabazi())
                m_strom.CadView.DatabaseUnikCisel.VratDatabazi(cestaDB).ZapisDocasnaCislaDoDatabaze(m_uzivatel, chyby);
        }

        public dbVsechnyDatabaze VytvoritNovouDatabaziUC(TypDatabaze typDB, String cesta)
        {
            dbVsechnyDatabaze db = new dbVsechnyDatabaze(typDB, this);
            Chyby chyby = new Chyby();
            // Opening errors go into a local list that is not returned, so the caller gets the
            // object whether or not opening succeeded.
            db.OtevriDatabazi(cesta, ref chyby);
            return db;
        }

        public bool ExistujeVestavenaFunkceSNazvem(string nazev)
        {
            return Resitel.MapaZnamychFunkci.Contains(nazev);
        }
    }
}
