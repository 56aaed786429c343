using System;
using System.IO;
using System.Linq;
using System.Text;
using evriVan;

namespace Tests
{
    /// <summary>
    /// A new .vck in a folder with capitals (Projekty/Sestava.vck) of a scratch folder, opened through evriVanEditor
    /// as a host opens it: from the output folder that holds bradelix.exe, with the shipped INI (library tables on)
    /// or, when nastroje names other features, an INI the test writes; user-input rows without visualisation.
    /// Dispose puts the feature switches back and deletes the folder.
    /// </summary>
    public abstract class NovyStromVTestu : IDisposable
    {
        protected readonly string m_adresar;
        protected readonly evriVanEditor m_editor;
        protected readonly Strom m_strom;
        private readonly bool[] m_dostupnost = { evriVanView.DostupnostGrafy, evriVanView.DostupnostDXFDokumenty, evriVanView.DostupnostPriloh, evriVanView.DostupnostGenMapSouboru };

        protected NovyStromVTestu(string predpona, params string[] nastroje)
        {
            m_adresar = Path.Combine(Path.GetTempPath(), predpona + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_adresar);
            string exe = AppDomain.CurrentDomain.BaseDirectory;
            if (!exe.EndsWith(Path.DirectorySeparatorChar.ToString())) exe += Path.DirectorySeparatorChar;
            string ini = Path.Combine(exe, "Data", "INI", "vklCAD.ini");
            if (nastroje.Length > 0)
            {
                // The features, and the property types the mapping files read, encrypted line by line.
                ini = Path.Combine(m_adresar, "hostitel.ini");
                string[] vlastnosti = { "db_part_no", "db_part_name", "db_part_desc", "db_part_rev", "import_folder" };
                File.WriteAllLines(ini, new[] { "[DOSTUPNOST_NASTROJU]", "tabulky\t1" }.Concat(nastroje.Select(n => n + "\t1"))
                    .Concat(new[] { "[KONEC_DOSTUPNOST_NASTROJU]", "[VLASTNOSTI]" })
                    .Concat(vlastnosti.Select(v => v + "\t\t" + v.ToUpper() + "\t0\t0\t0\t0\t0\t0\t0\t0\t1\t1\t\"" + v + "\""))
                    .Concat(new[] { "[KONEC_VLASTNOSTI]" }).Select(Sifrovani.ZasifrujRetezec), Encoding.Unicode);
            }
            Chyby chyby = new Chyby();
            m_editor = evriVanEditor.VytvoritObjekt(exe, ini, ref chyby);
            m_editor.UzVstupyVizualizace = false;
            m_editor.SlovnikVybranyJazyk = "CZ";
            Directory.CreateDirectory(Path.Combine(m_adresar, "Projekty"));
            m_editor.NovySouborVck(Path.Combine(m_adresar, "Projekty", "Sestava.vck"));
            m_strom = m_editor.Strom;
        }

        public void Dispose()
        {
            evriVanView.DostupnostGrafy = m_dostupnost[0];
            evriVanView.DostupnostDXFDokumenty = m_dostupnost[1];
            evriVanView.DostupnostPriloh = m_dostupnost[2];
            evriVanView.DostupnostGenMapSouboru = m_dostupnost[3];
            try { Directory.Delete(m_adresar, true); } catch { }
        }
    }
}
