using System;
using System.IO;
using evriVan;

namespace Tests
{
    /// <summary>
    /// A new .vck in a folder with capitals (Projekty/Sestava.vck) of a scratch folder, opened through evriVanEditor as a host opens it: user-input rows without
    /// visualisation, library tables on, optionally the other features a host's INI switches on. Dispose puts the
    /// library's feature switches back and deletes the folder.
    /// </summary>
    public abstract class NovyStromVTestu : IDisposable
    {
        protected readonly string m_adresar;
        protected readonly evriVanEditor m_editor;
        protected readonly Strom m_strom;
        private readonly bool[] m_dostupnost = { evriVanView.DostupnostGrafy, evriVanView.DostupnostDXFDokumenty, evriVanView.DostupnostPriloh, evriVanView.DostupnostGenMapSouboru };

        protected NovyStromVTestu(string predpona, bool bFunkceHostitele)
        {
            m_adresar = Path.Combine(Path.GetTempPath(), predpona + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(m_adresar);
            // The library starts only from a folder holding one of its host programs.
            string exe = AppDomain.CurrentDomain.BaseDirectory;
            if (!exe.EndsWith(Path.DirectorySeparatorChar.ToString())) exe += Path.DirectorySeparatorChar;
            if (!File.Exists(exe + "bradelix.exe")) File.WriteAllBytes(exe + "bradelix.exe", new byte[0]);
            Chyby chyby = new Chyby();
            m_editor = evriVanEditor.VytvoritObjekt(exe, Path.Combine(m_adresar, "chybi.ini"), ref chyby);
            m_editor.UzVstupyVizualizace = false;
            m_editor.SlovnikVybranyJazyk = "CZ";
            evriVanView.DostupnostTabulky = true;
            if (bFunkceHostitele)
            {
                // The host's INI switches on the features its jobs use; the nodes read them when they are made.
                evriVanView.DostupnostGrafy = true;
                evriVanView.DostupnostDXFDokumenty = true;
                evriVanView.DostupnostPriloh = true;
            }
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
