// Stand-in for Microsoft Excel automation (Microsoft.Office.Interop.Excel): a workbook held by NPOI.
using System;
using System.Collections;
using System.IO;
using NPOI.SS.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public class Workbook
    {
        private Application m_aplikace;
        private string m_cesta;
        internal IWorkbook m_sesit;

        internal Workbook(Application aplikace, string cesta)
        {
            m_aplikace = aplikace;
            m_cesta = cesta;
            // The file is read into memory and closed at once, so, unlike Excel, the stub holds no
            // lock on it while the workbook is open.
            using (FileStream fs = new FileStream(cesta, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                m_sesit = WorkbookFactory.Create(fs);
        }

        public Application Application { get { return m_aplikace; } }

        /// <summary>
        /// Listy v pořadí sešitu.
        /// </summary>
        public IEnumerable Worksheets
        {
            get
            {
                // Each read builds new Worksheet wrappers in a plain list, which has no sheet-name
                // indexer like Excel's Sheets collection.
                ArrayList listy = new ArrayList();
                for (int i = 0; i < m_sesit.NumberOfSheets; i++)
                    listy.Add(new Worksheet(this, m_sesit.GetSheetAt(i)));
                return listy;
            }
        }

        /// <summary>
        /// Pojmenované oblasti sešitu.
        /// </summary>
        public IEnumerable Names
        {
            get
            {
                ArrayList nazvy = new ArrayList();
                foreach (IName n in m_sesit.GetAllNames())
                    nazvy.Add(new NazevOblasti(this, n));
                return nazvy;
            }
        }

        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            if (SaveChanges is bool && (bool)SaveChanges)
                Zapis(Filename is string ? Application.Cesta(Filename) : m_cesta);
            m_sesit.Close();
        }

        public void Save()
        {
            Zapis(m_cesta);
        }

        /// <summary>
        /// Zapíše kopii; otevřený sešit zůstává svázaný s původním souborem.
        /// </summary>
        public void SaveCopyAs(object Filename)
        {
            Zapis(Application.Cesta(Filename));
        }

        private void Zapis(string cesta)
        {
            using (FileStream fs = new FileStream(cesta, FileMode.Create, FileAccess.Write))
                m_sesit.Write(fs);
        }
    }

    public class Worksheet
    {
        private Workbook m_workbook;
        internal ISheet m_list;

        internal Worksheet(Workbook workbook, ISheet list)
        {
            m_workbook = workbook;
            m_list = list;
        }

        public string Name { get { return m_list.SheetName; } }

        internal Workbook Workbook { get { return m_workbook; } }

        /// <summary>
        /// Obdélník od první do poslední použité buňky (prázdný list dává A1).
        /// </summary>
        public Range UsedRange
        {
            get
            {
                int r1 = int.MaxValue, c1 = int.MaxValue, r2 = 0, c2 = 0;
                foreach (IRow radek in m_list)
                {
                    if (radek.FirstCellNum < 0)
                        continue;
                    r1 = Math.Min(r1, radek.RowNum + 1);
                    r2 = Math.Max(r2, radek.RowNum + 1);
                    c1 = Math.Min(c1, radek.FirstCellNum + 1);
                    c2 = Math.Max(c2, radek.LastCellNum);
                }
                if (r2 == 0)
                    return new Range(this, 1, 1, 1, 1);
                return new Range(this, r1, c1, r2, c2);
            }
        }

        /// <summary>
        /// Celý list; indexer [řádek, sloupec] vrací jednu buňku.
        /// </summary>
        public Range Cells
        {
            get { return new Range(this, 1, 1, 1048576, 16384); }
        }

        /// <summary>
        /// Oblast zadaná adresou "B3" nebo "A1:C5" (Cell2 volající předává jako Missing).
        /// </summary>
        public Range get_Range(object Cell1, object Cell2)
        {
            // Cell2 is ignored, whereas Excel's Range spans Cell1 to Cell2 when both are given.
            NPOI.SS.Util.AreaReference oblast = new NPOI.SS.Util.AreaReference(Cell1.ToString(), m_workbook.m_sesit.SpreadsheetVersion);
            return new Range(this, oblast.FirstCell.Row + 1, oblast.FirstCell.Col + 1, oblast.LastCell.Row + 1, oblast.LastCell.Col + 1);
        }
    }

    public interface Name
    {
        string Name { get; }
        Range RefersToRange { get; }
    }

    internal class NazevOblasti : Name
    {
        private Workbook m_workbook;
        private IName m_nazev;

        internal NazevOblasti(Workbook workbook, IName nazev)
        {
            m_workbook = workbook;
            m_nazev = nazev;
        }

        /// <summary>
        /// Název; název platný jen na jednom listu má jako v Excelu předponu "List!".
        /// </summary>
        public string Name
        {
            get { return m_nazev.SheetIndex < 0 ? m_nazev.NameName : m_workbook.m_sesit.GetSheetName(m_nazev.SheetIndex) + "!" + m_nazev.NameName; }
        }

        /// <summary>
        /// Oblast, na kterou název odkazuje; výjimka, když neodkazuje na oblast jednoho listu.
        /// </summary>
        public Range RefersToRange
        {
            get
            {
                NPOI.SS.Util.AreaReference oblast = new NPOI.SS.Util.AreaReference(m_nazev.RefersToFormula, m_workbook.m_sesit.SpreadsheetVersion);
                string list = oblast.FirstCell.SheetName;
                ISheet sheet = list != null ? m_workbook.m_sesit.GetSheet(list) : m_workbook.m_sesit.GetSheetAt(Math.Max(m_nazev.SheetIndex, 0));
                if (sheet == null)
                    throw new InvalidOperationException("Název '" + m_nazev.NameName + "' neodkazuje na oblast listu.");
                return new Range(new Worksheet(m_workbook, sheet), oblast.FirstCell.Row + 1, oblast.FirstCell.Col + 1, oblast.LastCell.Row + 1, oblast.LastCell.Col + 1);
            }
        }
    }
}
